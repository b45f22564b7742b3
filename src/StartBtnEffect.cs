using UnityEngine;

public class StartBtnEffect : MonoBehaviour
{
	public AnimationCurve curve;
	public float blinkTime = 1f;

	Transform trans;
	float effetTime = 0;

	Vector3 thisLocal;

	// Use this for initialization
	void Start ()
	{
		trans = transform;
		thisLocal = trans.localScale;
	}
	
	// Update is called once per frame
	void Update ()
	{
		effetTime += Time.deltaTime;
		// Elapsed time is divided by blinkTime. For example, 2 s with blinkTime 0.5 samples the
		// curve at 4.
		trans.localScale = thisLocal * curve.Evaluate(effetTime/blinkTime);
	}
}
