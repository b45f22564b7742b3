/*
 * Shows a countdown to a deadline kept in PlayerPrefs and restarts it one hour ahead whenever it
 * runs out. SetTimeData saves the deadline as separate date fields and updates next, GetTimeData
 * reads them back, and Update draws from next each frame. Awake also forces a new deadline on the
 * first run of each new day of the year.
 */
using UnityEngine;
using System;

public class TimerXianShi : MonoBehaviour
{

	public GUI3DText timer;
	DateTime now;
	DateTime next;
	public DateTime NextTime{ get{ return GetTimeData();}
		set{ SetTimeData(value);}    
	}
	
	DateTime GetTimeData()
	{
		int year = PlayerPrefs.GetInt("Time_year", 2015);
		int month = PlayerPrefs.GetInt("Time_month", 1);
		int day = PlayerPrefs.GetInt("Time_day", 1);
		int hour = PlayerPrefs.GetInt("Time_hour", 0);
		int minute = PlayerPrefs.GetInt("Time_minute", 0);
		int second = PlayerPrefs.GetInt("Time_second", 0);
		int milliscond = PlayerPrefs.GetInt("Time_millisecond", 0);
		next = new DateTime(
			year, month, day, hour, minute, second, milliscond, DateTimeKind.Local);
		return next;
	}
	
	void SetTimeData(DateTime now)
	{
		
		PlayerPrefs.SetInt("Time_year", now.Year);
		PlayerPrefs.SetInt("Time_month", now.Month);
		PlayerPrefs.SetInt("Time_day", now.Day);
		PlayerPrefs.SetInt("Time_hour", now.Hour);
		PlayerPrefs.SetInt("Time_minute", now.Minute);
		PlayerPrefs.SetInt("Time_second", now.Second);
		PlayerPrefs.SetInt("Time_millisecond", now.Millisecond);
		next =now;
	}
	void Awake()
	{
		if(PlayerPrefs.GetInt("Time_xianshi_first",0) < System.DateTime.Now.DayOfYear)
		{
			PlayerPrefs.SetInt("Time_xianshi_first",System.DateTime.Now.DayOfYear);
			SetTimeData(System.DateTime.Now.AddHours(1));
		}
		now = System.DateTime.Now;
		next = GetTimeData();
		TimeSpan ts = next - now;
		
		// A deadline still in the future is kept, and one at or before now is pushed an hour
		// ahead.
		if(ts.TotalHours >= 1)
		{
			
		}
		else if(ts.TotalHours <= 0)
		{
			
			SetTimeData(System.DateTime.Now.AddHours(1));
		}
		
	}

	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// With 00:59:30.5 left, Substring(1,7) gives 0:59:30, which parses to 5930. Once the span
		// is negative, -00:00:05 gives 00:00:0, which parses to 0 and restarts the hour.
		string s = (next-System.DateTime.Now).ToString().Substring(1,7);
		timer.Text = s;
		if(int.Parse(s.Replace(":",string.Empty).Replace(".00",string.Empty))<=0)
		{
			
			SetTimeData(System.DateTime.Now.AddHours(1));
			GetTimeData();
		}

		if(Input.GetKeyDown(KeyCode.Alpha1))
		{
			Debug.Log("重置时间 ="+int.Parse(s.Replace(":",string.Empty)));
		}
		if(Input.GetKeyDown(KeyCode.Alpha0))
		{
			Debug.Log("重置时间");
			// 0.001 hours is 3.6 seconds, so key 0 makes the countdown expire almost at once.
			SetTimeData(System.DateTime.Now.AddHours(0.001));
			GetTimeData();
		}
	}
	void OnDisable(){
	}
	void OnEnable()
	{

		// A deadline that passed while the object was disabled is renewed before Update draws it
		// again.
		if((next-System.DateTime.Now).TotalMinutes<=0)
		{
			SetTimeData(System.DateTime.Now.AddHours(1));
			GetTimeData();
		}


	}

}
