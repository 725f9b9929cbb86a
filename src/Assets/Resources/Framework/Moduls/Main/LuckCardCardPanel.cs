/*
 * Shows the result of one luck card draw and the actions that follow it. show is called with a
 * LuckCardNotify. It plays the opening scale animation, chooses the title and section by type and
 * the result sprite by level, and fills the item boxes from the reward string. Level 1 opens the
 * wish section, where writeBtn sends the chosen wish type and text. Other levels open a section
 * whose again button either starts a payment, when none of the required item is owned, or asks the
 * server for another draw. Every deactivation runs OnDisable, which rewrites the ticket count on
 * the owning LuckCardPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class LuckCardCardPanel :BaseMonoBehaviour {
	public GameObject closeBtn;
	public UISprite jiSp;
	public UIGrid resGrid;
	public ItemBox itemBox1;
	public ItemBox itemBox2;
	/// <summary>
	/// Holds itemBox1 and itemBox2 in that order; show fills them by index from the reward list.
	/// </summary>
	List<ItemBox> boxList;

	public GameObject bigJi;
	public UIToggle checkBox1;
	public UIToggle checkBox2;
	public UIToggle checkBox3;
	public UIInput wishTxt;
	public GameObject writeBtn;
	
	public GameObject otherJi;
	public GameObject okBtn;
	public GameObject againBtn;
	
	public GameObject type1;
	public GameObject type2;
	public GameObject type3;
	
	public GameObject BG;
	public UISpriteAnimation effectStar;
	public LuckCardPanel luckPanel;

	UILabel GettitleTxt;
	UILabel congratulateTxt;
	UILabel contentsTxt;
	UILabel determineTxt;
	UILabel onceTxt;
	UILabel lifetitleTxt;
	UILabel wish;
	UILabel content1;
	UILabel content2;
	UILabel content3;
	UILabel inputTxt;
	public UILabel titileTxt;
	public UILabel contentTxt;
	/// <summary>
	/// Finds the labels through fixed child paths under BG, so these paths must exist when Awake
	/// runs.
	/// </summary>
	void InitPanel()
	{
		GettitleTxt = transform.FindChild("BG/bg/GettitleTxt").GetComponent<UILabel>();
		congratulateTxt = transform.FindChild("BG/bigJi/congratulateTxt").GetComponent<UILabel>();
		contentsTxt = transform.FindChild("BG/otherJi/contentsTxt").GetComponent<UILabel>();
		determineTxt = transform.FindChild("BG/otherJi/okBtn/determineTxt").GetComponent<UILabel>();
		onceTxt = transform.FindChild("BG/otherJi/againBtn/onceTxt").GetComponent<UILabel>();
		lifetitleTxt = transform.FindChild("BG/lifetitleTxt").GetComponent<UILabel>();
		wish = transform.FindChild("BG/bigJi/writeBtn/Label").GetComponent<UILabel>();
		content1 = transform.FindChild("BG/bigJi/checkBox1/content").GetComponent<UILabel>();
		content2 = transform.FindChild("BG/bigJi/checkBox2/content").GetComponent<UILabel>();
		content3 = transform.FindChild("BG/bigJi/checkBox3/content").GetComponent<UILabel>();
		inputTxt = transform.FindChild("BG/bigJi/inputTxt").GetComponent<UILabel>();
		InitDefaultUIlabel();
	}
	void InitDefaultUIlabel()
	{
		this.GettitleTxt.text = Manager.Language.GetString("LuckCardCardPanel.GettitleTxt", string.Empty);
		this.congratulateTxt.text = Manager.Language.GetString("LuckCardCardPanel.congratulateTxt", string.Empty);
		this.contentsTxt.text = Manager.Language.GetString("LuckCardCardPanel.contentsTxt", string.Empty);
		this.determineTxt.text = Manager.Language.GetString("BtnEnsure", string.Empty);
		this.onceTxt.text = Manager.Language.GetString("LuckCardCardPanel.onceTxt", string.Empty);
		this.lifetitleTxt.text = Manager.Language.GetString("LuckCardCardPanel.lifetitleTxt", string.Empty);
		this.wish.text = Manager.Language.GetString("LuckCardCardPanel.wish", string.Empty);
		this.content1.text = Manager.Language.GetString("LuckCardCardPanel.content1", string.Empty);
		this.content2.text = Manager.Language.GetString("LuckCardCardPanel.content2", string.Empty);
		this.content3.text = Manager.Language.GetString("LuckCardCardPanel.content3", string.Empty);
		this.inputTxt.text = Manager.Language.GetString("LuckCardCardPanel.inputTxt", string.Empty);
		
	}


	public void Awake()
	{
		InitPanel();
		UIEventListener.Get (closeBtn).onClick = onClick;
		
		UIEventListener.Get (writeBtn).onClick = onClick;
		
		UIEventListener.Get (okBtn).onClick = onClick;
		
		UIEventListener.Get (againBtn).onClick = onClick;

		boxList = new List<ItemBox> ();
		boxList .Add (itemBox1);
		boxList .Add (itemBox2);
		// On submit, the wish is cut to its first 18 characters; a 25-character entry keeps
		// characters 0 to 17.
		EventDelegate.Add (wishTxt.onSubmit, ()=>{
			if (wishTxt.value != null && wishTxt.value.Length > 18) {
				wishTxt.value = wishTxt.value.Substring(0,18);
			}
		});
	}


	
	public void OnDisable(){
		// Runs on every deactivation, including the one from the again button and the one at the
		// end of CloseMovie. This keeps the owner's label in step with the current luck_ticket
		// count.
		luckPanel.ticketNumTxt.text = string.Format (Manager.Language.GetString ("LuckCardCardPanel.luckPanel", string.Empty), Data.bag.getItemCount ("luck_ticket"));

	}

	public void onClick(GameObject go){
		if (go == closeBtn) {
			CloseMovie ();
		} else if (go == writeBtn) {
			// The boxes are checked in order 1, 2, 3 and the first checked box wins; with none
			// checked, type 0 is sent.
			int type = 0;
			if (checkBox1.value) {
				type = 1;
			} else if (checkBox2.value) {
				type = 2;
			} else if (checkBox3.value) {
				type = 3;
			}
			JsonData json = new JsonData ();
			json ["type"] = type;
			json ["text"] = wishTxt.value;
			Socket.Send (CMD.LuckCard_wish, json);
		} else if (go == okBtn) {
			CloseMovie ();
		} else if (go == againBtn) {
			
			// The panel is hidden first, so it stays hidden even when the requirement string fails
			// to parse and the method returns.
			gameObject.SetActive(false);
			ItemInfo req=ResInfo.str2item(Data.activity.luckCard.req);
			if(req==null)return;
			// The count of the item named by the current luck card's requirement decides between
			// paying and drawing again.
			long num = Data.bag.getItemCount(req.sysid);
			if (num == 0) {
				// None of the required item is owned, so this pays for the entry named by the
				// card's pay_id. It uses the same price-times-100 and id|channel|server format as
				// the first file.
				pay_info payInfo = (pay_info)Cache.PayInfo [Data.activity.luckCard.pay_id];
				Manager.pay (float.Parse (payInfo.price) * 100f, payInfo.name, payInfo.id + "|" + Manager.loginMsg.channel + "|" + Data.role.server_id, payInfo.id + string.Empty, payInfo);
			} else {
				JsonData json = new JsonData ();
				json ["id"] = Data.activity.luckCard.id;
				// Otherwise asks the server to start a draw for the current luck card id.
				Socket.Send (CMD.LuckCard_start, json);
			}
		}
	}

	public void show(LuckCardPanel.LuckCardNotify info){
		OpenMovie ();
		// Types 1 to 3 each show exactly one of the three sections; any other type leaves the
		// title and sections as they were.
		switch (info.type) {
		case 1:
			titileTxt.text = Manager.Language.GetString ("LuckCardCardPanel.titileTxt1", string.Empty);
			type1.SetActive (true);
			type2.SetActive (false);
			type3.SetActive (false);
			break;
		case 2:
			titileTxt.text = Manager.Language.GetString ("LuckCardCardPanel.titileTxt2", string.Empty);
			type1.SetActive (false);
			type2.SetActive (true);
			type3.SetActive (false);
			break;
		case 3:
			titileTxt.text = Manager.Language.GetString ("LuckCardCardPanel.titileTxt3", string.Empty);
			type1.SetActive (false);
			type2.SetActive (false);
			type3.SetActive (true);
			break;
		default:
			break;
		}
		// Levels 1 to 5 each pick a sprite; any other level keeps the previous sprite.
		switch (info.level) {
		case 5:
			jiSp.spriteName = "weiji";
			break;
		case 4:
			jiSp.spriteName = "xiaoji";
			break;
		case 3:
			jiSp.spriteName = "zhongji";
			break;
		case 2:
			jiSp.spriteName = "ji";
			break;
		case 1:
			jiSp.spriteName = "adji";
			break;
		default:
			break;
		}
		// Resizes the sprite to the native size of the newly chosen sprite.
		jiSp.MakePixelPerfect();
		contentTxt.text = info.desc;
		// All boxes are hidden first, so slots from an earlier result do not stay visible when the
		// new list is shorter.
		for (int i = 0; i < boxList.Count; i++) {
			boxList[i].gameObject.SetActive(false);
		}
		List<ItemInfo> resList = ResInfo.str2itemList (info.res);
		for (int i = 0; i < resList.Count; i++) {
			boxList[i].gameObject.SetActive(true);
			boxList[i].show(resList[i],true);
		}
		resGrid.Reposition ();
		// Only level 1 gets the wish section; every other level gets the ok/again section.
		if (info.level == 1) {
			bigJi.SetActive(true);
			otherJi.SetActive(false);
		} else {
			bigJi.SetActive(false);
			otherJi.SetActive(true);	
		}
	}

	private void OpenMovie()
	{
		gameObject.SetActive(true);
		effectStar.gameObject.SetActive (true);
		effectStar.ResetToBeginning ();
		effectStar.Play ();
		// Added as one-shot, so NGUI removes the handler after it runs once and repeated opens do
		// not pile up handlers.
		EventDelegate.Add(effectStar.onFinished, () => {
			effectStar.gameObject.SetActive(false);
		}, true);
		// BG is set to the starting scale before the tween, so it begins small.
		BG.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		TweenScale ts = MovieUtils.getComponent<TweenScale>(BG);
		ts.delay = 0;
		ts.duration = 0.3f;
		ts.from = new Vector3(0.1f, 0.1f, 0.1f);
		ts.to = new Vector3(1.1f, 1.1f, 1.1f);
		ts.ResetToBeginning();
		ts.PlayForward();
		// Second one-shot step: after growing from 0.1 to 1.1 over 0.3 s, BG settles back to 1.0
		// over 0.15 s.
		EventDelegate.Add(ts.onFinished, () => {
			ts.delay = 0;
			ts.duration = 0.15f;
			ts.from = new Vector3(1.1f, 1.1f, 1.1f);
			ts.to = new Vector3(1.0f, 1.0f, 1.0f);
			ts.ResetToBeginning();
			ts.PlayForward();
		}, true);
	}
	
	/// <summary>
	/// Reverses OpenMovie: BG grows from 1 to 1.1 over 0.15 s, shrinks to 0.1 over 0.3 s, then the
	/// panel is deactivated.
	/// </summary>
	public void CloseMovie()
	{
		BG.transform.localScale = Vector3.one;
		TweenScale ts = MovieUtils.getComponent<TweenScale>(BG);
		ts.delay = 0;
		ts.duration = 0.15f;
		ts.from = new Vector3(1, 1, 1);
		ts.to = new Vector3(1.1f, 1.1f, 1.1f);
		ts.ResetToBeginning();
		ts.PlayForward();
		EventDelegate.Add(ts.onFinished, () => {
			ts.delay = 0;
			ts.duration = 0.3f;
			ts.from = new Vector3(1.1f, 1.1f, 1.1f);
			ts.to = new Vector3(0.1f, 0.1f, 0.1f);
			ts.ResetToBeginning();
			ts.PlayForward();
			// Added inside the first handler, so it hooks the end of the shrink tween.
			// Deactivating here also triggers OnDisable.
			EventDelegate.Add(ts.onFinished, () => {
				gameObject.SetActive (false);
			}, true);
		}, true);
	}
}
