using UnityEngine;
using Xunit;

public class ItemSetTests : GameTest
{
	ItemManager Items
	{
		get { return scene.itemManager; }
	}

	Item ItemOf(string set, int index)
	{
		return Items.GetItemSet(set).items[index];
	}

	[Fact]
	public void GetItemSetFindsByNameAndLogsAnUnknownOne()
	{
		Assert.Same(Items.itemSets[1], Items.GetItemSet("Scarves"));
		ItemSet missing = Items.itemSets[0];
		// missing starts as a real set, so the Null check proves that the lookup returned null for
		// the unknown name.
		Assert.Contains("Item set does not exist: Hats", Capture(() => missing = Items.GetItemSet("Hats")));
		Assert.Null(missing);
	}

	[Fact]
	public void OwnershipCostsAndCoinsDecideWhatCanBeBoughtAndWhatCounts()
	{
		Items.Load();
		Items.RefreshCurrentCosts();
		Assert.True(Items.IsItemCurrent(ItemOf("Costumes", 0)));
		Assert.False(Items.IsItemCurrent(ItemOf("Costumes", 1)));
		GameState.IncrementCoinCount(99);
		// 99 coins buy nothing, while 100 buy something, so the cheapest coin item costs exactly
		// 100.
		Assert.False(Items.CanBuyAnyItem);
		GameState.IncrementCoinCount(1);
		Assert.True(Items.CanBuyAnyItem);
		GameState.SetInt("Product_NewCoinPackA", 1);
		GameState.SetInt("Product_CoinDoubler", 1);
		GameState.SetInt("Costume_China0", 1);
		// Three ownership keys are set, but only two count as purchased items.
		Assert.Equal(2, Items.CountPurchasedItems());
	}

	[Fact]
	public void OnlyNewOwnedItemsOfSetsInAShopTabAreNewUntilUsed()
	{
		Items.Load();
		Assert.True(Items.HasNewSelectableItem);
		Assert.False(Items.IsCheck("Slopes"));
		// Marking the current items used clears the new flag. Owning another costume afterwards
		// makes a new item appear again.
		Items.MarkCurrentItemsUsed();
		Assert.False(Items.HasNewSelectableItem);
		Assert.True(ItemOf("Slopes", 0).IsNew == false && ItemOf("Costumes", 0).HasBeenUsed);
		GameState.SetInt("Costume_China0", 1);
		Assert.True(Items.HasNewSelectableItem);
	}

	[Fact]
	public void SelectionIsKeptLoadedResetAndFollowsTheChosenItem()
	{
		// The stored "Costumes" value is the selected index, so index 2 loads Suit_Fireball.
		// Products has no current item.
		GameState.SetInt("Costumes", 2);
		Items.Load();
		Assert.Equal("Suit_Fireball", Items.GetItemSet("Costumes").CurrentItem.name);
		Assert.Null(Items.GetItemSet("Products").CurrentItem);
		// The dependent scarf is selected only once Scarf_Fireball is owned. Then index 1 is
		// chosen and also stored under "Scarves".
		Items.SelectDependentItems(ItemOf("Costumes", 2));
		Assert.Equal(0, Items.GetItemSet("Scarves").CurrentIndex);
		GameState.SetInt("Scarf_Fireball", 1);
		Items.SelectDependentItems(ItemOf("Costumes", 2));
		Assert.Equal(1, Items.GetItemSet("Scarves").CurrentIndex);
		Assert.Equal(1, GameState.GetInt("Scarves"));
		Items.DebugReset();
		Assert.Equal(0, Items.GetItemSet("Costumes").CurrentIndex);
		// DebugReset puts Costumes back to index 0 and leaves Products with no selection, shown as
		// -1.
		Assert.Equal(-1, Items.GetItemSet("Products").CurrentIndex);
	}

