/*
 * Runs the six-slot equipment merge screen: slots are filled either automatically from the bag or
 * from the selection panel, the chosen ids go to the server, and a light animation plays before
 * the result is revealed. Each slot is the "box" child of Grid/ItemBox1..6, and its
 * MergyEqipItem.id is the slot's state, with an empty id meaning vacant; sendMergy reads those ids
 * back. OnEnable registers the server callback and bindings that OnDisable removes. InfoBack
 * receives the result and starts the animation, which ends by showing effectBlack; clicking it
 * refills the slots through showAutoSelect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class MergyEquipPanel : BaseMonoBehaviour
{
    /// <summary>
    /// Subtracts scores, giving ascending cpi order so lower-scoring equipment is picked first.
    /// </summary>
    class ItemCpiCompare : IComparer
    {
        public int Compare(object x, object y)
        {
            var item1 = (ItemInfo)x;
            var item2 = (ItemInfo)y;
            return item1.cpi - item2.cpi;
        }
    }

    public UIButton changeBtn;
    public UIButton autoBtn;
    public UIButton okBtn;
    public GameObject item1;
    public GameObject item2;
    public GameObject item3;
    public GameObject item4;
    public GameObject item5;
    public GameObject item6;
    public MergyItemPanel selectPanel;
    public GameObject equipBtn;
    public TipSign tipSign;
    public TipSign tipAuto;
    public UISpriteAnimation sLight1;
    public UISpriteAnimation sLight2;
    public UISpriteAnimation sLight3;
    public UISpriteAnimation sLight4;
    public UISpriteAnimation sLight5;
    public UISpriteAnimation sLight6;
    public UISpriteAnimation bigLight;
    public GameObject effectBlack;

    public ItemBox getItem1;
    public ItemBox getItem2;
	public UILabel getText1;
	public UILabel getText2;

    /// <summary>
    /// The six small lights, built in Awake and shown, hidden and replayed together.
    /// </summary>
    private ArrayList smallLightList = null;
    /// <summary>
    /// Result items from the last merge response; delayShowItem reads its first two entries.
    /// </summary>
    private List<ItemInfo> getItemList = null;
    /// <summary>
    /// Read on each enable; showAutoSelect compares it with each picked item to decide whether to
    /// warn before merging.
    /// </summary>
    private int equipBaseLevel = 0;
    /// <summary>
    /// The last auto-picked item judged worth a warning; null means okBtn merges at once without a
    /// dialog.
    /// </summary>
    private ItemInfo equipTip;

    public void Awake()
    {
        UIEventListener.Get(changeBtn.gameObject).onClick = onClick;
        UIEventListener.Get(autoBtn.gameObject).onClick = onClick;
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        UIEventListener.Get(equipBtn).onClick = onClick;
        UIEventListener.Get(effectBlack).onClick = onClick;
        UIEventListener.Get(item1).onClick = onClick;
        UIEventListener.Get(item2).onClick = onClick;
        UIEventListener.Get(item3).onClick = onClick;
        UIEventListener.Get(item4).onClick = onClick;
        UIEventListener.Get(item5).onClick = onClick;
        UIEventListener.Get(item6).onClick = onClick;

        if (smallLightList == null)
        {
            smallLightList = new ArrayList();
            smallLightList.Add(sLight1);
            smallLightList.Add(sLight2);
            smallLightList.Add(sLight3);
            smallLightList.Add(sLight4);
            smallLightList.Add(sLight5);
            smallLightList.Add(sLight6);
        }
    }

    private void OnEnable()
    {
        // The ok button starts disabled and the slots start empty, so a merge is possible only
        // after auto-select or a selection fills them.
        okBtn.isEnabled = false;
        clear();
        if (Socket != null)
        {
            // Every callback and binding added here is removed in OnDisable, so a hidden panel
            // does not react to merge results.
            Socket.addCallBack(CMD.RoleMerge_equip, InfoBack);

            Data.equip.bind("hasMergyNew", showEquipTip, true);

            BaseMonoBehaviour.main.gameGuide.bind(okBtn.gameObject, new ArrayList() { 24003 });
            BaseMonoBehaviour.main.gameGuide.bind(equipBtn.gameObject, new ArrayList() { 24004 });

            effectBlack.gameObject.SetActive(false);
            for (int i = 0; i < smallLightList.Count; i++)
            {
                UISpriteAnimation anime = (UISpriteAnimation)smallLightList[i];
                anime.gameObject.SetActive(false);
            }
            bigLight.gameObject.SetActive(false);

            // Must be read before showAutoSelect, which uses it for the warning check.
            equipBaseLevel = Data.equip.geyAvgEquip();

            showAutoSelect();
        }
    }

    private void InfoBack(JsonData msg)
    {
        // The "list" value under "data" is turned into a string and parsed into ItemInfo objects.
        var list = msg["data"]["list"].ToString();
        var equipList = ResInfo.str2itemList(list);
        getItemList = equipList;

        showMergyMovie();
    }

    private void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.RoleMerge_equip, InfoBack);

            Data.equip.unbind("hasMergyNew", showEquipTip);

            BaseMonoBehaviour.main.gameGuide.unbind(okBtn.gameObject);
            BaseMonoBehaviour.main.gameGuide.unbind(equipBtn.gameObject);
        }
    }

    private void showEquipTip(object value)
    {
        tipSign.show((int)value);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // effectBlack covers the screen after a result is shown; clicking it hides the cover and
        // auto-fills the slots again.
        if (effectBlack == go)
        {
            effectBlack.gameObject.SetActive(false);
            showAutoSelect();
        }
        else if (go == changeBtn.gameObject)
        {
            main.showMergePanel1();
        }
        else if (go == equipBtn)
        {
            main.showEquipPanel();
        }
        else if (go == autoBtn.gameObject)
        {
            showAutoSelect();
            tipAuto.hide();
        }
        else if (go == okBtn.gameObject)
        {
            // If a warned item is in the slots, a confirmation naming it comes first; otherwise
            // the merge is sent directly.
            if (equipTip != null)
            {
                Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("MergyEquipPanel.Dialog"), ItemConstants.getColorNameByQuality(equipTip)),
                    boo =>
                    {
                        if (boo)
                        {
                            sendMergy();
                        }
                    });
            }
            else
            {
                sendMergy();
            }
        }
        else
        {
            // Any other clicked object is a slot. The text after the first seven characters of its
            // name is the slot number, e.g. "ItemBox3" gives 3.
            int index = Convert.ToInt32(go.name.Substring(7));

            selectPanel.show(MergyItemPanel.MergyType.equip, () =>
            {
                var evolutions = Data.mergy.selectList;
                // Checked before anything is removed, so the merge needs at least two selected
                // items.
                okBtn.isEnabled = evolutions.Count > 1;
                // The first selection goes into the clicked slot and the rest fill the other slots
                // in order, consuming Data.mergy.selectList. E.g. clicking slot 3 with A, B, C
                // selected puts A in 3, B in 1 and C in 2, and empties slots 4 to 6. An empty
                // selection leaves the slots untouched.
                if (evolutions.Count > 0)
                {
                    showItem(index, (ItemInfo)evolutions[0]);
                    evolutions.RemoveAt(0);
                }
                else
                    return;
                for (int i = 0; i < 6; i++)
                {
                    if (i + 1 == index)
                        continue;
                    if (evolutions.Count == 0)
                    {
                        showItem(i + 1);
                    }
                    else
                    {
                        showItem(i + 1, (ItemInfo)evolutions[0]);
                        evolutions.RemoveAt(0);
                    }
                }
            });
        }
    }

    private void sendMergy()
    {
        // Joins the ids of filled slots with commas, skipping empty ones; e.g. slots holding 11,
        // 12 and 15 give "11,12,15".
        string mergeStr = string.Empty;
        for (int i = 1; i <= 6; i++)
        {
            string a = showItemName(i);
            if (!string.IsNullOrEmpty(a))
            {
                if (!string.IsNullOrEmpty(mergeStr))
                    mergeStr += ",";
                mergeStr += showItemName(i);
            }
        }

        var data = new JsonData {["data"] = mergeStr};
        Socket.Send(CMD.RoleMerge_equip, data);

        // Disabled right after sending so the same set is not submitted twice; auto-select or a
        // new selection enables it again.
        okBtn.isEnabled = false;
    }

    public void showItem(int index, ItemInfo info = null)
    {
        var go = transform.FindChild("Grid/ItemBox" + index + "/box").gameObject;
        var box = go.GetComponent<UISprite>();
        var sprite = go.GetComponent<MergyEqipItem>();
        // A null info hides the slot's box and clears its id, which is how a slot is emptied.
        box.gameObject.SetActive(info != null);
        if (info == null)
        {
            sprite.id = string.Empty;
            return;
        }
        // Heroes show a head icon with no level; other items show their icon plus the star with
        // "+level".
        if (info.baseInfo.type == ItemInfo.TypeHero)
        {
            Res.showHeadIcon(sprite.icon, info.baseInfo.icon + string.Empty);
        }
        else
        {
            Res.showItemIcon(sprite.icon, info.baseInfo.icon + string.Empty);
            sprite.star.gameObject.SetActive(true);
            sprite.starTxt.text = "+" + info.level;
        }
        // Stored as a string; sendMergy reads it back through showItemName.
        sprite.id = info.id + string.Empty;
        box.spriteName = ItemConstants.getBoxNameByQuality(info.quality);
    }

    private string showItemName(int index)
    {
        GameObject go = transform.FindChild("Grid/ItemBox" + index + "/box").gameObject;
        MergyEqipItem sprite = go.GetComponent<MergyEqipItem>();
        return sprite.id;
    }

    private void showAutoSelect()
    {
        // Sorts all bag equipment by ascending cpi, then takes the first equip type, in that
        // order, that has six pieces, together with its six lowest-scoring pieces.
        var list = Data.bag.getEquipByType(ItemInfo.EquipAll);
        list.Sort(new ItemCpiCompare());
        int length = list.Count;
        ArrayList tempList = null;
        for (int i = 0; i < length; i++)
        {
            tempList = getCountByEquipType((ItemInfo)list[i], list);
            if (tempList.Count == 6)
                break;
        }
        // If no type reaches six pieces, or the bag is empty, okBtn is disabled and the slots keep
        // what they already showed.
        if (tempList == null || tempList.Count < 6)
        {
            okBtn.isEnabled = false;
            return;
        }
        equipTip = null;
        for (int i = 0; i < 6; i++)
        {
            if (i >= tempList.Count)
            {
                showItem(i + 1);
            }
            else
            {
                var info = (ItemInfo)tempList[i];
                // The equip_compose_diff setting is subtracted from effect_base. E.g.
                // equipBaseLevel 5, effect_base 8 and a setting of 2 give 5 <= 6, so that item
                // becomes equipTip. When several items qualify, the last one checked is kept.
                var setted = (setting_info)Cache.SettingInfo["equip_compose_diff"];
                showItem(i + 1, info);
                if (equipBaseLevel <= info.baseInfo.effect_base - (float)Convert.ToDouble(setted.value))
                    equipTip = info;
            }
        }
        okBtn.isEnabled = true;

    }

    /// <summary>
    /// Returns up to six items from list with the same equip type as itemInfo, in list order,
    /// including itemInfo itself.
    /// </summary>
    private ArrayList getCountByEquipType(ItemInfo itemInfo, ArrayList list)
    {
        ArrayList sublist = new ArrayList();
        int length = list.Count;
        for (int i = 0; i < length; i++)
        {
            ItemInfo temp = (ItemInfo)list[i];
            if (temp.baseInfo.equip_type == itemInfo.baseInfo.equip_type)
            {
                sublist.Add(temp);
                if (sublist.Count == 6)
                    break;
            }
        }

        return sublist;
    }

    private void clear()
    {
        for (int i = 0; i < 6; i++)
        {
            showItem(i + 1);
        }
    }

    /// <summary>
    /// Starts all six small lights at once; the big light follows after 0.3 seconds and the result
    /// after 0.8 seconds. Invoke calls these methods by name, so renaming them breaks the sequence.
    /// </summary>
    private void showMergyMovie()
    {
        for (int i = 0; i < smallLightList.Count; i++)
        {
            UISpriteAnimation anime = (UISpriteAnimation)smallLightList[i];
            anime.gameObject.SetActive(true);
            anime.ResetToBeginning();
            anime.Play();
        }
        Invoke("delayShowMovie", 0.3f);
        Invoke("delayShowItem", 0.8f);
    }

    private void delayShowItem()
    {
        // Empties the slots and shows the cover before the null check, so the screen resets even
        // when no result was stored.
        clear();
        effectBlack.SetActive(true);
        if (getItemList == null)
            return;
        ItemInfo itemInfo = getItemList[0];
        getItem1.show(itemInfo, true);
		// The first result shows its coloured name with its prams value; the second shows only its
		// name.
		getText1.text = ItemConstants.getColorNameByQuality(itemInfo.baseInfo.name, itemInfo.baseInfo.effect_base+1)+"+"+itemInfo.prams;
		getText2.text = ItemConstants.getColorNameByQuality(getItemList[1]);
    }

    private void delayShowMovie()
    {
        bigLight.gameObject.SetActive(true);
        bigLight.ResetToBeginning();
        bigLight.Play();
        // Clearing before adding leaves a single finish handler; without it each merge would add
        // another one.
        bigLight.onFinished.Clear();
        EventDelegate.Add(bigLight.onFinished, () =>
        {
            for (int i = 0; i < smallLightList.Count; i++)
            {
                UISpriteAnimation anime = (UISpriteAnimation)smallLightList[i];
                anime.gameObject.SetActive(false);
            }
            bigLight.gameObject.SetActive(false);
        });
    }
}
