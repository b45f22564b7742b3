/*
 * Moves a racer along a waypoint path with iTween once it is enabled. Its speed comes from the
 * rank that GuessManage holds for it, and after reaching the end it keeps pulsing its scale. The
 * rank-4 racer is the one that starts the "GoMainMenu" transition, and EndCall then shows the
 * popup. While enabled, ShakeRole runs every 0.2 s to bob the model and cycle its skin material.
 */
using UnityEngine;

public class Role : MonoBehaviour
{
    public Transform pathRoot;
    public Transform[] paths;
    public Transform role;
    public GUI3DObject xuedown;
    Vector3 target = Vector3.one * 1.3f;
    Vector3 posOriginal;
    public int myRank;
    bool isStartMove;
    bool isFinish;
    float percent;
    float flag = -0.3f;
    float tempTime;
    float shakeRange = -1f;
    int[] skins =new int[]{ 1114, 1115, 1116, 1117};
    int num=0;
    private void Awake()
    {
        posOriginal = transform.position;
    }

    void OnStartMove()
    {
        Debug.Log("开始运动" + name);
        this.transform.position = paths[0].position;
        isStartMove = true;
        percent = 0f;
        // The last character of the GameObject name is a 1-based digit, so "Role3" reads
        // rankAllint[2]; any other trailing character throws.
        myRank= GuessManage.Instance.rankAllint[ int.Parse(name.Substring(name.Length - 1, 1))-1];
    }

    void Update()
    {
        if (isStartMove)
        {
            transform.position = iTween.PointOnPath(paths, percent);
            // The step shrinks as rank grows, and it is per frame: rank 0 gives 0.005 (200
            // frames), while rank 4 gives about 0.00357 (about 280 frames).
            percent += 0.005f/(1+0.1f*myRank);
            if (percent >= 1)
            {
                isStartMove = false;
                isFinish = true;
                if (myRank==4)
                {
                    Debug.Log("移动完成" + name);
                    MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", EndCall, false);
                }
            }
        }
        else if (isFinish)
        {
            // flag flips sign every 0.4 s, so the target alternates between 1.3 and 0.7, and the
            // scale eases toward whichever is current.
            role.localScale = Vector3.Lerp(role.localScale, target, Time.deltaTime);
            tempTime += Time.deltaTime;
            if (tempTime > 0.4f)
            {
                tempTime = 0f;
                flag *= -1f;
                target = Vector3.one * (1f + flag);
            }
            
        }
    }
    void OnFinishMove()
    {
        Debug.Log("移动完成" + name);
        if (myRank == 4)
        {
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", EndCall, false);//角色到达终点后有一个返回主界面显示恭喜获得旅行的弹出框
        }
        
    }

    void EndCall(bool res)
    {
        GUI3DPopupManager.Instance.ShowPopup("Guess_three");
    }

    void OnEnable()
    {
        this.transform.position = paths[0].position;
        // Movement and shaking start only when a GuessManage instance exists.
        if (GuessManage.Instance!=null)
        {
            InvokeRepeating("ShakeRole", 0.1f, 0.2f);
            OnStartMove();
        }
    }
    void OnDisable()
    {
        CancelInvoke("ShakeRole");
        CancelInvoke("OnStartMove");
    }
    void ShakeRole()
    {
        // The offset alternates between +1 and -1, so every two calls cancel out and the model
        // returns to its start height.
        shakeRange *= -1f;
        this.role.localPosition += Vector3.up * shakeRange;

        // num walks through the four skin ids and wraps back to 0.
        xuedown.RefreshMaterial((GUI3DSkinType)skins[num]);
        num++;
        if (num==4)
        {
            num = 0;
        }

    }
}
