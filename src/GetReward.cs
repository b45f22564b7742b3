/*
 * Gives timed survival rewards. Change runs once per second through InvokeRepeating and counts
 * remainTime down. When the count drops below 1, it pays coins by reward tier, sets the next wait,
 * may grant shop item 200 or 203, and swaps the icon. Update shows the amount as "+N" through
 * getCoins: it starts the intro, clears getCoins, and on the next frame starts the outro.
 * ShowToast limits immediate toasts to one per second.
 */
using UnityEngine;
using System.Collections;


public class GetReward : MonoBehaviour {
		
		public static GetReward Instance;
		
		public bool IsTiming = false;
		
		public bool IsPause = false;
		
		
		
		public GUI3DObject RewardIcon = null;
		public GUI3DText RewardTextNo=null;
		
		/// <summary>
		/// The gap between rewards equals the entry: the first reward comes 11 s after start and
		/// the second 21 s later. After reward 6, the gaps cycle through remainCirTimes.
		/// </summary>
		private int[] remainTimes=new int[]{11,21,31,41,51,81};
		
		private int[] remainCirTimes=new int[]{41,51,81};
		
		/// <summary>
		/// Reward n, for n from 1 to 5, pays coins[n-1].
		/// </summary>
		private int[] coins = new int[]{5,10,20,40,80,200};
		
		private AvatarFlags avatarFlags;
		
		private int rewardCounts; // 发送的奖励次数
		
		private int cirCounts;
		
		private int remainTime;// 剩余多长时间
				
		private bool hasShow = false;

		
		
		public GUI3DTransition CollectedCoinsTransition;
		public GUI3DText CollectedCoinsText;
		
		private int getCoins = 0;
		
		// Update is called once per frame
		void Update () {
				
				if (getCoins == 0) {
						if (CollectedCoinsTransition != null && CollectedCoinsTransition.CurrentState != GUI3DTransition.States.Hide)
						{
								
								CollectedCoinsTransition.StartOutroTransition();
								
								
								
						} 
						
				} else {
						
						if (CollectedCoinsTransition != null && CollectedCoinsTransition.CurrentState != GUI3DTransition.States.Show && CollectedCoinsTransition.CurrentState != GUI3DTransition.States.Intro )
						{
								
								CollectedCoinsTransition.StartIntroTransition();
								
								
								
						} 
						if (CollectedCoinsText != null) {
								
								CollectedCoinsText.Text = "+" + getCoins.ToString();
								
						} 
						getCoins = 0;
				} 
				
		}
		private void Awake ()
		{
				Instance = this;
				
				Init ();
		}
		
		public void Init ()
		{
				IsTiming = true;
				IsPause = false;
				rewardCounts = 1;
				cirCounts = 0;
				// For example, remainTime starts at 11, so ticks show 10 down to 0 and the 12th
				// tick, 11 s in, pays 5 coins and sets remainTime to 21.
				remainTime = remainTimes [rewardCounts - 1];
				
				RewardTextNo.Text = "10";
				if (avatarFlags == null) {
						avatarFlags = CharHelper.GetAvatarFlags ();
				}
				
		}
		
