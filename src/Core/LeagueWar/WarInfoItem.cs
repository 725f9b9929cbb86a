/*
 * Fills one war-status row for a city map entry: the city name, both leagues' names and icons,
 * their percentages and kills, and a bar with a marker at the attacker's share. It also runs a
 * countdown that refreshes every second until the object is disabled.
 */
using UnityEngine;

public class WarInfoItem : BaseMonoBehaviour {
	
	public UILabel titleTxt;
	
	public UILabel cdTxt;
	
	public UILabel perTxt1;
	
	public UILabel perTxt2;

    public UILabel shortTxt1;

    public UILabel shortTxt2;
	
	public UILabel menTxt1;
	
	public UILabel menTxt2;
	
	public UISprite city;
	
	public UISprite hpLine;
	
	public GameObject perSign;

	public UISprite leagueIcon1;

    public UISprite leagueIcon2;
	
	private LeagueWarData.Map _info;
	
	/// <summary>
	/// Local time when the war ends, where zero means not yet set. It is fixed on the first show
	/// and kept afterwards, so later calls do not move the deadline.
	/// </summary>
	private int warEndTime;

    public void Awake()
    {
        warEndTime = 0;
    }

	public void show(LeagueWarData.Map info)
    {
		_info = info;
		// The entry is stored first, but an entry without a city leaves the row's display
		// unchanged.
		if(info.city == null) return;
		
		titleTxt.text = info.city.name;
        
		shortTxt1.text = Data.leagueWar.getLeagueName(info.attack,true);
        shortTxt2.text = Data.leagueWar.getLeagueName(info.defend, true);
		
		city.spriteName = "city" + info.city.old_faction;

		// When the city's old faction is this side, its percentage is split into a base and a
		// green bonus. For example, attack_per 60 with faction_bonus 10 gives
		// "50%[00ff00]+10%[-]".
		if(info.city.old_faction == info.attack){
			perTxt1.text = (info.attack_per - info.city.faction_bonus) + "%[00ff00]+" + info.city.faction_bonus + "%[-]" ;
		}
        else
        {
			perTxt1.text = info.attack_per+ "%";
		}
		if(info.city.old_faction == info.defend)
        {
			perTxt2.text = (info.defend_per - info.city.faction_bonus) + "%[00ff00]+" + info.city.faction_bonus + "%[-]" ;
		}
        else{
			perTxt2.text = info.defend_per + "%" ;
		}
		
		menTxt1.text = string.Format(Manager.Language.GetString("WarInfoItem.menTxt1", string.Empty),info.attack_kill);
		menTxt2.text = string.Format(Manager.Language.GetString("WarInfoItem.menTxt2", string.Empty), info.defend_kill);

		leagueIcon1.spriteName = info.attack + "sicon";
		leagueIcon2.spriteName = info.defend + "sicon";
		
		hpLine.fillAmount = info.attack_per / 100f;
		// The marker's x runs from -278 to 278 around the bar's centre. For example, attack_per 75
		// gives (0.75 - 0.5) * 556 = 139.
		perSign.transform.localPosition = new Vector3((hpLine.fillAmount - 0.5f) * 556,2);

		// Clears the previous timer so repeated show calls run only one countdown.
		CancelInvoke ();
		if (warEndTime == 0)
        {
			warEndTime = Data.role.local_time + Data.leagueWar.remain;
		}
		showCDtime ();
		InvokeRepeating("showCDtime",1, 1.0f);

    }
	/// <summary>
	/// Remaining seconds are warEndTime minus the role's local time, formatted by
	/// StringUtil.timeFormat.
	/// </summary>
	void showCDtime()
    {
		int cd = warEndTime - Data.role.local_time;
		cdTxt.text = string.Format(Manager.Language.GetString("WarInfoItem.cdTxt", string.Empty), StringUtil.timeFormat(cd, true, false));
	}

	public void OnDisable()
	{
		CancelInvoke ();
	}

}
