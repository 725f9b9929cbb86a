/*
 * A Unity panel that shows a stone item, its property bonuses and the merge recipe that produces
 * it, and lets the player drill down through the recipe's materials. show() seeds showList with
 * the item's id. showStoneBox() renders that list into up to six layer boxes, with the last entry
 * as the selected layer whose three materials appear in the down boxes. Clicking a material adds a
 * layer, and clicking a layer box cuts the list back to it. The ok and once buttons send a merge
 * request for the selected layer, and the server reply redraws the panel through the
 * RoleWake_merge callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class HeroStoneMergyPanel : BaseMonoBehaviour
{
    /// <summary>
    /// Top box holding the item passed to show(); it does not change while the player moves between
    /// layers.
    /// </summary>
    public ItemBox box;
    public GameObject backBtn;
    public GameObject black;
    public UIButton okBtn;
    public UIButton getBtn;
    public GameObject onceBtn;

    public StoneItemBox box1;//选中的spirit，则为最后一个box中的
    public StoneItemBox box2;
    public StoneItemBox box3;
    public StoneItemBox box4;
    public StoneItemBox box5;
    public StoneItemBox box6;

    /// <summary>
    /// Shows the currently selected (last) layer; OnDownClick reads its sysid to find which recipe
    /// the clicked material belongs to.
    /// </summary>
    public ItemBox downBox;
    public ItemBox downBox1;
    public ItemBox downBox2;
    public ItemBox downBox3;
    /// <summary>
    /// Item of the selected layer, set in showStoneBox and read by the get button to choose a
    /// dungeon.
    /// </summary>
    private ItemInfo sInfo;
    /// <summary>
    /// Property labels keyed by the integers 1 to 8, filled in order by show().
    /// </summary>
    private Hashtable txtList;
    /// <summary>
    /// Layer boxes keyed 1 to 6; stays null until the first showStoneBox call builds it.
    /// </summary>
    private Hashtable boxList;
    /// <summary>
    /// Ordered item ids, from the item opened in show() down to the selected layer; the last entry
    /// is the one merged or shown below.
    /// </summary>
    private ArrayList showList; //连击列表
    /// <summary>
    /// Merge recipes looked up by item id; assigned together with boxList, so it is null before the
    /// first render.
    /// </summary>
    private CacheWrap<hero_awake_merge> mlist;
    /// <summary>
    /// Hex colour chosen in show() for the top item and reused by showNeedText for every material.
    /// </summary>
    private string color;
    public UILabel nameTxt;
    public UILabel countTxt;
    public UILabel limitTxt;
    public UILabel costTxt;

    public UILabel downCountTxt1;
    public UILabel downCountTxt2;
    public UILabel downCountTxt3;

    private UILabel getBtnTxt;
    private UILabel okBtnTxt;
    private UILabel onceBtnTxt;

    private UILabel defaultTxt;

    /// <summary>
    /// Caches the button and hint labels, sets their localized text and binds every click handler
    /// once, before the panel is first shown.
    /// </summary>
    public void Awake()
    {
        //获取文本
        getBtnTxt = getBtn.transform.FindChild("Label").GetComponent<UILabel>();
        okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
        onceBtnTxt = onceBtn.transform.FindChild("Label").GetComponent<UILabel>();
        defaultTxt = transform.FindChild("bg/txt").GetComponent<UILabel>();

        getBtnTxt.text = Manager.Language.GetString("HeroStoneMergyPanel.getBtnTxt", string.Empty);
        okBtnTxt.text = Manager.Language.GetString("HeroStoneMergyPanel.okBtnTxt", string.Empty);
        onceBtnTxt.text = Manager.Language.GetString("HeroStoneMergyPanel.onceBtnTxt", string.Empty);
        defaultTxt.text = Manager.Language.GetString("ClickBlankCancelTip", string.Empty);

        UIEventListener.Get(black).onClick = OnClick;
        UIEventListener.Get(backBtn).onClick = OnClick;
        UIEventListener.Get(okBtn.gameObject).onClick = OnClick;
        UIEventListener.Get(getBtn.gameObject).onClick = OnClick;
        UIEventListener.Get(onceBtn).onClick = OnClick;

        txtList = new Hashtable();
        for (int i = 1; i <= 8; i++)
        {
            UILabel label = transform.FindChild("bg/Grid/txt" + i + "").gameObject.GetComponent<UILabel>();
            txtList.Add(i, label);
        }
        UIEventListener.Get(downBox1.gameObject).onClick = OnDownClick;
        UIEventListener.Get(downBox2.gameObject).onClick = OnDownClick;
        UIEventListener.Get(downBox3.gameObject).onClick = OnDownClick;

    }

    public void OnEnable()
    {
        // The merge reply callback is only registered while the panel is active and is removed
        // again in OnDisable, so replies arriving while it is hidden trigger no redraw.
        if (Socket)
        {
            Socket.addCallBack(CMD.RoleWake_merge, setMerge);
            
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.RoleWake_merge, setMerge);
        }
    }

    /// <summary>
    /// Passing null adds no layer, so this only redraws the current layers with the bag's new
    /// counts after a merge.
    /// </summary>
    private void setMerge(JsonData msg)
    {
        showStoneList(null);
    }

    private void OnDownClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // The 1-based material slot comes from the object name starting at character 11 and
        // indexes the recipe's material list of the selected layer.
        int index = System.Convert.ToInt32(go.name.Substring(11)); //downBox3
        hero_awake_merge merge = mlist[downBox.itemInfo.sysid] as hero_awake_merge;
        List<ItemInfo> items = ResInfo.str2itemList(merge.material_req);
        // Only materials with appraise above 2 open a further layer; lower ones ignore the click.
        if (items[index - 1].baseInfo.appraise > 2)
        {
            showStoneList(items[index - 1].sysid);
        }

    }
    private void OnItemClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        int index = System.Convert.ToInt32(go.name.Substring(12));//box12345
        // Keeps only the first index layers. Example: with 4 entries, clicking the box whose
        // parsed index is 2 runs RemoveRange(2, 2), leaving 2 entries, so that box becomes the
        // selected layer.
        showList.RemoveRange(index, showList.Count - index);
        showStoneList(null);
    }

    private void OnClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (backBtn == go || black == go)
        {
            gameObject.SetActive(false);
        }
        else if (okBtn.gameObject == go)
        {
            JsonData data = new JsonData();
            // Merges the selected layer's item, the last entry of showList.
            string last = (string)showList[showList.Count - 1];
            data["id"] = last;
            Socket.Send(CMD.RoleWake_merge, data, null);
        }
        else if (onceBtn == go)
        {
            // Sends the same request as okBtn; showStoneBox hides this button whenever a recipe
            // exists.
            JsonData data = new JsonData();
            string last = (string)showList[showList.Count - 1];
            data["id"] = last;
            Socket.Send(CMD.RoleWake_merge, data, null);
        }
        else if (getBtn.gameObject == go)
        {
            //获取id
            int max = Data.mystery.Init ? Data.mystery.maxid + 1 : Data.role.rich_maxid + 1;
            // dungeon_id is a comma list; ids at or below max are kept in list order and the last
            // kept one is opened, not necessarily the largest. Example: "101,105,120" with max 106
            // keeps 101 and 105 and opens 105.
            string[] s = StringUtil.Split(sInfo.baseInfo.dungeon_id, ",");
            ArrayList array = new ArrayList();
            for (int i = 0; i < s.Length; i++)
            {
                int v = System.Convert.ToInt32(s[i]);
                if (v <= max)
                {
                    array.Add(v);
                }
                
            }
            //dungeon_id
            if (array.Count > 0)
            {
                int index = (int)array[array.Count - 1];
                BaseMonoBehaviour.main.showMysteryPanel(index);
                gameObject.SetActive(false);
            }
            else
            {
                // When no listed dungeon is reachable, the tip names the first id in the list.
                Tip.show(string.Format(Manager.Language.GetString("HeroStoneMergyPanel.OnClick.tip", string.Empty), s[0]), 20);
            }
            
        }
    }

    /// <summary>
    /// 显示spirit的详细信息
    /// </summary>
    /// <param name="itemInfo"></param>
    public void show(ItemInfo itemInfo)
    {

        // Opens the panel for a new item: showList is reset, so layers from an earlier call are
        // dropped.
        getBtn.isEnabled = !string.IsNullOrEmpty(itemInfo.baseInfo.dungeon_id);
        showList = new ArrayList();
        gameObject.SetActive(true);
        box.show(itemInfo,false);
        nameTxt.text = ItemConstants.getColorNameByQuality(itemInfo);

        //计算数量
        long itemCount = Data.bag.getItemCount(itemInfo.sysid);
        // Green when the bag holds at least num, otherwise decided by getItemMergy with num * 3;
        // this single colour also drives showNeedText.
        color = (itemCount >= itemInfo.num || Data.bag.getItemMergy(itemInfo.sysid, itemInfo.num * 3)) ? "00ff00" : "ffffff";

        countTxt.text = string.Format(Manager.Language.GetString("HeroStoneMergyPanel.countTxt", string.Empty), color, itemCount, itemInfo.num);

        //limit
        if (itemInfo.baseInfo.use_level > Data.role.level)
        {
            limitTxt.gameObject.SetActive(true);
            limitTxt.text = string.Format(Manager.Language.GetString("HeroStoneMergyPanel.limitTxt", string.Empty), itemInfo.baseInfo.use_level);
        }
        else
        {
            limitTxt.gameObject.SetActive(false);
        }

        // Pushes the item as the first layer and renders the layer boxes and recipe.
        showStoneList(itemInfo.sysid);

        //属性
        Hashtable props = ItemInfo.getProps(ItemInfo.parseProp(itemInfo.baseInfo.equip_effect_base));
        // All eight labels are blanked first so properties of an earlier item do not remain.
        for (int i = 1; i <= 8; i++)
        {
            UILabel label = (UILabel)txtList[i];
            label.text = string.Empty;
        }
        //遍历
        int j = 1;
        // Properties fill labels from 1 upward in the hashtable's enumeration order; there are
        // eight labels to fill.
        foreach (DictionaryEntry entry in props)
        {
            UILabel label = (UILabel)txtList[j];
            label.gameObject.SetActive(true);
            label.text = Manager.Language.GetString("Equip.prop." + entry.Key, string.Empty) + " [00ff00]+" + entry.Value + "[-]";
            j++;
        }
    }


    private void showStoneList(string itemStr = null)
    {

        // A null or empty id adds no layer and only triggers a redraw.
        if (!string.IsNullOrEmpty(itemStr))
        {
            showList.Add(itemStr); //设置点开相对应的spirit，则显示相对应的那层
        }
        showStoneBox();
    }

    //显示连击需要的东西
    private void showStoneBox()
    {
        // Built lazily on the first render, after Awake has already run.
        if (boxList == null)
        {
            boxList = new Hashtable();
            boxList.Add(1, box1);
            boxList.Add(2, box2);
            boxList.Add(3, box3);
            boxList.Add(4, box4);
            boxList.Add(5, box5);
            boxList.Add(6, box6);

            for (int i = 1; i <= boxList.Count; i++)
            {
                StoneItemBox b = (StoneItemBox)boxList[i];
                // Every layer box shares OnItemClick, which works out the clicked layer from the
                // box's name.
                UIEventListener.Get(b.gameObject).onClick = (go =>
                {
                    OnItemClick(go);
                });
            }
            mlist = Cache.HeroAwakeMergeList;
        }

        //显示
        for (int i = 1; i <= 6; i++)
        {
            StoneItemBox b = (StoneItemBox)boxList[i];
            // Boxes past the number of layers are deactivated; boxes within it are drawn, and only
            // the last one is selected.
            if (i <= showList.Count)
            {
                string itemId = (string)showList[i - 1];
                ItemInfo itemInfo = ItemInfo.createItemInfoByBaseId(itemId, 1);
                // Every layer but the last is shown with the true flag that the code marks as a
                // plus.
                b.show(itemInfo, i != showList.Count ? true : false); //不是最后一层都显示+
                if (i == showList.Count)
                {
                    b.toggle.value = true;
                    downBox.show(itemInfo,false);
                    sInfo = itemInfo;
                    getBtn.isEnabled = !string.IsNullOrEmpty(itemInfo.baseInfo.dungeon_id);
                    // An item with no recipe hides the material slots and shows the second cost
                    // text instead of a gold amount.
                    hero_awake_merge merge = mlist[itemId] as hero_awake_merge;
                    if (merge != null)
                    {
                        List<ItemInfo> items = ResInfo.str2itemList(merge.material_req);
                        downBox1.gameObject.SetActive(true);
                        downBox2.gameObject.SetActive(true);
                        downBox3.gameObject.SetActive(true);

                        downCountTxt1.gameObject.SetActive(true);
                        downCountTxt2.gameObject.SetActive(true);
                        downCountTxt3.gameObject.SetActive(true);
                        downBox1.show(items[0],false);
                        downBox2.show(items[1],false);
                        downBox3.show(items[2],false);

                        //判断数量是否足够
                        int count = 0;
                        count += showNeedText(downCountTxt1, items[0]);
                        count += showNeedText(downCountTxt2, items[1]);
                        count += showNeedText(downCountTxt3, items[2]);

                        // Each material adds 1 when satisfied, so merging is enabled only when all
                        // three are.
                        okBtn.isEnabled = count >= 3;
                        onceBtn.SetActive(false);


                    
                        // The cost shown is the count of the item parsed from gold_req.
                        costTxt.text = string.Format(Manager.Language.GetString("HeroStoneMergyPanel.costTxt.state1", string.Empty), StringUtil.formatCount(ResInfo.str2item(merge.gold_req).num));
                    }
                    else
                    {
                        downBox1.gameObject.SetActive(false);
                        downBox2.gameObject.SetActive(false);
                        downBox3.gameObject.SetActive(false);

                        downCountTxt1.gameObject.SetActive(false);
                        downCountTxt2.gameObject.SetActive(false);
                        downCountTxt3.gameObject.SetActive(false);

                        costTxt.text = Manager.Language.GetString("HeroStoneMergyPanel.costTxt.state2", string.Empty);
                    }
                }


            }
            else
            {

                b.gameObject.SetActive(false);

            }

        }
    }

    private int showNeedText(UILabel label, ItemInfo info)
    {
        //计算数量
        long itemCount = Data.bag.getItemCount(info.sysid);
        // Each material needs three times its listed num. Example: num 2 gives a target of 6.
        long all = info.num * 3;
        label.text = "[" + color + "]" + itemCount + " / " + all + "[-]";

        // When the shared colour is green, the material counts as satisfied whatever its own bag
        // count is.
        if (itemCount >= all || color == "00ff00")
        {
            return 1;
        }
        return 0;
    }

}
