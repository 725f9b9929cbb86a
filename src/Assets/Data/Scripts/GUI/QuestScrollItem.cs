/*
 * One row of the quest list: title, type, icon, progress text and a row of reward icons, plus a
 * claim button, a go button or an undone label. show picks which of these is visible from the
 * quest's state and guide menu. It then fills the reward row with clones of the smallIcon
 * template. The claim button sends Quest_done with the quest id. The go button opens the quest's
 * menu through the index panel and may close the quest panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class QuestScrollItem : BaseMonoBehaviour
{
	public GameObject undoneTxt;//case-work图片
	public GameObject smallIcon;//物品的小图标
	public GameObject goBtn;//前往按钮
	public GameObject awardBtn;//领取按钮

	public UISprite questBg;//quest背景
	public UISprite icon;//quest图片
	public UIGrid grid;//放物品的gridObj

	public UILabel questTxt;//quest描述
	public UILabel titleTxt;//quest标题
	public UILabel typeTxt;//quest类型

    private UILabel defaultTxt;
    private UILabel awardBtnTxt;
    private UILabel goBtnTxt;

	private QuestData.QuestInfo _info;


	public void Awake()
	{
        defaultTxt = transform.FindChild("txt").GetComponent<UILabel>();
        awardBtnTxt = awardBtn.transform.FindChild("Label").GetComponent<UILabel>();
		goBtnTxt = goBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
        awardBtnTxt.text =Manager.Language.GetString("QuestScrollItem.awardBtnTxt");
		goBtnTxt.text = Manager.Language.GetString ("QuestScrollItem.goBtnTxt");
		undoneTxt.GetComponent<UILabel> ().text = Manager.Language.GetString ("QuestScrollItem.undoneTxt");
		UIEventListener.Get(goBtn).onClick = onClick;
		UIEventListener.Get(awardBtn).onClick = onClick;

		// smallIcon is only a template for addSmallBox; it stays hidden while its clones are
		// activated.
		smallIcon.SetActive (false);
	}

	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if (go == goBtn)
		{
			//跳转去对应的Menu
			main.indexPanel.showPanelByMenu(_info.info.guide_menu);
			// The quest panel stays open when the menu is empty, ChatPanel or SettingPanel; any
			// other menu closes it.
			if ((!string.IsNullOrEmpty(_info.info.guide_menu)) &&(_info.info.guide_menu != IndexPanel.Menu.ChatPanel.ToString()) && (_info.info.guide_menu != IndexPanel.Menu.SettingPanel.ToString()))
				main.questAndHeroPanel.gameObject.SetActive(false);
			
		}
		else if(go == awardBtn)
		{
			//领取
			JsonData data = new JsonData();
			data["id"] = _info.id;
			Socket.Send(CMD.Quest_done,data);
		}
	}
	
	public void show(QuestData.QuestInfo info)
	{
		_info = info;

		gameObject.SetActive(true);
		// State 1 shows the claim button. Any other state shows the undone label when there is no
		// guide menu, and the go button when there is one.
		undoneTxt.SetActive (info.state !=1 && string.IsNullOrEmpty(info.info.guide_menu));
		awardBtn.SetActive(info.state == 1);

		Res.showItemIcon(icon,"quest" + info.info.type,true);
		titleTxt.text = info.info.title;
		// Progress is appended after the description as num/max in parentheses.
		questTxt.text = info.info.desc + " (" + StringUtil.formatCount(info.num) + "/" + StringUtil.formatCount(info.max) + ")";
		questBg.spriteName = "questBg" + info.info.type;
		typeTxt.text = Manager.Language.GetString ("Quest.type." + info.info.type);
		
		// goBtn is only set when the undone label is hidden; while the label is up, goBtn keeps
		// whatever state it had.
		if(!undoneTxt.activeSelf)
			goBtn.SetActive(info.state !=1 && !string.IsNullOrEmpty(info.info.guide_menu));

        addSmallBox();
	}

    void addSmallBox()
    {
		List<ItemInfo> items = ResInfo.str2itemList (_info.info.res);
		// Old icons are cleared first so that a repeated show does not stack reward icons.
		TransformUtils.removeAllChilds(grid.gameObject,false);
		for (int i = 0; i < items.Count; i++)
		{
			// One clone per reward item; each is activated because the template is inactive.
			GameObject obj = NGUITools.AddChild(grid.gameObject, smallIcon);
			obj.SetActive(true);
			SmallIconItem scrollItem = obj.GetComponent<SmallIconItem>();
			scrollItem.show(items[i]);
		}
		grid.Reposition();
    }
}
