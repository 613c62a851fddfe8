// What the game's scene would hold, built as the Unity editor would: the managers, the menu buttons, the four
// dialogs' prefabs with blank placeholder views, the tutorials and settings panels, the shop with its tabs,
// item sets and boosters, and the gamepad key receiver.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the objects the host reaches directly. Build sets the fields the Unity editor would set.
/// </summary>
public class Scene
{
	public SkiGameManager manager;
	public ItemManager itemManager;
	public GUIShop shop;
	public GamepadKeyReceiver keys;
	public SocialManager social;
	public Booster invincibility, multiplier, speedUp1, speedUp2;

	public static Scene Build()
	{
		Scene scene = new Scene();
		// m_zaixianjl, m_day7reward, m_duihuanma and m_revive come from SkiGameManager's field
		// initialisers, so their prefab fields can be set right after Add.
		SkiGameManager manager = scene.manager = Add<SkiGameManager>("SkiGameManager");
		manager.guiCamera = Add<Camera>("GUICamera");
		// Only mainObj slots 0, 9 and 1 are filled, and only slot 0 starts active. The other slots
		// stay null.
		manager.mainObj[0] = Make("MainStart", null, true);
		manager.mainObj[9] = Make("MainShop", null, false);
		manager.mainObj[1] = Make("MainSettings", null, false);
		manager.rolloutButton = Add<GUIButton>("RolloutButton");
		manager.shopButton = Add<GUIButton>("ShopButton");
		manager.m_GUIStartButton = Add<GUIStartButton>("StartButton");
		manager.m_pingbiButton = new GUIButton[] { Add<GUIButton>("HelpButton"), Add<GUIButton>("SettingsButton") };
		manager.m_guiSettings = Add<GUITransitionAnimator>("Settings");
		// Entry 0 queues the redeem-code dialog for initKuang on the first frame.
		manager.m_kuangList = new List<int> { 0 };

		// Each dialog is built as a prefab to be cloned. Dialog later finds the clone by its
		// "(Clone)" name.
		GUITransitionAnimator zaixianjl = Prefab("zaixianjl", true);
		Transform numbers = Make("Numbers", zaixianjl.transform, true).transform;
		// The four number meshes sit under a "Numbers" child, next to two Word objects.
		zaixianjl.m_zaixianjls = new GUITransitionAnimator.zaixianjls { m_word = Makes("Word", 2, zaixianjl.transform, true), m_numberMesh = new TextMesh[4] };
		for (int i = 0; i < 4; i++)
			zaixianjl.m_zaixianjls.m_numberMesh[i] = Add<TextMesh>("Number" + i, numbers);
		manager.m_zaixianjl.zaixianjlPrefab = zaixianjl;

		GUITransitionAnimator zxjlkuang = Prefab("zxjlkuang", false);
		zxjlkuang.m_zxjlkuangs = new GUITransitionAnimator.zxjlkuangs { m_word = Makes("Word", 4, zxjlkuang.transform, false), m_sp = Makes("Sprite", 2, zxjlkuang.transform, true) };
		// The second sprite starts inactive, unlike the first.
		zxjlkuang.m_zxjlkuangs.m_sp[1].SetActive(false);
		manager.m_zaixianjl.zxjlkuangPrefab = zxjlkuang;

		GUITransitionAnimator day7 = Prefab("day7reward", true);
		day7.m_day7rewards = new GUITransitionAnimator.day7rewards
		{
			m_mr = Add<MeshRenderer>("Background", day7.transform),
			m_hooks = Makes("Hook", 7, day7.transform, true),
			m_effects = Makes("Effect", 7, day7.transform, false),
			kaiguan2 = Makes("Kaiguan2_", 2, day7.transform, true),
			kaiguan3 = Makes("Kaiguan3_", 2, day7.transform, true),
			kaiguan7 = Makes("Kaiguan7_", 2, day7.transform, true)
		};
		// In each of the three kaiguan pairs, the first object starts active and the second
		// inactive.
		day7.m_day7rewards.kaiguan2[1].SetActive(false);
		day7.m_day7rewards.kaiguan3[1].SetActive(false);
		day7.m_day7rewards.kaiguan7[1].SetActive(false);
		manager.m_day7reward.day7rewardPrefab = day7;

		GUITransitionAnimator duihuanma = Prefab("duihuanma", false);
		duihuanma.m_duihuanma = new GUITransitionAnimator.duihuanma { OkButton = Add<GUIButton>("Ok", duihuanma.transform), CloseButton = Add<GUIButton>("Close", duihuanma.transform), mr = Add<MeshRenderer>("Background", duihuanma.transform) };
		manager.m_duihuanma.guiDuihuanmaPrefab = duihuanma;

		GUITransitionAnimator revive = Prefab("revive", false);
		revive.m_revives = new GUITransitionAnimator.revives { reviveOkButton = Add<GUIButton>("Ok", revive.transform), reviveCloseButton = Add<GUIButton>("Close", revive.transform), m_numberMesh = Add<TextMesh>("Number", revive.transform) };
		manager.m_revive.guiRevivePrefab = revive;

		Add<GUITutorials>("Tutorials").Hide();
		Add<GUIBuyEquip>("BuyEquip");
		scene.keys = Add<GamepadKeyReceiver>("GamepadKeyReceiver");
		scene.social = Add<SocialManager>("SocialManager");

		scene.invincibility = Add<Booster>("Invincibility");
		scene.multiplier = Add<Booster>("Multiplier");
		scene.speedUp1 = Add<Booster>("SuperBlueBoost");
		scene.speedUp2 = Add<Booster>("PocketRocket");
		// Every booster item costs 100 and is tied to its Booster object.
		Item_Booster wudi = BoosterItem("Booster_Invincibility", scene.invincibility);
		Item_Booster beishu = BoosterItem("Booster_Multiplier", scene.multiplier);
		Item_Booster speedUp1 = BoosterItem(ItemManager.product_name_Product_speed_up_1, scene.speedUp1);
		Item_Booster speedUp2 = BoosterItem(ItemManager.product_name_Product_speed_up_2, scene.speedUp2);

		ItemManager itemManager = scene.itemManager = Add<ItemManager>("ItemManager");
		itemManager.googlePlayPublicKey = "placeholder-key";
		itemManager.boosters = new Booster[] { scene.invincibility, scene.multiplier, scene.speedUp1, scene.speedUp2 };
		// Products and Boosters have defaultIndex -1; the other sets use 0.
		itemManager.itemSets = new ItemSet[]
		{
			Set("Costumes", 0, CoinItem<Item>("Costume_Default", 0), CoinItem<Item>("Costume_China0", 500), CoinItem<Item>("Suit_Fireball", 2000), Product<Item_Product>("Costume_NewGoldAll", 600)),
			Set("Scarves", 0, CoinItem<Item>("Scarf_Default", 0), CoinItem<Item>("Scarf_Fireball", 300)),
			Set("Products", -1, Product<Item_ConsumableProduct>("Product_NewCoinPackA", 600), Product<Item_Product>("Product_CoinDoubler", 1000)),
			Set("Boosters", -1, wudi, beishu, speedUp1, speedUp2),
			Set("Slopes", 0, CoinItem<Item>("Slope_01", 0))
		};

		GUIShop shop = scene.shop = Add<GUIShop>("Shop");
		shop.message = Add<GUITransitionAnimator>("ShopMessage");
		shop.tabButtons = new GUIShop.TabButtonInfo[]
		{
			new GUIShop.TabButtonInfo { itemSetNames = new string[] { "Costumes", "Scarves" } },
			new GUIShop.TabButtonInfo { itemSetNames = new string[] { "Products", "Boosters" } }
		};
		// Five tabs of 10 slots each. Only tab 2 (slots 8 and 9) and tab 4 (slots 4 and 5) get
		// booster items; every other slot stays null.
		shop.m_tabs = new GUIShopTab[5];
		for (int i = 0; i < 5; i++)
		{
			shop.m_tabs[i] = Add<GUIShopTab>("Tab" + i, shop.transform);
			shop.m_tabs[i].items = new Item[10];
		}
		shop.m_tabs[2].items[8] = wudi;
		shop.m_tabs[2].items[9] = beishu;
		shop.m_tabs[4].items[4] = speedUp1;
		shop.m_tabs[4].items[5] = speedUp2;
		// The shop starts hidden; GooglePlay shows it later.
		shop.Hide();
		return scene;
	}

