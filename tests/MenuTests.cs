/*
 * Tests the iTween components, the gamepad key messages and moving between the menu buttons.
 * Tweens are placed on bare objects, advanced by fixed-length frames, and their transforms and
 * colours are checked at points partway through and after the end.
 */
using UnityEngine;
using Xunit;

public class TweenTests : GameTest
{
	/// <summary>
	/// The component is added while the object is inactive, so setup can change its fields before
	/// SetActive(true) starts the tween. The MeshRenderer gives the colour tween a material to
	/// change.
	/// </summary>
	static GameObject Enable<T>(System.Action<T> setup) where T : MonoBehaviour, new()
	{
		GameObject target = new GameObject("Target");
		target.AddComponent<MeshRenderer>();
		target.SetActive(false);
		setup(target.AddComponent<T>());
		target.SetActive(true);
		return target;
	}

	[Fact]
	public void ScaleAndColourTweensMoveOverTheirTimeToTheTarget()
	{
		GameObject scaleTo = Enable<iTween_ScaleTo>(t => t.scale = new Vector3(2, 2, 2));
		GameObject scaleFrom = Enable<iTween_ScaleFrom>(t => t.scale = Vector3.zero);
		GameObject colorTo = Enable<iTween_ColorTo>(t => t.color = Color.yellow);
		Assert.Equal(Vector3.zero, scaleFrom.transform.localScale);
		// After 0.25 s both scales are halfway: 1 toward 2 gives 1.5, and 0 toward 1 gives 0.5.
		// After 0.625 s in all they rest at their targets.
		Scene.RunFrames(2, 0.125f);
		Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), scaleTo.transform.localScale);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), scaleFrom.transform.localScale);
		Scene.RunFrames(3, 0.125f);
		Assert.Equal(new Vector3(2, 2, 2), scaleTo.transform.localScale);
		Assert.Equal(Vector3.one, scaleFrom.transform.localScale);
		Assert.Equal(Color.yellow, colorTo.GetComponent<Renderer>().material.GetColor("_Color"));
	}

	[Fact]
	public void PunchesAndShakesSwingThenEndWhereTheyBegan()
	{
		GameObject[] targets =
		{
			Enable<iTween_PunchPosition>(t => { }), Enable<iTween_PunchScale>(t => { }), Enable<iTween_ShakePosition>(t => { }),
			Enable<iTween_ShakeRotation>(t => { }), Enable<iTween_ShakeScale>(t => { })
		};
		// After 0.1 s every punch and shake has moved its target, and after 0.6 s each has
		// returned to its rest position, rotation and scale.
		Scene.RunFrames(1, 0.1f);
		Assert.NotEqual(Vector3.zero, targets[0].transform.localPosition);
		Assert.NotEqual(Vector3.one, targets[1].transform.localScale);
		Assert.NotEqual(Vector3.zero, targets[2].transform.localPosition);
		Assert.NotEqual(Vector3.zero, targets[3].transform.localEulerAngles);
		Assert.NotEqual(Vector3.one, targets[4].transform.localScale);
		Scene.RunFrames(5, 0.1f);
		foreach (GameObject target in targets)
		{
			Assert.Equal(Vector3.zero, target.transform.localPosition);
			Assert.Equal(Vector3.zero, target.transform.localEulerAngles);
			Assert.Equal(Vector3.one, target.transform.localScale);
		}
	}

	[Fact]
	public void PunchScaleStopsARunningTweenFirst()
	{
		// The 0.2 s punch ends within the three 0.1 s frames. ScaleTo then goes from 1 toward 3
		// over 1 s and reaches 2 at 0.5 s.
		GameObject target = Enable<iTween_PunchScale>(t => t.time = 0.2f);
		Scene.RunFrames(3, 0.1f);
		iTween.ScaleTo(target, new Vector3(3, 3, 3), 1f);
		Scene.RunFrames(1, 0.5f);
		// Re-enabling the object restarts the punch, which stops the running ScaleTo, so the scale
		// settles at 2 instead of 3.
		target.SetActive(false);
		target.SetActive(true);
		Scene.RunFrames(10, 0.1f);
		Assert.Equal(new Vector3(2, 2, 2), target.transform.localScale);
	}
}

