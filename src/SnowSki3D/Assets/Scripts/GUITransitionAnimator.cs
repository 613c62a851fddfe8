/*
 * Base panel that shows and hides by switching its own GameObject on and off, and IsShowing
 * reports that switch. GUIShop and GUITutorials build on it, and GUIShop overrides Show and Hide.
 * The nested serializable holders group popup references that are assigned in the editor.
 */
using UnityEngine;

public class GUITransitionAnimator : MonoBehaviour
{
	[System.Serializable]
	public class zaixianjls
	{
		public GameObject[] m_word;
		public TextMesh[] m_numberMesh;
	}

	[System.Serializable]
	public class zxjlkuangs
	{
		public GameObject[] m_word;
		public GameObject[] m_sp;
	}

	[System.Serializable]
	public class day7rewards
	{
		public Renderer m_mr;
		public GameObject[] m_hooks;
		public GameObject[] m_effects;
		public GameObject[] kaiguan2;
		public GameObject[] kaiguan3;
		public GameObject[] kaiguan7;
	}

	[System.Serializable]
	public class duihuanma
	{
		public GUIButton OkButton;
		public GUIButton CloseButton;
		public Renderer mr;
	}

	[System.Serializable]
	public class revives
	{
		public GUIButton reviveOkButton;
		public GUIButton reviveCloseButton;
		public TextMesh m_numberMesh;
	}

	public zaixianjls m_zaixianjls;
	public zxjlkuangs m_zxjlkuangs;
	public day7rewards m_day7rewards;
	public duihuanma m_duihuanma;
	public revives m_revives;

	public bool IsShowing
	{
		// activeSelf ignores parents, so a panel under an inactive parent still reports true.
		get { return gameObject.activeSelf; }
	}

	public virtual void Show()
	{
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}
}
