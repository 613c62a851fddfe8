/*
 * Runs the main menu scene. Awake publishes the instance and opens the two phone-side objects.
 * Start sets up the main button group, the online reward and the revive dialog, then shows the
 * dialog at the head of m_kuangList. Each Update hands the frame's delta to timeControl, calls any
 * hooked m_updateEvent, and turns each left or right gamepad press into one step down or up of the
 * main button index. SetState stores the new state and raises OnStateChanged for its listeners.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkiGameManager : MonoBehaviour
{
	public static SkiGameManager Instance;

	public static string m_publishChannelname = "";
	public static AndroidJavaObject m_shoubing;
	public static AndroidJavaObject m_mainActivity;

	public enum State
	{
		Spawning,
		Restarting
	}

	public delegate void OnStateChangedDelegate(State state);
	public event OnStateChangedDelegate OnStateChanged;
	public State m_state;

	public dosomething m_updateEvent;

	public int handIndex;
	public GameObject[] mainObj = new GameObject[10];
	public Camera guiCamera;
	public List<int> m_kuangList = new List<int>();//排队的弹框：0 兑换码，1 七日奖励

	public GUIButton rolloutButton;
	public GUIButton shopButton;
	public GUIStartButton m_GUIStartButton;
	public GUIButton[] m_pingbiButton = new GUIButton[0];
	public bool m_canqiehuanTitle = true;
	public GUITransitionAnimator m_guiSettings;
	public bool isCMCC;
	public bool PopupEnabled;

	public zaixianjl m_zaixianjl = new zaixianjl();
	public day7reward m_day7reward = new day7reward();
	public duihuanma m_duihuanma = new duihuanma();
	public revive m_revive = new revive();
	public gamefzBase m_gamefz = new gamefzBase();

	private bool m_leftKey;
	private bool m_rightKey;

	void Awake()
	{
		// Instance is set in Awake so other objects can reach the manager from their own Start.
		Instance = this;
		m_shoubing = new AndroidJavaObject("com.ry.shoubing.ShouBing");
		m_mainActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
	}

	void Start()
	{
		m_gamefz.initMainObjButton();
		m_zaixianjl.init();
		m_revive.init();
		initKuang();
	}

	void Update()
	{
		// Set before m_updateEvent runs, so its callbacks read this frame's delta.
		timeControl.m_deltatime = Time.deltaTime;
		if (m_updateEvent != null)
		{
			m_updateEvent();
		}

		if (isPress(GamepadKeyReceiver.KEYCODE_LEFT_FLAG, ref m_leftKey))
		{
			m_gamefz.m_mainButtonGroup.reduceIndex();
		}
		if (isPress(GamepadKeyReceiver.KEYCODE_RIGHT_FLAG, ref m_rightKey))
		{
			m_gamefz.m_mainButtonGroup.addIndex();
		}
	}

	//按键按下(m_upKeyType 0)或抬起(1)时算一次
	private bool isPress(bool keyFlag, ref bool lastFlag)
	{
		// With m_upKeyType 0, a flag turning from false to true gives true on that frame only; a
		// key held into the next frame gives false. With any other value, the press counts on the
		// true-to-false change.
		bool press = m_gamefz.m_upKeyType == 0 ? keyFlag && !lastFlag : !keyFlag && lastFlag;
		lastFlag = keyFlag;
		return press;
	}

	public void SetState(State state)
	{
		m_state = state;
		if (OnStateChanged != null)
		{
			OnStateChanged(state);
		}
	}

	//显示排在最前的弹框
	public void initKuang()
	{
		// An empty queue shows no dialog.
		if (m_kuangList.Count == 0)
		{
			return;
		}
		if (m_kuangList[0] == 0)
		{
			m_duihuanma.init();
			m_duihuanma.setShow();
		}
		else if (m_kuangList[0] == 1)
		{
			// Entry 1 only calls init here; unlike entry 0, setShow is not called.
			m_day7reward.init();
		}
	}
}
