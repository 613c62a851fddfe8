/*
 * Cycles a highlighted button through a fixed set of menu objects and holds per-channel input
 * settings. addIndex and reduceIndex find the entry whose hand index matches
 * SkiGameManager.Instance.handIndex, step one place with wrap-around, write the new index back and
 * make only that entry's object active. The gamefz classes fill the main group and choose key-down
 * or key-up handling.
 */
using UnityEngine;
using System.Collections.Generic;


public class buttonfz
{
	public GameObject m_obj;
	public int m_handIndex;

	public buttonfz(GameObject obj,int handindex)
	{
		m_obj = obj;
		m_handIndex = handindex;
	}
}
public class buttonGroup
{
	private List<buttonfz> m_buttonfzAry = new List<buttonfz>();

	public buttonGroup()
	{
		
	}

	public void addbutton(buttonfz btfz)
	{
		m_buttonfzAry.Add(btfz);
	}

	/// <summary>
	/// Position of the current selection; it keeps its last value, starting at 0, when findSelected
	/// finds no match.
	/// </summary>
	int ti;
	private void findSelected()
	{
		for(int i=0;i<m_buttonfzAry.Count;i++)
		{
			// With duplicate hand indices the last match wins.
			if(m_buttonfzAry[i].m_handIndex == SkiGameManager.Instance.handIndex)
			{
				ti = i;
			}
		}
	}
	private void setSelected()
	{
		for(int i=0;i<m_buttonfzAry.Count;i++)
		{
			if(i == ti)
			{
				SkiGameManager.Instance.handIndex = m_buttonfzAry[i].m_handIndex;
				m_buttonfzAry[i].m_obj.SetActive(true);
			}else{
				m_buttonfzAry[i].m_obj.SetActive(false);
			}
		}
	}
		public void addIndex()
	{
		findSelected();
		ti++;
		// With three buttons, ti 2 becomes 3 and then 0; the group needs at least one button or
		// the modulo divides by zero.
		ti %= m_buttonfzAry.Count;
		
		setSelected ();
	}

	public void reduceIndex()
	{
		findSelected();
		ti--;
		if (ti < 0){
			// Wraps from the first entry to the last, e.g. ti 0 becomes 2 with three buttons.
			ti = m_buttonfzAry.Count - 1;
		}
		
		setSelected ();
	}

}

public class gamefzBase{
	public buttonGroup m_mainButtonGroup;

	public bool m_wanmei_yhzx_showflag;//显示渠道特有的文字信息
	public int m_upKeyType; //游戏中要检测按键按下是，是用KeyDown（0）还是用KeyUp（1）
	/// <summary>
	/// m_upKeyType stays at its default 0, so the base class uses key-down like gamefzKeyDown.
	/// </summary>
	public gamefzBase()
	{
		m_wanmei_yhzx_showflag = false;
		
	}
	public virtual void initMainObjButton()
	{
		m_mainButtonGroup = new buttonGroup ();
		// Each hand index equals its mainObj slot, so stepping forward visits 0, 9, 1 and back to
		// 0.
		m_mainButtonGroup.addbutton(new buttonfz(SkiGameManager.Instance.mainObj[0],0));
		m_mainButtonGroup.addbutton(new buttonfz(SkiGameManager.Instance.mainObj[9],9));
		m_mainButtonGroup.addbutton(new buttonfz(SkiGameManager.Instance.mainObj[1],1));
		
		Debug.Log("------------------------****-------------------------------------!!initMainObjButton!!");
	}
}

public class gamefzWanmei:gamefzBase{
	public gamefzWanmei()
	{
		m_wanmei_yhzx_showflag = true;
		m_upKeyType = 1;
		
	}
	public override void initMainObjButton()
	{
		m_mainButtonGroup = new buttonGroup ();
		m_mainButtonGroup.addbutton(new buttonfz(SkiGameManager.Instance.mainObj[0],0));
		m_mainButtonGroup.addbutton(new buttonfz(SkiGameManager.Instance.mainObj[9],9));
		m_mainButtonGroup.addbutton(new buttonfz(SkiGameManager.Instance.mainObj[1],1));
		
	}
}

public class gamefzKeyDown:gamefzBase
{
	public gamefzKeyDown()
	{
		m_wanmei_yhzx_showflag = false;
		m_upKeyType = 0;
		
	}
}
