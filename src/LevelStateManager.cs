/*
 * Shows a level tile's lock and star icons for one of three states. Unlock and Selected are
 * handled the same way: the lock is hidden and the first starNum stars are shown. Lock shows the
 * lock and hides every star.
 */
using UnityEngine;

public class LevelStateManager : MonoBehaviour 
{
    public enum levelState
    {
        Unlock,
        Selected,
        Lock,
    }
	public GUI3DObject level_Back;
	public GUI3DObject level_Lock;
	public GUI3DObject[] level_Nums;
	public GUI3DObject[] level_Stars;

    public void SetState(levelState state, int starNum)
    {
            switch (state)
        {
            case levelState.Unlock:

				level_Lock.gameObject.SetActive(false);
				// With starNum 2 and three stars, indices 0 and 1 are shown. A starNum of 0 or
				// less hides all stars, and one larger than the array shows them all.
				for (int i = 0; i < level_Stars.Length; i++)
				{
					if (i < starNum)
						level_Stars[i].gameObject.SetActive(true);
					else
						level_Stars[i].gameObject.SetActive(false);
				}
                break;
            case levelState.Selected:

				level_Lock.gameObject.SetActive(false);
				for (int i = 0; i < level_Stars.Length; i++)
				{
					if (i < starNum)
						level_Stars[i].gameObject.SetActive(true);
					else
						level_Stars[i].gameObject.SetActive(false);
				}
                break;
            case levelState.Lock:

				level_Lock.gameObject.SetActive(true);
				for (int i = 0; i < level_Stars.Length; i++)
				{
					level_Stars[i].gameObject.SetActive(false);
				}
                break;
            default:
                break;
        }
    }
	// Use this for initialization
	void Awake () 
	{
	}
	
	void Start () {
	}
	void Update () 
	{

	}
	void OnDisable()
	{
	
	}
	void OnEnable()
	{	
	}
}