public class GamepadTests : GameTest
{
	/// <summary>
	/// Each press gives the key-down and key-up messages a frame apiece, so each counts as one
	/// whole press.
	/// </summary>
	void Press(string code)
	{
		scene.keys.gameObject.SendMessage("keyDown", code);
		Host.RunFrame(0.1f);
		scene.keys.gameObject.SendMessage("keyUp", code);
		Host.RunFrame(0.1f);
	}

	[Fact]
	public void KeyMessagesSetAndClearFlagsAndUnknownCodesChangeNothing()
	{
		Host.RunFrame(0.1f);
		scene.keys.gameObject.SendMessage("keyDown", "97");
		scene.keys.gameObject.SendMessage("keyDown", "21");
		Assert.True(GamepadKeyReceiver.KEYCODE_BUTTON_B_FLAG && GamepadKeyReceiver.m_button_B_pressed && GamepadKeyReceiver.KEYCODE_LEFT_FLAG);
		// Code "50" changes no flag on key-up or key-down, while the flags already set stay set.
		scene.keys.gameObject.SendMessage("keyUp", "50");
		scene.keys.gameObject.SendMessage("keyDown", "50");
		Assert.True(GamepadKeyReceiver.KEYCODE_BUTTON_B_FLAG && GamepadKeyReceiver.KEYCODE_LEFT_FLAG);
		Assert.False(GamepadKeyReceiver.KEYCODE_UP_FLAG || GamepadKeyReceiver.KEYCODE_RIGHT_FLAG || GamepadKeyReceiver.KEYCODE_BUTTON_A_FLAG);
		scene.keys.gameObject.SendMessage("keyUp", "97");
		Assert.False(GamepadKeyReceiver.KEYCODE_BUTTON_B_FLAG || GamepadKeyReceiver.m_button_B_pressed);
	}

	[Fact]
	public void LeftAndRightMoveTheMainButtonsWithWrapAround()
	{
		Host.RunFrame(0.1f);
		// path[0] keeps its default of 0. The three presses of "22" give 9, then 1, then 0,
		// wrapping back to the start, and "21" steps from 0 to 1.
		int[] path = new int[4];
		for (int i = 1; i < 4; i++)
		{
			Press("22");
			path[i] = scene.manager.handIndex;
		}
		Assert.Equal(new[] { 0, 9, 1, 0 }, path);
		Press("21");
		Assert.Equal(1, scene.manager.handIndex);
		Assert.True(scene.manager.mainObj[1].activeSelf);
		Assert.False(scene.manager.mainObj[0].activeSelf || scene.manager.mainObj[9].activeSelf);
	}

	[Fact]
	public void APressCountsOnceOnKeyDownOrOnKeyUpByTheGamefzType()
	{
		Host.RunFrame(0.1f);
		scene.keys.gameObject.SendMessage("keyDown", "22");
		// By default the move happens once on key-down, so holding for three frames moves only to
		// 9.
		Scene.RunFrames(3, 0.1f);
		Assert.Equal(9, scene.manager.handIndex);
		scene.keys.gameObject.SendMessage("keyUp", "22");
		// With gamefzWanmei the move waits for key-up: the key-down leaves 9, and the key-up moves
		// to 1.
		scene.manager.m_gamefz = new gamefzWanmei();
		scene.manager.m_gamefz.initMainObjButton();
		scene.keys.gameObject.SendMessage("keyDown", "22");
		Scene.RunFrames(3, 0.1f);
		Assert.Equal(9, scene.manager.handIndex);
		scene.keys.gameObject.SendMessage("keyUp", "22");
		Host.RunFrame(0.1f);
		Assert.Equal(1, scene.manager.handIndex);
	}
}
