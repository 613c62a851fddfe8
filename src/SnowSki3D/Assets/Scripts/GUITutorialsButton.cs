/*
 * A GUIButton with a static isShowHelp flag shared by all instances.
 */
using UnityEngine;

public class GUITutorialsButton : GUIButton
{
	public static bool isShowHelp;
}
