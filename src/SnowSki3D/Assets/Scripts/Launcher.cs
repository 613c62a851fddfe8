/*
 * Holds static launch flags and the state of the daily reward.
 */
using UnityEngine;

public class Launcher : MonoBehaviour
{
	public static int CHANNELID;
	public static bool isPayOpen;
	public static bool isRyShouBing;
	public static bool isWangXun;

	public static bool m_hasday7reward;
	public static int m_dayCount;

	//七日奖励：新的一天且领取不到7次时今天还可以领取
	public static void InitDay7Reward_zxTime(int day)
	{
		m_dayCount = GameState.GetInt("day7Count", 0);
		// Example: with day7lastLogin at 5 and a count of 3, day 6 gives true and day 5 gives
		// false.
		m_hasday7reward = GameState.GetInt("day7lastLogin", 0) != day && m_dayCount < 7;
	}
}
