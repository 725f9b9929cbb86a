/*
 * Drives the league war screen. Awake resolves child labels and wires the buttons: most go to one
 * shared onClick dispatcher, and the rule button goes to a press tooltip. It also maps each cached
 * city id to its LeagueCityPoint on the map. While the screen is enabled, it registers socket
 * callbacks and requests war info; each war info reply refills Data.leagueWar and redraws the
 * whole screen through showCity, which also restarts a once-per-second countdown. Other replies
 * load sub-panels from prefabs the first time they are needed and show them, and end-of-war and
 * grade-up replies request war info again so the screen refreshes.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using LitJson;

public class LeagueWar : BaseMonoBehaviour {
	public GameObject returnBtn;//返回按钮
	public GameObject map;//地图
	//城池Info
	public UISprite gradeIcon;//爵位图标
	public GameObject box1;//awardBox1
	public UISprite box2;//awardBox2
	public GameObject roundLight2;

	public GameObject goodeffect;//点赞effect

	public UIButton ruleBtn;//规则按钮
	public UIButton editBtn;//编辑按钮(编宣言)
	public UIButton fightBtn;//城池列表按钮
	public UIButton honerBtn;//联盟战队
	public UIButton goodBtn;//点赞按钮
	public GameObject hangBtn;//挂机按钮
	public UIInput talkTxt;//编辑文本按钮

	//战队头像
	public BaseAvatar avatar1;//战队成员们
	public BaseAvatar avatar2;
	public BaseAvatar avatar3;
	public BaseAvatar avatar4;
	public GameObject silhouette1;//剪影
	public GameObject silhouette2;
	public GameObject silhouette3;
	public GameObject silhouette4;
	public TipSign honerTip;//联盟战队红点
	public TipSign awardTip;//爵位红点
	public TipSign hangTip;//挂机红点
	#region
	/// <summary>
	/// Awake fills these three lists in slot order 1 to 4, and showCity reads all three with the
	/// same slot index, so they must stay aligned and hold at least four entries each.
	/// </summary>
	public ArrayList avatarList;//avatar集合
	public ArrayList avatarNameList;//名字集合
	public ArrayList silhouetteList;//剪影集合
	#endregion

	public LeagueBattleWar battleWar;//战斗panel
	public LeagueGradeUpPanel gradeUpPanel;//爵位升级
	public LeagueGradeAwardPanel gradeAwardPanel;//爵位奖励
	public LeagueWarCityInfoPanel cityPanel;//landAward 开金花
	public LeagueWarOKPanel fightOKPanel;//攻城panel
	public LeagueWarCityListPanel warListPanel;//城池列表
	public WarHangPanel warHangPanel;//挂机配置
	public LeagueWarEndPanel endPanel;//战斗结束panel
	public LeagueWarAwardPanel rankPanel;//联盟排行榜

	public GameObject rankBtn;//联盟排行按钮
	public UISprite miniIcon;//联盟图标

	/// <summary>
	/// Keyed by city id and filled once in Awake; showCity looks points up by LeagueWarData.Map.id,
	/// and an id not found here is logged instead of drawn.
	/// </summary>
	private Hashtable mapList;//map地图点 缓存list
	private setting_info league_war_endorse_time;//点赞时间
	private setting_info league_war_auto_level;//挂机配置等级
	/// <summary>
	/// Comma-split pieces of the endorse-time setting, read by getNearTime with the war position as
	/// index.
	/// </summary>
	private string[] timeArr;		//联盟战斗时间参数安排list

	//MSG
	public UILabel cdTxt;//CD time
	public UILabel aliveTxt;//存活人数
	public UILabel restTxt;//剩余人数
	public UILabel goodTxt;//点赞txt
	public UILabel grade1Txt;//爵位1
	public UILabel grade2Txt;//爵位2
	public UILabel resTxt;//挂机获得资源
	public UILabel isHangTxt;//是否挂机

	public UILabel shortmTxt1;//城池战队1
	public UILabel shortmTxt2;//城池战队2
	public UILabel shortmTxt3;//城池战队3
	public UILabel shortTxt1;//滚动城池战队1
	public UILabel shortTxt2;//滚动城池战队2
	public UILabel shortTxt3;//滚动城池战队3
	public UILabel perTxt1;//城池成功率1
	public UILabel perTxt2;//城池成功率2
	public UILabel perTxt3;//城池成功率3

	public UILabel honerTxt;//联盟战队txt
	public UILabel roundTxt;//联盟战斗第几轮Txt
	public UILabel playerNameTxt;//杯主名字
	public UILabel leagueNameTxt;//所在联盟名字
	public UILabel heroNameTxt1;//英雄名字1
	public UILabel heroNameTxt2;//英雄名字2
	public UILabel heroNameTxt3;//英雄名字3
	public UILabel heroNameTxt4;//英雄名字4
	public UILabel tipTxt;//tip联盟战斗 开启-结束

	private UILabel title; //联盟战标题
	private UILabel rankBtnTxt; //联盟排行按钮名字
	private UILabel defaultTxt1;//我的战队名
	private UILabel box2Txt;//城池礼包开启Txt
	private UILabel editBtnTxt; //编辑按钮Txt
	private UILabel honerBtnTxt;// 战队按钮txt
	private UILabel defaultTxt2; //倒计时txt

	/// <summary>
	/// Every child path looked up here must exist in the prefab, because GetComponent is called
	/// straight on the FindChild result; it must also run before InitDefaultUIlabel, which writes
	/// into these labels.
	/// </summary>
	private void InitPanel(){
		title = transform.FindChild("downBg/bg1/title").GetComponent<UILabel>();
		rankBtnTxt = rankBtn.transform.FindChild("Label").GetComponent<UILabel>();
		defaultTxt1 = transform.FindChild("downBg/bg1/txt").GetComponent<UILabel>();
		box2Txt = box2.transform.FindChild("Label").GetComponent<UILabel>();
		editBtnTxt = editBtn.transform.FindChild("buTxt").GetComponent<UILabel>();
		honerBtnTxt = honerBtn.transform.FindChild("honerTxt").GetComponent<UILabel>();
		defaultTxt2 = transform.FindChild("downBg/Txt").GetComponent<UILabel>();
		InitDefaultUIlabel();
	}

	//初始化UIlabel字段
	private void InitDefaultUIlabel(){
		title.text = Manager.Language.GetString("LeagueWar.title");
		rankBtnTxt.text = Manager.Language.GetString("LeagueWar.rankBtnTxt");
		defaultTxt1.text = Manager.Language.GetString("LeagueWar.defaultTxt1");
		box2Txt.text = Manager.Language.GetString("LeagueWar.box2Txt");
		editBtnTxt.text = Manager.Language.GetString("BtnEdit");
		honerBtnTxt.text = Manager.Language.GetString("LeagueWar.honerBtnTxt");
		defaultTxt2.text = Manager.Language.GetString("LeagueWar.defaultTxt2");
	}

	/// <summary>
	/// InitPanel runs first so the labels exist before anything else touches them.
	/// </summary>
	void Awake() {
		InitPanel();
		UIEventListener.Get(returnBtn).onClick = onClick;//返回按钮
		UIEventListener.Get(ruleBtn.gameObject).onPress = onPress;//规则按钮
		UIEventListener.Get(editBtn.gameObject).onClick=onClick;//编辑按钮
		UIEventListener.Get(box1).onClick = onClick;//打开爵位奖励panel
		UIEventListener.Get(box2.gameObject).onClick = onClick;//打开city金花
		UIEventListener.Get(fightBtn.gameObject).onClick = onClick;//打开城池列表
		UIEventListener.Get(honerBtn.gameObject).onClick = onClick;//打开联盟战队
		UIEventListener.Get(goodBtn.gameObject).onClick = onClick;//总统点赞
		UIEventListener.Get(hangBtn).onClick = onClick;//配置挂机
		UIEventListener.Get(rankBtn).onClick = onClick;//联盟战队光荣榜

		#region 初始化avatarList
		avatarList = new ArrayList();
		avatarNameList = new ArrayList();
		silhouetteList = new ArrayList();
		avatarList.Add(avatar1);
		avatarList.Add(avatar2);
		avatarList.Add(avatar3);
		avatarList.Add(avatar4);
		avatarNameList.Add(heroNameTxt1);
		avatarNameList.Add(heroNameTxt2);
		avatarNameList.Add(heroNameTxt3);
		avatarNameList.Add(heroNameTxt4);
		silhouetteList.Add(silhouette1);
		silhouetteList.Add(silhouette2);
		silhouetteList.Add(silhouette3);
		silhouetteList.Add(silhouette4);
		#endregion

		//从缓存中取得map城池列表
		mapList = new Hashtable();
		// Each cached city needs a child named "point" plus its id under map, since the lookup
		// result is used without a check; the ids also have to be distinct, as Hashtable.Add
		// rejects a repeated key.
		Hashtable citys = Cache.LeagueWarCityList;
		foreach (DictionaryEntry data in citys) {
			league_war_city city = (league_war_city)data.Value;
			LeagueCityPoint point = map.transform.FindChild("point" + city.id).gameObject.GetComponent<LeagueCityPoint>();
			mapList.Add(city.id,point);
		}

		//初始化战队名 为空
		shortTxt1.text = string.Empty;
		shortTxt2.text = string.Empty;
		shortTxt3.text = string.Empty;

		//输入宣言请求
		EventDelegate.Add(talkTxt.onSubmit, () => {
			// Sends the typed declaration under the "war" key, then disables the input, so it can
			// only be edited again through the edit button.
			JsonData jd = new JsonData();
			jd["war"] = talkTxt.value;
			Socket.Send(CMD.League_modifyWar,jd);
			talkTxt.enabled = false;
		});

		//点赞间隔时间
		league_war_endorse_time=(setting_info)Cache.SettingInfo["league_war_endorse_time"];
		// Split once here and kept for the life of the screen.
		timeArr = StringUtil.Split(league_war_endorse_time.value, ",");
	}

	//显示规则
	void onPress(GameObject go,bool state) {
		// The tooltip stays up only while the button is held; Regex.Unescape turns escape
		// sequences in the localized text, such as \n, into real characters before display.
		if (state) {
			string text = Manager.Language.GetString("LeagueWar.onPress.tip");
			text=Regex.Unescape(text);
			UITooltip.Show(text);
		}else
		{
            UITooltip.Hide();
		}
	}
	
	public void OnEnable() {
		// Callbacks are registered before the request is sent so the reply finds its handler;
		// OnDisable removes the same six callbacks.
		if (Socket) {
			Socket.addCallBack(CMD.League_getWarInfo, onWarInfo);//联盟战面板info
			Socket.addCallBack(CMD.League_warClose, onWarClose);//联盟战胜利结束
			Socket.addCallBack(CMD.League_enterWar, onEnterInfo);//进入战斗
			Socket.addCallBack(CMD.League_gloryUp, onGloryUpInfo);//升级
			Socket.addCallBack(CMD.League_agree, onAgreeInfo);//点赞
			Socket.addCallBack(CMD.League_getCityInfo, onCityInfo);// city获得奖励
			Socket.Send(CMD.League_getWarInfo);
			Data.role.bind("league_point",showPoint);
		}
	}

	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.League_getWarInfo, onWarInfo);
			Socket.removeCallBack(CMD.League_warClose, onWarClose);
			Socket.removeCallBack(CMD.League_enterWar, onEnterInfo);
			Socket.removeCallBack(CMD.League_gloryUp, onGloryUpInfo);
			Socket.removeCallBack(CMD.League_agree, onAgreeInfo);
			Socket.removeCallBack(CMD.League_getCityInfo, onCityInfo);

			// Stops the showCDtime repeat that showCity started, so the countdown does not keep
			// running while the screen is hidden.
			CancelInvoke();
			Data.role.unbind("league_point",showPoint);
		}
	}
	//金花开启回调
	private void onCityInfo(JsonData msg) {
		// After the reward panel opens, the claimable flag is cleared, the glow turned off and the
		// box set to its opened sprite, matching what showCity derives from city_get and
		// city_tips.
		Data.leagueWar.initLandAward(msg["data"]);
		if (cityPanel == null) {
			cityPanel = ToolKit.loadPrefab<LeagueWarCityInfoPanel>("panles/LeagueWarCityInfoPanel",transform,"LeagueWarCityInfoPanel");//创建cityPanel
		}

		cityPanel.show();
		Data.role.city_get = 0;
		roundLight2.SetActive(false);//可领取动画关闭
		box2.spriteName = "kingdomcaseopen";
	}
	//点赞回调
	private void onAgreeInfo(JsonData msg) {
		setting_info infoY = (setting_info)Cache.SettingInfo["league_war_endorse_battle_num"];
		Tip.show(string.Format(Manager.Language.GetString("LeagueWar.onAgreeInfo.tip"), infoY.value), 20);

		// Stores the returned count and restarts startTime from the client clock, as onWarInfo
		// also does.
		int num = (int)msg["data"]["num"];
		Data.leagueWar.num = num;
		Data.leagueWar.startTime=Data.role.local_time;
	}

	private void onWarClose(JsonData msg) {
		// The battle panel is hidden only if it was ever loaded, then war info is requested again
		// so onWarInfo redraws the screen.
		Data.leagueWar.initEndWarInfo(msg["data"]);
		if (endPanel == null) {
			endPanel = ToolKit.loadPrefab<LeagueWarEndPanel>("panles/LeagueWarEndPanel",transform,"LeagueWarEndPanel");//创建endPanel
		}

		endPanel.show();
		if (battleWar){
			battleWar.gameObject.SetActive(false);
		}
		Socket.Send(CMD.League_getWarInfo);// 请求新的info
	}

	private void showPoint(object value) {

	}

	private void onGloryDailyInfo(JsonData msg) {

	}
	
	private void onGloryUpInfo(JsonData msg) {
		// The reward amount is passed to the grade-up panel as a string.
		string res = msg["data"]["res"].ToString();//得到升级奖励垒石数目
		if (gradeUpPanel == null) {
			gradeUpPanel = ToolKit.loadPrefab<LeagueGradeUpPanel>("panles/LeagueGradeUpPanel",transform,"LeagueGradeUpPanel");//创建gradeUpPanel
		}

		gradeUpPanel.show(res);
		Socket.Send(CMD.League_getWarInfo);// 请求新的info
	}
	//点击
	private void onClick(GameObject go) {
		// Dispatches by comparing the clicked object with each known button; an object matching
		// none of them only plays the click sound.
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == returnBtn) {
			main.hideLeagueWar();
			main.showIndexPanel();
		}else if (box1 == go) {//爵位奖励
			gradeAwardPanel.show();
			awardTip.hide();
		}else if (box2.gameObject == go) {//打开城池奖励
			Socket.Send(CMD.League_getCityInfo);
		}else if (editBtn.gameObject == go) {//编辑联盟宣言
			// Only the owner, whose owner_id equals the player's uid, gets an enabled and focused
			// input; for anyone else it stays disabled.
			talkTxt.enabled = Data.leagueWar.owner_id == Data.role.uid;
			if (talkTxt.enabled) {talkTxt.isSelected = true;}
		}else if (fightBtn.gameObject == go) {//发兵
			warListPanel.gameObject.SetActive(true);
		}else if (honerBtn.gameObject == go) {//打开联盟战队
			main.hideLeagueWar();
			main.showLeaguePanel(1);
			honerTip.hide();
		}else if (goodBtn.gameObject == go) {//总统点赞
			Socket.Send(CMD.League_agree);
			// The agree flag is set locally before any reply arrives; the effect and the text are
			// tied to the button state, so after a click the effect goes off and the text comes
			// on.
			Data.leagueWar.agree=1;//用于检测点赞状态
			goodBtn.isEnabled = false;
			goodeffect.SetActive(goodBtn.isEnabled);
			goodTxt.gameObject.SetActive(!goodBtn.isEnabled);
		}else if (hangBtn == go) {//挂机配置
			//检查vip等级
			int level=0;
			// Takes the level of the first VIP entry with league_war_auto equal to 1, in the
			// table's enumeration order; if no entry has it, level stays 0 and any non-negative
			// VIP level passes.
			Hashtable vipList = Cache.VipList;
			foreach (DictionaryEntry data in vipList) {
				vip vip = (vip)data.Value;
				if (vip.league_war_auto==1) {
					level=vip.level;
					break;
				}
			}

			if (Data.role.vip>=level) {
				if (warHangPanel == null) {
					warHangPanel = ToolKit.loadPrefab<WarHangPanel>("panles/WarHangPanel",transform,"WarHangPanel");//创建warHangPanel
					warHangPanel.leagueWar=this;
				}

				warHangPanel.gameObject.SetActive(true);
				hangTip.hide();
			}else
			{
				// Too low a VIP level opens the VIP warning with the required level instead of the
				// hang panel.
				main.showVipWarningPanel(level);
			}
		}else if (rankBtn == go) {//联盟战队光荣榜
			rankPanel.show();
		}
	}

	#region 请求接口
	/// <summary>
	/// Fills the shared war data, then redraws through showCity, then updates the three red-dot
	/// tips from the role and war flags.
	/// </summary>
	private void onWarInfo(JsonData msg) {
		Data.leagueWar.initData(msg["data"]);
		Data.leagueWar.init();
		showCity();
		Data.leagueWar.startTime=Data.role.local_time;
		honerTip.show(Data.role.league_gift,true);
		awardTip.show(Data.role.glory_get,true);
		hangTip.show(Data.leagueWar.auto_res,true);
	}

	private void onEnterInfo(JsonData msg) {
		// Closes the city list if it is open, loads battle data, creates the battle panel the
		// first time, and gives it the lower background object.
		if (warListPanel.gameObject.activeSelf) {
			warListPanel.gameObject.SetActive(false);
		}
		Data.leagueWar.initData(msg["data"]);
		Data.leagueWar.initBattle();
		if (battleWar == null) {
			battleWar=ToolKit.loadPrefab<LeagueBattleWar>("panles/LeagueBattleWar",transform,"LeagueBattleWar");//创建battle panel
			battleWar.downBg=transform.FindChild("downBg").gameObject;
		}
		battleWar.show();
	}
	#endregion
	//显示战部
	private void showCity() {

		#region MSGInfo
		//战斗开启显示
		leagueNameTxt.text = Data.leagueWar.getLeagueColorStr(Data.role.league_id,Data.leagueWar.getLeagueName(Data.role.league_id,true));
		// The icon sprite name is the league id followed by "sicon".
		miniIcon.spriteName=Data.role.league_id+"sicon";

		//滚动显示战队
		shortmTxt1.text = Data.leagueWar.name1;
		shortmTxt2.text = Data.leagueWar.name2;
		shortmTxt3.text = Data.leagueWar.name3;
		shortTxt1.text = Data.leagueWar.name1;
		shortTxt2.text = Data.leagueWar.name2;
		shortTxt3.text = Data.leagueWar.name3;
		// The "0" format rounds to a whole number, so 66.6 shows as "67%".
		perTxt1.text = Data.leagueWar.getPer1.ToString("0")+"%";
		perTxt2.text = Data.leagueWar.getPer2.ToString("0")+"%";
		perTxt3.text = Data.leagueWar.getPer3.ToString("0")+"%";

		//初始化城池点的显示
		int count = Data.leagueWar.mapList.Count;
		for (int i = 0; i < count; i++) {
			LeagueWarData.Map mapInfo = (LeagueWarData.Map)Data.leagueWar.mapList[i];
			LeagueCityPoint point = (LeagueCityPoint)mapList[mapInfo.id];
			// A map entry with no matching point is logged, and the loop moves on.
			if (point) {
				point.show(mapInfo);
				point.warOkPanel=fightOKPanel;
			}else
			{
				Debuger.Log("出错了->"+mapInfo.id);
			}
		}
		// The glory name is split at its first character that parses as a digit: for "Abc2", index
		// is 3, grade1Txt gets "Abc" and num is 2. With no digit, index stays 0, grade1Txt is
		// empty and num ends at 0 from the failed TryParse. Only one character is parsed, so only
		// that single digit is used.
		league_war_glory glory =(league_war_glory)Cache.LeagueWarGloryList[Data.role.glory_level];
		int num = 0;
		int index = 0;
		for (int i = 0; i < glory.name.Length; i++) {
			if (int.TryParse(glory.name[i].ToString(),out num))
			{
				index = i;
				break;
			}
		}
		grade1Txt.text = glory.name.Substring(0,index);
		grade2Txt.text = string.Format(Manager.Language.GetString("LeagueWar.grade2Txt"),num);
		gradeIcon.spriteName = glory.icon;
		gradeIcon.MakePixelPerfect();
		aliveTxt.text = string.Empty;
		restTxt.text = string.Empty;

		roundTxt.text=string.Format(Manager.Language.GetString("LeagueWar.roundTxt"), Data.leagueWar.pos);

		box2.spriteName = Data.leagueWar.city_tips==1?"kingdomcase" : "kingdomcaseopen";
		roundLight2.SetActive(Data.role.city_get==1);

		// Cancelling first keeps repeated war info replies from stacking timers; the direct call
		// fills the label at once instead of after the first second.
		CancelInvoke();
		showCDtime();//显示联盟战倒计时
		InvokeRepeating("showCDtime", 1, 1);//每秒更新cd时间

		talkTxt.enabled = false;
		editBtn.gameObject.SetActive(Data.leagueWar.owner_id == Data.role.uid);//编辑按钮
		// Shows the saved declaration, or the default text from settings when none is saved.
		if (!string.IsNullOrEmpty(Data.leagueWar.war)) {
			talkTxt.value=Data.leagueWar.war;
		}else
		{
			setting_info info=(setting_info)Cache.SettingInfo["league_war_default_des"];
			talkTxt.value = info.value;
		}

		//判断有无杯主
		if (!string.IsNullOrEmpty(Data.leagueWar.owner_name)) {
			playerNameTxt.text = string.Format(Manager.Language.GetString("LeagueWar.playerNameTxt.1"),Data.leagueWar.owner_name);
		}else
		{
			playerNameTxt.text = Manager.Language.GetString("LeagueWar.playerNameTxt.2");
		}
		#endregion
		//MemberList
		for(int i=0;i<4;i++)
		{
			// Slot i shows member i when it exists; otherwise it hides the avatar and shows the
			// silhouette and a placeholder name. Members past the fourth are not shown.
			BaseAvatar avatar=(BaseAvatar)avatarList[i];
			UILabel avatarName=(UILabel)avatarNameList[i];
			GameObject silhouetteObject=(GameObject)silhouetteList[i];
			if (Data.leagueWar.memberList.Count > i) {
				LeagueData.MemberInfo member = (LeagueData.MemberInfo)Data.leagueWar.memberList[i];
				avatar.show(member.mod);
				avatar.gameObject.SetActive(true);
				silhouetteObject.SetActive(false);//剪影的显示
				avatarName.text = HeroConstants.getHeroName(member.role_name,member.quality);
				// The position badge sprite name is the member's position followed by "icon".
				avatar.transform.FindChild("posSign").GetComponent<UISprite>().spriteName=member.position+"icon";
			}else
			{
				avatar.gameObject.SetActive(false);
				avatarName.text = Manager.Language.GetString("LeagueWar.heroNameTxt");
				silhouetteObject.SetActive(true);
			}
		}
		#region 点赞按钮
		// The effect is on exactly when the button is enabled, and the text shows exactly when it
		// is disabled.
		goodBtn.isEnabled = Data.leagueWar.agree != 0;
		goodTxt.gameObject.SetActive(!goodBtn.isEnabled);
		goodeffect.SetActive(goodBtn.isEnabled);
		//根据战斗进行来判断是否打开点赞
		if (Data.Data.leagueWar.pos >=2) {
			goodTxt.text = Manager.Language.GetString("LeagueWar.goodTxt.1");
		}else
		{
			goodTxt.text = string.Format(Manager.Language.GetString("LeagueWar.goodTxt.2"), getNearTime());
		}
		#endregion
		#region Tip显示
		//tip显示
		setting_info info_act_league_war_time=(setting_info)Cache.SettingInfo["act_league_war_time"];
		// Each entry is read by fixed offsets as HH:MM-HH:MM: characters 0 to 1 and 3 to 4 give
		// the start, 6 to 7 and 9 to 10 give the end. For example, "20:00-20:30" gives 72000 and
		// 73800 seconds, each plus StringUtil.Zerotime of the local time. The arrays hold two
		// windows, so the setting must list at most two, and the branches below read both.
		string[] times = info_act_league_war_time.value.Split(','); 
		int[] tipTime1 = new int[2];
		int[] tipTime2 = new int[2];
		for (int i = 0; i < times.Length; i++) {
			tipTime1[i]=System.Convert.ToInt32(times[i].Substring(0,2))*3600+System.Convert.ToInt32(times[i].Substring(3,2))*60+StringUtil.Zerotime(Data.role.local_time);
			tipTime2[i]=System.Convert.ToInt32(times[i].Substring(6,2))*3600+System.Convert.ToInt32(times[i].Substring(9,2))*60+StringUtil.Zerotime(Data.role.local_time);
		}
		Transform shadow=tipTxt.transform.Find("shadow");
		// Compared with server_time: before the first start, the first start is shown; between the
		// first end and the second start, the second start is shown; after the second end, the
		// text depends on the time left to reset; during a window, the tip is hidden.
		if (tipTime1[0]>Data.leagueWar.server_time)//时间小于联动战开始时间
		{
			tipTxt.gameObject.SetActive(true);
			shadow.localScale=new Vector3(1,0.6f,0.6f);
			tipTxt.text=string.Format(Manager.Language.GetString("LeagueWar.tipTxt.1"),times[0].Substring(0,5));
		}else if(tipTime2[0]<Data.leagueWar.server_time
			&&Data.leagueWar.server_time<tipTime1[1])//时间在两场战斗之间
		{
			tipTxt.gameObject.SetActive(true);
			shadow.localScale=new Vector3(1,0.6f,0.6f);
			tipTxt.text=string.Format(Manager.Language.GetString("LeagueWar.tipTxt.1"),times[1].Substring(0,5));
		}else if(tipTime2[1]<Data.leagueWar.server_time)//时间在第二场战斗结束后
		{
			//判断下次联盟战时间 是当日还是次日
			int leftTime=Data.leagueWar.reset_time-Data.leagueWar.server_time;
			// A reset within 86400 seconds uses the second text at full shadow size; a later reset
			// uses the third text.
			if (leftTime<=86400)
			{
				tipTxt.gameObject.SetActive(true);
				shadow.localScale=new Vector3(1,1,1);
				tipTxt.text=string.Format(Manager.Language.GetString("LeagueWar.tipTxt.2"),times[0].Substring(0,5));
			}else
			{
				tipTxt.gameObject.SetActive(true);
				shadow.localScale=new Vector3(1,0.6f,0.6f);
				tipTxt.text=string.Format(Manager.Language.GetString("LeagueWar.tipTxt.3"),times[0].Substring(0,5));
			}
		}else
		{
			tipTxt.gameObject.SetActive(false);
		}
		#endregion
		#region 挂机配置
		league_war_auto_level=(setting_info)Cache.SettingInfo["league_war_auto_level"];
		// The hang button appears only when the role level reaches the level in the
		// league_war_auto_level setting.
		if (Data.role.level<System.Convert.ToInt32(league_war_auto_level.value)) {
			hangBtn.SetActive(false);
		}else
		{
			hangBtn.SetActive(true);
			showHangTxt();
		}
		#endregion
	}
	//showHangTxt
	public void showHangTxt() {
		
		// Scans the bonus table by integer keys 1 to Count, so the keys must run consecutively
		// from 1; the last entry whose num equals paynum sets the rate. The label shows the rate
		// minus 100, so a rate of 130 shows 30, and no match shows 0.
		int per=100;
		for (int i = 1; i <= Cache.LeagueWarBonusPayList.Count; i++) {
			league_war_bonus_pay pay=(league_war_bonus_pay)Cache.LeagueWarBonusPayList[i];
			if (pay.num==Data.leagueWar.paynum) {
				per=pay.bonus_rate;
			}
		}
		resTxt.text = string.Format(Manager.Language.GetString("LeagueWar.resTxt"),per-100);
		if (Data.leagueWar.auto==1) {
			isHangTxt.text=Manager.Language.GetString("LeagueWar.isHangTxt.1");
		}else
		{
			isHangTxt.text=Manager.Language.GetString("LeagueWar.isHangTxt.2");
		}
	}

	//获取最近一个点赞时间
	private string getNearTime() {
		return timeArr[Data.Data.leagueWar.pos];
	}

	//联盟战CDtime
	private void showCDtime() {
		// Counts from the client clock to reset_time and refreshes every second while the repeat
		// started in showCity runs.
		int left = Data.leagueWar.reset_time - Data.role.local_time;
		cdTxt.text = string.Format(Manager.Language.GetString("LeagueWar.cdTxt"),StringUtil.timeFormat(left));
	}
}
