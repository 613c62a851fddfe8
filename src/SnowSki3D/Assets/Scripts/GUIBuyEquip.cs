/*
 * Awake stores the latest instance in a static field, which holds the m_isOverBuy flag that
 * GUIShop clears.
 */
using UnityEngine;

public class GUIBuyEquip : MonoBehaviour
{
	public static GUIBuyEquip instance;

	public bool m_isOverBuy;

	void Awake()
	{
		instance = this;
	}
}
