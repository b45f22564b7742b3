/*
 * Makes a character blink by swapping between an open-eyes and a closed-eyes renderer on a
 * two-state timer. While open, the timer counts down a random span between the min and max
 * settings. When it runs out, the closed renderer shows for ClosedEyesTimer seconds, and then a
 * new random open span starts.
 */
using UnityEngine;

public class EyesBlinking : MonoBehaviour 
{
    public Renderer OpenEyes;
    public Renderer ClosedEyes;

    public float OpenEyesMinTimer = 0.5f;
    public float OpenEyesMaxTimer = 2f;
    public float ClosedEyesTimer = 0.1f;

    private float timeToBlink = 0f;
    private bool openedState = true;

    void Awake()
    {
        timeToBlink = Random.Range(OpenEyesMinTimer, OpenEyesMaxTimer);
        OpenEyes.enabled = true;
        ClosedEyes.enabled = false;
    }

    void Update()
    {
        if (openedState)
        {
            timeToBlink -= Time.deltaTime;
            if (timeToBlink <= 0f)
            {
                openedState = false;
                OpenEyes.enabled = false;
                ClosedEyes.enabled = true;
                // Any leftover negative time is dropped, so each closed phase lasts the full
                // ClosedEyesTimer counted from this frame.
                timeToBlink = ClosedEyesTimer;
            }
        }
        else
        {
            timeToBlink -= Time.deltaTime;
            if (timeToBlink <= 0f)
            {
                openedState = true;
                OpenEyes.enabled = true;
                ClosedEyes.enabled = false;
                timeToBlink = Random.Range(OpenEyesMinTimer, OpenEyesMaxTimer);
            }
        }                
    }
}
