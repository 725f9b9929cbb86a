/*
 * Shows the confirmation panel for joining a league. show puts the league name into the
 * description and sets the icon from the league id. It hides all six item boxes, then fills them
 * in order with the rewards parsed from the cached league_select_res setting. Either button closes
 * the panel and opens the league panel.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class LeagueSuccessPanel : BaseMonoBehaviour
{
	public GameObject backBtn;
	public GameObject okBtn;
	public UISprite icon;
	public ItemBox item1;
	public ItemBox item2;
	public ItemBox item3;
	public ItemBox item4;
	public ItemBox item5;
	public ItemBox item6;
	public UIGrid grid;
	private ArrayList itemList;
	private setting_info league_select_res;
	public UILabel descTxt;
	private UILabel okBtnTxt;
	
	void Awake()
	{
		okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
		okBtnTxt.text =	Manager.Language.GetString("BtnEnsure")	;
		
		UIEventListener.Get(backBtn).onClick = onClick;
		UIEventListener.Get(okBtn).onClick = onClick;
	}
	
	
	public  void OnEnable()
	{
		if (Socket) {
		}
	}
	
	
	public  void OnDisable()
	{
		if (Socket) {
		}
	}
	
	private void onJoinBack(JsonData msg){

	}
	
	public void show(league_info info)
	{
		gameObject.SetActive(true);
		descTxt.text = string.Format(Manager.Language.GetString("LeagueSuccessPanel.descTxt"),info.name);
		icon.spriteName = "icon"+info.id;
		if(itemList == null){ 
			// The six boxes are gathered on the first show and reused afterwards, so their order
			// fixes which box holds each reward.
			itemList = new ArrayList{item1,item2,item3,item4,item5,item6};
		}
		for (int i = 0; i < itemList.Count; ++i)
		{
			ItemBox itemBox = (ItemBox)itemList[i];
			itemBox.gameObject.SetActive(false);  
		}
		// The setting is read from the cache only once and then kept for later calls.
		if(league_select_res==null) league_select_res = (setting_info)Cache.SettingInfo["league_select_res"];
		var items =  ResInfo.str2itemList(league_select_res.value);
		// Rewards go into boxes from the first onward, so two rewards fill item1 and item2 while
		// the other four stay hidden.
		for (int i = 0; i < items.Count; ++i)
		{ 
			ItemBox itemBox = (ItemBox)itemList[i];
			itemBox.show(items[i],true);
			itemBox.gameObject.SetActive(true);
		}
		grid.Reposition();
	}
	
	/// <summary>
	/// Both the back and OK buttons use this handler, so either one leads to the same league panel.
	/// </summary>
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);
		main.showLeaguePanel(0);
	}
}
