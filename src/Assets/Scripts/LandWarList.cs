/*
 * Drives the land-war city list screen. Awake caches the localized labels, names and star rows for
 * each land in the cache, and wires every button and city to one click handler or to a request to
 * enter that land. While the object is enabled it listens for the enter, enter-land and close
 * socket replies. show() fills in the rank, a countdown that refreshes every second, and the owner
 * tag on each occupied city. Replies then switch to the land panel, or back to the first panel
 * with the end report.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;

public class LandWarList : BaseMonoBehaviour
{
    public GameObject tipBtn;
    public GameObject tipBtnOK;
    public GameObject closeBtn;
    public GameObject rankAwardBtn;
    public GameObject landAwardBtn;
    public GameObject gradeRankBtn;
    public Transform names;

    public LandWarAwardPanel personAwardPanel;
    public LandWarAwardPanel2 landAwardPanel;

    public List<GameObject> cityList;
    List<UILabel> nameList;
    List<GameObject> starList;

    public GameObject tipPanel;
    public UIScrollView tipScollView;

    public UILabel endTimeTxt;
    public UILabel myRankTxt;
    public UILabel tipTitleTxt;
    public UILabel tipTxt1;

	UILabel modulartitleTxt;
	UILabel rankingTxt;
	UILabel rewardTxt;
	UILabel rankTxt;
	UILabel leftTxt;
	UILabel tipTxt;
    void InitPanel()
	{
		// Paths are relative to this panel's transform, so renaming a child in the prefab breaks
		// the lookup on this line.
		modulartitleTxt = transform.FindChild("BG/modulartitleTxt").GetComponent<UILabel>();
		rankingTxt = transform.FindChild("rankAwardBtn/rankingTxt").GetComponent<UILabel>();
		rewardTxt = transform.FindChild("landAwardBtn/rewardTxt").GetComponent<UILabel>();
		rankTxt = transform.FindChild("leftFormation/myRanktxt/rankTxt").GetComponent<UILabel>();
		leftTxt = transform.FindChild("leftFormation/myRanktxt/leftTxt").GetComponent<UILabel>();
		tipTxt = transform.FindChild("tipTxt").GetComponent<UILabel>();
		InitDefaultUIlabel();
	}
	void InitDefaultUIlabel()
	{
		// Each key is the declaring type name plus the label name, giving
		// "LandWarList.modulartitleTxt" and so on in the language table.
		modulartitleTxt.text = Manager.Language.GetString(MethodBase.GetCurrentMethod().DeclaringType + "." + "modulartitleTxt");
		rankingTxt.text = Manager.Language.GetString(MethodBase.GetCurrentMethod().DeclaringType + "." + "rankingTxt");
		rewardTxt.text = Manager.Language.GetString(MethodBase.GetCurrentMethod().DeclaringType + "." + "rewardTxt");
		rankTxt.text = Manager.Language.GetString(MethodBase.GetCurrentMethod().DeclaringType + "." + "rankTxt");
		leftTxt.text = Manager.Language.GetString(MethodBase.GetCurrentMethod().DeclaringType + "." + "leftTxt");
		tipTxt.text = Manager.Language.GetString(MethodBase.GetCurrentMethod().DeclaringType + "." + "tipTxt");
	}



	public void Awake()
	{
		InitPanel ();
		// Every button shares onClick, which tells them apart by comparing the clicked object
		// against these fields.
		UIEventListener.Get(tipBtn).onClick = onClick;
        UIEventListener.Get(tipBtnOK).onClick = onClick;
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(rankAwardBtn).onClick = onClick;
        UIEventListener.Get(landAwardBtn).onClick = onClick;
        UIEventListener.Get(gradeRankBtn).onClick = onClick;

        nameList = new List<UILabel>();
		starList = new List<GameObject>();
		// Children of names must be called nameTxt1, nameTxt2 and so on, and cityList needs at
		// least as many entries as names has children, because index i-1 pairs each label with a
		// city.
		for(int i=1;i<=names.childCount;i++)
		{
			UILabel nameTxt=names.Find("nameTxt"+i).GetComponent<UILabel>();
			GameObject stars=cityList[i-1].transform.FindChild("stars").gameObject;
			nameList.Add(nameTxt);
			starList.Add(stars);
		}

		// The cache is read with 1-based keys (list[i+1]) but the lists filled above are 0-based.
		// The cache must not have more entries than there are name labels.
		CacheWrap<union_war_land> list=Cache.UnionWarLandList;
		for(int i=0;i<list.Count;i++)
		{
			union_war_land n=(union_war_land)list[i+1];
			nameList[i].text=n.name;
			UIGrid grid=starList[i].GetComponentInChildren<UIGrid>();
			// DestroyImmediate is needed here because the loop re-reads childCount on each pass. A
			// deferred Destroy would leave the count unchanged and never end the loop. For
			// example, with five stars and n.star 3, two are removed.
			while(starList[i].transform.childCount>n.star)
			{
				DestroyImmediate(starList[i].transform.GetChild(0).gameObject);
			}
			// Closes the gaps left by the removed stars.
			grid.Reposition();
		}
        for (var i = 0; i < cityList.Count; i++)
        {
            // city is declared inside the loop, so each closure below captures its own city and
            // not the last one.
            var city = cityList[i];
            IndexPanel.RegistUIButton(city, (go) =>
             {
                 SoundUtils.PlaySFX(SoundUtils.effect.click);
                 JsonData js = new JsonData();
                 // Everything after the first 12 characters of the city object's name is sent as
                 // the land id. City objects must keep that naming pattern.
                 js["id"] = city.name.Substring(12);
                 // The reply comes back through onEnterLand, registered in OnEnable.
                 Socket.Send(CMD.UnionWar_enterland, js);
             });
        }

        showTip();
    }

    void showTip()
    {
        tipTitleTxt.text = Manager.Language.GetString("LandWarFirstPanel.tipTitleTxt");
        string value = Manager.Language.GetString("LandWarFirstPanel.str");
        // Converts escape sequences stored in the language text, such as \n, into real characters
        // before display.
        value = Regex.Unescape(value);
        tipTxt1.text = value;
    }

    void onCityClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        
    }

    void onClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(closeBtn==go)
		{
			main.hideLandWarListPanel();
            main.showLandWarFirstPanel();
        }else if(rankAwardBtn==go)
		{
			// Award panels are loaded from the prefab only on the first click. Later clicks
			// reactivate the same instance.
			if (personAwardPanel==null) {
				personAwardPanel=ToolKit.loadPrefab<LandWarAwardPanel>("panles/LandWarAwardPanel",transform, "LandWarAwardPanel");
			}
			personAwardPanel.gameObject.SetActive(true);
        }
        else if(landAwardBtn==go)
        {
            if (landAwardPanel == null)
            {
                landAwardPanel = ToolKit.loadPrefab<LandWarAwardPanel2>("panles/LandWarAwardPanel2", transform, "LandWarAwardPanel2");
            }
            landAwardPanel.gameObject.SetActive(true);
        }
        else if (gradeRankBtn == go)
        {
            // The grade panel is parented to this panel's parent, not to this panel.
            ToolKit.loadPrefab<LandWarGradePanel>("panles/LandWarGradePanel", transform.parent, "LandWarGradePanel");
        }
        else if (tipBtn == go)
        {
            tipPanel.SetActive(true);
            // Scrolls the tip text back to the top each time the tip is opened.
            tipScollView.ResetPosition();
        }
        else if (tipBtnOK == go)
        {
            tipPanel.SetActive(false);
        }
    }

    void onPress(GameObject go,bool state)
    {
        if (state) {
            UITooltip.Show("NoNoNo");
        }else{
            UITooltip.Hide();
        }
        
    }
	public void OnEnable()
	{
		// Callbacks are registered only while enabled, so replies that arrive while the panel is
		// hidden are not handled here.
		if (Socket) {
			Socket.addCallBack(CMD.UnionWar_enter,onEnter);
            Socket.addCallBack(CMD.UnionWar_enterland, onEnterLand);
			Socket.addCallBack(CMD.UnionWar_close,onClose);
		}
	}
	public void OnDisable()
	{
		if (Socket) {
			Socket.removeCallBack(CMD.UnionWar_enter,onEnter);
			Socket.removeCallBack(CMD.UnionWar_enterland,onEnterLand);
			Socket.removeCallBack(CMD.UnionWar_close,onClose);
		}
        // Stops the InvokeRepeating countdown started by show().
        CancelInvoke();
	}
    void onEnter(JsonData msg)
    {
        // Stores the war data and the occupation list before show() reads them.
        Data.landWar.initData(msg["data"]);
        Data.landWar.initOccupyList(msg["data"]["list"]);
        show();
    }
    void onClose(JsonData msg)
    {
        // Sent when the war ends: returns to the first panel, stores the report, then opens the
        // end panel.
        main.hideLandWarListPanel();
        main.showLandWarFirstPanel();
        Data.landWar.initLandReport(msg["data"]);
        main.showLandEndPanel();
    }

    void onEnterLand(JsonData msg)
    {
        // Reply to the enter-land request sent from a city click. The land info is stored before
        // the land panel is shown.
        Data.landWar.initLandInfo(msg["data"]);
        main.hideLandWarListPanel();
        main.showLandWarPanel();
    }
    public void show(bool send=false)
    {
        gameObject.SetActive(true);
        if (send)
            Socket.Send(CMD.UnionWar_enter);
        myRankTxt.text = Convert.ToString(Data.landWar.myrank);
        showCDtime();
        // Refreshes the countdown every second, starting one second from now. OnDisable cancels
        // it.
        InvokeRepeating("showCDtime", 1, 1);
        for(int i=0;i<Data.landWar.occupyList.Count;i++)
        {
            LandWarData.OccupyInfo item = Data.landWar.occupyList[i];
            // Unowned lands are skipped.
            if (string.IsNullOrEmpty(item.owner)) continue;
            
            // Occupation ids are 1-based, so id 3 selects cityList[2].
            UILabel txt = cityList[item.id - 1].transform.FindChild("occupyTxt").GetComponent<UILabel>();
            // The NGUI colour markup shows the owner's short name and full name in green.
            txt.text = "[00ff00]☆"+item.owner_short+"☆"+item.owner+"[-]";
            txt.gameObject.SetActive(true);
        }
    }

    void showCDtime()
    {
        // Seconds left, for example endTime 1000 with local_time 940 gives 60, which is passed to
        // timeFormat.
        int unixTime = Data.landWar.endTime - Data.role.local_time;
        endTimeTxt.text = string.Format(Manager.Language.GetString(MethodBase.GetCurrentMethod().DeclaringType + "." + "endTimeTxt"), StringUtil.timeFormat(unixTime));
    }
}
