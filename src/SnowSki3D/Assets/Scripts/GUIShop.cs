/*
 * Shop panel whose Show and Hide run the base class first and then raise OnShow or OnHide if
 * anything subscribed. Awake hooks ItemManager.OnBuyProductResponse, so each successful purchase
 * writes 1 under the product's name and saves it; Item.Unlocked reads that same key.
 */
using UnityEngine;

public class GUIShop : GUITransitionAnimator
{
	public static GUIShop Instance;

	[System.Serializable]
	public class TabButtonInfo
	{
		public string[] itemSetNames;
	}

	public TabButtonInfo[] tabButtons;
	public GUIShopTab[] m_tabs;
	public int m_currentTabIndex;
	public GUITransitionAnimator message;

	public event dosomething OnShow;
	public event dosomething OnHide;

	void Awake()
	{
		Instance = this;
		ItemManager.OnBuyProductResponse += BuyProductResponse;
	}

	public override void Show()
	{
		base.Show();
		if (OnShow != null)
		{
			OnShow();
		}
	}

	public override void Hide()
	{
		base.Hide();
		if (OnHide != null)
		{
			OnHide();
		}
	}

	//买到的商品从此归玩家所有
	void BuyProductResponse(Item_Product product, bool success, string error)
	{
		if (success)
		{
			GameState.SetInt(product.name, 1);
			GameState.Save();
		}
	}

	/// <summary>
	/// Clears GUIBuyEquip's flag first, so GUIBuyEquip.instance must already be set by its Awake.
	/// </summary>
	public void BuyProductRespose_over(Item_Product product, bool success, string error)
	{
		GUIBuyEquip.instance.m_isOverBuy = false;
		BuyProductResponse(product, success, error);
	}
}