	[Fact]
	public void PricesAndPayIdsFollowTheChannel()
	{
		Item_Product girl = (Item_Product)ItemOf("Costumes", 3);
		Assert.Equal("6.00 RMB", Items.GetProductFormattedCost(girl));
		girl.cost = 0;
		// A cost of zero formats as an empty string.
		Assert.Equal("", Items.GetProductFormattedCost(girl));
		Launcher.CHANNELID = 0;
		// The same product maps to different pay ids on channels 0 and 1. Channel 17 has its own
		// id, and an unknown name gives an empty string.
		Assert.Equal("product_money4000", Items.getYodo1ProductId("Product_NewCoinPackA"));
		Launcher.CHANNELID = 1;
		Assert.Equal("product_coinrack", Items.getYodo1ProductId("Product_NewCoinPackA"));
		Launcher.CHANNELID = 17;
		Assert.Equal("product_coinpackage_a", Items.getYodo1ProductId("Product_CoinPackA_yidong"));
		Assert.Equal("", Items.getYodo1ProductId("Hats"));
	}
}

public class BuyingTests : GameTest
{
	Item_Product CoinPack
	{
		get { return (Item_Product)scene.itemManager.GetItemSet("Products").items[0]; }
	}

	[Fact]
	public void BuyProductAsksThePhoneAndAnUnpaidAnswerGrantsNothing()
	{
		Host.RunFrame(0.1f);
		ItemManager items = scene.itemManager;
		scene.shop.m_tabs[0].Locked = true;
		scene.shop.message.Show();
		// The logged pay call carries the channel's pay id and the lowercased product name, and
		// the product stays unbuyable until an answer arrives.
		Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.pay(product_coinrack, product_newcoinpacka)", Capture(() => items.BuyProduct(CoinPack)));
		Assert.False(items.CanBuyProduct(CoinPack));
		// A failed answer releases the product, unlocks the tab and hides the message, but grants
		// nothing.
		items.gameObject.SendMessage("PayCallback", "result=FAILED");
		Assert.True(items.CanBuyProduct(CoinPack));
		Assert.False(scene.shop.m_tabs[0].Locked || scene.shop.message.IsShowing);
		Assert.Equal(0, GameState.GetInt("Product_NewCoinPackA"));
		Launcher.isPayOpen = false;
		// With payment switched off no pay call is made. Without isWangXun, isRyShouBing sends the
		// call through ShouBing.
		Assert.DoesNotContain(".pay(", Capture(() => items.BuyProduct(CoinPack)));
		Launcher.isPayOpen = true;
		Launcher.isWangXun = false;
		Launcher.isRyShouBing = true;
		Assert.Contains("ShouBing.pay(product_coinrack", Capture(() => items.BuyProduct(CoinPack)));
	}

	[Fact]
	public void APaidAnswerLeavesTheProductOwnedThroughEitherBranch()
	{
		Host.RunFrame(0.1f);
		ItemManager items = scene.itemManager;
		items.BuyProduct(CoinPack);
		items.PayCallback("result=SUCCEED");
		Assert.Equal(1, GameState.GetInt("Product_NewCoinPackA"));
		Item_Product doubler = (Item_Product)items.GetItemSet("Products").items[1];
		// m_isOverBuy set to true sends the purchase down its other branch. Success grants the
		// product there too and clears the flag.
		GUIBuyEquip.instance.m_isOverBuy = true;
		items.BuyProduct(doubler);
		items.PayCallback("result=SUCCEED");
		Assert.Equal(1, GameState.GetInt("Product_CoinDoubler"));
		Assert.False(GUIBuyEquip.instance.m_isOverBuy);
	}

	[Fact]
	public void ActivationAndTheBigCoinPackStayUnpaidUnlessTheAnswerSucceeds()
	{
		scene.itemManager.ActivateFee();
		scene.itemManager.BigCoinPack();
		// Nothing is granted until the answer succeeds. Then the game counts as activated and 1000
		// coins are paid.
		Assert.Equal(0, Profile.IAPGame);
		Assert.Equal(0, Coins);
		scene.itemManager.PayCallbackActivate("result=SUCCEED");
		Assert.Equal(1, Profile.IAPGame);
		Assert.Equal(1000, Coins);
		Launcher.CHANNELID = 0;
		// On channel 0 a second success pays no more coins.
		scene.itemManager.PayCallbackActivate("result=SUCCEED");
		Assert.Equal(1000, Coins);
	}

