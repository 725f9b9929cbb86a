/*
 * Builds and drives the pop-up action menu shown over a selected world-map tile. showMenu records
 * the clicked position and tile, loads the tile's building and city rows from Cache, and
 * classifies the tile into a menuType from its type, owner uid and alliance id. It then hands that
 * type to showType, which resets button positions, fills the top and bottom info panels and
 * switches buttons on or off. A click on any button reaches onMouseClick, which hides the menu and
 * the map's war info, then sends a socket command or opens another panel using the tileInfo,
 * resInfo and showPos left by the last showMenu call. Every method depends on the child references
 * that InitPanel caches from Awake.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class WorldWarMapMenu : BaseMonoBehaviour {

	#region 私有变量

	GameObject signBtn;
	GameObject posBtn;
	GameObject cancelBtn;
	GameObject buildBtn;
	GameObject cityBtn;
	GameObject atkBtn;
	GameObject holdBtn;
	GameObject farmBtn;
	GameObject moveBtn;
    GameObject fBtn;
    GameObject emailBtn;
    UILabel btnTxt1;
    UILabel btnTxt2;
    UILabel btnTxt3;
    UILabel btnTxt4;
    UILabel btnTxt5;
    UILabel btnTxt6;
    UILabel btnTxt7;
    UILabel btnTxt8;
    UILabel backTxt;
    UILabel fTxt;
    UISprite resSp;
	UILabel resTxt;
	UISprite lineSp;
	UILabel perTxt;
	UILabel nameTxt;
	UILabel posTxt;
    UISprite tipDown;
    Transform infoGrid;
	UILabel protectTxt;
    WorldWarMenuTip2 tipcheckpointDown;

	/// <summary>
	/// Local positions of the six main buttons, captured once in InitPanel. showType restores them
	/// on every call because several branches move holdBtn onto atkBtn's slot.
	/// </summary>
	Vector3[] oldPos;
	/// <summary>
	/// The seven ring rows under tipDown/Grid. showType hides them all, then fills them from index
	/// 0, counting the rows it uses in nums.
	/// </summary>
	Transform[] itemList;

	#endregion

	#region 公共变量
	//坐标
	public WorldWarMap map;
	/// <summary>
	/// Position passed to the last showMenu. Sent packets and the shown coordinate text use it,
	/// while the mark key and dialog text use tileInfo.x and tileInfo.y.
	/// </summary>
	WorldWarData.Pos showPos;
	//类型信息
	public WorldWarData.TileInfo tileInfo;
	//资源类型信息
	public wow_personal_building_info resInfo;
	//城池信息
	wow_city_map cityInfo;

	/// <summary>
	/// Passed to the chat panel when coordinates are shared.
	/// </summary>
	public Wow3MainUpPanel upPanel;
    /// <summary>
    /// Opened by the build button with the current tile and resource row.
    /// </summary>
    public Wow3FortressPanel fortressPanel;
    
	UIProgressBar lineBar;

	#endregion

	//菜单状态
	public enum menuType
	{
		Block,			//隐藏菜单

		Self_City,		//玩家城市界面
		Self_Res,		//玩家资源界面
		Self_City_Out,	//自己的主城在外地
		Self_Fortress,	//自己的要塞
		Self_Building,	//自己的据点

		None_Res,		//无主资源条
		None_Checkpoint,//无主关卡

		Enemy_Res,		//敌人资源界面
        Enemy_Fortress, //敌人要塞界面
        Enemy_City,		//敌人城市界面
        Enemy_City_Out,	//敌人主城在外地
		Enemy_Building,	//敌人的据点


        Ally_Fortress,  //友方要塞示界面
		Ally_Res,		//友方资源示界面
		Ally_City,		//友方城市界面
		Ally_City_Out,	//友方主城在外地
		Ally_Building,	//友方的据点


		Hold_Checkpoint,//占领其他玩家的关卡
	}

	/// <summary>
	/// showMenu calls SetActive(true) before it touches any cached reference. So if this object
	/// starts inactive, Unity runs Awake and InitPanel at that moment.
	/// </summary>
	void Awake()
	{
		InitPanel ();
	}

	/// <summary>
	/// Resolves every child by a fixed path. A renamed child makes FindChild return null, and the
	/// following .gameObject or GetComponent call then throws.
	/// </summary>
	void InitPanel()
	{
		signBtn = transform.FindChild ("mBtn1").gameObject;
		posBtn = transform.FindChild ("mBtn2").gameObject;
		cancelBtn = transform.FindChild ("mBtn3").gameObject;
		buildBtn = transform.FindChild ("mBtn4").gameObject;
		atkBtn = transform.FindChild ("mBtn5").gameObject;
		holdBtn = transform.FindChild ("mBtn6").gameObject;
		cityBtn = transform.FindChild ("cityBtn").gameObject;
        fBtn = transform.FindChild("fBtn").gameObject;
		farmBtn = transform.FindChild ("mBtn7").gameObject;
		moveBtn = transform.FindChild ("mBtn8").gameObject;
        emailBtn = transform.FindChild("tipDown/emailBtn").gameObject;
        btnTxt1 = transform.FindChild("mBtn1/btnTxt1").GetComponent<UILabel>();
        btnTxt2 = transform.FindChild("mBtn2/btnTxt2").GetComponent<UILabel>();
        btnTxt3 = transform.FindChild("mBtn3/btnTxt3").GetComponent<UILabel>();
        btnTxt4 = transform.FindChild("mBtn4/btnTxt4").GetComponent<UILabel>();
        btnTxt5 = transform.FindChild("mBtn5/btnTxt5").GetComponent<UILabel>();
        btnTxt6 = transform.FindChild("mBtn6/btnTxt6").GetComponent<UILabel>();
        btnTxt7 = transform.FindChild("mBtn7/btnTxt7").GetComponent<UILabel>();
        btnTxt8 = transform.FindChild("mBtn8/btnTxt8").GetComponent<UILabel>();
        // backTxt and fTxt both use children named btnTxt7, but under cityBtn and fBtn, so they
        // are different labels from btnTxt7.
        backTxt = transform.FindChild("cityBtn/btnTxt7").GetComponent<UILabel>();
        fTxt = transform.FindChild("fBtn/btnTxt7").GetComponent<UILabel>();
        // resSp and tipDown read the same UISprite. The code sizes and toggles it only through
        // tipDown.
        resSp = transform.FindChild("tipDown").GetComponent<UISprite>();
        tipDown = transform.FindChild("tipDown").GetComponent<UISprite>();
        tipcheckpointDown = transform.FindChild("tipcheckpointDown").GetComponent<WorldWarMenuTip2>();
        resTxt = transform.FindChild ("topTip/resTxt").GetComponent<UILabel> ();
		lineSp = transform.FindChild ("topTip/lineSp").GetComponent<UISprite> ();
		perTxt = transform.FindChild ("topTip/perTxt").GetComponent<UILabel> ();
		nameTxt = transform.FindChild ("topTip/nameTxt").GetComponent<UILabel> ();
		posTxt = transform.FindChild ("topTip/posTxt").GetComponent<UILabel> ();
        protectTxt = transform.FindChild("tipDown/protectTxt").GetComponent<UILabel>();
        infoGrid = transform.FindChild("tipDown/Grid");
        // Only these captions are fixed here. btnTxt1, btnTxt3 and btnTxt5 are rewritten on every
        // showType because onMouseClick later reads their text back to pick a request type.
        btnTxt2.text = Manager.Language.GetString("WorldWarMapMenu.btnTxt2");
        btnTxt4.text = Manager.Language.GetString("WorldWarMapMenu.btnTxt4");
        btnTxt6.text = Manager.Language.GetString("WorldWarMapMenu.btnTxt6");
        btnTxt7.text = Manager.Language.GetString("WorldWarMapMenu.btnTxt7");
        btnTxt8.text = Manager.Language.GetString("WorldWarMapMenu.btnTxt8");
        backTxt.text = Manager.Language.GetString("Wow3BattleCity.titleTxt");
        fTxt.text = Manager.Language.GetString("Wow3RolePanel.fortressTxt");
        lineBar = lineSp.GetComponent<UIProgressBar>();
        // All eleven buttons share one handler, which tells them apart by reference.
        UIEventListener.Get (signBtn).onClick = onMouseClick;
		UIEventListener.Get (posBtn).onClick = onMouseClick;
		UIEventListener.Get (cancelBtn).onClick = onMouseClick;
		UIEventListener.Get (buildBtn).onClick = onMouseClick;
		UIEventListener.Get (atkBtn).onClick = onMouseClick;
		UIEventListener.Get (holdBtn).onClick = onMouseClick;
		UIEventListener.Get (cityBtn).onClick = onMouseClick;
        UIEventListener.Get(farmBtn).onClick = onMouseClick;
        UIEventListener.Get(fBtn).onClick = onMouseClick;
        UIEventListener.Get (moveBtn).onClick = onMouseClick;
        UIEventListener.Get(emailBtn).onClick = onMouseClick;
        oldPos = new Vector3[6];
		oldPos [0] = signBtn.transform.localPosition;
		oldPos [1] = posBtn.transform.localPosition;
		oldPos [2] = cancelBtn.transform.localPosition;
		oldPos [3] = buildBtn.transform.localPosition;
		oldPos [4] = atkBtn.transform.localPosition;
		oldPos [5] = holdBtn.transform.localPosition;
        
        
		// The rings are named ring1 to ring7, so the loop counts from 1 and stores each at i-1.
		itemList = new Transform[7];
		for (int i = 1; i <= 7; i++) {
			Transform item = transform.FindChild("tipDown/Grid/ring"+i);
			itemList[i-1] = item;
		}
	}

	/// <summary>
	/// Maps a button click to one action using the state left by showMenu. Several branches recover
	/// a request type from a caption that showType chose.
	/// </summary>
	void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		// Every click closes the menu and the map's war info before acting, so a further action
		// needs another showMenu.
		hideMenu ();
		map.hideWarInfo ();
		#region 点击交互
		if (go == signBtn) 
		{//标记
			// Uses the same "x|y" key format as the mark lookup in showType. op 2 is sent when the
			// tile is already in markList, otherwise op 1, which matches the caption chosen there.
			string key = tileInfo.x+"|"+tileInfo.y;
			JsonData jd = new JsonData();
			jd["x"] = showPos.x; 
			jd["y"] = showPos.y; 
			jd["op"] = Data.worldWar.markList.ContainsKey(key)?2:1;
			Socket.Send(CMD.WorldWar_mark,jd);
		}
		else if (go == posBtn) 
		{//发送坐标
			// For showPos (15,20) the link text begins "[url=15,20", then the localized text, and
			// ends "15,20[/u]) [/url]".
			string str = "[url="+showPos.x+","+showPos.y +Manager.Language.GetString ("WorldWarMapMenu.str") + showPos.x + "," + showPos.y + "[/u]) [/url]";
			main.showWow3ChatPanel (upPanel, str);
		}
		else if (go == cancelBtn) 
		{//放弃
			// cType is 2 only when the caption reads BtnCancel, which showType sets when
			// tileInfo.giveup is nonzero. Types 4 to 7 with cType 1 ask for confirmation first.
			// Every other combination sends at once.
			int cType = btnTxt3.text == Manager.Language.GetString ("BtnCancel") ?2:1;
			if (tileInfo.type == 4 || tileInfo.type == 5 || tileInfo.type == 6 || tileInfo.type == 7) {
				if (cType == 1) {
					// The request is sent only when the dialog returns true. Declining sends
					// nothing.
					Dialog.show (Manager.Language.GetString ("DialogDefaultTitle"), Manager.Language.GetString ("WorldWarMapMenu.Dialog1") + tileInfo.x + "," + tileInfo.y + Manager.Language.GetString ("WorldWarMapMenu.Dialog2"), delegate(bool boo) {
							if (boo) {
								JsonData jd = new JsonData ();
								jd ["x"] = showPos.x;
								jd ["y"] = showPos.y;
								jd ["type"] = cType;
								Socket.Send (CMD.WorldWar_giveup, jd);
							}
					});
				} else {
					JsonData jd = new JsonData ();
					jd ["x"] = showPos.x;
					jd ["y"] = showPos.y;
					jd ["type"] = cType;
					Socket.Send (CMD.WorldWar_giveup, jd);
				}
			} else {
				JsonData jd = new JsonData ();
				jd ["x"] = showPos.x;
				jd ["y"] = showPos.y;
				jd ["type"] = cType;
				Socket.Send (CMD.WorldWar_giveup, jd);
			}
		}
		else if (go == buildBtn) 
		{//建造
            fortressPanel.show(tileInfo, true, resInfo);
		}
		else if (go == atkBtn) 
		{//攻击
			// atkType starts at 5 when the caption is Label9Txt.5 (set for Self_Res), otherwise at
			// 1. Types 4 to 6 then use 2 without an alliance_id or 12 with one. Type 8 uses 2
			// without a uid or 12 with one. For other types, a tile that is not the player's and
			// has type 2 or 7 gets 12, including an unowned type 2 tile, whose empty uid also
			// differs from the player's.
			int atkType = btnTxt5.text == Manager.Language.GetString ("Wow3BattleEnsurePanel.Label9Txt.5")?5:1;
			bool myself = tileInfo.uid == Data.role.uid;
			if (tileInfo.type == 4 || tileInfo.type == 5 || tileInfo.type == 6) {//据点
				atkType = string.IsNullOrEmpty(tileInfo.alliance_id)?2:12;
			} else if (tileInfo.type == 8) {//城墙
				atkType = string.IsNullOrEmpty(tileInfo.uid)?2:12;
			} else {
				if(!myself){//不是自己
					if(tileInfo.type == 2 || tileInfo.type == 7)//城池或i要塞是攻击
						atkType = 12;	
				}
			}
            main.showWow3BattlePanel(tileInfo, resInfo, atkType);
		}
		else if (go == holdBtn)
		{//驻守
            // Hold, gather and move open the same battle panel with fixed codes 16, 6 and 10.
            main.showWow3BattlePanel(tileInfo, resInfo, 16);
		}
		else if (go == cityBtn) 
		{//返回城池
			main.showWow3MainPanel ();
		}
        else if (farmBtn == go)
        {//采集
            main.showWow3BattlePanel(tileInfo, resInfo, 6);
        }
        else if (fBtn == go)
        {//要塞信息
            JsonData jd = new JsonData();
            // Requests fortress details by fortress_id, not by coordinates.
            jd["id"] = tileInfo.fortress_id;
            Socket.Send(CMD.WorldWar_fortressInfo, jd);
        }
		else if (moveBtn == go)
		{//迁城
            main.showWow3BattlePanel(tileInfo, resInfo, 10);
        }
        else if (emailBtn == go)
        {
            // emailBtn is active only for tiles owned by someone other than the player, so
            // tileInfo.uid is non-empty here.
            main.showWow3InformationPanel(tileInfo.uid, 1);
        }
        #endregion
    }

	public void OnEnable()
	{
	}

	public void OnDisable()
	{
	}

	//隐藏菜单
	public void hideMenu()
	{
		gameObject.SetActive (false);
	}

    //放大缩小菜单
	public void showMenu(WorldWarData.Pos vec, WorldWarData.TileInfo info, int resType)
	{
		// showPos is stored before activation, and tileInfo is replaced only after the pop check
		// below, which compares it with the previous tile.
		showPos = vec;
		gameObject.SetActive (true);
		// The scale-up tween from zero to one over 0.1 seconds runs for the first tile or a
		// different x,y. Showing the same tile again appears at full size with no tween.
		if (tileInfo == null || tileInfo.x != info.x || tileInfo.y != info.y){
			transform.localScale = Vector3.zero;
			DG.Tweening.ShortcutExtensions.DOScale(transform, 1, 0.1f);
		}
		//具体点上面的资源详细信息
		tileInfo = info;
		//加载资源
		resInfo = (wow_personal_building_info)(Cache.WowPersonalBuildingInfoList [resType]);
		cityInfo = (wow_city_map)Cache.WowCityMapList [tileInfo.city];

		// None_Res is the default, so a type outside 1 to 8 stays None_Res.
		menuType tempType = menuType.None_Res;
		//判断玩家自己
		bool myself = info.uid == Data.role.uid;
		//判断是否是无主的
		bool isNone = string.IsNullOrEmpty(info.uid);
		//判断是否属于自己的联盟
		bool isAlliance = (!string.IsNullOrEmpty(info.alliance_id) && info.alliance_id == Data.role.alliance_id);
        emailBtn.SetActive(!myself&&!isNone);
		//玩家的资源条
		if (info.type == 2) 
        {
			if (isNone) 
            {//无主资源
				tempType = menuType.None_Res;
			} else if (myself) 
            {//玩家的资源条
				tempType = menuType.Self_Res; 
			}else if(isAlliance){
				tempType = menuType.Ally_Res;
			} else {
				tempType = menuType.Enemy_Res;
			}
		} 
		else if (info.type == 1) 
        { //玩家的城市
			if (myself) {//玩家的城市
				tempType = menuType.Self_City;
			}else if(isAlliance){//盟友的
				tempType = menuType.Ally_City;
			} else {//敌对玩家的城市城池
				tempType = menuType.Enemy_City;
			}
		}
		else if(info.type == 4 || info.type == 5 || info.type == 6)
		{//据点
			if (myself) //属于玩家
				tempType = menuType.Self_Building;
			else if(isAlliance)
				tempType = menuType.Ally_Building;
			else //敌对玩家的据点
				tempType = menuType.Enemy_Building;
		}
        else if(info.type == 3 || info.type == 8)
        {//城池外面的主城
            if (myself) //属于玩家
                tempType = menuType.Self_City_Out;
            else if (isAlliance)
                tempType = menuType.Ally_City_Out;
            else //敌对玩家的主城
                tempType = menuType.Enemy_City_Out;
        }
        else if (info.type == 7)
        {//要塞界面信息
            if (myself) //属于玩家
                tempType = menuType.Self_Fortress;
            else if (isAlliance)
                tempType = menuType.Ally_Fortress;
            else //敌对玩家的要塞
                tempType = menuType.Enemy_Fortress;
        }
        // Non-city states with resType 10 or 51 become Block. City states (types 1, 3 and 8) keep
        // their state whatever resType is. For example, an own type 4 tile with resType 10 becomes
        // Block.
        if (tempType != menuType.Self_City_Out && tempType != menuType.Ally_City_Out &&
            tempType != menuType.Enemy_City_Out && tempType != menuType.Self_City && 
            tempType != menuType.Ally_City && tempType != menuType.Enemy_City)
        {
            if (resType == 10 || resType == 51)//他方主城
            {
                tempType = menuType.Block;
            }
        }
        showType (tempType);
	}

	//根据资源类型显示界面
	void showType(menuType sType){
		// Restores the saved slots first because the branches below move holdBtn or moveBtn onto
		// atkBtn's position.
		signBtn.transform.localPosition = oldPos [0];
		posBtn.transform.localPosition = oldPos [1];
		cancelBtn.transform.localPosition = oldPos [2];
		buildBtn.transform.localPosition = oldPos [3];
		atkBtn.transform.localPosition = oldPos [4];
		holdBtn.transform.localPosition = oldPos [5];
		// These are off by default. Only Self_Res, Self_Fortress and the building states switch
		// any of them back on.
		farmBtn.SetActive(false);
		moveBtn.SetActive (false);
        fBtn.SetActive(false);
        tipcheckpointDown.gameObject.SetActive(false);

        // These three captions carry state that onMouseClick reads: marked or not, normal or undo
        // give-up, and attack code 1 or 5.
        string key = tileInfo.x+"|"+tileInfo.y;
        btnTxt1.text = Data.worldWar.markList.ContainsKey(key) ? Manager.Language.GetString("BtnCancel") : Manager.Language.GetString ("WorldWarPanel.posDetailTxt");
		btnTxt5.text = Manager.Language.GetString("Wow3BattleEnsurePanel.Label9Txt.1");
		btnTxt3.text = Manager.Language.GetString ("WorldWarMapMenu.btnTxt3");
		posTxt.text = "(" + System.Convert.ToInt32(showPos.x) + "," + System.Convert.ToInt32(showPos.y) + ")";
		#region WorldWarPanel 详细信息控制
		//资源条信息
		if (resInfo != null) {
			// Title precedence: building states use the alliance building name and level, then
			// city states use the role name. Next come type 8 and type 3 with a suffix, then
			// non-fortress states with the resource name and level, and finally fortresses with
			// tileInfo.name. "[ffff00]...[-]" is NGUI colour markup.
			if (sType == menuType.Self_Building || sType == menuType.Ally_Building || sType == menuType.Enemy_Building) {
				wow_alliance_building_info info = ((wow_alliance_building_info)(Cache.WowAllianceBuildingInfoList [tileInfo.id]));
				resTxt.text = info.name + " " + "[ffff00]Lv" + info.level +"[-]";
			} else if (sType == menuType.Self_City || sType == menuType.Enemy_City || sType == menuType.Ally_City) {
				resTxt.text = tileInfo.role_name;
			} else if (tileInfo.type == 8){
				wow_alliance_building_info info = ((wow_alliance_building_info)(Cache.WowAllianceBuildingInfoList [tileInfo.id]));
				resTxt.text = info.name + Manager.Language.GetString("WorldWarMapMenu.resTxt1");
			} else if(tileInfo.type == 3) {
				resTxt.text = tileInfo.role_name + Manager.Language.GetString("WorldWarMapMenu.resTxt1");
			} else if (sType != menuType.Enemy_Fortress && sType != menuType.Ally_Fortress && sType != menuType.Self_Fortress){
                resTxt.text = resInfo.name + " " + "[ffff00]Lv" + resInfo.level +"[-]";
            }
            else
            {
                resTxt.text = tileInfo.name;
            }

            for (int i=0;i<itemList.Length;i++) {
				itemList[i].gameObject.SetActive(false);
			}

			// nums counts filled rows in order: role name, alliance, reward or output items, then
			// level. There are only seven rings. For example, a name, an alliance and two output
			// items give 2+2+1 = 5 rows.
			int nums = 0;
			if (!string.IsNullOrEmpty(tileInfo.role_name)) {
				itemList[nums].GetComponent<WorldWarMenuItem>().showRoleName(tileInfo.role_name);
				nums ++;
			}
			
			if (!string.IsNullOrEmpty(tileInfo.alliance)) {
				itemList[nums].GetComponent<WorldWarMenuItem>().showAlliance(tileInfo.alliance);
				nums ++;
			}
			//判断据点
			if (tileInfo.type == 8) {//城墙
				wow_alliance_building_info info = ((wow_alliance_building_info)(Cache.WowAllianceBuildingInfoList [tileInfo.id]));
				List<ItemInfo> list = ResInfo.str2itemList(info.wall_reward);
				for (int i=0;i<list.Count;i++) {
					itemList[nums].GetComponent<WorldWarMenuItem>().showRes(list[i]);
					nums ++;
				}
				itemList[nums].GetComponent<WorldWarMenuItem>().showLevel(info.wall_team_level);	
				nums ++;
			}else if(sType != menuType.Self_City_Out && sType != menuType.Ally_City_Out &&
                sType != menuType.Enemy_City_Out && sType != menuType.Self_City 
				&& sType != menuType.Enemy_City && sType != menuType.Ally_City
                && sType != menuType.Enemy_Fortress && sType != menuType.Ally_Fortress && sType != menuType.Self_Fortress){

				List<ItemInfo> list = ResInfo.str2itemList(resInfo.output_h);
				for (int i=0;i<list.Count;i++) {
					itemList[nums].GetComponent<WorldWarMenuItem>().showRes(list[i]);
					nums ++;
				}
				itemList[nums].GetComponent<WorldWarMenuItem>().showLevel(resInfo.level);		
				nums ++;
			}
			// Each row is 45 units. Visibility depends on nums alone, so a tile with no rows stays
			// hidden even when it has a timer.
			tipDown.height = 45 * nums;
			tipDown.gameObject.SetActive (nums > 0);
            // A protect or revive timer moves the grid down 45 units (-26 to -71) and adds one
            // extra 45-unit row to the height for the countdown line. For example, 5 rows become
            // 270 instead of 225.
            infoGrid.localPosition = tileInfo.protect != 0||tileInfo.revive_expire!=0 ? new Vector3(-72, -71f, 0) : new Vector3(-72, -26f, 0);
            tipDown.height = (tileInfo.protect != 0 || tileInfo.revive_expire != 0) ? 45 * (nums + 1) : 45 * nums;
            // Protection takes precedence over revive. Cancelling before InvokeRepeating keeps a
            // single repeating call per method, and the direct call fills the text before the
            // first one-second tick.
            if (tileInfo.protect != 0)
            {
                CancelInvoke("showProtectTxt");
				protectTxt.gameObject.SetActive(!(tileInfo.protect == 0));
				showProtectTxt();
				InvokeRepeating("showProtectTxt", 1f, 1f);
			}else if (tileInfo.revive_expire != 0) {
				CancelInvoke("showRecureTxt");
				protectTxt.gameObject.SetActive(!(tileInfo.revive_expire == 0));
				showRecureTxt();
				InvokeRepeating("showRecureTxt", 1f, 1f);
			}
		}
		else {
			tipDown.gameObject.SetActive(false);
		}
			

		// Building states drop the info list and show the checkpoint tip instead.
		if (sType == menuType.Self_Building || sType == menuType.Ally_Building || sType == menuType.Enemy_Building) {//没有tipDown
			tipDown.gameObject.SetActive(false);
			if (sType == menuType.Self_Building || sType == menuType.Ally_Building || sType == menuType.Enemy_Building) {//要塞 tip
				tipcheckpointDown.gameObject.SetActive(true);
				showFortressTip();
			}
		}

		#endregion

		// Block appends a suffix to the title and hides every action button.
		if (sType == menuType.Block) {
			resTxt.text += Manager.Language.GetString ("WorldWarMapMenu.resTxt2");
			hideResMenu();//隐藏资源菜单
		} else if (sType == menuType.Self_City || sType == menuType.Self_Building) {
			signBtn.SetActive(true);
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(true);
			atkBtn.SetActive(false);
			holdBtn.SetActive(true);
			// holdBtn takes atkBtn's slot while attack is hidden. The next showType resets it from
			// oldPos.
			holdBtn.transform.localPosition = atkBtn.transform.localPosition;
		} else if (sType == menuType.Self_Res) {
			signBtn.SetActive(true);
			posBtn.SetActive(true);
			cancelBtn.SetActive(true);
            // The build button hides only when the floor's posInfo.showCD starts with "2" before a
            // "-". A missing posInfo or an empty showCD shows it.
            WorldWarData.PosInfo posInfo = map.getFloorTran(tileInfo.x, tileInfo.y).posInfo;
            if (posInfo != null && !string.IsNullOrEmpty(posInfo.showCD))
            {
                string[] cd = StringUtil.Split(posInfo.showCD, "-");
                buildBtn.SetActive(cd[0] != "2");
            }
            else
                buildBtn.SetActive(true);
			cityBtn.SetActive(false);
			atkBtn.SetActive(true);
			holdBtn.SetActive(true);

			// Gathering is offered only when tileInfo.grow is 0.
			farmBtn.SetActive(tileInfo.grow == 0);//没有收获到一定等级的话不能采集
			// Switching the caption to BtnCancel makes the next cancel click send type 2 without a
			// dialog.
			if (tileInfo.giveup != 0) {
				btnTxt3.text = Manager.Language.GetString("BtnCancel");
			}
			// This caption makes onMouseClick start atkType at 5 for the player's own resource
			// tile.
			btnTxt5.text = Manager.Language.GetString("Wow3BattleEnsurePanel.Label9Txt.5");
		} else if (sType == menuType.None_Res) {
			signBtn.SetActive(true);
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			atkBtn.SetActive(true);
			holdBtn.SetActive(false);
		}else if(sType == menuType.None_Checkpoint){
			signBtn.SetActive(true);
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			atkBtn.SetActive(true);
			holdBtn.SetActive(false);
		} else if(sType == menuType.Enemy_City || sType == menuType.Enemy_Fortress ||sType == menuType.Enemy_Building){
			signBtn.SetActive(true);
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			atkBtn.SetActive(true);
			holdBtn.SetActive(false);
		} else if (sType == menuType.Enemy_Res) {
			signBtn.SetActive(true);
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			atkBtn.SetActive(true);
			holdBtn.SetActive(false);
		}else if (sType == menuType.Ally_Fortress ||sType == menuType.Ally_Building){
			signBtn.SetActive(true);
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			atkBtn.SetActive(false);
			holdBtn.SetActive(true);
			holdBtn.transform.localPosition = atkBtn.transform.localPosition;
		} else if (sType == menuType.Ally_Res) {
			signBtn.SetActive(true);
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			atkBtn.SetActive(false);
			holdBtn.SetActive(true);
			holdBtn.transform.localPosition = atkBtn.transform.localPosition;
		}else if(sType == menuType.Ally_City){
			signBtn.SetActive(true);
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			atkBtn.SetActive(false);
			holdBtn.SetActive(true);
			holdBtn.transform.localPosition = atkBtn.transform.localPosition;
		} else if(sType == menuType.Hold_Checkpoint){				
			signBtn.SetActive(true);
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			atkBtn.SetActive(true);
			holdBtn.SetActive(false);
		} else if(sType == menuType.Self_City_Out){				//主城外
            signBtn.SetActive(true);
			posBtn.SetActive(true);
			// Cancel hides for the 3x3 block centred on mainCityPos. With the main city at
			// (50,50), tile (51,49) hides it and (52,50) shows it.
			if (Data.worldWar.mainCityPos.x - 1 <= tileInfo.x && tileInfo.x <= Data.worldWar.mainCityPos.x + 1 && Data.worldWar.mainCityPos.y - 1 <= tileInfo.y && tileInfo.y <= Data.worldWar.mainCityPos.y + 1) {
				cancelBtn.SetActive(false);
			} else {
				cancelBtn.SetActive(true);
			}
			if (tileInfo.giveup != 0) {
				btnTxt3.text = Manager.Language.GetString("BtnCancel");
			}
			buildBtn.SetActive(false);
			cityBtn.SetActive(true);
			atkBtn.SetActive(false);
			holdBtn.SetActive(true);
			holdBtn.transform.localPosition = atkBtn.transform.localPosition;

		}else if(sType == menuType.Enemy_City_Out){				//主城外
			signBtn.SetActive(true);
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			atkBtn.SetActive(true);
			holdBtn.SetActive(false);
		}else if(sType == menuType.Ally_City_Out){				//主城外
			signBtn.SetActive(true);
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			atkBtn.SetActive(false);
			holdBtn.SetActive(true);
			holdBtn.transform.localPosition = atkBtn.transform.localPosition;
		}else if(sType == menuType.Self_Fortress){				//自己的要塞界面
			signBtn.SetActive(true);
			posBtn.SetActive(true);
			cancelBtn.SetActive(true);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			atkBtn.SetActive(false);
			holdBtn.SetActive(true);
			moveBtn.SetActive(true);
            fBtn.SetActive(true);
            // moveBtn takes attack's slot, while holdBtn stays in its own.
            moveBtn.transform.localPosition = atkBtn.transform.localPosition;
			if (tileInfo.giveup != 0) {
				btnTxt3.text = Manager.Language.GetString("BtnCancel");
			}
		}

		// For durable 300 and durable_max 1200 the text is "300/1200" and the bar is 0.25. With
		// durable_max 0, float division gives NaN or infinity rather than throwing.
		perTxt.text = tileInfo.durable + "/" +tileInfo.durable_max;
		lineBar.value = (float)tileInfo.durable / (float)tileInfo.durable_max;

		// Falls back to a localized default name when the tile's city has no row.
		if (cityInfo != null) {
			nameTxt.text = cityInfo.name;
		} else {
			nameTxt.text = Manager.Language.GetString ("WorldWarMapMenu.nameTxt");
		}
	}

	/// <summary>
	/// farmBtn, moveBtn and fBtn need no handling here because showType already switched them off
	/// at its start.
	/// </summary>
	private void hideResMenu(){
		signBtn.SetActive(false);
		posBtn.SetActive(false);
		cancelBtn.SetActive(false);
		buildBtn.SetActive(false);
		cityBtn.SetActive(false);
		atkBtn.SetActive(false);
		holdBtn.SetActive(false);
		tipDown.gameObject.SetActive(false);
	}

	/// <summary>
	/// Called only for building states, after tipDown is hidden.
	/// </summary>
	void showFortressTip(){
		tipcheckpointDown.show(tileInfo);
        tipcheckpointDown.gameObject.SetActive(true);
	}

    /// <summary>
    /// Re-reads Data.role.local_time on every tick. With protect 1000 and local_time 940, it shows
    /// 60 seconds.
    /// </summary>
    void showProtectTxt()
    {
        int second = tileInfo.protect - Data.role.local_time;
        if (second >= 0)
        {
            protectTxt.text = string.Format(Manager.Language.GetString("WorldWarMapMenu.protectTxt1"), StringUtil.timeFormat(second,false,false));
        }
        else
        {
            // Once the time runs out, this stops the repeat and undoes the extra row: it removes
            // 45 units of height, returns the grid to -26 and hides the label.
            CancelInvoke("showProtectTxt");
            tipDown.height -= 45;
            infoGrid.localPosition = new Vector3(-72, -26f, 0);
            protectTxt.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same countdown as showProtectTxt, but driven by revive_expire and using the second text key.
    /// </summary>
    void showRecureTxt()
    {
        int second = tileInfo.revive_expire - Data.role.local_time;
        if (second >= 0)
        {
            protectTxt.text = string.Format(Manager.Language.GetString("WorldWarMapMenu.protectTxt2"), StringUtil.timeFormat(second, false, false));
        }
        else
        {
            CancelInvoke("showRecureTxt");
            tipDown.height -= 45;
            infoGrid.localPosition = new Vector3(-72, -26f, 0);
            protectTxt.gameObject.SetActive(false);
        }
    }
}
