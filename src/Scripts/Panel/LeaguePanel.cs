/*
 * League window frame. Awake localizes the title and the three tab buttons, and the back button
 * returns to the index panel. show forwards a nonzero type to the info panel, while type 0 does
 * nothing here.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeaguePanel : BaseMonoBehaviour
{
	public GameObject backBtn;

	public GameObject btn1;

	public GameObject btn2;

	public GameObject btn3;

	public LeagueInfoPanel info;

	private UILabel title;

	private void Awake()
	{
		List<GameObject> list = new List<GameObject>();
		list.Add(this.btn1);
		list.Add(this.btn2);
		list.Add(this.btn3);
		List<GameObject> list2 = list;
		for (int i = 0; i < list2.Count; i++)
		{
			// Each tab has a highlighted and a gray label; both get the same text, keyed
			// LeaguePanel.btnTxt.1 to .3 from the list index plus one.
			UILabel component = list2[i].transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
			UILabel component2 = list2[i].transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
			component.text = Manager.Language.GetString(string.Format("LeaguePanel.btnTxt.{0}", i + 1), string.Empty);
			component2.text = component.text;
		}
		this.title = base.transform.FindChild("bg/title").GetComponent<UILabel>();
		this.title.text = Manager.Language.GetString("LeaguePanel.title", string.Empty);
		UIEventListener.Get(this.backBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		// Tab clicks reach onClick, but only the back button is acted on there.
		UIEventListener.Get(this.btn1).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn2).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn3).onClick = new UIEventListener.VoidDelegate(this.onClick);
	}

	public void OnEnable()
	{
		if (Socket)
		{
		}
	}

	public void OnDisable()
	{
		if (Socket)
		{
		}
	}

	public void show(int type = 0)
	{
		if (type != 0)
		{
			this.info.show(type);
		}
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (this.backBtn == go)
		{
			BaseMonoBehaviour.main.showIndexPanel();
		}
	}
}
