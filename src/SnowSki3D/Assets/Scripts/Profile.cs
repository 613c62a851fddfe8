/*
 * Profile fields that GameState loads and saves. IAPGame reads and writes its own key.
 */
using UnityEngine;

public class Profile
{
	public string SharedUUID;
	public int m_modifications;

	//游戏已激活时为1
	public static int IAPGame
	{
		get { return GameState.GetInt("IAPGame"); }
		set { GameState.SetInt("IAPGame", value); }
	}
}
