/*
 * Shows one city marker on the league war map from a map entry and, while that entry's status is
 * 1, lets a click pass the entry to the war confirmation panel unless league war auto mode is on.
 */
using UnityEngine;

public class LeagueCityPoint : BaseMonoBehaviour
{

	public GameObject fightSign;
	public GameObject clickSign;
	public UISprite pointSign;
	public LeagueWarOKPanel warOkPanel;
	private LeagueWarData.Map _info;
	
	void Awake()
	{
		UIEventListener.Get(clickSign).onClick = onClick;
	}

	private void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// In auto mode the click only shows a tip and never reaches the confirmation panel.
		if (Data.leagueWar.auto == 1) {
			Tip.show(Manager.Language.GetString("LeagueCityPoint.Tip", string.Empty), Tip.Type.LeagueWarAuto);
			return;
		}

		warOkPanel.checkEnter(_info);
	}
	
	public void show(LeagueWarData.Map mInfo)
	{
		_info = mInfo;
		fightSign.SetActive(mInfo.status == 1);

		string spriteStr = mInfo.city.area == 4 ? "capital" : "citymark";

		spriteStr += mInfo.defend;
		// Entries with area 4 keep their existing sprite; for others, defend 2 with status 1 gives
		// "citymark2fight".
		if (mInfo.status == 1 && mInfo.city.area!=4) spriteStr += "fight";

		clickSign.SetActive(mInfo.status == 1);

		if (mInfo.city.area!=4)
		{
			pointSign.spriteName = spriteStr;
		}
	}
}
