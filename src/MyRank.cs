/*
 * Generates and stores a local list of 17 rivals, with names drawn from a fixed pool, scores,
 * grades and ranks, kept in static arrays and mirrored in PlayerPrefs. updateFriendsMsg is the
 * entry point, and callers set myScore first. It reloads the arrays, or regenerates names and
 * ranks when the stored day string changes or isShouldUpdateFriendScore is set, and on every call
 * it regenerates scores. Slots 0-12 get fixed high scores, while slots 13-16 and myRank are placed
 * around myScore by updateLast4Score.
 */
using UnityEngine;

using System.Collections.Generic;//使用数组

/// <summary>
/// 处理本地存储
/// </summary>
public class MyRank {
	/// <summary>
	/// Forces a full regenerate on the next updateFriendsMsg call, which clears it again.
	/// </summary>
	public static bool isShouldUpdateFriendScore = false;
	
	public static string[] friendNameArr = new string[17];
	public static float[] friendScoreArr = new float[17];
	//评级列表 (30-40 SS 20-30 N 10-20 C)
	public static int[] friendGradeArr = new int[17];
	
	//排名列表
	public static int[] friendRankArr = new int[17];
	
	/// <summary>
	/// Replaced by LeaderboardGUI before updateFriendsMsg runs; updateLast4Score picks its band
	/// from this value.
	/// </summary>
	public static float myScore = 5400000f;
	/// <summary>
	/// Derived from myScore in updateLast4Score; LeaderboardGUI gives it to the player's row.
	/// </summary>
	public static int myRank = 5;
	
	/// <summary>
	/// Read position into friendNameArr, advanced by the caller; LeaderboardGUI resets it to 0
	/// before reading 17 names.
	/// </summary>
	public static int pos = 0;
	private static List<string> sourceName = new List<string>(){
		"致命弯道", "再也不知道什么是、微笑", "眼泪的朦胧是浅灰的惆怅い", "你是我触不到的若即若离╮", "微笑，掩埋了眼泪的骄傲。", 
		"(り日光倾城、也未必温暖", "冬日里的绽放的微笑ゝ ", "繁华裹道的壹世乱LUn。", "浅笑温柔背后的悲痛 ", "痛彻心扉的感觉无法消失", "挽留所有不能的挽留、 ", "諆实，伱在皒眼里什麼也|、昰。", 
		"云是蓝天最美的装饰品ゝ", "海风°吹散了我的思念", "╰誓言只适合写在童话里", "群尸玩过界", "隔山有眼", "画一世沉沦〃", "送一世迷醉。", "红颜一笑ヽ", "让我欲罢不能", "゛梦回轮，", "踏不出你的容颜",
		"物似人非丶", "只剩无言的泪ゝ", "指尖゛轻点ζ", "勾勒一抹微笑", 
		"记忆是盛开满纸的荒凉╮", "站在阳光下，", "尘埃也沾染些许阳光的味道。", "﹏ 轻描淡写，", 
		"处处都诠释着那被时间遗忘的回忆。",  "﹏ 一季花落，落满地。", "一脸残笑，笑苍生。"
	};
	
