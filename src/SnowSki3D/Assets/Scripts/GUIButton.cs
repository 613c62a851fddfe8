/*
 * Turns the script on or off through its enabled flag. Several button scripts derive from it.
 */
using UnityEngine;

public class GUIButton : MonoBehaviour
{
	public void Activate()
	{
		enabled = true;
	}

	public void Deactivate()
	{
		enabled = false;
	}
}
