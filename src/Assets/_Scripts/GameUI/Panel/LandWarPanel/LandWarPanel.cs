/*
 * Drives the land-war screen for one land, reading and writing the shared Data.landWar.landInfo
 * state. Awake fills localized labels and routes the buttons and the check box to a single onClick
 * dispatcher. show, called from Start, renders landInfo, lays out the mineral slots and starts
 * repeating timers. While enabled, the panel registers socket handlers that write server pushes
 * into landInfo or Data.role and refresh the matching widgets, and OnDisable removes the same
 * handlers and cancels the Invoke timers. Sub-panels are loaded from prefabs on first use and
 * reused afterwards; per-slot handlers search newList, so show must have run before onKill,
 * onLeave, onOccupy or onSync arrive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using DG.Tweening;

public class LandWarPanel : BaseMonoBehaviour 
{
	public GameObject closeBtn;
	public GameObject knightRankBtn;
	public GameObject detailBtn;
	public GameObject warCdBtn;
	public GameObject addBtn;
	public GameObject warListBtn;
	public UIToggle checkBox;
	public LandWarNoticeItem noticeItem1;
	public LandWarNoticeItem noticeItem2;
	public LandWarNoticeItem noticeItem3;
	public LandWarBigCard bigCard;
	public UISprite myCard;
	public UISprite propertySign;
	public UISprite cardSign;
	public GameObject usedSign;
	public List<LandWarMineral> mineralList;
	public PushMsgPanel _msgPanel;
	public LandWarFirePanel _firePanel;

	/// <summary>
	/// Active mineral slots in mineralList order, rebuilt by show; landInfo.gemsList entry i is
	/// drawn on newList[i], and the per-slot socket handlers search this list by gemInfo.pos.
	/// </summary>
	private List<LandWarMineral> newList;

	private LandWarGradePanel2 knightPanel;
	private LandWarCardPanel cardPanel;
	private LandWarBuyPanel buyPanel;
	private LandWarListPanel2 listPanel;
	private LandWarReplyPanel replayPanel;
	private LandWarTipPanel blancePanel;

	/// <summary>
	/// The three notice items in fixed order; showCardLogs fills entry i from the i-th stored card
	/// log and clears the rest.
	/// </summary>
	private List <LandWarNoticeItem> cardLogList;
	public UILabel titleTxt;
	public UILabel starTxt;
	public UILabel tipTxt;
	public UILabel endTimeTxt;
	public UILabel warCdTxt;
	public UILabel digCount;
	public UILabel leftShortNameTxt;
	public UILabel leftMineralTxt;
	public UILabel leftScoreTxt;
	public UILabel rightShortNameTxt;
	public UILabel rightMineralTxt;
	public UILabel rightScoreTxt;
	public UILabel rightRankTxt;
	public UILabel cardNameTxt;
	public UILabel flashTxt;
	public UILabel fullTxt;
	public UILabel downTxt;
	private UILabel rankingTxt;
	private UILabel detailsTxt;
	private UILabel alreadyTxt;
	private UILabel leftTxt;

	// Use this for initialization 
	public void Awake()
	{
		// These labels are found by hierarchy path, so renaming or moving the children under ui
		// makes GetComponent run on null and Awake throws.
		rankingTxt = transform.FindChild ("ui/knightRankBtn/rankingTxt").GetComponent<UILabel> ();
		detailsTxt = transform.FindChild ("ui/myCard/detailBtn/detailsTxt").GetComponent<UILabel> ();
		alreadyTxt = transform.FindChild ("ui/myCard/usedSign/alreadyTxt").GetComponent<UILabel> ();
		leftTxt = transform.FindChild ("ui/leftFormation/leftTxt").GetComponent<UILabel> ();
		tipTxt = transform.FindChild ("ui/tipTxt").GetComponent<UILabel> ();
		rankingTxt.text = Manager.Language.GetString ("LandWarPanel.rankingTxt");
		detailsTxt.text = Manager.Language.GetString ("LandWarPanel.detailsTxt");
		alreadyTxt.text = Manager.Language.GetString ("LandWarPanel.alreadyTxt");
		downTxt.text = Manager.Language.GetString ("LandWarPanel.downTxt");
		leftTxt.text = Manager.Language.GetString ("LandWarPanel.leftTxt");
		tipTxt.text = Manager.Language.GetString ("LandWarPanel.tipTxt");
		// Every button shares onClick, which tells them apart by comparing the clicked object
		// against each field.
		UIEventListener.Get(knightRankBtn).onClick= onClick;
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(detailBtn).onClick = onClick;
		UIEventListener.Get(warCdBtn).onClick = onClick;
		UIEventListener.Get(addBtn).onClick = onClick;
		UIEventListener.Get(warListBtn).onClick = onClick;
		UIEventListener.Get(checkBox.gameObject).onClick = onClick;
		cardLogList = new List<LandWarNoticeItem>();
		cardLogList.Add(noticeItem1);
		cardLogList.Add(noticeItem2);
		cardLogList.Add(noticeItem3);
		// Starts hidden; showCardLogs shows it again only while the stored log list is empty.
		tipTxt.gameObject.SetActive (false);
		fullTxt.text = Manager.Language.GetString ("LandWarPanel.fullTxt");
    }

	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (knightRankBtn == go) //军衔榜
		{
			// Loaded once on first click and kept in the field, so later clicks only reactivate
			// the same instance.
			if(knightPanel == null)
			{
				knightPanel = ToolKit.loadPrefab<LandWarGradePanel2>("panles/LandWarGradePanel2", transform, "LandWarGradePanel2");
			}
			knightPanel.gameObject.SetActive(true);
			
		}
		else if (closeBtn == go) //返回
		{
			// Tells the server the player leaves this land before swapping the UI back to the land
			// list.
			Socket.Send(CMD.UnionWar_leaveland);
			BaseMonoBehaviour.main.hideLandWarPanel();
			
			BaseMonoBehaviour.main.showLandListPanel(true);
		}
		else if (detailBtn == go) //查看卡牌详情
		{
			if(cardPanel == null)
			{
				cardPanel = ToolKit.loadPrefab<LandWarCardPanel>("panles/LandWarCardPanel", transform, "LandWarCardPanel");
			}
			cardPanel.gameObject.SetActive(true);
		}
		else if (warCdBtn == go) //李尼特使冷却
		{
			// The price comes from the union_war_cd_req setting and only its num is shown in the
			// dialog; the clear request goes out only when the player confirms, and a ticked check
			// box also records the tip choice via Data.addDiamondsTip.
			setting_info info = (setting_info)Cache.SettingInfo["union_war_cd_req"];
			ResInfo res = ResInfo.str2info(info.value);
			DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("LandWarPanel.DiamondsDialog"), res.num), Data.checkDiamondsTip(DiamondsTip.LandWarCD), delegate(bool boo, bool check)
			                    {
				if (boo)
				{
					Socket.Send(CMD.UnionWar_clearcd);
					if (check)
					{
						Data.addDiamondsTip(DiamondsTip.LandWarCD);
					}
				}
			});
		}
		else if (addBtn == go) //购买铁源
		{
			if(buyPanel == null)
			{
				buyPanel = ToolKit.loadPrefab<LandWarBuyPanel>("panles/LandWarBuyPanel",transform , "LandWarBuyPanel");
			}
			buyPanel.show();
		}
		else if (warListBtn==go) //铁源列表
		{
			if(listPanel == null)
			{
				listPanel = ToolKit.loadPrefab<LandWarListPanel2>("panles/LandWarListPanel2",transform , "LandWarListPanel2");
			}
			listPanel.gameObject.SetActive(true);
		}
		else if (checkBox.gameObject==go) 
		{
			// The check box's new state is sent as type 1 when checked and 0 otherwise; show sets
			// the box from landInfo.speed with the same mapping.
			int type = checkBox.value?1:0;
			JsonData data = new JsonData();
			data["type"] = type;
			Socket.Send(CMD.UnionWar_speed,data);
		}

	}

	public void OnEnable()
	{
		// Registration is skipped when Socket evaluates false; the set of commands added here must
		// match the set OnDisable removes, or handlers would keep firing for a disabled panel.
		if (Socket)
		{
			Socket.addCallBack(CMD.UnionWar_sync,onSync);
			Socket.addCallBack(CMD.UnionWar_syncdouble,onSyncDouble);
			Socket.addCallBack(CMD.UnionWar_occupy,onOccupy);
			Socket.addCallBack(CMD.UnionWar_leave,onLeave);
			Socket.addCallBack(CMD.UnionWar_fire,onFire);
			Socket.addCallBack(CMD.UnionWar_kill,onKill);
			Socket.addCallBack(CMD.UnionWar_clearcd,onClearCD);
			Socket.addCallBack(CMD.UnionWar_card,onCard);
			Socket.addCallBack(CMD.UnionWar_close,onClose);
			Socket.addCallBack(CMD.UnionWar_balance,onBalance);
			Socket.addCallBack(CMD.UnionWar_refresCard,onRefresCard);
			Socket.addCallBack(CMD.UnionWar_ahead,onAhead);
			Socket.addCallBack(CMD.UnionWar_cardlog,onCardlog);
			Socket.addCallBack(CMD.UnionWar_push,onPush);
			Socket.addCallBack(CMD.UnionWar_enterland,onEnterLand);
			Socket.addCallBack(CMD.UnionWar_notify,onNotifyLand);
			Socket.addCallBack(CMD.UnionWar_usecard,onUseCard);
			Data.role.bind("union_war_double", digChange, true);
		}
	}
	public void OnDisable()
	{
		if (Socket)
		{
			Socket.removeCallBack(CMD.UnionWar_sync,onSync);
			Socket.removeCallBack(CMD.UnionWar_syncdouble,onSyncDouble);
			Socket.removeCallBack(CMD.UnionWar_occupy,onOccupy);
			Socket.removeCallBack(CMD.UnionWar_leave,onLeave);
			Socket.removeCallBack(CMD.UnionWar_fire,onFire);
			Socket.removeCallBack(CMD.UnionWar_kill,onKill);
			Socket.removeCallBack(CMD.UnionWar_clearcd,onClearCD);
			Socket.removeCallBack(CMD.UnionWar_card,onCard);
			Socket.removeCallBack(CMD.UnionWar_close,onClose);
			Socket.removeCallBack(CMD.UnionWar_balance,onBalance);
			Socket.removeCallBack(CMD.UnionWar_refresCard,onRefresCard);
			Socket.removeCallBack(CMD.UnionWar_ahead,onAhead);
			Socket.removeCallBack(CMD.UnionWar_cardlog,onCardlog);
			Socket.removeCallBack(CMD.UnionWar_push,onPush);
			Socket.removeCallBack(CMD.UnionWar_enterland,onEnterLand);
			Socket.removeCallBack(CMD.UnionWar_notify,onNotifyLand);
			Socket.removeCallBack(CMD.UnionWar_usecard,onUseCard);
			Data.role.unbind("union_war_double", digChange);
		}
		// Stops the showFightCD, showCDtime and sendAhead repeats started by show; within this
		// class show is called only from Start, which Unity runs once per component, so
		// re-enabling the panel alone does not restart them.
		CancelInvoke ();
	}

	void onUseCard(JsonData msg)//使用卡牌 只有自己可能收到
	{
		// Marks the held card used in landInfo so the used sign and the reply panel's button state
		// both follow it, then shows the card's desc_4 text in green.
		Data.landWar.landInfo.card_used = 1;
		usedSign.gameObject.SetActive(Data.landWar.landInfo.card_used == 1);
		Tip.show("[00ff00]"+Data.landWar.landInfo.card.desc_4+"[-]",20);
	}

	void onNotifyLand(JsonData msg)
	{
		// A land_limit of 1 shows the full notice; any other value hides it.
		Data.landWar.landInfo.limit = (int)msg["data"]["land_limit"];
		fullTxt.gameObject.SetActive(Data.landWar.landInfo.limit == 1);
	}
	
	void onEnterLand(JsonData msg)//快速进入下一个地块
	{
		// Replaces landInfo with the new land's data, then hides and shows the land-war panel
		// again so it is displayed for that land.
		Data.landWar.initLandInfo (msg ["data"]);
		BaseMonoBehaviour.main.hideLandWarPanel();
		BaseMonoBehaviour.main.showLandWarPanel();
	}
	
	void onPush(JsonData msg)
	{
		PushMsgPanel.PushMsg tempData = Data.landWar.json2info<PushMsgPanel.PushMsg> (msg ["data"]);
		// Tags the push with the name of the panel currently shown before handing it to the
		// message panel.
		tempData.menu = BaseMonoBehaviour.main.nowPanel.name;
		_msgPanel.showMsg (tempData);
	}
	
	void onCardlog(JsonData msg)
	{
		JsonData list = msg ["data"] ["logs"];
		// The stored list is replaced, not appended to, so the notice items show the first three
		// logs of the latest reply in received order.
		Data.landWar.landInfo.cardLogList = new List<LandWarData.CardLog>();
		for (int i = 0; i < list.Count; i++)
		{
			Data.landWar.landInfo.cardLogList.Add(Data.landWar.json2info<LandWarData.CardLog > (list[i]));
		}
		
		showCardLogs ();
	}
	
	void onAhead(JsonData msg)
	{
		//超前排榜
		Data.landWar.landInfo.first = msg ["data"] ["first"].ToString ();
		// Leader values fill the left summary and the player's own values the right one; the right
		// side reuses the left mineral and score format keys, as show does.
		Data.landWar.landInfo.first_gem = (int)msg ["data"] ["first_gem"];
		Data.landWar.landInfo.first_score = (int)msg ["data"] ["first_score"];
		Data.landWar.landInfo.my = msg ["data"] ["my"].ToString ();
		Data.landWar.landInfo.my_rank = (int)msg ["data"] ["my_rank"];
		Data.landWar.landInfo.my_gem = (int)msg ["data"] ["my_gem"];
		Data.landWar.landInfo.my_score = (int)msg ["data"] ["my_score"];
		
		leftShortNameTxt.text = Data.landWar.landInfo.first;
		leftMineralTxt.text = string.Format(Manager.Language.GetString("LandWarPanel.leftMineralTxt"), Data.landWar.landInfo.first_gem);
		leftScoreTxt.text =string.Format(Manager.Language.GetString("LandWarPanel.leftScoreTxt"), Data.landWar.landInfo.first_score);
		rightShortNameTxt.text = Data.landWar.landInfo.my;
		rightRankTxt.text = string.Format(Manager.Language.GetString("LandWarPanel.rightRankTxt"), Data.landWar.landInfo.my_rank);
		rightMineralTxt.text = string.Format(Manager.Language.GetString("LandWarPanel.leftMineralTxt"), Data.landWar.landInfo.my_gem);
		rightScoreTxt.text = string.Format(Manager.Language.GetString("LandWarPanel.leftScoreTxt"), Data.landWar.landInfo.my_score);
	}
	
	void onRefresCard(JsonData msg)//抽取新卡
	{
		int id = (int)msg ["data"] ["id"];
		int expire = (int)msg ["data"] ["expire"];
		
		// A new card resets card_used to 0 and takes its definition from Cache.UnionWarCardList by
		// id, which showSelfCard and the reply panel read afterwards.
		Data.landWar.landInfo.card_id = id;
		Data.landWar.landInfo.card_expire = expire;
		Data.landWar.landInfo.card_used = 0;
		Data.landWar.landInfo.card = (union_war_card)Cache.UnionWarCardList[Data.landWar.landInfo.card_id];
		showSelfCard();
		//如果有卡牌详情页则 刷新
		if (cardPanel != null) {
			cardPanel.show();
		}
	}
	
	void onBalance(JsonData msg)
	{
		// The balance result is parsed into LandBalance and shown in a tip panel that is loaded on
		// the first balance message and reused.
		LandWarData.LandBalance temp = Data.landWar.json2info<LandWarData.LandBalance> (msg ["data"]);
		if(blancePanel == null)
		{
			blancePanel = ToolKit.loadPrefab<LandWarTipPanel>("panles/LandWarTipPanel",transform, "LandWarTipPanel");
		}
		blancePanel.show(temp);
	}
	
	void onClose(JsonData msg)
	{
		// Leaves the land view, stores the end-of-war report from the message, then opens the end
		// panel, which can read that report.
		BaseMonoBehaviour.main.hideLandWarPanel();
		BaseMonoBehaviour.main.showLandWarFirstPanel();
		Data.landWar.initLandReport(msg["data"]);
		BaseMonoBehaviour.main.showLandEndPanel();
	}
	
	void onCard(JsonData msg)
	{
		// Plays the big card animation for the used card, then requests fresh logs; the reply
		// arrives through onCardlog.
		LandWarData.UseCardInfo useCard = Data.landWar.json2info<LandWarData.UseCardInfo> (msg ["data"]);
		
		showCard (useCard);
		
		//使用卡牌之后需要获取最新日志
		Socket.Send(CMD.UnionWar_cardlog);
	}
	
	void onSyncDouble(JsonData msg)
	{
		int value = (int)msg ["data"] ["value"];
		// The new value is written under union_war_double, and the binding made in OnEnable routes
		// it to digChange to refresh the dig count label.
		Data.role.update("union_war_double", value);
	}
	
	void digChange(object value)
	{
		digCount.text = string.Format(Manager.Language.GetString("LandWarPanel.digCount"), value);
	}
	
	void onClearCD(JsonData msg)
	{
		// A fire_cd of 0 means no cooldown, so showFightCD shows a zero timer and hides the clear
		// button.
		Data.landWar.landInfo.fire_cd = 0;
		showFightCD();
	}
	
	void onKill(JsonData msg)
	{
		//杀死地块中的其中一个人 仅在血量发生变化时收到
		
		LandWarData.KillInfo killInfo = Data.landWar.json2info<LandWarData.KillInfo> (msg ["data"]);
		// Finds the slot whose position matches; the hurt number is the old hp minus the new hp,
		// e.g. 500 down to 320 shows 180. If no slot matches, nothing changes.
		for (int i = 0; i < newList.Count; i++) 
		{
			if (newList [i].gemInfo.pos == killInfo.pos) 
			{
				int num = newList [i].gemInfo.hp  - killInfo.hp;
				newList [i].gemInfo.hp = killInfo.hp;
				newList [i].show (newList [i].gemInfo);
				newList [i].showUserHurt (string.Format(Manager.Language.GetString("LandWarPanel.showUserHurt"), killInfo.role_name, num));
				break;
			}
		}
		
	}
	
	void onLeave(JsonData msg)
	{
		
		//地块中的某个人离开
		int pos = (int)msg ["data"] ["pos"];
		for (int i = 0; i < newList.Count; i++) 
		{
			if (newList [i].gemInfo.pos == pos) 
			{
				// An empty owner marks the slot as unoccupied when it is redrawn.
				newList [i].gemInfo.owner = string.Empty;
				newList [i].show (newList [i].gemInfo);
				break;
			}
		}
	}
	
	void onFire(JsonData msg)
	{
		
		//开火
		int held = (int)msg ["data"] ["held"];
		int score = (int)msg ["data"] ["score"];
		int hurt = (int)msg ["data"] ["hurt"];
		int win = (int)msg ["data"] ["win"];
		
		_firePanel.show(score, hurt, held, win);
		// fire_cd is kept as an absolute time, since showFightCD subtracts Data.role.local_time
		// from it to get the seconds left.
		Data.landWar.landInfo.fire_cd = (int)msg ["data"] ["fire_cd"];
		showFightCD();
		
	}

	
	void onOccupy(JsonData msg)
	{
		LandWarData.Gem gem = Data.landWar.initOccupy(msg["data"]);
		
		for (int i = 0;i < newList.Count;i++)
		{
			if (newList[i].gemInfo.pos == gem.pos)
			{
				newList[i].show(gem);
				// showCD is called with 5 only when fly is 0; any other fly value only redraws the
				// slot.
				if (gem.fly == 0)
				{
					newList[i].showCD(5);
				}
				break;
			}
		}
		
	}
	
	public void Start()
	{
		show();		
	}
	
	void onSync(JsonData msg)
	{
		Data.landWar.updateLandInfo(msg["data"]);
		// Assumes gemsList has no more entries than newList; each active slot refreshes its own
		// gem.
		for (int i = 0; i < Data.landWar.landInfo.gemsList.Count; ++i)
		{
			newList[i].showGemChange();
		}

	}
	
	public void show()
	{
		titleTxt.text = Data.landWar.landInfo.land.name;
		starTxt.text = Data.landWar.landInfo.land.star+"";
		checkBox.value = Data.landWar.landInfo.speed==1;
		leftShortNameTxt.text = Data.landWar.landInfo.first;
		leftMineralTxt.text = string.Format(Manager.Language.GetString("LandWarPanel.leftMineralTxt"), Data.landWar.landInfo.first_gem);
		leftScoreTxt.text = string.Format(Manager.Language.GetString("LandWarPanel.leftScoreTxt"), Data.landWar.landInfo.first_score);
		rightShortNameTxt.text = Data.landWar.landInfo.my;
		rightRankTxt.text = string.Format(Manager.Language.GetString("LandWarPanel.rightRankTxt"), Data.landWar.landInfo.my_rank);
		rightMineralTxt.text = string.Format(Manager.Language.GetString("LandWarPanel.leftMineralTxt"), Data.landWar.landInfo.my_gem);
		rightScoreTxt.text = string.Format(Manager.Language.GetString("LandWarPanel.leftScoreTxt"), Data.landWar.landInfo.my_score);
		fullTxt.gameObject.SetActive(Data.landWar.landInfo.limit == 1);
		
		showFightCD();
		// The timer is named by string, so renaming showFightCD stops the repeat with no compile
		// error; CancelInvoke in OnDisable stops it.
		InvokeRepeating ("showFightCD",1f,1f);
		
		// Star sets how many slots are active: 6 gives 15, 5 gives 12, 4 gives 11, 3 gives 9, 2
		// gives 8, 1 gives 6; stars 4 and 2 clear outMine, and any other star leaves no slot
		// active.
		int mineralCount = 0;
		bool outMine = true;
		if (Data.landWar.landInfo.land.star == 6) //第六排
		{
			mineralCount = 15;
		}
		else if (Data.landWar.landInfo.land.star == 5) //第五排
		{
			mineralCount = 12;
		}
		else if (Data.landWar.landInfo.land.star == 4) //第四排
		{
			mineralCount = 11;
			outMine = false;
		}
		else if (Data.landWar.landInfo.land.star == 3) //第三排
		{
			mineralCount = 9;
		}
		else if (Data.landWar.landInfo.land.star == 2) //第二排
		{		
			mineralCount = 8;
			outMine = false;
		}
		else if (Data.landWar.landInfo.land.star == 1) //第一排
		{
			mineralCount = 6;
		}
		
		for (int i = 0; i < mineralList.Count; i++) 
		{
			mineralList[i].gameObject.SetActive(false);
		}
		// Activates the last mineralCount slots counting down from the end, so mineralList needs
		// at least that many entries. The offset i-(Count-mineralCount) ranks a slot among active
		// ones: with outMine ranks 0, 1, 2 get x 0 (raised by 108), -100 and 100; otherwise ranks
		// 0 and 1 get -100 and 100. Example: 20 slots at star 3 activate indices 11 to 19, and
		// index 11 is centered and lifted.
		for (int i = mineralList.Count-1; i >= mineralList.Count-mineralCount; --i)
		{
			mineralList[i].gameObject.SetActive(true);
			float x = mineralList[i].transform.localPosition.x;
			float y = mineralList[i].transform.localPosition.y;
			if(outMine)
			{
				if(i - (mineralList.Count-mineralCount) == 2)
				{
					x = 100;
				}
				else if(i  - (mineralList.Count-mineralCount) == 1){
					x = -100;
				}
				else if(i  - (mineralList.Count-mineralCount) == 0){
					x = 0;
					y = mineralList[i].transform.localPosition.y+108;
				}
			}
			else {
				if(i  - (mineralList.Count-mineralCount) == 1){
					x = 100;
				}
				else if(i  - (mineralList.Count-mineralCount) == 0){
					x = -100;
				}
			}
			// Vector3 with two arguments sets z to 0.
			mineralList[i].transform.localPosition = new Vector3(x,y);
		}
		// Collected in list order, so the lowest active index becomes newList[0] and gets
		// gemsList[0].
		newList = new List<LandWarMineral> ();
		for (int i = 0; i < mineralList.Count; i++) 
		{
			if(mineralList[i].gameObject.activeSelf)
			{
				newList.Add(mineralList[i]);
			}
		}
		for (int i = 0; i < Data.landWar.landInfo.gemsList.Count; ++i)
		{
			newList[i].show(Data.landWar.landInfo.gemsList[i]);
		}
		
		showCDtime ();
		InvokeRepeating ("showCDtime",1f,1f);
		
		showSelfCard ();
		showCardLogs ();
		
		
		// Every 5 seconds, starting after 5, the leaderboard is requested for this land; onAhead
		// applies the reply.
		InvokeRepeating("sendAhead",5f,5.0f);
	}
	
	void sendAhead()
	{
		JsonData jd = new JsonData();
		jd["id"] = Data.landWar.landInfo.id;
		Socket.Send(CMD.UnionWar_ahead,jd);
	}
	
	void showSelfCard()
	{
		// Category 1 gets a yellow name, the good mark and badgecard1; any other category gets
		// white, the bad mark and badgecard2.
		union_war_card info = (union_war_card)Cache.UnionWarCardList[Data.landWar.landInfo.card_id];
		string color = info.category==1?"[ffff00]":"[ffffff]";
		cardNameTxt.text = color + info.name + "[-]";
		
		//正反面处理
		propertySign.spriteName = info.category==1?"goodmark":"badmark";
		myCard.spriteName =info.category==1? "badgecard1":"badgecard2";
		
		// The card picture is chosen by sprite name built from the card id, e.g. id 7 uses card7.
		cardSign.spriteName = "card"+info.id;
		usedSign.gameObject.SetActive(Data.landWar.landInfo.card_used == 1);
	}
	
	void showCardLogs()
	{
		//显示日志
		tipTxt.gameObject.SetActive (Data.landWar.landInfo.cardLogList.Count == 0);
		for (int i = 0; i < cardLogList.Count; i++)
		{
			if(i<Data.landWar.landInfo.cardLogList.Count)
			{
				cardLogList[i].show(Data.landWar.landInfo.cardLogList[i]);
			}
			else {
				cardLogList[i].show(null);
			}
			// Each notice item is given this panel, whose public showReplayPanel opens the reply
			// view for a log.
			cardLogList[i].panel = this;
		}
	}
	
	void showNoticeInfo(GameObject item,LandWarData.CardLog info)
	{
	}
	
	
	void showCDtime()
	{
		// endTime and local_time are in the same time base, so their difference is the time left
		// in the war.
		int dt = Data.landWar.endTime - Data.role.local_time;
		endTimeTxt.text = string.Format(Manager.Language.GetString("LandWarPanel.endTimeTxt"), StringUtil.timeFormat(dt,true,false));
		// Once the card's expiry has passed the difference is negative, and the refresh request is
		// sent each second until onRefresCard stores a new expiry; at exactly 0 the label shows
		// zero.
		int jd = Data.landWar.landInfo.card_expire - Data.role.local_time;
		if (jd < 0)
		{
			//请求抽取新卡
			Socket.Send(CMD.UnionWar_refresCard);
		}else{
			flashTxt.text =  string.Format(Manager.Language.GetString("LandWarPanel.flashTxt"), StringUtil.timeFormat(jd,false,false));
		}
	}
	
	void showFightCD()
	{
		if (Data.landWar.landInfo.fire_cd == 0)
		{
			warCdTxt.text = string.Format(Manager.Language.GetString("LandWarPanel.warCdTxt"), StringUtil.timeFormat(0,false,false));
			warCdBtn.SetActive(false);
		}
		else
		{
			// A non-zero fire_cd is an end time, so the remaining cooldown is its difference from
			// the local time.
			int timer = Data.landWar.landInfo.fire_cd - Data.role.local_time;
			warCdTxt.text = string.Format(Manager.Language.GetString("LandWarPanel.warCdTxt"), StringUtil.timeFormat(timer,false,false));
			warCdBtn.SetActive(true);
		}
	}
	
	void showCard(LandWarData.UseCardInfo useCard)
	{
		bigCard.showMovie (useCard);
	}
	
	public void showReplayPanel(LandWarData.CardLog info)
	{
		
		// Loaded on the first replay request and reused; show activates it each time.
		if(replayPanel == null)
		{
			replayPanel = ToolKit.loadPrefab<LandWarReplyPanel>("panles/LandWarReplyPanel",transform, "LandWarReplyPanel");
		}
		replayPanel.show(info);
	}
}