	/// <summary>
	/// 更新好友的数组
	/// </summary>
	public static void updateFriendsMsg(){
		// The date check runs first even when the flag is set, so it always stamps today's value
		// and, on a same-day call, reloads the arrays before any regeneration.
		if(isshouldUpdateFrendsMsgByTime() || isShouldUpdateFriendScore) {
			Debug.LogError("Reset Friends Info");
			isShouldUpdateFriendScore = false;
			updateFriendsName();
			updateFriendsRank();
			
			//保存数组分数
			for(int i = 0;i < 17;i ++) {
				//保存
				PlayerPrefs.SetInt("friendRankArr" + i, friendRankArr[i]);
				PlayerPrefs.SetFloat("friendScoreArr" + i, friendScoreArr[i]);
				PlayerPrefs.SetInt("friendGradeArr" + i, friendGradeArr[i]);
			}
		}
		// Scores are regenerated on every call, after the save above, so the scores in memory
		// afterward come from this step rather than from PlayerPrefs.
		updateFriendsScore();
	}
	/// <summary>
	/// 判断是否需要按日期更新好友信息
	/// </summary>
	private static bool isshouldUpdateFrendsMsgByTime() {
		// Compares the first ten characters of the current date-time string with the stored
		// lastTime; a mismatch stores the new value and reports that a regenerate is due.
		string currentDateTime = System.DateTime.Now.ToString().Substring(0,10);
		if(currentDateTime != PlayerPrefs.GetString("lastTime")) {
			PlayerPrefs.SetString("lastTime", currentDateTime);
			return true;
		}else{
			
			//重新获取数组分数
			for(int i = 0;i < 17;i ++) {
				friendRankArr[i] = PlayerPrefs.GetInt("friendRankArr" + i);
				// Names are restored through the index into sourceName that updateFriendsName
				// stored.
				friendNameArr[i] = sourceName[PlayerPrefs.GetInt("_indexfriendNameArr" + i, -1)];
				friendScoreArr[i] = PlayerPrefs.GetFloat("friendScoreArr" + i);
				friendGradeArr[i] = PlayerPrefs.GetInt("friendGradeArr" + i);
			}
			
			return false;
		}
	}
	/// <summary>
	/// 生成随机好友排名
	/// </summary>
	private static void updateFriendsRank(){
		// Only slots 0-12 are numbered here, as ranks 1 to 13; slots 13-16 get their ranks in
		// updateLast4Score.
		for(int i = 0;i < 13;i ++) {
			friendRankArr[i] = i + 1;
		}
	}
	/// <summary>
	/// 生成随机好友名字
	/// </summary>
	private static void updateFriendsName() {
		Debug.Log("初始化名字" + sourceName.Count);
		// Drawing from a copy removes each picked name, so the 17 names are distinct, while the
		// stored index is looked up in the untouched sourceName so a later reload maps back to the
		// same text.
		List<string> newSourceName = new List<string>();
		foreach(string item in sourceName) {
			newSourceName.Add (item);
		}
		for(int i = 0;i < 17;i ++) {
			int index = Random.Range(0, newSourceName.Count - 1);
			friendNameArr[i] = newSourceName[index];
			PlayerPrefs.SetInt ("_indexfriendNameArr" + i, sourceName.IndexOf(newSourceName[index]));
			newSourceName.RemoveAt(index);
		}
	}
	/// <summary>
	/// 生成随机好友分数
	/// </summary>
	private static void updateFriendsScore() {
		// Order matters: the top band of updateLast4Score counts how many of slots 0-12 the player
		// beats, so those scores must be fresh first.
		updateFront13Score();
		updateLast4Score();
	}
	/// <summary>
	/// 生成随机好友分数 1-13
	/// </summary>
	private static void updateFront13Score() {
		for(int i = 0;i < 13;i ++) {
			// Slot i scores 5,000,000 + 200,000 × i plus an offset from -90,000 to 89,999, so slot
			// 12 lands between 7,310,000 and 7,489,999; grades are integers 30 to 39.
			float tempScore = 5000000 + (i * 200000) + UnityEngine.Random.Range(-90000,90000);
			friendScoreArr[i] = tempScore;
			friendGradeArr[i] = UnityEngine.Random.Range(30,40);
		}
	}
	/// <summary>
	/// 生成随机好友分数 14-16
	/// </summary>
	private static void updateLast4Score() {
		// Four bands by myScore: below 200,000, from 200,000 up to 2,200,000, up to 2,600,000, and
		// above that. In the two middle bands slots 13-16 are placed around the player's score,
		// with ranks taken near myRank.
		if(myScore < 200000) {
			//第一种情况只派发4份排位。
			myRank = 10001;
			friendScoreArr[13] = UnityEngine.Random.Range(200000, 209999);
			friendScoreArr[14] = UnityEngine.Random.Range(210000, 219999);
			friendScoreArr[15] = UnityEngine.Random.Range(220000, 229999);
			friendScoreArr[16] = UnityEngine.Random.Range(230000, 239999);
			friendRankArr[13] = UnityEngine.Random.Range(8300, 8400);
			friendRankArr[14] = UnityEngine.Random.Range(8600, 8700);
			friendRankArr[15] = UnityEngine.Random.Range(9000, 9100);
			friendRankArr[16] = UnityEngine.Random.Range(9400, 9300);
			friendGradeArr[13] = UnityEngine.Random.Range(10, 30);
			friendGradeArr[14] = UnityEngine.Random.Range(10, 30);
			friendGradeArr[15] = UnityEngine.Random.Range(10, 30);
			friendGradeArr[16] = UnityEngine.Random.Range(10, 30);
		}else if(myScore >= 200000 && myScore < 2200000){
			updateMyRank1();
			// The special cases cover the band's ends: at rank 10000 all four slots score above
			// the player, and at the clamp of 100 all four score below.
			if(myRank == 10000){
				friendScoreArr[16] = myScore + UnityEngine.Random.Range(1,4500);
				friendScoreArr[15] = myScore + UnityEngine.Random.Range(10000,40500);
				friendScoreArr[14] = myScore + UnityEngine.Random.Range(20000,50500);
				friendScoreArr[13] = myScore + UnityEngine.Random.Range(30000,60500);
				
				friendRankArr[16] = 9999;
				friendRankArr[15] = 9990;
				friendRankArr[14] = 9980;
				friendRankArr[13] = 9970;
				
			}else if(myRank == 9999){
				
				friendScoreArr[16] = myScore - UnityEngine.Random.Range(1,40500);
				friendScoreArr[15] = myScore + UnityEngine.Random.Range(1,40500);
				friendScoreArr[14] = myScore + UnityEngine.Random.Range(10000,40500);
				friendScoreArr[13] = myScore + UnityEngine.Random.Range(20000,50500);
				
				friendRankArr[16] = 10000;
				friendRankArr[15] = 9989;
				friendRankArr[14] = 9979;
				friendRankArr[13] = 9969;
				
			}else if(myRank == 100){
				
				friendScoreArr[16] = myScore - UnityEngine.Random.Range(1,4500);
				friendScoreArr[15] = myScore - UnityEngine.Random.Range(10000,40500);
				friendScoreArr[14] = myScore - UnityEngine.Random.Range(20000,50500);
				friendScoreArr[13] = myScore - UnityEngine.Random.Range(30000,60500);
				
				friendRankArr[16] = 130;
				friendRankArr[15] = 120;
				friendRankArr[14] = 110;
				friendRankArr[13] = 101;
				
			}else if(myRank == 101) {
					
				friendScoreArr[16] = myScore + UnityEngine.Random.Range(1,4500);
				friendScoreArr[15] = myScore - UnityEngine.Random.Range(1,4500);
				friendScoreArr[14] = myScore - UnityEngine.Random.Range(10000,40500);
				friendScoreArr[13] = myScore - UnityEngine.Random.Range(20000,50500);
				
				friendRankArr[16] = 121;
				friendRankArr[15] = 111;
				friendRankArr[14] = 102;
				friendRankArr[13] = 100;
					
			}else {
				// General case: slots 13 and 14 score above the player with ranks myRank-10 and
				// myRank-1, and slots 15 and 16 score below with myRank+1 and myRank+10. Example:
				// myRank 5000 gives 4990, 4999, 5001 and 5010.
				friendScoreArr[16] = myScore - UnityEngine.Random.Range(10000,40500);
				friendScoreArr[15] = myScore - UnityEngine.Random.Range(1,4500);
				friendScoreArr[14] = myScore + UnityEngine.Random.Range(1,4500);
				friendScoreArr[13] = myScore + UnityEngine.Random.Range(10000,40500);
				
				friendRankArr[16] = (myRank + 10);
				friendRankArr[15] = (myRank + 1);
				friendRankArr[14] = (myRank - 1);
				friendRankArr[13] = (myRank - 10);
			}
			friendGradeArr[13] = UnityEngine.Random.Range(10, 30);
			friendGradeArr[14] = UnityEngine.Random.Range(10, 30);
			friendGradeArr[15] = UnityEngine.Random.Range(10, 30);
			friendGradeArr[16] = UnityEngine.Random.Range(10, 30);
		}else if(myScore >= 2200000 && myScore <2600000){
			updateMyRank2();
			if(myRank ==99){
				friendScoreArr[16] = myScore + UnityEngine.Random.Range(1,4500);
				friendScoreArr[15] = myScore + UnityEngine.Random.Range(10000,40500);
				friendScoreArr[14] = myScore + UnityEngine.Random.Range(20000,50500);
				friendScoreArr[13] = myScore + UnityEngine.Random.Range(30000,60500);
				
				friendRankArr[13] = 69;
				friendRankArr[14] = 79;
				friendRankArr[15] = 89;
				friendRankArr[16] = 98;
				
			}else if(myRank == 98){
				friendScoreArr[16] = myScore - UnityEngine.Random.Range(1,4500);
				friendScoreArr[15] = myScore + UnityEngine.Random.Range(1,4050);
				friendScoreArr[14] = myScore + UnityEngine.Random.Range(10000,40500);
				friendScoreArr[13] = myScore + UnityEngine.Random.Range(20000,50500);
				
				friendRankArr[13] = 78;
				friendRankArr[14] = 88;
				friendRankArr[15] = 97;
				friendRankArr[16] = 99;
				
			}else if(myRank == 14){
				friendScoreArr[16] = myScore - UnityEngine.Random.Range(1,4500);
				friendScoreArr[15] = myScore - UnityEngine.Random.Range(10000,40500);
				friendScoreArr[14] = myScore - UnityEngine.Random.Range(20000,50500);
				friendScoreArr[13] = myScore - UnityEngine.Random.Range(30000,60500);
				
				friendRankArr[13] = 15;
				friendRankArr[14] = 24;
				friendRankArr[15] = 34;
				friendRankArr[16] = 44;
				
			}else if(myRank == 15) {
				friendScoreArr[16] = myScore + UnityEngine.Random.Range(1,4500);
				friendScoreArr[15] = myScore - UnityEngine.Random.Range(1,4050);
				friendScoreArr[14] = myScore - UnityEngine.Random.Range(10000,40500);
				friendScoreArr[13] = myScore - UnityEngine.Random.Range(20000,50500);
				
				friendRankArr[13] = 14;
				friendRankArr[14] = 16;
				friendRankArr[15] = 25;
				friendRankArr[16] = 35;
				
			}else {
				friendScoreArr[16] = myScore - UnityEngine.Random.Range(10000,40500);
				friendScoreArr[15] = myScore - UnityEngine.Random.Range(1,4500);
				friendScoreArr[14] = myScore + UnityEngine.Random.Range(1,4050);
				friendScoreArr[13] = myScore + UnityEngine.Random.Range(10000,40500);
				
				friendRankArr[13] = (myRank - 10);
				friendRankArr[14] = (myRank - 1);
				friendRankArr[15] = (myRank + 1);
				friendRankArr[16] = (myRank + 10);
			}
			friendGradeArr[13] = UnityEngine.Random.Range(10, 30);
			friendGradeArr[14] = UnityEngine.Random.Range(10, 30);
			friendGradeArr[15] = UnityEngine.Random.Range(10, 30);
			friendGradeArr[16] = UnityEngine.Random.Range(10, 30);
		}else {
			for(int i=13;i<17;i++){
				friendScoreArr[i] = UnityEngine.Random.Range(200000, 240000);
			}
			
			friendRankArr[13] = UnityEngine.Random.Range(8300, 8400);
			friendRankArr[14] = UnityEngine.Random.Range(8600, 8700);
			friendRankArr[15] = UnityEngine.Random.Range(9000, 9100);
			friendRankArr[16] = UnityEngine.Random.Range(9400, 9300);
			friendGradeArr[13] = UnityEngine.Random.Range(10, 30);
			friendGradeArr[14] = UnityEngine.Random.Range(10, 30);
			friendGradeArr[15] = UnityEngine.Random.Range(10, 30);
			friendGradeArr[16] = UnityEngine.Random.Range(10, 30);
			
			// myRank starts at 14 and drops by one for each of slots 0-12 the player outscores.
			// Example: 6,000,000 beats slots 0-4 and maybe slot 5, giving 9 or 8.
			myRank = 14;
			for(int i=0;i<13;i++) {
				if(myScore > friendScoreArr[i]){
					myRank --;
				}
			}
		}
		
	}
	//
	// 100 userCount
	// y = (t - 200000) / ((2200000 - 200000) /((100) / 2))
	// y = (t - 200000) / 200
	// y = (x - t) / 200
	// (x - y) * 200 = t
	//			100 - 50 = 200000 / 200 = 1000
	//			20 - 10 = 20000 / 200 = 100
	//			

	private static void updateMyRank1(){
		// Example: myScore 1,200,000 gives 10000 - 1,000,000 / 200 = 5000; scores from 2,180,000
		// up reach the floor of 100.
		myRank = (int)Mathf.Max(100, 10000 - (myScore - 200000) / 200);
	}
	//y=((t - 2200000))/(4500)
	private static void updateMyRank2(){
		// Example: 2,400,000 gives 100 - 200,000 / 4500 ≈ 55.6, truncated to 55; the band runs
		// from 100 at 2,200,000 down to 11 just below 2,600,000.
		myRank = (int)(100 - (myScore - 2200000) / 4500);
	}

}
