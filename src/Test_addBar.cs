/*
 * On enable, reads the player's score or collected coins as the target and labels the addition
 * with the current character's score or coin percent. If a ProgressManager sits on the same
 * object, it starts that component's ActionBar with fixed stage values. A missing progress bar
 * falls back to the one on this object.
 */
using UnityEngine;

public enum AddNumType {
    addScore,
    addCoin
}
public class Test_addBar : MonoBehaviour {

    public AddNumType type;
    public GUI3DText targetText;
    private float targetNum;
    public GUI3DProgressBar progressBar;
    public GUI3DText addition;   //加成值

    void Update() {
        var num =int.Parse( targetText.Text.Replace(",",string.Empty));
        var value =(int)((num / targetNum) * 100);
    }
    void OnEnable() {
        var temp = GetComponent<ProgressManager>();
        if (type == AddNumType.addScore)
        {

            targetNum = CharHelper.GetAvatar().score.Score;
            if (addition)
            {
                addition.Text = "分数加成"+Shop.Instance.GetCurrentCharacter().AddScore_percent;
            }
            if (temp)
            {
                temp.ActionBar(0, new float[] { 50, 70, 100 }, 1f);
            }
        }
        else if (type == AddNumType.addCoin)
        {
            // Coins are read only when avatar flags exist; otherwise targetNum keeps its previous
            // value.
            if (CharHelper.GetAvatarFlags() !=null)
            {
                targetNum = CharHelper.GetAvatarFlags().collectedCoins;
            }
            if (addition)
            {
                addition.Text = "金币加成" + Shop.Instance.GetCurrentCharacter().AddCoin_percent;
            }
            if (temp)
            {
                temp.ActionBar(0, new float[] { 30, 60, 100 }, 1f);
            }
        }
        if (progressBar == null)
        {
            progressBar = GetComponent<GUI3DProgressBar>();
        }
    }
}
