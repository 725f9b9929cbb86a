/*
 * One row in the hero story list, with a portrait and an open button. show stores the hero and the
 * detail panel it was given. Clicking the portrait opens the card panel for that hero. Clicking
 * the button, or calling showPanel, opens the detail panel on that hero.
 */
using UnityEngine;

public class HeroStoryScrollItem : BaseMonoBehaviour
{
	public GameObject openBtn;//打开按钮

	public HeroBox hero;//头像
	
	public UILabel titleTxt;//标题文本
	public UILabel descTxt;//描述文本

	public hero_info heroInfo;

	private HeroStoryDetailPanel _panel;

	private UILabel openBtnTxt;

	public void Awake()
	{
		openBtnTxt = openBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		openBtnTxt.text = Manager.Language.GetString ("HeroStoryScrollItem.openBtnTxt");
		UIEventListener.Get(hero.gameObject).onClick = onClick;
		UIEventListener.Get(openBtn).onClick = onClick;		
	}

	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if(go == hero.gameObject)
		{
			main.showCardPanel (heroInfo);
		}
		else if(openBtn == go)
		{
			_panel.show(heroInfo);
		}
	}
	
	public void show(hero_info info,HeroStoryDetailPanel panel)
	{
		heroInfo = info;
		// HeroStoryPanel passes the same detail panel object to each row; the row only keeps a
		// reference to it.
		_panel = panel;

		gameObject.SetActive(true);

		hero.show (info.model,info.appraise,false);
		titleTxt.text = string.Format (Manager.Language.GetString("HeroStoryScrollItem.titleTxt"),HeroConstants.getHeroName(info));
		descTxt.text = Manager.Language.GetString ("HeroStoryScrollItem.descTxt");
	}

	public void showPanel()
	{
		_panel.show(heroInfo);
	}
}
