/*
 * Shows one bag item for a hero with its count and sends an add-exp request using one or ten of it
 * per click. show must run first, since clicks read the stored hero and item id.
 */
using UnityEngine;
using LitJson;

public class ExpBook : BaseMonoBehaviour {

	public UISprite box;
	public UISprite Icon;
	public UILabel nameTxt;
	public UILabel countTxt;
	public UIButton btn1;
	public UIButton btn2;
	HeroInfo _info;
	string _sysid;
	public void Awake(){
		UIEventListener.Get(btn1.gameObject).onClick=ButtonClick;
		UIEventListener.Get(btn2.gameObject).onClick=ButtonClick;
	}

	private void ButtonClick(GameObject go){
		int num = 1;
		if(go ==  btn2.gameObject){
			num = 10;
		}
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		JsonData data = new JsonData();
		data["pid"] = _info.pid;
		data["sysid"] = _sysid;
		data["num"] = num;
		Socket.Send(CMD.RoleHero_addexp,data,null);
		// Both buttons stay off after sending; only a later show re-enables them from the bag
		// count.
		btn1.isEnabled = btn2.isEnabled = false;
	}

	public void show(HeroInfo info,string sysid){
		_info = info;
		_sysid = sysid;
		ItemInfo iteminfo = ItemInfo.createItemInfoByBaseId(sysid,1);
		box.spriteName = HeroConstants.getBoxNameByQuality(iteminfo.baseInfo.appraise);

		Res.showItemIcon(Icon,iteminfo.baseInfo.icon +"",true);
		long num = Data.bag.getItemCount(sysid);
		countTxt.text = "拥有：" + Data.bag.getItemCount(sysid);
		nameTxt.text = "" + ItemConstants.getColorNameByQuality(iteminfo.baseInfo.name , iteminfo.baseInfo.appraise);
		// A count of 7 enables the one-use button but not the ten-use one.
		btn1.isEnabled = num > 0;
		btn2.isEnabled = num >= 10;
	}
}
