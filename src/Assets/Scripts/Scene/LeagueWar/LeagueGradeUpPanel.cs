/*
 * Shows the glory level-up panel. show fills reward item boxes from a resource string, shows the
 * current and the next glory level with their icons, and formats the recover setting into a text.
 * It then makes the panel visible after a two-second delay. A click on the backdrop closes it only
 * once two earlier clicks have been counted.
 */
using UnityEngine;
using System.Collections;

public class LeagueGradeUpPanel : BaseMonoBehaviour
{
	public UISprite gradeIcon1;
	public UISprite gradeIcon2;
	public UISprite gradeLevel1;
	public UISprite gradeLevel2;

	public UILabel gradeTxt1;
	public UILabel gradeTxt2;
	public UILabel getTxt;

	public ItemBox itembox1;
	public ItemBox itembox2;
	public ItemBox itembox3;
	public ItemBox itembox4;

	public GameObject black;
	public UIGrid grid;
	private ArrayList itemList;
	private string _showStr;
	private int moving;

	private UILabel defaultTxt1;
	private UILabel defaultTxt2;

	public void Awake() {
		defaultTxt1 = transform.FindChild("bg/txt1").GetComponent<UILabel>();
		defaultTxt2 = transform.FindChild("bg/txt2").GetComponent<UILabel>();

		defaultTxt1.text = Manager.Language.GetString("ClickCloseTip", string.Empty);
		defaultTxt2.text = Manager.Language.GetString("LeagueGradeUpPanel.defaultTxt2", string.Empty);

		UIEventListener.Get(black).onClick = onClick;
	}

	public void OnEnable(){ }
	public void OnDisable(){ }

	private void onClick(GameObject go){
		// moving is reset to 0 in showAward, so the first two clicks only count up and the third
		// one closes the panel.
		if (moving>=2) {
			SoundUtils.PlaySFX(SoundUtils.effect.click);
			gameObject.SetActive(false);
		}else{
			moving++;
		}
	}

	public void show(string resStr){
		_showStr = resStr;
		showAward();

		league_war_glory nowInfo = (league_war_glory)Cache.LeagueWarGloryList[Data.role.glory_level];
		gradeTxt1.text = nowInfo.name;
		gradeIcon1.spriteName = nowInfo.icon;
		gradeIcon1.MakePixelPerfect();
		
		// This lookup needs an entry at glory_level + 1, so it assumes the player is not already
		// at the last level in the table.
		league_war_glory nextInfo = (league_war_glory)Cache.LeagueWarGloryList[Data.role.glory_level + 1];
		gradeTxt2.text = nextInfo.name;
		gradeIcon2.spriteName = nextInfo.icon;
		gradeIcon2.MakePixelPerfect();

		setting_info info = (setting_info)Cache.SettingInfo["league_war_level_recover"];
		getTxt.text = string.Format(Manager.Language.GetString("LeagueGradeUpPanel.getTxt", string.Empty), info.value);

		// The method is invoked by its name string, so renaming delayShow breaks the two-second
		// reveal without a compile error.
		Invoke("delayShow", 2.0f);
	}

	private void delayShow(){
		gameObject.SetActive(true);
	}

	private void showAward(){
		if (itemList == null) {
			itemList = new ArrayList() {itembox1 ,itembox2, itembox3, itembox4 };
		}
		// Resetting the click counter here makes each show require three fresh clicks to close.
		moving = 0;
		showItem(_showStr);
	}

	/// <summary>
	/// All four boxes are hidden first, then at most four parsed items are shown in order and the
	/// grid is re-laid out.
	/// </summary>
	private void showItem(string resStr)
	{
		System.Collections.Generic.List<ItemInfo> list = ResInfo.str2itemList(resStr);
		for (int i = 0; i < itemList.Count; i++)
		{
			ItemBox itembox = (ItemBox)itemList[i];
			itembox.gameObject.SetActive(false);
		}

		for (int i = 0; i < list.Count; i++)
		{
			if (i>= itemList.Count) break;
			ItemBox itembox = (ItemBox)itemList[i];
			itembox.show(list[i], true);
			itembox.gameObject.SetActive(true);
		}

		this.grid.Reposition();
	}



   

}
