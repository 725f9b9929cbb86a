/*
 * Shows one line of a battle report and asks the server for its details when the look button is
 * pressed. show() treats this player as the attacker when attack.id equals Data.role.uid and as
 * the defender otherwise. It then picks the location text (the opponent, an alliance building or a
 * personal building) from the report type and grab flag. It also sets the result sprite and places
 * the player's own side on the left. Pressing look stores this item as reportPanel.select, then
 * sends CMD.WorldWar_getReportInfo with the report id.
 */
using System;
using UnityEngine;
using LitJson;

public class Wow3ReportItem : BaseMonoBehaviour
{	
	private UILabel posTxt;           

    private UILabel typeTxt;           

    private UISprite resultSp;

    private UILabel timeTxt;           

    private GameObject lookBtn;        
	
    private UILabel timesTxt;          
	
    private UILabel allianceTxt;       

    private UILabel playerTxt;         
	
    private UILabel lookTxt;
	
	private Transform heroLeft;
	private Transform heroRight;
	
	/// <summary>
	/// Set by show and read by the click handler and the display helpers.
	/// </summary>
	public WorldWarData.ReportInfo _info;
	
	public Wow3ReportPanel reportPanel;
	
	/// <summary>
	/// Computed in show before any helper that reads it runs.
	/// </summary>
	private bool isAttack = false;
	private bool initAwake = false;
	
	void Awake()
	{
		if(initAwake) return;
		
		InitPanel();
		
		initAwake = true;
	}
	
	void InitPanel()
	{
		posTxt = transform.FindChild("posTxt").GetComponent<UILabel>();
        typeTxt = transform.FindChild("typeTxt").GetComponent<UILabel>();
        resultSp = transform.FindChild("resultSp").GetComponent<UISprite>();
        timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();
        lookBtn = transform.FindChild("lookBtn").gameObject;
        timesTxt = transform.FindChild("timesTxt").GetComponent<UILabel>();
        allianceTxt = transform.FindChild("allianceTxt").GetComponent<UILabel>();
        playerTxt = transform.FindChild("playerTxt").GetComponent<UILabel>();
        lookTxt = transform.FindChild("lookBtn/lookTxt").GetComponent<UILabel>();
		
		lookTxt.text = Manager.Language.GetString("Wow3ReportItem.lookTxt");
        heroLeft = transform.FindChild("heroLeft");
        heroRight = transform.FindChild("heroRight");
				
		UIEventListener.Get(lookBtn).onClick = onMouseClick;
	}
	
