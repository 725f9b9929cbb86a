/*
 * Shows what the game gives back for dismissing a hero and sends the dismissal once the player
 * confirms. show registers resCallback for the sell-result command, fills the title and hero
 * preview, and asks the server for a preview using only the hero's pid. resCallback turns the
 * returned "res" string into items and writes them into getTxt as labelled lines: heroes and coin
 * first, then kind 1, kind 0 and kind 2 entries, each on its own line. The OK button sends the
 * sell command with pid and master and hides the panel, while the back button only hides it.
 * OnDisable removes the callback again, so show has to run each time the panel opens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 佣兵解雇面板
/// </summary>
public class HeroFireOutPanel : BaseMonoBehaviour
{

	public GameObject backBtn;
	public GameObject okBtn;
	public GameObject arrow;
	public UIScrollView scrollView;
	public UILabel title;//标题
	public UILabel getTxt;//获得对象信息
	public HeroBox hero;//佣兵对象

	private HeroInfo _info;//对应佣兵对象
	/// <summary>
	/// Holds the num of the last hero-type item in the preview; the confirm button adds it to the
	/// bag count label.
	/// </summary>
	private long _sayCount=0;

	private UILabel okBtnTxt;
	private UILabel ret;

	public void Awake()
	{
		// Both labels are found by child path, so renaming or moving these children breaks Awake.
		okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
		ret = transform.FindChild("bg/Scroll View/Label").GetComponent<UILabel>();

		okBtnTxt.text = Manager.Language.GetString ("BtnEnsure");
		ret.text = Manager.Language.GetString ("HeroFireOutPanel.ret");

		// Both buttons share onClick, which tells them apart by comparing the clicked object with
		// okBtn.
		UIEventListener.Get(backBtn).onClick = onClick;
		UIEventListener.Get(okBtn).onClick = onClick;
	}

	public void OnEnable()
	{
	}


	public void OnDisable()
	{
		if (Socket) {
			// Undoes the addCallBack made in show, so preview responses are not handled while the
			// panel is hidden.
			Socket.removeCallBack (CMD.RoleHero_getSellRes, resCallback);
		}
	}


	/// <summary>
	/// 服务器处理辞退佣兵请求后的回调
	/// </summary>
	/// <param name="msg">发送信息</param>
	private void resCallback(JsonData msg)
	{
		gameObject.SetActive(true);
		string content = msg ["data"] ["res"].ToString ();
		// Each group below walks the whole parsed list again and picks out its own entries.
		List <ItemInfo> items = ResInfo.str2itemList (content);
		string text = string.Empty;
		//佣兵
		for (int i = 0; i < items.Count; i++) {
			if (items [i].baseInfo.type == ItemInfo.TypeHero) {
				text += ItemConstants.getColorNameByQuality (items [i]) + " X " + items [i].num;
				// If several hero-type items come back, the last one's num is the one kept.
				_sayCount = items [i].num;
			}
		}
		//资源
		for (int i = 0; i < items.Count; i++) {
			if (items [i].sysid == "coin") {
				// Coin goes on the same first line as the hero entry, after six spaces, and its
				// count is passed through StringUtil.formatCount.
				text += string.Format("{0}{1}{2}{3}", "      ", ItemConstants.getColorNameByQuality (items [i]), "X", StringUtil.formatCount(items [i].num));
			}
		}
		text += "\n\n";

		//碎片
		int j = 0;
		for (int i = 0; i < items.Count; i++) {
                if (items[i].baseInfo.kind == 1) {
				// j counts entries already written on this line, so only the later ones get a
				// two-space separator; three fragments give "A X 1  B X 2  C X 3".
				if (j == 0) {
					text += ItemConstants.getColorNameByQuality (items [i]) + " X " + items [i].num;
				} else {
					text += "  " + ItemConstants.getColorNameByQuality (items [i]) + " X " + items [i].num;
				}
                    j++;
			}
		}
		text += "\n";

		text+="\n";

		//材料
		j = 0;
		for (int i=0;i<items.Count; i++) {
			//除英雄、资源外，其余都是材料
                if (items[i].baseInfo.type != ItemInfo.TypeHero && items[i].sysid != "coin" && items[i].baseInfo.kind==0) {
				if (j == 0) {
					text += ItemConstants.getColorNameByQuality (items [i]) + " X " + items [i].num;
				} else {
					text += "  " + ItemConstants.getColorNameByQuality (items [i]) + " X " + items [i].num;
				}
				j++;
			}
		}
		text += "\n";

		text+="\n";

		//道具
		j = 0;
		for (int i = 0; i < items.Count; i++) {
                if (items[i].baseInfo.kind == 2)
                {
				if (j == 0) {
					text += ItemConstants.getColorNameByQuality (items [i]) + " X " + items [i].num;
				} else {
					text += "  " + ItemConstants.getColorNameByQuality (items [i]) + " X " + items [i].num;
				}
				j++;
			}
		}

		getTxt.text = text;

		NGUITools.AddWidgetCollider (getTxt.gameObject);
		// The arrow appears once the label reaches 182 units tall, as a hint that the list
		// scrolls.
		if (getTxt.GetComponent<UIWidget> ().height >= 182) {
			arrow.SetActive (true);
		} else {
			arrow.SetActive (false);
		}

		// Resets the scroll view after the text is replaced, so the new content starts from its
		// top.
		scrollView.ResetPosition ();
	}

	private void onClick(GameObject go)
	{
		//确定按钮
		if (okBtn == go) {
			JsonData sendData = new JsonData ();
			sendData ["pid"] = _info.pid;
			sendData ["master"] = _info.master;
			Socket.Send (CMD.RoleHero_sell, sendData);
			gameObject.SetActive (false);
			// The bag label becomes the number of bag items returned for type 4 plus _sayCount.
			BaseMonoBehaviour.main.herosPanel.panel1.GetComponent<NewFormationPanel> ().bagNumTxt.text = (Data.bag.getItemByType (4).Count + _sayCount).ToString ();
		}
		//返回按钮
		else{
			gameObject.SetActive(false);
		}
	}

	public void show(HeroInfo info)
	{
		Socket.addCallBack (CMD.RoleHero_getSellRes, resCallback);
		_info = info;
		title.text = String.Format (Manager.Language.GetString ("HeroFireOutPanel.title"), HeroConstants.getHeroName (info));
		// Placeholder text that stays until resCallback replaces it with the preview.
		getTxt.text = Manager.Language.GetString ("HeroFireOutPanel.getTxt");
		hero.show (info.baseInfo.model, info.baseInfo.appraise, true);
		JsonData sendData = new JsonData ();
		sendData ["pid"] = _info.pid;
		// The preview request carries only pid, while the confirm request also sends master.
		Socket.Send (CMD.RoleHero_getSellRes, sendData);
	}
}
