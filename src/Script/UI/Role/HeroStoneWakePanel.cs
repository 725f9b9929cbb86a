/*
 * Shows the wake material for one hero slot: the item's icon, name, owned versus required count,
 * and up to eight stat bonuses read from the item's base effect. Awake caches the labels and
 * routes all four buttons to one OnClick handler, so show must be called before any click to set
 * the hero, slot and skill flag. With enough items, the awake button sends a wake request for that
 * slot. Otherwise the get button opens the furthest reachable dungeon that drops the item. Every
 * click hides the panel.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class HeroStoneWakePanel : BaseMonoBehaviour{

    public ItemBox box;
    public GameObject black;
    public GameObject backBtn;
    public GameObject awakeBtn;
    public GameObject getBtn;

    public UILabel nameTxt;
    public UILabel countTxt;
    Hashtable txtList;
    UILabel getBtnTxt;
    UILabel awakeBtnTxt;
    UILabel defaultTxt;

    HeroInfo _info;
    int _pos;
    bool _isSkill;

    public void Awake() {
        getBtnTxt = getBtn.transform.FindChild("Label").GetComponent<UILabel>();
        awakeBtnTxt = awakeBtn.transform.FindChild("Label").GetComponent<UILabel>();
        defaultTxt = transform.FindChild("bg/txt").GetComponent<UILabel>();
        getBtnTxt.text = Manager.Language.GetString("HeroStoneMergyPanel.getBtnTxt");
        awakeBtnTxt.text = Manager.Language.GetString("HeroStoneWakePanel.awakeBtnTxt");
        defaultTxt.text = Manager.Language.GetString("HeroStoneWakePanel.defaultTxt");
        UIEventListener.Get(backBtn).onClick = OnClick;
        UIEventListener.Get(awakeBtn).onClick = OnClick;
        UIEventListener.Get(getBtn).onClick = OnClick;
        UIEventListener.Get(black).onClick = OnClick;
        
        // Labels are keyed by the integers 1 to 8, matching the suffix of the txt1 to txt8
        // children, so show can look them up by a 1-based index.
        txtList = new Hashtable();
        for (int i = 1; i <= 8; i++) {
            UILabel txt = transform.FindChild("bg/Grid/txt" + i + "").gameObject.GetComponent<UILabel>();
            txtList.Add(i, txt);
        }
    }

    void OnClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (backBtn == go) {
        } else if (awakeBtn == go) {
            // The server request carries the hero id and slot position; _isSkill picks a
            // skill-slot wake or a normal wake.
            JsonData data2 = new JsonData();
            data2["pid"] = _info.pid;
            data2["pos"] = _pos;
            if (_isSkill)
                Socket.Send(CMD.RoleWake_setSkill, data2);
            else
                Socket.Send(CMD.RoleWake_set, data2);
        } else if (black == go) {
        } else if (getBtn == go) {
            // Highest dungeon id the player may enter: one past the mystery progress if that data
            // is initialised, otherwise one past rich_maxid.
            int maxIndex =Data.mystery.Init? Data.mystery.maxid + 1 : Data.role.rich_maxid + 1;
            string[] ids = StringUtil.Split(box.itemInfo.baseInfo.dungeon_id,",");
            ArrayList idsList = new ArrayList();
            for (int i = 0; i < ids.Length; i++) {
                int id = System.Convert.ToInt32(ids[i]);
                // Example: dungeon_id "3,7,12" with maxIndex 8 keeps [3,7], and 7 is opened
                // because the last kept id in list order is chosen, not the numeric maximum.
                if (id <= maxIndex)
                    idsList.Add(id);
            }
            if (idsList.Count > 0) {
                int idTo = (int)idsList[idsList.Count - 1];
                BaseMonoBehaviour.main.showMysteryPanel(idTo);
                this.gameObject.SetActive(false);
            } else {
                // No listed dungeon is reachable yet, so the tip names the first id in the list.
                Tip.show(string.Format(Manager.Language.GetString("HeroStoneMergyPanel.OnClick.tip"), ids[0]));
            }
        }
        gameObject.SetActive(false);
    }

    public void show(HeroInfo info, ItemInfo itemInfo, int pos, bool isSkill=false) {
        
        _isSkill = isSkill;
        // Awake and get are mutually exclusive: get appears only when there are too few items and
        // the item lists at least one dungeon.
        awakeBtn.SetActive(Data.bag.getItemCount(itemInfo.sysid) >= itemInfo.num);
        getBtn.SetActive(!awakeBtn.activeSelf && !string.IsNullOrEmpty(itemInfo.baseInfo.dungeon_id));
        _pos = pos;

        gameObject.SetActive(true);
        _info = info;
        box.show(itemInfo,false);
        nameTxt.text = ItemConstants.getColorNameByQuality(itemInfo);
        
        long count = Data.bag.getItemCount(itemInfo.sysid);
        // Count turns green once the bag holds at least the required number.
        string color = count >= itemInfo.num ? "00ff00" : "ffffff";
        countTxt.text = string.Format(Manager.Language.GetString("HeroStoneMergyPanel.countTxt"), color, count, itemInfo.num);

        Hashtable ht = ItemInfo.getProps(ItemInfo.parseProp(itemInfo.baseInfo.equip_effect_base));
        // All eight labels are cleared first so bonuses from a previously shown item do not
        // remain.
        for (int i = 1; i <= 8; i++) {
            UILabel txt = (UILabel)txtList[i];
            txt.text = "";
        }
        int index = 1;
        // Bonuses fill labels from index 1 upward in the hashtable's enumeration order, each as a
        // localised stat name plus a green value.
        foreach (DictionaryEntry de in ht) {
            UILabel txt = (UILabel)txtList[index];
            txt.gameObject.SetActive(true);
            txt.text = Manager.Language.GetString("Equip.prop." + de.Key) + " [00ff00]+" + de.Value + "[-]";
            index++;
        } 
    }
}