	void onMouseClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
        if(go == lookBtn)
        {
			// reportPanel must be assigned before any click, since select is set on it.
			reportPanel.select = this;
			JsonData msg = new JsonData();
            msg["id"] = _info.id;
			Socket.Send(CMD.WorldWar_getReportInfo,msg,null);
		}
    }
	
	/// <summary>
	/// Shows the opponent, who is the defender when this player attacked and the attacker
	/// otherwise; an empty alliance shows the localized placeholder.
	/// </summary>
	void showPlayer()
	{
		posTxt.gameObject.SetActive(false);
		allianceTxt.gameObject.SetActive(true);
		playerTxt.gameObject.SetActive(true);
		if(isAttack)
		{
			allianceTxt.text = string.IsNullOrEmpty(_info.defend.alliance) ? Manager.Language.GetString("Wow3ReportPanel.allianceTxt") :  _info.defend.alliance;
			playerTxt.text = _info.defend.name;
		}
		else
		{
			allianceTxt.text = string.IsNullOrEmpty(_info.attack.alliance) ? Manager.Language.GetString("Wow3ReportPanel.allianceTxt") :  _info.attack.alliance;
			playerTxt.text = _info.attack.name;
		}
	}
	
	/// <summary>
	/// Looks up the building by tileid; the text reads like "Name[FFFF00]Lv.3", where [FFFF00] is
	/// an NGUI colour tag on the level.
	/// </summary>
	void showCity()
	{
		posTxt.gameObject.SetActive(true);
		allianceTxt.gameObject.SetActive(false);
		playerTxt.gameObject.SetActive(false);
		
		wow_alliance_building_info info = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList[_info.tileid];
		posTxt.text = string.Format("{0}[FFFF00]Lv.{1}",info.name,info.level);
	}
	
	/// <summary>
	/// Same as showCity, but the building comes from the personal building list.
	/// </summary>
	void showLand()
	{
		posTxt.gameObject.SetActive(true);
		allianceTxt.gameObject.SetActive(false);
		playerTxt.gameObject.SetActive(false);
		
		wow_personal_building_info info = (wow_personal_building_info)Cache.WowPersonalBuildingInfoList[_info.tileid];
		posTxt.text = string.Format("{0}[FFFF00]Lv.{1}",info.name,info.level);
	}
	
	public void show(WorldWarData.ReportInfo info)
	{
		if(!initAwake)
		{
			Awake();
		}
		
		_info = info;	
		gameObject.SetActive(true);
		isAttack = info.attack.id == Data.role.uid;
		// Types 2 and 3 show the alliance building, except type 2 with grab 1, which shows the
		// opponent. Types 4, 5, 6 and 12 show the opponent. Any other type shows the opponent for
		// grab 1 and the personal building for grab 0, and leaves the location widgets unchanged
		// for any other grab.
		if(info.type == 2 || info.type == 3)
		{
			if(info.type == 2 && info.grab == 1)
			{
				showPlayer();
			}
			else
			{
				showCity();
			}
		}
		else if(info.type == 4 || info.type == 5 || info.type == 6 || info.type == 12)
		{
			showPlayer();
		}
		else
		{
			if(info.grab == 1)
			{
				showPlayer();
			}
			else if(info.grab == 0)
			{
				showLand();
			}
		}
		// win 0 is an attacker win and 1 a defender win, shown from this player's side; 2 is a
		// tie, and other values leave the sprite unchanged.
		switch(info.win)
		{
		case 0:
			resultSp.spriteName = isAttack ? "winmark" : "losemark";
			break;
		case 1:
			resultSp.spriteName = isAttack ? "losemark" : "winmark";
			break;
		case 2:
			resultSp.spriteName = "tied";
			break;
		}
		
		typeTxt.text = isAttack ? Manager.Language.GetString("Wow3ReportItem.typeTxt.1") : Manager.Language.GetString("Wow3ReportItem.typeTxt.2");
		if(isAttack)
		{
			showHero(heroLeft,info.attack);
			showHero(heroRight,info.defend);
		}
		else
		{
			showHero(heroLeft,info.defend);
			showHero(heroRight,info.attack);
		}
		
		// The integer time is converted by StringUtil.ConvertIntDateTime, then formatted as
		// year-month-day with a 24-hour clock.
		DateTime time = StringUtil.ConvertIntDateTime(info.time);
		timeTxt.text = time.ToString("yyyy-MM-dd HH:mm:ss");
		
		timesTxt.text = string.Format(Manager.Language.GetString("Wow3ReportItem.timesTxt"),info.count);
    }
    
    /// <summary>
    /// In both branches below, the panel being checked holds the defender, so for type 6 the
    /// defender's side shows noneTxt in place of the avatar.
    /// </summary>
    private void showHero(Transform hero,WorldWarData.ReportBase info)
    {
		UILabel heroName = hero.FindChild("heroNameTxt").GetComponent<UILabel>();
		BaseAvatar Avatar = hero.FindChild("Avatar").GetComponent<BaseAvatar>();
		UILabel num = hero.FindChild("numTxt").GetComponent<UILabel>();
				
		// Resets to the avatar-visible state first, so a reused item drops what an earlier report
		// set.
		UILabel noneTxt = hero.FindChild("noneTxt").GetComponent<UILabel>();
		noneTxt.text = Manager.Language.GetString("Wow3ReportItem.noneAvatar");
		noneTxt.gameObject.SetActive(false);
		Avatar.gameObject.SetActive(true);
		
		if(isAttack && hero == heroRight)
		{
			noneTxt.gameObject.SetActive(_info.type == 6);
			Avatar.gameObject.SetActive(_info.type != 6);
		}
		else if(!isAttack && hero == heroLeft)
		{
			noneTxt.gameObject.SetActive(_info.type == 6);
			Avatar.gameObject.SetActive(_info.type != 6);
		}
		
		Avatar.show(info.mod);
		heroName.text = HeroConstants.getHeroName(info.leader,info.quality);
		num.text = string.Format("{0} {1}",Manager.Language.GetString("Wow3ArmyPanel.troopsTxt"),info.total);
	}
}
