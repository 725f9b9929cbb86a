/*
 * Shows one rune as a candidate for a hero's rune slot and sends the equip, swap or take-off
 * request for it. show must run before any click: it stores the rune, slot and hero, binds the
 * click handlers, and chooses which button is visible from the slot and shape match and from
 * whether the slot is empty. OnClicked builds a WorldWar_setRune message from those stored values
 * and asks for confirmation when another hero already wears the rune. The rune's stats come from
 * static caches keyed by sysid, upgrade level and quality, and refresh later re-reads the rune by
 * id to update only the wearer label and the buttons.
 */
using UnityEngine;
using System.Collections;

public class RuneListItem : BaseMonoBehaviour 
{
	public WorldWarRuneData.RuneInfo _info;
	public GameObject btnCha ;
	public GameObject btnEqu;
	public UISprite runeBg;
	public UISprite runeIcon;
	public UISprite btnImg;
	public UILabel runeNameTxt;
	public UILabel runeHeroNameTxt;
	public UILabel runeFumoValue;
	public UILabel runeUpValue;
	public UILabel runeFightNum;
	public UILabel btnNameTxt;
	public UILabel difShapeTxt;
	public UILabel runeEcmValueTxt;

	/// <summary>
	/// Slot position this row is offered for; it is sent as pos and compared with the rune's shape
	/// in show.
	/// </summary>
	private int _slot;

	/// <summary>
	/// Hero whose slot is being filled; its pid is sent as heroid and compared with the rune's
	/// heroid to decide whether to offer take-off.
	/// </summary>
	private HeroInfo _hinfo;
	/// <summary>
	/// One label per main or affiliated property; show reads mypro[i] for each label, so the array
	/// can hold at most six.
	/// </summary>
	public UILabel[] mainProList;  		
	public Transform secondProList;

	public RuneMsgPanel runeMsgPanel;

	private void initPanel()
	{
        // Handlers are assigned with =, so calling this on every show replaces them instead of
        // stacking them.
        UIEventListener.Get(gameObject).onClick = OnClicked;
        UIEventListener.Get(btnCha).onClick = OnClicked;
        UIEventListener.Get(btnEqu).onClick = OnClicked;
        btnCha.transform.FindChild("Label").GetComponent<UILabel>().text = Manager.Language.GetString("RuneListItem.changeTxt", string.Empty);
        btnEqu.transform.FindChild("Label").GetComponent<UILabel>().text = Manager.Language.GetString("RuneListItem.equTxt", string.Empty);
        runeFightNum.transform.parent.GetComponent<UILabel>().text = Manager.Language.GetString("RunePanel.gradeTxt", string.Empty);
        
	}

