/*
 * Drives one animated popup made of an icon and a row of digit icons. ShowMultiKill sets the icon
 * and digits, activates the parent and starts the pop intro, and Update then runs on a timer. For
 * the first timeDelay seconds the popup scales down from 2 and fades in. After that, a pickup
 * popup hides at once, while a multi-kill popup pulses for timeWait more seconds before
 * HideMultiKill. Each ShowMultiKill call restarts the timer, so repeated events keep the popup on
 * screen.
 */
using UnityEngine;

public class BonusShowOption : MonoBehaviour{

		public GUI3DObject Icon;
		public GUI3DObject X_icon;
		public GUI3DObject[] num_icon;
		
		public System.Action TransitionEndEvent;
		
		public GUI3DTransition.States CurrentState;
		
		/// <summary>
		/// Both transitions are read from this GameObject in Awake, so it must carry both
		/// components.
		/// </summary>
		private GUI3DPopFrontTransition PopTransition;
		private GUI3DSlideTransition SlideTransition;
		
		
		
		public GameObject parent;
		public Renderer[] renderers;
		
		
		private bool isShow = false;
		private BonusIconType lastType;
		
		private float timer = 0;
		private float timeDelay = 3f;
		private float timeWait = 3f;
		
		private int Count = 0;
		private float startSize = 1;
		private float endSize = 1.5f;	
		
		float timeTemp = 0;
		private bool isMultikill = false;

		private int skinID = 1610;
		
		void Awake ()
		{
				parent.SetActive (false);
				PopTransition = GetComponent<GUI3DPopFrontTransition> ();
				SlideTransition = GetComponent<GUI3DSlideTransition> ();

		}
		

		private void Start() {
		}
	
		private void OnEnable() {
		}
	
		public void OnDisable() {
				CurrentState = GUI3DTransition.States.Hide;
		}
	
		
		private void Update() {
				
				if(isShow)
			{
					
					// Uses the GUI manager's DeltaTime rather than Time.deltaTime, so the popup
					// runs on that clock.
					timer += MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime;
					UpdateSize();
					if( timer> timeDelay)
				{
						if(isMultikill)
						{
							if(timer- timeDelay> timeWait)
						{
					
						HideMultiKill();
						}
						else
						{
							timeTemp += MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime;
							
										// Every 0.4 s the two sizes swap; since the lerp factor
										// timeTemp*2.5 reaches 1 at 0.4 s, the scale swings back
										// and forth between 1 and 1.5.
										if(timeTemp>0.4)
						{
							timeTemp = 0;
							float tempNum = startSize;
							startSize = endSize;
							endSize = tempNum;				
						}
					
							parent.transform.localScale = Vector3.one*Mathf.Lerp(startSize,endSize,timeTemp*(float)2.5);
							
						}
				}
						else
						{
							HideMultiKill();
						}
				}
				else
				{
			MultiKillAction(timer);
		}		
	}
}

		private void UpdateSize ()
		{
				
		
				}
		
		public void ClearData()
		{
			Count = 0;
			timer = 0;
			isShow = false;
		}
		
