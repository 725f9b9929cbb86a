/*
 * Shows one collection-reward row with up to six reward icons, a title built from its threshold,
 * and a claim button. show decides between a disabled button, an enabled button and an
 * already-claimed label, using the chapter's collected count and claimed thresholds from
 * Data.collect. Clicking sends a claim request over the socket; update then disables the button
 * once the server confirms.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using static Debuger;

public class CollectRewardScrollItem : BaseMonoBehaviour
{
    public UIButton getBtn;
    public ItemBox item1;
    public ItemBox item2;
    public ItemBox item3;
    public ItemBox item4;
    public ItemBox item5;
    public ItemBox item6;
    public UIGrid grid;
    /// <summary>
    /// Holds the six ItemBox slots in a fixed order; it is built lazily on the first show.
    /// </summary>
    ArrayList itemList;
    public hero_collect_reward _info;

    public UILabel getTxt;
    public UILabel titleTxt;
    public UILabel countTxt;
    private UILabel ReceiveTxt;

    public void Awake() {
        // Looked up by child path under this row, so the prefab must keep a getBtn/txt node with a
        // UILabel.
        ReceiveTxt = transform.FindChild("getBtn/txt").GetComponent<UILabel>();
        ReceiveTxt.text = Manager.Language.GetString("BtnGet");

        getTxt.text = Manager.Language.GetString("BtnGeted");
        UIEventListener.Get(getBtn.gameObject).onClick = this.onClick;
    }

    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
       
        // Only getBtn is wired to this handler in Awake.
        if (go == getBtn.gameObject) {
            JsonData jd = new JsonData();
            // The chapter is sent as id and the threshold as num; the reply's num is what selects
            // the row to disable.
            jd["id"] = _info.chapter;
            jd["num"] = _info.num;
            this.Socket.Send(CMD.Collect_reward, jd);
        }
    }

    public void show(hero_collect_reward info, int per) {
        _info = info;


        if (this.itemList == null) {
            itemList = new ArrayList();
            itemList.Add(this.item1);
            itemList.Add(this.item2);
            itemList.Add(this.item3);
            itemList.Add(this.item4);
            itemList.Add(this.item5);
            itemList.Add(this.item6);
        }

        // Hides every slot first so icons from a previous show with more rewards do not stay
        // visible.
        for (int i = 0; i < itemList.Count; i++) {
            ItemBox item = (ItemBox)itemList[i];
            item.gameObject.SetActive(false);
        }

        List<ItemInfo> rewardItems = ResInfo.str2itemList(info.res);
        // Slots are indexed directly, so the parsed reward string must hold at most six entries.
        for (int i = 0; i < rewardItems.Count; i++)
        {
            ItemBox item = (ItemBox)itemList[i];
            item.show(rewardItems[i], true);
            item.gameObject.SetActive(true);
        }

        this.grid.Reposition();

        this.titleTxt.text = string.Format(Manager.Language.GetString("CollectPanel.titleTxt"), per);

        

        // Starts from a disabled button with the claimed label hidden; the branches below only
        // turn these on.
        this.getBtn.isEnabled = false;
        this.getTxt.gameObject.SetActive(false);

        

        // count is the collected count for this chapter, zero when the chapter has no entry; for
        // example num 10 with count 7 keeps the button disabled.
        int count = 0;

        if (Data.collect.countList.ContainsKey(info.chapter))
            count = (int)Data.collect.countList[info.chapter];

        if (info.num > count)
        {
            this.getBtn.isEnabled = false; 
        }else {

            Hashtable hash = Cache.HeroCollectRewardList;
            ArrayList list = new ArrayList();
            foreach (DictionaryEntry e in hash)
            {
                hero_collect_reward iinfo = (hero_collect_reward)e.Value;
                if (iinfo.chapter == info.chapter)
                    list.Add(info);
            }


            // Claimed thresholds for the chapter; null when nothing has been claimed.
            ArrayList getRewardList = (ArrayList)Data.collect.rewardList[info.chapter];

            for (int i = 0; i < list.Count; i++)
            {
                hero_collect_reward cinfo = (hero_collect_reward)list[i];
                // A claimed threshold hides the button and shows the label; otherwise a reached
                // threshold enables it, e.g. num 10, count 12 and 10 not in the claimed list
                // enables the button.
                if (info.num == cinfo.num) { 
                    if (getRewardList != null && getRewardList.Contains(info.num)) {
                        this.getBtn.gameObject.SetActive(false);
                        this.getTxt.gameObject.SetActive(true);
                    }else if (info.num <= count) {
                        this.getBtn.isEnabled = true;
                        break;
                    }
                }
            }

        }

        
    }

    /// <summary>
    /// Called after the server confirms a claim; it only disables the button and leaves the claimed
    /// label hidden.
    /// </summary>
    public void update() {
        this.getBtn.isEnabled = false;
    }
}