		private void Start ()
		{
				InvokeRepeating ("Change", 0f, 1f);
		}
		
		
		private void Change ()
		{
				
				if (!IsTiming) {
						return;
				}
				
				if (remainTime < 1) {
						
						// Reward tiers: rewards 1 to 5 pay from the table, reward 6 pays 200, and
						// every later reward pays 250. The wait before reward 6 is remainTimes[5],
						// which is 81.
						if (rewardCounts < 6) {
								avatarFlags.collectedCoins +=	coins [rewardCounts - 1];
								avatarFlags.collectedCoinsLife +=	coins [rewardCounts - 1];
								
								ShowToast ("干的漂亮！获得" + coins [rewardCounts - 1] + "个", RewardIconType.soft);
								
								getCoins = coins [rewardCounts - 1];

								remainTime = remainTimes [rewardCounts];
								
								
						} else if (rewardCounts == 6) {
								
								
								avatarFlags.collectedCoins +=	200; // 200个金币
								avatarFlags.collectedCoinsLife +=	200;
								
								ShowToast ("干的漂亮！获得200个", RewardIconType.soft);
								
								getCoins = 200;
								
								remainTime = remainCirTimes [cirCounts];
								cirCounts++;
								cirCounts %= 3;
								
						} else {
								
								avatarFlags.collectedCoins +=	250;
								avatarFlags.collectedCoinsLife +=	250;
								
								ShowToast ("干的漂亮！获得250个", RewardIconType.soft);
								
								getCoins = 250;
								
								remainTime = remainCirTimes [cirCounts];
								cirCounts++;
								cirCounts %= 3;
								
						}
						
						// 图标设置
						if (rewardCounts == 2) {
								
								
								
								RewardIcon.RefreshMaterial (GUI3DSkinType.shield);
								
						} else if (rewardCounts == 3) {
								
								ShowToast ("坚持住!获得1个", RewardIconType.shield);
								MonoBehaviorSingletonCreate<Shop>.Instance.GetItem (200).Count += 1;
								// The shop count is raised first, then passed as the new count to
								// PurchaseItem together with the item's upgrades.
								GameDataBase<GameData>.Instance.PurchaseItem (200, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem (200).Upgrades, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem (200).Count);
								
								RewardIcon.RefreshMaterial (GUI3DSkinType.soft);
						} else if (rewardCounts == 5) {
								
								RewardIcon.RefreshMaterial (GUI3DSkinType.fallsave);
						} else if (rewardCounts == 6) {
								ShowToast ("坚持住!获得1个", RewardIconType.fallsave);
								MonoBehaviorSingletonCreate<Shop>.Instance.GetItem (203).Count += 1;
								GameDataBase<GameData>.Instance.PurchaseItem (203, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem (203).Upgrades, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem (203).Count);
								RewardIcon.RefreshMaterial (GUI3DSkinType.soft);
								
						} else {
								RewardIcon.RefreshMaterial (GUI3DSkinType.soft);
						} 
						// Past reward 10, a reward whose next number is a multiple of 10 switches
						// the icon, and a multiple of 10 grants an item. For example, reward 19
						// shows shield and reward 20 grants item 200, because 20/10 is even;
						// reward 29 shows fallsave and reward 30 grants item 203.
						if (rewardCounts > 10) {
								if ((rewardCounts + 1) % 10 == 0) {
										if ((rewardCounts + 1) / 10 % 2 == 0) {
												RewardIcon.RefreshMaterial (GUI3DSkinType.shield);
										}else {
												RewardIcon.RefreshMaterial (GUI3DSkinType.fallsave);
										}
								} else if (rewardCounts % 10 == 0) {
										if (rewardCounts / 10 % 2 == 0) {
												
												ShowToast ("坚持住!获得1个", RewardIconType.shield);
												MonoBehaviorSingletonCreate<Shop>.Instance.GetItem (200).Count += 1;
												GameDataBase<GameData>.Instance.PurchaseItem (200, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem (200).Upgrades, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem (200).Count);
												
												RewardIcon.RefreshMaterial (GUI3DSkinType.soft);
										}else {
												
												ShowToast ("坚持住!获得1个", RewardIconType.fallsave);
												MonoBehaviorSingletonCreate<Shop>.Instance.GetItem (203).Count += 1;
												GameDataBase<GameData>.Instance.PurchaseItem (203, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem (203).Upgrades, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem (203).Count);
												RewardIcon.RefreshMaterial (GUI3DSkinType.soft);
										}
								} else {
										RewardIcon.RefreshMaterial (GUI3DSkinType.soft);
								} 
						} 
						
						rewardCounts++;
						
						
				} 
				
				// The decrement comes after any reset, so the label runs from the new wait minus
				// one down to 0.
				remainTime--;
				
				RewardTextNo.Text = remainTime.ToString ();
		}
		
		private void MakeToast (string rewardStr, RewardIconType rewardIconType)
		{
				// Loads the Reward/RewardWarn prefab under this object and destroys it after one
				// second.
				GameObject rewardObj = (GameObject)GameObject.Instantiate (Resources.Load ("Reward/RewardWarn"));
				
				rewardObj.transform.parent = transform;
				
				// reset the local scale
				rewardObj.transform.localScale = Vector3.one;
				RewardWarn RewardTip = rewardObj.GetComponent<RewardWarn> ();
				RewardTip.RewardIconType = rewardIconType;
				RewardTip.RewardText = rewardStr;
				Destroy (rewardObj, 1f);
				
		}
		
		/// <summary>
		/// max one per second
		/// </summary>
		/// <param name="rewardStr">Reward string.</param>
		private void ShowToast (string rewardStr, RewardIconType rewardIconType)
		{
				
				Debug.Log ("ShowToast");
				// The first toast in a second is made at once and blocks others for one second.
				// Later toasts are made one second later without touching hasShow. The coroutines
				// start only while this object is active.
				if (!hasShow) {
						
						hasShow = true;
						
						MakeToast (rewardStr, rewardIconType);
						
						if (gameObject.activeInHierarchy) {
								
								StartCoroutine (cannotshow ());
						} 
						
						
				} else {
						if (gameObject.activeInHierarchy) {
								StartCoroutine (delyShow (rewardStr, rewardIconType));
						}
				} 
				
		}
		private void OnDisable ()
		{
		}
		
		private IEnumerator cannotshow ()
		{
				
				yield return new WaitForSeconds (1f);
				hasShow = false;
				
				
		}
		
		private IEnumerator delyShow (string rewardStr, RewardIconType rewardIconType)
		{
				yield return new WaitForSeconds (1f);
				MakeToast (rewardStr, rewardIconType);
				
				
		}
}
