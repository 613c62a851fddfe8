/*
 * A GUIButton with a static m_canClick flag that starts true and is shared by all instances.
 */
using UnityEngine;

public class GUITutorialPageButton : GUIButton
{
	public static bool m_canClick = true;
}
