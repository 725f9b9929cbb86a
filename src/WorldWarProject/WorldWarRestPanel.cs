/*
 * Lets the player put part of the available troops on vacation and later end it. show builds one
 * slider row per entry in availableList, and every slider change reruns showResourceTxt, which
 * recounts the selection against the configured cap and sets vacationTip. The rest button then
 * either shows that tip or sends a type 1 vacation request built from the nonzero sliders, while
 * the cancel button sends a type 2 request. Replies reach OnVacation only while the panel is
 * enabled; it rewrites the shared Data.worldWar troop state and calls show again, which starts or
 * stops the per-second reduceTime countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldWarRestPanel : BaseMonoBehaviour
{
    private UILabel restTimeTxt;
    private UILabel restNumTxt;
    private UILabel restingTxt;
    private UILabel numTxt;
    private UILabel timeTxt;
    private GameObject restBtn;
    private GameObject cancelBtn;
    private WorldWarArmyScrollView scrollView;
    /// <summary>
    /// Multi-troop row data for the hero's job. It is looked up again on every show and passed to
    /// each slider row.
    /// </summary>
    private wow_troop_multi wm_info;

    /// <summary>
    /// Holds one slider per available troop entry, in availableList order. Both the rest request
    /// and showResourceTxt read it.
    /// </summary>
    private List<WorldWarArmySlider> sliderList;

    /// <summary>
    /// Empty when the current selection fits under the cap. Otherwise it holds the red warning that
    /// the rest button shows instead of sending.
    /// </summary>
    private string vacationTip = string.Empty;
    /// <summary>
    /// Sum of troops already on vacation, computed in show and subtracted from the cap.
    /// </summary>
    private int _vacationNum;
    private int _selectNum;

    private int type;

    /// <summary>
    /// Lets show call Awake directly on an inactive panel. The later Awake that Unity runs on
    /// activation then returns early.
    /// </summary>
    private bool initAwake;

    private void Awake()
    {
        if (initAwake)
            return;
        restTimeTxt = transform.FindChild("restTimeTxt").GetComponent<UILabel>();
        restNumTxt = transform.FindChild("restNumTxt").GetComponent<UILabel>();
        restingTxt = transform.FindChild("restingTxt").GetComponent<UILabel>();
        numTxt = transform.FindChild("numTxt").GetComponent<UILabel>();
        timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();
        restBtn = transform.FindChild("restBtn").gameObject;
        cancelBtn = transform.FindChild("cancelBtn").gameObject;
        scrollView = transform.FindChild("ScrollView1").GetComponent<WorldWarArmyScrollView>();

        UIEventListener.Get(restBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;

        initAwake = true;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == restBtn)
        {
            if (vacationTip == string.Empty)
            {
                // str is the request payload and vacationName is the text for the confirm dialog.
                // Both skip sliders set to 0.
                string str = string.Empty;
                string vacationName = string.Empty;
                for (int i = 0; i < sliderList.Count; i++)
                {
                    if (sliderList[i].num != 0)
                    {
                        if (str == string.Empty)
                        {
                            // Entries are written as level:count and joined by semicolons. For
                            // example, level 3 with 50 and level 5 with 20 give 3:50;5:20.
                            str = string.Format("{0}:{1}", sliderList[i].wi_info.level, sliderList[i].num);
                            vacationName = string.Format("Lv.{0}{1}: {2}", sliderList[i].wi_info.level, sliderList[i].wm_info.name, sliderList[i].num);
                        }
                        else
                        {
                            str += string.Format(";{0}:{1}", sliderList[i].wi_info.level, sliderList[i].num);
                            vacationName += string.Format("; Lv.{0}{1}: {2}", sliderList[i].wi_info.level, sliderList[i].wm_info.name, sliderList[i].num);
                        }
                    }
                }

                // Checked after the loop, so an empty selection never reaches the dialog or the
                // server.
                if (_selectNum == 0)
                {
                    Tip.show("[FF0000]请选择休息士兵", 20);
                    return;
                }

                Dialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format("确定将 {0} 休息吗?", vacationName), (yes) =>
                {
                    if (yes)
                    {
                        LitJson.JsonData data = new LitJson.JsonData();
                        data["type"] = 1;
                        data["data"] = str;
                        Socket.Send(CMD.WorldWar_vacation, data);
                    }
                });
            }
            else
            {
                Tip.show(vacationTip, 20);
            }
        }
        else if (go == cancelBtn)
        {
            Dialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), "确定要解除休假吗", (yes) =>
            {
                if (yes)
                {
                    LitJson.JsonData data = new LitJson.JsonData();
                    data["type"] = 2;
                    data["data"] = string.Empty;
                    Socket.Send(CMD.WorldWar_vacation, data);
                }
            });
        }
    }

    private void OnEnable()
    {
        if (Socket)
        {
            // The reply handler is registered only while the panel is enabled. A reply that
            // arrives while the panel is hidden therefore updates neither the data nor this UI.
            Socket.addCallBack(CMD.WorldWar_vacation, OnVacation);
        }
    }

    private void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_vacation, OnVacation);
        }
    }

    void OnVacation(LitJson.JsonData msg)
    {
        // The reply type decides the vacation state: 1 stores the new vacation and 2 clears it.
        type = (int)msg["data"]["type"];
        if (type == 1)
        {
            Data.worldWar.troopAllInfo.vacationInfo = LitJson.JsonMapper.ToObject<WorldWarData.VacationInfo>(msg["data"].ToJson());
            Data.worldWar.troopAllInfo.vacationInfo.vacationList = new List<WorldWarData.TroopInfo>();
            // The list map holds troop id to count, and each pair becomes a TroopInfo. For
            // example, {"12": 40} gives id 12 with num 40.
            System.Collections.IDictionary dict = Data.worldWar.troopAllInfo.vacationInfo.list;
            System.Collections.IDictionaryEnumerator dictEnum = dict.GetEnumerator();
            while (dictEnum.MoveNext())
            {
                object key = dictEnum.Key;
                object value = dictEnum.Value;

                WorldWarData.TroopInfo troopInfo = new WorldWarData.TroopInfo();
                troopInfo.id = System.Convert.ToInt32(key.ToString());
                troopInfo.num = System.Convert.ToInt32(value.ToString());

                Data.worldWar.troopAllInfo.vacationInfo.vacationList.Add(troopInfo);
            }
        }
        else if(type == 2)
        {
            Data.worldWar.troopAllInfo.vacationInfo = null;
        }

        // Both reply types carry the new troop map, so the available list is rebuilt from scratch
        // in either case before show redraws from it.
        Data.worldWar.troopAllInfo.availableList = new List<WorldWarData.TroopInfo>();
        System.Collections.IDictionary availableDict = msg["data"]["troop"];
        System.Collections.IDictionaryEnumerator availableDictEnum = availableDict.GetEnumerator();
        while (availableDictEnum.MoveNext())
        {
            object key = availableDictEnum.Key;
            object value = availableDictEnum.Value;

            WorldWarData.TroopInfo troopInfo = new WorldWarData.TroopInfo();
            troopInfo.id = System.Convert.ToInt32(key.ToString());
            troopInfo.num = System.Convert.ToInt32(value.ToString());

            Data.worldWar.troopAllInfo.availableList.Add(troopInfo);
        }

        show();
    }

    public void show()
    {
        if (!initAwake)
            Awake();
        gameObject.SetActive(true);

        wm_info = (wow_troop_multi)Cache.WowTroopMultiList[Data.hero.master.baseInfo.job];

        // Old rows are removed and sliderList is replaced, so slider references from the previous
        // show are dropped.
        scrollView.removeItems();
        sliderList = new List<WorldWarArmySlider>();

        for (int i = 0; i < Data.worldWar.troopAllInfo.availableList.Count; i++)
        {
            WorldWarData.TroopInfo troopInfo = Data.worldWar.troopAllInfo.availableList[i];
            wow_troop_info wi_info = (wow_troop_info)Cache.WowTroopInfoList[troopInfo.id];
            GameObject itemObj = scrollView.addItem(wi_info, wm_info, 4, troopInfo.num);
            WorldWarArmySlider item = itemObj.GetComponent<WorldWarArmySlider>();
            sliderList.Add(item);
            // Every slider move reruns showResourceTxt, which keeps num, _selectNum and
            // vacationTip current for the rest button.
            EventDelegate.Add(item.slider.onChange, showResourceTxt);
        }

        scrollView.Reposition();

        setting_info info = (setting_info)Cache.SettingInfo["troop_vacation_hour"];
        // The setting is given in hours and converted to seconds for the formatter. For example, 8
        // becomes 28800.
        timeTxt.text = StringUtil.timeFormat((System.Convert.ToInt32(info.value)) * 60 * 60, false, false);
        _vacationNum = 0;
        if (Data.worldWar.troopAllInfo.vacationInfo != null)
        {
            type = 1;
            cancelBtn.SetActive(true);
            restBtn.SetActive(false);
            numTxt.gameObject.SetActive(false);
            timeTxt.gameObject.SetActive(false);
            restingTxt.gameObject.SetActive(true);
            for (int i = 0; i < Data.worldWar.troopAllInfo.vacationInfo.vacationList.Count; i++)
            {
                _vacationNum += Data.worldWar.troopAllInfo.vacationInfo.vacationList[i].num;
            }

            // Cancelling before InvokeRepeating prevents timers from stacking across repeated show
            // calls. The direct call fills the label immediately instead of after one second.
            CancelInvoke("reduceTime");
            reduceTime();
            InvokeRepeating("reduceTime", 1, 1);
        }
        else
        {
            type = 2;
            cancelBtn.SetActive(false);
            restBtn.SetActive(true);
            numTxt.gameObject.SetActive(true);
            timeTxt.gameObject.SetActive(true);
            restingTxt.gameObject.SetActive(false);
            CancelInvoke("reduceTime");
            restTimeTxt.text = "00:00:00";
        }

        restNumTxt.text = StringUtil.formatCount(_vacationNum);
        showResourceTxt();
    }

    void showResourceTxt()
    {
        setting_info info = (setting_info)Cache.SettingInfo["troop_max_battle_base_unit"];
       _selectNum = 0;
        for (int i = 0; i < sliderList.Count; i++)
        {
            // Each slider's count is its _maxNum scaled by the slider value and rounded by
            // Convert.ToInt32. For example, _maxNum 200 at 0.5 gives 100.
            sliderList[i].num = System.Convert.ToInt32(sliderList[i]._maxNum * sliderList[i].slider.value);
            _selectNum += sliderList[i].num;
        }
        // Shows the selection against the remaining room. For example, a cap of 1000 with 300 on
        // vacation and 800 selected shows 800/700, and since 1100 exceeds 1000 the warning is set.
        numTxt.text = string.Format("{0}/{1}", StringUtil.formatCount(_selectNum), System.Convert.ToInt32(info.value) - _vacationNum);

        if((_selectNum+_vacationNum) > System.Convert.ToInt32(info.value))
        {
            vacationTip = "[FF0000]休假士兵超过最大上限";
        }
        else
        {
            vacationTip = string.Empty;
        }
    }

    private void reduceTime()
    {
        // Shows the remaining seconds minus one; for example, expire 1000 at local time 900 shows
        // 99. Once the value is negative the timer stops. This only runs while vacationInfo is
        // set, because show cancels it otherwise.
        int expire = Data.worldWar.troopAllInfo.vacationInfo.expire - Data.role.local_time - 1;
        if (expire >= 0)
        {
            restTimeTxt.text = StringUtil.timeFormat(expire, false, false);
        }
        else
        {
            CancelInvoke("reduceTime");
        }
    }

}
