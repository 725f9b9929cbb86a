/*
 * Renders one reward row: up to six ItemBox slots parsed from the box's res string, a num/max
 * progress count, and a get button. The button sends ActSplendid_reward with actid and boxid. Once
 * the server confirms, WonderScrollView calls showTaken, which swaps the button for the claimed
 * label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class WonderScrollItem : BaseMonoBehaviour {
	public UIButton getBtn;
	public UILabel titleTxt;
	public UILabel getTxt;
	public UILabel countTxt;
	public ItemBox item1;
	public ItemBox item2;
	public ItemBox item3;
	public ItemBox item4;
	public ItemBox item5;
	public ItemBox item6;
	public UIGrid grid;

	ArrayList itemList;
	public ActivityData.WonderBox _info;
	public string actId;
	UILabel getBtnTxt;
	
	public void Awake() {
		getBtnTxt = getBtn.transform.FindChild("txt").GetComponent<UILabel>();
		getBtnTxt.text = Manager.Language.GetString("BtnGet", "");
		getTxt.text = Manager.Language.GetString("BtnGeted", "");
		UIEventListener.Get(getBtn.gameObject).onClick = onClick;
	}

	void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == getBtn.gameObject)
		{
			JsonData js = new JsonData();
			js["actid"] = actId;
			js["boxid"] = _info.id;
			Socket.Send(CMD.ActSplendid_reward, js);
		}
	}
	
	public void show(ActivityData.WonderBox info,string aId) {
		_info = info;
		actId = aId;
		// The slot list is built on the first show and reused on later calls.
		if (itemList == null)
		{
			itemList = new ArrayList{
				item1,item2,item3,item4,
				item5,item6,
			};
		}
		// Every slot is hidden first so that items from an earlier show don't stay visible.
		for (int i = 0;i < itemList.Count;i++){
			ItemBox item = (ItemBox)itemList[i];
			item.gameObject.SetActive(false);
		}
		List<ItemInfo> itemInfos = ResInfo.str2itemList(info.res);
		// res must parse to at most six entries, one for each slot.
		for (int i = 0;i < itemInfos.Count;i++){
			ItemBox item = (ItemBox)itemList[i];
			item.show(itemInfos[i],true);
			item.gameObject.SetActive(true);
		}
		grid.Reposition();
		// done == 1 means the box is claimed: the label replaces the button.
		getBtn.gameObject.SetActive(info.done != 1);
		getTxt.gameObject.SetActive(info.done == 1);
		titleTxt.text = info.desc;
		string color = "00ff00";
		if (_info.num < _info.max)
			color = "ffffff";
		// Progress is shown in green and the button is enabled only once num reaches max. For
		// example, 3 / 5 is shown in white with the button disabled.
		getBtn.isEnabled = _info.num >= _info.max;
		countTxt.text = "[" + color + "]" + _info.num + " / " + _info.max + "[-]";
	}

	/// <summary>
	/// Only the claimed state and visibility change here; the count text and the button's enabled
	/// state stay as they are.
	/// </summary>
	public void showTaken() {
		_info.done = 1;
		getBtn.gameObject.SetActive(_info.done != 1);
		getTxt.gameObject.SetActive(_info.done == 1);
	}
}
