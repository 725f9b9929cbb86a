/*
 * Confirms sending a troop to a map tile. show takes the troop and an action type and reads the
 * target tile and the selected fort from battlePanel. It rebuilds a five-slot formation from the
 * shared world-war data, fills the hero items and stamina bars, and computes the march and arrival
 * times. Depending on the type, it then asks the server for either a troop evaluation or the
 * farmable resources, and the replies arrive through socket callbacks registered in OnEnable that
 * update the tip areas. The go button checks stamina and licences, then sends the attack command
 * with the stored type and closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;

public class Wow3BattleEnsurePanel : BaseMonoBehaviour
{
    public Transform Grid;
    /// <summary>
    /// One entry per grid child, filled in Awake in Item1..ItemN order; index i lines up with
    /// upInfoList[i] and staminaList[i].
    /// </summary>
    public List<Wow3BattleEnsureItem> upList;
    /// <summary>
    /// Rebuilt by handleFormation on every show call; it always holds five slots, each stored at
    /// index pos - 1.
    /// </summary>
    public List<WorldWarData.NewTroopHeroInfo> upInfoList;
    /// <summary>
    /// The strengthTxt label inside each upList item; the panel, not the item, writes the stamina
    /// text and bar.
    /// </summary>
    private List<UILabel> staminaList;
    public Wow3BattlePanel battlePanel;

    private WorldWarData.NewTroopInfo _info;//当前军队信息
    WorldWarData.TileInfo _tileInfo;
    WorldWarData.NewTroopFortInfo _fortInfo;
    private GameObject closeBtn;
    private UILabel tNumTxt;
    private UILabel titleTxt; //标题
    private UILabel powerTxt; //攻击力
    private UILabel speedTxt; //速度
    private UILabel aimTxt; //目的地
    private UILabel costTxt; //消耗
    private UILabel licenceTxt; //免证
    private UILabel distanceTxt; //距离
    private UILabel timeTxt; //预计时间
    private UILabel endTimeTxt; //预计结束时间
    private UILabel farmTxt; //远征军资源推进度

    private GameObject tip1;
    private UILabel tipTxt;
    private GameObject tip2;
    private UIGrid resList;
    private UILabel woodTxt;
    private UILabel foodTxt;
    private UILabel ironTxt;
    private UILabel stoneTxt;
    private UILabel mizunotamaTxt;
    private UILabel hinotamaTxt;
    private UILabel kinotamaTxt;

    private GameObject gotoBtn;

    private UIProgressBar progress;
    private UILabel progressTxt;

    private UILabel Label1Txt;
    private UILabel Label2Txt;
    private UILabel Label3Txt;
    private UILabel Label4Txt;
    private UILabel Label5Txt;
    private UILabel Label6Txt;
    private UILabel Label7Txt;
    private UILabel Label8Txt;
    private UILabel Label9Txt;
    private UILabel Label10Txt;
    private UILabel tip2Txt;

    static Dictionary<string, int> acr;

    /// <summary>
    /// Action type from the last show call. The go button reuses it for the attack request and for
    /// the farm licence check.
    /// </summary>
    int _type = 1;//1,2,5



    private void Awake()
    {
        InitPanel();
        upList = new List<Wow3BattleEnsureItem>();
        staminaList = new List<UILabel>();
        // Items are found by name, so the grid's children must be named Item1 through ItemN with
        // no gaps, and each must contain a strengthTxt child.
        for (int i = 1; i <= Grid.childCount; i++)
        {
            Wow3BattleEnsureItem item = Grid.Find("Item" + i).GetComponent<Wow3BattleEnsureItem>();
            upList.Add(item);
            UILabel stamina = item.transform.Find("strengthTxt").GetComponent<UILabel>();
            staminaList.Add(stamina);
        }
    }

    private void InitPanel()
    {
        closeBtn = transform.FindChild("closeBtn").gameObject;
        tNumTxt = transform.FindChild("tNumTxt").GetComponent<UILabel>();
        titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
        powerTxt = transform.FindChild("powerTxt").GetComponent<UILabel>();
        speedTxt = transform.FindChild("speedTxt").GetComponent<UILabel>();
        aimTxt = transform.FindChild("aimTxt").GetComponent<UILabel>();
        costTxt = transform.FindChild("costTxt").GetComponent<UILabel>();
        licenceTxt = transform.FindChild("licenceTxt").GetComponent<UILabel>();
        distanceTxt = transform.FindChild("distanceTxt").GetComponent<UILabel>();
        timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();
        endTimeTxt = transform.FindChild("endTimeTxt").GetComponent<UILabel>();
        farmTxt = transform.FindChild("farmTxt").GetComponent<UILabel>();
        tip1 = transform.FindChild("tip1").gameObject;
        tip2 = transform.FindChild("tip2").gameObject;
        tipTxt = transform.FindChild("tip1/tipTxt").GetComponent<UILabel>();
        resList = transform.FindChild("tip2/resList").GetComponent<UIGrid>();
        woodTxt = transform.FindChild("tip2/resList/woodTxt").GetComponent<UILabel>();
        foodTxt = transform.FindChild("tip2/resList/foodTxt").GetComponent<UILabel>();
        ironTxt = transform.FindChild("tip2/resList/ironTxt").GetComponent<UILabel>();
        stoneTxt = transform.FindChild("tip2/resList/stoneTxt").GetComponent<UILabel>();
        mizunotamaTxt = transform.FindChild("tip2/resList/mizunotamaTxt").GetComponent<UILabel>();
        hinotamaTxt = transform.FindChild("tip2/resList/hinotamaTxt").GetComponent<UILabel>();
        kinotamaTxt = transform.FindChild("tip2/resList/kinotamaTxt").GetComponent<UILabel>();
        gotoBtn = transform.FindChild("gotoBtn").gameObject;
        Label1Txt = transform.FindChild("progress/Label1Txt").GetComponent<UILabel>();
        progress = transform.FindChild("progress").GetComponent<UIProgressBar>();
        progressTxt = transform.FindChild("progress/progressTxt").GetComponent<UILabel>();

        Label2Txt = transform.FindChild("powerTxt/image/image/Label2Txt").GetComponent<UILabel>();
        Label3Txt = transform.FindChild("speedTxt/image/image/Label3Txt").GetComponent<UILabel>();
        Label4Txt = transform.FindChild("aimTxt/Label4Txt").GetComponent<UILabel>();
        Label5Txt = transform.FindChild("costTxt/Label5Txt").GetComponent<UILabel>();
        Label6Txt = transform.FindChild("distanceTxt/Label6Txt").GetComponent<UILabel>();
        Label7Txt = transform.FindChild("timeTxt/Label7Txt").GetComponent<UILabel>();
        Label8Txt = transform.FindChild("endTimeTxt/Label8Txt").GetComponent<UILabel>();
        Label9Txt = transform.FindChild("gotoBtn/Label9Txt").GetComponent<UILabel>();
        Label10Txt = transform.FindChild("farmTxt/Label10Txt").GetComponent<UILabel>();
        tip2Txt = tip2.transform.Find("tipTxt").GetComponent<UILabel>();

        // Static captions are localized once here. Label9Txt and titleTxt depend on the action
        // type, so show sets them instead.
        Label1Txt.text = Manager.Language.GetString("Wow3BattleEnsurePanel.Label1Txt");
        Label2Txt.text = Manager.Language.GetString("Wow3BattleEnsurePanel.Label2Txt");
        Label3Txt.text = Manager.Language.GetString("Wow3BattleEnsurePanel.Label3Txt");
        Label4Txt.text = Manager.Language.GetString("Wow3BattleEnsurePanel.Label4Txt");
        Label5Txt.text = Manager.Language.GetString("Wow3BattleEnsurePanel.Label5Txt");
        Label6Txt.text = Manager.Language.GetString("Wow3BattleEnsurePanel.Label6Txt");
        Label7Txt.text = Manager.Language.GetString("Wow3BattleEnsurePanel.Label7Txt");
        Label8Txt.text = Manager.Language.GetString("Wow3BattleEnsurePanel.Label8Txt");
        Label10Txt.text = Manager.Language.GetString("Wow3BattleEnsurePanel.Label10Txt");
        tip2Txt.text = Manager.Language.GetString("Wow3BattleEnsurePanel.tip2.tipTxt");

        // Both buttons share one handler, which tells them apart by reference.
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(gotoBtn).onClick = onMouseClick;
    }

    private void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
        else if (go == gotoBtn)
        {
            // An empty string means every check passed; any other value is the message to show
            // instead of sending.
            string msg = checkStaminaLicense();
            if (msg == string.Empty)
            {
                JsonData paras = new JsonData();
                // The target is read from battlePanel.tileInfo at click time, not from the
                // _tileInfo captured in show.
                paras["x"] = battlePanel.tileInfo.x;
                paras["y"] = battlePanel.tileInfo.y;
                paras["type"] = _type;
                paras["troop"] = _info.id;
                Socket.Send(CMD.WorldWar_attack, paras);
                gameObject.SetActive(false);
                battlePanel.hideMovie();
            }
            else
            {
                Tip.show(msg, 20);
            }
        }
    }

    /// <summary>
    /// Callbacks are registered only while the panel is active. show activates the panel before
    /// sending its requests, so the handlers are in place when the replies arrive. Closing the
    /// panel removes them, so replies that arrive after closing are not handled here.
    /// </summary>
    public void OnEnable()
    {
        // The implicit bool test skips registration when no socket object is available.
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_evaluate, onEvaluate);
            Socket.addCallBack(CMD.WorldWar_getGrowRes, onGrowRes);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_evaluate, onEvaluate);
            Socket.removeCallBack(CMD.WorldWar_getGrowRes, onGrowRes);
        }
    }

    void onGrowRes(JsonData msg)
    {
        IDictionary dt = (IDictionary)msg["data"];
        // A reply without a res field is passed on as an empty string.
        string res = dt.Contains("res") ? msg["data"]["res"].ToString() : string.Empty;
        showStaminaRes(res);
    }

    private void onEvaluate(JsonData msg)
    {
        IDictionary dt = (IDictionary)msg["data"];
        // val stays at -1 when the reply lacks it, and that hides the evaluation tip; total and
        // num default to 0.
        int val = -1;
        int total = 0;
        int num = 0;
        if (dt.Contains("val"))
        {
            val = (int)msg["data"]["val"];
        }
        if (dt.Contains("total"))
        {
            total = (int)msg["data"]["total"];
        }
        if (dt.Contains("team_num"))
        {
            num = (int)msg["data"]["team_num"];
        }
        if (val == -1)
        {
            tip1.SetActive(false);
            return;
        }
        // The setting is a comma-separated list parsed to floats. It needs at least five entries
        // because the branches below read _arr[0] through _arr[4] and treat them as ascending.
        setting_info info = (setting_info)Cache.SettingInfo["wow_troop_evaluate"];
        string[] strs = info.value.Split(',');
        float[] _arr = new float[strs.Length];
        for (int i = 0; i < strs.Length; i++)
        {
            _arr[i] = (float)Convert.ToDouble(strs[i]);
        }
        string tip = string.Empty;
        // The server value is divided by 100 and placed in one of six bands. Below _arr[0] gives
        // tip 1, each range [_arr[k-1], _arr[k]) gives tip k+1, and _arr[4] or more gives tip 6.
        // For example, val 135 becomes 1.35; with thresholds 0.5,0.8,1,1.2,1.5 it falls in [1.2,
        // 1.5) and selects tipTxt.5.
        float _tipVal = val / 100f;
        if (_tipVal < _arr[0])
        {
            tip = Manager.Language.GetString("Wow3BattleEnsurePanel.tipTxt.1");
        }
        else if (_arr[0] <= _tipVal && _tipVal < _arr[1])
        {
            tip = Manager.Language.GetString("Wow3BattleEnsurePanel.tipTxt.2");
        }
        else if (_arr[1] <= _tipVal && _tipVal < _arr[2])
        {
            tip = Manager.Language.GetString("Wow3BattleEnsurePanel.tipTxt.3");
        }
        else if (_arr[2] <= _tipVal && _tipVal < _arr[3])
        {
            tip = Manager.Language.GetString("Wow3BattleEnsurePanel.tipTxt.4");
        }
        else if (_arr[3] <= _tipVal && _tipVal < _arr[4])
        {
            tip = Manager.Language.GetString("Wow3BattleEnsurePanel.tipTxt.5");
        }
        else if (_tipVal >= _arr[4])
        {
            tip = Manager.Language.GetString("Wow3BattleEnsurePanel.tipTxt.6");
        }
        // The final tip text combines total, team_num and the chosen band phrase.
        tipTxt.text = string.Format(Manager.Language.GetString("Wow3BattleEnsurePanel.tipTxt"), total, num, tip);
    }

    public void show(WorldWarData.NewTroopInfo info, int type)
    {
        // Activating first triggers Awake on the first opening and OnEnable each time, so the
        // widgets and socket callbacks exist before anything below uses them.
        gameObject.SetActive(true);
        _info = info;
        _tileInfo = battlePanel.tileInfo;
        // The fort used for distance and march time is the city entry currently selected in
        // battlePanel.
        _fortInfo = battlePanel.select._info;
        _type = type;
        // Must run before the loops below, which read upInfoList by slot index.
        handleFormation();
        //show army first
        for (int i = 0; i < upList.Count; i++)
        {
            // Slots at or beyond the troop's posmax are locked; for example, posmax 3 locks items
            // 4 and 5. showLock runs before show because show applies lockTxt visibility from
            // isLock.
            if (i >= _info.posmax)
            {
                upList[i].showLock(info);
            }
            else
            {
                // Reset so that a slot locked for an earlier troop becomes usable again.
                upList[i].isLock = false;
            }
            upList[i].show(upInfoList[i]);
        }

        for (int j = 0; j < staminaList.Count; j++)
        {
            // Stamina is shown out of a fixed 100: stamina 80 displays 80/100 and fills the bar to
            // 0.8.
            staminaList[j].text = string.Format("{0}/{1}", upInfoList[j].stamina, 100);
            staminaList[j].transform.FindChild("progress").GetComponent<UISprite>().fillAmount = upInfoList[j].stamina / 100f;
        }
        tNumTxt.text = _info.id.ToString();
        powerTxt.text = _info.power.ToString();
        speedTxt.text = _info.speed.ToString();
        progressTxt.text = string.Format("{0}/{1}", _info.num, _info.max);
        // Both operands are cast to float so the fraction is not cut off by integer division; for
        // example, 150 and 200 give 0.75.
        progress.value = (float)_info.num / (float)_info.max;
        aimTxt.text = string.Format("{0}({1},{2})", battlePanel.resInfo != null ? battlePanel.resInfo.name : string.Empty, _tileInfo.x, _tileInfo.y);
        float dis_plus = (float)Convert.ToDouble(((setting_info)Cache.SettingInfo["wow_distance_plus"]).value);
        // The second format argument scales the distance by the wow_distance_plus setting and by
        // 100; for example, distance 12 with a setting of 0.05 gives 60.
        distanceTxt.text = string.Format(Manager.Language.GetString("Wow3BattleEnsurePanel.distanceTxt"), _fortInfo.dis, dis_plus * _fortInfo.dis * 100f);
        // Fortress moves use wow_fortress_speed_multi as the multiplier; every other type uses
        // wow_troop_speed_ratio.
        float _num = type == (int)WorldWarConst.AddTroopType.WAR_FORTRESS ? (float)Convert.ToDouble(((setting_info)Cache.SettingInfo["wow_fortress_speed_multi"]).value) : (float)Convert.ToDouble(((setting_info)Cache.SettingInfo["wow_troop_speed_ratio"]).value);
        // March time is rounded up to a whole number. For example, distance 10, multiplier 30 and
        // speed 7 give 300 / 7 = 42.86, shown as 43.
        float timeVal = Mathf.Ceil(_fortInfo.dis * _num / _info.speed);
        timeTxt.text = StringUtil.timeFormat(timeVal, true, false);
        // Arrival is the march time added to the role's local_time, converted to a DateTime and
        // formatted as date and time.
        float _endTime = timeVal + Data.role.local_time;
        DateTime time = StringUtil.ConvertIntDateTime(_endTime);
        endTimeTxt.text = time.ToString("yyyy-MM-dd HH:mm:ss");
        // These six types request a troop evaluation, and its reply fills tip1 through onEvaluate.
        // A farm move instead requests growable resources for tip2. For any other type neither
        // branch runs, so the tip, title, cost and licence widgets keep whatever an earlier call
        // left.
        if (type == (int)WorldWarConst.AddTroopType.WAR_ATTACK || type == (int)WorldWarConst.AddTroopType.WAR_SCOUT || type == (int)WorldWarConst.AddTroopType.WAR_COLLECT || type == (int)WorldWarConst.AddTroopType.WAR_FORTRESS || type == (int)WorldWarConst.AddTroopType.WAR_ATTACK_CITY || type == (int)WorldWarConst.AddTroopType.WAR_COLLECT_RIVER)
        {
            JsonData paras = new JsonData();
            paras["troopid"] = info.id;
            paras["x"] = _tileInfo.x;
            paras["y"] = _tileInfo.y;
            Socket.Send(CMD.WorldWar_evaluate, paras);

            farmTxt.gameObject.SetActive(false);
            tip1.SetActive(true);
            tip2.SetActive(false);
            // The end-time label has its own position in each of the two layouts.
            endTimeTxt.transform.localPosition = new Vector3(-40, -158, 0);
            // The button caption and the title share one localized key built from the type number;
            // the title also appends the confirm word.
            Label9Txt.text = Manager.Language.GetString(string.Format("Wow3BattleEnsurePanel.Label9Txt.{0}", type));
            titleTxt.text = Manager.Language.GetString(string.Format("Wow3BattleEnsurePanel.Label9Txt.{0}", type)) + Manager.Language.GetString("Wow3BattleEnsurePanel.ok");
            costTxt.text = ((setting_info)Cache.SettingInfo["wow_stamina_cost"]).value;
            licenceTxt.gameObject.SetActive(false);
        }
        else if (type == (int)WorldWarConst.AddTroopType.WAR_FARM)
        {
            //handle tip2
            farmTxt.gameObject.SetActive(true);
            tip1.SetActive(false);
            tip2.SetActive(true);
            endTimeTxt.transform.localPosition = new Vector3(-184, -158, 0);
            Label9Txt.text = Manager.Language.GetString(string.Format("Wow3BattleEnsurePanel.Label9Txt.{0}", type));
            titleTxt.text = Manager.Language.GetString(string.Format("Wow3BattleEnsurePanel.Label9Txt.{0}", type)) + Manager.Language.GetString("Wow3BattleEnsurePanel.ok");
            costTxt.text = ((setting_info)Cache.SettingInfo["wow_stamina_cost"]).value;
            licenceTxt.gameObject.SetActive(true);
            // The farm licence cost is shown here and enforced later by checkStaminaLicense.
            licenceTxt.text = ((setting_info)Cache.SettingInfo["wow_grow_cost"]).value;
            //send msg
            JsonData paras = new JsonData();
            paras["x"] = _tileInfo.x;
            paras["y"] = _tileInfo.y;
            Socket.Send(CMD.WorldWar_getGrowRes, paras);
            // Farm duration is 1800 seconds minus 60 seconds for every 100 troop units above 100,
            // with a floor of 60. For example, num 600 gives 1800 - 300 = 1500 seconds, while num
            // 3100 would reach 0, so 60 is shown.
            farmTxt.text = (1800 - (_info.num - 100) / 100f * 60) >= 60 ? StringUtil.timeFormat(Mathf.Ceil(1800 - (_info.num - 100) / 100f * 60), false, false) : StringUtil.timeFormat(60, false, false);
        }
    }

    string checkStaminaLicense()
    {
        // Every occupied slot (heroid not 0) needs at least wow_stamina_cost stamina; empty slots
        // are skipped. The first slot that falls short returns the stamina message.
        int _val = Convert.ToInt32(((setting_info)Cache.SettingInfo["wow_stamina_cost"]).value);
        for (int i = 0; i < upInfoList.Count; i++)
        {
            if (upInfoList[i].heroid != 0 && upInfoList[i].stamina < _val)
            {
                return Manager.Language.GetString("Wow3BattleEnsurePanel.tip.1");
            }
        }
        // Only farm moves also require enough licences, compared against wow_grow_cost.
        if (_type == (int)WorldWarConst.AddTroopType.WAR_FARM)
        {
            if (Data.worldWar.license_num < Convert.ToInt32(((setting_info)Cache.SettingInfo["wow_grow_cost"]).value))
            {
                return Manager.Language.GetString("Wow3BattleEnsurePanel.tip.2");
            }
        }
        return string.Empty;
    }

    private void showStaminaRes(string res)
    {
        // All labels are hidden first, so only the resources named in this reply become visible.
        // Nothing is shown when battlePanel.resInfo is null.
        woodTxt.gameObject.SetActive(false);
        foodTxt.gameObject.SetActive(false);
        ironTxt.gameObject.SetActive(false);
        stoneTxt.gameObject.SetActive(false);
        mizunotamaTxt.gameObject.SetActive(false);
        hinotamaTxt.gameObject.SetActive(false);
        kinotamaTxt.gameObject.SetActive(false);
        if (battlePanel.resInfo != null)
        {
            List<ItemInfo> _list = ResInfo.str2itemList(res);
            for (int i = 0; i < _list.Count; i++)
            {
                ItemInfo _info = _list[i];
                // Matching is by sysid: "rock" feeds the stone label, and unknown ids are ignored.
                switch (_info.sysid)
                {
                    case "wood":
                        woodTxt.text = StringUtil.formatCount(_info.num);
                        woodTxt.gameObject.SetActive(true);
                        break;
                    case "food":
                        foodTxt.text = StringUtil.formatCount(_info.num);
                        foodTxt.gameObject.SetActive(true);
                        break;
                    case "iron":
                        ironTxt.text = StringUtil.formatCount(_info.num);
                        ironTxt.gameObject.SetActive(true);
                        break;
                    case "rock":
                        stoneTxt.text = StringUtil.formatCount(_info.num);
                        stoneTxt.gameObject.SetActive(true);
                        break;
                    case "mizunotama":
                        mizunotamaTxt.text = StringUtil.formatCount(_info.num);
                        mizunotamaTxt.gameObject.SetActive(true);
                        break;
                    case "hinotama":
                        hinotamaTxt.text = StringUtil.formatCount(_info.num);
                        hinotamaTxt.gameObject.SetActive(true);
                        break;
                    case "kinotama":
                        kinotamaTxt.text = StringUtil.formatCount(_info.num);
                        kinotamaTxt.gameObject.SetActive(true);
                        break;
                    default:
                        break;
                }
            }
        }
        // Repositions the grid after the visibility changes so the layout follows the labels now
        // shown.
        resList.Reposition();
    }


    void handleFormation()
    {
        // Builds five slots with pos 1 to 5 and the current troop id. Slots not replaced below
        // stay as these fresh entries, which the item view blanks when their heroid is 0.
        upInfoList = new List<WorldWarData.NewTroopHeroInfo>();
        for (int i = 0; i < 5; i++)
        {
            WorldWarData.NewTroopHeroInfo newInfo = new WorldWarData.NewTroopHeroInfo();
            newInfo.pos = i + 1;
            newInfo.troopid = _info.id;
            upInfoList.Add(newInfo);
        }
        for (int i = 0; i < Data.hero.heroList.Count; i++)
        {
            HeroInfo hero = (HeroInfo)Data.hero.heroList[i];
            // Only heroes present in the troop hero table, which is keyed by pid, are considered;
            // each one gets its HeroInfo attached.
            if (!Data.worldWar.troop.heroList.Contains(hero.pid))
                continue;
            WorldWarData.NewTroopHeroInfo temp = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[hero.pid];
            temp.hInfo = hero;
            // A hero is placed only when its troopid is not 0 and con.heroList has an entry for
            // it. That entry's value is a 1-based slot, so a value of 2 goes to upInfoList[1], and
            // values outside 1 to 5 would index outside the list. The updated entry is then
            // written back to the troop hero table.
            if (temp.troopid != 0 && Data.worldWar.con.heroList.Contains(temp.heroid))
            {
                int p = Convert.ToInt32(Data.worldWar.con.heroList[temp.heroid].ToString());
                temp.pos = p;
                upInfoList[(temp.pos - 1)] = temp;
                Data.worldWar.troop.heroList[temp.heroid] = temp;
            }
        }
    }
}
