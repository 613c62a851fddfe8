/*
 * Drives the menu dialogs through frames of a freshly built scene and checks what each one shows
 * and pays: the online-reward countdown and its box, the day taken from the local clock or the
 * time server, the seven-day reward, the redeem-code dialog, the revive countdown and the timers.
 * Time moves by Host.RunFrame or Scene.RunFrames, whose float argument is the length of each frame
 * in seconds. Progress that must outlast a restart is read back from GameState, and dialogs are
 * queued in m_kuangList and shown by initKuang.
 */
using System.Threading;
using UnityEngine;
using Xunit;

public class OnlineRewardTests : GameTest
{
	string Countdown()
	{
		// The four text meshes hold the countdown digits, so "0500" reads as five minutes and
		// "0959" as one second short of ten.
		TextMesh[] numbers = scene.Dialog("zaixianjl").m_zaixianjls.m_numberMesh;
		return numbers[0].text + numbers[1].text + numbers[2].text + numbers[3].text;
	}

	void CountDownAndCollect()
	{
		// A thousand seconds of frames is more than the ten-minute wait shown after the first
		// reward. Clicking then opens the box, and ClickKuang collects it.
		Scene.RunFrames(100, 10f);
		scene.manager.m_zaixianjl.click();
		scene.manager.m_zaixianjl.ClickKuang();
		Scene.RunFrames(1, 1.5f);
	}

	[Fact]
	public void CountdownThenTheBoxPaysCoinsInvincibilityAndMultiplier()
	{
		Host.RunFrame(0.1f);
		zaixianjl online = scene.manager.m_zaixianjl;
		// On the telecom channel that GameTest sets, the day is today's local date written as a
		// yyyyMMdd integer.
		Assert.Equal(int.Parse(System.DateTime.Now.ToString("yyyyMMdd")), zaixianjl.unixTime);
		Assert.Equal("0500", Countdown());
		// 29 frames of 10 s reach 290 s, short of the five-minute wait, so the click neither arms
		// the button nor opens the box. Two more frames reach 310 s.
		Scene.RunFrames(29, 10f);
		online.click();
		Assert.False(online.m_canClick || scene.Dialog("zxjlkuang").IsShowing);
		Scene.RunFrames(2, 10f);
		Assert.True(online.m_canClick);
		online.click();
		Assert.True(scene.Dialog("zxjlkuang").m_zxjlkuangs.m_word[0].activeSelf);
		online.ClickKuang();
		// PlayerPrefs were emptied by the GameTest constructor, so the first box pays exactly 100
		// coins.
		Assert.Equal(100, Coins);
		Scene.RunFrames(1, 1.5f);
		Assert.Equal("0959", Countdown());
		CountDownAndCollect();
		Assert.Equal(1, scene.invincibility.CurrentCount);
		CountDownAndCollect();
		Assert.Equal(1, scene.multiplier.CurrentCount);
		online.click();
		GUITransitionAnimator box = scene.Dialog("zxjlkuang");
		// After three rewards the box opens on another word and sprite, and collecting adds
		// nothing: the coins stay at 100.
		Assert.True(box.m_zxjlkuangs.m_word[3].activeSelf && box.m_zxjlkuangs.m_sp[1].activeSelf);
		Assert.False(box.m_zxjlkuangs.m_sp[0].activeSelf || box.m_zxjlkuangs.m_word[0].activeSelf);
		Assert.Equal(100, Coins);
	}

	[Fact]
	public void TheStateIsKeptForTheDayAndANewDayStartsAgain()
	{
		Host.RunFrame(0.1f);
		Scene.RunFrames(32, 10f);
		scene.manager.m_zaixianjl.click();
		scene.manager.m_zaixianjl.ClickKuang();
		// Restart keeps the stored state, so the next countdown resumes at ten minutes instead of
		// five.
		Restart();
		Assert.Equal("1000", Countdown());
		// Storing an earlier day makes the next start treat today as new and begin again at the
		// first countdown.
		GameState.SetInt("zaixianjl_daytime", 20000101);
		Restart();
		Assert.Equal("0500", Countdown());
	}

