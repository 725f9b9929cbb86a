/*
 * Runs the maze trial screen: a 13-by-15 set of cells named "row_col" whose sprites switch between
 * hidden, revealed and wall states based on the server's maze data. Stones sit at even row and
 * even column, and wall pieces sit between them. Buttons and cell clicks send socket commands.
 * Replies to info, move, map-change and next-floor requests all go through infoback into show(),
 * which redraws the board from Data.maze; the other replies patch one part only (cooldown,
 * searches, reveal-all, buff clear). State kept across show() calls in gridList, gapList,
 * eventList, eventLastList, lastType, oldKind and isInit lets a new map id trigger a full reset,
 * while repeated updates only animate the changes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
/// <summary>
/// 试炼
/// </summary>
public class MazePanel : BaseMonoBehaviour {
	public GameObject clickSign;
	public GameObject mazeStone;
	public GameObject mazeGapX;
	public GameObject mazeGapY;
	public UISprite eventObj;
	public GameObject grayDoor;
	public GameObject door;
	public GameObject boxIcon;
	public UIButton returnBtn;
	public GameObject btn1;
	public GameObject btn2;
	public GameObject btn3;
	public TipSign tip1;
	public TipSign tip2;
	public TipSign tip3;
	public TipSign awardTipSign;
	public GameObject awardBtn1;
	public GameObject awardBtn2;
	public GameObject awardBtn3;
	public GameObject lightObj;
	public UIButton tipBtn;
	public BaseAvatar avatar;
	public BaseAvatar boss;

	public UISpriteAnimation fuEffect;
	public UISprite fuSign;
	public UISprite flag;
	public UITexture bg;
	public UIButton cdBtn;
	public UIGrid grid1;
	public UIGrid grid2;
	public UIGrid grid3;
	public GameObject waringObj;
	public GameObject waringGrid1;
	public GameObject waringGrid2;
	public GameObject lightBtn;
	public GameObject clearBtn;
	public MazeMonsterPanel monsterPanel;


	/// <summary>
	/// Scene-assigned cell objects; each must be named "row_col", because getStone keys gridList by
	/// name and then rebuilds the stone and wall lists from computed keys.
	/// </summary>
	public GameObject[] gridArr;
	public GameObject[] gapXArr;
	public GameObject[] gapYArr;
	
	/// <summary>
	/// Maps every "row_col" name, stones and wall pieces alike, to its UISprite; a Hashtable lookup
	/// of an absent key returns null, which checkGrid, checkGap and createClickSign use to skip
	/// positions off the board.
	/// </summary>
	private Hashtable gridList;//格子
	/// <summary>
	/// The 56 stone sprites at even row and even column (7 rows by 8), in row-major order.
	/// </summary>
	private ArrayList stoneList;//未揭示石头
	/// <summary>
	/// Keys of map entries equal to "-1"; rebuilt only when the maze id changes, and checkGap shows
	/// a wall piece only if its key is here.
	/// </summary>
	private Hashtable gapList;//墙：开了+1
	/// <summary>
	/// Horizontal wall pieces at odd row and even column (6 by 8).
	/// </summary>
	private ArrayList gapXList;//临时墙
	/// <summary>
	/// Vertical wall pieces at even row and odd column (7 by 7).
	/// </summary>
	private ArrayList gapYList;//临时墙
	/// <summary>
	/// Four reusable arrow objects, created on first use by createClickSign.
	/// </summary>
	private ArrayList clickList;//点击箭头
	/// <summary>
	/// Event icons currently on the board, keyed by cell.
	/// </summary>
	private Hashtable eventList;//事件
	/// <summary>
	/// Keys left over from the previous show() that have not yet been seen again; hideEvent fades
	/// out whatever remains.
	/// </summary>
	private Hashtable eventLastList;//事件
	/// <summary>
	/// Distance between two stones in local units; coordinates step by 2 per stone, so a cell sits
	/// at initPos plus gap*col/2 across and minus gap*row/2 down.
	/// </summary>
	private float gap = 76;
	private Vector3 initPos; 
	/// <summary>
	/// False until show() has placed the avatar once on the current map; while false, the avatar is
	/// snapped instead of tweened and showKind plays nothing.
	/// </summary>
	private bool isInit = false;
	private setting_info fb_searching_refresh_time;
	private setting_info fb_clearcd_cost;
	private setting_info fb_treasure_free_num;
	private setting_info maze_light_req;
	private setting_info fb_debuff_clear;
	/// <summary>
	/// Refresh hours for searches, from fb_searching_refresh_time split on ';'.
	/// </summary>
	private string[] timeArr;
	/// <summary>
	/// Last result of getNearTime; null before the first showCd, so that first call never requests
	/// info.
	/// </summary>
	private string oldTime;
	/// <summary>
	/// Free search counts for map types 1 to 3, read in Awake.
	/// </summary>
	private int freeCount1 = 0;
	private int freeCount2 = 0;
	private int freeCount3 = 0;
	/// <summary>
	/// Free searches left for the current type, as set by getAwardStr; it goes negative after paid
	/// searches, and checkSendAward branches on it.
	/// </summary>
	private int restCount = 0;
	/// <summary>
	/// Holds Data.maze.id of the map last drawn, so show() can tell when a different map arrived.
	/// </summary>
	private int lastType = 0;//地图类型
	/// <summary>
	/// Seconds from fb_cd_time; showCd turns the cooldown red when at least this much remains.
	/// </summary>
	private int maxSecond = 0;
	/// <summary>
	/// Set from the event of type 2 found by show(); not cleared when the map changes.
	/// </summary>
	private MazeData.GridEvent bossEvent;
	private fb_event bossInfo;
	/// <summary>
	/// Set by show() once every box and monster is explored, and cleared again on the first show of
	/// a map, so showWarningMovie only plays after progress made on that map.
	/// </summary>
	private bool showWaring=false;

	//文字
	public UILabel showTxt;//翻牌奖励
	public UILabel fuTxt;//buff
	public UILabel flagTxt;//第几层
	public UILabel titleTxt;//秘境
	public UILabel awardTxt;//翻牌奖励次数
	public UILabel awardCDTxt;//翻牌刷新时间
	public UILabel cdTxt;//秘境cd
	public UILabel boxCountTxt;//宝箱探索数/总数
	public UILabel mCountTxt;//妖魔探索数/总数
	public UILabel nextLevelTxt;//等级限制
	public UILabel goldTxt;
	UILabel moduletitleTxt;
	UILabel nextfloorTxt;
	UILabel resettimeTxt;

	void InitPanel()
	{
		// FindChild returns null for a missing path, so renaming any of these children makes
		// GetComponent throw here.
		moduletitleTxt = transform.FindChild("bg/moduletitleTxt").GetComponent<UILabel>(); 
		nextfloorTxt = transform.FindChild("bg/mbg/door/nextfloorTxt").GetComponent<UILabel>();
		resettimeTxt = transform.FindChild("resettimeTxt").GetComponent<UILabel>();
	
		InitDefaultUIlabel();
	}
	
	void  InitDefaultUIlabel()
	{
		moduletitleTxt.text = Manager.Language.GetString("MazePanel.moduletitleTxt");
		nextfloorTxt.text = Manager.Language.GetString("MazePanel.nextfloorTxt");
		resettimeTxt.text = Manager.Language.GetString("MazePanel.resettimeTxt");
	}

	void Awake()
	{
		// Labels must be found before anything else in Awake sets their text.
		InitPanel();

		//监听事件
		UIEventListener.Get(returnBtn.gameObject).onClick = onClick;
		UIEventListener.Get(btn1).onClick = onClick;
		UIEventListener.Get(btn2).onClick = onClick;
		UIEventListener.Get(btn3).onClick = onClick;
		UIEventListener.Get(awardBtn1).onClick = onClick;
		UIEventListener.Get(awardBtn2).onClick = onClick;
		UIEventListener.Get(awardBtn3).onClick = onClick;
		UIEventListener.Get(cdBtn.gameObject).onClick = onClick;
		UIEventListener.Get(tipBtn.gameObject).onPress = onPress;		
		UIEventListener.Get(lightBtn).onClick = onClick;		
		UIEventListener.Get(clearBtn).onClick = onClick;		

		//初始化栅格
		gridList = new Hashtable();
		stoneList = new ArrayList();
		gapXList = new ArrayList();
		gapYList = new ArrayList();
		eventList = new Hashtable();
		eventLastList = new Hashtable();
		gapList = new Hashtable();
		// grid1's starting local position is the origin for every avatar position.
		initPos = grid1.transform.localPosition;
		// Must run before anything reads gridList, including the guide bindings in OnEnable, which
		// Unity calls after Awake.
		getStone();

		fb_searching_refresh_time = (setting_info)Cache.SettingInfo["fb_searching_refresh_time"];
		fb_clearcd_cost = (setting_info)Cache.SettingInfo["fb_clearcd_cost"];
		fb_treasure_free_num = (setting_info)Cache.SettingInfo["fb_treasure_free_num"];
		// The setting holds three ';'-separated free counts, one per map type 1 to 3.
		string[] temp = StringUtil.Split(fb_treasure_free_num.value,";");
		freeCount1 = Convert.ToInt32(temp[0]);
		freeCount2 = Convert.ToInt32(temp[1]);
		freeCount3 = Convert.ToInt32(temp[2]);
		timeArr = StringUtil.Split(fb_searching_refresh_time.value,";");
		
		setting_info fb_cd_time = (setting_info)Cache.SettingInfo["fb_cd_time"];
		maxSecond = Convert.ToInt32(fb_cd_time.value);
		// Map types 2 and 3 stay hidden until onLevelChange finds the role level high enough.
		btn2.SetActive(false);
		btn3.SetActive(false);

		onLevelChange(null);
	}
	
	//提示
	void onPress(GameObject go,bool state){
		// Shows the help tooltip while the button is held and hides it on release; Regex.Unescape
		// turns escape sequences such as \n in the localized text into real characters.
		if (state)
		{
			string tip = Manager.Language.GetString("Maze.tip");
			tip = System.Text.RegularExpressions.Regex.Unescape(tip);
			UITooltip.Show(tip);
		}
		else
		{
			UITooltip.Hide();
		}
	}	
	
	/// <summary>
	/// Returns the refresh hour that comes next after the current local hour. For hours 0, 12 and
	/// 18 at hour 14, only 18 is later, so it returns "18". At hour 20 nothing is later, index
	/// stays 0, and the first entry "0" is returned.
	/// </summary>
	string getNearTime(){
		int min = 24;
		int index = 0;
		int localTime = Data.role.local_time;
		for (int i = 0; i < timeArr.Length; i++) {
			if(min>Convert.ToInt32(timeArr[i]) - Convert.ToInt32(StringUtil.timehour(localTime)) && Convert.ToInt32(StringUtil.timehour(localTime)) < Convert.ToInt32(timeArr[i])){
				index = i;
				min = Convert.ToInt32(timeArr[i]) - Convert.ToInt32(StringUtil.timehour(localTime));
			}
		}
		return timeArr[index];
	}
	
	/// <summary>
	/// 点击
	/// </summary>
	void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == returnBtn.gameObject) {
			main.hideMazePanel();
			main.showIndexPanel();
		} else if (go == btn1) {
			// btn1 to btn3 request map types 1 to 3; the replies come back through infoback.
			JsonData data = new JsonData();
			data["type"] = 1;
			Socket.Send(CMD.Maze_change,data);
		} else if (go == btn2) {
			JsonData data = new JsonData();
			data["type"] = 2;
			Socket.Send(CMD.Maze_change,data);
		} else if (go == btn3) {
			JsonData data = new JsonData();
			data["type"] = 3;
			Socket.Send(CMD.Maze_change,data);
		} else if (cdBtn.gameObject == go) {
			ItemInfo info = ResInfo.str2item(fb_clearcd_cost.value);
			// The price is per started minute: 125 seconds left gives ceil(2.08) = 3, so the
			// prompt asks for info.num * 3.
			int second = Data.maze.expire - Data.role.local_time;
			second =  Convert.ToInt32(Mathf.Ceil(second/60f));
			// Nothing is offered when the cooldown has already run out.
			if (second > 0) {
				DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), 
				                    string.Format(Manager.Language.GetString("MazePanel.DiamondsDialog.prompt1"),
				              		info.num * second), Data.checkDiamondsTip(DiamondsTip.MazeCD),
				             		delegate(bool boo ,bool check) {
									if (boo) {
										Socket.Send(CMD.Maze_clearcd);
										if(check){
											Data.addDiamondsTip(DiamondsTip.MazeCD);
										}
									}
								});
			}
		}else if(go == awardBtn1){//免费搜寻按钮
			checkSendAward();
		}else if(go == awardBtn2){
			checkSendAward();
		}else if(go == awardBtn3){
			checkSendAward();
		}else if(go == lightBtn){
			maze_light_req = (setting_info)Cache.SettingInfo["maze_light_req"];
			// The prompt shows the setting value from its eighth character onward.
			DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), 
			                    string.Format(Manager.Language.GetString("MazePanel.DiamondsDialog.prompt2"),
			              		maze_light_req.value.Substring(7)), Data.checkDiamondsTip(DiamondsTip.MazeLight),
			             		delegate(bool boo ,bool check) {
								if (boo) {
									Socket.Send(CMD.Maze_show);
									if(check){
										Data.addDiamondsTip(DiamondsTip.MazeLight);
									}
								}});
		}else if(go == clearBtn){
			// Clearing is only offered for kinds 4 and 5; any other kind gets a tip instead.
			if(Data.maze.kind == 4 || Data.maze.kind == 5){
				fb_debuff_clear = (setting_info)Cache.SettingInfo["fb_debuff_clear"];
				DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), 
				                    string.Format(Manager.Language.GetString("MazePanel.DiamondsDialog.prompt3"),ResInfo.str2item(fb_debuff_clear.value).num), 
				                    Data.checkDiamondsTip(DiamondsTip.MazeClear),
				                    delegate(bool boo ,bool check) {
					if (boo) {
						Socket.Send(CMD.Maze_clear);
						if(check){
							Data.addDiamondsTip(DiamondsTip.MazeClear);
						}
					}
				});
			}else{
				Tip.show(Manager.Language.GetString("MazePanel.DiamondsDialog.Tip"));
			}
		}

	}

	void checkSendAward(){
		// restCount is only as fresh as the last getAwardStr call, made in show() and searchback.
		if(restCount>0){
			Socket.Send(CMD.Maze_search);
		}else{
			// A negative restCount counts paid searches already used. At -2, the price comes from
			// FbSearchList key 3, falling back to key 2 when key 3 is missing.
			fb_search  fbSearch = (fb_search)Cache.FbSearchList[Mathf.Abs(restCount)+1];
			if(fbSearch == null){
				fbSearch = (fb_search)Cache.FbSearchList[Mathf.Abs(restCount)];
			}
			ResInfo info = ResInfo.str2info(fbSearch.gold);
			DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), 
			                    string.Format(Manager.Language.GetString("MazePanel.DiamondsDialog.prompt4"),info.num), Data.checkDiamondsTip(DiamondsTip.MazeSearch),
			                    delegate(bool boo ,bool check) {
				if (boo) {
					Socket.Send(CMD.Maze_search);
					if(check){
						Data.addDiamondsTip(DiamondsTip.MazeSearch);
					}
				}});
		}		

	}

	void onStoneClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Clicks are ignored while the buff effect plays.
		if (fuEffect.gameObject.activeSelf) {//特效时候不能点墙壁
			return;
		}
		
		// Once the floor is done, clicking cell "12_0" asks for the next floor instead of a move.
		if(Data.maze.done == 1 && go.name == "12_0"){
				Socket.Send(CMD.Maze_next);
		}else{
			string[] temp = StringUtil.Split(go.name,"_");
			int row = Convert.ToInt32(temp[0]);
			int col = Convert.ToInt32(temp[1]);
			
			//踩boss
			bool ishas = false;
			// The boss check only runs when the avatar stands at row 10 col 0 or row 12 col 2.
			// ishas records whether gridList has the built key; when bossEvent.row is 12 and col
			// is 2, both checks run and the second decides.
			if((Data.maze.col == 0 && Data.maze.row == 10) || (Data.maze.col == 2 && Data.maze.row == 12)){
				if(bossEvent != null){
					if(bossEvent.row==12){
						string key1 = row+"_"+(col+1);
						ishas = gridList[key1]!=null;
					}
					if(bossEvent.col==2){
						string key2 = (1)+"_"+col;
						ishas = gridList[key2]!=null;
					}
				}
			}
			
			// The monster panel opens only for the boss cell once every box and monster is
			// explored; every other click sends a move request, answered through infoback.
			if (bossEvent!=null && bossEvent.col == col && bossEvent.row == row && ishas && Data.maze.box_num==Data.maze.box_max && Data.maze.npc_num==Data.maze.npc_max){
				//显示妖魔
				monsterPanel.show(bossInfo,row,col);
			}else{
				JsonData data = new JsonData();
				data["row"] = row;
				data["col"] = col;
				Socket.Send(CMD.Maze_run,data);
			}
		}

	}
	
	void OnEnable(){
		// Registers the reply handlers and asks for fresh info. It also binds the tutorial guide
		// to cells "0_12" and "12_0", the box icon and the first search button; OnDisable removes
		// each of these again.
		if (Socket) {
			Socket.addCallBack(CMD.Maze_getinfo,infoback);
			Socket.addCallBack(CMD.Maze_run,infoback);
			Socket.addCallBack(CMD.Maze_next,nextback);
			Socket.addCallBack(CMD.Maze_change,infoback);
			Socket.addCallBack(CMD.Maze_clearcd,clearback);
			Socket.addCallBack(CMD.Maze_search,searchback);
			Socket.addCallBack(CMD.Maze_show,lightback);
			Socket.addCallBack(CMD.Maze_clear,clearBuffBack);
			Socket.Send(CMD.Maze_getinfo);

			UISprite gird = (UISprite)gridList["0_12"];
			main.gameGuide.bind(gird.gameObject, new ArrayList(){130002}, Vector2.zero, GuideManager.Dir.UP, false);
			main.gameGuide.bind(boxIcon, new ArrayList(){130003}, Vector2.zero, GuideManager.Dir.DOWN, true);
			gird = (UISprite)gridList["12_0"];
			main.gameGuide.bind(gird.gameObject, 130004, Vector2.zero, GuideManager.Dir.DOWN, true);
			main.gameGuide.bind(awardBtn1, new ArrayList(){130006}, Vector2.zero, GuideManager.Dir.UP, false);

			// A level-up while the panel is open can unlock btn2 and btn3.
			Data.role.bind("level",onLevelChange);
			waringObj.SetActive(false);
			SoundManager.PlayConnection("maze", false, 0);
		}
	}
	void OnDisable(){
		if (Socket) {
			Socket.removeCallBack(CMD.Maze_getinfo,infoback);
			Socket.removeCallBack(CMD.Maze_run,infoback);
			Socket.removeCallBack(CMD.Maze_next,nextback);
			Socket.removeCallBack(CMD.Maze_change,infoback);
			Socket.removeCallBack(CMD.Maze_clearcd,clearback);
			Socket.removeCallBack(CMD.Maze_search,searchback);
			Socket.removeCallBack(CMD.Maze_show,lightback);
			Socket.removeCallBack(CMD.Maze_clear,clearBuffBack);

			UISprite gird = (UISprite)gridList["0_12"];
			main.gameGuide.unbind(gird.gameObject);
			main.gameGuide.unbind(boxIcon);
			gird = (UISprite)gridList["12_0"];
			main.gameGuide.unbind(gird.gameObject);
			main.gameGuide.unbind(awardBtn1);

			Data.role.unbind("level",onLevelChange);
			onLevelChange(null);
			// Stops the one-second showCd repeat and any pending showWarningMovie.
			CancelInvoke();
			main.playIndexMusic();
		}
	}
	/// <summary>
	/// Walks every menu entry and activates btn2 or btn3 once the role level reaches that entry's
	/// level; nothing here hides them again.
	/// </summary>
	void onLevelChange(System.Object value){
		Hashtable A_OperatingPathways = Cache.MenusList;
		foreach (DictionaryEntry de in A_OperatingPathways) {
			menus value_menus = (menus)de.Value;
			if(value_menus.id == IndexPanel.Menu.MazePanel2.ToString()){
				if(Data.role.level >= value_menus.level){
					btn2.SetActive(true);
				}
			}else if(value_menus.id == IndexPanel.Menu.MazePanel3.ToString()){
				if(Data.role.level >= value_menus.level){
					btn3.SetActive(true);
				}
			}
		}
	}

	void nextback(JsonData msg){
		// After the dialog, the reply is drawn like any info reply.
		Dialog.show(Manager.Language.GetString("MazePanel.Dialog1"),Manager.Language.GetString("MazePanel.Dialog2"));
		infoback(msg);
	}

	void searchback(JsonData msg){
		// Updates maze data without a full redraw.
		Data.maze.initData(msg["data"]);
		// A crit above 1 pops a multiplier label that shrinks from 10x to normal in 0.15 s and
		// hides 2 s later.
		if(Data.maze.crit > 1){
			showTxt.gameObject.SetActive(true);
			showTxt.text = string.Format(Manager.Language.GetString("MazePanel.showTxt"),Data.maze.crit);
			TweenScale tweenScale = MovieUtils.getComponent<TweenScale>(showTxt.gameObject);
			tweenScale.delay = 0;
			tweenScale.duration = 0.15f;
			tweenScale.from = new Vector2(10,10);
			tweenScale.to = new Vector2(1,1);
			tweenScale.ignoreTimeScale = false;
			tweenScale.ResetToBeginning();
			tweenScale.PlayForward();
			tweenScale.onFinished.Clear();
			EventDelegate.Add(tweenScale.onFinished,()=>{
				MovieUtils.delayCall(showTxt.gameObject, 2f, ()=>{
					showTxt.gameObject.SetActive(false);						
				});				
			});
		}

		// Refreshes the count, the price and restCount.
		awardTxt.text = getAwardStr();

	}
	void clearback(JsonData msg){
		// Zero expiry shows the cooldown as over until the next info reply.
		Data.maze.expire = 0;
		showCd();
	}

	void lightback(JsonData msg){
		Data.maze.show = 1;
		// With show set to 1, show() takes the reveal-all branch and disables the light button.
		show();
	}

	void clearBuffBack(JsonData msg){
		// showKind ignores kind 0, so this handler plays the clearing animation itself: the avatar
		// scales back to 1 and the "fuwen3" effect runs, then the default buff text pops up.
		Data.maze.kind = 0;
		TweenScale tweenScale = MovieUtils.getComponent<TweenScale>(avatar.gameObject);
		tweenScale.ignoreTimeScale = false;
		tweenScale.duration = 0.5f;
		tweenScale.from = avatar.transform.localScale;
		tweenScale.delay = 0;
		tweenScale.to = new Vector3(1,1,1);
		fuSign.transform.localScale = new Vector3(1,1,1);
		fuTxt.transform.localScale = new Vector3(1,1,1);
		fuTxt.text = Manager.Language.GetString("MazePanel.fuTxt");
		
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		
		fuEffect.gameObject.SetActive (true);
		fuEffect.namePrefix = "fuwen3";
		fuEffect.ResetToBeginning ();
		fuEffect.Play ();
		fuEffect.onFinished.Clear();
		EventDelegate.Add (fuEffect.onFinished, ()=>{
			showText(fuTxt.gameObject);
			fuEffect.gameObject.SetActive (false);
		},true);
	}

	//隐藏事件
	void clearEvent(){
		// Destroys every event icon; show() calls this when a new map arrives.
		foreach (DictionaryEntry de in eventList) {
			GameObject value = (GameObject)de.Value;
			Destroy(value);
		}
		eventList.Clear();
		eventLastList.Clear();
	}

	void hideEvent(){
		// Keys still in eventLastList were not seen by this show(), so their icons fade out and
		// leave eventList.
		foreach (DictionaryEntry de in eventLastList) {
			GameObject value = (GameObject)de.Value;
			string key = (string)de.Key;
			hideGameObject(value,true);
			eventList.Remove(key);
		}
		eventLastList.Clear();
	}

	/// <summary>
	/// 动态显示
	/// </summary>
	void hideGameObject(GameObject go,bool hide)
	{
		// The object is activated first so a fade-in on a hidden object is visible. After a
		// fade-out it is deactivated and its alpha reset to 1, so a later plain SetActive(true)
		// shows it fully.
		go.SetActive(true);
		TweenAlpha tweenAlpha = MovieUtils.getComponent<TweenAlpha>(go);
		tweenAlpha.delay = 0;
		tweenAlpha.duration = 0.5f;
		if (hide) {
			tweenAlpha.from = 1;
			tweenAlpha.to = 0;
		} else {
			tweenAlpha.from = 0;
			tweenAlpha.to = 1;
		}
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
		tweenAlpha.onFinished.Clear();
		EventDelegate.Add(tweenAlpha.onFinished,()=>{
			if(hide){
				go.SetActive(false);
				MovieUtils.setGameObjectAlpha(go,1);
			}
		},true);
	}

	void infoback(JsonData msg){
		// Shared handler for getinfo, run, change and next replies.
		Data.maze.initData(msg["data"]);
		Data.maze.init();
		show();
	}

	/// <summary>
	/// Redraws the board from Data.maze. showMapType resets every stone to its hidden sprite before
	/// the reveal step. The new-map reset rebuilds gapList before walls are revealed, and event
	/// icons come after the reveal because they are placed only on revealed cells.
	/// </summary>
	void show(){
		// Refreshes the cooldown every second, starting after one second; CancelInvoke in
		// OnDisable stops it.
		InvokeRepeating("showCd",1,1);
		showCd();
		//icon cd
		showBig(cdTxt.gameObject);
		
		titleTxt.text = Data.maze.nowInfo.name;
		flag.spriteName = "banner_"+Data.maze.type;
		bg.mainTexture = Res.getUIBg("mazebg"+Data.maze.type);
		flagTxt.text = string.Format(Manager.Language.GetString("MazePanel.flagTxt"),Data.maze.nowInfo.floor);
		awardTxt.text = getAwardStr();
		
		awardBtn1.gameObject.SetActive(Data.maze.type == 1);
		awardBtn2.gameObject.SetActive(Data.maze.type == 2);
		awardBtn3.gameObject.SetActive(Data.maze.type == 3);
		
		// Each tip shows the free count left for its type; the second argument is true for the
		// types not on screen.
		tip1.show(freeCount1 - Data.maze.search_num_1,Data.maze.type != 1);
		tip2.show(freeCount2 - Data.maze.search_num_2,Data.maze.type != 2);
		tip3.show(freeCount3 - Data.maze.search_num_3,Data.maze.type != 3);
		
		// Copies the counts left onto the role data; they can be negative.
		Data.role.maze1 = freeCount1 - Data.maze.search_num_1;
		Data.role.maze2 = freeCount2 - Data.maze.search_num_2;
		Data.role.maze3 = freeCount3 - Data.maze.search_num_3;
		
		// The count label moves under the visible button; any type other than 1 or 2 uses
		// awardBtn3.
		if (Data.maze.type == 1) {
			awardTxt.transform.parent = awardBtn1.transform;
		} else if (Data.maze.type == 2) {
			awardTxt.transform.parent = awardBtn2.transform;
		} else {
			awardTxt.transform.parent = awardBtn3.transform;
		}
		boxCountTxt.text = Data.maze.box_num+"/"+Data.maze.box_max;
		mCountTxt.text = Data.maze.npc_num+"/"+Data.maze.npc_max;
		if(Data.maze.box_num == Data.maze.box_max && Data.maze.npc_num == Data.maze.npc_max){
			showWaring = true;
		}

		showMapType(Data.maze.type);
		string mapStr = Data.maze.nowInfo.map;
		
		if(lastType != Data.maze.id){//进进入新场景
			// Resetting oldKind while isInit is false makes showKind record the new map's kind
			// without playing any effect.
			oldKind = 0;
			lastType = Data.maze.id;
			isInit = false;
			door.SetActive(false);
			grayDoor.SetActive(false);
			checkBtn();
			hideGap();
			clearEvent();
			avatar.transform.localScale = new Vector3(1,1,1);
			waringObj.SetActive(false);
			boss.gameObject.SetActive(false);
			
			gapList.Clear();
			//设置墙
			string[] rows = StringUtil.Split(mapStr,"|");
			int length = rows.Length;
			for (int i = 0; i < length; i++) {
				string[] cols = StringUtil.Split(rows[i],",");
				int _length = cols.Length;
				for (int j = 0; j < _length; j++) {
					if(cols[j] == "-1"){
						string key = i+"_"+j;
						gapList.Add(key,1);
					}
				}
				
			}
		}	
		showKind();
		// Reveal-all: every wall is shown and every stone gets its revealed sprite, with no "a"
		// suffix.
		if(Data.maze.show == 1 || Data.role.isSuper ){
			//显示所有格子
			
			string[] rows = StringUtil.Split(mapStr,"|");
			int length = rows.Length;
			for (int i = 0; i < length; i++) {
				string[] cols = StringUtil.Split(rows[i],",");
				int _length = cols.Length;
				for (int j = 0; j < _length; j++) {
					if(cols[j] == "-1"){
						string key = i+"_"+j;
						UISprite temp = (UISprite)gridList[key];
						temp.gameObject.SetActive(true);
					}
				}
				
			}

			length = stoneList.Count;
			for (int i = 0; i < length; i++) {
				UISprite sprite = (UISprite)stoneList[i];
				sprite.spriteName = "type"+Data.maze.type;
			}
		}else{	
			//开墙
			string[] gaps = StringUtil.Split(Data.maze.list,",");
			int length = gaps.Length;
			for (int i = 0; i < length; i++) {
				string arr = gaps[i];
				string[] temp = StringUtil.Split(arr,"_");
				int x = Convert.ToInt32(temp[0]);
				int y = Convert.ToInt32(temp[1]);
				checkGrid(x,y);
				checkGrid(x+2,y);
				checkGrid(x-2,y);
				checkGrid(x,y+2);
				checkGrid(x,y-2);
			}
		}
		
		if(Data.maze.done == 1){
			boss.model.gameObject.SetActive(false);
		}
		
		// Once done is nonzero, the exit shows either as a gray door with the level requirement
		// (if the role is below nowInfo.level) or as the open door; either fades in.
		if (Data.maze.done != 0) {//过关
			if(Data.maze.nowInfo.level > Data.role.level){
				door.SetActive(false);
				grayDoor.SetActive(true);
				nextLevelTxt.text = string.Format(Manager.Language.GetString("MazePanel.nextLevelTxt"),Data.maze.nowInfo.level);
				hideGameObject(grayDoor,false);
			}else{
				door.SetActive(true);
				grayDoor.SetActive(false);
				hideGameObject(door,false);
			}			
		}
		
		//事件
		ArrayList eventsList = Data.maze.eventsList;
		int count = eventsList.Count;
		for (int i = 0; i < count; i++) {
			MazeData.GridEvent _event = (MazeData.GridEvent)eventsList[i];
			string key = _event.row+"_"+_event.col;
			UISprite sp = (UISprite)gridList[key];
			// eventCfgList is read by the same index as eventsList, so the two must line up.
			fb_event eventInfo = (fb_event)Data.maze.eventCfgList[i];
			// Type 2 is the boss: it is remembered for onStoneClick and never drawn as an icon.
			if(eventInfo.type == 2){
				//如果是boss层数不显示
				bossInfo = eventInfo;
				bossEvent = _event;
			}

			// Revealed sprites are named "typeN" and hidden ones "typeNa", so a name without 'a'
			// marks a revealed cell.
			if(sp.spriteName.IndexOf("a", StringComparison.Ordinal) == -1){//已揭示的格子才能显示事件
				if(eventInfo.type != 2){
					if(eventList[key] == null){
						GameObject _obj = NGUITools.AddChild(sp.gameObject,eventObj.gameObject);
						_obj.SetActive(true);
						UISprite aa = _obj.GetComponent<UISprite>();
						aa.spriteName = "event"+eventInfo.type;
						aa.MakePixelPerfect();
						eventList.Add(key,_obj);
					}
	
					// Removing the key marks the icon as still present, so hideEvent keeps it.
					eventLastList.Remove(key);
				}

			}
		}
		
		// Finished events get an icon whatever the cell's reveal state; an existing icon is
		// reused, and its sprite becomes the map type, '_' and the stored value.
		foreach (DictionaryEntry de in Data.maze.doneList) {
			GameObject _obj;
			string key = (string)de.Key;
			string str = (string)de.Value;
			
			if(eventList[key] == null){
				UISprite sp = (UISprite)gridList[key];
				_obj = NGUITools.AddChild(sp.gameObject,eventObj.gameObject);
				_obj.SetActive(true);
				eventList.Add(key,_obj);
			}else{
				_obj = (GameObject)eventList[key];
			}
			UISprite aa = _obj.GetComponent<UISprite>();
			aa.spriteName = Data.maze.type+"_"+str;
			aa.MakePixelPerfect();
			
			eventLastList.Remove(key);
		}
		
		hideEvent();
		// The current icon set becomes the baseline for the next call.
		eventLastList = (Hashtable)eventList.Clone();
		
		createClickSign(Data.maze.row,Data.maze.col);

		avatar.show(Data.role.mod);
		// After the first placement, moves are walked with a tween; the first show on a map snaps
		// the avatar into place facing left.
		if(isInit){
			avatar.changeState = BaseAvatar.Action.walk;
			moveAvatar();
		}else{
			avatar.changeDirect = BaseAvatar.Direct.Left;
			avatar.changeState = BaseAvatar.Action.stand;
			// At row 2, col 4 this gives initPos.x + 152, initPos.y - 76.
			avatar.transform.localPosition = new Vector3(initPos.x+gap*(Data.maze.col)/2,initPos.y-gap*(Data.maze.row)/2);
			isInit = true;
			showWaring = false;
		}	

		//提示boss
		if(!door.activeSelf && Data.maze.done != 1 && Data.maze.box_num == Data.maze.box_max && Data.maze.npc_num == Data.maze.npc_max && !boss.gameObject.activeSelf){
			Invoke("showWarningMovie",0.3f);
			
			boss.gameObject.SetActive(true);//显示boss
			boss.show(bossInfo.icon);
			boss.changeState = BaseAvatar.Action.stand;
			boss.model.gameObject.SetActive(true);
		}
		
		//显示光照
		if(Data.maze.show == 1){
			// Revealing is bought once per map, so the button is disabled after it.
			lightBtn.GetComponent<UIButton>().isEnabled = false;
		}else{
			lightBtn.GetComponent<UIButton>().isEnabled = true;
		}
	}

	void checkBtn(){
		GameObject go;
		if(Data.maze.type == 1){
			go = btn1;
		}else if(Data.maze.type == 2){
			go = btn2;
		}else{
			go = btn3;
		}
		// Selects the toggle of the current type's button; any type other than 1 or 2 selects
		// btn3.
		UIToggle aa = go.GetComponent<UIToggle>();
		aa.value = true;
	}

	void checkGrid(int x,int y){
		// Reveals the stone at (x,y) and shows walls on its four sides; off-board keys give null
		// and are skipped.
		string key = x + "_" + y;
		UISprite gird = (UISprite)gridList[key];
		if(gird!=null)
		{
			gird.spriteName = "type"+Data.maze.type;
			checkGap(x+1,y);
			checkGap(x-1,y);
			checkGap(x,y+1);
			checkGap(x,y-1);
		}
	}

	void checkGap(int x,int y){
		//检查当前格子周围是否有墙
		string key = x+"_"+y;
		UISprite gird = (UISprite)gridList[key];
		// A piece is shown only when it exists and gapList marks it as a wall; open passages stay
		// hidden.
		if(gird!=null && gapList[key]!=null){
			gird.gameObject.SetActive(true);
		}
	}

	void showCd(){
		int sec = Data.maze.expire - Data.role.local_time;
		// Red when at least maxSecond seconds remain.
		string color = sec >= maxSecond ? "[ff0000]" : "[FFFFFF]";
		cdTxt.text = string.Format(Manager.Language.GetString("MazePanel.cdTxt"),color,StringUtil.timeFormat(Data.maze.expire - Data.role.local_time,false));
		string nearTime = getNearTime();

		// With refresh hours 0, 12 and 18, the result changes from "18" to "0" when the hour
		// reaches 18; that change triggers a fresh info request.
		if(oldTime  != nearTime && !string.IsNullOrEmpty(oldTime) ){
			Socket.Send(CMD.Maze_getinfo);
		}
		oldTime = nearTime;
		awardCDTxt.text = string.Format(Manager.Language.GetString("MazePanel.awardCDTxt"), nearTime);
	}

	/// <summary>
	/// Returns the localized label with the free count, clamped to 0, in brackets. It also sets
	/// restCount, the badge and the gold price. A type other than 1 to 3 leaves count 0 and the
	/// label empty, so the paid price is shown.
	/// </summary>
	string getAwardStr(){
		string str = string.Empty;
		int count = 0;
		switch (Data.maze.type) {
		case 1:
			count = freeCount1 - Data.maze.search_num_1;
			str = Manager.Language.GetString("MazePanel.str1");
			break;
		case 2:
			count = freeCount2 - Data.maze.search_num_2;
			str = Manager.Language.GetString("MazePanel.str2");
			break;
		case 3:
			count = freeCount3 - Data.maze.search_num_3;
			str = Manager.Language.GetString("MazePanel.str3");
			break;
		}
		restCount = count;
		count = count > 0?count:0;
		awardTipSign.show(count,true);

		string temp = str;
		str = temp+"("+count+")";
		if(restCount <= 0){
			fb_search  fbSearch = (fb_search)Cache.FbSearchList[Mathf.Abs(restCount)+1];
			if(fbSearch == null){
				fbSearch = (fb_search)Cache.FbSearchList[Mathf.Abs(restCount)];
			}
			ResInfo info = ResInfo.str2info(fbSearch.gold);
			goldTxt.text = ""+info.num;
		}else{
			goldTxt.text ="0";
		}
		return str;
	}

	/// <summary>
	/// 动态显示
	/// </summary>
	void moveAvatar()
	{
		// Must run before the tween, because it compares the target with the avatar's current
		// position.
		changeDir();
		TweenPosition tweenPosition = MovieUtils.getComponent<TweenPosition>(avatar.gameObject);
		tweenPosition.duration = 0.5f;
		tweenPosition.from = avatar.transform.localPosition;
		tweenPosition.delay = 0;
		tweenPosition.to = new Vector3(initPos.x+gap*(Data.maze.col)/2,initPos.y-gap*(Data.maze.row)/2);
		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();
		tweenPosition.onFinished.Clear();
		EventDelegate.Add(tweenPosition.onFinished,()=>{
			avatar.changeState = BaseAvatar.Action.stand;
		},true);
	}
	
	/// <summary>
	/// 改变方向
	/// </summary>
	void changeDir()
	{
		//判断方向
		if(Mathf.Abs(initPos.x+gap*(Data.maze.col)/2-avatar.transform.localPosition.x)<5){
			return ;
		}
		// A target left of the avatar sets Right; otherwise Left.
		avatar.changeDirect = (initPos.x+gap*(Data.maze.col)/2 < avatar.transform.localPosition.x) ? BaseAvatar.Direct.Right : BaseAvatar.Direct.Left;
	}
	
	/// <summary>
	/// 显示对应类型
	/// </summary>
	void showMapType(int type){
		// Sets the type's sprites on every wall piece, and puts every stone back to its hidden "a"
		// sprite and active; show() then reveals visited cells again.
		int length = gapXList.Count;
		for (int i = 0; i < length; i++) {
			UISprite sprite = (UISprite)gapXList[i];
			sprite.spriteName = "type"+type+"x";
		}
		
		length = gapYList.Count;
		for (int i = 0; i < length; i++) {
			UISprite sprite = (UISprite)gapYList[i];
			sprite.spriteName = "type"+type+"y";
		}
		
		length = stoneList.Count;
		for (int i = 0; i < length; i++) {
			UISprite sprite = (UISprite)stoneList[i];
			sprite.spriteName = "type"+type+"a";
			sprite.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// 获取格子
	/// </summary>
	void getStone(){
		// Every cell and wall piece gets onStoneClick and is registered by name; Hashtable.Add
		// throws on a duplicate name.
		GameObject[] temp = ArrayUtils.MergerArray<GameObject>(gridArr,gapXArr);
		temp = ArrayUtils.MergerArray<GameObject>(temp,gapYArr);
		
		int length = temp.Length;
		for (int i = 0; i < length; i++) {
			GameObject node = temp[i];
			UIEventListener.Get(node).onClick = onStoneClick;
			UISprite background = node.GetComponent<UISprite>() ;
			gridList.Add(node.name,background);
		}
		
		for (int i = 0; i < 7; i++) {
			for (int j = 0; j < 8; j++) {
				// i=3, j=5 gives key "6_10".
				UISprite sprite = (UISprite)gridList[(i*2)+"_"+(j*2)];
				stoneList.Add(sprite);
			}
		}
		
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 8; j++) {
				// i=0, j=1 gives key "1_2".
				UISprite sprite = (UISprite)gridList[(i*2+1)+"_"+(j*2)];
				gapXList.Add(sprite);
			}
		}
		
		for (int i = 0; i < 7; i++) {
			for (int j = 0; j < 7; j++) {
				// i=0, j=0 gives key "0_1".
				UISprite sprite = (UISprite)gridList[(i*2)+"_"+(j*2+1)];
				gapYList.Add(sprite);
			}
		}
	}
	
	/// <summary>
	/// 创建格子
	/// </summary>
	void createStone(){
		// Builds the same layout from prefabs instead: stones start hidden and only they get click
		// handlers.
		for (int i = 0; i < 7; i++) {
			for (int j = 0; j < 8; j++) {
				GameObject _go = NGUITools.AddChild(grid1.gameObject,mazeStone);
				_go.name = (i*2)+"_"+(j*2);
				_go.SetActive(false);
				UISprite background = _go.GetComponent<UISprite>() ;
				gridList.Add(_go.name,background);
				stoneList.Add(background);
				UIEventListener.Get(_go).onClick = onStoneClick;
			}
		}
		grid1.Reposition();
		
		int count = 0;
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 8; j++) {
				GameObject _go = NGUITools.AddChild(grid2.gameObject,mazeGapX);
				_go.name = (i*2+1)+"_"+(j*2);
				UISprite background = _go.GetComponent<UISprite>() ;
				int row = count/8;
				// Depth rises by 2 per row so lower rows draw over upper ones; the tenth
				// horizontal piece (count 9) is in row 1, so it gets depth 6.
				background.depth = 4+row*2;
				count++;
				gridList.Add(_go.name,background);
				gapXList.Add(background);
			}
		}
		
		count = 0;
		for (int i = 0; i < 7; i++) {
			for (int j = 0; j < 7; j++) {
				GameObject _go = NGUITools.AddChild(grid3.gameObject,mazeGapY);
				_go.name = (i*2)+"_"+(j*2+1);
				UISprite background = _go.GetComponent<UISprite>() ;
				int row = count/7;
				// Vertical pieces start one below the horizontal ones, at depth 3.
				background.depth = 3+row*2;
				count++;
				gridList.Add(_go.name,background);
				gapYList.Add(background);
			}
		}

		grid2.Reposition();
		grid3.Reposition();

	}
	
	/// <summary>
	/// 关闭格子
	/// </summary>
	void hideGap(){
		// Hides every wall piece; show() calls this for a new map before walls are revealed again.
		int length = gapXList.Count;
		for (int i = 0; i < length; i++) {
			UISprite sprite = (UISprite)gapXList[i];
			sprite.gameObject.SetActive(false);
		}
		
		length = gapYList.Count;
		for (int i = 0; i < length; i++) {
			UISprite sprite = (UISprite)gapYList[i];
			sprite.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Avatar parent saved by showWhiteLight and restored when the light finishes.
	/// </summary>
	Transform oldParent;
	int oldKind = 0;
	void showKind(){
		// Only a change to a nonzero kind plays anything. The kind is recorded before the isInit
		// check, so the first show on a map stores it silently.
		if(oldKind == Data.maze.kind){
			return;
		}
		if(Data.maze.kind == 0){
			return;
		}
		oldKind = Data.maze.kind;
		
		if(!isInit){
			return;
		}
		
		fuEffect.gameObject.SetActive (true);
		fuEffect.namePrefix = "fuwen"+Data.maze.kind;
		fuEffect.ResetToBeginning ();
		fuEffect.Play ();
		
		TweenScale tweenScale = MovieUtils.getComponent<TweenScale>(avatar.gameObject);
		tweenScale.ignoreTimeScale = false;
		tweenScale.duration = 0.5f;
		tweenScale.from = avatar.transform.localScale;
		tweenScale.delay = 0;
		tweenScale.to = new Vector3(1,1,1);
		
		fuSign.spriteName = "fuwen"+Data.maze.kind;
		fuSign.transform.localScale = new Vector3(1,1,1);
		fuTxt.transform.localScale =new Vector3(1,1,1);
		string str = string.Empty;
		// Kind 1 also flashes the white light.
		if (Data.maze.kind == 1) {
			str += Manager.Language.GetString("MazePanel.showStr.result1");
			showWhiteLight();
		} else if (Data.maze.kind == 2) {
			str += Manager.Language.GetString("MazePanel.showStr.result2");
		} else if (Data.maze.kind == 3) {
			str += Manager.Language.GetString("MazePanel.showStr.result3");
			// Kind 3 enlarges the avatar to 1.5 and shrinks both labels to 0.7; kind 5 does the
			// reverse with 0.7 and 2.
			tweenScale.to = new Vector3(1.5f,1.5f,1.5f);
			fuSign.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
			fuTxt.transform.localScale =new Vector3(0.7f,0.7f,0.7f);
		} else if (Data.maze.kind == 4) {
			str += Manager.Language.GetString("MazePanel.showStr.result4");
		} else if (Data.maze.kind == 5) {
			str += Manager.Language.GetString("MazePanel.showStr.result5");
			tweenScale.to = new Vector3(0.7f,0.7f,0.7f);
			fuSign.transform.localScale = new Vector3(2,2,2);
			fuTxt.transform.localScale =new Vector3(2,2,2);
		} 

		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();		
		fuTxt.text = str;
		
		// The sign pops up now; the text pops up when the effect finishes.
		showText(fuSign.gameObject);
		fuEffect.onFinished.Clear();
		EventDelegate.Add(fuEffect.onFinished,()=>{
			showText(fuTxt.gameObject);
			fuEffect.gameObject.SetActive (false);
		},true);
		
	}
	
	void showText(GameObject obj){
		// Pops obj up 50 units while scaling 0.35 to 1 over 0.2 s. After 0.8 s it shrinks back to
		// 0.35 and fades to 0.2 alpha over 0.15 s, then resets and hides.
		obj.SetActive (true);
		TweenPosition tweenPosition =obj.GetComponent<TweenPosition>();
		if(tweenPosition == null){
			tweenPosition = obj.AddComponent<TweenPosition>();
		}
		
		// The start point is the tween's current value; the last callback restores it as the local
		// position.
		Vector3 init = tweenPosition.value;
		tweenPosition.ignoreTimeScale = false;
		tweenPosition.duration = 0.2f;
		tweenPosition.from = init;
		tweenPosition.delay = 0;
		tweenPosition.to = new Vector2(init.x,init.y+50);
		
		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();
		
		TweenScale ts = obj.AddComponent<TweenScale>();
		ts.ignoreTimeScale = false;
		ts.duration = tweenPosition.duration;
		ts.from = new Vector3(0.35f,0.35f);
		ts.delay = 0;
		ts.to = new Vector2(1,1);
		ts.ResetToBeginning();
		ts.PlayForward();
		
		EventDelegate.Add(ts.onFinished, ()=>{
			ts.duration = 0.15f;
			ts.from = new Vector3(1,1);
			ts.delay = 0.8f;
			ts.to = new Vector2(0.35f,0.35f);
			ts.ResetToBeginning();
			ts.PlayForward();
			
			TweenAlpha ta = obj.GetComponent<TweenAlpha>();
			if(ta == null){
				ta = obj.AddComponent<TweenAlpha>();
			}
			ta.duration = 0.15f;
			ta.from = 1;
			ta.delay = ts.delay;
			ta.to =0.2f;
			ta.ResetToBeginning();
			ta.PlayForward();
			
			ts.onFinished.Clear();
			EventDelegate.Add(ts.onFinished, ()=>{
				obj.transform.localScale = new Vector3(1,1);
				obj.transform.localPosition = init;
				obj.SetActive(false);
			});
		},true);
	}
	
	void showWhiteLight(){
		// The light grows from 1x to 20x over 0.6 s, centred on the avatar.
		lightObj.SetActive(true);
		TweenScale tweenScale = MovieUtils.getComponent<TweenScale>(lightObj);
		tweenScale.duration = 0.6f;
		tweenScale.from = new Vector3(1,1);
		tweenScale.delay = 0;
		tweenScale.to = new Vector2(20,20);
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		
		lightObj.transform.localPosition = avatar.transform.localPosition;
		oldParent = avatar.transform.parent;
		// The avatar moves under the light's parent for the flash and goes back afterwards.
		// Switching it off and on after each move reruns its enable handling under the new parent.
		avatar.transform.parent = lightObj.transform.parent;
		avatar.gameObject.SetActive(false);
		avatar.gameObject.SetActive(true);
		EventDelegate.Add (tweenScale.onFinished, ()=>{
			lightObj.SetActive(false);
			avatar.transform.parent = oldParent;
			avatar.gameObject.SetActive(false);
			avatar.gameObject.SetActive(true);
		},true);
	}
	
	/// <summary>
	/// x is the row and y the column.
	/// </summary>
	void createClickSign(int x,int y){
		//显示点击箭头
		if(clickList == null){
			clickList = new ArrayList();
			for (int i = 0; i < 4; i++) {
				GameObject _clickSign = NGUITools.AddChild(this.gameObject,clickSign.gameObject);
				clickList.Add(_clickSign);
			}
		}
		for (int i = 0; i < 4; i++) {
			GameObject _clickSign = (GameObject)clickList[i];
			// All arrows are hidden first, so only valid directions show.
			_clickSign.SetActive(false);
		}
		
		string key;
		UISprite sprite;
		
		// An arrow goes on the cell two steps away when the piece between exists and is hidden,
		// meaning no wall. Slots 0 to 3 are down, up, right and left.
		key = (x+1)+"_"+y;
		sprite = (UISprite)gridList[key];
		if(sprite && !sprite.gameObject.activeSelf){
			key = (x+2)+"_"+y;
			showClickSign(key,0);
		}
		
		key = (x-1)+"_"+y;
		sprite = (UISprite)gridList[key];
		if(sprite && !sprite.gameObject.activeSelf){
			key = (x-2)+"_"+y;
			showClickSign(key,1);
		}
		
		key = x+"_"+(y+1);
		sprite = (UISprite)gridList[key];
		if(sprite && !sprite.gameObject.activeSelf){
			key = x+"_"+(y+2);
			showClickSign(key,2);
		}
		
		key = x+"_"+(y-1);
		sprite = (UISprite)gridList[key];
		if(sprite &&!sprite.gameObject.activeSelf){
			key = x+"_"+(y-2);
			showClickSign(key,3);
		}
	}

	void showClickSign(string gName,int count){
		// Moves arrow slot count onto the named cell, centres it and restarts its animation.
		UISprite gameObject = (UISprite)gridList[gName];
		GameObject _clickSign = (GameObject)clickList[count];
		UISpriteAnimation sa = _clickSign.GetComponent<UISpriteAnimation>();
		sa.ResetToBeginning();
		sa.Play();
		_clickSign.transform.parent = gameObject.transform;
		_clickSign.transform.localPosition = new Vector3(0,0,0);
		_clickSign.SetActive(true);
	}

	void showBig(GameObject go){
		// Pops go from half size to full over 0.2 s, then forces scale 1 when done.
		TweenScale tweenScale = MovieUtils.getComponent<TweenScale>(go);
		tweenScale.duration = 0.2f;
		tweenScale.from = new Vector3(0.5f,0.5f);
		tweenScale.delay = 0;
		tweenScale.to = new Vector2(1,1);
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		
		EventDelegate.Add (tweenScale.onFinished, ()=>{
			go.transform.localScale = new Vector3(1,1,1);
		},true);
	}

	void showWarningMovie(){
		// Does nothing unless show() set showWaring for progress made on this map.
		if(!showWaring){
			return ;
		}
		SoundUtils.PlaySFX("warning");
		hideGameObject(waringObj,false);
		
		waringGrid1.transform.localScale =new Vector3(1,1,1);
		waringGrid2.transform.localScale =new Vector3(1,1,1);
		
		// The two strips slide in opposite directions between x -1050 and -230 over 2 s.
		TweenPosition tweenPosition = MovieUtils.getComponent<TweenPosition>(waringGrid1);
		tweenPosition.duration = 2f;
		tweenPosition.from = new Vector3(-1050,waringGrid1.transform.localPosition.y);
		tweenPosition.delay = 0;
		tweenPosition.to = new Vector3(-230,waringGrid1.transform.localPosition.y);
		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();
		tweenPosition.onFinished.Clear();
		
		tweenPosition = MovieUtils.getComponent<TweenPosition>(waringGrid2);
		tweenPosition.duration = 2f;
		tweenPosition.from = new Vector3(-230,waringGrid2.transform.localPosition.y);
		tweenPosition.delay = 0;
		tweenPosition.to = new Vector3(-1050,waringGrid2.transform.localPosition.y);
		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();
		tweenPosition.onFinished.Clear();
		
		// After 1.5 s the banner fades out while both strips squash vertically to 0 over 0.5 s.
		MovieUtils.delayCall(waringObj, 1.5f, ()=>{
			hideGameObject(waringObj,true);
		});		
		
		TweenScale tweenScale = MovieUtils.getComponent<TweenScale>(waringGrid1);
		tweenScale.duration = 0.5f;
		tweenScale.from = new Vector3(1,1);
		tweenScale.delay = 1.5f;
		tweenScale.to = new Vector3(1,0);
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		tweenScale.onFinished.Clear();
		
		tweenScale = MovieUtils.getComponent<TweenScale>(waringGrid2);
		tweenScale.duration = 0.5f;
		tweenScale.from = new Vector3(1,1);
		tweenScale.delay = 1.5f;
		tweenScale.to = new Vector3(1,0);
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		tweenScale.onFinished.Clear();
	}
}
