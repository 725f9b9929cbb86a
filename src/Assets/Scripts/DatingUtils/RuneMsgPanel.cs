/*
 * Shows the details of one rune: name, icons, descriptions, main properties scaled by the rune's
 * upgrade level, and the enchant slots. show fills every widget from the runtime rune and from
 * cached config tables looked up by sysid, upgrade and quality. The enchant and develop buttons
 * pass the rune to RunePanel in mode 1 or 2 and close both this panel and the rune list.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using LitJson;

using UnityEngine;

public class RuneMsgPanel : BaseMonoBehaviour
{ 
	/// <summary>
	/// Rune last passed to show. The enchant and develop buttons forward it to RunePanel.
	/// </summary>
	public WorldWarRuneData.RuneInfo _info;
	public GameObject btnEcm;
	public GameObject btnDev;
	public GameObject btnClose;
	
    public GameObject runeListPanel;
    public RunePanel runePanel;
	public UISprite runeBg;
	public UISprite runeIcon;
	public UILabel runeNameTxt;
	public UILabel runeFumoValue;
	public UILabel runeUpValue;
	public UILabel runeFightNum;
	public UILabel groupDesTxt;
	public UILabel upDesTxt;
	public UILabel runeDesTxt;
	public UILabel runeEcmValueTxt;
	
	public UILabel[] mainProList;
	public Transform secondProList;

    public UILabel titleTxt;
    public UILabel groupTitle;
    public UILabel upTitle;
    public UILabel desTitle;

    private UILabel btnecmTxt;
    private UILabel btndevTxt;
	
	void Start(){
        btnecmTxt = btnEcm.transform.FindChild("Label").GetComponent<UILabel>();
        btndevTxt = btnDev.transform.FindChild("Label").GetComponent<UILabel>();

        btnecmTxt.text = Manager.Language.GetString("RuneEcmItem.btnEcmTxt");
        btndevTxt.text = Manager.Language.GetString("RuneDevItem.btnDevTxt");

        titleTxt.text = Manager.Language.GetString("RuneMsgPanel.titleTxt");
        groupTitle.text = Manager.Language.GetString("RuneMsgPanel.groupTitle");
        upTitle.text = Manager.Language.GetString("RuneMsgPanel.upTitle");
        runeFightNum.transform.parent.GetComponent<UILabel>().text = Manager.Language.GetString("RunePanel.gradeTxt");
        desTitle.text = Manager.Language.GetString("RuneMsgPanel.desTitle");

        // Fixed widths make the description labels wrap instead of growing sideways.
        groupDesTxt.maxWidth = 300;
        upDesTxt.maxWidth = 300;
        runeDesTxt.maxWidth = 460;
		UIEventListener.Get(this.btnClose).onClick = this.OnClicked;
		UIEventListener.Get(this.btnEcm).onClick = this.OnClicked;
		UIEventListener.Get(this.btnDev).onClick = this.OnClicked;
	}
	
	/// <summary>
	/// The enchant and develop buttons hide this panel and the rune list after handing the rune to
	/// RunePanel, so only RunePanel remains open.
	/// </summary>
	void OnClicked(GameObject go){
		if(this.btnClose==go){
			gameObject.SetActive(false);
		}else if(this.btnEcm == go){
			runePanel.show(1,_info);
			gameObject.SetActive(false);
			runeListPanel.SetActive(false);
		}else if(this.btnDev == go){
			runePanel.show(2,_info);
			gameObject.SetActive(false);
			runeListPanel.SetActive(false);
		}
	}
	


	public void show(WorldWarRuneData.RuneInfo info){
		gameObject.SetActive(true);
		_info = info;
        wow_rune_info rInfo = (wow_rune_info)Cache.WowRuneInfoList[info.sysid];
        // The name is tinted by the config quality and ends with "+" and the upgrade level, for
        // example Name+3.
        runeNameTxt.text = runeNameTxt.text = ItemConstants.getColorNameByQuality(rInfo.name, (int)rInfo.quality) + "+" + info.upgrade;
		runeFightNum.text = rInfo.cpi.ToString();
		// Config descriptions store escape sequences as text; Regex.Unescape turns sequences such
		// as \n into real characters before display.
		groupDesTxt.text = Regex.Unescape(rInfo.suit_des);
		runeDesTxt.text = Regex.Unescape(rInfo.des);
		runeBg.spriteName = rInfo.icon_2.ToString();
		runeBg.MakePixelPerfect();
		runeIcon.spriteName = rInfo.icon_1.ToString();
		runeIcon.MakePixelPerfect();
        runeIcon.transform.localPosition = Data.worldwarrune.GetIconLocalPos(rInfo.shape);

		// Six property strings in label order: the main one first, then the five affiliated ones.
		// mainProList must not have more than six labels.
		string[] pro = new string[]{rInfo.main_property,rInfo.affiliated_property_1,rInfo.affiliated_property_2,rInfo.affiliated_property_3,rInfo.affiliated_property_4,rInfo.affiliated_property_5};
		wow_rune_evolution evInfo = (wow_rune_evolution)Cache.WowRuneEvolutionList[info.upgrade];
        wow_rune_enchant enChantInfo = (wow_rune_enchant)Cache.WowRuneEnchantList[rInfo.quality];
		// Multiplier applied to each property percentage. It is 1 when the upgrade level has no
		// evolution row, and otherwise it is raised by that row's effect divided by 100.
		float cur = 1f;
		if(evInfo!=null)
        {
			cur += evInfo.effect / 100;
		}

		upDesTxt.text = evInfo != null ? string.Format (Manager.Language.GetString("RuneDevItem.allPro"), evInfo.effect) : Manager.Language.GetString("RuneDevItem.noEffectTxt");
		for (int i=0; i<mainProList.Length; i++) {
			string[] test = pro[i].Split( new[]{'_',':'});
			// A property is valid only if splitting on '_' and ':' gives exactly three parts; any
			// other string leaves its label blank.
			if(test.Length!=3) {
				mainProList[i].text ="";
			}else{		
				// The third part is a whole-number percentage, scaled by cur and rounded up. With
				// cur at 1.5 and a stored 7, the label shows +11%.
				mainProList[i].text = string.Format ("{0}+{1}%",Manager.Language.GetString ("Equip.prop." + test[0]) ,Mathf.CeilToInt (int.Parse(test[2]) * cur));
			}
		}
		// Shows the current enchant count against the maximum that the quality's enchant row
		// allows.
		runeFumoValue.text = string.Format("{0}/{1}",info.enchant,enChantInfo.enchant_num);
		runeEcmValueTxt.text = string.Format(Manager.Language.GetString("RunePanel.EcmTxt"),info.enchant,enChantInfo.enchant_num);
		runeUpValue.text = "+" + info.upgrade;
		// pro_ex is turned into a table keyed by 1-based slot number; row i of secondProList shows
		// slot i+1.
		if(info.pro_ex!=null){
            Hashtable ht = Data.worldwarrune.GetRuneProHash(info.pro_ex);
			for (int i=0; i<secondProList.childCount; i++) {
				UILabel key = secondProList.GetChild(i).FindChild("Key").GetComponent<UILabel>();
				UILabel value = secondProList.GetChild(i).FindChild("Value").GetComponent<UILabel>();
				UILabel ecm = secondProList.GetChild(i).FindChild("Ecm").GetComponent<UILabel>();
				// Filled slots show the property name and a "+value" tinted by that property's own
				// quality.
				if(ht.Contains(i+1)){
                    secondProList.GetChild(i).gameObject.SetActive(true);
                    WorldWarRuneData.RunePro hd = (WorldWarRuneData.RunePro)ht[i + 1];
					key.text = Manager.Language.GetString("Equip.prop."+hd.prop);

                    value.text = value.text = ItemConstants.getColorNameByQuality("+" + hd.value.ToString(), hd.quality);

					ecm.text = "";
				}else{
					// Empty slots within the enchant limit show the "can enchant" prompt; rows
					// beyond the limit are hidden. With enchant_num 3, five rows and only slot 1
					// filled, rows 2-3 show the prompt and rows 4-5 are hidden.
					if(i+1>enChantInfo.enchant_num){
						secondProList.GetChild(i).gameObject.SetActive(false);
					}else{
						secondProList.GetChild(i).gameObject.SetActive(true);
						key.text = "";
						value.text = "";
						ecm.text = Manager.Language.GetString("RunePanel.canEcmTxt");
					}
				}
			}
		}else{
			// With no extra properties, the rows follow the same limit rule, with every allowed
			// slot showing the prompt.
			for (int i=0; i<secondProList.childCount; i++) {
				UILabel key = secondProList.GetChild(i).FindChild("Key").GetComponent<UILabel>();
				UILabel value = secondProList.GetChild(i).FindChild("Value").GetComponent<UILabel>();
				UILabel ecm = secondProList.GetChild(i).FindChild("Ecm").GetComponent<UILabel>();
				if(i+1>enChantInfo.enchant_num){
					secondProList.GetChild(i).gameObject.SetActive(false);
				}else{
					secondProList.GetChild(i).gameObject.SetActive(true);
					key.text = "";
					value.text = "";
					ecm.text = Manager.Language.GetString("RunePanel.canEcmTxt");
				}
			}
		}
	}
}
