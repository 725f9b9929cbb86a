/*
 * Runs the equipment merge screen, which has two halves: composing a piece of gear from three
 * required items, with an optional luck stone, and decomposing gear, either rows ticked in a list
 * or everything of the ticked quality tiers. OnEnable registers the socket replies and asks the
 * server for compose data. onInfo stores that data in Data.mergy and calls show, which fills the
 * step popup, resets the check marks and redraws both halves. Most handlers first call
 * getNowComposeInfo, which turns the popup choice and the type toggle into composeInfo and
 * guideInfo. A successful compose starts a timed chain of light animations that ends in the award
 * panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LitJson;

public class NewEquipMergePanel : BaseMonoBehaviour
{
    public UIPopupList popupList;
    public UIToggle weaponToggle;
    public UIToggle armorToggle;
    public UIToggle ornamentsToggle;

    public MergyComposeItem composeItem1;
    public MergyComposeItem composeItem2;
    public MergyComposeItem composeItem3;
    public GameObject composeBtn;
    public GameObject gouStone;
    public GameObject addBtn1;
    public GameObject addBtn2;
    public GameObject addBtn3;
    public GameObject addBtn4;
    public GameObject exchangeBtn;
    public GameObject equipBtn;
    public TipSign tipSign;

    /// <summary>
    /// Declared but not read or written anywhere in this class.
    /// </summary>
    private List<ItemBox> showBoxList; // 当前显示的图标
    public ItemBox getItemBox;
    public GameObject effectBlack;
    public GameObject tip;
    /// <summary>
    /// Index of the next log line in Data.mergy.composeInfoList for the scrolling tip; tipTxtMovie
    /// advances it after each pass.
    /// </summary>
    private int tipCount = 0;

    public MergyGuidePanel guidePanel;
    public MergyStoneGuidePanel stoneGuidePanel;
    public MergyComposeAwardPanel awardPanel;

    /// <summary>
    /// The compose table row for the current step and type; getNowComposeInfo sets it, and the send
    /// in onClick and the display in showComposeInfo read it.
    /// </summary>
    public new_equip_compose composeInfo;
    /// <summary>
    /// Guide row matching composeInfo's step and type; it supplies the entries that addBtn1 to
    /// addBtn4 open.
    /// </summary>
    public new_equip_guide guideInfo;
    public UISpriteAnimation sLight1;
    public UISpriteAnimation sLight2;
    public UISpriteAnimation sLight3;
    public GameObject item1;
    public GameObject item2;
    public GameObject item3;
    public UISpriteAnimation bigLight;
    public UISprite progress;
    public UISprite luckyTypeSp;
    public UISprite dstone;
    /// <summary>
    /// The three small light animations, built in Awake in sLight1, sLight2, sLight3 order;
    /// ComposeMovie plays them and delayShowMovie hides them.
    /// </summary>
    private List<UISpriteAnimation> smallLightList;
    /// <summary>
    /// Loaded from Cache.SettingInfo in showComposeInfo; its value is the denominator of the luck
    /// progress bar.
    /// </summary>
    private setting_info new_equip_luck_max;
    /// <summary>
    /// Loaded in show; the role level must be at least its value to enable the stone exchange
    /// button.
    /// </summary>
    private setting_info new_equip_exchange_level;

    public GameObject autoBtn;
    public GameObject decomposeBtn;

    public MergyItemList scroll;
    public GameObject gouGreen;
    public GameObject gouBlue;
    public GameObject gouPurple;
    public GameObject noneSign;

    public UILabel popTxt;
    public UILabel stoneTxt;
    public UILabel stoneNeedTxt;
    public UILabel exchangeTxt;
    public UILabel tipTxt;
    public UILabel progressTxt;
    public UILabel luckyDescTxt;

    // default txt 默认文本
    private GameObject tabBtn1;
    private GameObject tabBtn2;
    private UILabel exchangeBtnTxt;
    private UILabel composeBtnTxt;
    private UILabel defaultTxt1;
    public UILabel countTxt1;
    public UILabel countTxt2;
    public UILabel countTxt3;
    private UILabel countDefaultTxt1;
    private UILabel countDefaultTxt2;
    private UILabel countDefaultTxt3;
    private UILabel autoBtnTxt;
    private UILabel decomposeBtnTxt;
    private UILabel defaultTxt2;
    private UILabel defaultTxt3;

    /// <summary>
    /// Orders items by cpi from high to low. The casts are swapped, so Compare(x, y) returns y.cpi
    /// - x.cpi. For example, x.cpi 5 and y.cpi 9 give 4, which is positive, so x sorts after y.
    /// </summary>
    internal class ItemCpiCompare : IComparer
    {
        public ItemCpiCompare()
        {
        }
        public int Compare(object x, object y)
        {
            ItemInfo cx = (ItemInfo)y;
            ItemInfo cy = (ItemInfo)x;
            return cx.cpi - cy.cpi;
        }
    }

    //初始化控件
    private void InitPanel()
    {
        //炼装界面
        //tabBtn
        tabBtn1 = transform.FindChild("bg/tabBtn1").gameObject;
        // All of the look-ups below use fixed hierarchy paths, so renaming or moving a child
        // object in the prefab makes FindChild return null and the following .gameObject or
        // GetComponent throw.
        tabBtn2 = transform.FindChild("bg/tabBtn2").gameObject;
        //exchange_composeBtn
        exchangeBtnTxt = exchangeBtn.transform.FindChild("Label").GetComponent<UILabel>();
        composeBtnTxt = composeBtn.transform.FindChild("Label").GetComponent<UILabel>();
        //合成装备
        defaultTxt1 = transform.FindChild("compose/descTxt").GetComponent<UILabel>();
        // Each count label's sibling named "Content" under the same parent is stored as its
        // default text label.
        countDefaultTxt1 = countTxt1.transform.parent.FindChild("Content").GetComponent<UILabel>();
        countDefaultTxt2 = countTxt2.transform.parent.FindChild("Content").GetComponent<UILabel>();
        countDefaultTxt3 = countTxt3.transform.parent.FindChild("Content").GetComponent<UILabel>();

        //分解装备
        autoBtnTxt = autoBtn.transform.FindChild("Label").GetComponent<UILabel>();
        decomposeBtnTxt = decomposeBtn.transform.FindChild("Label").GetComponent<UILabel>();
        defaultTxt2 = transform.FindChild("decompose/bg/Sprite1/Label").GetComponent<UILabel>();
        defaultTxt3 = transform.FindChild("decompose/bg/tipTxt").GetComponent<UILabel>();

        //default文本
        InitDefaultUIlabel();
    }
    
    //文本数据初始化
    private void InitDefaultUIlabel()
    {
        // Tabs take language keys "...tabBtnTxt.1" and ".2" from the loop index plus one. The gray
        // label copies the highlighted text so both toggle states read the same.
        List<GameObject> tab_gameobjectList = new List<GameObject> { tabBtn1, tabBtn2 };
        for (int i = 0; i < tab_gameobjectList.Count; i++)
        {
            UILabel highLightTxt = tab_gameobjectList[i].transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
            UILabel grayTxt = tab_gameobjectList[i].transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
            highLightTxt.text = Manager.Language.GetString(string.Format("NewEquipMergePanel.tabBtnTxt.{0}", (i + 1)));
            grayTxt.text = highLightTxt.text;
        }

        // Same pattern for the three type toggles, in weapon, armor, ornaments order, using keys
        // "...toggleTxt.1" to ".3".
        List<UIToggle> toggle_list = new List<UIToggle> { weaponToggle, armorToggle, ornamentsToggle };
        for (int i = 0; i < toggle_list.Count; i++)
        {
            UILabel highLightTxt = toggle_list[i].transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
            UILabel grayTxt = toggle_list[i].transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
            highLightTxt.text = Manager.Language.GetString(string.Format("NewEquipMergePanel.toggleTxt.{0}", (i + 1)));
            grayTxt.text = highLightTxt.text;
        }

        exchangeBtnTxt.text = Manager.Language.GetString("NewEquipMergePanel.exchangeBtnTxt");
        composeBtnTxt.text = Manager.Language.GetString("NewEquipMergePanel.composeBtnTxt");
        defaultTxt1.text = Manager.Language.GetString("NewEquipMergePanel.defaultTxt1");

        autoBtnTxt.text = Manager.Language.GetString("NewEquipMergePanel.autoBtnTxt");
        decomposeBtnTxt.text = Manager.Language.GetString("NewEquipMergePanel.decomposeBtnTxt");

        defaultTxt2.text = Manager.Language.GetString("NewEquipMergePanel.defaultTxt2");
        defaultTxt3.text = Manager.Language.GetString("NewEquipMergePanel.defaultTxt3");

        noneSign.GetComponent<UILabel>().text = Manager.Language.GetString("NewEquipMergePanel.noneSign");
    }

    //初始化控件
    public void Awake()
    {
        // InitPanel runs first so that the labels it finds exist before any handler can fire.
        InitPanel();
        smallLightList = new List<UISpriteAnimation> { sLight1, sLight2, sLight3 };

        //set事件
        UIEventListener.Get(weaponToggle.gameObject).onClick = this.onClick;
        UIEventListener.Get(armorToggle.gameObject).onClick = this.onClick;
        UIEventListener.Get(ornamentsToggle.gameObject).onClick = this.onClick;

        // compose
        UIEventListener.Get(composeBtn).onClick = this.onClick;
        UIEventListener.Get(decomposeBtn).onClick = this.onClick;

        UIEventListener.Get(autoBtn).onClick = this.onClick;

        UIEventListener.Get(addBtn1).onClick = this.onClick;
        UIEventListener.Get(addBtn2).onClick = this.onClick;
        UIEventListener.Get(addBtn3).onClick = this.onClick;
        UIEventListener.Get(addBtn4).onClick = this.onClick;

        // toggle
        UIEventListener.Get(exchangeBtn).onClick = this.onClick;
        UIEventListener.Get(equipBtn).onClick = this.onClick;
        UIEventListener.Get(effectBlack).onClick = this.onClick;

        // Changing the step in the popup redraws the compose half through onStepChange.
        EventDelegate.Add(popupList.onChange, onStepChange);
    }

    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // All three type toggles only redraw. The new type is read from the toggles' values inside
        // showComposeInfo through getNowComposeInfo.
        if (weaponToggle.gameObject == go)
        {
            showComposeInfo();
        }
        else if (armorToggle.gameObject == go)
        {
            showComposeInfo();
        }
        else if (ornamentsToggle.gameObject == go)
        {
            showComposeInfo();
        }
        else if (composeBtn == go)
        {
            // Refreshes composeInfo from the current popup and toggles before its type and step go
            // into the request.
            getNowComposeInfo();
            int luckly = 0;
            // The luck stone check mark is read from its sprite's alpha: visible means the player
            // asked to use a stone, which sends luckly = 1.
            if (gouStone.GetComponent<UISprite>().alpha > 0)
            {
                luckly = 1;
                ItemInfo item = ResInfo.str2item(composeInfo.req_extra);

                // The needed stone id and count come from composeInfo.req_extra. When the bag
                // holds fewer, the tip below is shown.
                if (Data.bag.getItemCount(item.sysid) < item.num)  //幸运石不够的话，提示幸运石不足
                {
                    Tip.show(Manager.Language.GetString("NewEquipMergePanel.composeBtn.tip"),20 );
                }
            }

            JsonData send = new JsonData();
            send["type"] = composeInfo.type;
            send["level"] = composeInfo.step;
            send["luckly"] = luckly;

            Socket.Send(CMD.RoleMerge_compose, send);

        }
        else if (decomposeBtn == go)
        {
            // The empty check matters because decomposeValue(1) reads element 0 of the ticked list
            // without checking its length.
            if (getGouItem().Count == 0)
            {
                Tip.show(Manager.Language.GetString("NewEquipMergePanel.decomposeBtn.tip"), 20);
            }
            else
            {
                JsonData send = new JsonData();

                send["type"] = 1;   //分解类型：0 批量分解，1 列表勾选分解
                send["value"] = decomposeValue(1); //分解值
                // op 0 asks the server for a preview. onDecompose answers it with a confirm dialog
                // that resends the same request with op 1.
                send["op"] = 0;

                Socket.Send(CMD.RoleMerge_decompose, send);
            }
        }
        else if (autoBtn == go)
        {
            JsonData send = new JsonData();

            // Batch decompose sends the ticked quality tiers, not item ids, for example "1,3" when
            // green and purple are ticked.
            send["type"] = 0;   //分解类型：0 批量分解，1 列表勾选分解
            send["value"] = decomposeValue(0); //分解值
            send["op"] = 0;

            Socket.Send(CMD.RoleMerge_decompose, send);
        }
        else if (addBtn1 == go)
        {
            // The four add buttons open the guide for whichever guideInfo getNowComposeInfo
            // resolved last.
            main.showMergyGuidePanel(guideInfo.guide_1);
        }
        else if (addBtn2 == go)
        {
            main.showMergyGuidePanel(guideInfo.guide_2);
        }
        else if (addBtn3 == go)
        {
            main.showMergyGuidePanel(guideInfo.guide_3);
        }
        else if (addBtn4 == go)
        {
            main.showMergyGuidePanel(guideInfo.guide_extra);
        }
        else if (exchangeBtn == go)
        {
            stoneGuidePanel.show();
        }
        else if (equipBtn == go)
        {
            // Leaves this panel before opening the equipment panel.
            main.hideMergePanel1();
            main.showEquipPanel();
        }
    }

    public void OnEnable()
    {
        // Registration happens only when Socket converts to true. OnDisable uses the same test, so
        // callbacks are added and removed in matching pairs.
        if (!!this.Socket)
        {
            Socket.addCallBack(CMD.RoleMerge_composeInfo, onInfo);
            Socket.addCallBack(CMD.RoleMerge_compose, onCompose);
            Socket.addCallBack(CMD.RoleMerge_decompose, onDecompose);
            Socket.addCallBack(CMD.RoleMerge_composeexchange, onExchange);
            Socket.addCallBack(CMD.RoleMerge_composebuy, onBuyBack);

            // Keeps the red-dot tipSign in step with the "hasMergyNew" value while the panel is
            // enabled.
            Data.equip.bind("hasMergyNew", showEquipTip); // 有可合成物品 相应红点

            //新手引导，attention!!这里现在是硬编码，不及时维护的话，当策划改guide表文本的时候代码引用ID会出错
            main.gameGuide.bind(composeBtn.gameObject,
            new ArrayList{ 24003 });

            main.gameGuide.bind(equipBtn.gameObject,
            new ArrayList { 24004 });


            // The request has no payload. Its reply reaches onInfo, which performs the first full
            // draw.
            Socket.Send(CMD.RoleMerge_composeInfo, null);
        }
    }

    public void OnDisable()
    {
        if (!!this.Socket)
        {
            // Mirrors OnEnable so that replies arriving while the panel is hidden do not touch its
            // widgets.
            Socket.removeCallBack(CMD.RoleMerge_composeInfo, onInfo);
            Socket.removeCallBack(CMD.RoleMerge_compose, onCompose);
            Socket.removeCallBack(CMD.RoleMerge_decompose, onDecompose);
            Socket.removeCallBack(CMD.RoleMerge_composeexchange, onExchange);
            Socket.removeCallBack(CMD.RoleMerge_composebuy, onBuyBack);

            Data.equip.unbind("hasMergyNew", showEquipTip); // 解除绑定

            //关掉炼装界面，相应提示框也不应该弹出
            main.gameGuide.unbind(composeBtn.gameObject);
            main.gameGuide.unbind(equipBtn.gameObject);
        }
    }

    private void onBuyBack(LitJson.JsonData msg)
    {
        // A purchase reply only refreshes the compose half, which re-reads the luck stone count
        // from the bag.
        showComposeInfo();
    }

    // 开始炼装
    private void onInfo(JsonData msg)
    {
        // Stores the server's log lines and progress map in Data.mergy before show reads them.
        Data.mergy.initComposeList(msg["data"]["logs"]);
        Data.mergy.initMapList(msg["data"]["show"]);
        show();
    }
    //合成成功
    private void onCompose(JsonData msg)
    {
        // The reply's level and type form the map key in the same "step_type" format that
        // showComposeInfo reads. For example, level 2 and type 1 give "2_1".
        int type = (int)msg["data"]["type"];
        int level = (int)msg["data"]["level"];
        int key = (int)msg["data"]["show"];
        int value = (int)msg["data"]["value"];
        string mapKey = level + "_" + type;
        MergyData.Map map = (MergyData.Map)Data.mergy.MapList[mapKey];
        map.key = key;
        map.value = value;
        // The award panel later reads Data.equip.getItemInfo, so this call comes before
        // ComposeMovie.
        Data.equip.initGetItemInfo(msg["data"]["item"]);
        //播放炼装动画
        ComposeMovie();
        showComposeInfo();
        showDecompose();
    }

    // 分解
    private void onDecompose(JsonData msg)
    {
        // Kept so that the confirm callback resends the same decompose type the preview used.
        int type = (int)msg["data"]["type"];
        // op 0 is the preview reply: it builds the confirm text. Any other op means the decompose
        // was done, and both halves are redrawn.
        if ((int)msg["data"]["op"] == 0)
        {
            string res = msg["data"]["res"].ToString();
            string counts = "";
            // Each key of counts is a quality tier that getColorType turns into a colored name.
            // The entries are joined as "namexN" separated by commas, with no comma before the
            // first.
            IDictionary test = msg["data"]["counts"];
            foreach (DictionaryEntry de in test)
            {
                if (counts == "")
                    counts += (getColorType(de.Key.ToString()) + "x" + de.Value.ToString());
                else
                    counts += "," + getColorType(de.Key.ToString()) + "x" + de.Value.ToString();
            }

            string str = "";
            // res lists the items the decompose would give. Each one is shown with its
            // quality-colored name and its formatted count, joined the same way.
            List<ItemInfo> itemList = ResInfo.str2itemList(res);
            for (int i = 0; i < itemList.Count; i++)
            {
                if (str == "")
                    str += (ItemConstants.getColorNameByQuality(itemList[i]) + "x" + StringUtil.formatCount(itemList[i].num));
                else
                    str += "," + ItemConstants.getColorNameByQuality(itemList[i]) + "x" + StringUtil.formatCount(itemList[i].num);
            }
            Dialog.show(Manager.Language.GetString("DialogDefaultTitle"),
                        string.Format(Manager.Language.GetString("NewEquipMergePanel.onDecompose.Dialog"), counts,str),
                        (bool yes) =>
            {
                // On confirm, the value is computed again from the current ticks, not taken from
                // the reply, and sent with op 1 to carry out the decompose.
                if (yes)
                {
                    JsonData send = new JsonData();

                    send["type"] = type;
                    string value = decomposeValue(type);

                    send["value"] = decomposeValue(type);
                    send["op"] = 1;

                    Socket.Send(CMD.RoleMerge_decompose, send);
                }
            });


        }
        else
        {
            showComposeInfo();
            showDecompose();
        }
    }

    // 宝石兑换
    public void onExchange(JsonData msg)
    {
        // The exchanged good's id selects which stone guide row to redraw. The compose half is
        // refreshed too, because the stone count may have changed.
        int goodId = (int)msg["data"]["id"];
        showComposeInfo();
        //刷新刷出来的宝石
        MergyStoneGuideItem item = stoneGuidePanel.getStoneItemById(goodId);
        // The row may be absent, for example when the stone guide panel does not hold that id, so
        // null is skipped.
        if (item != null)
            item.show(item._info);
    }

    //---------------------------------------控制器----------------------------
    //默认显示步骤一
    public void show()
    {
        //合成装备
        popupList.items.Clear();
        // Looks up entries keyed 1 to Count/3 in NewEquipComposeList. For example, 30 entries give
        // keys 1 to 10. Steps the role has already passed are added. The first step whose level
        // range holds the role's level is added, selected, and ends the loop, so later steps never
        // appear. A step whose start level is above the role's level is skipped.
        for (int i = 1; i <= Cache.NewEquipComposeList.Count / 3; i++)
        {
            //判断折叠菜单中每一项显示内容是否满足要求
            new_equip_compose compose = (new_equip_compose)Cache.NewEquipComposeList[i];
            if (compose.end_level < Data.role.level)  //结束等级小于当前玩家的等级，加入菜单
            {
                string value = string.Format(Manager.Language.GetString("NewEquipMergePanel.popTxt"), compose.desc);
                popupList.items.Add(value);
            }
            else if (compose.start_level <= Data.role.level && Data.role.level <= compose.end_level)//当前等级在开放区间内，设为选中项
            {
                string value = string.Format(Manager.Language.GetString("NewEquipMergePanel.popTxt"), compose.desc);
                popupList.items.Add(value);

                popupList.value = value;
                popTxt.text = value;
                break;  //满足要求的话就结束循环
            }
        }

        // Each check mark's parent toggle is reset to on, so the luck stone and all three batch
        // tiers start ticked every time show runs.
        gouStone.transform.parent.GetComponent<UIToggle>().value = true;
        gouGreen.transform.parent.GetComponent<UIToggle>().value = true;
        gouBlue.transform.parent.GetComponent<UIToggle>().value = true;
        gouPurple.transform.parent.GetComponent<UIToggle>().value = true;

        new_equip_exchange_level = (setting_info)Cache.SettingInfo["new_equip_exchange_level"];
        // The button is enabled and the level hint shown under opposite conditions, so exactly one
        // of them is active.
        exchangeBtn.GetComponent<UIButton>().isEnabled = Data.role.level >= System.Convert.ToInt32(new_equip_exchange_level.value);
        exchangeTxt.gameObject.SetActive(Data.role.level < System.Convert.ToInt32(new_equip_exchange_level.value)); //只有等级满足兑换条件吗，才不显示，
        exchangeTxt.text = string.Format(Manager.Language.GetString("NewEquipMergePanel.exchangeTxt"), new_equip_exchange_level.value);

        showTipTxt();
        showComposeInfo();
        showDecompose();
    }

    /// <summary>
    /// The scrolling tip is shown only when there is at least one log line to play.
    /// </summary>
    private void showTipTxt() //描述成功英勇...
    {
        if (Data.mergy.composeInfoList.Count != 0)
        {
            tip.SetActive(true);
            tipTxtMovie();
        }
        else
        {
            tip.SetActive(false);
        }
    }
    private void tipTxtMovie()
    {
        // Stops and hides the tip once every log line has played.
        if (tipCount >= Data.mergy.composeInfoList.Count)
        {
            tip.SetActive(false);
            return;
        }
        tipTxt.transform.localPosition = new Vector3(700, 0, 0);
        tipTxt.text = Data.mergy.composeInfoList[tipCount].ToString();
        // Each line scrolls from x 600 to x -600 over 13 seconds. The one-shot onFinished handler
        // moves tipCount to the next line and calls this method again, so the lines play in
        // sequence.
        TweenPosition twp = MovieUtils.getComponent<TweenPosition>(tipTxt.gameObject);
        twp.delay = 0;
        twp.duration = 13;
        twp.from = new Vector3(600, 0, 0);
        twp.to = new Vector3(-600, 0, 0);
        twp.ResetToBeginning();
        twp.PlayForward();
        EventDelegate.Add(twp.onFinished, delegate
        {
            tipCount += 1;
            tipTxtMovie();
        }, true);
    }

    // 显示合成的产品
    private void showComposeInfo()
    {
        // composeInfo must be current, because every line below reads it.
        getNowComposeInfo();

        composeItem1.show(ResInfo.str2item(composeInfo.req_1));
        composeItem2.show(ResInfo.str2item(composeInfo.req_2));
        composeItem3.show(ResInfo.str2item(composeInfo.req_3));

        ItemInfo luckItem = ResInfo.str2item(composeInfo.req_extra);   //幸运石
        // Shows owned/needed in green when enough stones are held and red otherwise. For example,
        // 3 owned and 5 needed give "[FF0000]3/5".
        stoneTxt.text = (Data.bag.getItemCount(luckItem.sysid) >= luckItem.num ? "[00FF00]" : "[FF0000]") + Data.bag.getItemCount(luckItem.sysid) + "/" + luckItem.num;
        stoneNeedTxt.text = ItemConstants.getColorNameByQuality(luckItem);

        dstone.spriteName = "dstone" + composeInfo.step;

        new_equip_luck_max = (setting_info)Cache.SettingInfo["new_equip_luck_max"];
        string mapKey = composeInfo.step + "_" + composeInfo.type;
        MergyData.Map map = (MergyData.Map)Data.mergy.MapList[mapKey];

        // The type is offset by 2 to pick the sprite. For example, type 1 gives "mequipword3".
        luckyTypeSp.spriteName = "mequipword" + (composeInfo.type + 2);

        // map.key minus 3 picks the bar sprite. fillAmount is the map value over the luck maximum,
        // so 40 over 100 gives 0.4.
        progress.spriteName = "stoneexp" + (map.key - 3);
        progress.fillAmount = (float)map.value / System.Convert.ToInt32(new_equip_luck_max.value);
        string str = "";
        // The language key is chosen by map.key, and the text is colored with quality map.key + 1.
        str = string.Format(Manager.Language.GetString(string.Format("NewEquipMergePanel.progressTxt.{0}", map.key)), map.value, new_equip_luck_max.value);

        progressTxt.text = ItemConstants.getColorNameByQuality(str, map.key + 1);


        new_equip_compose _new_equip_compose = new new_equip_compose();
        // Finds the entry of the same type whose step equals map.key - 3. If none matches, the
        // loop leaves the last entry it visited, and an empty list leaves the freshly made object.
        foreach (DictionaryEntry de in Cache.NewEquipComposeList)
        {
            _new_equip_compose = (new_equip_compose)de.Value;
            if (_new_equip_compose.step == (map.key - 3) && _new_equip_compose.type == composeInfo.type)
            {
                break;
            }
        }
        luckyDescTxt.text = _new_equip_compose.luck_desc;
    }

    // 显示分解装备
    private void showDecompose()
    {
        ArrayList equipArray = null;
        // The same bag list feeds both the decompose list and the tier counters below.
        equipArray = Data.bag.getEquipByType(ItemInfo.EquipAll);

        ArrayList arrayList = new ArrayList();

        for (int i = 0; i < equipArray.Count; i++)
        {
            ItemInfo info = (ItemInfo)equipArray[i];
            // Only gear with effect_base above 3 goes into the tickable list. Tiers 1 to 3 are
            // handled by the batch counters and the auto button.
            if (info.baseInfo.effect_base > 3)
            {
                arrayList.Add(info);
            }
        }

        // The highest cpi is listed first.
        arrayList.Sort(new ItemCpiCompare());
        
        // The old rows are cleared before adding, so repeated redraws do not duplicate rows.
        scroll.removeItems();
        if (arrayList != null)
        {
            int count = arrayList.Count;
            for (int i = 0; i < count; i++)
            {
                ItemInfo info = (ItemInfo)arrayList[i];
                GameObject gmo = scroll.addItem(info);
                gmo.SetActive(true);
            }
        }

        scroll.Reposition();

        // The empty hint shows only when no gear qualifies for the list.
        noneSign.SetActive(arrayList.Count == 0);

        //show 各颜色装备个数
        int count1 = 0; //绿
        int count2 = 0; //蓝
        int count3 = 0; //紫
        for (int i = 0; i < equipArray.Count; i++)
        {
            ItemInfo info = (ItemInfo)equipArray[i];
            if (info.baseInfo.effect_base == 1)
            {
                count1++;
            }
            else if (info.baseInfo.effect_base == 2)
            {
                count2++;
            }
            else if (info.baseInfo.effect_base == 3)
            {
                count3++;
            }
        }
        countTxt1.text = "(" + count1 + ")";
        countTxt2.text = "(" + count2 + ")";
        countTxt3.text = "(" + count3 + ")";
    }

    //得到需要被分解的装备
    public ArrayList getGouItem()
    {
        // GetComponentsInChildren without includeInactive skips inactive objects, so only active
        // rows whose check mark is shown are returned, in hierarchy order.
        MergyListItem[] items = scroll.GetComponentsInChildren<MergyListItem>();
        ArrayList equipArray = new ArrayList();
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].gou.activeSelf)
            {
                equipArray.Add(items[i].info);
            }
        }

        return equipArray;
    }

    //-----------------------------------辅助--------------------------------
    private void getNowComposeInfo()
    {
        //查询当前合成的品阶。
        int step = 0;
        int type = 0;
        // The step is the selected item's position plus one, so the second entry gives step 2. If
        // the value matches no item, step stays 0.
        for (int i = 0; i < popupList.items.Count; i++)
        {
            if (popupList.value == popupList.items[i])
            {
                step = i + 1;
            }
        }

        //查询当前合成的类型
        if (weaponToggle.value)
        {
            type = 1;
        }
        else if (armorToggle.value)
        {
            type = 2;
        }
        else if (ornamentsToggle.value)
        {
            type = 3;
        }

        // If no row matches this step and type, composeInfo keeps its previous value.
        foreach (DictionaryEntry de in Cache.NewEquipComposeList)
        {
            new_equip_compose _new_equip_compose = (new_equip_compose)de.Value;
            if (_new_equip_compose.step == step && _new_equip_compose.type == type)
            {
                composeInfo = _new_equip_compose;
                break;
            }
        }

        // The guide row is matched on composeInfo, so it follows whichever row is current after
        // the search above.
        foreach (DictionaryEntry de in Cache.NewEquipGuideList)
        {
            new_equip_guide _new_equip_guide = (new_equip_guide)de.Value;
            if (_new_equip_guide.step == composeInfo.step && _new_equip_guide.type == composeInfo.type)
            {
                guideInfo = _new_equip_guide;
                break;
            }
        }
    }

    // 给出分解的值
    private string decomposeValue(int type)
    {
        string value = "";
        // Type 1 joins the ids of the ticked list rows, for example "11,12". The list must not be
        // empty, because element 0 is read first.
        if (type == 1)
        {
            ArrayList equipArray = getGouItem();
            value += (((ItemInfo)equipArray[0]).id + "");
            if (equipArray.Count > 1)
            {
                for (int i = 1; i < equipArray.Count; i++)
                {
                    value += ("," + ((ItemInfo)equipArray[i]).id);
                }
            }
        }
        else if (type == 0)
        {
            // Type 0 joins the ticked tiers in the fixed order 1, 2, 3, with a comma only between
            // entries. Any other type returns "".
            if (gouGreen.GetComponent<UISprite>().alpha > 0)
            {
                value += "1";
            }
            if (gouBlue.GetComponent<UISprite>().alpha > 0)
            {
                if (value == "")
                {
                    value += "2";
                }
                else
                {
                    value += ",2";
                }
            }
            if (gouPurple.GetComponent<UISprite>().alpha > 0)
            {
                if (value == "")
                {
                    value += "3";
                }
                else
                {
                    value += ",3";
                }
            }
        }
        return value;
    }


    private void onStepChange() //订阅折叠菜单值改变脚本
    {
        showComposeInfo();
    }

    //获取最新的颜色文本设置
    private string getColorType(string str)
    {
        string value = "";
        // The string stored under the literal key ending in ".{0}" is used as a format with str,
        // and the result is looked up again as the final key.
        value = Manager.Language.GetString(string.Format(Manager.Language.GetString("NewEquipMergePanel.getColorType.{0}"),str));
        return value;
    }

    //-------------------------------------动画-------------------------------

    // 播放炼装动画，动画效果->3个小spliteAnimation  -  ->bigSpliteAniamtion          
    public void ComposeMovie()
    {
        // 先翻 小
        CancelInvoke("delayShowItem");
        for (int i = 0; i < smallLightList.Count; i++)
        {
            UISpriteAnimation sLight = smallLightList[i];
            sLight.gameObject.SetActive(true);
            sLight.ResetToBeginning();
            sLight.Play();
        }

        // The big light starts at the same time as the small ones. Its finish hides all four, and
        // the award panel appears after 0.5 seconds.
        delayShowMovie();

        Invoke("delayShowItem", 0.5f);
    }
    private void delayShowMovie()
    {
        bigLight.gameObject.SetActive(true);
        bigLight.ResetToBeginning();
        bigLight.Play();
        // Cleared before adding so that replays do not stack finish handlers.
        bigLight.onFinished.Clear();
        EventDelegate.Add(bigLight.onFinished, delegate
        {
            for (int i = 0; i < smallLightList.Count; i++)
            {
                UISpriteAnimation sLight = smallLightList[i];
                sLight.gameObject.SetActive(false);
            }
            bigLight.gameObject.SetActive(false);
        });
    }
    private void delayShowItem()
    {
        // The three required-item objects are hidden before the award panel opens.
        item1.SetActive(false);
        item2.SetActive(false);
        item3.SetActive(false);
        AwardPanelMovie();
    }

    public void AwardPanelMovie()
    {
        SoundUtils.PlaySFX("win");
        awardPanel.show(Data.equip.getItemInfo);
        awardPanel.gameObject.SetActive(true);

        // Resets the panel to its start pose before tweening: the background is flattened to zero
        // height and the info strip placed at x -637.
        awardPanel.mBg.transform.localScale = new Vector3(1, 0, 0);
        awardPanel.infoBg.transform.localPosition = new Vector3(-637, 125, 0);
        awardPanel.effect1.gameObject.SetActive(false);
        awardPanel.effect2.gameObject.SetActive(false);
        awardPanel.effectRound.SetActive(false);
        awardPanel.effectStar.gameObject.SetActive(false);
        TweenScale twsBg = MovieUtils.getComponent<TweenScale>(awardPanel.mBg);
        twsBg.delay = 0;
        twsBg.duration = 0.3f;
        twsBg.from = new Vector3(1, 0, 0);
        twsBg.to = new Vector3(1, 1, 1);
        twsBg.ResetToBeginning();
        twsBg.PlayForward();

        // Cleared so that a replay does not run an earlier chain again. The chain is: the
        // background scales open in 0.3 seconds, the info strip slides to x 0 in 0.2 seconds, and
        // then the quality effects start.
        twsBg.onFinished.Clear();
        EventDelegate.Add(twsBg.onFinished, delegate
        {
            TweenPosition twpBg = MovieUtils.getComponent<TweenPosition>(awardPanel.infoBg);
            twpBg.delay = 0;
            twpBg.duration = 0.2f;
            twpBg.from = new Vector3(-637, 125, 0);
            twpBg.to = new Vector3(0, 125, 1);
            twpBg.ResetToBeginning();
            twpBg.PlayForward();

            twpBg.onFinished.Clear();
            EventDelegate.Add(twpBg.onFinished, delegate
            {
                // The ring sprite is picked by quality minus one. For example, effect_base 3 gives
                // "magicr2". It grows from 0.01 scale.
                if (Data.equip.getItemInfo.baseInfo.effect_base >= 1)
                {
                    awardPanel.effect1.gameObject.SetActive(true);
                    awardPanel.effect2.gameObject.SetActive(true);
                    awardPanel.effectRound.SetActive(true);
                    awardPanel.effectRound.GetComponent<UISprite>().spriteName = "magicr" + (Data.equip.getItemInfo.baseInfo.effect_base - 1);
                    awardPanel.effectRound.transform.localScale = new Vector3(0.01f, 0.01f, 1);
                    TweenScale tws = awardPanel.effectRound.GetComponent<TweenScale>();
                    tws.duration = 0.3f;
                    tws.delay = 0;
                    tws.enabled = true;
                    tws.ResetToBeginning();
                    tws.PlayForward();

                    awardPanel.effect1.ResetToBeginning();
                    awardPanel.effect1.Play();
                    EventDelegate.Add(awardPanel.effect1.onFinished, delegate
                    {
                        awardPanel.effect1.gameObject.SetActive(false);
                    }, true);

                    // Cancelling before scheduling keeps only one pending effect2 start, 0.2
                    // seconds after effect1.
                    CancelInvoke("showEffect2");
                    Invoke("showEffect2", 0.2f);
                }
            }, true);
        }, true);

        // The star effect plays at the same time as the tween chain, from the start. Its one-shot
        // finish handler hides it.
        awardPanel.effectStar.gameObject.SetActive(true);
        awardPanel.effectStar.ResetToBeginning();
        awardPanel.effectStar.Play();
        EventDelegate.Add(awardPanel.effectStar.onFinished, delegate
        {
            awardPanel.effectStar.gameObject.SetActive(false);
        }, true);
    }
    private void showEffect2()
    {
        awardPanel.effect2.ResetToBeginning();
        awardPanel.effect2.Play();
        EventDelegate.Add(awardPanel.effect2.onFinished, delegate
        {
            awardPanel.effect2.gameObject.SetActive(false);
        }, true);
    }

    // tipSign
    private void showEquipTip(object value)
    {
        // The bound value is cast to int, so "hasMergyNew" must hold an int.
        tipSign.show((int)value);
    }

}