	/// <summary>
	/// Clicking the row itself opens the rune detail panel; the two buttons send WorldWar_setRune
	/// built from the values stored by show.
	/// </summary>
	private void OnClicked(GameObject go)
	{
        if (gameObject == go)
        {
            runeMsgPanel.show(_info);
        }
        else if (btnCha == go)
        {
            LitJson.JsonData _msg = new LitJson.JsonData();
            // The mode is read back from the button caption: type 2 when the caption shows the
            // take-off text set in show, otherwise type 1.
            _msg["type"] = go.transform.FindChild("Label").GetComponent<UILabel>().text == Manager.Language.GetString("RuneListItem.takeoffTxt", string.Empty) ? 2 : 1;
            _msg["heroid"] = _hinfo.pid;
            _msg["pos"] = _slot;
            _msg["id"] = _info.id;
            // Take-off is sent without confirmation; a swap needs confirmation only when a hero
            // already wears the rune, and that hero's name goes into the dialog.
            if (go.transform.FindChild("Label").GetComponent<UILabel>().text == Manager.Language.GetString("RuneListItem.takeoffTxt", string.Empty))
            {
                Socket.Send(CMD.WorldWar_setRune, _msg);
            }
            else
            {
                if (_info.heroid == 0)
                {
                    Socket.Send(CMD.WorldWar_setRune, _msg);
                }
                else
                {
                    // The current wearer must be in Data.hero.heroHash, because hi is read without
                    // a check.
                    HeroInfo hi = (HeroInfo)Data.hero.heroHash[_info.heroid];
                    Dialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format(Manager.Language.GetString("RuneListItem.changeDialog", string.Empty), HeroConstants.getHeroName(hi.name, hi.quality)), delegate(bool yes)
                    {
                        if (yes)
                        {
                            // The delegate captures _msg, so the request is sent only if the
                            // player confirms.
                            Socket.Send(CMD.WorldWar_setRune, _msg);
                        }
                    });
                }
            }
        }
        else if (btnEqu == go)
        {
            // Equipping into an empty slot always uses type 1, but it still asks for confirmation
            // first when the rune sits on a hero.
            LitJson.JsonData _msg = new LitJson.JsonData();
            _msg["type"] = 1;
            _msg["heroid"] = _hinfo.pid;
            _msg["pos"] = _slot;
            _msg["id"] = _info.id;            
            if(_info.heroid == 0)
            {
                Socket.Send(CMD.WorldWar_setRune, _msg);
            }else{
               	HeroInfo hi = (HeroInfo)Data.hero.heroHash[_info.heroid];
             	Dialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format(Manager.Language.GetString("RuneListItem.equipDialog", string.Empty), HeroConstants.getHeroName(hi.name,hi.quality)),delegate(bool yes)
				{
					if(yes)
					{
						  Socket.Send(CMD.WorldWar_setRune, _msg);
					}
					
				});
            }            
        }
	}
	
	/// <summary>
	/// Fills the row for a rune offered to a hero's slot. isEmpty chooses between Equip and Change;
	/// the Change caption becomes Take off when the rune is already on this hero.
	/// </summary>
	public void show(WorldWarRuneData.RuneInfo info, int slot, HeroInfo hinfo, bool isEmpty)
	{
        gameObject.SetActive(true);
		initPanel();
		_slot = slot;
		_info = info;
		_hinfo = hinfo;
		wow_rune_info runeInfo = (wow_rune_info)Cache.WowRuneInfoList[info.sysid];
		runeNameTxt.text = ItemConstants.getColorNameByQuality(runeInfo.name, runeInfo.quality)+"+"+info.upgrade;
		runeFightNum.text = runeInfo.cpi.ToString();
		runeBg.spriteName = runeInfo.icon_2.ToString();
        runeBg.MakePixelPerfect();
		runeIcon.spriteName = runeInfo.icon_1.ToString();
        runeIcon.MakePixelPerfect();
		runeIcon.transform.localPosition = Data.worldwarrune.GetIconLocalPos(runeInfo.shape);
		// A rune fits only the slot equal to its shape; otherwise both buttons are hidden and a
		// mismatch notice is shown.
		if (slot != runeInfo.shape)
		{
			btnEqu.SetActive(false);
			btnCha.SetActive(false);
			difShapeTxt.text = Manager.Language.GetString("RuneListItem.difShape", string.Empty);
			difShapeTxt.gameObject.SetActive(true);
		}
		else
		{
			if (isEmpty)
			{
				btnEqu.SetActive(true);
				btnCha.SetActive(false);
				btnEqu.transform.FindChild("Label").GetComponent<UILabel>().text = Manager.Language.GetString("RuneListItem.equTxt", string.Empty);
			}
			else
			{
				btnEqu.SetActive(false);
				btnCha.SetActive(true);
				btnCha.transform.FindChild("Label").GetComponent<UILabel>().text = Manager.Language.GetString("RuneListItem.changeTxt", string.Empty);
				if (info.heroid == hinfo.pid)
				{
					btnCha.transform.FindChild("Label").GetComponent<UILabel>().text = Manager.Language.GetString("RuneListItem.takeoffTxt", string.Empty);
				}
			}
			difShapeTxt.gameObject.SetActive(false);
		}

		// Main property first, then five affiliated ones; each is expected to split on '_' and ':'
		// into three parts with an integer percentage last.
		string[] mypro = new string[6] { runeInfo.main_property, runeInfo.affiliated_property_1, runeInfo.affiliated_property_2, runeInfo.affiliated_property_3, runeInfo.affiliated_property_4, 
		runeInfo.affiliated_property_5 };
		// The upgrade bonus scales every main property: f starts at 1 and grows by the evolution
		// effect divided by 100 when an entry exists for info.upgrade.
		wow_rune_evolution runef = (wow_rune_evolution)Cache.WowRuneEvolutionList[info.upgrade];
		// Enchant config for the rune's quality; its enchant_num caps the enchant count shown
		// below and the number of secondary rows, and it is read without a null check.
		wow_rune_enchant rune_forge = (wow_rune_enchant)Cache.WowRuneEnchantList[runeInfo.quality];
		float f = 1;
		if (runef != null)
		{
			f += runef.effect / 100;
		}
		// Entries that do not split into exactly three parts blank their label. The shown value is
		// the third part times f, rounded up; for example, 10 with f of 1.25 shows 13%.
		for (int i = 0; i < mainProList.Length; i++)
		{
			string[] pro = mypro[i].Split(new char[] { '_', ':' });
			if (pro.Length != 3)
			{
				mainProList[i].text = string.Empty;
				continue;
			}
			mainProList[i].text = string.Format("{0}+{1}%",Manager.Language.GetString(string.Format("Equip.prop.{0}", pro[0]), string.Empty), Mathf.CeilToInt(int.Parse(pro[2]) * f));
		}

		// The wearer label is filled only for an equipped rune, and its parent is hidden
		// otherwise.
		if (info.heroid != 0)
		{
			HeroInfo hi = (HeroInfo)Data.hero.heroHash[_info.heroid];
			runeHeroNameTxt.text = string.Format(Manager.Language.GetString("RuneListItem.isEquiping", string.Empty), HeroConstants.getHeroName(hi.name, hi.quality));
		}
		runeHeroNameTxt.gameObject.transform.parent.gameObject.SetActive(info.heroid != 0);
		// Enchant progress, for example 2/4 when the rune has two enchants and its quality allows
		// four.
		runeFumoValue.text = string.Format("{0}/{1}", info.enchant, rune_forge.enchant_num);
		runeEcmValueTxt.text = string.Format(Manager.Language.GetString("RunePanel.EcmTxt", string.Empty), info.enchant, rune_forge.enchant_num);
		runeUpValue.text = "+"+info.upgrade;
       
        // Secondary rows are keyed from 1 in proHash. A row with a property shows its name and a
        // value coloured by that property's quality. An empty row within enchant_num shows the
        // can-enchant hint, and rows past enchant_num are hidden. Example: enchant_num 3 with
        // properties at keys 1 and 3 shows row 2 as a hint and hides row 4 onward.
        if (info.pro_ex != null)
        {
            System.Collections.Hashtable proHash = Data.worldwarrune.GetRuneProHash(info.pro_ex);
            for (int i = 0; i < secondProList.childCount; i++)
            {
                UILabel key1 = secondProList.GetChild(i).FindChild("Key").GetComponent<UILabel>();
                UILabel value1 = secondProList.GetChild(i).FindChild("Value").GetComponent<UILabel>();
                UILabel ecmTxt1 = secondProList.GetChild(i).FindChild("Ecm").GetComponent<UILabel>();
                if (proHash.Contains(i + 1))
                {
                    secondProList.GetChild(i).gameObject.SetActive(true);
                    WorldWarRuneData.RunePro pro = (WorldWarRuneData.RunePro)proHash[i + 1];
                    key1.text = Manager.Language.GetString(string.Format("Equip.prop.{0}", pro.prop), string.Empty);
                    value1.text = ItemConstants.getColorNameByQuality("+" + pro.value.ToString(), pro.quality);
                    ecmTxt1.text = string.Empty;
                }
                else
                {
                    if (i + 1 > rune_forge.enchant_num)
                    {
                        secondProList.GetChild(i).gameObject.SetActive(false);
                    }
                    else
                    {
                        secondProList.GetChild(i).gameObject.SetActive(true);
                        key1.text = string.Empty;
                        value1.text = string.Empty;
                        ecmTxt1.text = Manager.Language.GetString("RunePanel.canEcmTxt", string.Empty);
                    }
                }
            }
        }
        else
        {
            // No extra properties: the first enchant_num rows show the hint and the rest are
            // hidden.
            for (int i = 0; i < secondProList.childCount; i++)
            {
                UILabel key1 = secondProList.GetChild(i).FindChild("Key").GetComponent<UILabel>();
                UILabel value1 = secondProList.GetChild(i).FindChild("Value").GetComponent<UILabel>();
                UILabel ecmTxt1 = secondProList.GetChild(i).FindChild("Ecm").GetComponent<UILabel>();
                if (i + 1 > rune_forge.enchant_num)
                {
                    secondProList.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    secondProList.GetChild(i).gameObject.SetActive(true);
                    key1.text = string.Empty;
                    value1.text = string.Empty;
                    ecmTxt1.text = Manager.Language.GetString("RunePanel.canEcmTxt", string.Empty);
                }
            }
        }
    }
	
	/// <summary>
	/// Re-reads the rune by id after a change and updates only the wearer label and the Equip and
	/// Change buttons; slot, shape and stats stay as show drew them.
	/// </summary>
	public void refresh(int runeid)
	{
		WorldWarRuneData.RuneInfo info = Data.worldwarrune.GetRuneInfoById(runeid);
		HeroInfo hi = (HeroInfo)Data.hero.heroHash[info.heroid];
		// When heroHash has no entry for the rune's heroid, the wearer label is hidden.
		if (hi == null)
		{
			runeHeroNameTxt.gameObject.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			runeHeroNameTxt.text = string.Format(Manager.Language.GetString("RuneListItem.isEquiping", string.Empty), HeroConstants.getHeroName(hi.name, hi.quality));
			runeHeroNameTxt.gameObject.transform.parent.gameObject.SetActive(true);
		}
		// Exactly one of Equip or Change is shown, depending on whether the rune is now worn;
		// unlike show, this does not reset the Change caption.
		btnEqu.SetActive(info.heroid == 0);
		btnCha.SetActive(info.heroid != 0);
	}
}
