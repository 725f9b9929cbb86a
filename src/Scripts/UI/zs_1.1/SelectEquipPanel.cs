/*
 * Lists bag equipment of one slot type, highest combat power first. show hides the main
 * background, rebuilds the scroll list and shows the count; hide restores the background.
 * EquipPanel hides it whenever team data is reloaded.
 */
using System;
using System.Collections;
using UnityEngine;

public class SelectEquipPanel : BaseMonoBehaviour
{

	public GameObject returnBtn;
	public EquipScrollView scroll;
	public UILabel countTxt;
	public GameObject mainBg;

	private UILabel title;

	public void Awake()
	{
		title = transform.FindChild("bg1/title").GetComponent<UILabel>();
		title.text = Manager.Language.GetString("SelectEquipPanel.title");
		UIEventListener.Get(returnBtn).onClick = t => { onClick(t); };
	}

	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		hide();
	}

	public void show(string type, int nowMajor)
	{
		gameObject.SetActive(true);
		mainBg.SetActive(false);
		ArrayList list = Data.bag.getAllEquipByType(type);
		// Sorts in place by combat power, descending, so the row at index 0 is the strongest item.
		list.Sort(new OrderCompare());
		int num = list.Count;
		// Clears old rows first, so reopening for another slot shows only that slot's items.
		scroll.removeItems();
		for (int i = 0; i < num; i++)
		{
			scroll.addItem((ItemInfo) list[i], nowMajor, i);
		}
		scroll.Reposition();
		countTxt.text = string.Format(Manager.Language.GetString("SelectEquipPanel.countTxt "), num);
	}

	public void hide()
	{
		gameObject.SetActive(false);
		mainBg.SetActive(true);
	}

	internal class OrderCompare : IComparer
	{

		public int Compare(object x, object y)
		{
			ItemInfo data1 = (ItemInfo) x;
			ItemInfo data2 = (ItemInfo) y;
			// Negative when x has the higher cpi, so 900 sorts before 700.
			return data2.cpi - data1.cpi;
		}
	}
}
