/*
 * A shop item whose flags are kept in GameState under its name: IsNew reads true until it is set,
 * HasBeenUsed reads false, and Unlocked holds for free items or once the name key is 1.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
	public int cost;

	public int CurrentCost { get; set; }

	public bool IsNew
	{
		get { return GameState.GetInt(name + "_new", 1) == 1; }
		set { GameState.SetInt(name + "_new", value ? 1 : 0); }
	}

	public bool HasBeenUsed
	{
		get { return GameState.GetInt(name + "_used") == 1; }
		set { GameState.SetInt(name + "_used", value ? 1 : 0); }
	}

	public bool Unlocked
	{
		get { return cost == 0 || GameState.GetInt(name) == 1; }
	}
}
