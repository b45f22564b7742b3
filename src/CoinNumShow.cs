/*
 * Draws the player's soft cash as a row of up to ten digit sprites, each built from a shared
 * prefab. Each frame the cash is compared with the last value drawn, and the sprites are rebuilt
 * only when it changes. Pressing a button named "MoreCoin" opens the shop transition.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinNumShow : MonoBehaviour 
{
	GUI3DText coinNum;

	string lastNum;	
	
	/// <summary>
	/// The code shown never reads or writes this.
	/// </summary>
	static Dictionary<string, int>hq;

	GUI3DObject[] nubs = new GUI3DObject[10];
	public GUI3DButton CoinMoreBtn;
	
	/// <summary>
	/// Base skin id for the digit 0. Digit n uses skin startSkinId + n.
	/// </summary>
	int startSkinId = 1254;

	/// <summary>
	/// The first digit sits at x = -45 and each later digit is 22 units to the right, so digit i is
	/// at -45 + 22i, which puts the tenth digit at 153.
	/// </summary>
	Vector3 pos = new Vector3(-45f, 0f, -5f);
	Vector3 posDelta = new Vector3(22f, 0f, 0f);

	void Awake () 
	{
		if(CoinMoreBtn)
		{
			CoinMoreBtn.ReleaseEvent += this.OnRelease;
		}
		coinNum = GetComponent<GUI3DText>();
		coinNum.Text = string.Empty;
		// The prefab is loaded once, and ten copies are made under this object's parent and on its
		// layer so they render alongside the text. A zero ObjectSize keeps them at no size until a
		// mesh is built.
		UnityEngine.GameObject go = Resources.Load ("Object") as UnityEngine.GameObject;
		for(int i = 0; i < 10; i++)
		{
			UnityEngine.GameObject prefab = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(go);
			
			prefab.transform.parent = transform.parent;
			prefab.transform.localPosition = pos + posDelta * i;
			prefab.transform.localScale = UnityEngine.Vector3.one;

			prefab.layer = transform.gameObject.layer;

			nubs[i] = prefab.GetComponent<GUI3DObject>();
			nubs[i].ObjectSize = Vector2.zero;
		}
	}
	void OnRelease(GUI3DOnReleaseEvent evt)
	{
		switch (evt.Target.name)
		{
		case "MoreCoin":
			Debug.Log("获取   更多金币");
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoShop", false);
			break;
			
		default:
			break;
		}
	}

	void OnEnable()
	{
		if(coinNum)
		{
			coinNum.Number = GameDataBase<GameData>.Instance.PlayerSoftCash;
			lastNum = coinNum.Text;
			OnReplace(lastNum);
		}
	}
	
	void Update () 
	{
		coinNum.Number = GameDataBase<GameData>.Instance.PlayerSoftCash;
		// Compares strings rather than numbers, so any change to the cash value triggers a redraw.
		if(!lastNum.Equals(coinNum.Number.ToString()))
		{
			OnReplace(coinNum.Number.ToString());
		}
	}

	/// <summary>
	/// Each character is parsed as a digit and mapped to a skin. For example, "305" uses skins
	/// 1257, 1254 and 1259 in the first three slots.
	/// </summary>
	void OnReplace(string num)
	{
		lastNum = num;
		int len = num.Length;
		for(int i = 0; i < len; i++)
		{
			
			int n = int.Parse(num.Substring(i, 1));
			
			Debuger.Log("金币数字替换：" + (startSkinId + n));

			nubs[i].CreateOwnMesh = true;
			nubs[i].CreateMesh(true);

			nubs[i].RefreshMaterial((GUI3DSkinType) ( startSkinId + n), true);
		}

		// Slots past the last digit lose their mesh, so a shorter number does not leave old digits
		// visible.
		if(len < 10)
		{
			for(int i = len; i < 10; i++)
			{
				nubs[i].CreateOwnMesh = false;
				nubs[i].DestroyMesh();
			}
		}
	}

	void OnDisable()
	{

	}
}
