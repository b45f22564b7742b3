/*
 * Holds one goal row of a result panel: a text plus a finished and an unfinished marker, of which
 * SetResult keeps exactly one active.
 */
using UnityEngine;

[System.Serializable]
public class LevelMember
{
    public GUI3DText Description;
    public GUI3DObject Finished;
    public GUI3DObject Unfinished;

	public void SetResult( bool isFinish )
	{
		Finished.gameObject.SetActive( isFinish );
		Unfinished.gameObject.SetActive( !isFinish );
	}

	public void SetText( string describe )
	{
		Description.Text = describe;
	}

	public void SetResult( bool isFinish, string describe )
	{
		Finished.gameObject.SetActive( isFinish );
		Unfinished.gameObject.SetActive( !isFinish );
		Description.Text = describe;
	}

}
