/*
 * Turns gameplay events into bonus popups. Item pickups and penguin kills arrive through
 * GameEventDispatcher, each bumps a per-type counter, and the count is passed to one of two
 * BonusShowOption displays: BonusShow for pickups and MultiKillShow for penguin streaks. Counters
 * are shared with the displays, because BonusShowOption.HideMultiKill zeroes the penguin counter
 * through Instance whenever either popup hides. InItData clears everything, and it is triggered
 * when a versus round ends won with the avatar alive.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusShowManager : MonoBehaviour {
		
		/// <summary>
		/// Set in Awake, so the last instance to wake wins; BonusShowOption.HideMultiKill writes
		/// through it, so one must exist before any popup hides.
		/// </summary>
		public static BonusShowManager Instance;
		public BonusShowOption BonusShow;
		public BonusShowOption MultiKillShow;
		
		private float LastTimer = 0;
		private int Cake_Num = 0;
		private int Chicken_Num = 0;
		private int Coin_Num = 0;
		private int banana_Num = 0;
		private int pineapple_Num = 0;
		private int pointsspawner_Num = 0;
		private int strawberry_Num = 0;
		private int Life_Num = 0;
		private int Shield_Num = 0;
		private int Treasure_Num = 0;
		private int Penguin_Num = 0;
		
		static Dictionary<string,int> ch;
		
		void Awake ()
		{
				
				Instance = this;
				
				
		GameEventDispatcher.AddListener("versusfinished", new OnGameEvent (OnVersusFinished), false);
				
				GameEventDispatcher.AddListener ("itemCollected", new OnGameEvent (OnItemCollected));
				GameEventDispatcher.AddListener ("npckilled", new OnGameEvent (OnNpcKilled));
				
		}
		
		public void OnDestroy ()
		{
				GameEventDispatcher.RemoveListener ("itemCollected", new OnGameEvent (OnItemCollected));
				GameEventDispatcher.RemoveListener ("npckilled", new OnGameEvent (OnNpcKilled));
		}
		void Start ()
		{
				
		}
		void OnEnable ()
		{
		}

	
		public void OnDisable ()
		{
			
		}
	
		public void Update ()
		{
				
		}
		
		/// <summary>
		/// Only penguin kills are counted; the Eskimo cases do nothing.
		/// </summary>
		private void OnNpcKilled (object sender, GameEvent e)
		{
				NpcKilledEvent npcKilledEvent = (NpcKilledEvent)e;
				
				switch (npcKilledEvent.npcType) {
						
				case NpcType.Eskimo:

						break;
						
						
				case NpcType.EskimoDouble:

						break;
						
				case NpcType.EskimoCarrier:

						break;
						
				case NpcType.Penguin:
					
					Penguin_Num++;
					
					// The first kill only sets the counter to 1; the popup first appears at the
					// second kill, showing "2". Any popup hiding, item pickups included, resets
					// the counter to 0, so a streak only builds while kills keep coming faster
					// than popups close.
					if(Penguin_Num>1)
				{
					MultiKillShow.ShowMultiKill(BonusIconType.penguin,true,Penguin_Num);
				}
				
				LastTimer = Time.time;

						break;
				}
		}
		
		
		
		/// <summary>
		/// Lets BonusShowOption reset the penguin streak when a popup hides.
		/// </summary>
		public int GetLianNum
		{
				get{return Penguin_Num;}
				set{Penguin_Num=value;}
		}
		
		/// <summary>
		/// Zeroes every counter and hides both displays; each HideMultiKill call also zeroes
		/// Penguin_Num again through GetLianNum.
		/// </summary>
		public void InItData()
		{
			
		Cake_Num = 0;
		Chicken_Num = 0;
		Coin_Num = 0;
		banana_Num = 0;
		pineapple_Num = 0;
		pointsspawner_Num = 0;
		strawberry_Num = 0;
		Life_Num = 0;
		Shield_Num = 0;
		Treasure_Num = 0;
		LastTimer = 0;
		Penguin_Num = 0;
			
			BonusShow.HideMultiKill();
			MultiKillShow.HideMultiKill();
			
		}

		/// <summary>
		/// Each handled type keeps its own running total and shows it with multikill false, so the
		/// icon matches the item and the digits show that total. These totals are reset only by
		/// InItData, so they count for the whole round rather than per streak.
		/// </summary>
		private void OnItemCollected (object sender, GameEvent e)
		{
				
				ItemCollectedEvent itemCollectedEvent = (ItemCollectedEvent)e;
				switch (itemCollectedEvent.item.itemType) {
						
				case ItemType.Breakable:
						break;
						
				case ItemType.Cake:
						// process cake combining
						
					Cake_Num++;	
					BonusShow.ShowMultiKill(BonusIconType.cake,false,Cake_Num);
						
						break;
						
				case ItemType.Chicken:
						
						// process chicken combining
						
					Chicken_Num++;
						BonusShow.ShowMultiKill(BonusIconType.chicken,false,Chicken_Num);
						break;
						
				case ItemType.Coin:
						
				// Coins are not counted here; the popup shows the avatar's collectedCoins plus
				// one, for example 9 collected shows 10.
				Coin_Num = CharHelper.GetAvatar().flags.collectedCoins+1;
				BonusShow.ShowMultiKill(BonusIconType.coin,false,Coin_Num);
						break;
						
				// Fruits are told apart by itemId; an id not listed here shows no popup.
				case ItemType.Fruit:
						
						// 水果
					switch(itemCollectedEvent.item.itemId)
					{
						case "banana":
							
					banana_Num ++;
					BonusShow.ShowMultiKill(BonusIconType.Banana,false,banana_Num);
						
							break;
						case "pineapple":
							
					pineapple_Num ++;
					BonusShow.ShowMultiKill(BonusIconType.ananas,false,pineapple_Num);
							
							break;
						case "pointsspawner":
							
					pointsspawner_Num ++;
					BonusShow.ShowMultiKill(BonusIconType.big_ananas,false,pointsspawner_Num);

							break;
						case "strawberry":
								
					strawberry_Num ++;
					BonusShow.ShowMultiKill(BonusIconType.berries,false,strawberry_Num);
							break;
					}

						break;
						
				case ItemType.Life:

				Life_Num ++;
						
					BonusShow.ShowMultiKill(BonusIconType.live,false,Life_Num);
						break;
				case ItemType.Shield:
						break;
				case ItemType.Treasure:

				Treasure_Num ++;
				BonusShow.ShowMultiKill(BonusIconType.Treasure,false,Treasure_Num);
						break;
				}
		}
	
	
	
		private void OnVersusFinished (object sender, GameEvent e)
		{
			Debug.Log(" 竞赛模式结束·····················································%%%%%%% "+e.Name);
				// Nothing is reset unless the avatar is alive and the current versus was won.
				if (CharHelper.GetAvatarAlive ()) {
						if (MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusWon) {
								VersusMissionTarget.Instance.SetStarState(true, false);
							
							Instance.InItData();
						}
				}
		}
	
}
