/*
 * Confirmation dialog for recruiting troops for a hero. show stores the hero, count and callback,
 * then picks the per-unit resource cost for the hero's weapon type. It fills the description and
 * shows the wood, food and iron totals. The cost settings for weapon types 1 to 5 are read once,
 * at initialization. OK runs the stored callback and hides the dialog, while close and cancel only
 * hide it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class Wow3RecTipPanel : BaseMonoBehaviour
{
	private GameObject closeBtn;
	private GameObject okBtn;
	private GameObject cancelBtn;
	private UILabel descTxt;
	private UILabel woodTxt;
	private UILabel foodTxt;
	private UILabel ironTxt;
    private UILabel titleTxt;
	private UILabel okTxt;
	private UILabel cancelTxt;
	private UILabel labelTxt1;
	
	private setting_info wow_conscription_cost_1;
	private setting_info wow_conscription_cost_2;
	private setting_info wow_conscription_cost_3;
	private setting_info wow_conscription_cost_4;
	private setting_info wow_conscription_cost_5;
	private List<ItemInfo> costList;
	
	private int _num;
	private WorldWarData.NewTroopHeroInfo _troInfo;
	private Action action;
	/// <summary>
	/// Makes initialization run once, whether show calls Awake first or Unity calls it on
	/// activation.
	/// </summary>
	private bool initAwake;
	
	public Wow3RecTipPanel ()
	{
	
	}
	
	void Awake ()
	{
		// show may call Awake before the object was ever active. When Unity then calls Awake on
		// activation, this check stops a second initialization.
		if (initAwake) {
			return;
		}
		InitPanel ();
		initCostList ();
		initAwake = true;
	}
	
	void InitPanel ()
	{
		descTxt = transform.FindChild ("descTxt").GetComponent<UILabel> ();
		closeBtn = transform.FindChild ("closeBtn").gameObject;
		okBtn = transform.FindChild ("okBtn").gameObject;
		cancelBtn = transform.FindChild ("cancelBtn").gameObject;
		labelTxt1 = transform.FindChild ("labelTxt1").GetComponent<UILabel> ();
		woodTxt = transform.FindChild ("woodTxt").GetComponent<UILabel> ();
		foodTxt = transform.FindChild ("foodTxt").GetComponent<UILabel> ();
		ironTxt = transform.FindChild ("ironTxt").GetComponent<UILabel> ();
		titleTxt = transform.FindChild ("yellowLight/titleTxt").GetComponent<UILabel> ();
		okTxt = transform.FindChild ("okBtn/okTxt").GetComponent<UILabel> ();
		cancelTxt = transform.FindChild ("cancelBtn/cancelTxt").GetComponent<UILabel> ();
		titleTxt.text = Manager.Language.GetString ("DialogDefaultTitle", string.Empty);
		okTxt.text = Manager.Language.GetString ("BtnEnsure", string.Empty);
		cancelTxt.text = Manager.Language.GetString ("BtnCancel", string.Empty);
		
		UIEventListener.Get (closeBtn).onClick = onMouseClick;
		UIEventListener.Get (okBtn).onClick = onMouseClick;
		UIEventListener.Get (cancelBtn).onClick = onMouseClick;
	}
	
	void onMouseClick (GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == closeBtn) {
			gameObject.SetActive (false);
		} else if (go == okBtn) {
			action ();
			gameObject.SetActive (false);
		} else if (go == cancelBtn) {
			gameObject.SetActive (false);
		}
	}
	
	public void show (WorldWarData.NewTroopHeroInfo info, int num, int type, Action callBack)
	{
		// A dialog that has never been active has not run Awake, so its widgets and cost settings
		// are loaded here before use.
		if (!initAwake) {
			Awake ();
		}
		_troInfo = info;
		_num = num;
		action = callBack;
		gameObject.SetActive (true);
		// The cost list has to be built before showRes reads it.
		GetCostList ();
		// Type 1 formats the hero name and the count, and type 2 formats the hero name twice. Any
		// other type leaves the previous text.
		if (type == 1) {
			descTxt.text = string.Format (Manager.Language.GetString ("Wow3RecTipPanel.descTxt.1", string.Empty), HeroConstants.getHeroName (info.hInfo), num);
		} else if (type == 2) {
			descTxt.text = string.Format (Manager.Language.GetString ("Wow3RecTipPanel.descTxt.2", string.Empty), HeroConstants.getHeroName (info.hInfo), HeroConstants.getHeroName (info.hInfo));
		}
		
		
		showRes ();
	}
	
	private void showRes ()
	{
		
		// Each total is the per-unit cost times 0.8 times the count, rounded to the nearest
		// integer. A wood cost of 100 with _num 10 gives 100 * 8 = 800. Entries other than wood,
		// food and iron are ignored, and a label with no matching entry keeps its earlier text.
		float num = 0.8f * _num;
		for (var i = 0; i < costList.Count; i++) {
			var info = costList [i];
			if ("wood" == info.sysid) {
				woodTxt.text = StringUtil.formatCount (System.Convert.ToInt32 (info.num * num));
			} else if ("food" == info.sysid) {
				foodTxt.text = StringUtil.formatCount (System.Convert.ToInt32 (info.num * num));
			} else if ("iron" == info.sysid) {
				ironTxt.text = StringUtil.formatCount (System.Convert.ToInt32 (info.num * num));
			}
		}
		
		
	}
	
	private void initCostList ()
	{
		// Each setting value is a cost string that GetCostList turns into items through
		// ResInfo.str2itemList.
		wow_conscription_cost_1 = (setting_info)Cache.SettingInfo ["wow_conscription_cost_1"];
		wow_conscription_cost_2 = (setting_info)Cache.SettingInfo ["wow_conscription_cost_2"];
		wow_conscription_cost_3 = (setting_info)Cache.SettingInfo ["wow_conscription_cost_3"];
		wow_conscription_cost_4 = (setting_info)Cache.SettingInfo ["wow_conscription_cost_4"];
		wow_conscription_cost_5 = (setting_info)Cache.SettingInfo ["wow_conscription_cost_5"];
	}
	
	private void GetCostList ()
	{
		costList = new List<ItemInfo> ();
		// Weapon types 1 to 5 select the matching cost setting. Any other type leaves an empty
		// list, so showRes changes no label.
		switch (_troInfo.hInfo.baseInfo.weapon_type) {
		case 1:
			costList = ResInfo.str2itemList (wow_conscription_cost_1.value);
			break;
		case 2:
			costList = ResInfo.str2itemList (wow_conscription_cost_2.value);
			break;
		case 3:
			costList = ResInfo.str2itemList (wow_conscription_cost_3.value);
			break;
		case 4:
			costList = ResInfo.str2itemList (wow_conscription_cost_4.value);
			break;
		case 5:
			costList = ResInfo.str2itemList (wow_conscription_cost_5.value);
			break;
		default:
			break;
		}
	}
	
}
