/*
 * Shows the player level as digit images instead of text: Awake creates two image objects next to
 * the text object. Each time the component is enabled, it reads the level and splits it into
 * decimal digits, and each digit selects the skin at startSkinId plus that digit.
 */
using UnityEngine;

public class LevelNumShow : MonoBehaviour
{
    GUI3DText levelNum;
    string lastNum;

    GUI3DObject[] nubs = new GUI3DObject[2];
    int startSkinId = 1254;
    Vector3 pos = new Vector3(36, 0, -5);
    Vector3 posDelta = new Vector3(22, 0, 0);

    void Awake()
    {
        levelNum = GetComponent<GUI3DText>();
        levelNum.Text = string.Empty;

        GameObject tempObj = Resources.Load("Object") as GameObject;

        for (int i = 0; i < nubs.Length; i++)
        {
            GameObject clone = Instantiate(tempObj) as GameObject;

            clone.transform.parent = transform.parent;
            // The slots sit 22 units apart: slot 0 at (36,0,-5) and slot 1 at (58,0,-5).
            clone.transform.localPosition = pos + posDelta*i;
            clone.transform.localScale = Vector3.one;
            clone.layer = transform.gameObject.layer;

            nubs[i] = clone.GetComponent<GUI3DObject>();
            nubs[i].ObjectSize = Vector2.zero;
        }
    }

    void OnEnable()
    {
        if (levelNum)
        {
			levelNum.Number = GameDataBase<GameData>.Instance.PlayerLevel;
            lastNum = levelNum.Number.ToString();
            OnReplace(lastNum);
        }

        levelNum.Text = string.Empty;
    }

    /// <summary>
    /// Handles at most nubs.Length digits, since each digit indexes a slot. For example, level 12
    /// gives skins startSkinId+1 and startSkinId+2. Level 7 fills slot 0 and destroys the mesh of
    /// slot 1, so no digit from an earlier number remains.
    /// </summary>
    void OnReplace(string num)
    {
        lastNum = num;

        int len = num.Length;

        for (int i = 0; i < len; i++)
        {
            int temp = int.Parse(num.Substring(i, 1));
            Debuger.Log("数字替换图片" + (startSkinId + temp));
            nubs[i].CreateOwnMesh = true;
            nubs[i].CreateMesh(true);//改变图片 生成新的 Mesh 而不使用原有的 添加图片太大
            nubs[i].RefreshMaterial((GUI3DSkinType) (startSkinId + temp), true);
        }

        if (len < nubs.Length)
        {
            for (int i = len; i < nubs.Length; i++)
            {
                nubs[i].CreateOwnMesh = false;

                nubs[i].DestroyMesh();
            }
        }
    }
}
