/*
 * Reward popup for one sign-in day: the hero card shows the day's base reward and the four slots
 * below show up to four extra rewards. Unused slots are hidden, and extras past the fourth are not
 * shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SignInDetailPanel : BaseMonoBehaviour {

	public GameObject okBtn;
	public GameObject parent;
	public EmailContentItem item;//英雄卡片
	public EmailContentItem item1;//顺次往上
	public EmailContentItem item2;
	public EmailContentItem item3;
	public EmailContentItem item4;

	public UIGrid grid;

	private ArrayList itemList;
    private UILabel okBtnTxt;
	public void Awake(){
        okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
        okBtnTxt.text = Manager.Language.GetString("BtnEnsure"); 
		UIEventListener.Get (okBtn).onClick = onClick;
		itemList = new ArrayList(){ this.item1, this.item2, this.item3 ,this.item4};
	}

	public void Start(){

	}

	private void onClick(GameObject go){
        SoundUtils.PlaySFX (SoundUtils.effect.click);
		main.hideSignIn ();
	}

	public void show(gift_sign_in signIno){
		gameObject.SetActive (true);
		ItemInfo heroItem = ResInfo.str2item (signIno.base_res);
		// This local list shadows the field; the loop walks the four slots in this.itemList and
		// indexes into the parsed rewards.
		List<ItemInfo> itemList = ResInfo.str2itemList (signIno.extra_res);
        item.show (heroItem); 
		for (int i = 0; i < this.itemList.Count; i++) {
			EmailContentItem eci = ((EmailContentItem)this.itemList [i]);
			if (i < itemList.Count) {
				eci.show (itemList [i]);
			} else {
				eci.gameObject.SetActive (false);
			}
		}
		grid.Reposition ();
	}
}
