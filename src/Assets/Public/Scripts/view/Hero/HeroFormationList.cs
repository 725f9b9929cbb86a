/*
 * Scrolling list of hero heads under the formation page, built on DynamicScrollView. addItem
 * creates a heroItem copy under grid, links its drag handler to this list and the dismissal panel,
 * and shows the hero with its name and cpi labels. update refreshes cpi on every child.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 编组页面下面滚动的英雄头像列表
/// </summary>
public class HeroFormationList : DynamicScrollView
{
	public UIDragScrollView heroItem;
	public HeroFireOutPanel firePanel;

	private void Awake ()
	{
		this.removeItems ();
	}


	/// <summary>
	/// 添加单个英雄图标后能拖动信息反馈
	/// </summary>
	/// <param name="info">Info.</param>
	public GameObject addItem(HeroInfo info, bool isDrag = true)
	{
		GameObject obj = NGUITools.AddChild (grid.gameObject,heroItem.gameObject);
		HeroHeadItem head = obj.GetComponent<HeroHeadItem> ();
		// Only copies that carry HeroHeadItem are set up; any other object is returned as it is.
		if (head != null) {
			obj.GetComponent<HeroHeadDrag> ().scroll = this;
			obj.GetComponent<HeroHeadDrag> ().firePanel = firePanel;
			head.show (info,isDrag,false);
			head.nameTxt.gameObject.SetActive(true);
			head.cpiTxt.gameObject.SetActive(true);
		}

		return obj;
	}

	public void update()
	{
		int num = Length ();
		for (int i = 0; i < num; i++) {
			GameObject obj =this.getChild(i);
			HeroHeadItem item = obj.GetComponent<HeroHeadItem> ();
			item.updateCpi ();
		}
	}
}
