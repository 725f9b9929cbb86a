/*
 * Recipe popup for making a rune in a workshop slot. btn1 and btn2 switch between two recipes,
 * each with its own description, cost and time read from settings. btnMake sends the slot and
 * recipe type to the server. show(slot) stores the slot and derives a time multiplier from science
 * entry 19. Because show() sets per before it activates the object, Start can already use that
 * value on the first opening. A makeRune reply shows a tip and hides the popup, and each disable
 * asks the server to refresh workshop and income data.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class Wow3WorkshopFormula : BaseMonoBehaviour
{
	public GameObject btn1;
	public GameObject btn2;
	public GameObject btn3;
	public GameObject btnClose;
	public GameObject btnMake;
	public UILabel recipeDes;
	public UILabel timeTxt;
	
	public UILabel recTitle;
	public UILabel[] needTxts;
	public UILabel[] hasTxts;
	
	/// <summary>
	/// The default of 1 matches the recipe that Start shows first.
	/// </summary>
	private int _type = 1;
	private int _slot;

	private string recDes1;
	private string recDes2;
	private string recNeed1;
	private string recNeed2;
	private string recTime1;
    private string recTime2;

    /// <summary>
    /// A value of 1 means no time reduction; it is only lowered by show() when science entry 19
    /// exists.
    /// </summary>
    private float per = 1f;
	
	WorldWarData.ScienceInfo sinfo;
	wow_city_science scinfo;

    private string currentValue;

	public UISprite icon;
	public UILabel titleTxt;
	public UILabel needDes;
	public UILabel hasDes;
	public UILabel makeTxt;
	public UILabel okTxt;
	public UILabel number;
	public UILabel textTxt;
	
	void Start()
	{
		UIEventListener.Get(btnClose).onClick = OnClicked;
		UIEventListener.Get(btnMake).onClick = OnClicked;
		// btn3 only gets a label in Start and has no click handler.
		UIEventListener.Get(btn1).onClick = OnClicked;
		UIEventListener.Get(btn2).onClick = OnClicked;	
		
		titleTxt.text = Manager.Language.GetString("Wow3WorkshopFormula.titleTxt", string.Empty); ;
		needDes.text = Manager.Language.GetString("Wow3WorkshopFormula.needDes", string.Empty); 
		hasDes.text = Manager.Language.GetString("Wow3WorkshopFormula.hasDes", string.Empty);
		okTxt.text = Manager.Language.GetString("Wow3WorkshopFormula.okTxt", string.Empty);
		number.text = Manager.Language.GetString("Wow3WorkshopFormula.number", string.Empty);
		textTxt.text = Manager.Language.GetString("Wow3WorkshopFormula.textTxt", string.Empty);
		
		btn1.transform.FindChild("bubbleTxt").GetComponent<UILabel>().text = Manager.Language.GetString("Wow3WorkshopFormula.btn1", string.Empty);
		btn2.transform.FindChild("bubbleTxt").GetComponent<UILabel>().text = Manager.Language.GetString("Wow3WorkshopFormula.btn2", string.Empty);
		btn3.transform.FindChild("unbubbleTxt").GetComponent<UILabel>().text = Manager.Language.GetString("Wow3WorkshopFormula.btn3", string.Empty);
		
		setting_info inf1 = (setting_info)Cache.SettingInfo["wow_rune_des_common"];
		recDes1 = inf1.value;
		setting_info inf2 = (setting_info)Cache.SettingInfo["wow_rune_des_superior"];
		recDes2 = inf2.value;
		setting_info inf3 = (setting_info)Cache.SettingInfo["wow_rune_cost_1"];
		recNeed1 = inf3.value;
		setting_info inf4 = (setting_info)Cache.SettingInfo["wow_rune_cost_2"];
		recNeed2 = inf4.value;
		setting_info inf5 = (setting_info)Cache.SettingInfo["wow_rune_time_1"];
		recTime1 = inf5.value;
		setting_info inf6 = (setting_info)Cache.SettingInfo["wow_rune_time_2"];
		recTime2 = inf6.value;
		
		recipeDes.maxWidth = 522;	
		recipeDes.text = recDes1;
		showNeed(recNeed1);
		// The displayed number is the setting value times per, divided by 60 and rounded up. For
		// example, 3600 with per 0.8 gives 48.
		timeTxt.text = Mathf.CeilToInt(int.Parse(recTime1) * per / 60f) + Manager.Language.GetString("Wow3WorkshopFormula.timeTxt", string.Empty);
	}
	
	private void OnClicked(GameObject go)
	{		
		if (btn1 == go)
		{
			recTitle.text = Manager.Language.GetString("Wow3WorkshopFormula.btn1", string.Empty);
			icon.spriteName = "blue reel";
			recipeDes.text = recDes1;
			_type = 1;
			timeTxt.text = Mathf.CeilToInt(int.Parse(recTime1) * per / 60f) + Manager.Language.GetString("Wow3WorkshopFormula.timeTxt", string.Empty);
			showNeed(recNeed1);
		}
		else if (btn2 == go)
		{
			recTitle.text = Manager.Language.GetString("Wow3WorkshopFormula.btn2", string.Empty);
			icon.spriteName = "yellow reel";
			recipeDes.text = recDes2;
			_type = 2;
			timeTxt.text = Mathf.CeilToInt(int.Parse(recTime2) * per / 60f) + Manager.Language.GetString("Wow3WorkshopFormula.timeTxt", string.Empty);
			showNeed(recNeed2);
		}
		else if (btnMake == go)
		{
			JsonData data = new JsonData();
			data["slot"] = _slot;
			data["type"] = _type;
			Socket.Send(CMD.WorldWar_makeRune, data);
		}
		else if (btnClose == go)
		{
			gameObject.SetActive(false);
		}
	}
	
	private void OnEnable()
	{
		if (Socket)
		{
			Socket.addCallBack(CMD.WorldWar_makeRune, OnMake);
		}

        // Redrawing the last cost on re-enable refreshes the red or white coloring against the
        // role's current amounts.
        if (!string.IsNullOrEmpty(currentValue))
        {
            showNeed(currentValue);
        }
	}
	
	private void OnMake(JsonData msg)
	{
		Tip.show(Manager.Language.GetString("Wow3WorkshopFormula.make", string.Empty), 20);
		gameObject.SetActive(false);
	}
	
	private void OnDisable()
	{		
		if (Socket)
		{
			Socket.removeCallBack(CMD.WorldWar_makeRune, OnMake);
		}
		// These requests are sent on every disable, including right after a successful make.
		Socket.Send(CMD.WorldWar_workshop);
		Socket.Send(CMD.WorldWar_income);
	}
	
	public void show(int slot)
	{
		if (Data.worldWar.scienceList != null)
		{
			if (Data.worldWar.scienceList.ContainsKey(19))
			{
				sinfo = (WorldWarData.ScienceInfo)Data.worldWar.scienceList[19];
				scinfo = ((wow_city_science)Cache.WowCityScienceList[19]);
				// The level key packs the science id and level. For example, id 19 at level 3
				// gives 10000 + 1900 + 3 = 11903.
				int key = 10000 + 100 * sinfo.id + sinfo.level;
				wow_city_science_level wcs = (wow_city_science_level)Cache.WowCityScienceLevelList[key];
				// type_value_1 is read as a percentage reduction, so "20" gives per 0.8.
				per = 1f - float.Parse(wcs.type_value_1) / 100f;
			}
		}

		gameObject.SetActive(true);
		_slot = slot;
	}

    private void showNeed(string value)
    {
        currentValue = value;
        List<ItemInfo> items = ResInfo.str2itemList(value);
        for (int i = 0; i < items.Count; i++)
        {
            // Cost entries beyond the number of labels are ignored.
            if (i >= needTxts.Length)
            {
                break;
            }
            needTxts[i].text = items[i].num.ToString();
        }

        // The owned amounts are compared against the parsed need labels, so needTxts[0..2] must
        // hold numeric text or int.Parse throws. The three costs must appear in the order
        // mizunotama, hinotama, kinotama. An amount shows white when enough is owned and red
        // otherwise, and [-] closes the color tag.
        hasTxts[0].text = string.Format("{0}{1}[-]", Data.role.mizunotama >= int.Parse(needTxts[0].text) ? "[FFFFFF]" : "[FF0000]", Data.role.mizunotama.ToString());
        hasTxts[1].text = string.Format("{0}{1}[-]", Data.role.hinotama >= int.Parse(needTxts[1].text) ? "[FFFFFF]" : "[FF0000]", Data.role.hinotama.ToString());
        hasTxts[2].text = string.Format("{0}{1}[-]", Data.role.kinotama >= int.Parse(needTxts[2].text) ? "[FFFFFF]" : "[FF0000]", Data.role.kinotama.ToString());
    }
}
