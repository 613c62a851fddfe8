/*
 * Tracks the shop's item sets and boosters, and routes real-money purchases to whichever
 * Android-side payment object the launcher flags select. BuyProduct records the pending product in
 * m_processingProduct, turns its item name into a per-channel payment id with getYodo1ProductId,
 * and passes both ids out. A result string handed to PayCallback, or one of the IABAndroidManager
 * purchase events, reaches FinishBuyProduct, which clears the pending product and notifies either
 * the shop's over-buy handler or OnBuyProductResponse. While a product is pending, CanBuyProduct
 * refuses new purchases. Start needs SkiGameManager.Instance to exist, and it asks the Android
 * side for unfinished orders, whose rewards PayCallbackUnFinishedOrder writes straight into
 * GameState.
 */
using UnityEngine;


public class ItemManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so it is null until this component has awoken, and it holds whichever
    /// ItemManager woke last.
    /// </summary>
    public static ItemManager            Instance;
	/// <summary>
	/// Every aggregate query and broadcast in this class walks this array in order. An empty array
	/// makes the queries return false, 0 or null.
	/// </summary>
	public ItemSet[]					itemSets;
	public Item							combinationItemSets;
	public Booster[]					boosters;
    /// <summary>
    /// Invoked by FinishBuyProduct with the product, a success flag and an error text. That text is
    /// empty on success.
    /// </summary>
    public delegate void					OnBuyProductResponseDelegate( Item_Product product, bool purchased, string error );
	/// <summary>
	/// Static, so subscribers are shared by all instances. FinishBuyProduct checks it for null, so
	/// a purchase result with no subscriber is dropped.
	/// </summary>
	public static OnBuyProductResponseDelegate OnBuyProductResponse;
    public delegate void		    		OnRestoreTransactionsResponseDelegate( bool success, string error );
	/// <summary>
	/// Raised with true and an empty error when transactions are restored, or with false and the
	/// event's error when restoring fails.
	/// </summary>
	public static OnRestoreTransactionsResponseDelegate OnRestoreTransactionsResponse;
    /// <summary>
    /// Each pair holds a shop item name and, in the _yodo1 field, the payment id that
    /// getYodo1ProductId returns for channel 0. The other channels use literal ids written inline.
    /// </summary>
    private static string product_name_Product_NewCoinPackA = "Product_NewCoinPackA";
    private static string product_name_Product_NewCoinPackA_yodo1 = "product_money4000";
    private static string product_name_Product_CoinPackA = "Product_CoinPackA_yidong";
    private static string product_name_Product_CoinPackA_noyidong = "Product_CoinPackA_noyidong";
    public static string product_name_Product_NewCoinPackB = "Product_NewCoinPackB";
    private static string product_name_Product_NewCoinPackB_yodo1 = "product_money10000";
    public static string product_name_Product_CoinPackB = "Product_CoinPackB_yidong";
    private static string product_name_Product_CoinPackB_noyidong = "Product_CoinPackB_noyidong";
    private static string product_name_Product_CoinDoubler = "Product_CoinDoubler";
    private static string product_name_Product_CoinDoubler_yodo1 = "product_money_adder";
    private static string product_name_Costume_NewGoldAll = "Costume_NewGoldAll";
    private static string product_name_Costume_NewGoldAll_yodo1 = "product_get_girl";
    private static string product_name_Gizmo_SecondChanceJetpack = "Gizmo_SecondChanceJetpack";
    private static string product_name_Gizmo_SecondChanceJetpack_yodo1 = "product_revive_rocket";

    /// <summary>
    /// All three activate fields hold the same text, so item-name checks and payment-id checks can
    /// use any of them interchangeably.
    /// </summary>
    private static string product_name_Product_Activate = "product_activate";
    public static string product_name_Product_Activate_yodo1 = "product_activate";
    private static string product_name_Product_Activate_yodo1_155ido = "product_activate";

    /// <summary>
    /// These hold booster item names, not payment ids. Their _20 and _10 endings match the counts
    /// PayCallbackUnFinishedOrder adds to the boosters for the matching speed-up ids.
    /// </summary>
    public static string product_name_Product_speed_up_1 = "Booster_SuperBlueBoost_20";
    private static string product_name_Product_speed_up_1_yodo1 = "product_speed_up_1";
    public static string product_name_Product_speed_up_2 = "Booster_PocketRocket_10";
    private static string product_name_Product_speed_up_2_yodo1 = "product_speed_up_2";

    /// <summary>
    /// Slope item names. The same strings are used as GameState keys in PayCallbackUnFinishedOrder.
    /// </summary>
    private static string product_name_slope2 = "Slope_02";
    private static string product_name_slope3 = "Slope_03";
    private static string product_name_slope4 = "Slope_04";
    private static string product_name_slope5 = "Slope_05";
    private static string product_name_slope6 = "Slope_China1";

    private static string product_name_Product_ThreeMap = "Product_ThreeMap";
    private static string product_name_Product_ThreeMap1 = "Product_ThreeMap1";
    private static string product_name_slope7 = "Slope_07";
    private static string product_name_Shininggold = "Suit_Shininggold";
    /// <summary>
    /// Passed to IABAndroid.init each time the shop is shown.
    /// </summary>
    public string				googlePlayPublicKey;
    	/// <summary>
    	/// The product whose payment is in flight. BuyProduct sets it, and FinishBuyProduct and
    	/// PayCallback clear it. While it is non-null, CanBuyProduct returns false.
    	/// </summary>
    	private Item_Product    m_processingProduct;
	/// <summary>
	/// Only OnBillingSupported writes this, and it starts as false.
	/// </summary>
	private bool m_billingSupported;
	
	// Convenience property which returns true if billing is supported
	public bool BillingSupported 
    {
		get 
        {
			return m_billingSupported;
		}
	}
	
	// Convenience property to check if any item can actually be bought
	public bool CanBuyAnyItem 
    {
		get 
        {
			// Returns true at the first set that reports a buyable item, so later sets are not
			// asked.
			foreach( ItemSet itemSet in itemSets ) 
            {
				if( itemSet.CanBuyAnyItem )
					return true;
			}
			return false;
		}
	}
	
	// Convenience property to check if there are any items that can be selected
	public bool HasNewSelectableItem 
    {
		get 
        {
			foreach( ItemSet itemSet in itemSets ) 
            {
                // A set counts only if some shop tab lists it, so new items in sets that appear on
                // no tab never raise this flag.
                if (IsCheck(itemSet.name))
                {
                    if (itemSet.HasNewSelectableItem)
                    {
                        return true;
                    }
                }
			}
			return false;
		}
	}

    /// <summary>
    /// Scans every tab's itemSetNames for an exact, case-sensitive match. It needs GUIShop.Instance
    /// to be non-null.
    /// </summary>
    public bool IsCheck(string name)
    {

        foreach (GUIShop.TabButtonInfo button in GUIShop.Instance.tabButtons)
        {
            foreach (string itemSetName in button.itemSetNames)
            {
                if (itemSetName.Equals(name))
                {
                    return true;
                }
            }
        }
        return false;
    }
	
	// Gets an ItemSet by name
	public ItemSet GetItemSet( string itemSetName ) 
    {
		// Matches on the Unity object name and returns the first match. A later set with the same
		// name can never be reached.
		foreach( ItemSet itemSet in itemSets ) 
        {
			if( itemSet.name == itemSetName )
				return itemSet;
		}
		
		// Logs an error and returns null, so callers must check the result before using it.
		Debug.LogError( "Item set does not exist: " + itemSetName );
		return null;
	}
	
	// helper so we can check if a particular item is equipped
	public bool IsItemCurrent( Item item ) 
    {
		// An item counts as current if it is the selected item of any set, not only the set that
		// contains it.
		foreach( ItemSet itemSet in itemSets ) 
        {
			if( itemSet.CurrentItem == item )
				return true;
		}
		return false;
	}
	
	
	public void MarkCurrentItemsUsed() 
    {
		foreach( ItemSet itemSet in itemSets ) 
        {
			// Skips sets with no current item, then clears the new flag and marks the equipped
			// item as used.
			if( itemSet.CurrentItem ) 
            {
				itemSet.CurrentItem.IsNew = false;
				itemSet.CurrentItem.HasBeenUsed = true;
			}
		}
	}
	
	public int CountPurchasedItems() 
    {
		int unlocked = 0;
		
		foreach( ItemSet itemSet in itemSets ) 
        {
			foreach( Item item in itemSet.items ) 
            {
				// Counts only unlocked items with a positive current cost that are not consumable
				// products. Free items and consumables never add to the total.
				if( item.CurrentCost > 0 && item.Unlocked && !(item is Item_ConsumableProduct) )
					unlocked++;
			}
		}
		
		return unlocked;
	}
	
	public void DebugReset() 
    {
		foreach( ItemSet itemSet in itemSets ) 
        {
			// Resets only the selected index of each set to its default. Unlock state is left
			// unchanged.
			itemSet.CurrentIndex = itemSet.defaultIndex;
		}
	}
	
    public bool CanMakePayments() 
    {
        return true;
    }
    public string GetProductFormattedCost(Item_Product product)
    {
        // The cost is split into whole units and a two-digit remainder. For example, 1550 gives
        // yuan 15 and remainder 1550 - 1500 = 50, so the text is "15.50 RMB", and 5 gives "0.05
        // RMB". A cost of zero or less gives an empty string.
        if (product.cost > 0)
        {
            int yuan = product.cost / 100;
            return string.Format("{0}.{1:00} RMB", yuan, product.cost - yuan * 100);
        }
        else
        {
            return string.Empty;
        }
    }
    public bool CanBuyProduct(Item_Product product)
    {
        // Only one purchase can be pending at a time. This is a Unity object test, so a destroyed
        // product also counts as none pending.
        if (m_processingProduct)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Maps a shop item name to the payment id for the current Launcher.CHANNELID. Each channel
    /// group has its own table, and all comparisons are exact and case-sensitive. Any name missing
    /// from the channel's table, or any channel number without a case, breaks out of the switch and
    /// returns an empty string.
    /// </summary>
    public string getYodo1ProductId(string name)
    {
        switch (Launcher.CHANNELID)
        {
         
            // Channel 0 is the only channel that returns the _yodo1 field values.
            case 0:
                if (product_name_Product_NewCoinPackA.Equals(name))
                {
                    return product_name_Product_NewCoinPackA_yodo1;
                }
                else if (product_name_Product_NewCoinPackB.Equals(name))
                {
                    return product_name_Product_NewCoinPackB_yodo1;
                }
                else if (product_name_Product_CoinDoubler.Equals(name))
                {
                    return product_name_Product_CoinDoubler_yodo1;
                }
                else if (product_name_Costume_NewGoldAll.Equals(name))
                {
                    return product_name_Costume_NewGoldAll_yodo1;
                }
                else if (product_name_Gizmo_SecondChanceJetpack.Equals(name))
                {
                    return product_name_Gizmo_SecondChanceJetpack_yodo1;
                }
                else if (product_name_Product_Activate.Equals(name))
                {
                    return product_name_Product_Activate_yodo1;
                }
                else if (product_name_Product_speed_up_1.Equals(name))
                {
                    return product_name_Product_speed_up_1_yodo1;
                }
                else if (product_name_Product_speed_up_2.Equals(name))
                {
                    return product_name_Product_speed_up_2_yodo1;
                }
                break;
            // Channel 4 has no entry for NewCoinPackB or for any slope, so those names map to the
            // empty string.
            case 4:
                if (product_name_Product_Activate.Equals(name))
                {
                    return product_name_Product_Activate_yodo1_155ido;
                }
                else if (product_name_Product_NewCoinPackA.Equals(name))
                {
                    return "product_coinrack";
                }
                else if (product_name_Product_CoinDoubler.Equals(name))
                {
                    return "product_coindoubler";
                }
                else if (product_name_Costume_NewGoldAll.Equals(name))
                {
                    return "product_girl";
                }
                else if (product_name_Gizmo_SecondChanceJetpack.Equals(name))
                {
                    return "product_revive";
                }
                else if (product_name_Product_speed_up_1.Equals(name))
                {
                    return "product_speed_up_1";
                }
                else if (product_name_Product_speed_up_2.Equals(name))
                {
                    return "product_speed_up_2";
                }
                break;

            // This group also accepts the noyidong coin pack names alongside the NewCoinPack
            // names. It has no Costume_NewGoldAll entry. Suit_Shininggold is returned as its own
            // item name.
            case 1:
            case 2:
            case 3:
            case 5:
            case 6:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 18:
            case 19:
            case 20:
            case 23:
            case 26:
                if (product_name_Product_Activate.Equals(name))
                {
                    return product_name_Product_Activate_yodo1_155ido;
                }
                else if (product_name_Product_NewCoinPackA.Equals(name) || product_name_Product_CoinPackA_noyidong.Equals(name))
                {
                    return "product_coinrack";
                }
                else if (product_name_Product_NewCoinPackB.Equals(name) || product_name_Product_CoinPackB_noyidong.Equals(name))
                {
                    return "product_coinrack_big";
                }
                else if (product_name_Product_CoinDoubler.Equals(name))
                {
                    return "product_coindoubler";
                }
                else if (product_name_Gizmo_SecondChanceJetpack.Equals(name))
                {
                    return "product_revive";
                }
                else if (product_name_Product_speed_up_1.Equals(name))
                {
                    return "product_speed_up_1";
                }
                else if (product_name_Product_speed_up_2.Equals(name))
                {
                    return "product_speed_up_2";
                }
                else if (product_name_slope2.Equals(name))
                {
                    return "product_Slope_02";
                }
                else if (product_name_slope3.Equals(name))
                {
                    return "product_Slope_03";
                }
                else if (product_name_slope4.Equals(name))
                {
                    return "product_Slope_04";
                }
                else if (product_name_slope5.Equals(name))
                {
                    return "product_Slope_05";
                }
                else if (product_name_slope6.Equals(name))
                {
                    return "product_Slope_China1";
                }
                else if (product_name_slope7.Equals(name))
                {
                    return "product_Slope_07";
                }
                else if (product_name_Product_ThreeMap.Equals(name))
                {
                    return "product_ThreeMap";
                }
                else if (product_name_Product_ThreeMap1.Equals(name))
                {
                    return "product_ThreeMap1";
                }
                else if (product_name_Shininggold.Equals(name))
                {
                    return "Suit_Shininggold";
                }
                break;
            // Channel 24 maps all five slope names to the plain coin rack id rather than to
            // per-slope ids. Product_ThreeMap goes through the nested check and otherwise returns
            // the big coin rack id.
            case 24:
                if (product_name_Product_Activate.Equals(name))
                {
                    return product_name_Product_Activate_yodo1_155ido;
                }
                else if (product_name_Product_NewCoinPackA.Equals(name))
                {
                    return "product_coinrack";
                }
                else if (product_name_Product_NewCoinPackB.Equals(name))
                {
                    return "product_coinrack_big";
                }
                else if (product_name_Product_CoinDoubler.Equals(name))
                {
                    return "product_coindoubler";
                }
                else if (product_name_Costume_NewGoldAll.Equals(name))
                {
                    return "product_girl";
                }
                else if (product_name_Gizmo_SecondChanceJetpack.Equals(name))
                {
                    return "product_revive";
                }
                else if (product_name_Product_speed_up_1.Equals(name))
                {
                    return "product_speed_up_1";
                }
                else if (product_name_Product_speed_up_2.Equals(name))
                {
                    return "product_speed_up_2";
                }
                else if (product_name_slope2.Equals(name) ||
                    product_name_slope3.Equals(name) ||
                    product_name_slope4.Equals(name) ||
                    product_name_slope5.Equals(name) ||
                    product_name_slope6.Equals(name))
                {
                    return "product_coinrack";
                }
                else if (product_name_Product_ThreeMap.Equals(name))
                {
                    if (Launcher.CHANNELID == 12 && SkiGameManager.Instance.isCMCC)
                    {
                        return product_name_Product_Activate_yodo1_155ido;
                    }
                    return "product_coinrack_big";
                }
                break;
			// Channel 21 has per-slope ids for slopes 2 to 6. It has no Slope_07,
			// Product_ThreeMap1 or Suit_Shininggold entries.
			case 21:
                if (product_name_Product_Activate.Equals(name))
                {
                    return product_name_Product_Activate_yodo1_155ido;
                }
                else if (product_name_Product_NewCoinPackA.Equals(name))
                {
                    return "product_coinrack";
                }
                else if (product_name_Product_NewCoinPackB.Equals(name))
                {
                    return "product_coinrack_big";
                }
                else if (product_name_Product_CoinDoubler.Equals(name))
                {
                    return "product_coindoubler";
                }
                else if (product_name_Costume_NewGoldAll.Equals(name))
                {
                    return "product_girl";
                }
                else if (product_name_Gizmo_SecondChanceJetpack.Equals(name))
                {
                    return "product_revive";
                }
                else if (product_name_Product_speed_up_1.Equals(name))
                {
                    return "product_speed_up_1";
                }
                else if (product_name_Product_speed_up_2.Equals(name))
                {
                    return "product_speed_up_2";
                }
                else if (product_name_slope2.Equals(name))
                {
                    return "product_Slope_02";
                }
                else if (product_name_slope3.Equals(name))
                {
                    return "product_Slope_03";
                }
                else if (product_name_slope4.Equals(name))
                {
                    return "product_Slope_04";
                }
                else if (product_name_slope5.Equals(name))
                {
                    return "product_Slope_05";
                }
                else if (product_name_slope6.Equals(name))
                {
                    return "product_Slope_China1";
                }
				else if (product_name_Product_ThreeMap.Equals(name))
                {
					if (Launcher.CHANNELID == 12 && SkiGameManager.Instance.isCMCC)
                    {
                        return product_name_Product_Activate_yodo1_155ido;
                    }
                    return "product_activate";
                }
                break;
            // Channel 22 has no coin doubler entry. For Product_ThreeMap it returns the item name
            // itself, and PayCallbackUnFinishedOrder also recognises that text.
            case 22:
                if (product_name_Product_Activate.Equals(name))
                {
                    return product_name_Product_Activate_yodo1_155ido;
                }
                else if (product_name_Product_NewCoinPackA.Equals(name))
                {
                    return "product_coinrack";
                }
                else if (product_name_Product_NewCoinPackB.Equals(name))
                {
                    return "product_coinrack_big";
                }
                else if (product_name_Costume_NewGoldAll.Equals(name))
                {
                    return "product_girl";
                }
                else if (product_name_Gizmo_SecondChanceJetpack.Equals(name))
                {
                    return "product_revive";
                }
                else if (product_name_Product_speed_up_1.Equals(name))
                {
                    return "product_speed_up_1";
                }
                else if (product_name_Product_speed_up_2.Equals(name))
                {
                    return "product_speed_up_2";
                }
                else if (product_name_slope2.Equals(name))
                {
                    return "product_Slope_02";
                }
                else if (product_name_slope3.Equals(name))
                {
                    return "product_Slope_03";
                }
                else if (product_name_slope4.Equals(name))
                {
                    return "product_Slope_04";
                }
                else if (product_name_slope5.Equals(name))
                {
                    return "product_Slope_05";
                }
                else if (product_name_slope6.Equals(name))
                {
                    return "product_Slope_China1";
                }
                else if (product_name_Product_ThreeMap.Equals(name))
                {
                    return "Product_ThreeMap";
                }
                break;
            // Channel 7 uses the same table as channel 22, plus the coin doubler entry.
            case 7:
                if (product_name_Product_Activate.Equals(name))
                {
                    return product_name_Product_Activate_yodo1_155ido;
                }
                else if (product_name_Product_NewCoinPackA.Equals(name))
                {
                    return "product_coinrack";
                }
                else if (product_name_Product_NewCoinPackB.Equals(name))
                {
                    return "product_coinrack_big";
                }
                else if (product_name_Product_CoinDoubler.Equals(name))
                {
                    return "product_coindoubler";
                }
                else if (product_name_Costume_NewGoldAll.Equals(name))
                {
                    return "product_girl";
                }
                else if (product_name_Gizmo_SecondChanceJetpack.Equals(name))
                {
                    return "product_revive";
                }
                else if (product_name_Product_speed_up_1.Equals(name))
                {
                    return "product_speed_up_1";
                }
                else if (product_name_Product_speed_up_2.Equals(name))
                {
                    return "product_speed_up_2";
                }
                else if (product_name_slope2.Equals(name))
                {
                    return "product_Slope_02";
                }
                else if (product_name_slope3.Equals(name))
                {
                    return "product_Slope_03";
                }
                else if (product_name_slope4.Equals(name))
                {
                    return "product_Slope_04";
                }
                else if (product_name_slope5.Equals(name))
                {
                    return "product_Slope_05";
                }
                else if (product_name_slope6.Equals(name))
                {
                    return "product_Slope_China1";
                }
                else if (product_name_Product_ThreeMap.Equals(name))
                {
                    return "Product_ThreeMap";
                }
                break;
            // These channels match the CoinPack yidong and noyidong names, not the NewCoinPack
            // names. Costume_NewGoldAll and Suit_Shininggold both map to product_huangjj. Of the
            // ids returned here, only product_revive is among those PayCallbackUnFinishedOrder
            // handles.
            case 17:
            case 25:
            case 28:
            case 29:
                if (product_name_Product_Activate.Equals(name))
                {
                    return product_name_Product_Activate_yodo1_155ido;
                }
                else if (product_name_Product_CoinPackA.Equals(name) || product_name_Product_CoinPackA_noyidong.Equals(name))
                {
                    return "product_coinpackage_a";
                }
                else if (product_name_Product_CoinPackB.Equals(name) || product_name_Product_CoinPackB_noyidong.Equals(name))
                {
                    return "product_coinpackage_b";
                }
                else if (product_name_Product_CoinDoubler.Equals(name))
                {
                    return "product_jinbct";
                }
                else if (product_name_Costume_NewGoldAll.Equals(name))
                {
                    return "product_huangjj";
                }
                else if (product_name_Gizmo_SecondChanceJetpack.Equals(name))
                {
                    return "product_revive";
                }
                else if (product_name_Product_speed_up_1.Equals(name))
                {
                    return "product_speedup_blue";
                }
                else if (product_name_Product_speed_up_2.Equals(name))
                {
                    return "product_speedup_rocket";
                }
                else if (product_name_slope2.Equals(name))
                {
                    return "product_paoxs";
                }
                else if (product_name_slope3.Equals(name))
                {
                    return "product_yingxy";
                }
                else if (product_name_slope4.Equals(name))
                {
                    return "product_guaiws";
                }
                else if (product_name_slope5.Equals(name))
                {
                    return "product_beijq";
                }
                else if (product_name_slope6.Equals(name))
                {
                    return "product_shensg";
                }
                else if (product_name_slope7.Equals(name))
                {
                    return "product_xianhl";
                }
                else if (product_name_Product_ThreeMap.Equals(name))
                {
                    return "product_superbag2";
                }
                else if (product_name_Product_ThreeMap1.Equals(name))
                {
                    return "product_superbag1";
                }
                else if (product_name_Shininggold.Equals(name))
                {
                    return "product_huangjj";
                }
                break;
            // Channel 27 uses the same table as channel 24, including mapping all five slopes to
            // the plain coin rack id.
            case 27:
                if (product_name_Product_Activate.Equals(name))
                {
                    return product_name_Product_Activate_yodo1_155ido;
                }
                else if (product_name_Product_NewCoinPackA.Equals(name))
                {
                    return "product_coinrack";
                }
                else if (product_name_Product_NewCoinPackB.Equals(name))
                {
                    return "product_coinrack_big";
                }
                else if (product_name_Product_CoinDoubler.Equals(name))
                {
                    return "product_coindoubler";
                }
                else if (product_name_Costume_NewGoldAll.Equals(name))
                {
                    return "product_girl";
                }
                else if (product_name_Gizmo_SecondChanceJetpack.Equals(name))
                {
                    return "product_revive";
                }
                else if (product_name_Product_speed_up_1.Equals(name))
                {
                    return "product_speed_up_1";
                }
                else if (product_name_Product_speed_up_2.Equals(name))
                {
                    return "product_speed_up_2";
                }
                else if (product_name_slope2.Equals(name) ||
                    product_name_slope3.Equals(name) ||
                    product_name_slope4.Equals(name) ||
                    product_name_slope5.Equals(name) ||
                    product_name_slope6.Equals(name))
                {
                    return "product_coinrack";
                }
                else if (product_name_Product_ThreeMap.Equals(name))
                {
                    if (Launcher.CHANNELID == 12 && SkiGameManager.Instance.isCMCC)
                    {
                        return product_name_Product_Activate_yodo1_155ido;
                    }
                    return "product_coinrack_big";
                }
                break;
        }
        // Returned for any unmapped name or channel. BuyProduct does not check for it and passes
        // it on as is.
        return string.Empty;
    }
    /// <summary>
    /// If the SDK reports activation as already paid, activation is applied locally with no
    /// payment: the profile is flagged, saved, and the popup and send flags are cleared. Otherwise
    /// it starts an SMS payment whose result goes to PayCallbackActivate. IsPaid is given the
    /// item-name field and Pay the _yodo1 field, and both hold the same text.
    /// </summary>
    public void ActivateFee()
    {

        if (Yodo1SDK.Yodo14GameSmsPay.IsPaid(product_name_Product_Activate))
        {
            Profile.IAPGame = 1;
            // Every path in this class that calls GameState.Save increments m_modifications first.
            GameState.PersistentProfile.m_modifications++;
            GameState.Save();
            GUIStartButton.isSend = false;
            SkiGameManager.Instance.PopupEnabled = false;
        }
        else
        {
            // The callback is registered before Pay is called, so the result of this payment is
            // routed to PayCallbackActivate.
            Yodo1SDK.Yodo14GameSmsPay.SetPayCallback(this, new Yodo1SDK.Yodo1Callback.Callback(PayCallbackActivate));

            Yodo1SDK.Yodo14GameSmsPay.Pay(product_name_Product_Activate_yodo1);
        }
    }
    /// <summary>
    /// Pays the big coin rack id directly, without looking up an item or setting
    /// m_processingProduct. The result goes to PayCallbackBigCoinPack.
    /// </summary>
    public void BigCoinPack()
    {
        Yodo1SDK.Yodo14GameSmsPay.SetPayCallback(this, new Yodo1SDK.Yodo1Callback.Callback(PayCallbackBigCoinPack));

        Yodo1SDK.Yodo14GameSmsPay.Pay("product_coinrack_big");
    }
    /// <summary>
    /// When Launcher.isPayOpen is false, this returns before touching m_processingProduct and sends
    /// no response. If neither isRyShouBing nor isWangXun is set, nothing is sent, but
    /// m_processingProduct stays set, so CanBuyProduct refuses purchases until PayCallback or
    /// FinishBuyProduct clears it.
    /// </summary>
    public void BuyProduct(Item_Product product)
    {
        if (!Launcher.isPayOpen)
        {
            Debug.Log("-----BuyProduct isPayOpen==false");
            return;
        }
        // Set before calling out, so PayCallback can tell which product the result belongs to.
        m_processingProduct = product;
            string yodo1ProductId = getYodo1ProductId(product.name);
            Debug.Log("------product.name = " + product.name);
        	Debug.Log("------yodo1ProductId = " + yodo1ProductId);
            Debug.Log("-------before pay");
            if (Launcher.isRyShouBing)
            {
                Debug.Log("-------isRyShouBing pay");
                // The pay call receives the channel payment id and the product's own id from
                // getProductId.
                SkiGameManager.m_shoubing.Call("pay", yodo1ProductId, product.getProductId());
            }
            else if (Launcher.isWangXun)
            {
                    Debug.Log("-------isWangXun pay1" + SkiGameManager.m_mainActivity);
                SkiGameManager.m_mainActivity.Call("pay", yodo1ProductId, product.getProductId());
                    Debug.Log("-------isWangXun pay2" + SkiGameManager.m_mainActivity);
            }
    }
	public void RestoreTransactions() 
    {
		// The outcome arrives through OnTransactionsRestored or OnTransactionsRestoreFailed, which
		// Start subscribes.
		IABAndroid.restoreTransactions();
	}


    /// <summary>
    /// The popup and send flags are cleared whatever the result. Only a SUCCEED result flags the
    /// profile, adds 8000 coins and saves.
    /// </summary>
    public void PayCallbackBigCoinPack(string s)
    {
        SkiGameManager.Instance.PopupEnabled = false;
        GUIStartButton.isSend = false;

        Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams param = new Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams(s);
        if (param.result == Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams.Result.SUCCEED)
        {
            Profile.IAPGame = 1;
            GameState.IncrementCoinCount(8000);
            GameState.PersistentProfile.m_modifications++;
            GameState.Save();
        }
    }
    /// <summary>
    /// On success, sets the activation flag, adds 1000 coins for most channels, then saves. Any
    /// other result changes only the two UI flags.
    /// </summary>
    public void PayCallbackActivate(string s)
    {
        SkiGameManager.Instance.PopupEnabled = false;
        GUIStartButton.isSend = false;

        Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams param = new Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams(s);
        if (param.result == Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams.Result.SUCCEED)
        {
            Profile.IAPGame = 1;
            // Channels 0, 3 and 4 get no coins. So do 21 and 22, which have no case here: for
            // example, channel 22 activates and saves but its coin count stays the same.
            switch (Launcher.CHANNELID)
            {
             
                case 0:
                    break;
                case 1:
                case 2:
                    GameState.IncrementCoinCount(1000);
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    GameState.IncrementCoinCount(1000);
                    break;
                case 6:
                case 7:
                    GameState.IncrementCoinCount(1000);
                    break;
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 23:
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                    GameState.IncrementCoinCount(1000);
                    break;
            }
            GameState.PersistentProfile.m_modifications++;
            GameState.Save();
        }
        
    }
    /// <summary>
    /// Applies the reward for one payment id directly to GameState. Unknown ids, including
    /// product_activate, do nothing. Unlike the other callbacks, it neither increments
    /// m_modifications nor calls Save.
    /// </summary>
    public void PayCallbackUnFinishedOrder(string productID)
    {
        Item_Booster item = null;
        if (productID.Equals("product_coinrack"))
        {
            // Coin amounts differ from the live callbacks. Here the big coin rack gives 7000,
            // while PayCallbackBigCoinPack gives 8000.
            GameState.IncrementCoinCount(3000);
            return;
        }
        else if (productID.Equals("product_coinrack_big"))
        {
            GameState.IncrementCoinCount(7000);
            return;
        }
        else if (productID.Equals("product_coindoubler"))
        {
            GameState.SetInt("Product_CoinDoubler", 1);
            return;
        }
        else if (productID.Equals("product_girl"))
        {
            GameState.SetInt("Costume_NewGoldAll", 1);
            return;
        }
        else if (productID.Equals("product_revive"))
        {
            GameState.SetInt("Gizmo_SecondChanceJetpack", 1);
            return;
        }

        else if (productID.Equals("product_speed_up_1"))
        {
            // The speed-up boosters are found through slots 4 and 5 of shop tab 4. That tab must
            // exist and those slots must hold Item_Booster items, or the as-cast gives null and
            // the next line throws.
            item = GUIShop.Instance.m_tabs[4].SelectedItem_(4) as Item_Booster;
            item.booster.CurrentCount += 20;
            return;
        }
        else if (productID.Equals("product_speed_up_2"))
        {
            item = GUIShop.Instance.m_tabs[4].SelectedItem_(5) as Item_Booster;
            item.booster.CurrentCount += 10;
            return;
        }
        else if (productID.Equals("product_Slope_02"))
        {
            GameState.SetInt("Slope_02", 1);
            GameState.IncrementCoinCount(3000);
            return;
        }
        else if (productID.Equals("product_Slope_03"))
        {
            GameState.SetInt("Slope_03", 1);
            GameState.IncrementCoinCount(3000);
            return;
        }
        else if (productID.Equals("product_Slope_04"))
        {
            GameState.SetInt("Slope_04", 1);
            GameState.IncrementCoinCount(3000);
            // Product_ThreeMap is granted once Slope_04, Slope_05 and Slope_China1 are all 1. Each
            // of the three branches checks the other two, so purchase order doesn't matter. For
            // example, if 05 and China1 are already 1, buying 04 also sets Product_ThreeMap.
            if (GameState.GetInt("Product_ThreeMap") != 1 && GameState.GetInt("Slope_05") == 1 && GameState.GetInt("Slope_China1") == 1)
            {
                GameState.SetInt("Product_ThreeMap", 1);
            }
            return;
        }
        else if (productID.Equals("product_Slope_05"))
        {
            GameState.SetInt("Slope_05", 1);
            GameState.IncrementCoinCount(3000);
            if (GameState.GetInt("Product_ThreeMap") != 1 && GameState.GetInt("Slope_04") == 1 && GameState.GetInt("Slope_China1") == 1)
            {
                GameState.SetInt("Product_ThreeMap", 1);
            }
            return;
        }
        else if (productID.Equals("product_Slope_China1"))
        {
            GameState.SetInt("Slope_China1", 1);
            GameState.IncrementCoinCount(3000);
            if (GameState.GetInt("Product_ThreeMap") != 1 && GameState.GetInt("Slope_04") == 1 && GameState.GetInt("Slope_05") == 1)
            {
                GameState.SetInt("Product_ThreeMap", 1);
            }
            return;
        }
        else if (productID.Equals("Product_ThreeMap"))
        {
            // Grants the bundle flag and 8000 coins. It does not set the three individual slope
            // keys.
            GameState.SetInt("Product_ThreeMap", 1);
            GameState.IncrementCoinCount(8000);
            return;
        }
    }
    /// <summary>
    /// Handles the result of a BuyProduct payment. Channel 26 treats only the literal text "true"
    /// as success, and every other channel parses the SDK result string. Only success reaches
    /// FinishBuyProduct, so a failed or cancelled payment raises no OnBuyProductResponse and just
    /// ends the pending purchase.
    /// </summary>
    public void PayCallback(string s)
    {
        Debug.Log("----------------PayCallback---------3-------");
        SkiGameManager.Instance.PopupEnabled = false;
        GUIStartButton.isSend = false;
        if (Launcher.CHANNELID == 26)
        {
            if (s.Equals("true"))
            {
                FinishBuyProduct(m_processingProduct, true, string.Empty);
            }            
        }
        else
        {
            print("PayCallback s=" + s);
            Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams param = new Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams(s);
            print("PayCallback: result=" + param.result);
            Debug.Log("----------------PayCallback---------3.1-------");
            if (param.result == Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams.Result.SUCCEED)
            {
                Debug.Log("----------------PayCallback---------3.2-------");
                FinishBuyProduct(m_processingProduct, true, string.Empty);
            }
        }
        // Also reached on failure. This is what frees CanBuyProduct when FinishBuyProduct was not
        // called.
        m_processingProduct = null;

        // The current shop tab is unlocked whatever the result. The Unity object test skips a
        // missing or destroyed tab.
        if (GUIShop.Instance.m_tabs[GUIShop.Instance.m_currentTabIndex])
        {
            GUIShop.Instance.m_tabs[GUIShop.Instance.m_currentTabIndex].Locked = false;
        }
        Debug.Log("----------------PayCallback---------4-------");
        // Hides any shop message still showing, such as one left up while the payment ran.
        if (GUIShop.Instance.message.IsShowing)
        {
            GUIShop.Instance.message.Hide();
        }
    }
    /// <summary>
    /// Linear search over every item of every set, comparing getProductId with the given id.
    /// Returns the first Item_Product that matches, or null.
    /// </summary>
    private Item_Product FindProduct( string productId ) 
    {
		foreach( ItemSet itemSet in itemSets ) 
        {
			foreach( Item item in itemSet.items ) 
            {
				if( item is Item_Product ) 
                {
					Item_Product product = item as Item_Product;
					if( product.getProductId() == productId )
						return product;
				}
			}
		}
		
		return null;
	}
    /// <summary>
    /// m_processingProduct is cleared before notifying, so a handler can start another purchase
    /// right away. When GUIBuyEquip's over-buy flag is set, only the shop's over-buy handler gets
    /// the result. Otherwise the static delegate does, if it has any subscriber.
    /// </summary>
    private void FinishBuyProduct(Item_Product product, bool success, string error)
    {
        m_processingProduct = null;
        if (GUIBuyEquip.instance.m_isOverBuy)
        {
            GUIShop.Instance.BuyProductRespose_over(product, success, error);
        }
        else
        {
            if (OnBuyProductResponse != null)
            {
                Debug.Log("------OnBuyProductResponse != null");
                OnBuyProductResponse(product, success, error);
            }

        }
    }


	void OnBillingSupported( bool supported )
	{
		m_billingSupported = true;
	}
	
	
	/// <summary>
	/// The IABAndroidManager events identify products by id. Ids that FindProduct can't resolve are
	/// ignored, with no response.
	/// </summary>
	void OnPurchaseSucceeded( string productId, string developerPayload )
	{
		Item_Product product = FindProduct( productId );
		if( !product )
			return;
		
		FinishBuyProduct( product, true, string.Empty );
	}

	
	/// <summary>
	/// Reported as a failed purchase with a fixed message, the same way as confirmation and
	/// purchase failures below.
	/// </summary>
	void OnPurchaseCancelled( string productId, string developerPayload )
	{
		Item_Product product = FindProduct( productId );
		if( !product )
			return;
		
		FinishBuyProduct( product, false, "Purchase was cancelled" );
	}

	
	void OnConfirmationFailed( string productId, string developerPayload )
	{
		Item_Product product = FindProduct( productId );
		if( !product )
			return;
		
		FinishBuyProduct( product, false, "Could not confirm purchase" );
	}
	
	
	void OnPurchaseRefunded( string productId, string developerPayload )
	{
		Item_Product product = FindProduct( productId );
		if( !product )
			return;
	}
	
	
	void OnPurchaseFailed( string productId, string developerPayload )
	{
		Item_Product product = FindProduct( productId );
		if( !product )
			return;
		
		FinishBuyProduct( product, false, "Purchase failed" );
	}
	
	
	void OnTransactionsRestored()
	{
		if( OnRestoreTransactionsResponse != null )
			OnRestoreTransactionsResponse( true, string.Empty );
	}
	
	
	void OnTransactionsRestoreFailed( string error )
	{
		if( OnRestoreTransactionsResponse != null )
			OnRestoreTransactionsResponse( false, error );
	}
    /// <summary>
    /// Stops the billing service on quit, matching the stop done when the shop hides.
    /// </summary>
    void OnApplicationQuit()
    {
        IABAndroid.stopBillingService();

    }
	
	
	/// <summary>
	/// Each set loads its own state, in itemSets order.
	/// </summary>
	public void Load() 
    {
		foreach( ItemSet itemSet in itemSets ) 
        {
			itemSet.Load();
		}
	}
	
	public void RefreshCurrentCosts() 
    {
		foreach( ItemSet itemSet in itemSets ) 
        {
			itemSet.RefreshCurrentCosts();
		}
	}
	
	
	/// <summary>
	/// Forwarded to every set, so items in other sets that depend on this item are selected as
	/// well.
	/// </summary>
	public void SelectDependentItems( Item item ) 
    {
		foreach( ItemSet itemSet in itemSets ) 
        {
			itemSet.SelectDependentItems( item );
		}
	}
	
	private void LoadProductList() 
    {
	}
	
	/// <summary>
	/// Billing is initialised each time the shop opens and stopped each time it closes, so it runs
	/// only while the shop is visible.
	/// </summary>
	void OnShopShow()
	{
		IABAndroid.init( googlePlayPublicKey );
	}
	
	
	void OnShopHide()
	{
		IABAndroid.stopBillingService();
	}
	
	
	/// <summary>
	/// Boosters are told about game start on Spawning and about game stop on Restarting. All other
	/// states are ignored.
	/// </summary>
	void OnStateChanged( SkiGameManager.State state ) 
    {
		if( state == SkiGameManager.State.Spawning ) 
        {
			foreach( Booster booster in boosters ) {
				booster.OnGameStarted();
			}
		} 
        else if( state == SkiGameManager.State.Restarting ) 
        {
			foreach( Booster booster in boosters ) {
				booster.OnGameStopped();
			}
		}
	}
	
	
	void OnApplicationPause( bool pause ) 
    {
		if( !pause )
			LoadProductList();
	}
	
	
	/// <summary>
	/// Runs before any Start, so other components can use Instance from their own Start onwards.
	/// </summary>
	void Awake() 
    {
        Instance = this;
	}
	
	
	/// <summary>
	/// The GUIShop subscription is guarded by a null check, but SkiGameManager.Instance must exist
	/// or this throws before any billing event is hooked up.
	/// </summary>
	void Start() 
    {
		// Listen for shop and game state changes
		if( GUIShop.Instance ) 
        {
			GUIShop.Instance.OnShow += OnShopShow;
			GUIShop.Instance.OnHide += OnShopHide;
		}

		SkiGameManager.Instance.OnStateChanged += OnStateChanged;

		// Listen to all purchase events
		IABAndroidManager.billingSupportedEvent += OnBillingSupported;
		IABAndroidManager.purchaseSucceededEvent += OnPurchaseSucceeded;
		IABAndroidManager.purchaseCancelledEvent += OnPurchaseCancelled;
		IABAndroidManager.confirmationFailedEvent += OnConfirmationFailed;
		IABAndroidManager.purchaseRefundedEvent += OnPurchaseRefunded;
		IABAndroidManager.purchaseFailedEvent += OnPurchaseFailed;
		
		// Listen to restore events
		IABAndroidManager.transactionsRestoredEvent += OnTransactionsRestored;
		IABAndroidManager.transactionRestoreFailedEvent += OnTransactionsRestoreFailed;
        // Asks the selected Android-side object for unfinished orders. When neither launcher flag
        // is set, no check is made.
        if (Launcher.isRyShouBing)
        {
            SkiGameManager.m_shoubing.Call("checkUnfinishedOrders");
        }
        else if (Launcher.isWangXun)
        {
            SkiGameManager.m_mainActivity.Call("checkUnfinishedOrders");
        }
            LoadProductList();
	}
}
