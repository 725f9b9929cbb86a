/*
 * Lists league members. Enabling the panel registers the League_getMembers handler and sends the
 * request; the reply is parsed into Data.league.memberList and each entry becomes one row in the
 * scroll view.
 */
using LitJson;
using UnityEngine;

public class LeagueMemberPanel : BaseMonoBehaviour
{
	public LeagueMemberScrollView list;

	private UILabel title;

	private void Awake()
	{
		this.title = base.transform.FindChild("title").GetComponent<UILabel>();
		this.title.text = Manager.Language.GetString("LeagueMemberPanel.title", string.Empty);
		// Column headers txt1 to txt4 take the localized keys LeagueMemberPanel.txt.1 to .4.
		for (int i = 1; i <= 4; i++)
		{
			UILabel component = base.transform.FindChild(string.Format("txt{0}", i)).GetComponent<UILabel>();
			component.text = Manager.Language.GetString(string.Format("LeagueMemberPanel.txt.{0}", i), string.Empty);
		}
		this.list.removeItems();
	}

	public void OnEnable()
	{
		if (Socket)
		{
			Socket.addCallBack(CMD.League_getMembers, new GameSocket.SocketCallback(this.onMembers));
			this.show();
		}
	}

	public void OnDisable()
	{
		if (Socket)
		{
			Socket.removeCallBack(CMD.League_getMembers, new GameSocket.SocketCallback(this.onMembers));
		}
	}

	private void onMembers(JsonData msg)
	{
		// Cleared first so a repeated reply replaces the rows instead of appending to them.
		this.list.removeItems();
		Data.league.initMembers(msg["data"]);
		int i = 0;
		int count = Data.league.memberList.Count;
		while (i < count)
		{
			LeagueData.MemberInfo info = (LeagueData.MemberInfo)Data.league.memberList[i];
			this.list.addItem(info);
			i++;
		}
		this.list.Reposition();
	}

	public void show()
	{
		Socket.Send(CMD.League_getMembers, null, null);
	}
}
