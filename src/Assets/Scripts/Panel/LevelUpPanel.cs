/*
 * Level-up notice that show(bool) either opens after a short delay or queues with main. Closing it
 * runs OnDisable at once, which may open a specialization prompt and calls main.checkShowList;
 * onClick then opens the next level gift if the role's level has reached it.
 */
using UnityEngine;
using System.Collections;

public class LevelUpPanel : BaseMonoBehaviour {



	public UILabel openTxt;
	public UILabel getTxt;
	public UILabel levelTxt;
	public GameObject black;
	public UIButton ok;
	
	private act_level_gift _lgInfo;
	private bool _isShowNow;
	private bool _isShow1;
	private UILabel okTxt;

	// Use this for initialization
	public void Awake () {
		okTxt = ok.transform.FindChild("Label").GetComponent<UILabel>();
		okTxt.text = Manager.Language.GetString("BtnEnsure");
		UIEventListener.Get(black).onClick = onClick;
		UIEventListener.Get(ok.gameObject).onClick = onClick;
	}

	public void OnEnable(){
	}
	/// <summary>
	/// Runs on every close; only the first table entry whose unlock condition equals the current
	/// level opens a prompt.
	/// </summary>
	public void OnDisable(){
		//专精等级开放提示
		var wList = Cache.WeaponTypeChangeList;
		foreach (DictionaryEntry item in wList) {
			weapon_type_change xInfo = (weapon_type_change)item.Value;
			if (xInfo.condition == Data.role.level){
				main.showNewChangeMajorPanel(xInfo);
				break;
			}
		}
		
		//检查有无下一个提示框显示	
		if (BaseMonoBehaviour.main.gameGuide.isGuide){
			// The guide is shown again only while the award panel is inactive, so it stays hidden
			// behind that panel.
			BaseMonoBehaviour.main.gameGuide.gameObject.SetActive (!main.awardGivePanel.gameObject.activeSelf);
		}
		main.checkShowList();
	}
	
	void onClick (GameObject go){
		if (black == go || ok.gameObject == go){
			SoundUtils.PlaySFX(SoundUtils.effect.click);
			gameObject.SetActive(false);
			// Only when some level gifts remain unclaimed; entry keys start at 1, so with 3
			// claimed this checks entry 4.
			if (Data.levelGift.list.Length < Cache.ActLevelGiftList.Count){
				act_level_gift info = (act_level_gift)Cache.ActLevelGiftList[Data.levelGift.list.Length+1];
				if (Data.role.level >= info.level){
					main.showGiftAward1Panel(info, true, false);
					main.isLevelGiftLast = true;
				}
			}
		}
	}
	
	public void show(){
		if (GlobalTools.isBanshu) return;
		gameObject.SetActive(true);
		role_levelup_exp info = (role_levelup_exp)Cache.RoleLevelupExpList[Data.role.level];
		openTxt.text = info.desc;
		levelTxt.text = string.Format(Manager.Language.GetString("LevelUpPanel.levelTxt"), Data.role.level);
	}

	public void show(bool showNow){
		// Cancels a delayed show still pending, so repeated calls open the panel once.
		CancelInvoke();
		if (showNow){
			Invoke("showlevelup", 0.2f);
		} else {
			main.addShowList(showlevelup);
		}
	}
	public void showlevelup(){
		if (GlobalTools.isBanshu) return;
		gameObject.SetActive(true);
		role_levelup_exp info = (role_levelup_exp)Cache.RoleLevelupExpList[Data.role.level];
		openTxt.text = info.desc;
		levelTxt.text = string.Format(Manager.Language.GetString("LevelUpPanel.levelTxt"), Data.role.level);
	}

}
