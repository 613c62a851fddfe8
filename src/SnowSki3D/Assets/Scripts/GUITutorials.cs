/*
 * A panel whose Awake stores the latest instance in the static Instance field.
 */
using UnityEngine;

public class GUITutorials : GUITransitionAnimator
{
	public static GUITutorials Instance;

	void Awake()
	{
		Instance = this;
	}
}
