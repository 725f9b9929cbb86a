/*
 * Drives the summon screen: it sends summon, gift and log requests over the socket and redraws the
 * panel when the matching replies arrive. OnEnable registers the reply handlers and asks for
 * summon info, whose reply runs show() to rebuild the exchangeable-hero slots, prices, free counts
 * and reward buttons. show() also loads the setting records that startCallBack, giftBack and
 * exchangeBack read later, so those handlers depend on an info reply having been handled first.
 * Two repeating timers count down the paid-summon cooldown and the hero exchange window, and
 * OnDisable removes the handlers and stops both timers.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;


public class CallPanel : BaseMonoBehaviour
{
    public GameObject returnBtn;
    public GameObject coinBtn1;
    public GameObject coinBtn2;
    public GameObject goldBtn1;
    public GameObject goldBtn2;
    public GameObject listBtn;
    public RecuitShowPanel showPanel;
    public RecuitNewHeroItem newHero1;
    public RecuitNewHeroItem newHero2;
    public RecuitNewHeroItem newHero3;
    public UIGrid grid;
    public UIButton dailyBtn;
    public UIButton weekendBtn;
    public UIButton chargeBtn;
    public UIButton allBtn;
    public GameObject toChargeBtn;
    public UISprite qualityS2;
    public UISprite qualityG2;
    public UILabel freeTxt;
    public UILabel pointPrizeTxt;
    public UILabel cdTxt;
    public UILabel goldPrizeTxt;
    public UILabel pointTxt;
    public UILabel summonSoulTxt;
    public UILabel getSoul1Txt;
    public UILabel getSoul2Txt;
    public UILabel dailyTxt;
    public UILabel weekendTxt;
    public UILabel chargeTxt;
    public UILabel allTxt;
    public UILabel allDescTxt;
    public UILabel actTimeTxt;
    public TipSign tipNum;
    private UILabel title;
    private UILabel dailyDefaultTxt;
    private UILabel weekendDefaultTxt;
    private UILabel todayDefaultTxt;
    private UILabel allDefaultTxt;
    private UILabel dailyGetedTxt;
    private UILabel weekendGetedTxt;
    private UILabel todayGetedTxt;
    private UILabel allGetedTxt;
    private UILabel dailyBtnTxt;
    private UILabel weekendBtnTxt;
    private UILabel todayBtnTxt;
    private UILabel allBtnTxt;
    private UILabel toChargeTxt;
    private UILabel haveDefaultTxt;
    private UILabel pointDefaultTxt;
    private UILabel mchd1;
    private UILabel mchd2;
    public GameObject tipTxt;

    /// <summary>
    /// Heroes from Cache.HeroList whose can_exchange is 1, sorted by ascending discount; rebuilt on
    /// every show().
    /// </summary>
    private ArrayList heroList;
    /// <summary>
    /// The three slot items in display order; index 0 is newHero1, which reduceActTime reads for
    /// the exchange window. show() may remove trailing slots, and the removal lasts for the life of
    /// this component.
    /// </summary>
    private ArrayList newHeroList;

    /// <summary>
    /// Summon records 1 and 2 from Cache.SummonInfoList, read once in OnEnable; info1 supplies the
    /// point cost and the item counted in pointTxt, info2 the diamond prices.
    /// </summary>
    summon_info info1;
    summon_info info2;
    /// <summary>
    /// Diamond prices for one gold summon (goldPrize1) and a batch (goldPrize2), taken from the
    /// item counts of info2.req_1 and info2.req_10.
    /// </summary>
    long goldPrize1;
    long goldPrize2;
    setting_info summon_batch_num;
    /// <summary>
    /// Set when guide step 150004 finishes; the next summon result then starts step 150005 and
    /// clears the flag.
    /// </summary>
    bool openGuide;
    setting_info summon_normal_res;
    setting_info summon_pro_res;
    setting_info summon_login_daily_res;
    setting_info summon_login_weekend_res;
    setting_info summon_charge_res;
    setting_info summon_everyone_res;
    setting_info summon_everyone_req_num;
    setting_info summon_again_time;

    /// <summary>
    /// Looks up each child label by a fixed hierarchy path; if a child is renamed or missing,
    /// FindChild returns null and the GetComponent call throws. Must run before InitDefaultUIlabel,
    /// which writes into every label found here.
    /// </summary>
    void InitPanel()
    {
        title = transform.FindChild("BG/Label").GetComponent<UILabel>();
        dailyDefaultTxt = dailyTxt.transform.FindChild("Label").GetComponent<UILabel>();
        weekendDefaultTxt = weekendTxt.transform.FindChild("Label").GetComponent<UILabel>();
        todayDefaultTxt = chargeTxt.transform.FindChild("Label").GetComponent<UILabel>();
        allDefaultTxt = allTxt.transform.FindChild("Label").GetComponent<UILabel>();
        dailyGetedTxt = dailyTxt.transform.FindChild("getTxt").GetComponent<UILabel>();
        weekendGetedTxt = weekendTxt.transform.FindChild("getTxt").GetComponent<UILabel>();
        todayGetedTxt = chargeTxt.transform.FindChild("getTxt").GetComponent<UILabel>();
        allGetedTxt = allTxt.transform.FindChild("getTxt").GetComponent<UILabel>();
        dailyBtnTxt = dailyBtn.transform.FindChild("Label").GetComponent<UILabel>();
        weekendBtnTxt = weekendBtn.transform.FindChild("Label").GetComponent<UILabel>();
        todayBtnTxt = chargeBtn.transform.FindChild("Label").GetComponent<UILabel>();
        allBtnTxt = allBtn.transform.FindChild("Label").GetComponent<UILabel>();
        toChargeTxt = toChargeBtn.transform.FindChild("Label").GetComponent<UILabel>();
        haveDefaultTxt = summonSoulTxt.transform.FindChild("Label").GetComponent<UILabel>();
        pointDefaultTxt = transform.FindChild("BG/Sprite/txt").GetComponent<UILabel>();
        mchd1 = getSoul1Txt.transform.FindChild("Label").GetComponent<UILabel>();
        mchd2 = getSoul2Txt.transform.FindChild("Label").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }

    /// <summary>
    /// Fills the static labels with localized text; the three reward rows share the same "BtnGeted"
    /// and "BtnGet" keys.
    /// </summary>
    void InitDefaultUIlabel()
    {
        title.text = Manager.Language.GetString("CallPanel.title");
        dailyGetedTxt.text = Manager.Language.GetString("BtnGeted");
        weekendGetedTxt.text = Manager.Language.GetString("BtnGeted");
        todayGetedTxt.text = Manager.Language.GetString("BtnGeted");
        allGetedTxt.text = Manager.Language.GetString("BtnGeted");
        dailyBtnTxt.text = Manager.Language.GetString("BtnGet");
        weekendBtnTxt.text = Manager.Language.GetString("BtnGet");
        todayBtnTxt.text = Manager.Language.GetString("BtnGet");
        allBtnTxt.text = Manager.Language.GetString("BtnGet");
        toChargeTxt.text = Manager.Language.GetString("BtnRecharge");
        dailyDefaultTxt.text = Manager.Language.GetString("CallPanel.dailyDefaultTxt");
        weekendDefaultTxt.text = Manager.Language.GetString("CallPanel.weekendDefaultTxt");
        todayDefaultTxt.text = Manager.Language.GetString("CallPanel.todayDefaultTxt");
        allDefaultTxt.text = Manager.Language.GetString("CallPanel.allDefaultTxt");
        haveDefaultTxt.text = Manager.Language.GetString("CallPanel.haveDefaultTxt");
        pointDefaultTxt.text = Manager.Language.GetString("CallPanel.pointDefaultTxt");
        mchd1.text = Manager.Language.GetString("CallPanel.mchd");
        mchd2.text = Manager.Language.GetString("CallPanel.mchd");
        tipTxt.GetComponent<UILabel>().text = Manager.Language.GetString("");
    }

    public void Awake()
    {
        // Labels are resolved first so they exist before any click or reply can touch them.
        InitPanel();

        UIEventListener.Get(returnBtn).onClick = OnBtnClick;
        UIEventListener.Get(coinBtn1).onClick = OnBtnClick;
        UIEventListener.Get(coinBtn2).onClick = OnBtnClick;
        UIEventListener.Get(goldBtn1).onClick = OnBtnClick;
        // goldBtn2 goes to its own handler; the goldBtn2 branch in OnBtnClick is never reached
        // through this listener.
        UIEventListener.Get(goldBtn2).onClick = OnBtnTestClick;
        UIEventListener.Get(listBtn).onClick = OnBtnClick;

        UIEventListener.Get(dailyBtn.gameObject).onClick = OnBtnClick;
        UIEventListener.Get(weekendBtn.gameObject).onClick = OnBtnClick;
        UIEventListener.Get(chargeBtn.gameObject).onClick = OnBtnClick;
        UIEventListener.Get(allBtn.gameObject).onClick = OnBtnClick;
        UIEventListener.Get(toChargeBtn).onClick = OnBtnClick;

        // Batch size shown in the confirmation text for the batch gold summon.
        summon_batch_num = (setting_info)Cache.SettingInfo["summon_batch_num"];
        // Order matters: slot i of this list shows heroList[i] in show().
        newHeroList = new ArrayList();
        newHeroList.Add(newHero1);
        newHeroList.Add(newHero2);
        newHeroList.Add(newHero3);
    }

    /// <summary>
    /// Batch gold summon. If tickets plus gold cover goldPrize2, a confirmation dialog is shown and
    /// the request is sent only on confirmation. Otherwise a player at level 10 or above is offered
    /// the recharge panel, and a lower-level player gets the request sent at once with no dialog.
    /// </summary>
    void OnBtnTestClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (Data.role.ticket + Data.role.gold >= goldPrize2)
        {
            DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(
                    Manager.Language.GetString("CallPanel.DiamondsDialog"), summon_batch_num.value, goldPrize2),
                     Data.checkDiamondsTip(DiamondsTip.CallPay10),
                    (boo, check) => 
            {
                if (boo)
                {
                    JsonData obj = new JsonData();
                    obj["type"] = 2;
                    obj["batch"] = 1;
                    Socket.Send(CMD.Tavern_start, obj);
                    // The dialog's checkbox result is recorded under CallPay10 for later
                    // Data.checkDiamondsTip calls.
                    if (check)
                    {
                        Data.addDiamondsTip(DiamondsTip.CallPay10);
                    }
                }
            }, null);
        }
        else if (Data.role.level >= 10)
        {
            Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), Manager.Language.GetString("CallPanel.Dialog"), delegate(bool yes)
            {
                if (yes)
                {
                    main.hideCallPanel();
                    main.showRechargePanel();
                }
            });
        }
        else
        {
            JsonData obj = new JsonData();
            obj["type"] = 2;
            obj["batch"] = 1;
            Socket.Send(CMD.Tavern_start, obj);
        }
    }

    /// <summary>
    /// Dispatches on which GameObject was clicked. Summons go to Tavern_start with type 1 for the
    /// coin summon and 2 for gold, and batch 0 for single or 1 for batch; reward claims go to
    /// Tavern_gift with the type string that giftBack switches on.
    /// </summary>
    void OnBtnClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == returnBtn)
        {
            main.hideCallPanel();
            main.showIndexPanel();
        }
        else if (go == coinBtn1)
        {
            JsonData obj = new JsonData();
            obj["type"] = 1;
            obj["batch"] = 0;
            Socket.Send(CMD.Tavern_start, obj);
        }
        else if (go == coinBtn2)
        {
            JsonData obj = new JsonData();
            obj["type"] = 1;
            obj["batch"] = 1;
            Socket.Send(CMD.Tavern_start, obj);
        }
        else if (go == goldBtn1)
        {
            // A free gold summon skips the price check and dialog and sends at once; only when
            // freenum_2 is 0 is the cost compared against tickets plus gold.
            if (Data.call.freenum_2 == 0)
            {
                if (Data.role.ticket + Data.role.gold >= goldPrize1)
                {
                    DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(
                            Manager.Language.GetString("CallPanel.goldBtn1.DiamondsDialog"), goldPrize1),
                             Data.checkDiamondsTip(DiamondsTip.CallPay),
                            (boo, check) => 
                    {
                        if (boo)
                        {
                            JsonData obj = new JsonData();
                            obj["type"] = 2;
                            obj["batch"] = 0;
                            Socket.Send(CMD.Tavern_start, obj);
                            if (check)
                            {
                                Data.addDiamondsTip(DiamondsTip.CallPay);
                            }
                        }
                    }, null);
                }
                else if (Data.role.level >= 10)
                {
                    Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), Manager.Language.GetString("CallPanel.goldBtn.Dialog"), delegate(bool yes)
                    {
                        if (yes)
                        {
                            main.hideCallPanel();
                            main.showRechargePanel();
                        }
                    });
                }
            }
            else
            {
                JsonData obj = new JsonData();
                obj["type"] = 2;
                obj["batch"] = 0;
                Socket.Send(CMD.Tavern_start, obj);
            }
        }
        else if (go == goldBtn2)
        {

        }
        else if (go == listBtn)
        {
            main.hideCallPanel();
            // The new-hero tip is cleared when the player opens the hero list.
            tipNum.hide();
            main.showHeroListPanel();
        }
        else if (go == dailyBtn.gameObject)
        {
            JsonData obj = new JsonData();
            obj["type"] = "daily";
            Socket.Send(CMD.Tavern_gift, obj);
        }
        else if (go == weekendBtn.gameObject)
        {
            JsonData obj = new JsonData();
            obj["type"] = "weekend";
            Socket.Send(CMD.Tavern_gift, obj);
        }
        else if (go == chargeBtn.gameObject)
        {
            JsonData obj = new JsonData();
            obj["type"] = "charge";
            Socket.Send(CMD.Tavern_gift, obj);
        }
        else if (go == allBtn.gameObject)
        {
            JsonData obj = new JsonData();
            obj["type"] = "all";
            Socket.Send(CMD.Tavern_gift, obj);
        }
        else if (go == toChargeBtn)
        {
            main.hideCallPanel();
            main.showRechargePanel();
        }
    }

    /// <summary>
    /// Socket is checked because the handlers and the request need it; CancelInvoke("reduceTime")
    /// runs either way, so a countdown left from the last display never carries over and show()
    /// restarts it if needed.
    /// </summary>
    void OnEnable()
    {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.Tavern_getinfo, infoCallBack);
            Socket.addCallBack(CMD.Tavern_start, startCallBack);
            Socket.addCallBack(CMD.Tavern_gift, giftBack);
            Socket.addCallBack(CMD.Tavern_exchange, exchangeBack);
            Socket.addCallBack(CMD.Tavern_getlog, logBack);
            // The reply to this request reaches infoCallBack, which builds the whole panel.
            Socket.Send(CMD.Tavern_getinfo, null);

            // Prices and the point cost are computed only on the first enable, because info1 stays
            // set after that.
            if (info1 == null)
            {
                info1 = (summon_info)Cache.SummonInfoList[1];
                info2 = (summon_info)Cache.SummonInfoList[2];
                goldPrize1 = ResInfo.str2item(info2.req_1).num;
                goldPrize2 = ResInfo.str2item(info2.req_10).num;
                pointPrizeTxt.text = ResInfo.str2item(info1.req_10).num + "";
                goldPrizeTxt.text = goldPrize2 + "";
            }
            // The result panel starts hidden each time the screen opens.
            showPanel.gameObject.SetActive(false);
            main.gameGuide.bind(coinBtn1,
                new ArrayList { 80002, 13002 });
            main.gameGuide.bind(returnBtn,
                new ArrayList { 80005, 13003, 150006 });
            main.gameGuide.bind(goldBtn1, 80003);
            main.gameGuide.bind(goldBtn2, 150003);
            main.gameGuide.bind(DiamondsDialog.okBtn.gameObject, 150004);
            // Marks that step 150004 finished, so startCallBack can chain guide step 150005 after
            // the next result animation.
            main.gameGuide.bindFinish(150004, () =>
            {
                openGuide = true;
            });
            // Keeps the soul count label live while the panel is enabled; OnDisable removes this
            // binding.
            Data.role.bind("summon_soul", updateSummonSoul);
        }
        CancelInvoke("reduceTime");
    }

    /// <summary>
    /// Called through the role binding when summon_soul changes; refreshes the count and has each
    /// slot redraw its limit text.
    /// </summary>
    public void updateSummonSoul(object value)
    {
        summonSoulTxt.text = Data.role.summon_soul.ToString();
        foreach (RecuitNewHeroItem item in newHeroList)
        {
            item.showLimitTxt();
        }
    }

    /// <summary>
    /// Stores counters from a summon reply into Data.call, plays the results in showPanel, then
    /// rebuilds the panel. Type 1 updates the coin-summon free count and ensure value; any other
    /// type updates the gold counters, with num stored per batch mode. It reads summon_normal_res
    /// and summon_pro_res, which are assigned only in show().
    /// </summary>
    public void startCallBack(JsonData msg)
    {
        CallData.CallStartInfo obj = Data.call.json2info<CallData.CallStartInfo>(msg["data"]);
        if (obj.type == 1)
        {
            Data.call.freenum_1 = obj.freenum;
            Data.call.ensure_1 = obj.ensure;
        }
        else
        {
            Data.call.freenum_2 = obj.freenum;
            Data.call.ensure_2 = obj.ensure;
            if (obj.batch == 1)
            {
                Data.call.num_2_10 = obj.num;
            }
            else
            {
                Data.call.num_2_1 = obj.num;
            }
        }
        // An expire of 0 in the reply keeps the existing cooldown end time.
        Data.call.expire = obj.expire != 0 ? obj.expire : Data.call.expire;
        // The callback runs after the results are shown; when openGuide is set it binds step
        // 150005 to the new-hero panel's change button (if that panel exists) and shows the step
        // once.
        showPanel.show(obj.list, () =>
        {
            if (openGuide)
            {
                NewHeroPanel panel = main.getNewHeroPanel();
                if (panel != null)
                {
                    main.gameGuide.bind(panel.changeBtn.gameObject, 150005);
                }
                main.gameGuide.showGuide(150005);
                openGuide = false;
            }
        });
        // The first argument is 1 for batch 0 and 9 for batch 1. The second is read from the
        // setting value after its first 14 characters, so Convert.ToInt32 throws if that part is
        // not an integer.
        if (obj.type == 1)
        {
            if (obj.batch == 0)
            {
                showPanel.showSummonTxt(1, Convert.ToInt32(summon_normal_res.value.Substring(14)));
            }
            else
            {
                showPanel.showSummonTxt(9, Convert.ToInt32(summon_normal_res.value.Substring(14)));
            }
        }
        else
        {
            if (obj.batch == 0)
            {
                showPanel.showSummonTxt(1, Convert.ToInt32(summon_pro_res.value.Substring(14)));
            }
            else
            {
                showPanel.showSummonTxt(9, Convert.ToInt32(summon_pro_res.value.Substring(14)));
            }
        }
        show();
    }

    /// <summary>
    /// Loads the server's summon state into Data.call and initializes it before show() reads it.
    /// </summary>
    public void infoCallBack(JsonData msg)
    {
        Data.call.initData(msg["data"]);
        Data.call.init();
        show();
    }

    /// <summary>
    /// Handles an exchange reply: the slot whose hero uid matches sysid gets the new exchange
    /// count, and showPanel plays a single-entry result keyed by that uid. It then stores all_num
    /// and, when it equals the required count from summon_everyone_req_num, marks the shared reward
    /// as claimable (state 1) and shows its button; otherwise only the progress text is updated.
    /// </summary>
    public void exchangeBack(JsonData msg)
    {
        for (int i = 0; i < newHeroList.Count; i++)
        {
            RecuitNewHeroItem item = (RecuitNewHeroItem)newHeroList[i];
            if (item._info.uid == (int)msg["data"]["sysid"])
            {
                item.exchangeCount = (int)msg["data"]["num"];
                item.showLimitTxt();
                JsonData obj = new JsonData();
                obj[item._info.uid + ""] = "1";
                showPanel.show(obj, () =>
                {

                });
            }
        }

        Data.call.all_num = (int)msg["data"]["all_num"];
        if (Data.call.all_num == Convert.ToInt32(summon_everyone_req_num.value))
        {
            Data.call.all = 1;
            showBtn(allBtn, allTxt.transform.Find("getTxt").gameObject, Data.call.all);
        }
        else
        {
            allDescTxt.text = string.Format(Manager.Language.GetString("CallPanel.allDescTxt"), Data.call.all_num, summon_everyone_req_num.value);
        }
    }

    /// <summary>
    /// Marks the claimed reward as state 2 (claimed), shows that reward's items from its setting
    /// value, and redraws all four reward buttons. An unknown type changes nothing but still
    /// redraws.
    /// </summary>
    public void giftBack(JsonData msg)
    {
        switch (msg["data"]["type"].ToString())
        {
            case "daily":
                Data.call.daily = 2;
                main.awardGivePanel.show(summon_login_daily_res.value, true);
                break;
            case "weekend":
                Data.call.weekend = 2;
                main.awardGivePanel.show(summon_login_weekend_res.value, true);
                break;
            case "charge":
                Data.call.charge = 2;
                main.awardGivePanel.show(summon_charge_res.value, true);
                break;
            case "all":
                Data.call.all = 2;
                main.awardGivePanel.show(summon_everyone_res.value, true);
                break;
            default:
                break;
        }
        showBtns();
    }

    /// <summary>
    /// The list maps hero uid to exchange count; each entry updates the slot showing that uid, and
    /// entries with no matching slot are ignored.
    /// </summary>
    public void logBack(JsonData msg)
    {
        IDictionary it = msg["data"]["list"];
        foreach (DictionaryEntry entity in it)
        {
            for (int i = 0; i < newHeroList.Count; i++)
            {
                RecuitNewHeroItem item = (RecuitNewHeroItem)newHeroList[i];
                if (Convert.ToInt32(entity.Key) == item._info.uid)
                {
                    item.exchangeCount = Convert.ToInt32(entity.Value.ToString());
                    item.showLimitTxt();
                }
            }
        }
    }

    /// <summary>
    /// Removes the same five handlers OnEnable added and unbinds the guide steps; the bare
    /// CancelInvoke stops both reduceTime and reduceActTime.
    /// </summary>
    void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Tavern_getinfo, infoCallBack);
            Socket.removeCallBack(CMD.Tavern_start, startCallBack);
            Socket.removeCallBack(CMD.Tavern_gift, giftBack);
            Socket.removeCallBack(CMD.Tavern_exchange, exchangeBack);
            Socket.removeCallBack(CMD.Tavern_getlog, logBack);
            main.gameGuide.unbind(coinBtn1, 80002);
            main.gameGuide.unbind(goldBtn1, 80003);
            main.gameGuide.unbind(returnBtn, 80005);
            main.gameGuide.unbind(goldBtn2);
            main.gameGuide.unbind(DiamondsDialog.okBtn.gameObject);
            Data.role.unbind("summon_soul", updateSummonSoul);
        }
        CancelInvoke();
    }

    /// <summary>
    /// Rebuilds the panel from Data.call, the cache and settings. Slots are cleared first, then
    /// filled with the exchangeable heroes in discount order, and the uids are sent to
    /// Tavern_getlog so logBack can fill in exchange counts. It then refreshes the tip sprites,
    /// point count, free and cooldown texts and reward rows, and caches the setting records used by
    /// the reply handlers.
    /// </summary>
    void show()
    {
        // Clearing every slot first leaves slots with no matching hero empty.
        for (int i = 0; i < newHeroList.Count; i++)
        {
            RecuitNewHeroItem item = (RecuitNewHeroItem)newHeroList[i];
            item.showInfo(null);
        }
        
        Hashtable heroTable = Cache.HeroList;
        heroList = new ArrayList();
        foreach (DictionaryEntry entity in heroTable)
        {
            hero_info info = (hero_info)entity.Value;
            if (info.can_exchange == 1)
            {
                heroList.Add(info);
            }
        }
        if (heroList.Count != 0)
        {
            // Bubble sort by ascending discount: adjacent pairs are swapped while the left
            // discount is larger, so discounts 30, 10, 20 end as 10, 20, 30.
            for (int i = 0; i < heroList.Count - 1; i++)
            {
                for (int j = 0; j < heroList.Count - i - 1; j++)
                {
                    if (((hero_info)heroList[j]).discount > ((hero_info)heroList[j + 1]).discount)
                    {
                        object temp = heroList[j + 1];
                        heroList[j + 1] = heroList[j];
                        heroList[j] = temp;
                    }
                }
            }
            string ids = "";
            bool tag = true;
            // When fewer than three heroes qualify, the extra slots are dropped so newHeroList[i]
            // stays in range below. With one hero, RemoveRange(1, 2) leaves only newHero1. The
            // Count check stops a second trim from running on an already-shortened list.
            if (newHeroList.Count >= 3)
            {
                switch (heroList.Count)
                {
                    case 0:
                        newHeroList.RemoveRange(0, 3);
                        break;
                    case 1:
                        newHeroList.RemoveRange(1, 2);
                        break;
                    case 2:
                        newHeroList.RemoveRange(2, 1);
                        break;
                    default:
                        break;
                }
            }
            for (int i = 0; i < heroList.Count; i++)
            {
                hero_info info = (hero_info)heroList[i];
                if (i < 3)
                {
                    RecuitNewHeroItem item = (RecuitNewHeroItem)newHeroList[i];
                    
                    item.showInfo(info);
                }
                // Builds a comma-separated uid list: heroes 5, 9 and 12 give "5,9,12".
                if (tag)
                {
                    ids = info.uid + "";
                    tag = false;
                }
                else
                {
                    ids += "," + info.uid;
                }
            }

            // The first slot's hero name is saved in player prefs, and the new-hero tip shows when
            // no name is stored yet or the stored name differs.
            if (newHero1._info != null)
            {
                if (!PlayerPrefsUtility.HasKey("UserInfo.txt?tag=newhero"))
                {
                    PlayerPrefsUtility.SetString("UserInfo.txt?tag=newhero", newHero1._info.name);
                    tipNum.show(1, true);
                }
                else if (PlayerPrefsUtility.GetString("UserInfo.txt?tag=newhero") != newHero1._info.name)
                {
                    tipNum.show(1, true);
                    PlayerPrefsUtility.SetString("UserInfo.txt?tag=newhero", newHero1._info.name);
                }
            }

            JsonData obj = new JsonData();
            obj["ids"] = ids;
            Socket.Send(CMD.Tavern_getlog, obj);
            // Restarts the exchange-window countdown; the immediate call fills the text before the
            // first repeat one second later.
            CancelInvoke("reduceActTime");
            reduceActTime();
            InvokeRepeating("reduceActTime", 1f, 1f);
        }
        checkTip1Txt();
        checkTip2Txt();
        ItemInfo allReCallProp = ResInfo.str2item(info1.req_1);
        pointTxt.text = string.Format(Manager.Language.GetString("CallPanel.pointTxt"), Data.bag.getItemCount(allReCallProp.sysid));

        // A positive free count shows the remaining free coin summons; otherwise the no-free text
        // is shown.
        if (Data.call.freenum_1 > 0)
        {
            freeTxt.text = string.Format(Manager.Language.GetString("CallPanel.freeTxt.state1"), Data.call.freenum_1);
        }
        else
        {
            freeTxt.text = Manager.Language.GetString("CallPanel.freeTxt.state2");
        }

        // With free gold summons left the count is shown; at zero the cooldown timer starts,
        // updating cdTxt every second.
        if (Data.call.freenum_2 > 0)
        {
            cdTxt.text = string.Format(Manager.Language.GetString("CallPanel.cdTxt.state1"), Data.call.freenum_2);
        }
        else
        {
            CancelInvoke("reduceTime");
            reduceTime();
            InvokeRepeating("reduceTime", 1f, 1f);
        }

        summonSoulTxt.text = Data.role.summon_soul.ToString();


        summon_normal_res = (setting_info)Cache.SettingInfo["summon_normal_res"];
        summon_pro_res = (setting_info)Cache.SettingInfo["summon_pro_res"];
        // Each reward text is the setting value after its first 14 characters.
        getSoul1Txt.text = summon_normal_res.value.Substring(14);
        getSoul2Txt.text = summon_pro_res.value.Substring(14);
        summon_login_daily_res = (setting_info)Cache.SettingInfo["summon_login_daily_res"];
        summon_login_weekend_res = (setting_info)Cache.SettingInfo["summon_login_weekend_res"];
        summon_charge_res = (setting_info)Cache.SettingInfo["summon_charge_res"];
        summon_everyone_res = (setting_info)Cache.SettingInfo["summon_everyone_res"];
        summon_everyone_req_num = (setting_info)Cache.SettingInfo["summon_everyone_req_num"];
        dailyTxt.text = summon_login_daily_res.value.Substring(14);
        weekendTxt.text = summon_login_weekend_res.value.Substring(14);
        chargeTxt.text = summon_charge_res.value.Substring(14);
        allTxt.text = summon_everyone_res.value.Substring(14);
        allDescTxt.text = string.Format(Manager.Language.GetString("CallPanel.allDescTxt"), Data.call.all_num, summon_everyone_req_num.value);
        showBtns();
    }


    /// <summary>
    /// Applies each reward's state to its button and its claimed label.
    /// </summary>
    private void showBtns()
    {
        showBtn(dailyBtn, dailyTxt.transform.Find("getTxt").gameObject, Data.call.daily);
        showBtn(weekendBtn, weekendTxt.transform.Find("getTxt").gameObject, Data.call.weekend);
        showBtn(chargeBtn, chargeTxt.transform.Find("getTxt").gameObject, Data.call.charge);
        showBtn(allBtn, allTxt.transform.Find("getTxt").gameObject, Data.call.all);
    }

    /// <summary>
    /// State 0 shows a disabled button; for allBtn the button is hidden and the progress text shown
    /// instead, and for chargeBtn the recharge button appears. State 1 enables the button and hides
    /// those extras. State 2 hides the button and extras and shows the claimed label. Any other
    /// value leaves everything unchanged.
    /// </summary>
    private void showBtn(UIButton btn, GameObject getTxt, int type)
    {
        switch (type)
        {
            case 0:
                btn.gameObject.SetActive(true);
                btn.isEnabled = false;
                getTxt.SetActive(false);
                if (btn == allBtn)
                {
                    btn.gameObject.SetActive(false);
                    allDescTxt.gameObject.SetActive(true);
                }
                else if (btn == chargeBtn)
                {
                    toChargeBtn.SetActive(true);
                }
                break;
            case 1:
                btn.gameObject.SetActive(true);
                btn.isEnabled = true;
                getTxt.SetActive(false);
                if (btn == allBtn)
                {
                    allDescTxt.gameObject.SetActive(false);
                }
                else if (btn == chargeBtn)
                {
                    toChargeBtn.SetActive(false);
                }
                break;
            case 2:
                btn.gameObject.SetActive(false);
                btn.isEnabled = false;
                if (btn == allBtn)
                {
                    allDescTxt.gameObject.SetActive(false);
                }
                else if (btn == chargeBtn)
                {
                    toChargeBtn.SetActive(false);
                }
                getTxt.SetActive(true);
                break;
            default:
                break;
        }
    }

    private void checkTip2Txt()
    {
        // tipTxt stays visible while num_2_10 is below 5.
        if (Data.call.num_2_10 < 5)
        {
            tipTxt.SetActive(true);
        }
        else
        {
            tipTxt.SetActive(false);
        }

        // summon_desc_2 has the form "day:quality;day:quality"; the first entry whose day exceeds
        // server_day sets the sprite. With "3:4;7:5" and server_day 5, the 3 is skipped and
        // quality 5 is used. If no entry matches, the sprite keeps its previous look.
        setting_info info = (setting_info)Cache.SettingInfo["summon_desc_2"];
        string[] strs = StringUtil.Split(info.value, ";");
        foreach (string str in strs)
        {
            string[] s = StringUtil.Split(str, ":");
            int time = Convert.ToInt32(s[0]);
            int quality = Convert.ToInt32(s[1]);
            if (Data.role.server_day < time)
            {
                showQuality(qualityG2, quality);
                break;
            }
        }
    }

    /// <summary>
    /// Same rule as checkTip2Txt, applied to summon_desc_1 and qualityS2.
    /// </summary>
    private void checkTip1Txt()
    {
        setting_info info = (setting_info)Cache.SettingInfo["summon_desc_1"];
        string[] strs = StringUtil.Split(info.value, ";");
        foreach (string str in strs)
        {
            string[] s = StringUtil.Split(str, ":");
            int time = Convert.ToInt32(s[0]);
            int quality = Convert.ToInt32(s[1]);
            if (Data.role.server_day < time)
            {
                showQuality(qualityS2, quality);
                break;
            }
        }
    }

    /// <summary>
    /// Below 5 the sprite is "class" plus the quality ("class3"); from 5 up an "s" is appended
    /// ("class6s"). The two children are then moved further apart as quality rises from below 5
    /// through 7; above 7 their positions are left unchanged.
    /// </summary>
    private void showQuality(UISprite sprite, int quality)
    {
        if (quality < 5)
        {
            sprite.spriteName = "class" + quality;
        }
        else
        {
            sprite.spriteName = "class" + quality + "s";
        }
        Transform quality1Sprite = sprite.transform.Find("quality1");
        Transform isHavingSprite = sprite.transform.Find("Sprite3");
        if (quality < 5)
        {
            quality1Sprite.localPosition = new Vector3(-47, 0, 0);
            isHavingSprite.localPosition = new Vector3(40, 0, 0);
        }
        else if (quality == 5)
        {
            quality1Sprite.localPosition = new Vector3(-57, 0, 0);
            isHavingSprite.localPosition = new Vector3(46, 0, 0);
        }
        else if (quality == 6)
        {

            quality1Sprite.localPosition = new Vector3(-67, 0, 0);
            isHavingSprite.localPosition = new Vector3(57, 0, 0);
        }
        else if (quality == 7)
        {

            quality1Sprite.localPosition = new Vector3(-77, 0, 0);
            isHavingSprite.localPosition = new Vector3(65, 0, 0);
        }
    }

    /// <summary>
    /// Called every second by InvokeRepeating. It shows expire minus local_time formatted, then
    /// lowers expire by one. Once expire minus server_time reaches zero or below, it stops the
    /// timer and shows the final text with the free count.
    /// </summary>
    private void reduceTime()
    {
        cdTxt.text = string.Format(Manager.Language.GetString("CallPanel.cdTxt.state2"), StringUtil.timeFormat(Data.call.expire - Data.role.local_time, true, false));
        Data.call.expire -= 1;
        if (Data.call.expire - Data.role.server_time <= 0)
        {
            CancelInvoke("reduceTime");
            cdTxt.text = string.Format(Manager.Language.GetString("CallPanel.cdTxt.state3"), Data.call.freenum_2);
        }
    }

    /// <summary>
    /// Shows how long the exchange window of the first slot's hero has left. With no slots it shows
    /// the ended text and returns.
    /// </summary>
    private void reduceActTime()
    {
        if (newHeroList.Count == 0)
        {
            actTimeTxt.text = Manager.Language.GetString("CallPanel.actTimeTxt.state1");
            return;
        }
        hero_info info = ((RecuitNewHeroItem)newHeroList[0])._info;
        // The window end in seconds: the day start of open_time, plus (exchange_start − 1) days,
        // plus exchange_day days, plus server_day − 1 rounded down to a multiple of
        // summon_again_time days, minus local_time. With summon_again_time 7 and server_day 10,
        // (10 − 1) / 7 × 7 adds 7 days.
        int timestampstart = StringUtil.Zerotime(Data.role.open_time);
        int timestamp = timestampstart;
        summon_again_time = (setting_info)Cache.SettingInfo["summon_again_time"];
        int t = timestamp + (info.exchange_start - 1) * 3600 * 24 + info.exchange_day * 3600 * 24 + (Data.role.server_day - 1) / Convert.ToInt32(summon_again_time.value) * Convert.ToInt32(summon_again_time.value) * 3600 * 24 - Data.role.local_time;

        // Zero or less shows the ended text, up to 86400 seconds (one day) uses the second format,
        // and anything longer uses the third.
        if (t <= 0)
        {
            actTimeTxt.text = Manager.Language.GetString("CallPanel.actTimeTxt.state1");
        }
        else if (t <= 86400)
        {
            actTimeTxt.text = string.Format(Manager.Language.GetString("CallPanel.actTimeTxt.state2"), StringUtil.timeFormat(t, true, true));
        }
        else
        {
            actTimeTxt.text = string.Format(Manager.Language.GetString("CallPanel.actTimeTxt.state3"), StringUtil.timeFormat(t, true, true));
        }
    }
}
