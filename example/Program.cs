// The host: plays Unity (builds the scene, runs frames, taps what a player taps) and the phone (sends the Android
// messages), and prints what each of the game's jobs did.
using System;
using System.Threading;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Runs the jobs in a fixed order against one scene. Later jobs rely on state left by earlier
	/// ones: the redeem dialog from the first frame, the time server's answer, and coins left
	/// unchanged by ItemSets. LaterStarts then rebuilds the scene. Main returns 1 only when the
	/// online reward never opened.
	/// </summary>
	static int Main()
	{
		// The server's loopback address becomes the proxy before any scene or WWW exists, so every
		// request the game makes goes to this local server.
		Environment.SetEnvironmentVariable("http_proxy", TimeServer.Start());
		// The tween checks need no scene, only bare GameObjects and frames, so they run first.
		Tweens();

		Scene scene = Scene.Build();
		// ItemSets and Prices call ItemManager directly, before any frame has run.
		ItemSets(scene);
		Prices(scene);
		// Prices has switched CHANNELID between 0 and 1, so it is set here once more, with pay
		// open, before the first frame starts ItemManager.
		Launcher.CHANNELID = 1;
		Launcher.isPayOpen = true;
		Launcher.isWangXun = true;
		Say(13, "the first frame starts ItemManager, which asks the phone for unfinished orders; this phone has none:");
		Host.RunFrame(0.1f);

		RedeemCode(scene);
		// Without the time server's answer, the jobs that follow have no open online reward to
		// work on, so the run stops with exit code 1.
		if (!WaitForTimeServer(scene))
			return 1;
		SevenDayReward(scene);
		OnlineReward(scene);
		MenuButtons(scene);
		GamepadKeys(scene);
		Revive(scene);
		Timers();
		Buying(scene);
		Activation(scene);
		GooglePlay(scene);
		Boosters(scene);
		Social(scene);
		// Comes last because it clears the scene and the game's statics.
		LaterStarts();
		return 0;
	}

	/// <summary>
	/// The job number leads each line so the output of one job can be picked out.
	/// </summary>
	static void Say(int job, string text)
	{
		Console.WriteLine("[job " + job + "] " + text);
	}

	static void Tweens()
	{
		Tween<iTween_ScaleTo>(t => t.scale = new Vector3(2, 2, 2), g => g.transform.localScale);
		Tween<iTween_ScaleFrom>(t => t.scale = new Vector3(0.2f, 0.2f, 0.2f), g => g.transform.localScale);
		Tween<iTween_ColorTo>(t => t.color = Color.yellow, g => g.GetComponent<Renderer>().material.GetColor("_Color"));
		Tween<iTween_PunchPosition>(null, g => g.transform.localPosition);
		Tween<iTween_PunchScale>(null, g => g.transform.localScale);
		Tween<iTween_ShakePosition>(null, g => g.transform.localPosition);
		Tween<iTween_ShakeRotation>(null, g => g.transform.localEulerAngles);
		Tween<iTween_ShakeScale>(null, g => g.transform.localScale);

		// PunchScale is added while the object is inactive and starts running once it is enabled.
		// Stop and ScaleTo then run the scale for 5 frames of 0.1 s, that is 0.5 s. Switching the
		// object off and on enables the punch again halfway through the scale. The last 20 frames
		// (2 s) outlast both before the scale is printed.
		GameObject target = new GameObject("PunchDuringScale");
		target.SetActive(false);
		target.AddComponent<iTween_PunchScale>();
		target.SetActive(true);
		iTween.Stop(target);
		iTween.ScaleTo(target, new Vector3(3, 3, 3), 1f);
		Scene.RunFrames(5, 0.1f);
		target.SetActive(false);
		target.SetActive(true);
		Scene.RunFrames(20, 0.1f);
		Say(1, "iTween_PunchScale enabled 0.5 s into a 1 s ScaleTo to (3, 3, 3) stops it: the punch ends at " + target.transform.localScale);
	}

	/// <summary>
	/// Adds T while the object is inactive so setup can set its fields before activation starts the
	/// tween. The MeshRenderer gives ColorTo a material to read. value returns object so a Vector3
	/// and a Color both print through ToString. The samples are taken at 0 s, after 2 frames (0.2
	/// s) and after 4 more (0.6 s).
	/// </summary>
	static void Tween<T>(Action<T> setup, Func<GameObject, object> value) where T : MonoBehaviour, new()
	{
		GameObject target = new GameObject(typeof(T).Name);
		target.AddComponent<MeshRenderer>();
		target.SetActive(false);
		T tween = target.AddComponent<T>();
		if (setup != null)
			setup(tween);
		target.SetActive(true);
		object start = value(target);
		Scene.RunFrames(2, 0.1f);
		object midway = value(target);
		Scene.RunFrames(4, 0.1f);
		Say(1, typeof(T).Name + " enabled: " + start + " -> " + midway + " (0.2 s) -> " + value(target) + " (0.6 s)");
	}

	/// <summary>
	/// Works on the five sets Scene.Build made: Costumes, Scarves, Products, Boosters and Slopes.
	/// "Hats" is not among them.
	/// </summary>
	static void ItemSets(Scene scene)
	{
		ItemManager items = scene.itemManager;
		items.Load();
		items.RefreshCurrentCosts();
		Say(9, "GetItemSet(\"Scarves\") = " + items.GetItemSet("Scarves").name + "; GetItemSet(\"Hats\"):");
		// Printed on a line of its own, because the result may be null and reading .name would
		// throw.
		Say(9, "  returned " + (items.GetItemSet("Hats") == null ? "null" : "a set"));
		Item costumeDefault = items.GetItemSet("Costumes").items[0];
		Say(9, "IsItemCurrent(Costume_Default) = " + items.IsItemCurrent(costumeDefault) + ", IsItemCurrent(Scarf_Fireball) = " + items.IsItemCurrent(items.GetItemSet("Scarves").items[1]));
		Say(9, "CanBuyAnyItem with 0 coins = " + items.CanBuyAnyItem);
		// Adds 300 and then takes it back, so the coin count ends as it began and the coin
		// differences printed by later jobs start from the same count.
		GameState.IncrementCoinCount(300);
		Say(9, "CanBuyAnyItem with 300 coins = " + items.CanBuyAnyItem + " (Scarf_Fireball costs 300)");
		GameState.IncrementCoinCount(-300);
		Say(9, "HasNewSelectableItem = " + items.HasNewSelectableItem + ", IsCheck(\"Slopes\") = " + items.IsCheck("Slopes") + ", IsCheck(\"Costumes\") = " + items.IsCheck("Costumes"));
		items.MarkCurrentItemsUsed();
		Say(9, "after MarkCurrentItemsUsed: Costume_Default IsNew = " + costumeDefault.IsNew + ", HasBeenUsed = " + costumeDefault.HasBeenUsed + ", HasNewSelectableItem = " + items.HasNewSelectableItem);
		// The keys are item names, each set to 1: one plain costume and one consumable coin pack.
		GameState.SetInt("Costume_China0", 1);
		GameState.SetInt("Product_NewCoinPackA", 1);
		Say(9, "owning Costume_China0 and a consumable coin pack: CountPurchasedItems = " + items.CountPurchasedItems());
		GameState.SetInt("Scarf_Fireball", 1);
		// items[2] of Costumes is Suit_Fireball. Scarf_Fireball is set to 1 just before it.
		items.SelectDependentItems(items.GetItemSet("Costumes").items[2]);
		Say(9, "SelectDependentItems(Suit_Fireball): Scarves current = " + items.GetItemSet("Scarves").CurrentItem.name);
		items.DebugReset();
		Say(9, "DebugReset: Scarves current = " + items.GetItemSet("Scarves").CurrentItem.name);
		// The "Costumes" key is set to 1 before Load so Load finds index 1 kept.
		GameState.SetInt("Costumes", 1);
		items.Load();
		Say(9, "Load with Costumes index 1 kept: Costumes current = " + items.GetItemSet("Costumes").CurrentItem.name);
	}

	static void Prices(Scene scene)
	{
		ItemManager items = scene.itemManager;
		// items[3] of Costumes is Costume_NewGoldAll, built with 600 as its cost in fen.
		Item_Product girl = (Item_Product)items.GetItemSet("Costumes").items[3];
		Say(10, "GetProductFormattedCost(Costume_NewGoldAll, 600 fen) = \"" + items.GetProductFormattedCost(girl) + "\"");
		// Switches to channel 0 and back to 1 so getYodo1ProductId is printed for both channels.
		Launcher.CHANNELID = 0;
		Say(10, "channel 0: getYodo1ProductId(\"Product_NewCoinPackA\") = " + items.getYodo1ProductId("Product_NewCoinPackA"));
		Launcher.CHANNELID = 1;
		Say(10, "channel 1: getYodo1ProductId(\"Product_NewCoinPackA\") = " + items.getYodo1ProductId("Product_NewCoinPackA"));
		Say(10, "CanBuyProduct with nothing in progress = " + items.CanBuyProduct(girl));
	}

	static void RedeemCode(Scene scene)
	{
		SkiGameManager manager = scene.manager;
		// Scene.Build queues entry 0 in m_kuangList, so the first frame's initKuang shows the
		// redeem-code dialog. Its state and the four buttons' enabled flags are printed here.
		Say(6, "queued at start, the redeem-code dialog shows = " + scene.Dialog("duihuanma").IsShowing + "; rollout/shop/start/help buttons enabled = "
			+ manager.rolloutButton.enabled + "/" + manager.shopButton.enabled + "/" + manager.m_GUIStartButton.enabled + "/" + manager.m_pingbiButton[0].enabled);
	}

	static bool WaitForTimeServer(Scene scene)
	{
		// Up to 200 frames of 0.25 s. The 10 ms real sleep gives the background HTTP request and
		// the server task time to finish. The loop stops on the first frame where m_isOpen is
		// true.
		for (int i = 0; i < 200 && !scene.manager.m_zaixianjl.m_isOpen; i++)
		{
			Host.RunFrame(0.25f);
			Thread.Sleep(10);
		}
		Say(4, "the time server answered: zaixianjl.unixTime = " + zaixianjl.unixTime + ", online reward open = " + scene.manager.m_zaixianjl.m_isOpen + ", queued dialogs = " + string.Join(",", scene.manager.m_kuangList));
		return scene.manager.m_zaixianjl.m_isOpen;
	}

	static void SevenDayReward(Scene scene)
	{
		SkiGameManager manager = scene.manager;
		// Hides the redeem dialog, then looks up the seven-day dialog's clone.
		manager.m_duihuanma.setHide();
		Say(6, "closing it: redeem dialog shows = " + scene.Dialog("duihuanma").IsShowing + ", the next queued dialog (seven-day) shows = " + (scene.Dialog("day7reward") != null) + " and blocks the buttons in turn");
		GUITransitionAnimator day7 = scene.Dialog("day7reward");
		// Launcher.m_dayCount is printed plus one, so a count of 0 shows as day 1. Active hooks
		// are counted among the 7 built by Scene.
		Say(5, "seven-day dialog: day " + (Launcher.m_dayCount + 1) + ", hooks shown = " + Array.FindAll(day7.m_day7rewards.m_hooks, h => h.activeSelf).Length + " of 7, effect on day 1 = " + day7.m_day7rewards.m_effects[0].activeSelf);
		int coins = GameState.GetInt(GameState.CoinCountKey);
		manager.m_day7reward.clicklingqu();
		Say(5, "claiming day 1 pays " + (GameState.GetInt(GameState.CoinCountKey) - coins) + " coins; day7Count = " + GameState.GetInt("day7Count") + ", dialog shows = " + day7reward.m_isShow);
		Say(6, "no dialog left: buttons enabled = " + manager.rolloutButton.enabled + "/" + manager.shopButton.enabled + "/" + manager.m_GUIStartButton.enabled + "/" + manager.m_pingbiButton[0].enabled);
	}

	static string Numbers(Scene scene)
	{
		TextMesh[] numbers = scene.Dialog("zaixianjl").m_zaixianjls.m_numberMesh;
		// Joins the four digit meshes as two digits, a colon and two digits, for example "05:00".
		return numbers[0].text + numbers[1].text + ":" + numbers[2].text + numbers[3].text;
	}

	static void OnlineReward(Scene scene)
	{
		zaixianjl online = scene.manager.m_zaixianjl;
		Say(4, "countdown shows " + Numbers(scene) + ", can click = " + online.m_canClick);
		// 10 frames of 1.5 s move the countdown on by 15 s.
		Scene.RunFrames(10, 1.5f);
		Say(4, "15 s later it shows " + Numbers(scene));
		for (int reward = 0; reward < 4; reward++)
		{
			// Each round runs 130 frames of 10 s, that is 1300 s, before clicking. It records
			// coins and both booster counts beforehand so the printed changes are what ClickKuang
			// paid.
			Scene.RunFrames(130, 10f);
			int coins = GameState.GetInt(GameState.CoinCountKey);
			int wudi = scene.invincibility.CurrentCount, beishu = scene.multiplier.CurrentCount;
			online.click();
			GUITransitionAnimator box = scene.Dialog("zxjlkuang");
			// One character per object, in array order, "1" when active. For example, four words
			// with only the second active give "0100".
			string words = string.Join("", Array.ConvertAll(box.m_zxjlkuangs.m_word, w => w.activeSelf ? "1" : "0"));
			string sprites = string.Join("", Array.ConvertAll(box.m_zxjlkuangs.m_sp, w => w.activeSelf ? "1" : "0"));
			online.ClickKuang();
			Scene.RunFrames(2, 0.75f);
			Say(4, "counted down; click opens the box (words " + words + ", sprites " + sprites + "), ClickKuang pays " + (GameState.GetInt(GameState.CoinCountKey) - coins)
				+ " coins, " + (scene.invincibility.CurrentCount - wudi) + " invincibility, " + (scene.multiplier.CurrentCount - beishu) + " multiplier; countdown now " + Numbers(scene));
		}
		Say(4, "kept for today: zaixianjl_m_state = " + GameState.GetInt("zaixianjl_m_state") + ", day " + GameState.GetInt("zaixianjl_daytime"));
	}

	static void Key(Scene scene, string message, string code)
	{
		// The code goes as a string, as the phone sends it. The frame that follows lets
		// SkiGameManager.Update read the new flags.
		scene.keys.gameObject.SendMessage(message, code);
		Host.RunFrame(0.1f);
	}

	static void GamepadKeys(Scene scene)
	{
		Key(scene, "keyDown", "19");
		Key(scene, "keyDown", "99");
		Say(2, "keyDown 19, 99: UP flag = " + GamepadKeyReceiver.KEYCODE_UP_FLAG + ", A flag = " + GamepadKeyReceiver.KEYCODE_BUTTON_A_FLAG + ", A pressed = " + GamepadKeyReceiver.m_button_A_pressed);
		Key(scene, "keyUp", "99");
		Say(2, "keyUp 99: A flag = " + GamepadKeyReceiver.KEYCODE_BUTTON_A_FLAG + ", UP flag = " + GamepadKeyReceiver.KEYCODE_UP_FLAG);
		Key(scene, "keyUp", "50");
		Say(2, "keyUp 50 (unknown code): UP flag still = " + GamepadKeyReceiver.KEYCODE_UP_FLAG);
		// Releases the last key still down, so no flag stays set for later jobs.
		Key(scene, "keyUp", "19");
	}

	static void MenuButtons(Scene scene)
	{
		string path = "handIndex " + scene.manager.handIndex;
		// Three presses labelled right (22), then three labelled left (21).
		foreach (string code in new string[] { "22", "22", "22", "21", "21", "21" })
		{
			// Each press is a keyDown and a keyUp, each followed by a frame.
			// SkiGameManager.isPress then sees it whichever m_upKeyType chooses: 0 counts the
			// down, 1 counts the up.
			Key(scene, "keyDown", code);
			Key(scene, "keyUp", code);
			path += (code == "22" ? " -right-> " : " -left-> ") + scene.manager.handIndex;
		}
		// Prints mainObj slots 0, 9 and 1 by name when active, and "-" when not.
		Say(3, path + "; active: " + string.Join(",", Array.ConvertAll(new int[] { 0, 9, 1 }, i => scene.manager.mainObj[i].activeSelf ? "mainObj" + i : "-")));
	}

	static void Revive(Scene scene)
	{
		scene.manager.m_revive.setShowRevive();
		GUITransitionAnimator revive = scene.Dialog("revive");
		string shown = revive.m_revives.m_numberMesh.text + " at 0 s";
		// 24 frames of 0.25 s cover 6 s. A time is recorded only when the number text changes or
		// the close button first becomes active; for example, frame 4 is written as "1 s".
		for (int frame = 1; frame <= 24; frame++)
		{
			string before = revive.m_revives.m_numberMesh.text;
			bool closeBefore = revive.m_revives.reviveCloseButton.gameObject.activeSelf;
			Host.RunFrame(0.25f);
			if (revive.m_revives.m_numberMesh.text != before)
				shown += ", " + revive.m_revives.m_numberMesh.text + " at " + frame * 0.25f + " s";
			if (!closeBefore && revive.m_revives.reviveCloseButton.gameObject.activeSelf)
				shown += ", close button at " + frame * 0.25f + " s";
		}
		Say(7, "revive counts " + shown);
		scene.manager.m_revive.setHideRevive();
	}

	static void Timers()
	{
		int repeats = 0, once = 0;
		timeControl repeat = new timeControl(() => repeats++, 1);
		timeControlOnce single = new timeControlOnce(() => once++, 1);
		repeat.start();
		single.start();
		// 10 frames of 0.5 s give 5 s with both timers running. The next 5 s after stop show
		// whether the repeating one halts.
		Scene.RunFrames(10, 0.5f);
		repeat.stop();
		Scene.RunFrames(10, 0.5f);
		Say(8, "over 5 s a 1 s timeControl fired " + repeats + " times and stopped; a timeControlOnce fired " + once + " time");
	}

	static void Buying(Scene scene)
	{
		ItemManager items = scene.itemManager;
		Item_Product coinPack = (Item_Product)items.GetItemSet("Products").items[0];
		int coins = GameState.GetInt(GameState.CoinCountKey);
		GUIShop.Instance.message.Show();
		// Tab 0 is locked and the shop message shown, so the printout shows what the failed
		// payment leaves of both.
		GUIShop.Instance.m_tabs[0].Locked = true;
		Say(11, "channel 1, pay open: BuyProduct(Product_NewCoinPackA) sends to the phone:");
		items.BuyProduct(coinPack);
		Say(11, "CanBuyProduct while paying = " + items.CanBuyProduct(coinPack) + "; the phone answers unpaid:");
		// Sends the phone's unpaid answer to ItemManager by message, as the phone would.
		items.gameObject.SendMessage("PayCallback", "result=FAILED");
		Say(11, "coins granted = " + (GameState.GetInt(GameState.CoinCountKey) - coins) + ", tab locked = " + GUIShop.Instance.m_tabs[0].Locked + ", shop message shows = " + GUIShop.Instance.message.IsShowing + ", CanBuyProduct = " + items.CanBuyProduct(coinPack));
		Launcher.isPayOpen = false;
		items.BuyProduct(coinPack);
		Say(11, "pay closed: BuyProduct sent nothing, CanBuyProduct = " + items.CanBuyProduct(coinPack));
		// Pay is opened again for the jobs that follow.
		Launcher.isPayOpen = true;
	}

	static void Activation(Scene scene)
	{
		int coins = GameState.GetInt(GameState.CoinCountKey);
		scene.itemManager.ActivateFee();
		scene.itemManager.BigCoinPack();
		Say(12, "ActivateFee and BigCoinPack answered unpaid: IAPGame = " + Profile.IAPGame + ", coins changed by " + (GameState.GetInt(GameState.CoinCountKey) - coins));
	}

	static void GooglePlay(Scene scene)
	{
		// The handler prints whatever the restore reports. The stub billing plug-in reports
		// billing as not supported on init and reports a restore that found nothing.
		ItemManager.OnRestoreTransactionsResponse = (success, error) => Say(14, "OnRestoreTransactionsResponse(" + success + ", \"" + error + "\")");
		Say(14, "showing the shop starts billing:");
		scene.shop.Show();
		Say(14, "BillingSupported = " + scene.itemManager.BillingSupported + "; RestoreTransactions:");
		scene.itemManager.RestoreTransactions();
		Say(14, "hiding the shop stops billing:");
		scene.shop.Hide();
	}

	static void Boosters(Scene scene)
	{
		// Set to 3 and 0 so the printout shows what entering Spawning does to each count.
		scene.invincibility.CurrentCount = 3;
		scene.multiplier.CurrentCount = 0;
		scene.manager.SetState(SkiGameManager.State.Spawning);
		Say(15, "Spawning: invincibility 3 -> " + scene.invincibility.CurrentCount + " active = " + scene.invincibility.IsActive + "; multiplier 0 -> " + scene.multiplier.CurrentCount + " active = " + scene.multiplier.IsActive);
		scene.manager.SetState(SkiGameManager.State.Restarting);
		Say(15, "Restarting: invincibility active = " + scene.invincibility.IsActive);
	}

	static void Social(Scene scene)
	{
		scene.social.OnAuthenticate = success => Say(16, "OnAuthenticate(" + success + ")");
		scene.social.Authenticate(false);
		scene.social.Authenticate(false);
		Say(16, "after two failed Authenticate: gc_auth_fail_count = " + PlayerPrefs.GetInt("gc_auth_fail_count"));
		string answers = "";
		for (int i = 1; i <= 3; i++)
		{
			// A copy of i per pass, so each callback prints its own request number rather than the
			// loop's final value.
			int request = i;
			scene.social.SubmitScore("best_distance", i * 100, success => answers += " " + request + ":" + success);
		}
		scene.social.SubmitDistance(400);
		Say(16, "three queued SubmitScore requests answered in order:" + answers);
	}

	static void LaterStarts()
	{
		// Three fresh starts, each after Scene.Clear: a second start, an offline start, and one
		// with the "telecom" channel name.
		Scene.Clear();
		Scene scene = Scene.Build();
		WaitForTimeServer(scene);
		// Checks whether entry 1, the seven-day dialog, was queued.
		Say(5, "a later start the same day: seven-day dialog queued = " + scene.manager.m_kuangList.Contains(1));

		Scene.Clear();
		// Offline for this build only. Reachability is restored once the 10 frames are done.
		Application.internetReachability = NetworkReachability.NotReachable;
		scene = Scene.Build();
		Scene.RunFrames(10, 0.25f);
		Say(4, "offline start: online reward open = " + scene.manager.m_zaixianjl.m_isOpen + ", unixTime = " + zaixianjl.unixTime);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		Scene.Clear();
		// Scene.Clear does not reset this name, so it stays "telecom" for the rest of the run.
		SkiGameManager.m_publishChannelname = "telecom";
		scene = Scene.Build();
		Host.RunFrame(0.1f);
		Say(4, "telecom start: date from the local clock " + zaixianjl.unixTime + ", online reward open = " + scene.manager.m_zaixianjl.m_isOpen);
	}
}
