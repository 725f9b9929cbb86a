/*
 * Draws one active-task row: up to six reward boxes, a progress count and either a go button or a
 * claim button. ActiveScrollView calls show when it creates the row. A claim sends the task id,
 * and ActivePanel handles the reply by removing this row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class ActiveScrollItem : BaseMonoBehaviour
{
	public UIButton getBtn, goBtn;
	public UILabel titleTxt,getTxt,countTxt;
	public ItemBox item1,item2,item3,item4,item5,item6;

	public UIGrid grid;

	/// <summary>
	/// Built on the first show from the six inspector boxes, in order.
	/// </summary>
	private ArrayList itemList;

	public ActivityData.ActiveList _info;
	
	private UILabel goBtnTxt;
	private UILabel getBtnTxt;
	
	public void Awake(){
		goBtnTxt = goBtn.transform.FindChild("txt").GetComponent<UILabel>();
		getBtnTxt = getBtn.transform.FindChild("txt").GetComponent<UILabel>();
		
		goBtnTxt.text = Manager.Language.GetString("BtnGoto");
		getBtnTxt.text = Manager.Language.GetString("BtnGet");
		getTxt.text = Manager.Language.GetString("BtnGeted");
		
		UIEventListener.Get(getBtn.gameObject).onClick=onClick;
		UIEventListener.Get(goBtn.gameObject).onClick=onClick;
		
		getTxt.gameObject.SetActive(false);
		
	}
	
	//领取奖励
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == getBtn.gameObject){
			JsonData json = new JsonData();
			json["id"] = _info.id;
			Socket.Send(CMD.ActActive_reward,json, null);
		}else if(go == goBtn.gameObject){
			// The go button opens the panel named by the task's menu field.
			BaseMonoBehaviour.main.indexPanel.showPanelByMenu(_info.actInfo.menu);
		}
	}
	
	public void show(ActivityData.ActiveList info){
		_info = info;
		if(itemList == null) {
			itemList = new ArrayList {item1,item2,item3,item4,item5,item6};
		}
		
		for(int j = 0;j < itemList.Count;j++){
			ItemBox itemBox = (ItemBox)itemList[j];
			itemBox.gameObject.SetActive(false);
		}
		
		List<ItemInfo> list = ResInfo.str2itemList(info.actInfo.res);
		// Rewards fill boxes by position after all boxes were hidden, so a task must have at most
		// six rewards; unused boxes stay hidden.
		for(int i = 0;i < list.Count;i++){
			ItemBox itemBox = (ItemBox)itemList[i];
			itemBox.show(list[i],true);
			itemBox.gameObject.SetActive(true);
		}
		
		grid.Reposition();
		
		string cs = "00ff00";
		
		// Text is green once num reaches max and white otherwise. For example, 3 of 5 shows a
		// white "3 / 5" with the go button, and 5 of 5 shows green text with the claim button.
		if(_info.num < _info.max){
			cs = "ffffff";
		}
		
		countTxt.text = "["+cs+"]"+_info.num+" / "+_info.max+"[-]";
		titleTxt.text = "["+cs+"]"+info.actInfo.title+"[-]";
		
		goBtn.gameObject.SetActive( _info.num < _info.max);
		getBtn.gameObject.SetActive( _info.num >= _info.max);
	}
	
}
