/*
 * Groups items around a current index saved under the set's name. Load reads that index, falling
 * back to defaultIndex, and the CurrentIndex setter writes it back. CanBuyAnyItem and
 * HasNewSelectableItem scan the items to drive badges.
 */
using UnityEngine;

public class ItemSet : MonoBehaviour
{
	public Item[] items;
	public int defaultIndex;

	private int m_currentIndex;

	public int CurrentIndex
	{
		get { return m_currentIndex; }
		set
		{
			m_currentIndex = value;
			GameState.SetInt(name, value);
		}
	}

	public Item CurrentItem
	{
		get { return m_currentIndex >= 0 ? items[m_currentIndex] : null; }
	}

	//没有的物品里有金币买得起的（人民币商品不用金币买）
	public bool CanBuyAnyItem
	{
		get
		{
			foreach (Item item in items)
			{
				// CurrentCost stays 0 until RefreshCurrentCosts copies cost into it.
				if (!item.Unlocked && !(item is Item_Product) && item.CurrentCost <= GameState.GetInt(GameState.CoinCountKey))
					return true;
			}
			return false;
		}
	}

	public bool HasNewSelectableItem
	{
		get
		{
			foreach (Item item in items)
			{
				if (item.Unlocked && item.IsNew)
					return true;
			}
			return false;
		}
	}

	public void Load()
	{
		m_currentIndex = GameState.GetInt(name, defaultIndex);
	}

	public void RefreshCurrentCosts()
	{
		foreach (Item item in items)
		{
			item.CurrentCost = item.cost;
		}
	}

	//名字下划线后的部分相同的物品是一套（Suit_Fireball 与 Scarf_Fireball），选中本组里已有的那件
	public void SelectDependentItems(Item item)
	{
		for (int i = 0; i < items.Length; i++)
		{
			// If several unlocked items share a theme, the last index wins, and each match writes
			// to GameState.
			if (items[i] != item && items[i].Unlocked && Theme(items[i]) == Theme(item))
				CurrentIndex = i;
		}
	}

	private static string Theme(Item item)
	{
		// With no underscore, IndexOf gives -1 and the whole name is the theme: Suit_Fireball
		// gives Fireball, and Helmet gives Helmet.
		return item.name.Substring(item.name.IndexOf('_') + 1);
	}
}
