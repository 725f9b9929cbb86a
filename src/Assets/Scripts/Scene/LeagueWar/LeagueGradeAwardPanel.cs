/*
 * Shows the daily glory reward panel. show reads the reward string and the player's glory level,
 * fills up to four item boxes, and lists the level's bonuses. Confirming sends the daily glory
 * request to the server, clears the claimable flag and hides the panel. The close button only
 * hides it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class LeagueGradeAwardPanel : BaseMonoBehaviour
{
	public UISprite gradeIcon1;
	public UISprite gradeLevel1;
	public ItemBox itembox1;
	public ItemBox itembox2;
	public ItemBox itembox3;
	public ItemBox itembox4;
	public GameObject closeBtn;
	public GameObject black;
	public UIButton okBtn;
	public UIGrid grid;

	private ArrayList itemList;
	private string _showStr;

	public UILabel gradeTxt1;
	public UILabel descTxt;


	private UILabel gradeTxt2;
	private UILabel gradeTxt3;
	private UILabel okBtnTxt;
	
	public void Awake(){
		gradeTxt2 = (UILabel)transform.FindChild("bg/gradeTxt2").GetComponent<UILabel>();
		gradeTxt3 = (UILabel)transform.FindChild("bg/gradeTxt3").GetComponent<UILabel>();
		okBtnTxt = (UILabel)okBtn.transform.FindChild("Label").GetComponent<UILabel>();

		gradeTxt2.text = Manager.Language.GetString("LeagueGradeAwardPanel.gradeTxt2", string.Empty);
		gradeTxt3.text = Manager.Language.GetString("LeagueGradeAwardPanel.gradeTxt3", string.Empty);
		okBtnTxt.text = Manager.Language.GetString("BtnGetWelfare1", string.Empty);

		// A click on the backdrop is routed here too but matches neither branch, so the panel
		// stays open.
		UIEventListener.Get(black).onClick = onClick;
		UIEventListener.Get(okBtn.gameObject).onClick = onClick;
		UIEventListener.Get(closeBtn).onClick = onClick;
	}
	
	public void OnEnable() {}
	public void OnDisable() {}

	private void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (okBtn.gameObject == go){
			// The button is disabled and glory_get is zeroed before the panel hides, so a later
			// show keeps the button off until glory_get is 1 again.
			okBtn.isEnabled = false;
			Socket.Send(CMD.League_gloryDaily, null, null);
			Data.role.glory_get = 0;
			gameObject.SetActive(false);
		}else if (closeBtn == go) {
			gameObject.SetActive(false);
		}
	}

	public void show() {
		_showStr = Data.leagueWar.glory_res;
		showAward();
		
		// The glory table is indexed by the player's current glory level, which must have an
		// entry.
		league_war_glory info = (league_war_glory)Cache.LeagueWarGloryList[Data.role.glory_level];
		this.gradeTxt1.text = info.name;
		this.gradeIcon1.spriteName = info.icon;
		this.gradeIcon1.MakePixelPerfect();
		
		// effect_value holds semicolon-separated key:value pairs; "a:10;b:5" adds two colored
		// entries, " name(a) [00ff00] + 10[-]" and " name(b) [00ff00] + 5[-]", separated by an
		// extra space. Each pair needs a colon or effect_value[1] is out of range.
		string[] strs = StringUtil.Split(info.effect_value, ";");
		
		string str = Manager.Language.GetString("LeagueGradeAwardPanel.descTxt", string.Empty);
		for (int i = 0;i<strs.Length;i++) {
			string[] effect_value = StringUtil.Split(strs[i], ":");
			str += " " + Manager.Language.GetString("Equip.prop." + effect_value[0], string.Empty) + " [00ff00] + " + effect_value[1] + "[-]";
			if (i != strs.Length-1) {
				str += " ";
			}else{
				str += string.Empty;
			}
		}
		this.descTxt.text = str;

		// The OK button is enabled only when glory_get is 1.
		okBtn.isEnabled = Data.role.glory_get == 1;
	}

	/// <summary>
	/// Builds the four-box list on first use, then fills the boxes and activates the panel, which
	/// show relies on to make itself visible.
	/// </summary>
	private void showAward(){
		if (itemList == null) {
			itemList = new ArrayList() {itembox1 ,itembox2, itembox3, itembox4 };
		}
		showItem(_showStr);
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// All four boxes are hidden first so boxes from an earlier show do not linger. The first four
	/// parsed items are then shown in order, and any further items are ignored.
	/// </summary>
	private void showItem(string resStr)
	{
		List<ItemInfo> list = ResInfo.str2itemList(resStr);
		for (int k = 0; k < itemList.Count; k++)
		{
			ItemBox itembox = (ItemBox)itemList[k];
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