	[Fact]
	public void StartAsksForUnfinishedOrdersWhichAreGrantedByPayId()
	{
		Assert.Contains("checkUnfinishedOrders", Capture(() => Host.RunFrame(0.1f)));
		ItemManager items = scene.itemManager;
		// An unfinished order is matched by its pay id, and product_coinrack grants 3000 coins.
		items.gameObject.SendMessage("PayCallbackUnFinishedOrder", "product_coinrack");
		Assert.Equal(3000, Coins);
		GameState.SetInt("Slope_05", 1);
		// Product_ThreeMap is granted only when Slope_China1 is owned. Slope_05 alone does not
		// grant it.
		items.PayCallbackUnFinishedOrder("product_Slope_04");
		Assert.Equal(0, GameState.GetInt("Product_ThreeMap"));
		GameState.SetInt("Slope_China1", 1);
		items.PayCallbackUnFinishedOrder("product_Slope_04");
		Assert.Equal(1, GameState.GetInt("Product_ThreeMap"));
		items.PayCallbackUnFinishedOrder("product_speed_up_1");
		Assert.Equal(20, scene.speedUp1.CurrentCount);
	}
}

public class GooglePlayTests : GameTest
{
	[Fact]
	public void TheShopStartsAndStopsBillingAndRestoresTransactions()
	{
		Host.RunFrame(0.1f);
		Assert.Contains("IABAndroid init", Capture(() => scene.shop.Show()));
		Assert.True(scene.itemManager.BillingSupported);
		Assert.Contains("stopBillingService", Capture(() => scene.shop.Hide()));
		string restored = null;
		// A restore that succeeds passes a null error, so the concatenation gives just "True".
		ItemManager.OnRestoreTransactionsResponse = (success, error) => restored = success + error;
		scene.itemManager.RestoreTransactions();
		Assert.Equal("True", restored);
		IABAndroidManager.transactionRestoreFailedEvent("offline");
		Assert.Equal("Falseoffline", restored);
	}

	[Fact]
	public void PurchaseEventsSettleAKnownProductAndIgnoreAnUnknownOne()
	{
		Host.RunFrame(0.1f);
		string settled = "";
		ItemManager.OnBuyProductResponse += (product, purchased, error) => settled += product.name + purchased + error + ";";
		// The unknown id settles nothing. The cancel and the success each report the coin doubler,
		// and only the success marks it owned.
		IABAndroidManager.purchaseSucceededEvent("unknown", "");
		IABAndroidManager.purchaseCancelledEvent("product_coindoubler", "");
		IABAndroidManager.purchaseSucceededEvent("product_coindoubler", "");
		Assert.Equal("Product_CoinDoublerFalsePurchase was cancelled;Product_CoinDoublerTrue;", settled);
		Assert.Equal(1, GameState.GetInt("Product_CoinDoubler"));
	}
}

public class BoosterTests : GameTest
{
	[Fact]
	public void SpawningUsesOneInStockAndRestartingStopsIt()
	{
		Host.RunFrame(0.1f);
		scene.invincibility.CurrentCount = 3;
		// Starting a run with 3 in stock spends one and activates it. The multiplier has none in
		// stock and stays inactive.
		scene.manager.SetState(SkiGameManager.State.Spawning);
		Assert.Equal(2, scene.invincibility.CurrentCount);
		Assert.True(scene.invincibility.IsActive);
		Assert.False(scene.multiplier.IsActive);
		Assert.Equal(0, scene.multiplier.CurrentCount);
		scene.manager.SetState(SkiGameManager.State.Restarting);
		Assert.False(scene.invincibility.IsActive);
	}
}

public class SocialTests : GameTest
{
	[Fact]
	public void AuthenticateFailsAndCountsAndScoresAnswerInOrder()
	{
		bool? authenticated = null;
		scene.social.OnAuthenticate = success => authenticated = success;
		// Both calls fail and each raises the failure count, which ends at 2.
		scene.social.Authenticate(false);
		scene.social.Authenticate(true);
		Assert.False(authenticated);
		Assert.Equal(2, PlayerPrefs.GetInt("gc_auth_fail_count"));
		string answers = "";
		scene.social.SubmitScore("a", 1, success => answers += "1" + success);
		scene.social.SubmitScore("b", 2, success => answers += "2" + success);
		// Each score answers its own callback in the order submitted. SubmitDistance in between
		// adds no answer.
		scene.social.SubmitDistance(3);
		scene.social.SubmitScore("c", 4, success => answers += "4" + success);
		Assert.Equal("1True2True4True", answers);
	}
}
