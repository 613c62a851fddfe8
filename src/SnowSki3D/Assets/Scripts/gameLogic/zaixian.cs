/*
 * Runs a daily online-time reward, a seven-day login reward, a redeem panel, a revive countdown
 * and the timer class that drives them. zaixianjl first learns today's date as a packed integer in
 * unixTime, from the device clock or from a web reply polled once per second, and only then builds
 * its panels and counts down to each of three rewards. day7reward reads the same day value, and it
 * and duihuanma block the main menu buttons while shown. Panels waiting to appear are queued in
 * SkiGameManager.Instance.m_kuangList and shown through initKuang; every timer ticks from
 * SkiGameManager.Instance.m_updateEvent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class zaixianjl
{
	public GUITransitionAnimator zaixianjlPrefab;
	private GUITransitionAnimator m_zaixianjl;

	public GUITransitionAnimator zxjlkuangPrefab;
	private GUITransitionAnimator m_zxjlkuang;

	/// <summary>
	/// Reward step: 0, 1 and 2 select the coin, first booster and second booster rewards; 3 means
	/// all three are claimed for the day.
	/// </summary>
	private int m_state = 0;
	private timeControl m_timeControl;

	/// <summary>
	/// Remaining wait as [minutes, seconds], shown as two digits each by setTimeString.
	/// </summary>
	private int[] m_time = new int[2];
	public bool m_canClick = false;

	/// <summary>
	/// Waits before each reward: 5:00 for the first, then 10:00 and 15:00 after each claim.
	/// </summary>
	private int[] m_time0 = new int[2]{ 5, 0 };
	private int[] m_time1 = new int[2]{ 10, 0 };
	private int[] m_time2 = new int[2]{ 15, 0 };

	public bool m_isOpen;

	/// <summary>
	/// Today's date packed as year*10000+month*100+day; compared with the saved day to reset
	/// progress, and also read by day7reward.
	/// </summary>
	public static int unixTime = 0; 

	public void init()
	{
		// The poll timer is created in every case but only started when the web request is made.
		m_tc = new timeControl (wwwlunxun,1);

		// This channel skips the network; the device date formatted as yyyyMMdd parses straight
		// into the packed day integer.
		if (SkiGameManager.m_publishChannelname == "telecom") {
			unixTime = int.Parse(System.DateTime.Now.ToString("yyyyMMdd"));
			init0();
			m_isOpen = true;
		}
		else if (Application.internetReachability != NetworkReachability.NotReachable) {
			GetKTUnixTime ();
		} else {
			// Without a network the panels are never built, and show and hide do nothing.
			m_isOpen = false;
		}
	}

	private WWW m_www;
	private timeControl m_tc;

	private void init0()
	{
		m_zaixianjl = TransformUtils.Instantiate (zaixianjlPrefab, SkiGameManager.Instance.guiCamera.transform);
		m_zxjlkuang = TransformUtils.Instantiate (zxjlkuangPrefab, SkiGameManager.Instance.guiCamera.transform);

		m_timeControl = new timeControl (update, 1);

		initTime ();
		setCanClick (false);

	}
	/// <summary>
	/// Runs about once a second while the request is pending; until it finishes the feature is
	/// marked closed.
	/// </summary>
	private void wwwlunxun()
	{
		if(m_www.isDone){
			Debug.Log("----m_www.error = "+m_www.error);
			Debug.Log("----m_www.text = "+m_www.text);
			m_tc.stop();
			
			string str = m_www.text;
			
			if(str != null && str != "")
			{
				// An empty reply leaves the panels unbuilt and the poll stopped.
				unixTime = ParseTimeNewWithString(str);
				Debug.Log("###########unixTime = "+unixTime);
				init0();
				m_isOpen = true;
				//添加每日签到
				Launcher.InitDay7Reward_zxTime(unixTime);
				if(Launcher.m_hasday7reward)
				{
					// If other panels are already queued this entry waits its turn, because each
					// panel calls initKuang again on closing; only an empty queue starts showing
					// at once.
					if(SkiGameManager.Instance.m_kuangList.Count > 0)
					{
						SkiGameManager.Instance.m_kuangList.Add(1);
					}else{
						SkiGameManager.Instance.m_kuangList.Add(1);
						SkiGameManager.Instance.initKuang();
					}
				}
			}
		}else{
			m_isOpen = false;
		}
	}
	/// <summary>
	/// Reads key=value pairs separated by ';', matching keys by substring. A missing or unparsable
	/// field stays 0, and year Y, month M, day D give Y*10000+M*100+D, the same form as the
	/// device-clock branch.
	/// </summary>
	public int ParseTimeNewWithString(string data)
	{
		int year = 0;
		int month = 0;
		int day = 0;
		string[] lines = data.Split (';');
		foreach (string line in lines) {
			string[] keyValues = line.Split('=');
			if(keyValues.Length == 2)
			{
				if(keyValues[0].Contains("nyear"))
				{
					int.TryParse(keyValues[1],out year);
					Debug.Log("year = "+year);
				}
				if(keyValues[0].Contains("nmonth"))
				{
					int.TryParse(keyValues[1],out month);
				}
				if(keyValues[0].Contains("nday"))
				{
					int.TryParse(keyValues[1],out day);
				}
			}
		}
		int days = year*10000+month*100+day;
		return days;

	}
	/// <summary>
	/// Treats the text as seconds since the Unix epoch in local time; seven appended zeros turn
	/// seconds into 100-nanosecond ticks, e.g. "60" becomes 600000000 ticks, one minute. Non-digit
	/// text makes long.Parse throw.
	/// </summary>
	public static string GetNoralTime(string now)
	{
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
		long lTime = long.Parse(now + "0000000");
		TimeSpan toNow = new TimeSpan(lTime);
		return startTime.Add(toNow).ToString("yyyyMMdd");
	}
	private void GetKTUnixTime()
	{
		Debug.Log("-----GetKTUnixTime");
	
		m_www = new WWW ("http://www.beijing-time.org/time.asp");
		
		m_tc.start ();

	}
	public void click()
	{
		// Ignored until the countdown ends and while the tutorial, seven-day or redeem panel is
		// up.
		if(m_canClick && !GUITutorials.Instance.IsShowing && !day7reward.m_isShow && !duihuanma.m_isShowing)
		{
			duihuanma.pingbianjian();//屏蔽键


			if (GUITutorials.Instance != null){
				GUITutorialsButton.isShowHelp = false;
				GUITutorials.Instance.Hide();
			}//在线计量点击的时候如果正在弹出教程页面，则回收掉教程页面
			// Further clicks stay blocked while the box is open; ClickKuang reopens them only once
			// the countdown ends or the last reward is reached.
			setCanClick(false);
		m_zxjlkuang.Show();
			m_zxjlkuang.m_zxjlkuangs.m_word[0].SetActive(false);
			m_zxjlkuang.m_zxjlkuangs.m_word[1].SetActive(false);
			m_zxjlkuang.m_zxjlkuangs.m_word[2].SetActive(false);
			m_zxjlkuang.m_zxjlkuangs.m_word[3].SetActive(false);

		// Exactly one of the four messages is shown, chosen by m_state; state 3 also swaps the
		// first sprite for the second.
		if(m_state == 0)
		{
				m_zxjlkuang.m_zxjlkuangs.m_word[0].SetActive(true);
		}else if(m_state == 1)
		{
				m_zxjlkuang.m_zxjlkuangs.m_word[1].SetActive(true);
			}else if(m_state == 2)
			{
				m_zxjlkuang.m_zxjlkuangs.m_word[2].SetActive(true);
			}else if(m_state == 3){
				m_zxjlkuang.m_zxjlkuangs.m_word[3].SetActive(true);

				m_zxjlkuang.m_zxjlkuangs.m_sp[0].SetActive(false);
				m_zxjlkuang.m_zxjlkuangs.m_sp[1].SetActive(true);
		}
		}
	}

	public void ClickKuang()
	{
		m_zxjlkuang.Hide();

		duihuanma.anjianOpen();//开启按键

		// The two boosters are the items at slots 8 and 9 of the third shop tab.
		Item_Booster wudi = GUIShop.Instance.m_tabs[2].SelectedItem_(8) as Item_Booster;
		Item_Booster beishu = GUIShop.Instance.m_tabs[2].SelectedItem_(9) as Item_Booster;

		// State 3 grants nothing, so clicking after the third reward only shows its message.
		switch(m_state )
		{
			case 0:GameState.IncrementCoinCount(100);
				break;
			case 1:wudi.booster.CurrentCount++;
				break;
			case 2:beishu.booster.CurrentCount++;
				break;
		}
		if(m_state == 0)
		{
			// Each claim starts the next wait: after the coins the countdown restarts at 10:00,
			// after the first booster at 15:00.
			m_state ++;
			m_timeControl.start();
			setTime (m_time1);
			saveTime ();
			
		}else if(m_state == 1){
			m_state ++;
			m_timeControl.start();
			setTime (m_time2);
			saveTime ();
		}else if(m_state == 2)
		{
			// After the third claim no timer runs; clicks stay open, but setCanClick shows the
			// idle word and hides the digits.
			m_state ++;
			setCanClick (true);
			saveTime ();
			
		} else if(m_state == 3)
		{
			setCanClick (true);
			
		}

		GameState.Save();

	}

	public void show()
	{
		if (m_isOpen) {
			m_zaixianjl.Show ();
		}
	}

	public void hide()
	{
		if (m_isOpen) {
			m_zaixianjl.Hide ();
		}
	}

	/// <summary>
	/// word[1], the claimable mark, shows only when clicks are open and m_state is below 3; every
	/// other case shows word[0].
	/// </summary>
	private void setCanClick(bool canclick)
	{
		m_canClick = canclick;
		if(!m_canClick)
		{
			if(m_state<3)
			{
				m_zaixianjl.m_zaixianjls.m_word[0].SetActive(true);
				m_zaixianjl.m_zaixianjls.m_word[1].SetActive(false);
			}else{
				m_zaixianjl.m_zaixianjls.m_word[0].SetActive(true);
				m_zaixianjl.m_zaixianjls.m_word[1].SetActive(false);
			}
		}
		else{
			if(m_state <3)
			{
				m_zaixianjl.m_zaixianjls.m_word[0].SetActive(false);
				m_zaixianjl.m_zaixianjls.m_word[1].SetActive(true);
			}else{
				m_zaixianjl.m_zaixianjls.m_word[0].SetActive(true);
				m_zaixianjl.m_zaixianjls.m_word[1].SetActive(false);
			}
		}

		if(m_state >= 3)
		{
			m_zaixianjl.m_zaixianjls.m_numberMesh[0].gameObject.transform.parent.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// A remaining time of 0:00 makes the reward claimable and stops the timer; otherwise the
	/// elapsed whole seconds in m_step are subtracted.
	/// </summary>
	private void update()
	{
		if(m_time[0] == 0 && m_time[1] == 0)
		{
			setCanClick(true);
			m_timeControl.stop();
			saveTime();
		}else{
			jianNumber(m_timeControl.m_step);	
		}

		setTimeString ();

	}
	int fen;
	int miao;

	/// <summary>
	/// Subtracts with a borrow: from 5:00 a step of 1 gives [5,-1], then [4,59]. Progress is saved
	/// only on a borrow, so about once a minute, and a result below zero is clamped to 0:00.
	/// </summary>
	private void jianNumber(int step)
	{
		fen = step / 60;
		miao = step % 60;
		
		m_time [0] -= fen;
		m_time [1] -= miao;
		if(m_time[1]<0)
		{
			if(m_time[0]>0)
			{
				m_time[1]+=60;
				m_time[0] --;
				saveTime();
			}else{
				m_time[1] = 0;
			}
		}
		if(m_time[0]<0)
		{
			m_time[0] = 0;
		}
	}

	/// <summary>
	/// A new day restarts at state 0 with 5:00; the same day resumes the saved state and remaining
	/// time.
	/// </summary>
	private void initTime()
	{
		m_isOpen = true;
		if(isNewDay())
		{
			setTime (m_time0);
			m_state = 0;
		}else{
			loadTime();
		}
		setTimeString();
		m_timeControl.start ();
	}
	public void saveTime()
	{
		int nowTime = zaixianjl.unixTime;
		GameState.SetInt ("zaixianjl_daytime", nowTime);
		GameState.SetInt ("zaixianjl_m_state", m_state);
		GameState.SetInt ("zaixianjl_m_time0", m_time[0]);
		GameState.SetInt ("zaixianjl_m_time1", m_time[1]);
		GameState.Save ();
	}

	private void loadTime()
	{
		m_state = GameState.GetInt ("zaixianjl_m_state",0);
		m_time [0] = GameState.GetInt ("zaixianjl_m_time0");
		m_time [1] = GameState.GetInt ("zaixianjl_m_time1");
	}

	/// <summary>
	/// The -1 default makes the first run a new day; any change of the day value, forward or back,
	/// resets.
	/// </summary>
	private bool isNewDay(){
		int lastDayTime = GameState.GetInt ("zaixianjl_daytime", -1);
		int nowTime = zaixianjl.unixTime;
		Debug.Log("lastDayTime"+lastDayTime+"nowDay"+nowTime);
		if(nowTime != lastDayTime){
			return true;
		}
		return false;
	}

	private void setTime(int[] time)
	{
		m_time [0] = time[0];
		m_time [1] = time[1];
	}

	private void setTimeString()
	{
		// E.g. [4,59] shows the digits 0, 4, 5, 9.
		m_zaixianjl.m_zaixianjls.m_numberMesh[0].text = (m_time[0]/10).ToString();
		m_zaixianjl.m_zaixianjls.m_numberMesh[1].text = (m_time[0]%10).ToString();
		m_zaixianjl.m_zaixianjls.m_numberMesh[2].text = (m_time[1]/10).ToString();
		m_zaixianjl.m_zaixianjls.m_numberMesh[3].text = (m_time[1]%10).ToString();
	}

}

[System.Serializable]
public class day7reward
{
	public GUITransitionAnimator day7rewardPrefab;
	private GUITransitionAnimator m_day7reward;
	private GameObject m_okSprite;

	public static bool m_isShow = false;

	/// <summary>
	/// Builds the panel for day index Launcher.m_dayCount: hooks from that day onward are hidden,
	/// so only earlier days are ticked, and that day's effect is lit. Main buttons are blocked
	/// while it shows.
	/// </summary>
	public void init()
	{
		Debug.Log("------day7reward init");
		m_day7reward = TransformUtils.Instantiate (day7rewardPrefab, SkiGameManager.Instance.guiCamera.transform);
		m_day7reward.m_day7rewards.m_mr.material.color = Color.yellow;

		m_isShow = true;

		for(int i = Launcher.m_dayCount;i<7;i++)
		{
			m_day7reward.m_day7rewards.m_hooks[i].SetActive(false);
		}
		m_day7reward.m_day7rewards.m_effects[Launcher.m_dayCount].SetActive(true);

		duihuanma.pingbianjian();

		// An item already owned before its day comes sets a kaiguan flag, which swaps that day's
		// picture and makes huodeReward pay coins instead; a saved flag stays set.
		if(Launcher.m_dayCount < 2 && GameState.GetInt("Scarf_Fireball",0) == 1)
		{
			GameState.SetInt("kaiguan2",1);
		}
		if(Launcher.m_dayCount < 3 && GameState.GetInt("Costume_China0",0) == 1)
		{
			GameState.SetInt("kaiguan3",1);
		}
		if(Launcher.m_dayCount < 7 && GameState.GetInt("Snowmobile_Fireball",0) == 1)
		{
			GameState.SetInt("kaiguan7",1);
		}
		GameState.Save();

		if(GameState.GetInt("kaiguan2",0) == 1)
		{
			m_day7reward.m_day7rewards.kaiguan2[0].SetActive(false);
			m_day7reward.m_day7rewards.kaiguan2[1].SetActive(true);
		}
		if(GameState.GetInt("kaiguan3",0) == 1)
		{
			m_day7reward.m_day7rewards.kaiguan3[0].SetActive(false);
			m_day7reward.m_day7rewards.kaiguan3[1].SetActive(true);
		}
		if(GameState.GetInt("kaiguan7",0) == 1)
		{
			m_day7reward.m_day7rewards.kaiguan7[0].SetActive(false);
			m_day7reward.m_day7rewards.kaiguan7[1].SetActive(true);
		}

	}

	/// <summary>
	/// Grants today's reward, then records today as the last login and advances the day count by
	/// one.
	/// </summary>
	public void clicklingqu()
	{
		huodeReward (Launcher.m_dayCount);
		GameState.SetInt ("day7lastLogin", zaixianjl.unixTime);
		int nowCount = Launcher.m_dayCount +1;
		GameState.SetInt ("day7Count", nowCount);

		// Owning all three items unlocks Suit_Fireball, only once.
		if(GameState.GetInt ("Scarf_Fireball", 0) == 1 && GameState.GetInt ( "Costume_China0" , 0) == 1 &&GameState.GetInt ("Snowmobile_Fireball", 0) == 1 &&
		   GameState.GetInt ("Suit_Fireball" , 0) == 0)
		{
			GameState.SetInt("Suit_Fireball",1);
		}
		GameState.Save ();
		Hide ();
	}

	private void huodeReward(int number)
	{
		Item_Booster wudi = GUIShop.Instance.m_tabs[2].SelectedItem_(8) as Item_Booster;
		Item_Booster beishu = GUIShop.Instance.m_tabs[2].SelectedItem_(9) as Item_Booster;
		// Day 0 gives 200 coins, 3 gives 1500, 4 and 5 give boosters, and 1, 2 and 6 give an item
		// or, when its kaiguan flag is set, 300, 1000 or 3000 coins; other values grant nothing.
		switch(number)
		{
			case 0:
				GameState.IncrementCoinCount(200);
				break;
			case 1:
				if(GameState.GetInt("kaiguan2",0) == 0)
				{
					GameState.SetInt("Scarf_Fireball",1);
				}else{
					GameState.IncrementCoinCount(300);
				}
				break;
			case 2:
				if(GameState.GetInt("kaiguan3",0) == 0)
				{
					GameState.SetInt("Costume_China0",1);
				}else{
					GameState.IncrementCoinCount(1000);
				}
				break;
			case 3:
				GameState.IncrementCoinCount(1500);
				break;
			case 4:
				wudi.booster.CurrentCount=wudi.booster.CurrentCount+3;
				beishu.booster.CurrentCount+=1;
				break;
			case 5:
				wudi.booster.CurrentCount+=6;
				beishu.booster.CurrentCount+=3;
				break;
			case 6:
				if(GameState.GetInt("kaiguan7",0) == 0)
				{
					GameState.SetInt("Snowmobile_Fireball",1);
				}else{
					GameState.IncrementCoinCount(3000);
				}
				break;
		}
		GameState.Save ();
	}

	public void Hide()
	{
		m_day7reward.Hide();
		duihuanma.anjianOpen();//开启按键
		// Removes this panel's queue entry 1 so initKuang can show whatever is queued next.
		SkiGameManager.Instance.m_kuangList.Remove(1);
		SkiGameManager.Instance.initKuang();

		m_isShow = false;
	}
}

[System.Serializable]
public class duihuanma
{
	public GUITransitionAnimator guiDuihuanmaPrefab;
	private GUITransitionAnimator m_guiDuihuanma;
	private GUIButton m_OkButton;
	private GUIButton m_CloseButton;
	
	public static bool m_isShowing = false;
	public void init()
	{
		m_guiDuihuanma = TransformUtils.Instantiate (guiDuihuanmaPrefab, SkiGameManager.Instance.guiCamera.transform);
		Debug.Log("-----m_guiDuihuanma.name"+m_guiDuihuanma.name);
		m_OkButton = m_guiDuihuanma.m_duihuanma.OkButton;
		m_CloseButton = m_guiDuihuanma.m_duihuanma.CloseButton;
		m_guiDuihuanma.m_duihuanma.mr.material.color = Color.yellow;

		// Marked showing from creation, which blocks zaixianjl clicks until setHide.
		m_isShowing = true;

		pingbianjian ();
	}


	/// <summary>
	/// Disables the main menu buttons, title switching and the extra listed buttons, and hides
	/// settings; anjianOpen undoes all but the settings hide.
	/// </summary>
	public static void pingbianjian()
	{
		Debug.Log("------------------------------------pingbianjian--------------------");
		SkiGameManager.Instance.rolloutButton.enabled = false;
		SkiGameManager.Instance.shopButton.enabled = false;
		SkiGameManager.Instance.m_canqiehuanTitle = false;
		SkiGameManager.Instance.m_GUIStartButton.enabled = false;
		GUITutorialPageButton.m_canClick = false;
		
		for (int i=0; i<SkiGameManager.Instance.m_pingbiButton.Length; i++) {
			SkiGameManager.Instance.m_pingbiButton[i].enabled = false;
		}
		
		SkiGameManager.Instance.m_guiSettings.Hide ();//回收设置界面
		
	}

	public static void anjianOpen()
	{
		Debug.Log("--------------------------------anjianOpen--------------------------------");
		SkiGameManager.Instance.rolloutButton.enabled = true;
		SkiGameManager.Instance.shopButton.enabled = true;
		SkiGameManager.Instance.m_canqiehuanTitle = true;
		SkiGameManager.Instance.m_GUIStartButton.enabled = true;
		GUITutorialPageButton.m_canClick = true;
		for (int i=0; i<SkiGameManager.Instance.m_pingbiButton.Length; i++) {
			SkiGameManager.Instance.m_pingbiButton[i].enabled = true;
		}
		
	}

	public void setShow()
	{
		Debug.Log("---duihuanma setShow");

		m_guiDuihuanma.Show ();
	}
	
	public void setHide()
	{
		m_guiDuihuanma.Hide ();
		anjianOpen();//开启按键
		// Queue entry 0 belongs to this panel.
		SkiGameManager.Instance.m_kuangList.Remove(0);
		SkiGameManager.Instance.initKuang();
		m_isShowing = false;
	}
	
}
[System.Serializable]
public class revive
{
	public GUITransitionAnimator guiRevivePrefab;
	private GUITransitionAnimator m_guiRevive;

	private int m_number0;
	private timeControl m_timeControl;

	private GUIButton reviveOkButton;
	private GUIButton reviveCloseButton;
	private TextMesh m_numberMesh;
	public void init()
	{
		m_guiRevive = TransformUtils.Instantiate (guiRevivePrefab, SkiGameManager.Instance.transform);
		reviveOkButton = m_guiRevive.m_revives.reviveOkButton;
		reviveCloseButton = m_guiRevive.m_revives.reviveCloseButton;
		m_numberMesh = m_guiRevive.m_revives.m_numberMesh;
		reviveCloseButton.Deactivate ();
		reviveCloseButton.gameObject.SetActive (false);
		m_numberMesh.gameObject.SetActive (true);
		m_timeControl = new timeControl (change, 1);
	}

	/// <summary>
	/// Counts down from 4, one per tick; the close button appears on the tick after 0 is shown,
	/// five ticks after opening.
	/// </summary>
	public void setShowRevive()
	{
		m_guiRevive.Show();
		reviveOkButton.Activate ();
		reviveCloseButton.gameObject.SetActive (false);
		m_numberMesh.gameObject.SetActive (true);
		m_number0 = 4;
		m_numberMesh.text = m_number0.ToString();
		m_timeControl.start ();
	}

	public void change()
	{
		if(m_number0 > 0){
			m_number0 --;
			m_numberMesh.text = m_number0.ToString();
		}else if(m_number0 == 0){
			m_numberMesh.gameObject.SetActive (false);
			reviveCloseButton.Activate ();
			reviveCloseButton.gameObject.SetActive (true);
			m_timeControl.stop ();
		}
	}

	public void setHideRevive()
	{
		m_guiRevive.Hide ();
		reviveOkButton.Deactivate ();
		reviveCloseButton.Deactivate ();
	}

}
/// <summary>
/// Calls a delegate each time accumulated time passes m_interval, adding the static m_deltatime,
/// which every timer shares, once per update.
/// </summary>
public class timeControl
{
	protected float m_fcount;
	public float m_interval;
	protected dosomething m_dosomething = null;
	
	public static float m_deltatime;
	public int m_step = 0;
	public timeControl(dosomething do0,float interval)
	{
		m_dosomething = do0;
		
		m_interval = interval;//间隔时间
	}
	
	/// <summary>
	/// Each start adds another subscription to m_updateEvent, so a second start without stop makes
	/// update run twice per frame.
	/// </summary>
	public void start()
	{
		m_fcount = 0;
		SkiGameManager.Instance.m_updateEvent += update;
		
		Debug.Log("-----timeControl start");
	}
	
	public virtual void update()//invoke 函数
	{
		m_fcount += m_deltatime;
		
		// Fires only when strictly over the interval; m_step is the whole seconds accumulated,
		// e.g. frames of 0.3 s give 0.3, 0.6, 0.9, 1.2, then m_step 1 with 0.2 carried over.
		if(m_fcount > m_interval)
		{
			m_step = (int)m_fcount;
			m_fcount -= m_step;
			if(m_dosomething != null)
			{
				m_dosomething.Invoke ();
			}
		}
	}
	
	public void stop()
	{
		SkiGameManager.Instance.m_updateEvent -= update;
	}
}

/// <summary>
/// Fires once after the interval and unsubscribes itself, carrying over the interval rather than
/// whole seconds; it stops only when a delegate was given.
/// </summary>
public class timeControlOnce:timeControl
{
	public timeControlOnce(dosomething do0,float interval):base(do0,interval)
	{
		
	}
	
	public override void update()//invoke 函数
	{
		m_fcount += timeControl.m_deltatime;
		
		if(m_fcount > m_interval)
		{
			m_fcount -= m_interval;
			if(m_dosomething != null)
			{
				m_dosomething.Invoke ();
				stop ();
			}
		}
	}
}
