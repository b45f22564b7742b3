/*
 * Draws a GUI3DText's value as a row of image sprites instead of text. Init, run from Awake, hides
 * the text renderer and clones the Resources prefab Object length times under a new sibling named
 * cloneParent, each spaced by posDelta, then draws the current value. Update compares the text, or
 * its Number when the field is numeric, with the last drawn string and calls OnReplace when it
 * changes. OnReplace maps each digit d to skin startSkinId + d and destroys the meshes of unused
 * slots.
 */
using UnityEngine;

public class TXTConvertImage : MonoBehaviour 
{
	GUI3DText text;
	GUI3DObject[] nubs;
	GUI3DText levelNum;
	MeshRenderer meshRenderer;
	string strNum;
	bool isNumber;
	
	/// <summary>
	/// size scales cloneParent, and length is the number of sprite slots.
	/// </summary>
	public float size = 1;
	public int length = 8;
	
    /// <summary>
    /// The skin for digit d is startSkinId + d, so digits 0 to 9 need ten consecutive skin values.
    /// </summary>
    public int startSkinId = 1254 ;
	public Vector3 pos = new Vector3(0, 0, -3);
	public Vector3 posDelta = new Vector3(22, 0, 0);
	public bool isOnce;
	void Awake()
	{
			Init();
	}
	
	void Update()
	{
	
		// For numeric fields the Number string is what gets drawn, so it is compared a second time
		// inside.
		if(!levelNum.Text.Equals(strNum))
        {
            if (isNumber)
            {
				if (!levelNum.Number.ToString().Equals(strNum))
				{
					strNum = levelNum.Number.ToString();
    	            OnReplace(strNum);
				}
            }
            else
            {
				if (!levelNum.Text.Equals(strNum))
				{
    	            strNum = levelNum.Text;
        	        OnReplace(strNum);
				}
            }
        }
	}
	void Start()
	{
		if (!meshRenderer)
		{
			meshRenderer = gameObject.GetComponent<MeshRenderer>();
		}
		// The renderer is hidden again here, and the shadow text's renderer is hidden as well, so
		// only the sprites show.
		meshRenderer.enabled = false;
		if (levelNum.ShadowText)
		{
			levelNum.ShadowText.GetComponent<MeshRenderer>().enabled = false;
		}
	}
	
	void OnEnable()
	{
		if (!meshRenderer)
		{
			meshRenderer = gameObject.GetComponent<MeshRenderer>();
		}
		if (meshRenderer)
		{
			meshRenderer.enabled = false;
		}
		if (levelNum.ShadowText && levelNum.ShadowText.GetComponent<MeshRenderer>())
		{
			levelNum.ShadowText.GetComponent<MeshRenderer>().enabled = false;
		}
	}
	
	private void Init()
	{
		meshRenderer = gameObject.GetComponent<MeshRenderer>();
		if (meshRenderer)
		{
			meshRenderer.enabled = false;
		}
		levelNum = gameObject.GetComponent<GUI3DText>();
		// Without a GUI3DText, Init stops before any slots are created.
		if (!levelNum)
		{
			return;
		}
		isNumber = levelNum.NumericField;
		strNum = levelNum.Text;
        
		
		
		GameObject numPrefab = Resources.Load("Object") as GameObject;
		
		GameObject _cloneParent = new GameObject();
		_cloneParent.transform.parent = transform.parent;
		_cloneParent.name = "cloneParent";
		_cloneParent.transform.localPosition = Vector3.zero;
		_cloneParent.transform.localScale = Vector3.one * size;
		_cloneParent.transform.localRotation = Quaternion.identity;

		nubs = new GUI3DObject[length];
		for (int i = 0; i < nubs.Length; ++i)
		{
			GameObject obj = (GameObject)GameObject.Instantiate(numPrefab);
			obj.name = "number_" + i;
			obj.transform.parent = _cloneParent.transform;
			obj.transform.localPosition = pos + posDelta * i;
			obj.transform.localScale = Vector3.one;
			obj.layer = transform.gameObject.layer;
			nubs[i] = obj.GetComponent<GUI3DObject>();
			nubs[i].ObjectSize = Vector2.zero;
			
		}
		
		if (isNumber)
		{
			strNum = levelNum.Number.ToString();
			OnReplace(strNum);
		}
		else
		{
			strNum = levelNum.Text;
			OnReplace(strNum);
		}

	}

    void OnReplace(string num)
    {
		// Commas are stripped, so "1,250" fills four slots.
		num = num.Replace(",", string.Empty);
        Debuger.Log("转换 " + num);
        int numLen = num.Length;
		
		
		// A lone "*" shows a fixed skin in slot 0, and the slots after it are cleared below.
		if (num == "*") {
			nubs[0].CreateOwnMesh = true;
			nubs[0].CreateMesh(true);
			nubs[0].ObjectSize = Vector2.zero;
			nubs[0].RefreshMaterial(GUI3DSkinType.RCG_InGame_4_uu_xx123, true);
		}
		else{
	        for (int i = 0; i < numLen; i++)
	        {
	            // The string must have at most length characters, all of them 0 to 9, for
	            // int.Parse and the slot index.
	            int temp = int.Parse(num.Substring(i, 1));
	            Debuger.Log("数字替换图片" + (startSkinId + temp));
				nubs[i].CreateOwnMesh = true;
				nubs[i].CreateMesh(true);
				nubs[i].ObjectSize = Vector2.zero;
	            nubs[i].RefreshMaterial((GUI3DSkinType)(startSkinId + temp), true);
	        }
		}
		
        // Slots past the string lose their mesh: "42" with length 8 clears slots 2 to 7.
        if (numLen < nubs.Length)
        {
            for (int i = numLen; i < nubs.Length; i++)
            {
                nubs[i].CreateOwnMesh = false;
                nubs[i].DestroyMesh();
            }
        }

    }
}