	/// <summary>
	/// Count goes up by one for a repeated type and restarts at 1 on a new type, but for pickups it
	/// is then overwritten by the count argument, so the argument is used only when multikill is
	/// false.
	/// </summary>
	public void ShowMultiKill(BonusIconType type,bool multikill,int count)
			{
				isMultikill = multikill;
				//首先确定个数  isMultiKill
				//duplicate
				if(lastType==type)
				{
					Count++;
			}
			else
			{
				lastType = type;
				Count =1;
			}
			timer = 0;
			//显示
			parent.SetActive (true);
			//图片生成
		
			if(!multikill&&Icon)
			{
				// The cast maps BonusIconType straight onto GUI3DSkinType by numeric value, so the
				// two enums must line up.
				Icon.ObjectSize = Vector2.zero;
				Icon.RefreshMaterial((GUI3DSkinType)type);
			}
			
			if(multikill)
			{
				// skinID is the skin of digit 0, and digit d uses skinID+d; multi-kill popups and
				// pickup popups use separate digit sets.
				skinID=1625;
			}
			else
			{
				Count = count;
				skinID=1610;
			}
			
			ResolveNumbers(Count);

			// Unsubscribing before subscribing leaves exactly one end handler however often the
			// popup is re-shown, and drops a start handler left from the previous cycle.
			PopTransition.TransitionEndEvent -= new GUI3DTransition.OnTransitionEndEvent(OnTransitionEnd);
			PopTransition.TransitionStartEvent -= new GUI3DTransition.OnTransitionStartEvent(OnTransitionStart);
			SlideTransition.Reset();
			PopTransition.TransitionEndEvent += new GUI3DTransition.OnTransitionEndEvent(OnTransitionEnd);
			PopTransition.StartIntroTransition();
			CurrentState = GUI3DTransition.States.Intro;
			isShow = true;
				//开始动画
				
			}
	
		/// <summary>
		/// Once the intro ends, the next transition start on the pop transition runs
		/// OnTransitionStart.
		/// </summary>
		void OnTransitionEnd (GUI3DOnTransitionEndEvent evt)
		{
			PopTransition.TransitionEndEvent -= new GUI3DTransition.OnTransitionEndEvent(OnTransitionEnd);
			PopTransition.TransitionStartEvent += new GUI3DTransition.OnTransitionStartEvent(OnTransitionStart);
			CurrentState = GUI3DTransition.States.Show;
		}
		
		/// <summary>
		/// Unsubscribes itself so it runs once per show, starts the slide intro, raises
		/// TransitionEndEvent for listeners, and marks the state Hide.
		/// </summary>
		void OnTransitionStart (GUI3DOnTransitionStartEvent evt){
			PopTransition.TransitionStartEvent -= new GUI3DTransition.OnTransitionStartEvent(OnTransitionStart);
			SlideTransition.StartIntroTransition();
		
			if(TransitionEndEvent != null)
				TransitionEndEvent();
				
			CurrentState = GUI3DTransition.States.Hide;
		}
		
		void MultiKillAction(float _timer)
		{
			// For example, a timer of 0.13 gives num 0.5, so the scale is 1.5 and the alpha is
			// 0.5; from 0.26 s on, the scale is 1 and the popup is fully opaque.
			float num = Mathf.Clamp(_timer / 0.26f, 0, 1);
			
			parent.transform.localScale = Vector3.one * (2f - num * 1f);
			Color tempColor =  new Color(1,1,1,num);
			for (int i = 0; i < renderers.Length; i++) {
					renderers[i].material.SetColor("_Color",tempColor);
			}
		}
		
		public void HideMultiKill()
		{
			
			Debug.Log("结束连击提示");
				isShow = false;
				timer = 0;
				parent.SetActive(false);
				Count = 0;
			
			// This zeroes the manager's penguin streak whichever popup is hiding.
			BonusShowManager.Instance.GetLianNum=0;
			PopTransition.StartOutroTransition();
			SlideTransition.StartOutroTransition();
			PopTransition.StartOutroTransition();
		}
		
		
		
		/// <summary>
		/// For example, 12 becomes the chars '1' and '2', so num_icon[0] gets skin skinID+1 and
		/// num_icon[1] gets skinID+2, and the rest are hidden. Digits beyond num_icon.Length are
		/// dropped.
		/// </summary>
		private void ResolveNumbers(int num){
						char[] cs = num.ToString().ToCharArray();
						
						int count = cs.Length;
						
						for(int i=0;i<num_icon.Length;i++)
						{
								if(i<count)
								{
									int val = (int)char.GetNumericValue(cs[i]);
									num_icon[i].ObjectSize = Vector2.zero;
									num_icon[i].RefreshMaterial((GUI3DSkinType)(skinID+val));
									num_icon[i].gameObject.SetActive(true);
								}
								else
								{
									num_icon[i].gameObject.SetActive(false);
								}
						}
		}
}
