/*
 * Shows a tile's castle details and lets the player act on it. A caller passes the tile to show,
 * which stores it and activates the panel. Awake caches the widgets and routes the seven buttons
 * to one click handler. Spy and attack send the tile's x and y to the server, formation opens
 * player info for the tile's uid, and close hides the panel.
 */
using UnityEngine;
using LitJson;

public class WorldWarCastlePanel : BaseMonoBehaviour {
	private GameObject closeBtn;        //关闭按钮
	private GameObject emailBtn;        //发送邮件
	
	private UILabel countryTxt;        //国籍
	private UILabel knightsTxt;        //骑士团
	private UILabel bravefightTxt;        //勇士战力
	private UILabel autographTxt;        //个性签名
	private UILabel modnameTxt;        //剩余时间
	
	private GameObject diplomacyBtn;        //外交按钮
	private GameObject spyBtn;        //侦查按钮
	private GameObject okBtn;        //攻击
	
	private UILabel postTxt;        //城主：
	private GameObject formationBtn;        //查看城主阵型
	
	private UILabel writtenTxt;        //文书信息
	private GameObject screenOpenBtn;        //展开文书

	
	private UILabel leagueTxt;        //国籍
	private UILabel nameTxt;        //当前骑士团
	private UILabel cpiTxt;        //{当前战力}
	private UILabel outTxt;        //外交
	private UILabel spylTxt;        //侦查
	private UILabel attackTxt;        //攻击
	private UILabel jobTxt;        //职业
	private UILabel fTxt;        //查看
	private UILabel newsTxt;        //展开
	
	/// <summary>
	/// Only show assigns this, and nothing clears it on close. The spy, attack and formation
	/// branches read whichever tile was shown last.
	/// </summary>
	WorldWarData.TileInfo info;
	
	void Awake () {
		InitPanel();
	}
	
	void InitPanel(){
		closeBtn = transform.FindChild("closeBtn").gameObject;
		emailBtn = transform.FindChild("emailBtn").gameObject;
		countryTxt = transform.FindChild("countryTxt").GetComponent<UILabel>();
		knightsTxt = transform.FindChild("knightsTxt").GetComponent<UILabel>();
		bravefightTxt = transform.FindChild("bravefightTxt").GetComponent<UILabel>();
		autographTxt = transform.FindChild("autographTxt").GetComponent<UILabel>();
		modnameTxt = transform.FindChild("modnameTxt").GetComponent<UILabel>();
		diplomacyBtn = transform.FindChild("diplomacyBtn").gameObject;
		spyBtn = transform.FindChild("spyBtn").gameObject;
		okBtn = transform.FindChild("okBtn").gameObject;
		postTxt = transform.FindChild("postTxt").GetComponent<UILabel>();
		formationBtn = transform.FindChild("formationBtn").gameObject;
		writtenTxt = transform.FindChild("writtenTxt").GetComponent<UILabel>();
		screenOpenBtn = transform.FindChild("screenOpenBtn").gameObject;
		// These labels sit under other widgets, as in "countryTxt/leagueTxt". Renaming or moving
		// the parent in the prefab breaks the lookup.
		leagueTxt = transform.FindChild("countryTxt/leagueTxt").GetComponent<UILabel>();
		nameTxt = transform.FindChild("knightsTxt/nameTxt").GetComponent<UILabel>();
		cpiTxt = transform.FindChild("bravefightTxt/cpiTxt").GetComponent<UILabel>();
		outTxt = transform.FindChild("diplomacyBtn/outTxt").GetComponent<UILabel>();
		spylTxt = transform.FindChild("spyBtn/spylTxt").GetComponent<UILabel>();
		attackTxt = transform.FindChild("okBtn/attackTxt").GetComponent<UILabel>();
		jobTxt = transform.FindChild("postTxt/jobTxt").GetComponent<UILabel>();
		fTxt = transform.FindChild("formationBtn/fTxt").GetComponent<UILabel>();
		newsTxt = transform.FindChild("screenOpenBtn/newsTxt").GetComponent<UILabel>();
		
		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(diplomacyBtn).onClick = onMouseClick;
		UIEventListener.Get(spyBtn).onClick = onMouseClick;
		UIEventListener.Get(okBtn).onClick = onMouseClick;
		UIEventListener.Get(formationBtn).onClick = onMouseClick;
		UIEventListener.Get(screenOpenBtn).onClick = onMouseClick;
		UIEventListener.Get(emailBtn).onClick = onMouseClick;
	}
	
	/// <summary>
	/// The handler finds the button by comparing the clicked object's reference with the cached
	/// fields. The sound plays before any branch is chosen.
	/// </summary>
	void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn) {
			gameObject.SetActive(false);
		}else if(go==diplomacyBtn){
			Debug.Log( diplomacyBtn );
		}else if(go==spyBtn){
			// The spy payload is a JSON object of the form {"x": info.x, "y": info.y}. Attack
			// sends the same shape under a different command.
			JsonData data = new JsonData();

			data["x"] = info.x;
		 	data["y"] =info.y;

			Socket.Send(CMD.WorldWar_spy,data,null );
		}else if(go==okBtn){
			
			JsonData data = new JsonData();

			data["x"] = info.x;
		 	data["y"] =info.y;

			Socket.Send(CMD.WorldWar_attack,data,null );
		}else if(go==formationBtn){
			main.showPlayerInfoPanel( info.uid );
		}else if(go==screenOpenBtn){
			Debug.Log( screenOpenBtn );
		}else if(go==emailBtn){

		}
	}
	
	
	public  void OnEnable() {
	}
	
	public void OnDisable() {
	}
	
	
	/// <summary>
	/// The tile is stored before SetActive. On first activation, Awake runs inside that call, and
	/// clicks only arrive once the panel is active, so info is set before any handler reads it.
	/// Calling show while the panel is open just replaces the tile.
	/// </summary>
	public void show( WorldWarData.TileInfo tileInfo ){
		info = tileInfo;
		gameObject.SetActive(true);
	}
}