	[Fact]
	public void TheBoxDoesNotOpenWhileAnotherDialogShows()
	{
		Host.RunFrame(0.1f);
		Scene.RunFrames(32, 10f);
		// Queue entry 0 is the redeem-code dialog. While it shows, clicking does not open the box,
		// and hiding it lets the next click open it.
		scene.manager.m_kuangList.Add(0);
		scene.manager.initKuang();
		scene.manager.m_zaixianjl.click();
		Assert.False(scene.Dialog("zxjlkuang").IsShowing);
		scene.manager.m_duihuanma.setHide();
		scene.manager.m_zaixianjl.click();
		Assert.True(scene.Dialog("zxjlkuang").IsShowing);
	}
}

public class TimeServerTests : GameTest
{
	/// <summary>
	/// An empty channel name takes the day from the time server rather than the local clock.
	/// PlayerPrefs are not cleared here, so a second call starts again on the same saved state.
	/// </summary>
	void StartOnTheDefaultChannel()
	{
		Scene.Clear();
		SkiGameManager.m_publishChannelname = "";
		scene = Scene.Build();
		scene.manager.m_kuangList.Clear();
		// The server answers asynchronously, so this polls up to 200 frames, sleeping 10 ms on
		// each, about two seconds of wall time, until the online reward opens.
		for (int i = 0; i < 200 && !scene.manager.m_zaixianjl.m_isOpen; i++)
		{
			Host.RunFrame(0.25f);
			Thread.Sleep(10);
		}
	}

	[Fact]
	public void TheDayComesFromTheTimeServerAndQueuesTheSevenDayReward()
	{
		StartOnTheDefaultChannel();
		Assert.True(scene.manager.m_zaixianjl.m_isOpen);
		Assert.Equal(int.Parse(System.DateTime.Now.ToString("yyyyMMdd")), zaixianjl.unixTime);
		Assert.True(day7reward.m_isShow);
		// No day has been claimed yet, so the day count is zero and the first claim pays 200
		// coins.
		Assert.Equal(0, Launcher.m_dayCount);
		scene.manager.m_day7reward.clicklingqu();
		Assert.Equal(200, Coins);
		Assert.Equal(1, GameState.GetInt("day7Count"));
		Assert.Empty(scene.manager.m_kuangList);
		StartOnTheDefaultChannel();
		Assert.True(scene.manager.m_zaixianjl.m_isOpen);
		// The second start is on the same day, so the seven-day reward is neither shown nor queued
		// as entry 1.
		Assert.False(day7reward.m_isShow || scene.manager.m_kuangList.Contains(1));
	}

	[Fact]
	public void OfflineTheOnlineRewardStaysClosedAndNothingIsAsked()
	{
		Scene.Clear();
		SkiGameManager.m_publishChannelname = "";
		Application.internetReachability = NetworkReachability.NotReachable;
		scene = Scene.Build();
		string log = Capture(() => Scene.RunFrames(8, 0.5f));
		Assert.False(scene.manager.m_zaixianjl.m_isOpen);
		// With no reachable network no time request is logged and the online-reward dialog is
		// never built.
		Assert.DoesNotContain("GetKTUnixTime", log);
		Assert.Null(scene.Dialog("zaixianjl"));
	}
}

public class SevenDayRewardTests : GameTest
{
	[Fact]
	public void TodayHasARewardOnANewDayWithFewerThanSevenClaimed()
	{
		Launcher.InitDay7Reward_zxTime(20261210);
		Assert.True(Launcher.m_hasday7reward);
		GameState.SetInt("day7lastLogin", 20261210);
		GameState.SetInt("day7Count", 3);
		// The stored last login is the same day with 3 claimed, so nothing is due. The next day it
		// is due again, and m_dayCount holds the 3 days already claimed. At 7 claimed nothing is
		// due on any later day.
		Launcher.InitDay7Reward_zxTime(20261210);
		Assert.False(Launcher.m_hasday7reward);
		Launcher.InitDay7Reward_zxTime(20261211);
		Assert.True(Launcher.m_hasday7reward);
		Assert.Equal(3, Launcher.m_dayCount);
		GameState.SetInt("day7Count", 7);
		Launcher.InitDay7Reward_zxTime(20261212);
		Assert.False(Launcher.m_hasday7reward);
	}

