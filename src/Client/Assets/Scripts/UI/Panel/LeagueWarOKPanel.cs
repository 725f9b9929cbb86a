/*
 * Lets the player pick which side of a league-war map to join. checkEnter stores the map,
 * registers onGetEnterInfo and asks the server for enter info. If the reply names a league, an
 * enter request goes straight out for it; otherwise show runs, which enters at once when the
 * role's own league is attacker or defender, and else opens the panel with both leagues' names and
 * icons. A button click sends the enter request for the chosen side and hides the panel, so _map
 * must be set by checkEnter or show first.
 */
using System.Text;
using UnityEngine;
using LitJson;

public class LeagueWarOKPanel : BaseMonoBehaviour
{
		public GameObject smallCloseBtn;
		public UISprite icon1, icon2;
		public UIButton btn1, btn2;
		public UILabel txt1, txt2, descTxt;
		LeagueWarData.Map _map;
		UILabel title;

		void Awake ()
		{
				title = transform.FindChild ("bg/txt").GetComponent<UILabel> ();
				title.text = Manager.Language.GetString ("LeagueWarOKPanel.title");

				UIEventListener.Get (smallCloseBtn).onClick = onClick;
				UIEventListener.Get (btn1.gameObject).onClick = onClick;
				UIEventListener.Get (btn2.gameObject).onClick = onClick;
		}

		public void OnEnable ()
		{
				if (Socket) {

				}
		}

		public void OnDisable ()
		{
				if (Socket) {
						Socket.removeCallBack (CMD.League_getEnterInfo, onGetEnterInfo);
				}
		}

		void onGetEnterInfo (JsonData msgs)
		{
				// The callback is removed on the first reply, so each checkEnter gets exactly one
				// handling; OnDisable removes it too if the panel closes before a reply arrives.
				Socket.removeCallBack (CMD.League_getEnterInfo, onGetEnterInfo);

				int enterLegaue = (int)msgs ["data"] ["league"];
				// Zero means the server returned no league for this map, so show decides between
				// entering directly and asking the player.
				if (enterLegaue == 0) {
						show (_map);
				} else {
						JsonData pram = new JsonData ();
						pram ["id"] = _map.id;
						pram ["league"] = enterLegaue;
						Socket.Send (CMD.League_enterWar, pram);
				}
		}

		public void checkEnter (LeagueWarData.Map map)
		{
				this._map = map;

				JsonData pram = new JsonData ();
				pram ["id"] = map.id;
				Socket.addCallBack (CMD.League_getEnterInfo, onGetEnterInfo);
				Socket.Send (CMD.League_getEnterInfo, pram);
		}


		void onClick (GameObject go)
		{
				SoundUtils.PlaySFX (SoundUtils.effect.click);
				
				// The close button sends nothing, but it still reaches the SetActive(false) below
				// like the side buttons.
				if (smallCloseBtn == go) {
				} else if (btn1.gameObject == go) {
						JsonData pram = new JsonData ();
						pram ["id"] = _map.id;
						pram ["league"] = _map.attack;
						Socket.Send (CMD.League_enterWar, pram);
				} else if (btn2.gameObject == go) {
						JsonData pram = new JsonData ();
						pram ["id"] = _map.id;
						pram ["league"] = _map.defend;
						Socket.Send (CMD.League_enterWar, pram);
				}

				gameObject.SetActive (false);
		}
	
		public void show (LeagueWarData.Map map)
		{
		
				// For example, with role league 2 and map.attack 2, this sends enter with league 2
				// and returns without ever activating the panel.
				if (map.defend == Data.role.league_id || map.attack == Data.role.league_id) {
						JsonData pram = new JsonData ();
						pram ["id"] = map.id;
						pram ["league"] = Data.role.league_id;
						Socket.Send (CMD.League_enterWar, pram);
						return;
				}

				gameObject.SetActive (true);

				this._map = map;
				descTxt.text = string.Format (Manager.Language.GetString ("LeagueWarOKPanel.descTxt"), Data.leagueWar.getLeagueName (map.attack), Data.leagueWar.getLeagueName (map.defend));
				txt1.text = Data.leagueWar.getLeagueNameshort (map.attack);
				txt2.text = Data.leagueWar.getLeagueNameshort (map.defend);

				// Icon sprites are named "icon" plus the league id, e.g. "icon3" for league 3.
				icon1.spriteName = "icon" + map.attack;
				icon2.spriteName = "icon" + map.defend;
		}

	
}
