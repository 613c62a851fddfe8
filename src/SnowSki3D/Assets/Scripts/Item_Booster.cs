/*
 * An Item that carries a reference to a Booster.
 */
using UnityEngine;

public class Item_Booster : Item
{
	public Booster booster;
}
