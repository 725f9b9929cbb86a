/*
 * Drives a two-part resource exchange panel: an upper section trades among wood, rock, food and
 * iron, and a lower section trades among mizunotama, hinotama and kinotama. Clicking a label on
 * the left picks the source resource, and clicking one on the right picks the target. Each
 * section's slider scales the source's owned amount by a configured ratio. Confirming sends a
 * WorldWar_exchange request, and its reply re-requests WorldWar_income and calls show() again. The
 * income reply fills the per-hour rates and caps shown in two switchable resource lists, and the
 * shared flags needInitRes and inShow gate those refreshes and the default selections.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class Wow3ExchangePanel : BaseMonoBehaviour {

    private GameObject okBtn1, okBtn2;
    private UILabel okBtn1Txt, okBtn2Txt;

    private UILabel woodTxt1, woodTxt2, foodTxt1, foodTxt2, ironTxt1, ironTxt2, stoneTxt1, stoneTxt2;
    private UILabel mizunotamaTxt1, mizunotamaTxt2, hinotamaTxt1, hinotamaTxt2, kinotamaTxt1, kinotamaTxt2;
    private UILabel popular, popularTxt1, popularTxt2;
    //-------up资源列表的label
    private UILabel woodFTxt, rockFTxt, foodFTxt, ironFTxt, woodTTxt, rockTTxt, foodTTxt, ironTTxt;
    private UILabel fromTxt1, toTxt1;
    private UISprite fromSp1, toSp1;
    //-------down资源列表的label
    private UILabel mizunotamaFTxt, hinotamaFTxt, kinotamaFTxt, mizunotamaTTxt, hinotamaTTxt, kinotamaTTxt;
    private UILabel toTxt2, fromTxt2;
    private UISprite toSp2, fromSp2;

    private UISlider sliderBack1, sliderBack2;


    /// <summary>
    /// Owned amount of the currently selected source in each section, read from the clicked label's
    /// text, which is the slider's upper bound.
    /// </summary>
    private int maxNum1, maxNum2;                       //提供资源的最大数目
    /// <summary>
    /// Source units per target unit, parsed from a setting written as "a:b"; for example "4:1"
    /// gives 4.0.
    /// </summary>
    private float exRatio1, exRatio2;                   //兑换比例
    private Transform selectSign1, selectSign2, selectSign3, selectSign4;
    private GameObject resList, res1, res2;                      //资源列表
    /// <summary>
    /// Each holds the opposite-side label that may not be picked next: unObj1 and unObj3 block a
    /// source equal to the chosen target, and unObj2 and unObj4 block a target equal to the chosen
    /// source.
    /// </summary>
    private GameObject unObj1, unObj2, unObj3, unObj4;
    /// <summary>
    /// needInitRes makes only the first income reply after a request update the lists; inShow lets
    /// show() apply default selections without tripping the same-resource guard.
    /// </summary>
    private bool initAwake, needInitRes = true, inShow;

    private static Dictionary<string, int> adb;
    private void Awake() {
        // The guard lets show() run initialisation early on an object whose Awake has not run yet;
        // Unity's own later Awake call then returns here and does not register the listeners a
        // second time.
        if (initAwake) return;
        InitPanel();
        initAwake = true;
    }

    private void InitPanel() {
        okBtn1 = transform.FindChild("okBtn1").gameObject;
        okBtn1Txt = transform.FindChild("okBtn1/okBtn1Txt").GetComponent<UILabel>();
        okBtn2 = transform.FindChild("okBtn2").gameObject;
        okBtn2Txt = transform.FindChild("okBtn2/okBtn2Txt").GetComponent<UILabel>();

        //---------------up-----------------------
        woodTxt1 = transform.FindChild("resList/res1/wood/woodTxt1").GetComponent<UILabel>();
        woodTxt2 = transform.FindChild("resList/res1/wood/woodTxt2").GetComponent<UILabel>();
        foodTxt1 = transform.FindChild("resList/res1/food/foodTxt1").GetComponent<UILabel>();
        foodTxt2 = transform.FindChild("resList/res1/food/foodTxt2").GetComponent<UILabel>();
        ironTxt1 = transform.FindChild("resList/res1/iron/ironTxt1").GetComponent<UILabel>();
        ironTxt2 = transform.FindChild("resList/res1/iron/ironTxt2").GetComponent<UILabel>();
        stoneTxt1 = transform.FindChild("resList/res1/stone/stoneTxt1").GetComponent<UILabel>();
        stoneTxt2 = transform.FindChild("resList/res1/stone/stoneTxt2").GetComponent<UILabel>();

        woodFTxt = transform.FindChild("up/woodFTxt").GetComponent<UILabel>();
        rockFTxt = transform.FindChild("up/rockFTxt").GetComponent<UILabel>();
        foodFTxt = transform.FindChild("up/foodFTxt").GetComponent<UILabel>();
        ironFTxt = transform.FindChild("up/ironFTxt").GetComponent<UILabel>();
        woodTTxt = transform.FindChild("up/woodTTxt").GetComponent<UILabel>();
        rockTTxt = transform.FindChild("up/rockTTxt").GetComponent<UILabel>();
        foodTTxt = transform.FindChild("up/foodTTxt").GetComponent<UILabel>();
        ironTTxt = transform.FindChild("up/ironTTxt").GetComponent<UILabel>();
        fromTxt1 = transform.FindChild("up/fromTxt1").GetComponent<UILabel>();
        toTxt1 = transform.FindChild("up/toTxt1").GetComponent<UILabel>();
        fromSp1 = transform.FindChild("up/fromTxt1/fromSp1").GetComponent<UISprite>();
        toSp1 = transform.FindChild("up/toTxt1/toSp1").GetComponent<UISprite>();

        //---------------down-------------------------
        mizunotamaTxt1 = transform.FindChild("resList/res2/mizunotama/mizunotamaTxt1").GetComponent<UILabel>();
        mizunotamaTxt2 = transform.FindChild("resList/res2/mizunotama/mizunotamaTxt2").GetComponent<UILabel>();
        hinotamaTxt1 = transform.FindChild("resList/res2/hinotama/hinotamaTxt1").GetComponent<UILabel>();
        hinotamaTxt2 = transform.FindChild("resList/res2/hinotama/hinotamaTxt2").GetComponent<UILabel>();
        kinotamaTxt1 = transform.FindChild("resList/res2/kinotama/kinotamaTxt1").GetComponent<UILabel>();
        kinotamaTxt2 = transform.FindChild("resList/res2/kinotama/kinotamaTxt2").GetComponent<UILabel>();
        popular = transform.FindChild("resList/res2/popular").GetComponent<UILabel>();
        popularTxt1 = transform.FindChild("resList/res2/popular/popularTxt1").GetComponent<UILabel>();
        popularTxt2 = transform.FindChild("resList/res2/popular/popularTxt2").GetComponent<UILabel>();

        mizunotamaFTxt = transform.FindChild("down/mizunotamaFTxt").GetComponent<UILabel>();
        hinotamaFTxt = transform.FindChild("down/hinotamaFTxt").GetComponent<UILabel>();
        kinotamaFTxt = transform.FindChild("down/kinotamaFTxt").GetComponent<UILabel>();
        mizunotamaTTxt = transform.FindChild("down/mizunotamaTTxt").GetComponent<UILabel>();
        hinotamaTTxt = transform.FindChild("down/hinotamaTTxt").GetComponent<UILabel>();
        kinotamaTTxt = transform.FindChild("down/kinotamaTTxt").GetComponent<UILabel>();
        toTxt2 = transform.FindChild("down/toTxt2").GetComponent<UILabel>();
        fromTxt2 = transform.FindChild("down/fromTxt2").GetComponent<UILabel>();
        toSp2 = transform.FindChild("down/toTxt2/toSp2").GetComponent<UISprite>();
        fromSp2 = transform.FindChild("down/fromTxt2/fromSp2").GetComponent<UISprite>();

        //---------------slider-----------------------
        sliderBack1 = transform.FindChild("up/sliderBack1").GetComponent<UISlider>();
        sliderBack2 = transform.FindChild("down/sliderBack2").GetComponent<UISlider>();

        selectSign1 = transform.FindChild("up/selectSign1");
        selectSign2 = transform.FindChild("up/selectSign2");
        selectSign3 = transform.FindChild("down/selectSign3");
        selectSign4 = transform.FindChild("down/selectSign4");

        resList = transform.FindChild("resList").gameObject;
        res1 = transform.FindChild("resList/res1").gameObject;
        res2 = transform.FindChild("resList/res2").gameObject;

        // Only the right-side (TTxt) labels get localized names as text; their object names still
        // carry the ids used for selection.
        woodTTxt.text = Manager.Language.GetString("Resource.wood");
        rockTTxt.text = Manager.Language.GetString("Resource.rock");
        foodTTxt.text = Manager.Language.GetString("Resource.food");
        ironTTxt.text = Manager.Language.GetString("Resource.iron");
        mizunotamaTTxt.text = Manager.Language.GetString("Resource.mizunotama");
        hinotamaTTxt.text = Manager.Language.GetString("Resource.hinotama");
        kinotamaTTxt.text = Manager.Language.GetString("Resource.kinotama");
        okBtn1Txt.text = Manager.Language.GetString("Wow3ExchangePanel.okBtnTxt");
        okBtn2Txt.text = Manager.Language.GetString("Wow3ExchangePanel.okBtnTxt");
        popular.text = Manager.Language.GetString("Wow3ExchangePanel.popular");

        //////////////////////////////////////////////上左****************
        UIEventListener.Get(woodFTxt.gameObject).onClick = onClick1;
        UIEventListener.Get(rockFTxt.gameObject).onClick = onClick1;
        UIEventListener.Get(foodFTxt.gameObject).onClick = onClick1;
        UIEventListener.Get(ironFTxt.gameObject).onClick = onClick1;

        //////////////////////////////////////////////上右****************
        UIEventListener.Get(woodTTxt.gameObject).onClick = onClick2;
        UIEventListener.Get(rockTTxt.gameObject).onClick = onClick2;
        UIEventListener.Get(foodTTxt.gameObject).onClick = onClick2;
        UIEventListener.Get(ironTTxt.gameObject).onClick = onClick2;

        //////////////////////////////////////////////下左****************
        UIEventListener.Get(mizunotamaFTxt.gameObject).onClick = onClick3;
        UIEventListener.Get(hinotamaFTxt.gameObject).onClick = onClick3;
        UIEventListener.Get(kinotamaFTxt.gameObject).onClick = onClick3;

        //////////////////////////////////////////////下右****************
        UIEventListener.Get(mizunotamaTTxt.gameObject).onClick = onClick4;
        UIEventListener.Get(hinotamaTTxt.gameObject).onClick = onClick4;
        UIEventListener.Get(kinotamaTTxt.gameObject).onClick = onClick4;

        //////////////////////////////////////////切换资源列表******************
        UIEventListener.Get(resList).onClick = onMouseClick;

        UIEventListener.Get(okBtn1).onClick = onMouseClick;
        UIEventListener.Get(okBtn2).onClick = onMouseClick;

        setting_info a = (setting_info)Cache.SettingInfo["wow_resource_exchange"];
        string[] arrA = a.value.Split(':');
        exRatio1 = (float)(Convert.ToDouble(arrA[0]) / Convert.ToDouble(arrA[1]));

        setting_info b = (setting_info)Cache.SettingInfo["wow_rune_resource_exchange"];
        string[] arrB = b.value.Split(':');
        exRatio2 = (float)(Convert.ToDouble(arrB[0]) / Convert.ToDouble(arrB[1]));

        EventDelegate.Add(sliderBack1.onChange, slider1Change);
        EventDelegate.Add(sliderBack2.onChange, slider2Change);
    }

	private void slider1Change () {
        // The source amount is the owned amount times the slider fraction, and the target amount
        // is that owned amount divided by the ratio and scaled the same way; with maxNum1 = 900,
        // exRatio1 = 3 and value 0.5 this gives 450 and 150. Convert.ToInt32 rounds each figure on
        // its own, halves to even.
        fromTxt1.text = Convert.ToInt32((maxNum1 * sliderBack1.value)).ToString();
        toTxt1.text = Convert.ToInt32((maxNum1 / exRatio1) * sliderBack1.value).ToString();
	}

    private void slider2Change() {
        fromTxt2.text = Convert.ToInt32((maxNum2 * sliderBack2.value)).ToString();
        toTxt2.text = Convert.ToInt32((maxNum2 / exRatio2) * sliderBack2.value).ToString();
    }

    /// <summary>
    /// Picks the upper source. It refuses a label whose resource is already the upper target,
    /// except while show() is setting defaults.
    /// </summary>
    private void onClick1(GameObject go) {
        if (unObj1 == go && !inShow) {
            Tip.show(Manager.Language.GetString("Wow3ExchangePanel.tip.1"));
            return;
        }
        // Strips the four-character "FTxt" suffix, so "woodFTxt" becomes "wood"; the sprite name
        // is then used as the resource id in the lookups and the request below.
        fromSp1.spriteName = go.name.Substring(0, go.name.Length - 4);
        fromSp1.MakePixelPerfect();

        // Throws if the label text is not a plain integer, so show() must fill the FTxt labels
        // before calling this.
        maxNum1 = Convert.ToInt32(go.GetComponent<UILabel>().text);
        // Resets the slider so the previous selection's amounts do not carry over to the new
        // maximum.
        sliderBack1.value = 0;

        // Records the target-side label for the same resource, so onClick2 can refuse it.
        GameObject unObj = transform.FindChild(string.Format("up/{0}TTxt", fromSp1.spriteName)).gameObject;
        unObj2 = unObj;

        // The selection marker is reparented under the chosen label and placed at a fixed offset
        // beside it.
        selectSign1.SetParent(go.transform);
        selectSign1.localPosition = new Vector3(-17, 2);
    }

    /// <summary>
    /// Picks the upper target and blocks the matching source label; it leaves maxNum1 and the
    /// slider unchanged, since they depend only on the source.
    /// </summary>
    private void onClick2(GameObject go) {
        if (unObj2 == go && !inShow) {
            Tip.show(Manager.Language.GetString("Wow3ExchangePanel.tip.1"));
            return;
        }
        toSp1.spriteName = go.name.Substring(0, go.name.Length - 4);
        toSp1.MakePixelPerfect();

        GameObject unObj = transform.FindChild(string.Format("up/{0}FTxt", toSp1.spriteName)).gameObject;
        unObj1 = unObj;

        selectSign2.SetParent(go.transform);
        selectSign2.localPosition = new Vector3(-17, 2);
    }

    /// <summary>
    /// Same flow as onClick1 for the lower section, using maxNum2, sliderBack2 and selectSign3.
    /// </summary>
    private void onClick3(GameObject go) {
        if (unObj3 == go && !inShow) {
            Tip.show(Manager.Language.GetString("Wow3ExchangePanel.tip.1"));
            return;
        }
        fromSp2.spriteName = go.name.Substring(0, go.name.Length - 4);
        fromSp2.MakePixelPerfect();

        maxNum2 = Convert.ToInt32(go.GetComponent<UILabel>().text);
        sliderBack2.value = 0;

        GameObject unObj = transform.FindChild(string.Format("down/{0}TTxt", fromSp2.spriteName)).gameObject;
        unObj4 = unObj;

        selectSign3.SetParent(go.transform);
        selectSign3.localPosition = new Vector3(-17, 2);
    }

    /// <summary>
    /// Same flow as onClick2 for the lower section, recording unObj3 so the matching lower source
    /// is refused.
    /// </summary>
    private void onClick4(GameObject go) {
        if (unObj4 == go && !inShow) {
            Tip.show(Manager.Language.GetString("Wow3ExchangePanel.tip.1"));
            return;
        }
        toSp2.spriteName = go.name.Substring(0, go.name.Length - 4);
        toSp2.MakePixelPerfect();

        GameObject unObj = transform.FindChild(string.Format("down/{0}FTxt", toSp2.spriteName)).gameObject;
        unObj3 = unObj;

        selectSign4.SetParent(go.transform);
        selectSign4.localPosition = new Vector3(-17, 2);
    }

    private void onMouseClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == okBtn1) {
            // A zero source amount, at slider position 0 or with nothing owned, is rejected with a
            // tip before any dialog is shown.
            if (fromTxt1.text == "0") {
                Tip.show(Manager.Language.GetString("Wow3ExchangePanel.tip.2"));
                return;
            }
            Dialog.show(
                Manager.Language.GetString("DialogDefaultTitle"),
                string.Format(Manager.Language.GetString("Wow3ExchangePanel.Dialog"), Manager.Language.GetString(string.Format("Resource.{0}",fromSp1.spriteName)), fromTxt1.text, Manager.Language.GetString(string.Format("Resource.{0}", toSp1.spriteName)), toTxt1.text),
                (yes) => {
                    if (yes) {
                        LitJson.JsonData von = new LitJson.JsonData();
                        von["source"] = fromSp1.spriteName;
                        von["target"] = toSp1.spriteName;
                        // The amount sent is the target quantity shown, not the source quantity.
                        von["num"] = Convert.ToInt32(toTxt1.text);

                        Socket.Send(CMD.WorldWar_exchange, von);
                    }
                });
        }
        else if (go == okBtn2) {
            if (fromTxt2.text == "0") {
                Tip.show(Manager.Language.GetString("Wow3ExchangePanel.tip.2"));
                return;
            }
            Dialog.show(
                Manager.Language.GetString("DialogDefaultTitle"),
                string.Format(Manager.Language.GetString("Wow3ExchangePanel.Dialog"), Manager.Language.GetString(string.Format("Resource.{0}", fromSp2.spriteName)), fromTxt2.text, Manager.Language.GetString(string.Format("Resource.{0}", toSp2.spriteName)), toTxt2.text),
                (yes) => {
                    if (yes) {
                        LitJson.JsonData von = new LitJson.JsonData();
                        von["source"] = fromSp2.spriteName;
                        von["target"] = toSp2.spriteName;
                        von["num"] = Convert.ToInt32(toTxt2.text);

                        Socket.Send(CMD.WorldWar_exchange, von);
                    }
                });
        }
        else if (go == resList) {
            // Toggles between the two lists, showing the lower one when the upper one is active
            // and the upper one otherwise.
            if (res1.activeSelf) {
                res1.SetActive(false);
                res2.SetActive(true);
            }
            else {
                res2.SetActive(false);
                res1.SetActive(true);
            }
        }
    }



    /// <summary>
    /// Requests income each time the panel is enabled and sets needInitRes so that reply refreshes
    /// the lists; callbacks are registered only when Socket is available, and OnDisable removes the
    /// same two.
    /// </summary>
    public void OnEnable() {
        if (Socket) {
            Socket.addCallBack(CMD.WorldWar_income, onInCome);
            Socket.addCallBack(CMD.WorldWar_exchange, onExchange);
            needInitRes = true;
            Socket.Send(CMD.WorldWar_income, null);
        }
    }

    public void OnDisable() {
        if (Socket) {
            Socket.removeCallBack(CMD.WorldWar_income, onInCome);
            Socket.removeCallBack(CMD.WorldWar_exchange, onExchange);
        }
    }

    /// <summary>
    /// After a confirmed exchange, fetches fresh income data and rebuilds the selectors from
    /// Data.role through show().
    /// </summary>
    private void onExchange(LitJson.JsonData msg) {
        needInitRes = true;
        Socket.Send(CMD.WorldWar_income, null);
        show();
    }

    private void onInCome(LitJson.JsonData msg) {
        // Any income reply that arrives after the lists were already filled is ignored until
        // needInitRes is set again.
        if (needInitRes) {
            Data.worldWar.initUpResInfo(msg["data"]);  //上兑资源信息
            showRes();
            needInitRes = false;
        }
    }

    /// <summary>
    /// Callers may use this before the object has ever been active, because it forces
    /// initialisation first.
    /// </summary>
    public void show() {
        if (!initAwake)
            Awake();
        gameObject.SetActive(true);
        inShow = true;
        // Each show starts on the upper resource list.
        res1.SetActive(true);
        res2.SetActive(false);

        // Owned amounts must be written before the default clicks below, because onClick1 and
        // onClick3 parse these labels into maxNum1 and maxNum2.
        woodFTxt.text = Data.role.wood.ToString();
        rockFTxt.text = Data.role.rock.ToString();
        foodFTxt.text = Data.role.food.ToString();
        ironFTxt.text = Data.role.iron.ToString();
        mizunotamaFTxt.text = Data.role.mizunotama.ToString();
        hinotamaFTxt.text = Data.role.hinotama.ToString();
        kinotamaFTxt.text = Data.role.kinotama.ToString();

        // Defaults are wood to rock above and mizunotama to hinotama below. inShow is true during
        // these calls, so a leftover block from the previous session, such as a previous target of
        // wood, does not stop them.
        onClick1(woodFTxt.gameObject);
        onClick2(rockTTxt.gameObject);
        onClick3(mizunotamaFTxt.gameObject);
        onClick4(hinotamaTTxt.gameObject);
        inShow = false;
    }

    private void showRes() {
        // Writes a per-hour rate for each known resource id and skips unknown ids; "rock" fills
        // the stone label.
        List<ItemInfo> itemList = ResInfo.str2itemList(Data.worldWar.upres.res);
        for (int i = 0; i < itemList.Count; i++) {
            switch (itemList[i].sysid) {
                case "wood":
                    woodTxt1.text = string.Format("+{0}/h", StringUtil.formatCount(itemList[i].num));
                    break;
                case "food":
                    foodTxt1.text = string.Format("+{0}/h", StringUtil.formatCount(itemList[i].num));
                    break;
                case "iron":
                    ironTxt1.text = string.Format("+{0}/h", StringUtil.formatCount(itemList[i].num));
                    break;
                case "rock":
                    stoneTxt1.text = string.Format("+{0}/h", StringUtil.formatCount(itemList[i].num));
                    break;
                case "mizunotama":
                    mizunotamaTxt1.text = string.Format("+{0}/h", StringUtil.formatCount(itemList[i].num));
                    break;
                case "hinotama":
                    hinotamaTxt1.text = string.Format("+{0}/h", StringUtil.formatCount(itemList[i].num));
                    break;
                case "kinotama":
                    kinotamaTxt1.text = string.Format("+{0}/h", StringUtil.formatCount(itemList[i].num));
                    break;
                default:
                    break;
            }
        }

        // Each owned amount turns red when it exceeds its cap and green otherwise, and "[-]" ends
        // the colour before the cap; the four basic resources use res_max, and the three lower
        // ones use rune_max.
        woodTxt2.text = string.Format("{0}{1}[-]/{2}", Data.role.wood > Data.worldWar.upres.res_max ? "[FF0000]" : "[00FF00]", StringUtil.formatCount(Data.role.wood), StringUtil.formatCount(Data.worldWar.upres.res_max));
        foodTxt2.text = string.Format("{0}{1}[-]/{2}", Data.role.food > Data.worldWar.upres.res_max ? "[FF0000]" : "[00FF00]",StringUtil.formatCount(Data.role.food), StringUtil.formatCount(Data.worldWar.upres.res_max));
        ironTxt2.text = string.Format("{0}{1}[-]/{2}", Data.role.iron > Data.worldWar.upres.res_max ? "[FF0000]" : "[00FF00]", StringUtil.formatCount(Data.role.iron), StringUtil.formatCount(Data.worldWar.upres.res_max));
        stoneTxt2.text = string.Format("{0}{1}[-]/{2}", Data.role.rock > Data.worldWar.upres.res_max ? "[FF0000]" : "[00FF00]", StringUtil.formatCount(Data.role.rock), StringUtil.formatCount(Data.worldWar.upres.res_max));
        mizunotamaTxt2.text = string.Format("{0}{1}[-]/{2}", Data.role.mizunotama > Data.worldWar.upres.rune_max ? "[FF0000]" : "[00FF00]", StringUtil.formatCount(Data.role.mizunotama), StringUtil.formatCount(Data.worldWar.upres.rune_max));
        hinotamaTxt2.text = string.Format("{0}{1}[-]/{2}", Data.role.hinotama > Data.worldWar.upres.rune_max ? "[FF0000]" : "[00FF00]", StringUtil.formatCount(Data.role.hinotama), StringUtil.formatCount(Data.worldWar.upres.rune_max));
        kinotamaTxt2.text = string.Format("{0}{1}[-]/{2}", Data.role.kinotama > Data.worldWar.upres.rune_max ? "[FF0000]" : "[00FF00]", StringUtil.formatCount(Data.role.kinotama), StringUtil.formatCount(Data.worldWar.upres.rune_max));
        // Shows two current-over-maximum pairs from the income data: num over max, and prestige
        // over prestige_max.
        popularTxt1.text = string.Format("{0}/{1}", Data.worldWar.upres.num, Data.worldWar.upres.max);
        popularTxt2.text = string.Format("{0}/{1}", Data.worldWar.upres.prestige, Data.worldWar.upres.prestige_max);
    }
}
