/*
 * Builds and maintains the activity menu: a fixed set of activity buttons plus buttons cloned at
 * runtime for each featured activity and each enabled ranking activity, all laid out in one
 * UIGrid. Awake and OnEnable show or hide the fixed buttons by role level and label them from the
 * cached menu config. show() requests activity, ranking and meal data from the server. The
 * activity and ranking responses both increment menuCount, and when it reaches exactly 2 the
 * cloned buttons are rebuilt and every button's tip badge is refreshed. Clicking a button hides
 * its badge and clears the matching counter in the shared Data state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class ActivityPanel : BaseMonoBehaviour
{
    public GameObject returnBtn;
    public GameObject btn1;
    public GameObject btn2;
    public GameObject btn3;
    public GameObject btn4;
    public GameObject btn5;
    public GameObject btn6;
    public GameObject btn7;
    public GameObject btn8;
    public GameObject btn9;
    public GameObject btn10;
    public GameObject btn11;
    public GameObject btn12;
    public GameObject btn13;
    public GameObject btn14;
    public UIGrid grid;
    public WonderfulPanel wonderfulPanel;
    public WonderfulRankPanel wonderRankPanel;
    
    /// <summary>
    /// wonderMenu and wonderRankMenu map an activity id or rank key to the TipSign badge of its
    /// cloned button. wonderBtnMenu and wonderRankBtnMenu map the same keys to the cloned
    /// GameObjects, so addMenu can destroy them before it rebuilds.
    /// </summary>
    private Hashtable wonderMenu;
    private Hashtable wonderBtnMenu;
    /// <summary>
    /// Maps an IndexPanel.Menu name to its fixed button; checkMenu and the refresh loops look
    /// buttons up here.
    /// </summary>
    private Hashtable menu;
    private Hashtable wonderRankBtnMenu;
    private Hashtable wonderRankMenu;

    /// <summary>
    /// Counts the activity and ranking responses received since OnEnable; initMenu acts only when
    /// it equals 2.
    /// </summary>
    private int menuCount;

    void Awake()
    {
        UIEventListener.Get(returnBtn).onClick = onClick;

        // Every key added to menu must have an entry in this table, otherwise info is null and
        // reading info.order throws.
        Hashtable _MenuList = Cache.MenusList;
        menu = new Hashtable();
        menu.Add(IndexPanel.Menu.MerchantPanel.ToString(), btn1);
        menu.Add(IndexPanel.Menu.MealPanel.ToString(), btn3);
        menu.Add(IndexPanel.Menu.TargetPanel.ToString(), btn4);
        menu.Add(IndexPanel.Menu.FirstDayPanel.ToString(), btn6);
        menu.Add(IndexPanel.Menu.VipPanel.ToString(), btn8);
        menu.Add(IndexPanel.Menu.InputKeyPanel.ToString(), btn9);
        menu.Add(IndexPanel.Menu.VersionPanel.ToString(), btn10);
        menu.Add(IndexPanel.Menu.FortuneCatPanel.ToString(), btn13);
        GlobalTools.HasShare = false;//由于需要接口支持，暂时不添加该功能
        if (GlobalTools.HasShare)
        {
            menu.Add(IndexPanel.Menu.SharePanel.ToString(), btn14);
            btn14.SetActive(true);
        }
        else
        {
            btn14.SetActive(false);
        }

        // Each fixed button is renamed from its configured order (order 5 gives "btn5"), shown
        // only when the role level is at least the configured level, and labelled with the
        // configured name.
        foreach (DictionaryEntry item in menu) 
        {
            string key = item.Key.ToString();
            GameObject obj = (GameObject)item.Value;
            menus info = (menus)_MenuList[key];
            obj.name = "btn" + info.order;

           
            obj.SetActive(Data.role.level >= info.level);
            UILabel label = obj.transform.FindChild("Animation/Label").GetComponent< UILabel>();
            label.text = info.name;
     
            UIEventListener.Get(obj).onClick = onClick;
        }
        // Builds the cloned buttons from whatever activity data is already cached, before any
        // server response arrives.
        addMenu();
    }

    public void OnEnable()
    {
        // Callbacks, the guide binding and the panel state are set up only when a Socket exists;
        // the button refresh below runs either way.
        if (Socket)
        {
            Socket.addCallBack(CMD.Act7Day_getinfo, onInfo);
            Socket.addCallBack(CMD.ActSplendid_getinfo, onWonderInfo);
            Socket.addCallBack(CMD.ActRank_getinfo, onRankWonderInfo);
            Socket.addCallBack(CMD.ActMeal_getinfo, onMealInfo);

            //显示新手引导
            main.gameGuide.bind(returnBtn, 14003);
            
            // Resetting the counter means both info responses must arrive again before initMenu
            // rebuilds the cloned buttons.
            menuCount = 0;

            //当前的面板的状态
            main.indexPanel.isInActivity = true;
        }

        Hashtable _MenuList = Cache.MenusList;
        
        // Repeats the Awake pass so that level or config changes since the last opening change
        // which buttons are visible.
        foreach (DictionaryEntry item in menu) 
        {
            string key = item.Key.ToString();
            GameObject obj = (GameObject)item.Value;
            menus info = (menus)_MenuList[key];
            obj.name = "btn" + info.order;

           
            obj.SetActive(Data.role.level >= info.level);
            UILabel label = obj.transform.FindChild("Animation/Label").GetComponent< UILabel>();
            label.text = info.name;
     
            UIEventListener.Get(obj).onClick = onClick;
        }
        grid.Reposition();
    }

    public void OnDisable()
    {
        if (Socket)
        {
            main.gameGuide.unbind(returnBtn, 14003);
            Socket.removeCallBack(CMD.Act7Day_getinfo, onInfo);
            Socket.removeCallBack(CMD.ActSplendid_getinfo, onWonderInfo);
            Socket.removeCallBack(CMD.ActRank_getinfo, onRankWonderInfo);
            Socket.removeCallBack(CMD.ActMeal_getinfo, onMealInfo);

            // Leaving the panel zeroes these badge counters in the shared role and activity data.
            Data.role.act_rank = 0;
            Data.role.act_meal = 0;
            Data.activity.wonderTip = 0;
            Data.activity.mealTip = 0;

            //当前的面板的状态
            main.indexPanel.isInActivity = false;
        }
    }


    /// <summary>
    /// Unlike onWonderInfo, this stores the ranking payload before counting the response.
    /// </summary>
    private void onRankWonderInfo(JsonData msg)
    {
        Data.activity.initRankInfo(msg["data"]);
        menuCount++;
        initMenu();
    }

    /// <summary>
    /// Only counts the response; the payload is not read here.
    /// </summary>
    private void onWonderInfo(JsonData msg)
    {
        menuCount++;
        initMenu();
    }

    private void onMealInfo(JsonData msg)
    {
        Data.activity.initMeal(msg["data"]);
        Data.activity.mealTip = Data.activity.mealInfo.tips;
        // Shows the meal badge with the new count, then hides it and zeroes the count if the meal
        // tab is already selected.
        checkMenu(IndexPanel.Menu.MealPanel.ToString(), Data.activity.mealTip);
        if (btn3.GetComponent<UIToggle>().value)
        {
            Data.activity.mealTip = 0;
            TipSign tip = btn3.transform.FindChild("Animation/tipNum").GetComponent<TipSign>();
            tip.hide();
        }
        if (Socket != null)
        {
            // The callback removes itself after the first meal response, so later meal responses
            // are ignored until OnEnable adds it again.
            Socket.removeCallBack(CMD.ActMeal_getinfo, onMealInfo);
        }
    }

    private void initMenu()
    {
        // Fires only on exactly the second response; a third response makes the count 3 and no
        // longer triggers a rebuild.
        if (menuCount == 2)
        {
            addMenu();
            showMenuTip();
        }
    }

    private void onInfo(JsonData msg)
    {
        Data.activity.init7DayInfo(msg["data"]);
        // The seven-day data is stored, but its button is always hidden.
        btn11.SetActive(false);
    }

    private void addMenu()
    {
        if (Data.activity.wonderInfo != null)
        {
            // Clones from the previous build are destroyed first so buttons do not pile up; if the
            // featured panel is open, selecting btn1 switches away from the button that was just
            // removed.
            if (wonderBtnMenu != null && wonderBtnMenu.Count > 0)
            {
                foreach (DictionaryEntry item in wonderBtnMenu)
                {
                    GameObject obj = (GameObject)item.Value;
                    DestroyImmediate(obj);
                }
                if (wonderfulPanel.gameObject.activeSelf)
                {
                    UIToggle toggle = btn1.GetComponent<UIToggle>();
                    toggle.value = true;
                }
            }
            wonderMenu = new Hashtable();
            wonderBtnMenu = new Hashtable();
            ArrayList _info = Data.activity.wonderInfo.wonderList;
            for (int i = 0; i < _info.Count; i++)
            {
                // btn2 acts as a template: each activity gets a clone parented under the grid, and
                // btn2 itself is not shown here.
                GameObject o = NGUITools.AddChild(grid.gameObject, btn2);
                o.SetActive(true);
                UILabel txt = o.transform.FindChild("Animation/Label").GetComponent<UILabel>();

                ActivityData.WonderList item = (ActivityData.WonderList)_info[i];
                txt.text = item.@short;
                UIEventListener.Get(o).onClick = onWonderClick;
                o.name = "btn" + item.order;
                wonderBtnMenu.Add(item.id, o);
                TipSign tip = o.transform.FindChild("Animation/tipNum").GetComponent<TipSign>();
                wonderMenu.Add(item.id, tip);
                // The unboxing cast requires wonderTipList to hold an int for every listed id; a
                // missing id yields null and the cast throws.
                int tipnum = (int)Data.activity.wonderTipList[item.id];
                tip.show(tipnum, true);
            }
        }

        if (Data.activity.actRank != null)
        {
            if (wonderRankBtnMenu !=null && wonderRankBtnMenu.Count > 0 )
            {
                foreach (DictionaryEntry item in wonderRankBtnMenu)
                {
                    GameObject obj = (GameObject)item.Value;
                    DestroyImmediate(obj);
                }
                if (wonderRankPanel.gameObject.activeSelf)
                {
                    UIToggle toggle = btn1.GetComponent<UIToggle>();
                    toggle.value = true;
                }
            }
            wonderRankMenu = new Hashtable();
            wonderRankBtnMenu = new Hashtable();
            Dictionary<string, ActivityData.RankInfo> _info = Data.activity.actRank.ranks;
            foreach (KeyValuePair<string, ActivityData.RankInfo> item in _info)
            {
                ActivityData.RankInfo rank = (ActivityData.RankInfo)item.Value;
                // Ranks with enable equal to 0 get no button and no badge entry.
                if (rank.enable != 0)
                {
                    GameObject o = NGUITools.AddChild(grid.gameObject, btn12);
                    o.SetActive(true);
                    UILabel txt = o.transform.FindChild("Animation/Label").GetComponent<UILabel>();

             
                    txt.text = rank.title_short;
                    UIEventListener.Get(o).onClick = onWonderRankClick;
                    o.name = "btn" + rank.order;
                    // The dictionary key is written back into the rank so that showMenuTip and the
                    // click handler can find its badge through rank.id.
                    rank.id = item.Key;
                    wonderRankBtnMenu.Add(item.Key, o);
                    TipSign tip = o.transform.FindChild("Animation/tipNum").GetComponent<TipSign>(); 
                    wonderRankMenu.Add(item.Key, tip);    
                }
            }

          }
        grid.Reposition();
        // A second Reposition after 0.3 seconds lays out the grid again once the new clones have
        // settled.
        Invoke("delayRepositon", 0.3f);
    }

    private void delayRepositon()
    {
        grid.Reposition();
    }

    private void showMenuTip()
    {
        if (Data.activity.wonderInfo == null)
        {
            return;
        }
        ArrayList _info = Data.activity.wonderInfo.wonderList;
        for (int i = 0; i < _info.Count; i++)
        {
            ActivityData.WonderList item = (ActivityData.WonderList)_info[i];
            int num = (int)Data.activity.wonderTipList[item.id];
            // Badges can only be updated after addMenu has created wonderMenu; without it the loop
            // stops early.
            if (wonderMenu == null)
            {
                break;
            }
            TipSign tip = (TipSign)wonderMenu[item.id];
            if (tip != null)
            {
                tip.show(num, true);
            }

            
        }

        if (Data.activity.actRank!=null)
        {
            Dictionary<string, ActivityData.RankInfo> _info_2 = Data.activity.actRank.ranks;
            foreach (KeyValuePair<string, ActivityData.RankInfo> item in _info_2)
            {
                ActivityData.RankInfo rank = (ActivityData.RankInfo)item.Value;
                if (rank.enable != 0)
                {
                    int num = rank.state;
                    // A rank whose button was never built has no entry, so the lookup returns null
                    // and that badge is skipped.
                    TipSign tip = (TipSign)wonderRankMenu[rank.id];
                    if (tip != null)
                    {
                        // The count is always 1; state equal to 1 is passed as the second
                        // argument.
                        tip.show(1, num == 1);
                    }
                
               }
            }
        
        }
        checkMenu(IndexPanel.Menu.VipPanel.ToString(), Data.role.vip_gift);
        // MealPanel is checked twice: the later call with Data.activity.mealTip is the one that
        // sets the badge last.
        checkMenu(IndexPanel.Menu.MealPanel.ToString(), Data.role.act_meal);
        checkMenu(IndexPanel.Menu.TargetPanel.ToString(), Data.role.act_target);
        checkMenu(IndexPanel.Menu.VersionPanel.ToString(), Data.role.act_version);
        checkMenu(IndexPanel.Menu.FirstDayPanel.ToString(), Data.activity.firstTip);
        checkMenu(IndexPanel.Menu.MealPanel.ToString(), Data.activity.mealTip);
        checkMenu(IndexPanel.Menu.FortuneCatPanel.ToString(), Data.role.act_neko);
        if (GlobalTools.HasShare)
        {
            checkMenu(IndexPanel.Menu.SharePanel.ToString(), Data.role.act_share);
        }
    }

    private void checkMenu(string menuName,int count)
    {
        // The cast gives null for a name not in menu, and the next line then throws, so only names
        // added in Awake may be passed.
        GameObject go = (GameObject)menu[menuName];
        TipSign tip = go.transform.FindChild("Animation/tipNum").GetComponent<TipSign>();
        tip.show(count, true);
    }

    public void show(bool showShop = false)
    {
        btn7.gameObject.SetActive(false);
        // The first-day button stays visible until firstaward equals 1.
        btn6.gameObject.SetActive(Data.role.firstaward != 1);
        setting_info info = (setting_info)Cache.SettingInfo["act_target_gift_expire"];
        int expire = System.Convert.ToInt32(info.value);
        // Days since registration are taken from seconds / 86400 and compared with the setting.
        // With an expire of 7, a role registered 3 days ago gives 3 - 7 < 0, so btn4 is shown; at
        // 10 days, 10 - 7 = 3, so it is hidden.
        bool targetExpire = (Data.role.local_time - Data.role.reg_time) / 86400f - expire < 0;
        btn4.SetActive(targetExpire);

        Socket.Send(CMD.ActSplendid_getinfo);

        // Ranking data is requested only while no info response has been counted since OnEnable.
        if (menuCount == 0) 
        {
            Socket.Send(CMD.ActRank_getinfo);
        }
        Socket.Send(CMD.ActMeal_getinfo);

        // If both responses already arrived earlier (menuCount is 2), the menu is rebuilt at once
        // from cached data.
        initMenu();

        if (showShop)
        {
            UIToggle toggle = btn1.GetComponent<UIToggle>();
            toggle.value = true;
        }
    }

    private void onWonderClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        UILabel label = go.transform.FindChild("Animation/Label").GetComponent<UILabel>();
        TipSign tip = go.transform.FindChild("Animation/tipNum").GetComponent<TipSign>(); 
        tip.hide();
        ArrayList _info = Data.activity.wonderInfo.wonderList;
        for (int i = 0; i < _info.Count; i++)
        {
            ActivityData.WonderList item = (ActivityData.WonderList)_info[i];
            // Activities are matched by label text, so if two share the same short name the first
            // one in the list is opened.
            if (label.text == item.@short)
            {
                //清除标示
                Data.activity.wonderTipList[item.id] = 0;
                wonderfulPanel.show(item);
                break;
            }
        }
    }

    private void onWonderRankClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        UILabel label = go.transform.FindChild("Animation/Label").GetComponent<UILabel>();
        TipSign tip = go.transform.FindChild("Animation/tipNum").GetComponent<TipSign>();
        tip.hide();
        
        Dictionary<string, ActivityData.RankInfo> _info = Data.activity.actRank.ranks;
        foreach (KeyValuePair<string, ActivityData.RankInfo> item in _info)
        {
            ActivityData.RankInfo rank = (ActivityData.RankInfo)item.Value;
            // Ranks are matched by title_short, and the first match in dictionary order is opened.
            if (label.text == rank.title_short)
            {
                wonderRankPanel.show(rank);
                break;
            }
        }
        
    }

  
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // The return button leaves the activity screen and skips the badge handling below.
        if (returnBtn == go)
        {
            main.showIndexPanel();
            return;
        }

        {
            // Every other button, fixed or cloned, must have an Animation/tipNum child with a
            // TipSign.
            TipSign tip = go.transform.FindChild("Animation/tipNum").GetComponent<TipSign>();
            tip.hide();
            
            // Each fixed button clears its own counter in Data so the badge stays hidden after a
            // rebuild; btn8 clears none.
            if (go == btn11)
            {
                Data.role.act7 = 0;
                
            }
            else if (go == btn7)
            {
                Data.role.act2 = 0;
            }
            else if (go == btn6)
            {
                Data.activity.firstTip = 0;
            }
            else if (go == btn3)
            {
                Data.activity.mealTip = 0;
            }
            else if (go == btn8)
            {
            }
            else if (go == btn4)
            {
                Data.role.act_target = 0;
            }
            else if (go == btn5)
            {
                Data.role.act_active = 0;
            }
            else if (go == btn10)
            {
                Data.role.act_version = 0;
            }       
        }
    }

}
