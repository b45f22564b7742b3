/*
 * One day cell of a sign-in grid. It takes its zero-based day index from its object name and moves
 * the shared SignIn selection marker onto itself when that index is the current day. It also swaps
 * its day and received visuals on request.
 */
using UnityEngine;

public class DaySet : MonoBehaviour {


	public GameObject Day;
	public GameObject Receive;
	public GameObject Reward_Num;
	public GUI3DObject Reward_Icon;
	public GUI3DText day_num;
	private int myNum;
	/// <summary>
	/// 11钻石至高无上         ---        白羊座服饰 821
	/// 23钻石包                 ---        吐司衫 592
	/// </summary>
	int[] skinsID = { 821, 592 };

	void Awake()
	{
		// The object name must be a number; a cell named "3" gets index 2, which is compared with
		// SignIn's dayNum.
		myNum = int.Parse(name) - 1;
	}
	// Use this for initialization
	void Start()
	{
		if (SignIn.Instance.dayNum == myNum)
		{
			// The marker sits 20 units below the cell and 0.1 toward negative z.
			SignIn.Instance.select.localPosition = transform.localPosition + new Vector3(0, -20, -0.1f);
			
			// A stored sign-in day of year equal to today's means today is already claimed, so the
			// marker is hidden.
			if (PlayerPrefs.GetInt("SignInTimeLast", 0) == System.DateTime.Now.DayOfYear)
			{
				SignIn.Instance.select.gameObject.SetActive(false);
			}
		}
	}

	public void Accepted()
	{
		Day.SetActive(false);
		Receive.SetActive(true);
		SignIn.Instance.select.gameObject.SetActive(false);
	}

	public void ShowReward(bool isShow)
	{
		Day.SetActive(isShow);
		Receive.SetActive(!isShow);
		Reward_Icon.gameObject.SetActive(isShow);
	}
}