	[Fact]
	public void AnOwnedRewardItemTurnsIntoCoins()
	{
		Host.RunFrame(0.1f);
		GameState.SetInt("day7Count", 1);
		GameState.SetInt("Scarf_Fireball", 1);
		Launcher.InitDay7Reward_zxTime(zaixianjl.unixTime);
		// Entry 1 of the queue is the seven-day dialog. With one day claimed, the first hook shows
		// and the second slot carries the effect.
		scene.manager.m_kuangList.Add(1);
		scene.manager.initKuang();
		GUITransitionAnimator.day7rewards views = scene.Dialog("day7reward").m_day7rewards;
		Assert.True(views.m_hooks[0].activeSelf);
		Assert.False(views.m_hooks[1].activeSelf || views.kaiguan2[0].activeSelf);
		Assert.True(views.kaiguan2[1].activeSelf && views.m_effects[1].activeSelf);
		scene.manager.m_day7reward.clicklingqu();
		// The second day's item is already owned, so claiming pays 300 coins instead, and the
		// claim count still advances to 2.
		Assert.Equal(300, Coins);
		Assert.Equal(2, GameState.GetInt("day7Count"));
	}
}

public class RedeemCodeTests : GameTest
{
	[Fact]
	public void TheDialogBlocksTheMenuButtonsUntilHiddenThenTheNextShows()
	{
		scene.manager.m_kuangList.Add(0);
		Host.RunFrame(0.1f);
		SkiGameManager manager = scene.manager;
		Assert.True(scene.Dialog("duihuanma").IsShowing && duihuanma.m_isShowing);
		// While the redeem-code dialog shows, the menu buttons are disabled.
		Assert.False(manager.rolloutButton.enabled || manager.shopButton.enabled || manager.m_GUIStartButton.enabled || manager.m_pingbiButton[1].enabled);
		manager.m_kuangList.Add(1);
		// Entry 1 is queued before the hide, so hiding the redeem-code dialog shows the seven-day
		// dialog next. The buttons come back only after that dialog is claimed.
		manager.m_duihuanma.setHide();
		Assert.False(scene.Dialog("duihuanma").IsShowing || duihuanma.m_isShowing);
		Assert.True(day7reward.m_isShow);
		manager.m_day7reward.clicklingqu();
		Assert.True(manager.rolloutButton.enabled && manager.shopButton.enabled && manager.m_GUIStartButton.enabled && manager.m_pingbiButton[1].enabled);
	}
}

public class ReviveTests : GameTest
{
	[Fact]
	public void CountsDownASecondAtATimeThenShowsTheCloseButton()
	{
		Host.RunFrame(0.1f);
		scene.manager.m_revive.setShowRevive();
		GUITransitionAnimator.revives views = scene.Dialog("revive").m_revives;
		string seen = views.m_numberMesh.text;
		for (int second = 0; second < 4; second++)
		{
			// Two frames of 0.55 s pass 1.1 s, just over one whole second, so each step lowers the
			// digit by one, giving "43210" with the starting 4.
			Scene.RunFrames(2, 0.55f);
			seen += views.m_numberMesh.text;
		}
		Assert.Equal("43210", seen);
		Assert.False(views.reviveCloseButton.gameObject.activeSelf);
		// One more second past zero hides the digit and shows and enables the close button.
		Scene.RunFrames(2, 0.55f);
		Assert.True(views.reviveCloseButton.gameObject.activeSelf && views.reviveCloseButton.enabled);
		Assert.False(views.m_numberMesh.gameObject.activeSelf);
	}
}

public class TimerTests : GameTest
{
	[Fact]
	public void ATimerRepeatsUntilStoppedAndAOnceTimerFiresOnce()
	{
		Host.RunFrame(0.1f);
		int repeats = 0, once = 0;
		timeControl repeat = new timeControl(() => repeats++, 1);
		timeControl single = new timeControlOnce(() => once++, 1);
		repeat.start();
		single.start();
		// Six frames of 0.55 s are 3.3 s, so the one-second repeating timer fires three times.
		// After stop it fires no more, and the once timer fires a single time in all.
		Scene.RunFrames(6, 0.55f);
		Assert.Equal(3, repeats);
		repeat.stop();
		Scene.RunFrames(6, 0.55f);
		Assert.Equal(3, repeats);
		Assert.Equal(1, once);
	}
}
