/*
 * Displays one reward tier of the gold sign-in luxury panel and sends the claim request for it.
 * Awake caches the child reward boxes and their class sprites once, guarded by initAwake. show
 * runs Awake first if it hasn't run, then fills the counter, the button state and up to four
 * reward slots from a GoldSignGift. Clicking the get button stores this row on luxPanel and sends
 * either a sign or a gift request, depending on the gift type.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ActGoldLuxItem2 : BaseMonoBehaviour 
{

	public UILabel numTxt1;
	public UILabel numTxt2;
	public Transform Grid;
	
	public UIButton getBtn;
	public UILabel getedTxt;
	
	public ActivityData.GoldSignGift _info;
	public ActGoldLuxPanel luxPanel;
	
	private List<ItemBox> boxList;
	private List<UISprite> classList;
	
	private bool initAwake = false;

	void Awake()
	{
		// This runs on every Awake call, before the guard, so the label text is set even when the
		// lists already exist.
		getedTxt.text = Manager.Language.GetString("BtnGeted");
		
		if(initAwake){return;}

		boxList = new List<ItemBox>();
		classList = new List<UISprite>();
		
		// Children are found by the names ItemBox1 to ItemBox{childCount}, so index i-1 in both
		// lists refers to the same box.
		for(int i = 1; i <= Grid.childCount; i++)
		{
			ItemBox item = Grid.FindChild(string.Format("ItemBox{0}",i)).GetComponent<ItemBox>();
			UISprite cla = item.transform.FindChild("class").GetComponent<UISprite>();
			
			boxList.Add(item);
			classList.Add(cla);

		}
		
		UIEventListener.Get(getBtn.gameObject).onClick = OnClick;
		initAwake = true;
		
	}

	void OnClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == getBtn.gameObject)
		{//领取
			// Type 1 sends the current sign day and type 2 sends the gift id; any other type sends
			// nothing.
			if(_info.type == 1)
			{
				luxPanel.signItem2 = this;
				JsonData data = new JsonData();
				data["day"] = Data.activity.goldSign.day;
				Socket.Send(CMD.ActGoldSign_prosign, data);
			}
			else if(_info.type == 2)
			{
				luxPanel.signItem2 = this;
				JsonData data = new JsonData();
				data["id"] = _info.id;
				Socket.Send(CMD.ActGoldSign_progift, data);
			}
		}
	}
	
	public void show(ActivityData.GoldSignGift info)
	{
		if(!initAwake)
		{
			Awake();
		}
		
		gameObject.SetActive(true);
		_info = info;
		
		numTxt1.text = info.max.ToString();
		// Green once num reaches max (for example 5/5), cyan otherwise (for example 3/5).
		numTxt2.text = info.num >= info.max ? string.Format("[00FF00]({0}/{1})", info.num, info.max) : string.Format("[40F3FF]({0}/{1})", info.num, info.max);
		
		//显示按钮
		getedTxt.gameObject.SetActive(false);
		getBtn.gameObject.SetActive(false);
		

		
		// Any state other than 0 to 2 leaves both the button and the claimed label hidden.
		switch (info.state)
		{
		case 0://条件未达成
			getBtn.gameObject.SetActive(true);
			getBtn.isEnabled = false;
			break;
		case 1://条件达成未领取
			getBtn.gameObject.SetActive(true);
			getBtn.isEnabled = true;
			break;
		case 2://已领取
			getedTxt.gameObject.SetActive(true);
			break;
		default:
			break;
		}
		
		//显示奖励
		for(int i = 0; i < boxList.Count; i++)
		{	
			// All slots are hidden first so that rewards from an earlier show call don't remain
			// visible.
			boxList[i].gameObject.SetActive(false);
			classList[i].gameObject.SetActive(false);
		}
		
		List<ItemInfo> allList = ResInfo.str2itemList(info.res);
		
		for(int i = 0; i < allList.Count; i++)
		{
			// Only the first four rewards are shown and any further items are skipped.
			if(i < 4)
			{
				boxList[i].show(allList[i], true);
				boxList[i].gameObject.SetActive(true);

				// Hero rewards also show a class sprite named from appraise: for example, appraise
				// 3 gives "class3".
				if(allList[i].baseInfo.type == ItemInfo.TypeHero)
				{
					classList[i].spriteName = string.Format("class{0}", allList[i].baseInfo.appraise);
					classList[i].gameObject.SetActive(true);
				}
			}
		}

	}
}
