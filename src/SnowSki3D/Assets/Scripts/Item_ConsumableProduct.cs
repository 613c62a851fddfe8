using UnityEngine;

//可重复购买的商品（金币包等），不算已购物品
public class Item_ConsumableProduct : Item_Product
{
}
