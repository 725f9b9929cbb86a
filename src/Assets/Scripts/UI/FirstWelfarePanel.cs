/*
 * Shows a hero and item rewards tied to a countdown that starts at the role's registration time,
 * and enables the claim button once it runs out. show reads four settings, draws the hero head and
 * the item list, and starts reduceTime every second. OnDisable stops the countdown and hides the
 * tip sign on the index panel's giftBtn7.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;

public class FirstWelfarePanel : BaseMonoBehaviour {

    public HeroListHeadItem heroItem;
    public UIButton getBtn,closeBtn;
    setting_info act_countdown_hero,act_countdown_time,act_countdown_awake,act_countdown_hero_star;
    public Transform numTime;
    private List<UISprite> numList;
    private int showTime;
    
    public UILabel descHeroTxt, descBoxTxt;
    private UILabel headDescWhiteTxt, itemDescYellowTxt, countTxt;

    private void InitPanel(){
        headDescWhiteTxt = transform.FindChild("headItem/headDescWhiteTxt").GetComponent<UILabel>();
        itemDescYellowTxt = transform.FindChild("itemItem/ItemBox/itemDescYellowTxt").GetComponent<UILabel>();
        countTxt = transform.FindChild("mbg/receiveBtn/countTxt").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }

    private void InitDefaultUIlabel(){
        headDescWhiteTxt.text = Manager.Language.GetString("FirstWelfarePanel.headDescWhiteTxt");
        itemDescYellowTxt.text = Manager.Language.GetString("FirstWelfarePanel.itemDescYellowTxt");
        countTxt.text = Manager.Language.GetString("BtnGet");
        descHeroTxt.text = Manager.Language.GetString("FirstWelfarePanel.descHeroTxt");
    }

    public void Awake(){
        InitPanel();
        UIEventListener.Get (this.getBtn.gameObject).onClick = this.onClick;
        UIEventListener.Get (closeBtn.gameObject).onClick = this.onClick;

        numList = new List<UISprite>();
        // The first six children of numTime are the digit sprites that reduceTime writes into.
        for (int i = 0; i < 6; i++) {
            numList.Add(numTime.GetChild(i).GetComponent<UISprite>());
        }
    }

    public void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Claiming sends the reward request and closes the panel straight away, without waiting
        // for a reply.
        if (go == getBtn.gameObject) {
            Socket.Send(CMD.ActCountdown_reward);
            main.hideFirstwelfare();
        } else if (go == closeBtn.gameObject) {
            main.hideFirstwelfare();
        }
    }

    public void OnEnable(){
        show();
    }

    public void OnDisable(){
        main.indexPanel.giftBtn7.transform.Find("tipNum").GetComponent<TipSign>().hide();
        CancelInvoke("reduceTime");
    }

    public void show(){
        act_countdown_hero = Cache.SettingInfo ["act_countdown_hero"] as setting_info;
        act_countdown_time = Cache.SettingInfo ["act_countdown_time"] as setting_info;
        act_countdown_awake = Cache.SettingInfo ["act_countdown_awake"] as setting_info;
        act_countdown_hero_star = Cache.SettingInfo ["act_countdown_hero_star"] as setting_info;
        hero_info info = Cache.HeroList [System.Convert.ToInt32(act_countdown_hero.value)] as hero_info;
        heroItem.show (info, false);

        heroItem.nameTxt.gameObject.SetActive (false);
        heroItem.newSign.SetActive (false);
        heroItem.kingSign.SetActive (false);
        heroItem.major.transform.localScale = new Vector3(0.6f, 0.6f);

        List<ItemInfo> list = new List<ItemInfo>();

        list = ResInfo.str2itemList (act_countdown_awake.value);
        descBoxTxt.text = string.Empty;
        for (int i = 0; i < list.Count; i++) {
            // Each item becomes a quality-coloured name, an asterisk and a formatted count on its
            // own line.
            descBoxTxt.text += ItemConstants.getColorNameByQuality(list[i]) + "*" + StringUtil.formatCount(list[i].num) + "\n";
        }

        // The end time is registration time plus the setting in minutes: reg_time 1000 with a
        // value of 30 gives 2800, so at local_time 2700, 100 seconds remain. The button stays
        // disabled until reduceTime sees the time run out.
        showTime = Data.role.reg_time + System.Convert.ToInt32(act_countdown_time.value) * 60;
        getBtn.isEnabled = false;
        reduceTime();

        // OnDisable cancels this repeat, so each enable runs only one of them.
        InvokeRepeating("reduceTime",1, 1);
    }

    public void reduceTime() {
        int time = showTime - Data.role.local_time;
        // At exactly zero the digits still update; the repeat stops and the button enables only
        // once the time goes negative.
        if (time >= 0) {
            string str = StringUtil.timeFormat(showTime - Data.role.local_time, true, false);
            int number = 0;
            for (int i = 0; i < str.Length; i++) {
                // Every third character is skipped, so a string shaped like 01:23:45 sets the six
                // sprites to multiple0 through multiple5.
                if ((i + 1) % 3 != 0) {
                    numList [number].spriteName = "multiple" + str [i];
                    number++;
                }
            }
        } else {
            CancelInvoke("reduceTime");
            getBtn.isEnabled = true;
        }
    }
}
