/*
 * Shows one exchangeable merge entry with its name, price, score, description and score difference
 * against what is equipped, and lets the player exchange it. show must run before any click, since
 * onClick reads the _sInfo, _info and _hero it stores. A confirmed exchange sends the stored index
 * to the server as "id".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Debug = Debuger;

public class MergyEquipDetail : BaseMonoBehaviour
{
	public UIButton changeBtn;

	public UILabel nameTxt;
    public UILabel countTxt;
	public UILabel scoreTxt;
    public UILabel statusTxt;
    public UILabel descTxt;
	public UILabel defTxt;

	public item_info      _hero;
    public ItemInfo      _sInfo;
    public MergyData.MergyItem  _info;
    public ItemBox itemBox;
    private int _index = 0;

	private void Awake()
	{
		// The change button and the item box share one handler, which tells them apart by the
		// clicked object.
		UIEventListener.Get(changeBtn.gameObject).onClick  = onClick;
        UIEventListener.Get(itemBox.gameObject).onClick = onClick;
        statusTxt.text = Manager.Language.GetString("TavernHeroItem.statusTxt1");
        itemBox.openPress = false;
	}

	private void onClick(GameObject go)
	{
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (itemBox.gameObject == go)
        {
            main.showEquipInfoPanel(_sInfo);
        }
        else if (changeBtn.gameObject == go)
        {
            // The confirmation shows the price and the coloured item name; the request is sent
            // only when the player accepts.
            Dialog.show(Manager.Language.GetString("MergyEquipDetail.Dialog"), string.Format(Manager.Language.GetString("MergyEquipDetail.Dialog1"), _info.price, ItemConstants.getColorNameByQuality(_hero.name, Convert.ToInt32(_hero.effect_base) + 1)),
                boo =>
                {
                    if (boo)
                    {
                        var data = new JsonData {["id"] = _index};
                        Socket.Send(CMD.RoleMerge_exchange, data);
                    }
                });
        }
	}

	private void OnEnable()
	{
		
	}

	private void OnDisable()
	{
	
	}

	public void show(MergyData.MergyItem info,int  index)
	{
        // Kept for the exchange request; it is the index passed in, not the item's own id.
        _index = index;
		gameObject.SetActive(true);

		var hero = info.item_info.baseInfo;
		
		_info    = info;
	    _sInfo   = info.item_info;
        _sInfo.cpi = info.item_info.cpi;
        _sInfo.level = info.item_info.level;
		_hero    = hero;
        itemBox.show(hero.icon,hero.appraise,1,true);

		nameTxt.text    = ItemConstants.getColorNameByQuality(hero.name, Convert.ToInt32(hero.effect_base) + 1) + "+"+ info.item_info.level;
		countTxt.text   = StringUtil.format(info.price);
	    scoreTxt.text = string.Format(Manager.Language.GetString("MergyEquipDetail.scoreTxt"), StringUtil.format(info.item_info.cpi));
		descTxt.text    = hero.desc;
		// Status 0 offers the exchange button; any positive status hides it and shows the status
		// label, whose text Awake set.
		changeBtn.gameObject.SetActive(info.status == 0);
        statusTxt.gameObject.SetActive(info.status > 0);

	    // Compares against the lowest-scoring item equipped in slots 1 to 5 of the same equip
	    // type, or against 0 if there is none; e.g. 900 against an equipped 1000 shows a red
	    // "-100".
	    ArrayList list = new ArrayList();
	    for (int i = 1; i <= 5; i++)
	    {
	        var eq = Data.equip.getEquipOn(hero.equip_type, i);
            if(eq != null)  list.Add(eq); 
	    }
	    list.Sort(new CpiCompare());

	    var equip = list.Count > 0 ? (ItemInfo) list[0] : null;
	    var defValue = equip == null ? 0 : equip.cpi;
        var curValue = info.item_info.cpi - defValue;
        if (curValue > 0)
		{
            defTxt.text = "[00FF00] +" + curValue + "[-]";
		}
        else if (curValue < 0)
		{
            defTxt.text = "[FF0000] " + curValue + "[-]";
		}
		else
		{
		    defTxt.text = string.Empty;
		}
	}
    class CpiCompare : IComparer
    {
        public int Compare(object x, object y)
        {
            var item1 = (ItemInfo)x;
            var item2 = (ItemInfo)y;
            // Ascending by cpi, so list[0] is the weakest equipped piece.
            return item1.cpi - item2.cpi;
        }
    }
}
