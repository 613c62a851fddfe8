/*
 * A GUIButton with one static isSend flag shared by every instance.
 */
using UnityEngine;

public class GUIStartButton : GUIButton
{
	public static bool isSend;
}
