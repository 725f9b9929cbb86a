/*
 * Runs a gem-merging panel. The player picks a stone through a selection panel, and this panel
 * shows how many of that stone are in the bag. If a merge recipe exists for the stone, it also
 * shows the target item, the rate and the costs. Both the single-merge and the batch-merge button
 * send the same command, with the mode held in nowState as "type". The reply handler is registered
 * in OnEnable and removed in OnDisable; it re-reads the bag count and updates the buttons.
 * OnEnable also clears the labels and both item slots.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class MergyStonePanel : BaseMonoBehaviour
{
    public UIButton autoBtn;
    public UIButton okBtn;
    public GameObject item1;
    public GameObject item2;
    public UIToggle toggle1;
    public UIToggle toggle2;
    public UILabel costTxt;
    public UILabel goldTxt;
    public UILabel percentTxt;
    public UILabel countTxt;
    public MergyItemPanel selectPanel;

    /// <summary>
    /// 0 when neither toggle is on, 1 for toggle1, 2 for toggle2.
    /// </summary>
    int nowState;
    /// <summary>
    /// Item in the source slot; only showItem(1, ...) sets it. While it is null, both buttons and
    /// the reply handler do nothing.
    /// </summary>
    ItemInfo _info;

    public void Awake() 
    {
        UIEventListener.Get(autoBtn.gameObject).onClick = onClick;
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        UIEventListener.Get(item1).onClick = onClick;

        UIEventListener.Get(toggle1.gameObject).onClick = onCheckStatusChange;
        UIEventListener.Get(toggle2.gameObject).onClick = onCheckStatusChange;

        showState(0);
    }

    void onCheckStatusChange(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // The two toggles act as an exclusive pair: turning one on clears the other through
        // showState, and turning it off returns to state 0.
        if (go == toggle1.gameObject)
        {
            if (toggle1.value)
            {
                showState(1);
            }
            else
            {
                showState(0);
            }
        }
        else
        {
            if (toggle2.value)
            {
                showState(2);
            }
            else
            {
                showState(0);
            }
        }
    }

    void showState(int type)
    {
        // Sets the toggle values itself, so the toggles match nowState even when called from
        // Awake.
        nowState = type;
        switch (type)
        {
            case 1:
                toggle1.value = true;
                toggle2.value = false;
                break;
            case 2:
                toggle1.value = false;
                toggle2.value = true;
                break;
            default:
                toggle1.value = false;
                toggle2.value = false;
                break;
        }
    }
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == autoBtn.gameObject)
        {
            if (_info == null) return;
            
            JsonData data = new JsonData();
            // Reads the id that showItem stored on slot 1, which is the stone's sysid as a string.
            data["itemid"] = showItemName(1);
            data["type"] = nowState;
            long count = Data.bag.getItemCount(_info.sysid);
            // count / 3 is integer division on a long, so the fraction is already dropped; for
            // example, 10 stones give num 3.
            data["num"] = Mathf.FloorToInt(count / 3);

            Socket.Send(CMD.RoleMerge_gem, data);
        }
        else if (go == okBtn.gameObject)
        {
            if (_info == null) return;

            string itemid = string.Empty;
            string id = showItemName(1);

            // itemid stays empty when slot 1 holds no id.
            if (!string.IsNullOrEmpty(id))
            {
                itemid = showItemName(1);
            }

            JsonData data = new JsonData();
            data["itemid"] = itemid;
            data["type"] = nowState;
            data["num"] = 1;

            Socket.Send(CMD.RoleMerge_gem, data);
        }
        else
        {
            // Gets the slot index from the clicked object's name, so "select_1" gives 1. A name
            // without that prefix followed by a number makes Convert throw.
            int index = Convert.ToInt32(go.name.Substring("select_".Length));
            selectPanel.show(MergyItemPanel.MergyType.stone, delegate() {
                ArrayList list = Data.mergy.selectList;
                // Both buttons need exactly one selection here. When a recipe exists, the lines
                // below replace this with a check on the stone count.
                okBtn.isEnabled = list.Count == 1;
                autoBtn.isEnabled = list.Count == 1;
                if (list.Count > 0)
                {
                    ItemInfo info = list[0] as ItemInfo;
                    showItem(index, info);
                    //宝石展示
                    long l = Data.bag.getItemCount(info.sysid);
                    countTxt.text = l + string.Empty;

                    // The recipe lookup is keyed by sysid. With no recipe, the count, rate and
                    // cost labels and slot 2 are cleared and both buttons are disabled.
                    if (Cache.MergeGemList[info.sysid] != null)
                    {
                        showItem2(Cache.MergeGemList[info.sysid] as merge_gem);
                        // Merging needs at least 3 of the selected stack, so 2 leaves both buttons
                        // disabled.
                        okBtn.isEnabled = info.num >= 3;
                        autoBtn.isEnabled = info.num >= 3;
                    }
                    else
                    {
                        okBtn.isEnabled = false;
                        autoBtn.isEnabled = false;
                        countTxt.text = string.Empty;
                        percentTxt.text = string.Empty;
                        costTxt.text = string.Empty;
                        goldTxt.text = "X 0";
                        showItem(2, null);
                    }
                }
            });
        }
    }

    void OnEnable() 
    {
        okBtn.isEnabled = false;
        autoBtn.isEnabled = false;
        countTxt.text = string.Empty;
        percentTxt.text = string.Empty;
        costTxt.text = string.Empty;
        goldTxt.text = "X 0";

        clear();
        if (Socket != null)
        {
            // The handler receives replies only while the panel is enabled.
            Socket.addCallBack(CMD.RoleMerge_gem, InfoBack);
        }
    }
    void InfoBack(JsonData msg)
    {
        // Ignores the message content and uses the current bag count instead; buttons are enabled
        // only at 3 or more.
        if (_info == null) return;
        long l = Data.bag.getItemCount(_info.sysid);
        print(l);
        countTxt.text = l + string.Empty;
        okBtn.isEnabled = (l >= 3);
        autoBtn.isEnabled = (l >= 3);
    }

    void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.RoleMerge_gem, InfoBack);
        }
    }

    public void showItem(int index, ItemInfo info = null)
    {
        // Index 1 is the source slot and updates _info; any other index draws into item2.
        if (index == 1)
        {
            _info = info;
        }
        GameObject root = index == 1 ? item1 : item2;
        UISprite box = root.transform.FindChild("box").gameObject.GetComponent<UISprite>();

        MergyEqipItem script = box.GetComponent<MergyEqipItem>();
        box.gameObject.SetActive(info != null);
        // A null info hides the box and clears the id, so showItemName then returns an empty
        // string.
        if (info == null)
        {
            script.id = string.Empty;
            return;
        }
        Res.showItemIcon(script.icon, info.baseInfo.icon + string.Empty,true);
        script.id = info.sysid + string.Empty;
        box.spriteName = ItemConstants.getBoxNameByQuality(info.baseInfo.appraise);
        
    }

    string showItemName(int index)
    {
        GameObject root = index == 1 ? item1 : item2;
        UISprite box = root.transform.FindChild("box").gameObject.GetComponent<UISprite>();

        MergyEqipItem script = box.GetComponent<MergyEqipItem>();
        return script.id;
    }
    void showItem2(merge_gem gem)
    {
        // The target is built with a count of 1, and the guaranteed item and gold costs are parsed
        // from the recipe strings.
        ItemInfo item2 = ItemInfo.createItemInfoByBaseId(gem.target, 1);
        ItemInfo item3 = ResInfo.str2item(gem.ensure_item);
        ItemInfo gold = ResInfo.str2item(gem.ensure_gold);

        percentTxt.text = string.Format(Manager.Language.GetString("MergyStonePanel.percentTxt", string.Empty), gem.rate);
        costTxt.text = string.Format(Manager.Language.GetString("MergyStonePanel.costTxt", string.Empty), ItemConstants.getColorNameByQuality(item3), item3.num);
        goldTxt.text = " X " + gold.num;

        showItem(2, item2);
    }

    void clear()
    {
        // Resets slots 1 and 2; clearing slot 1 also sets _info to null.
        for (int i = 0; i < 2; ++i)
        {
            showItem(i + 1, null);
        }
    }
}