	// A new start of the game: the scene is gone and the game's statics are as a new process has them
	public static void Clear()
	{
		Host.Clear();
		// The static delegates are cleared so the next scene's managers do not run beside handlers
		// from the old scene. Only the LEFT and RIGHT gamepad flags are reset.
		ItemManager.OnBuyProductResponse = null;
		ItemManager.OnRestoreTransactionsResponse = null;
		IABAndroidManager.billingSupportedEvent = null;
		IABAndroidManager.purchaseSucceededEvent = null;
		IABAndroidManager.purchaseCancelledEvent = null;
		IABAndroidManager.confirmationFailedEvent = null;
		IABAndroidManager.purchaseRefundedEvent = null;
		IABAndroidManager.purchaseFailedEvent = null;
		IABAndroidManager.transactionsRestoredEvent = null;
		IABAndroidManager.transactionRestoreFailedEvent = null;
		day7reward.m_isShow = false;
		Launcher.m_hasday7reward = false;
		Launcher.m_dayCount = 0;
		duihuanma.m_isShowing = false;
		zaixianjl.unixTime = 0;
		GamepadKeyReceiver.KEYCODE_LEFT_FLAG = GamepadKeyReceiver.KEYCODE_RIGHT_FLAG = false;
	}

	public static void RunFrames(int count, float deltaTime)
	{
		// count frames of the same length, for example 10 × 1.5 s = 15 s of game time.
		for (int i = 0; i < count; i++)
			Host.RunFrame(deltaTime);
	}

