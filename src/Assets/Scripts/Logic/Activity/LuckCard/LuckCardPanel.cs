/*
 * Drives the lucky-card activity screen: it requests the activity state when enabled, copies
 * server replies into Data.activity.luckCard and its labels, and sends draw, payment and explore
 * requests from button clicks. Socket callbacks are registered in OnEnable and removed in
 * OnDisable, which also cancels every pending Invoke on this component. A draw reply (onNotify)
 * updates price, bonus progress and the scrolling log, shakes the ball, and opens cardPanel 0.7 s
 * later; onWish refreshes the wish items and closes the card movie. The explore click and a search
 * reply both end in a LuckCard_shop request, and onShop hands that answer to explorePanel with
 * flags set beforehand.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using LitJson;
using DG.Tweening;

public class LuckCardPanel : BaseMonoBehaviour
{
	public GameObject closeBtn;
	public GameObject choseBtn;
	public GameObject exploreBtn;
	public GameObject package1;
	public GameObject package2;
	public GameObject package3;
	public GameObject package4;
	public UISprite progress;
	public Transform itemGrid;
	public Transform logsGrid;

	public GameObject Qiu;
	public GameObject stars;
	public GameObject endSign;

	public LuckCardCardPanel cardPanel;
    public LuckCardExplorePanel explorePanel;

    /// <summary>
    /// One entry per wishItemN child of itemGrid, in name order; show and onWish fill it by the
    /// same index as wishList.
    /// </summary>
    private List<LuckCardItem> itemList;
    /// <summary>
    /// Labels tipTxt1..tipTxtN under logsGrid; showLogList fills at most this many of the log
    /// entries.
    /// </summary>
    private List<UILabel> logsList;
    /// <summary>
    /// Last draw reply; showLogsUpdate reads its res and level, and showCardPanel opens cardPanel
    /// only once it is set.
    /// </summary>
    private LuckCardNotify _info;
    /// <summary>
    /// Set just before an explore-button LuckCard_shop request and cleared in onShop, so only that
    /// reply reaches explorePanel with this flag true.
    /// </summary>
    private bool exploreAnim = false;
    /// <summary>
    /// Set together with searchType and reslist in onSearch, passed to explorePanel by the
    /// following onShop and then cleared.
    /// </summary>
    private bool SearchAnim = false;
    private int searchType;
    private List<string> reslist;
    /// <summary>
    /// Level setting loaded in show(); the explore button compares the role level against its
    /// value, so that check relies on a getinfo reply having been shown first.
    /// </summary>
    private setting_info act_luck_card_level;

    // txt
    public UILabel package1Txt,package2Txt,package3Txt,package4Txt,ticketNumTxt,priceTxt,lastResTxt,limitTxt,
    downTipTxt,voucherTxt;
    private UILabel describeTxt,titleTxt,bonusTxt,hundredTxt,twohundredTxt,threehundredTxt,fivehundredTxt,getTxt,drawTxt,exploreTxt,
    upperlimitTxt,numTxt,tipTxt;

    /// <summary>
    /// Caches label children by fixed hierarchy paths, then fills them; Awake calls this first
    /// because InitDefaultUIlabel and showCheckItem write to these labels.
    /// </summary>
    void InitPanel() {
        describeTxt = transform.FindChild("BG/describeTxt").GetComponent<UILabel>();
        titleTxt = transform.FindChild("BG/titleTxt").GetComponent<UILabel>();
        bonusTxt = transform.FindChild("BG/bonusTxt").GetComponent<UILabel>();
        hundredTxt = transform.FindChild("progress/package1/hundredTxt").GetComponent<UILabel>();
        twohundredTxt = transform.FindChild("progress/package2/twohundredTxt").GetComponent<UILabel>();
        threehundredTxt = transform.FindChild("progress/package3/threehundredTxt").GetComponent<UILabel>();
        fivehundredTxt = transform.FindChild("progress/package4/fivehundredTxt").GetComponent<UILabel>();
        getTxt = transform.FindChild("choseBtn/getTxt").GetComponent<UILabel>();
        drawTxt = transform.FindChild("choseBtn/drawTxt").GetComponent<UILabel>();
        exploreTxt = transform.FindChild("exploreBtn/exploreTxt").GetComponent<UILabel>();
        upperlimitTxt = transform.FindChild("endSign/upperlimitTxt").GetComponent<UILabel>();
        numTxt = transform.FindChild("exploreBtn/numTxt").GetComponent<UILabel>();
        tipTxt = transform.FindChild("tipTxt").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }

    /// <summary>
    /// Static texts whose format arguments are literals here, not values from Cache; show() does
    /// not refresh them, though showCheckItem may later replace drawTxt.
    /// </summary>
    void InitDefaultUIlabel() {
        describeTxt.text = Manager.Language.GetString("LuckCardPanel.describeTxt");
        titleTxt.text = Manager.Language.GetString("LuckCardPanel.titleTxt");
        bonusTxt.text = string.Format(Manager.Language.GetString("LuckCardPanel.bonusTxt"), 10, 3, 2, 1.5, 1);
        hundredTxt.text = string.Format(Manager.Language.GetString("LuckCardPanel.hundredTxt"), 90);
        twohundredTxt.text = string.Format(Manager.Language.GetString("LuckCardPanel.hundredTxt"), 180);
        threehundredTxt.text = string.Format(Manager.Language.GetString("LuckCardPanel.hundredTxt"), 270);
        fivehundredTxt.text = string.Format(Manager.Language.GetString("LuckCardPanel.hundredTxt"), 450);
        getTxt.text = string.Format(Manager.Language.GetString("LuckCardPanel.lastResTxt"), 10);
        drawTxt.text = string.Format(Manager.Language.GetString("LuckCardPanel.drawTxt"), 1);
        exploreTxt.text = Manager.Language.GetString("LuckCardPanel.exploreTxt");
        upperlimitTxt.text = Manager.Language.GetString("LuckCardPanel.upperlimitTxt");
        numTxt.text = string.Format(Manager.Language.GetString("LuckCardPanel.numTxt"), 33);
        tipTxt.text = string.Format(Manager.Language.GetString("LuckCardPanel.tipTxt"), 60);
    }

    public void Awake()
    {
        InitPanel();
        itemList = new List<LuckCardItem>();
        logsList = new List<UILabel>();
        // Expects children named wishItem1..wishItemN with no gaps, N being the child count, since
        // each name is looked up directly and GetComponent is called on the result.
        for (int i = 0; i < itemGrid.childCount;i++) {
            LuckCardItem item = itemGrid.Find(string.Format("wishItem{0}" , i+1)).GetComponent<LuckCardItem>();
            itemList.Add(item);
            // Clicking a wish item only plays its shake animation; ShakeAnim receives the clicked
            // object itself.
            UIEventListener.Get(item.gameObject).onClick = ShakeAnim;
        }
        for (int i = 0; i < logsGrid.childCount; i++)
        {
            UILabel log = logsGrid.Find(string.Format("tipTxt{0}", i + 1)).GetComponent<UILabel>();
            logsList.Add(log);
        }


        // The ball shakes and the stars restart: turning the object off and on again reruns the
        // OnEnable handlers beneath it even when it was already active.
        UIEventListener.Get(Qiu).onClick = (go) =>
        {
            ShakeAnim(Qiu);
            stars.SetActive(false);
            stars.SetActive(true);
        };
        // All three buttons share onClick, which tells them apart by reference.
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(choseBtn).onClick = onClick;
        UIEventListener.Get(exploreBtn).onClick = onClick;

        // Press and release drive the reward tooltip, so it stays up only while the package is
        // held.
        UIEventListener.Get(package1).onPress = onPress;
        UIEventListener.Get(package2).onPress = onPress;
        UIEventListener.Get(package3).onPress = onPress;
        UIEventListener.Get(package4).onPress = onPress;
    }

    public void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            BaseMonoBehaviour.main.hideLuckCardPanel();
            BaseMonoBehaviour.main.showIndexPanel();
        }
        else if (go == choseBtn)
        {
            // The draw either spends the required item or, when the bag holds none of it or req
            // does not parse to an item, starts a purchase instead.
            ItemInfo reqItem  = ResInfo.str2item(Data.activity.luckCard.req);
            long itemCount = 0;
            if(reqItem!=null){
                itemCount = Data.bag.getItemCount(reqItem.sysid);
            }
            if(itemCount==0){                
                pay_info pay = (pay_info)Cache.PayInfo[Data.activity.luckCard.pay_id];
                // The price string is parsed and sent in hundredths: a price of "6" becomes 600.
                // The order tag joins pay id, login channel and server id with '|'.
                Manager.pay(float.Parse(pay.price) * 100, pay.name, pay.id + "|" + Manager.loginMsg.channel + "|" + Data.role.server_id, pay.id + "", pay);
            }else{
                JsonData data = new JsonData();
                data["id"] = Data.activity.luckCard.id;
                // Holding the item, the draw is requested by activity id alone.
                Socket.Send(CMD.LuckCard_start, data);
            }
        }
        else if (go == exploreBtn) {
            // The setting value is stored as a string and converted on each click; below that
            // level only a tip is shown and nothing is sent.
            if (Data.role.level >= System.Convert.ToInt32(act_luck_card_level.value))
            {
                // Marks the coming onShop reply as caused by this click, so explorePanel receives
                // true for its explore flag.
                exploreAnim = true;
                Socket.Send(CMD.LuckCard_shop);
            }
            else {
                Tip.show(Manager.Language.GetString("LuckCardPanel.Tip"), 20);
            }
        }
    }

    /// <summary>
    /// Keys 1 to 4 of ActLuckCardBonusList match package1..package4; the tooltip shows the bonus
    /// threshold num and the reward amount parsed from res. state true shows it, false hides it;
    /// any other object yields an empty string.
    /// </summary>
    void onPress(GameObject go, bool state) {
        string str = string.Empty;
        if (go == package1){
            act_luck_card_bonus info  = (act_luck_card_bonus)Cache.ActLuckCardBonusList[1];
            ItemInfo item = ResInfo.str2item(info.res);
            str = string.Format(Manager.Language.GetString("LuckCardPanel.str"), info.num, item.num);
        }
        else if (go == package2){
            act_luck_card_bonus info  = (act_luck_card_bonus)Cache.ActLuckCardBonusList[2];
            ItemInfo item = ResInfo.str2item(info.res);
            str = string.Format(Manager.Language.GetString("LuckCardPanel.str"), info.num, item.num);
        }
        else if (go == package3){
            act_luck_card_bonus info  = (act_luck_card_bonus)Cache.ActLuckCardBonusList[3];
            ItemInfo item = ResInfo.str2item(info.res);
            str = string.Format(Manager.Language.GetString("LuckCardPanel.str"), info.num, item.num);
        }
        else if (go == package4){
            act_luck_card_bonus info  = (act_luck_card_bonus)Cache.ActLuckCardBonusList[4];
            ItemInfo item = ResInfo.str2item(info.res);
            str = string.Format(Manager.Language.GetString("LuckCardPanel.str"), info.num, item.num);
        }
        if(state) UITooltip.Show(str);
        else UITooltip.Hide();
    }


    public void OnEnable() {
        // Handlers are registered before getinfo is sent so the reply finds its callback; all of
        // it is skipped when Socket evaluates false.
        if (Socket)
        {
            Socket.addCallBack(CMD.LuckCard_getinfo, onGetInfo);
            Socket.addCallBack(CMD.LuckCard_wish, onWish);
            Socket.addCallBack(CMD.LuckCard_shop, onShop);
            Socket.addCallBack(CMD.LuckCard_search, onSearch);
            Socket.addCallBack(CMD.LuckCard_notify, onNotify);
            Socket.Send(CMD.LuckCard_getinfo, null);
        }
    }

    public void OnDisable()
    {
        if (Socket) {
            Socket.removeCallBack(CMD.LuckCard_getinfo, onGetInfo);
            Socket.removeCallBack(CMD.LuckCard_wish, onWish);
            Socket.removeCallBack(CMD.LuckCard_shop, onShop);
            Socket.removeCallBack(CMD.LuckCard_search, onSearch);
            Socket.removeCallBack(CMD.LuckCard_notify, onNotify);
            
        }
        // Stops every repeating or delayed call on this component: the log roll, the wind shake
        // and a pending showCardPanel.
        CancelInvoke();
    }

    //获取抽抽乐信息
    void onGetInfo(JsonData msg) {
        // The activity data must be filled before show(), which reads all its fields from it.
        Data.activity.initLuckCard(msg["data"]);
        show();
    }
    //许愿
    void onWish(JsonData msg) {
        // Builds the new wish from the reply's type and text plus the local role name and quality.
        ActivityData.LuckCardWishInfo info = new ActivityData.LuckCardWishInfo();
        info.type = (int)msg["data"]["type"];
        info.text = msg["data"]["text"].ToString();
        info.role_name = Data.role.role_name;
        info.quality = Data.role.quality;
        // Newest wish goes to the front and the last one is dropped, so the list length, and so
        // the item slots it fills, stay the same.
        Data.activity.luckCard.wishList.Insert(0 ,info);
        //清除最后一条5条数据以内
        Data.activity.luckCard.wishList.RemoveAt(Data.activity.luckCard.wishList.Count - 1);
		// Entries map one-to-one to itemList by index.
		for(int i = 0 ; i < Data.activity.luckCard.wishList.Count ; i++){
			itemList[i].show(Data.activity.luckCard.wishList[i]);
		}

        cardPanel.CloseMovie();
    }
    //抽卡反馈
    void onShop(JsonData msg){
        // Flags are passed and then cleared, so a later shop reply that no explore click or search
        // preceded reaches explorePanel with both false.
        LuckCardShop info = JsonMapper.ToObject<LuckCardShop>(msg["data"].ToJson());
        explorePanel.show(info , exploreAnim , SearchAnim , searchType , reslist);
        exploreAnim = false;
        SearchAnim = false;
    }
    //祈祷反馈
    void onSearch(JsonData msg)
    {
        // Stores the search result for the next onShop, then asks for the shop state so
        // explorePanel is redrawn with it.
        SearchAnim = true;
        searchType = (int)msg["data"]["type"];

        reslist = new List<string>();
        // reslist is rebuilt on each search from the reply's string array.
        for (int i = 0; i < msg["data"]["reslist"].Count; i++)
        {
            reslist.Add(msg["data"]["reslist"][i].ToString());
        }
        Socket.Send(CMD.LuckCard_shop);
    }
    //抽卡返回
    void onNotify(JsonData msg) {
        // Disabled until showCardPanel runs, so the draw button cannot be used again during the
        // ball animation.
        choseBtn.GetComponent<UIButton>().isEnabled = false;
        LuckCardNotify info = JsonMapper.ToObject<LuckCardNotify>(msg["data"].ToJson());
        _info = info;
        Data.activity.luckCard.id = info.id;
        Data.activity.luckCard.req = info.req;
        // A nonzero pay_id means another paid draw follows; its price and next reward are stored
        // and shown. Zero ends the activity: the draw button is hidden and the end sign shown.
        if (info.pay_id != 0)
        {
            Data.activity.luckCard.pay_id = info.pay_id;
            Data.activity.luckCard.res = info.next_res;
            Data.activity.luckCard.res_extra = info.res_extra;
            pay_info pay = (pay_info)Cache.PayInfo[Data.activity.luckCard.pay_id];
            // Unlike show(), the price label here gets "Draw" appended.
            priceTxt.text = PayProduct.getPrize(pay)+"Draw";
            lastResTxt.text = string.Format(Manager.Language.GetString("LuckCardPanel.lastResTxt"), ResInfo.str2item(Data.activity.luckCard.res).num);
        }
        else {
            Data.activity.luckCard.pay_id = 0;
            choseBtn.SetActive(false);
            endSign.SetActive(true);
		}
        showCheckItem();

        // count must be stored before showGift, which reads it for the package tints and the
        // progress bar.
        Data.activity.luckCard.count = info.count;
        showGift();
        showLogsUpdate();
        ShakeAnim(Qiu);
        stars.SetActive(false);
        stars.SetActive(true);
        // The 0.7 s delay lets the ball shake play before cardPanel opens; OnDisable cancels it if
        // the panel closes first.
        Invoke ("showCardPanel", 0.7f);
    }

    /// <summary>
    /// Returns early when req does not parse to an item. Otherwise shows the coupon count with the
    /// current price; a nonzero count switches drawTxt to the get text, and nothing here switches
    /// it back.
    /// </summary>
    void showCheckItem() {
        ItemInfo reqItem = ResInfo.str2item(Data.activity.luckCard.req);
        if(reqItem == null){
            return;
        }
        long itemCount = Data.bag.getItemCount(reqItem.sysid);
        pay_info pay = (pay_info)Cache.PayInfo[Data.activity.luckCard.pay_id];
        voucherTxt.text = "Coupon" + PayProduct.getPrize(pay) + "x" + itemCount.ToString();
        if(itemCount != 0){
            drawTxt.text = Manager.Language.GetString("BtnGet");
        }
    }

    void showLogsUpdate() {
        // This local list shadows the itemList field. score is the gold amount among the drawn
        // rewards: with several gold entries the last wins, with none it stays 0.
        List<ItemInfo> itemList = ResInfo.str2itemList(_info.res);
        long score = 0;
        for (int i = 0; i < itemList.Count;i++){
            if (itemList[i].sysid == "gold") {
                score = itemList[i].num;
            }
        }
        string lukype = string.Empty;
        // Draw level 5 maps to lucky1, down to level 1 mapping to lucky5; any other level leaves
        // the text empty.
        switch (_info.level)
        {
            case 5:
                lukype = Manager.Language.GetString("LuckCardPanel.jiStr.lucky1");
                break;
            case 4:
                lukype = Manager.Language.GetString("LuckCardPanel.jiStr.lucky2");
                break;
            case 3:
                lukype = Manager.Language.GetString("LuckCardPanel.jiStr.lucky3");
                break;
            case 2:
                lukype = Manager.Language.GetString("LuckCardPanel.jiStr.lucky4");
                break;
            case 1:
                lukype = Manager.Language.GetString("LuckCardPanel.jiStr.lucky5");
                break;
            default:
                break;
        }

        string choicetimes = string.Empty;
        // pay_id holds the value onNotify just stored: 13 and 14 pick their own labels, 0 picks
        // sign3, and any other id leaves the text empty.
        switch (Data.activity.luckCard.pay_id)
        {
            case 13:
                choicetimes = Manager.Language.GetString("LuckCardPanel.choicetimes.sign1");
                break;
            case 14:
                choicetimes = Manager.Language.GetString("LuckCardPanel.choicetimes.sign2");
                break;
            case 0:
                choicetimes = Manager.Language.GetString("LuckCardPanel.choicetimes.sign3");
                break;
            default:
                break;
        }

        string logtxt = string.Format(Manager.Language.GetString("LuckCardPanel.log") , HeroConstants.getHeroName(Data.role.role_name,Data.role.quality),choicetimes , lukype , score);
        // With three or fewer entries the new line is appended and shown without scrolling. From
        // four on it is inserted at index 4, right after the first four entries, and the roll
        // restarts: [a,b,c,d,e] plus x becomes [a,b,c,d,x,e].
        if (Data.activity.luckCard.logsList.Count <= 3)
        {
			Data.activity.luckCard.logsList.Add(logtxt);
			showLogList();
        }
        else {
            Data.activity.luckCard.logsList.Insert(4, logtxt);
            //滚动条目
            CancelInvoke("RollLogList");
            // Cancelling first keeps a single repeating roll; the direct call rotates once now,
            // then the roll repeats every second after a one-second wait.
            RollLogList();
            InvokeRepeating("RollLogList", 1, 1.0f);
        }
    }

    void showCardPanel() {
        // Does nothing before any draw reply has arrived; otherwise opens the card view with that
        // reply and re-enables drawing.
        if (_info != null) {
            cardPanel.show(_info);
            choseBtn.GetComponent<UIButton>().isEnabled = true;
        }
    }

    /// <summary>
    /// Rotates the log data by one, [a,b,c,d,e] becoming [b,c,d,e,a], then redraws. Every caller
    /// reaches it with more than four entries.
    /// </summary>
    void RollLogList()
    {
        string logs_label = Data.activity.luckCard.logsList[0];
        Data.activity.luckCard.logsList.Add(logs_label);
        Data.activity.luckCard.logsList.RemoveAt(0);
        showLogList();
    }

    /// <summary>
    /// Hides every label first so a shorter list leaves no stale text, then fills labels in order
    /// up to whichever count is smaller.
    /// </summary>
    void showLogList() {
        //清除
        for (int i = 0; i < logsList.Count;i++){
            logsList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < Data.activity.luckCard.logsList.Count;i++){
            if (i >= logsList.Count){
                //更多数据时
                break;
            }
            logsList[i].gameObject.SetActive(true);
            logsList[i].text = Data.activity.luckCard.logsList[i];
        }
    }

    void showGift() {
        // A package is tinted white once count reaches its threshold num and grey (0.6) before
        // that.
        package1.GetComponent<UISprite>().color = ((act_luck_card_bonus)Cache.ActLuckCardBonusList[1]).num <= Data.activity.luckCard.count? Color.white : new Color(0.6f, 0.6f, 0.6f);
        package2.GetComponent<UISprite>().color = ((act_luck_card_bonus)Cache.ActLuckCardBonusList[2]).num <= Data.activity.luckCard.count ? Color.white : new Color(0.6f, 0.6f, 0.6f);
        package3.GetComponent<UISprite>().color = ((act_luck_card_bonus)Cache.ActLuckCardBonusList[3]).num <= Data.activity.luckCard.count ? Color.white : new Color(0.6f, 0.6f, 0.6f);
        package4.GetComponent<UISprite>().color = ((act_luck_card_bonus)Cache.ActLuckCardBonusList[4]).num <= Data.activity.luckCard.count ? Color.white : new Color(0.6f, 0.6f, 0.6f);

        // The bar fills linearly up to a count of 500: 250 gives 0.5.
        progress.fillAmount = Data.activity.luckCard.count / 500f;
    }

    public void show()
    {

		for(int i = 0 ; i < Data.activity.luckCard.wishList.Count ; i++){
			itemList[i].show(Data.activity.luckCard.wishList[i]);
		}
        // Five or more log entries start the one-second roll; four or fewer are shown as they are.
        if (Data.activity.luckCard.logsList.Count <= 4)
        {
			showLogList();
        }
        else {
            RollLogList();
            InvokeRepeating("RollLogList", 1, 1.0f);
        }

        
        // All four labels share the package1Txt format, each filled with its own threshold.
        package1Txt.text = string.Format(Manager.Language.GetString("LuckCardPanel.package1Txt"), ((act_luck_card_bonus)Cache.ActLuckCardBonusList[1]).num);
        package2Txt.text = string.Format(Manager.Language.GetString("LuckCardPanel.package1Txt"), ((act_luck_card_bonus)Cache.ActLuckCardBonusList[2]).num);
        package3Txt.text = string.Format(Manager.Language.GetString("LuckCardPanel.package1Txt"), ((act_luck_card_bonus)Cache.ActLuckCardBonusList[3]).num);
        package4Txt.text = string.Format(Manager.Language.GetString("LuckCardPanel.package1Txt"), ((act_luck_card_bonus)Cache.ActLuckCardBonusList[4]).num);
        showGift();

        // Same end-of-activity rule as onNotify: pay_id 0 hides the draw button and shows the end
        // sign.
        if (Data.activity.luckCard.pay_id != 0)
        {
            pay_info pay = (pay_info)Cache.PayInfo[Data.activity.luckCard.pay_id];
            priceTxt.text = PayProduct.getPrize(pay);
            lastResTxt.text = string.Format(Manager.Language.GetString("LuckCardPanel.lastResTxt"), ResInfo.str2item(Data.activity.luckCard.res).num);
        }
        else
        {
            choseBtn.SetActive(false);
            endSign.SetActive(true);
        }
        showCheckItem();
        //道具数量
        ticketNumTxt.text = string.Format(Manager.Language.GetString("LuckCardPanel.numTxt"), Data.bag.getItemCount("luck_ticket"));

        // Both texts below show the required level taken from this setting.
        act_luck_card_level = (setting_info)Cache.SettingInfo["act_luck_card_level"];
        limitTxt.text = string.Format(Manager.Language.GetString("LuckCardPanel.limitTxt"), act_luck_card_level.value);
        downTipTxt.text = string.Format(Manager.Language.GetString("LuckCardPanel.tipTxt"), act_luck_card_level.value);

        //摇动几个球
        CancelInvoke("showWindShake");
        // Cancelling first keeps one repeating wind shake even when show() runs again; it starts
        // after 1 s and repeats every 5 s.
        InvokeRepeating("showWindShake", 1, 5f);
    }

    /// <summary>
    /// Picks up to three wish items uniformly: walking from the last item, each is chosen with
    /// probability remaining picks divided by items left. When those are equal the chance reaches
    /// 1, so with at least three items exactly three shake, and with fewer all of them do. With 5
    /// items the last is chosen at 3/5; if so, the next needs 2/4. Chosen items start 0, 1 and 2 s
    /// apart.
    /// </summary>
    void showWindShake() {
        int wisperCount = 3;
        float delay = 0f;

        for (int i = itemList.Count; i > 0; i--)
        {
            float percent = (float)wisperCount / i;
            if (UnityEngine.Random.value <= percent)
            {
                wisperCount--;
                WindShake(itemList[i - 1].gameObject,delay);
                delay += 1f;
                if (wisperCount == 0) {
                    break;
                }
            }
        }

    }
    /// <summary>
    /// Swings go around Z 0→9→0→6→0→3→0 degrees, 2.4 s after the delay, each step queued from the
    /// previous step's onFinished as a one-shot delegate so it runs once. The panel's own rotation
    /// is reset before and after. Unlike ShakeAnim, the collider is left enabled.
    /// </summary>
    void WindShake(GameObject go , float delay) {
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        TweenRotation tr = MovieUtils.getComponent<TweenRotation>(go);
        tr.delay = delay;
        tr.duration = 0.45f;
        tr.from = new Vector3(0, 0, 0);
        tr.to = new Vector3(0, 0, 9);
        tr.ResetToBeginning();
        tr.PlayForward();
        EventDelegate.Add(tr.onFinished, delegate () {
            tr.delay = 0;
            tr.duration = 0.45f;
            tr.from = new Vector3(0, 0, 9);
            tr.to = new Vector3(0, 0, 0);
            tr.ResetToBeginning();
            tr.PlayForward();
            EventDelegate.Add(tr.onFinished, delegate () {
                tr.delay = 0;
                tr.duration = 0.4f;
                tr.from = new Vector3(0, 0, 0);
                tr.to = new Vector3(0, 0, 6);
                tr.ResetToBeginning();
                tr.PlayForward();
                EventDelegate.Add(tr.onFinished, delegate () {
                    tr.delay = 0;
                    tr.duration = 0.4f;
                    tr.from = new Vector3(0, 0, 6);
                    tr.to = new Vector3(0, 0, 0);
                    tr.ResetToBeginning();
                    tr.PlayForward();
                    EventDelegate.Add(tr.onFinished, delegate () {
                        tr.delay = 0;
                        tr.duration = 0.35f;
                        tr.from = new Vector3(0, 0, 0);
                        tr.to = new Vector3(0, 0, 3);
                        tr.ResetToBeginning();
                        tr.PlayForward();
                        EventDelegate.Add(tr.onFinished, delegate () {
                            tr.delay = 0;
                            tr.duration = 0.35f;
                            tr.from = new Vector3(0, 0, 3);
                            tr.to = new Vector3(0, 0, 0);
                            tr.ResetToBeginning();
                            tr.PlayForward();
                            EventDelegate.Add(tr.onFinished, delegate () {
                                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                            }, true);
                        }, true);
                    }, true);
                }, true);
            }, true);
        }, true);
    }


    /// <summary>
    /// Damped swing 0→9→-9→6→-6→3→-3→0 degrees around Z, 2.3 s in total. The BoxCollider stays off
    /// until the last step so clicks cannot restart the swing midway; the object must have one.
    /// Each step clears onFinished before queuing the next, dropping delegates left from an earlier
    /// shake on the same tween.
    /// </summary>
    void ShakeAnim(GameObject go){
		//临时禁用碰撞盒
		go.GetComponent<BoxCollider>().enabled = false;
		transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		TweenRotation tr = MovieUtils.getComponent<TweenRotation>(go);
        tr.delay = 0;
        tr.duration = 0.2f;
        tr.from = new Vector3(0, 0, 0);
        tr.to = new Vector3(0, 0, 9);
        tr.ResetToBeginning();
        tr.PlayForward();
		tr.onFinished.Clear();

        EventDelegate.Add(tr.onFinished, delegate () {
			tr.delay = 0;
			tr.duration = 0.5f;
			tr.from = new Vector3(0,0,9);
			tr.to = new Vector3(0,0,-9);
			tr.ResetToBeginning();
			tr.PlayForward();
			tr.onFinished.Clear();

			EventDelegate.Add(tr.onFinished, delegate () {
				tr.delay = 0;
				tr.duration = 0.4f;
				tr.from = new Vector3(0,0,-9);
				tr.to = new Vector3(0,0,6);
				tr.ResetToBeginning();
				tr.PlayForward();
				tr.onFinished.Clear();

				EventDelegate.Add(tr.onFinished, delegate () {
					tr.delay = 0;
					tr.duration = 0.3f;
					tr.from = new Vector3(0,0,6);
					tr.to = new Vector3(0,0,-6);
					tr.ResetToBeginning();
					tr.PlayForward();
					tr.onFinished.Clear();

					EventDelegate.Add(tr.onFinished, delegate () {
						tr.delay = 0;
						tr.duration = 0.4f;
						tr.from = new Vector3(0,0,-6);
						tr.to = new Vector3(0,0,3);
						tr.ResetToBeginning();
						tr.PlayForward();
						tr.onFinished.Clear();

						EventDelegate.Add(tr.onFinished, delegate () {
							tr.delay = 0;
							tr.duration = 0.3f;
							tr.from = new Vector3(0,0,3);
							tr.to = new Vector3(0,0,-3);
							tr.ResetToBeginning();
							tr.PlayForward();
							tr.onFinished.Clear();

							EventDelegate.Add(tr.onFinished, delegate () {
								tr.delay = 0;
								tr.duration = 0.2f;
								tr.from = new Vector3(0,0,-3);
								tr.to = new Vector3(0,0,0);
								tr.ResetToBeginning();
								tr.PlayForward();
								tr.onFinished.Clear();

								EventDelegate.Add(tr.onFinished, delegate () {
									go.GetComponent<BoxCollider>().enabled = true;
									transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
								}, true);
							}, true);
						}, true);
					}, true);
				}, true);
			}, true);
		}, true);
    }

    /// <summary>
    /// Shape of the LuckCard_notify data; JsonMapper fills properties by name, so these must equal
    /// the reply's keys. req, res, next_res and res_extra are resource strings parsed through
    /// ResInfo.
    /// </summary>
    public class LuckCardNotify {
        public string req { get; set; }
        public int type { get; set; }
        public int level { get; set; }
        public int id { get; set; }
        public int multi { get; set; }
        public string desc { get; set; }
        public string res { get; set; }
        public int pay_id { get; set; }
        public string next_res { get; set; }
        public string res_extra { get; set; }
        public int count { get; set; }
    }

    /// <summary>
    /// Shape of the LuckCard_shop data, passed whole to explorePanel.
    /// </summary>
    public class LuckCardShop
    {
        public int num { get; set; }
        public string req_1 { get; set; }
        public string req_2 { get; set; }
        public int reqnum { get; set; }
        public string ensure { get; set; }
    }
}
