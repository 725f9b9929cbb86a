/*
 * Shows the end-of-war summary: the rank line, then one line per city battle report saying which
 * league attacked, which defended and who won. show reads everything from
 * Data.leagueWar.endWarInfo and the LeagueWarCityList cache, so that data must be filled before
 * show is called. Both buttons only close the panel.
 */
using UnityEngine;
using LitJson;

public class LeagueWarEndPanel : BaseMonoBehaviour
{
	public GameObject closeBtn;
	public GameObject okBtn;
	public UILabel contentTxt;
	public UILabel rankTxt;

	private UILabel title;      
	private UILabel descTxt1;   
	private UILabel okBtnTxt;   
	
	public void Awake()
	{	
		title = transform.FindChild ("bg/title/titleTxt").GetComponent<UILabel> ();
		descTxt1 = transform.FindChild ("descTxt1").GetComponent<UILabel> ();
		okBtnTxt = okBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		title.text = Manager.Language.GetString ("LeagueWarEndPanel.title");
		descTxt1.text = Manager.Language.GetString ("LeagueWarEndPanel.descTxt1");
		okBtnTxt.text = Manager.Language.GetString ("BtnEnsure");

		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(okBtn).onClick = onClick;
	}
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(closeBtn == go)
		{
			gameObject.SetActive(false);
		}
		else if(go == okBtn)
		{	
			gameObject.SetActive(false);
		}
	}

	public void show()
	{	
		gameObject.SetActive(true);
		// A non-empty next value is inserted into the first rank text; when it is empty, the
		// second text is used on its own.
		if(!string.IsNullOrEmpty(Data.leagueWar.endWarInfo.next))
		{
			rankTxt.text = string.Format(Manager.Language.GetString("LeagueWarEndPanel.rankTxt.1"), Data.leagueWar.endWarInfo.next);
		}
		else
		{
			rankTxt.text = Manager.Language.GetString("LeagueWarEndPanel.rankTxt.2");
		}

		string str = string.Empty;
		// Each report adds one line, "city : attacker VS defender", ending in a newline. Two
		// reports give two lines.
		for(int i = 0; i < Data.leagueWar.endWarInfo.reportList.Count; i ++)
		{
			LeagueWarData.Report item = Data.leagueWar.endWarInfo.reportList[i];
			// Looks up the city name by the report id, with a cast from the cache entry.
			league_war_city city = (league_war_city)Cache.LeagueWarCityList[item.id];
			string attack;
			string defend;
			// A win value of 1 gives the win template to the attacker; any other value gives it to
			// the defender.
			if(item.win == 1)
			{
				attack = string.Format(Manager.Language.GetString("LeagueWarEndPanel.show.winStr"), Data.leagueWar.getLeagueName(item.attack, false), item.attack_rate);
				defend = string.Format(Manager.Language.GetString("LeagueWarEndPanel.show.loseStr"), Data.leagueWar.getLeagueName(item.defend, false), item.defend_rate);
				str = str + city.name + " : " + attack + " VS " + defend + "\n";
			}
			else
			{
				defend = string.Format(Manager.Language.GetString("LeagueWarEndPanel.show.winStr"), Data.leagueWar.getLeagueName(item.defend, false), item.defend_rate);
				attack = string.Format(Manager.Language.GetString("LeagueWarEndPanel.show.loseStr"), Data.leagueWar.getLeagueName(item.attack, false), item.attack_rate);
				// On this branch, the first eight characters of both formatted strings are dropped
				// before the line is built.
				str = str + city.name + " : " + attack.Substring(8) + " VS " + defend.Substring(8) + "\n";
			}
		}
		contentTxt.text = str;
	}
}