	// The dialog that zaixianjl, day7reward, duihuanma or revive made from its prefab
	public GUITransitionAnimator Dialog(string prefabName)
	{
		// The revive clone is looked for under the manager, the other dialogs under the GUI
		// camera. When no clone is found the result is null, so callers must check it.
		Transform parent = prefabName == "revive" ? manager.transform : manager.guiCamera.transform;
		Transform dialog = parent.Find(prefabName + "(Clone)");
		return dialog ? dialog.GetComponent<GUITransitionAnimator>() : null;
	}

	static GameObject Make(string name, Transform parent, bool active)
	{
		GameObject gameObject = new GameObject(name);
		// The parent is set before the active state. A null parent leaves the object at the top
		// level.
		gameObject.transform.parent = parent;
		gameObject.SetActive(active);
		return gameObject;
	}

	static GameObject[] Makes(string name, int count, Transform parent, bool active)
	{
		GameObject[] gameObjects = new GameObject[count];
		for (int i = 0; i < count; i++)
			gameObjects[i] = Make(name + i, parent, active);
		return gameObjects;
	}

	/// <summary>
	/// The object is always created active, and the component is added to it.
	/// </summary>
	static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		return Make(name, parent, true).AddComponent<T>();
	}

	static GUITransitionAnimator Prefab(string name, bool active)
	{
		GUITransitionAnimator prefab = Add<GUITransitionAnimator>(name);
		// The active state is set after the component is added.
		prefab.gameObject.SetActive(active);
		return prefab;
	}

	static T CoinItem<T>(string name, int cost) where T : Item, new()
	{
		T item = Add<T>(name);
		item.cost = cost;
		return item;
	}

	/// <summary>
	/// cost holds fen here, and productId is the name in lower case, for example
	/// "product_newcoinpacka".
	/// </summary>
	static T Product<T>(string name, int fen) where T : Item_Product, new()
	{
		T product = CoinItem<T>(name, fen);
		product.productId = name.ToLower();
		return product;
	}

	static Item_Booster BoosterItem(string name, Booster booster)
	{
		Item_Booster item = CoinItem<Item_Booster>(name, 100);
		item.booster = booster;
		return item;
	}

	static ItemSet Set(string name, int defaultIndex, params Item[] items)
	{
		ItemSet set = Add<ItemSet>(name);
		set.items = items;
		// items keeps the order given, and defaultIndex refers into it.
		set.defaultIndex = defaultIndex;
		return set;
	}
}
