/*
 * Requests the current league war battle list each time the panel becomes active and rebuilds a
 * scroll list from the reply. While the list is empty, a placeholder figure is shown instead.
 */
using UnityEngine;
using LitJson;

public class LeagueWarCityListPanel : BaseMonoBehaviour
{
	public GameObject backBtn;
	public WardScrollView list;
	public GameObject girl;

	private UILabel title;
	private UILabel defaultTxt;

	public void Awake()
	{
		title = transform.FindChild ("Sprite/Label").GetComponent<UILabel> ();
		defaultTxt = transform.FindChild ("bg/girl/ring/tipTxt").GetComponent<UILabel> ();

		title.text = Manager.Language.GetString ("LeagueGradeAwardPanel.title");
		defaultTxt.text = Manager.Language.GetString ("LeagueGradeAwardPanel.defaultTxt");

		UIEventListener.Get(backBtn).onClick = onClick;
	}

	/// <summary>
	/// Registers the reply handler and then sends the request, so the list is rebuilt on every
	/// opening.
	/// </summary>
	public void OnEnable()
	{
		if(Socket != null)
		{
			Socket.addCallBack(CMD.League_getWarList, onCityInfo);
			Socket.Send(CMD.League_getWarList, null);
		}
	}

	public void OnDisable()
	{
		if(Socket != null)
		{
			Socket.removeCallBack(CMD.League_getWarList, onCityInfo);
		}
	}

	/// <summary>
	/// Parses the reply into Data.leagueWar first, because show reads battleList from there.
	/// </summary>
	private void onCityInfo(JsonData msg)
	{
		Data.leagueWar.initCityData(msg["data"]);
		show();
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);
	}

	private void show()
	{
		list.removeItems();
		int count = Data.leagueWar.battleList.Count;
		for (int j = 0; j < count; j++)
		{
			LeagueWarData.Map info = (LeagueWarData.Map)Data.leagueWar.battleList[j];
			list.addItem(info);
		}
		
		
		list.Reposition();
		// The placeholder appears only when there are no battles.
		girl.SetActive(count == 0);
	}
}
