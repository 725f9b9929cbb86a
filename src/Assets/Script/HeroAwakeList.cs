/*
 * Rebuilds a scroll list with one row per hero each time the panel is enabled. The row buttons
 * call back into this panel, which passes the chosen hero to the awake, upgrade or experience
 * panel.
 */
using UnityEngine;

/// <summary>
/// 英雄列表(觉醒页): 每个英雄一行, 行上的按钮打开觉醒、进化与经验界面
/// </summary>
public class HeroAwakeList : BaseMonoBehaviour
{
	public HeroScrollView list;
	public HeroWakePanel wakePanel;
	public HeroUpgradePanel upgradePanel;
	public ExpUsePanel expPanel;

	void OnEnable ()
	{
		show ();
	}

	public void show ()
	{
		gameObject.SetActive (true);
		list.removeItems ();
		foreach (HeroInfo info in Data.hero.heroList) {
			list.addItem (info, this);
		}
		list.Reposition ();
	}

	public void showAwakePanel (HeroInfo info)
	{
		wakePanel.show (info);
	}

	public void showUpgradePanel (HeroInfo info)
	{
		upgradePanel.show (info);
	}

	public void showExpPanel (HeroInfo info)
	{
		expPanel.show (info);
	}
}
