/*
 * Shows the league log. Enabling registers the League_getLogs handler and sends the request; each
 * reply is parsed into Data.league.logList, replaces the rows and repositions the list.
 */
using LitJson;

public class LeagueMessagePanel : BaseMonoBehaviour
{
	public LeagueMessageScrollView list;

	private void Awake()
	{
		this.list.removeItems();
	}

	public void OnEnable()
	{
		if (Socket)
		{
			Socket.addCallBack(CMD.League_getLogs, new GameSocket.SocketCallback(this.onLogs));
			this.show();
		}
	}

	public void OnDisable()
	{
		if (Socket)
		{
			Socket.removeCallBack(CMD.League_getLogs, new GameSocket.SocketCallback(this.onLogs));
		}
	}

	private void onLogs(JsonData msg)
	{
		Data.league.initLogs(msg["data"]);
		this.list.removeItems();
		int i = 0;
		int count = Data.league.logList.Count;
		while (i < count)
		{
			LeagueData.Message info = (LeagueData.Message)Data.league.logList[i];
			this.list.addItem(info);
			i++;
		}
		this.list.Reposition();
	}

	public void show()
	{
		Socket.Send(CMD.League_getLogs, null, null);
	}
}
