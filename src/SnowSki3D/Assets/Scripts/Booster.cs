/*
 * Stores a booster's stock in GameState under its name plus "_count". Starting a game spends one
 * unit and marks the booster active until the game stops.
 */
using UnityEngine;

public class Booster : MonoBehaviour
{
	public bool IsActive { get; private set; }

	public int CurrentCount
	{
		get { return GameState.GetInt(name + "_count"); }
		set { GameState.SetInt(name + "_count", value); }
	}

	//每局开始时用掉一个库存
	public void OnGameStarted()
	{
		if (CurrentCount > 0)
		{
			CurrentCount--;
			IsActive = true;
		}
	}

	public void OnGameStopped()
	{
		IsActive = false;
	}
}
