/*
 * An Item with a store product id; CanBuyAnyItem skips these items.
 */
using UnityEngine;

public class Item_Product : Item
{
	public string productId;

	public string getProductId()
	{
		return productId;
	}
}
