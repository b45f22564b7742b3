/*
 * Spins the object in fixed steps of Rotation degrees about Vector3.down, one step every Timer
 * seconds. At 22.5 degrees every 0.05 s, a full turn takes 0.8 s.
 */
using UnityEngine;

public class LoadingIndicator : MonoBehaviour 
{
    public float Timer = 0.05f;
    public float Rotation = 22.5f;

    private Quaternion localRotation;
    private Quaternion rot;

    private float timer = 0f;

    void Awake()
    {
        localRotation = transform.localRotation;
        rot = Quaternion.AngleAxis(Rotation, Vector3.down);
        timer = Timer;
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0f)
        {
            localRotation *= rot;
            timer += Timer;
            transform.localRotation = localRotation;
        }
    }
}
