/*
 * Holds a tab's items and lock flag. SelectedItem_ returns items[index] and throws when the index
 * is out of range.
 */
using UnityEngine;

public class GUIShopTab : MonoBehaviour
{
	public Item[] items;
	public bool Locked;

	public Item SelectedItem_(int index)
	{
		return items[index];
	}
}
