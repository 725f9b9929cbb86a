/*
 * Shows one of five weapon types with its representative hero and the player's mastery of it, and
 * lets the player make it the main mastery or level it up. Enabling binds guide steps, registers
 * socket handlers, requests mastery data and draws type 1. Each server reply updates
 * Data.equip.majorInfo and redraws the current _type through show. The equip buttons switch the
 * type, the ok and up buttons send the current _type, and tip signs mark types whose upgrade item
 * count is already met.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class HeroMajorPanel : BaseMonoBehaviour {
	//关闭按钮
	public GameObject smallCloseBtn;
	//职业背景
	public UISprite majorBg;

	public GameObject tab1;
	public GameObject tab2;
	public GameObject introTxtObj;

	public GameObject equip1;
	public GameObject equip2;
	public GameObject equip3;
	public GameObject equip4;
	public GameObject equip5;

	public TipSign tipSign1;
	public TipSign tipSign2;
	public TipSign tipSign3;
	public TipSign tipSign4;
	public TipSign tipSign5;

	//人物对话
	public UILabel talkTxt;
	//名字
	public UILabel nameTxt;
	//职业
	public UILabel majorTxt;
	//地块
	public UILabel posTxt;
	//专长
	public UILabel majorShowTxt;
	//专长描述
	public UILabel majorDescTxt;

	public UIButton okBtn;

	public UIButton upBtn;

	//专精效果
	public UILabel majorEffectTxt;
	//等级和名称
	public UILabel nameMajorTxt;

	//百分比
	public UILabel perTxt;
	//专精效果
	public UILabel effectTxt;

	//需求
	public UILabel needTxt;

	public UISprite mainSign;
	public UISprite major;

	public HeroBox hero;

	private int _type;
	public GameObject intro;

	private Hashtable tipList;

	public void Awake()
	{
		UIEventListener.Get (this.smallCloseBtn).onClick = onClick;
		UIEventListener.Get (this.equip1).onClick = onClick;
		UIEventListener.Get (this.equip2).onClick = onClick;
		UIEventListener.Get (this.equip3).onClick = onClick;
		UIEventListener.Get (this.equip4).onClick = onClick;
		UIEventListener.Get (this.equip5).onClick = onClick;
		UIEventListener.Get (this.okBtn.gameObject).onClick = onClick;
		UIEventListener.Get (this.upBtn.gameObject).onClick = onClick;
		UIEventListener.Get (this.tab1).onClick = onClick;
		UIEventListener.Get (this.tab2).onClick = onClick;


		// Maps each type from 1 to 5 to its tip sign, so showTips can look signs up by type.
		tipList = new Hashtable();
		tipList.Add(1, tipSign1);
		tipList.Add(2, tipSign2);
		tipList.Add(3, tipSign3);
		tipList.Add(4, tipSign4);
		tipList.Add(5, tipSign5);

	}

	public void OnEnable()
	{
		main.gameGuide.bind (tab2, 106009, new Vector2 (0, 0), GuideManager.Dir.UP, false);
		main.gameGuide.bind (smallCloseBtn, 106011, new Vector2 (0, 0), GuideManager.Dir.UP, false);
		main.gameGuide.bind (okBtn.gameObject, 106007, new Vector2 (0, 0), GuideManager.Dir.UP, false);
		main.gameGuide.bind (equip4, 106006, new Vector2 (0, 0), GuideManager.Dir.UP, false);
		main.gameGuide.bind (introTxtObj, new ArrayList (){106010}, new Vector2 (0, 0), GuideManager.Dir.UP, true);

		if (Socket) {
			Socket.addCallBack (CMD.RoleTeam_getWeaponTypes, new GameSocket.SocketCallback(onInfo));
			Socket.addCallBack (CMD.RoleTeam_setWeaponType, new GameSocket.SocketCallback(onType));
			Socket.addCallBack (CMD.RoleTeam_upWeaponType, new GameSocket.SocketCallback(onUp));
			Socket.Send (CMD.RoleTeam_getWeaponTypes);
		}
		// Draws type 1 at once from the static cache; the mastery part waits until majorInfo is
		// set, and onInfo then redraws whichever type is current.
		show (1);
	}

	public void OnDisable()
	{
		main.gameGuide.unbind (tab2, 0);
		main.gameGuide.unbind (smallCloseBtn, 0);
		main.gameGuide.unbind (equip4, 0);
		main.gameGuide.unbind (okBtn.gameObject, 0);
		main.gameGuide.unbind (introTxtObj, 0);
		if (Socket) {
			Socket.removeCallBack (CMD.RoleTeam_getWeaponTypes, new GameSocket.SocketCallback(onInfo));
			Socket.removeCallBack (CMD.RoleTeam_setWeaponType, new GameSocket.SocketCallback(onType));
			Socket.removeCallBack (CMD.RoleTeam_upWeaponType, new GameSocket.SocketCallback(onUp));

			Data.equip.majorTip = 0;
		}
	}

	/// <summary>
	/// The reply gives the type and its new level; the stored entry is updated and written back
	/// before that type is redrawn.
	/// </summary>
	void onUp(JsonData msg){
		_type = (int)msg ["data"] ["type"];
		EquipData.MajorList major = Data.equip.majorInfo.getMajorByType (_type);
		major.level = (int)msg ["data"] ["level"];
		Data.equip.majorInfo.setMajorByType (_type, major);
		show (_type);
	}

	void onType(JsonData msg){
		Tip.show ("[00ff00]设置成功！[-]", 20);
		// Only the master type is stored; show then swaps the main or auxiliary mark and disables
		// ok for the new master.
		Data.equip.majorInfo.master = (int)msg ["data"] ["master"];
		show (_type);
	}

	void onInfo(JsonData msg){
		Data.equip.initMajorInfo (msg["data"]);
		show (_type);
	}

	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (smallCloseBtn == go) {
		} else if (go == equip1) {
			show(1);
		} else if (go == equip2) {
			show(2);
		} else if (go == equip3) {
			show(3);
		} else if (go == equip4) {
			show(4);
		} else if (go == equip5) {
			show(5);
		} else if (go == okBtn.gameObject) {
			JsonData data = new JsonData ();
			data["type"] = _type;
			Socket.Send(CMD.RoleTeam_setWeaponType, data);

		} else if (go == upBtn.gameObject) {
			JsonData data = new JsonData ();
			data["type"] = _type;
			Socket.Send(CMD.RoleTeam_upWeaponType, data);

		} else if (go == tab1){
			// tab1 and tab2 only refresh the tip signs, with tab2 passing true.
			showTips(_type);
		} else if (go == tab2){
			showTips(_type, true);
		} 
	}

	/// <summary>
	/// Sets _type and fills the descriptive labels from cache tables keyed by type. When majorInfo
	/// is loaded, it also fills the mastery level, effect and upgrade need. It ends by refreshing
	/// the tip signs.
	/// </summary>
	void show(int type)
	{
		_type = type;
		weapon_type_info weaponTypeInfo = (weapon_type_info)Cache.WeaponTypeInfoListList[type];

		majorBg.spriteName = "equipsbg" + type;
		majorTxt.text = HeroConstants.getTypeStr (type) + "代表人物：";
		hero_info heroInfo = (hero_info)Cache.HeroList [System.Convert.ToInt32 (weaponTypeInfo.representative)];
		nameTxt.text = HeroConstants.getHeroName (heroInfo);
		posTxt.text = weaponTypeInfo.position;
		talkTxt.text = weaponTypeInfo.chat;
		majorShowTxt.text = weaponTypeInfo.specialty;
		majorDescTxt.text = weaponTypeInfo.des;
		hero.show (heroInfo.model, heroInfo.appraise);

		//专精
	
		if (Data.equip.majorInfo != null) {
			EquipData.MajorList major = Data.equip.majorInfo.getMajorByType (type);
			weapon_type_level weaponLevel = (weapon_type_level)Cache.WeaponTypeLevelListList[major.level];
			weapon_type_bonus weaponBouns = (weapon_type_bonus)Cache.WeaponTypeBonusList[type];

			setting_info setting = (setting_info)Cache.SettingInfo ["weapon_type_main_multi"];
			majorEffectTxt.text = "同时只能设置1个主专精职业，设为主专精后，效果提升"+setting.value+"%";
			string s_type = HeroConstants.getTypeStr (type);
			// A level of 0 is raised to 1 before it is displayed and before the next-level lookup
			// below.
			if(major.level == 0){
				major.level = 1;
			}
			if(!GlobalTools.isBanshu)
				nameMajorTxt.text = s_type + "专精Lv."+major.level;
			else
				nameMajorTxt.text = s_type + "专精等级."+major.level;
			perTxt.text = "您的队伍中有[ffff00]"+Data.hero.getTypePercent(type)+"%[-]的职业是"+s_type;

			// effect_base holds name:value pairs separated by semicolons. Each value is scaled by
			// the level's multi_percent, so 200 at 150 percent gives 300, and the entries are
			// joined with a separator.
			string[] things = StringUtil.Split (weaponBouns.effect_base, ";");
			string effect = string.Empty;
			for (int i = 0; i < things.Length; i++) {
				string[] prop = StringUtil.Split (things[i], ":");
				int value = getProp (Convert.ToInt32(prop[1]), weaponLevel.multi_percent);
				effect += "[ffff00]" + Manager.Language.GetString ("Equip.prop." + prop[0], string.Empty) + "+" + value + "[-]";
				if (i != things.Length - 1) {
					effect += "、";
				}
			}

			effectTxt.text = "专精效果：所有" + s_type + effect;

			item_info info = (item_info)Cache.ItemList [weaponBouns.req_id];
			weaponLevel =  (weapon_type_level)Cache.WeaponTypeLevelListList[major.level + 1];
			// A missing row for the next level means the type is already at max level.
			if (weaponLevel != null) {
				needTxt.text = "需要 " + ItemConstants.getColorNameByQuality (info) + "*" + weaponLevel.req_num  + "(剩余个数" + Data.bag.getItemCount(info.id) + ")";
			} else {
				needTxt.text = "职业专精满级了";
			}

			this.major.spriteName = "type" + type + "2";
			// Only the master type gets the main mark, and its ok button is disabled because it is
			// already main.
			mainSign.spriteName = Data.equip.majorInfo.master != type ? "auxiliarymark" : "mainmark";
			okBtn.isEnabled = !(Data.equip.majorInfo.master == type);
		}

		showTips (_type);
	}

	/// <summary>
	/// For each type from 1 to 5 that is below max level, shows its tip sign when the bag holds
	/// enough of the upgrade item. The sign's second argument is false while intro is active or
	/// when called from tab2. The current type's sign is hidden afterwards.
	/// </summary>
	void showTips(int type, bool tab2 = false){
		if (Data.equip.majorInfo == null) {
			return;
		}
		for (int i = 1; i <= 5; i++) {
			EquipData.MajorList major = Data.equip.majorInfo.getMajorByType (i);
			weapon_type_level weaponLevel = (weapon_type_level)Cache.WeaponTypeLevelListList[major.level + 1];

			if (weaponLevel == null ) {
				continue;
			}

			weapon_type_bonus weaponBouns = (weapon_type_bonus)Cache.WeaponTypeBonusList[i];

			item_info info = (item_info)Cache.ItemList [weaponBouns.req_id];
			TipSign tip = (TipSign)tipList[i];
			if(Data.bag.getItemCount(info.id) >= weaponLevel.req_num){
				tip.show(1, !intro.activeSelf && !tab2);
			}
		}

		TipSign currentTip = (TipSign)tipList[type];
		currentTip.hide ();

	}


	/// <summary>
	/// Integer percent scaling truncates toward zero, so 55 at 150 percent gives 82.
	/// </summary>
	private int getProp(int popValue, int percent)
	{	
		return popValue * percent / 100;
	}
}
