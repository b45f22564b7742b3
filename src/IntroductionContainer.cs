/*
 * Each frame, also in the editor, copies the assigned segment's position and rotation onto this
 * object; with none assigned, it stays put.
 */
using UnityEngine;

[ExecuteInEditMode]
public class IntroductionContainer : MonoBehaviour
{
    public Transform introductionSegmentTransform;

    public void Update()
    {
        if (introductionSegmentTransform)
        {
            transform.position = introductionSegmentTransform.position;
            transform.rotation = introductionSegmentTransform.rotation;
        }
    }
}
