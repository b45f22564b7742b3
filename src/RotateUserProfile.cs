using UnityEngine;

public class RotateUserProfile : MonoBehaviour {
    float rotationsPerMinute = 10.0f;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        // 360 degrees over 60 seconds is 6 degrees per second for each rpm, so 10 rpm turns 60
        // degrees per second.
        transform.Rotate(0f, 6.0f * rotationsPerMinute * Time.deltaTime, 0f);
    }
}
