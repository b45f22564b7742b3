/*
 * Fills one row of the versus results, chosen by positionIndex, once VersusManager reports the
 * race finished. Each frame it shows the row's time or status, marks the player's row with the
 * arrow, and keeps a 3D head of the player or ghost in that row. The head is rebuilt only when the
 * row's occupant changes.
 */
using UnityEngine;

public class VersusResultPosition : MonoBehaviour 
{
	public int positionIndex;
	public GameObject container;
	public GUI3DObject playerArrow;
	public GUI3DText time;
	public Transform headContainer;
	
	bool currentHeadIsPlayer;
	GhostAvatarDescription currentHeadGhost;
	GameObject head;
	
	public void Update()
	{
		if(!VersusManager.Instance.CurrentVersusFinished)
			return;
		
		// Rows past the number of end-race positions are hidden.
		if(positionIndex >= VersusManager.Instance.GetEndRacePositionsCount())
		{
			container.SetActive(false);
		}
		else
		{
			container.SetActive(true);
			UpdatePosition();
		}
	}
	
	/// <summary>
	/// Destroying the head here makes UpdatePosition build a new one when the row is next shown.
	/// </summary>
	public void OnDisable()
	{
		if(head)
		{
			Destroy(head);
			head = null;
		}
	}
	
	void UpdatePosition()
	{
		VersusEndRacePosition position = VersusManager.Instance.GetEndRacePosition(positionIndex);
		if(position != null)
		{
			if (!position.alive)
			{
				this.time.Text = "OUT";
			}
			else if (position.time > 0)
			{	
				// The format is minutes, seconds and hundredths, so 83.456 gives 1:23.45.
				this.time.Text = string.Format("{0:0}:{1:00}.{2:00}", (int)(position.time / 60), (int)position.time % 60, (int)(position.time * 100) % 100);
			}
			else
			{
				this.time.Text = "-:--:--";
			}
			
			// Rebuilds when there is no head, on a switch between player and ghost, or for a
			// different ghost object. A failed build leaves head null, so this retries every
			// frame.
			if(!head 
				|| (position.isPlayer && !currentHeadIsPlayer)
				|| (!position.isPlayer && (currentHeadIsPlayer || position.ghost != currentHeadGhost)))
			{
				UpdateHead(position);
			}
			
			this.playerArrow.SetVisible(position.isPlayer);
		}
		else
		{
			this.playerArrow.SetVisible(false);
			this.time.Text = string.Empty;
		}
	}
	
	void UpdateHead(VersusEndRacePosition position)
	{
		if(!headContainer)
			return;
		
		if(head)
		{
			Destroy(head);
			head = null;
		}	
		
		AvatarHead ah;
		if (position.isPlayer)
		{	
			ah = CharBuilder.Instance.BuildPlayerHead(headContainer.parent,
				headContainer,
				true, true);
			
			this.currentHeadIsPlayer = true;
			this.currentHeadGhost = null;
		}
		else
		{
			ah = CharBuilder.Instance.BuildGhostHead(position.ghost,
				headContainer.parent, headContainer, true, true);
			
			this.currentHeadIsPlayer = false;
			this.currentHeadGhost = position.ghost;
		}
		
		if(ah)
		{		
			head = ah.gameObject;
			LayerUtils.SetLayerRecursively(ah.transform, 9);
			ah.transform.localRotation = ah.transform.localRotation * Quaternion.Euler(Vector3.up*180);
			ah.transform.localPosition += Vector3.up * ah.guiVerticalOffset;
			
			// The head animation and the AvatarHead component are removed, leaving a bare model
			// whose Animator SetIdleAnimation then sets to fixed values.
			PlayerAvatarHeadAnimation anim = ah.GetComponent<PlayerAvatarHeadAnimation>();
			if(anim) Destroy(anim);
			ah.Clean();
			
			Destroy(ah);
			
			SetIdleAnimation(head);
		}
	}
	
	void SetIdleAnimation(GameObject head)
	{
		Animator animator = head.GetComponent<Animator>();		
		if(animator)
		{			
			animator.SetInteger("randomNormal", 0);
			animator.SetInteger("randomTerror", -1);
			animator.SetBool("terror", false);
			animator.SetBool("impact", false);
			animator.SetBool("dead", false);
			animator.SetBool("happy", false);
		}
	}
}
