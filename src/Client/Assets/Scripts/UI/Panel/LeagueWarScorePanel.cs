/*
 * Shows the player's league-war score, rank, cooldown, grab history and a ranked player list. show
 * activates the panel, whose OnEnable registers five socket callbacks, and then requests score
 * info; onScoreInfo stores it in Data.leagueWar and redraws everything through showInfo. Grab
 * results, score updates, cooldown clears and grab log lines arrive through the other callbacks
 * and patch Data.leagueWar.scoreInfo, the list rows or the history text. Disabling removes the
 * callbacks and sends League_leaveScore.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Text.RegularExpressions;

public class LeagueWarScorePanel : BaseMonoBehaviour
{
		public GameObject closeBtn;
		public GameObject cdBtn, tipBtn;
		public LeagueWarScoreScrollView list;
		/// <summary>
		/// Log lines received live since the last full score info; cleared in onScoreInfo and
		/// printed before the server's logs in showInfo.
		/// </summary>
		List<string> hisList;
		public UILabel cdTxt, scoreTxt,rankTxt, hisTxt;
		UILabel title;

		public LeagueWarScorePanel ()
		{

		}

		public void Awake ()
		{
				title = transform.FindChild ("bg/title/titleTxt").GetComponent<UILabel> ();
				title.text = Manager.Language.GetString ("LeagueWarScorePanel.title");
				UIEventListener.Get (closeBtn).onClick = onClick;
				UIEventListener.Get (cdBtn).onClick = onClick;
				UIEventListener.Get (tipBtn).onPress = onPress;
				hisList = new List<string> ();
		}


		private void onPress (GameObject go, bool state)
		{
				if (state) {
						string tips = Manager.Language.GetString ("LeagueWarScorePanel.onPress.tip");
						// Regex.Unescape turns escape sequences stored in the localized text, such
						// as a backslash-n, into real characters before the tooltip shows it.
						tips = Regex.Unescape (tips);
						UITooltip.Show (tips);
				} else {
						UITooltip.Hide ();
				}
		}

		void onClick (GameObject go)
		{
				SoundUtils.PlaySFX (SoundUtils.effect.click);
				
				if (closeBtn == go) {
						gameObject.SetActive (false);
				} else if (go == cdBtn) {
						// clear counts earlier cooldown clears, so the price row is one past it:
						// clear 2 looks up entry 3.
						int nextTimes = Data.leagueWar.scoreInfo.clear + 1;
						league_war_cd_pay cd_pay = (league_war_cd_pay)Cache.LeagueWarCdPayList [nextTimes];
						// When no entry is found for that index, the entry at Count-1 is used as
						// the price.
						if (cd_pay == null) {
								cd_pay = (league_war_cd_pay)Cache.LeagueWarCdPayList [Cache.LeagueWarCdPayList.Count-1];
						}
						
						ItemInfo clearNeedDiamond = ResInfo.str2item (cd_pay.req); 
			
						DiamondsDialog.show (Manager.Language.GetString ("DialogDefaultTitle"), string.Format (Manager.Language.GetString ("LeagueWarScorePanel.cdBtn.DiamondsDialog"), nextTimes, clearNeedDiamond.num), Data.checkDiamondsTip (DiamondsTip.LeagueWarClearCD), 
			                    delegate(bool boo, bool check) {
										if (boo) {
												
												// The clear request goes out only on confirm; its
												// reply is handled by onClearInfo.
												Socket.Send (CMD.League_clear, null);

												// The check flag is recorded under LeagueWarClearCD,
												// which checkDiamondsTip reads on the next click.
												if (check) {
														Data.addDiamondsTip (DiamondsTip.LeagueWarClearCD);
												}
										}
								}
						);

				}
		}
	
		public void OnEnable ()
		{
				if (Socket) {
						Socket.addCallBack (CMD.League_getScoreInfo, onScoreInfo);
						Socket.addCallBack (CMD.League_grab, onGrabInfo);
						Socket.addCallBack (CMD.League_updateScore, onUpdateInfo);
						Socket.addCallBack (CMD.League_clear, onClearInfo);
						Socket.addCallBack (CMD.League_grablog, onGraInfo);
						// Stops any showCD repeat left from an earlier showing; showInfo starts a
						// new one once score info arrives.
						CancelInvoke ();
				}
		}
	
		public void OnDisable ()
		{
				if (Socket) {
						Socket.removeCallBack (CMD.League_getScoreInfo, onScoreInfo);
						Socket.removeCallBack (CMD.League_grab, onGrabInfo);
						Socket.removeCallBack (CMD.League_updateScore, onUpdateInfo);
						Socket.removeCallBack (CMD.League_clear, onClearInfo);
						Socket.removeCallBack (CMD.League_grablog, onGraInfo);

						Socket.Send (CMD.League_leaveScore, null);
				}
		}

		void onGraInfo (JsonData msg)
		{
				string str = msg ["data"] ["msg"].ToString ();
				hisList.Add (str);
				// New lines are put on top of the visible text, while hisList keeps them oldest
				// first for the next showInfo.
				hisTxt.text = str + "\n" + hisTxt.text;
		}

		void onClearInfo (JsonData msg)
		{
				int clear = (int)msg ["data"] ["clear"];
				Data.leagueWar.scoreInfo.clear = clear;
				// With cd at 0, showCD computes a negative time and shows a green zero.
				Data.leagueWar.scoreInfo.cd = 0;
				showCD ();
		}

		void onUpdateInfo (JsonData msg)
		{
				int cd = (int)msg ["data"] ["cd"];
				int rank = (int)msg ["data"] ["rank"];
				int score = (int)msg ["data"] ["score"];
				string uid = (string)msg ["data"] ["uid"];

				// An update about the player's own uid re-requests full score info so own score,
				// rank and cd refresh through onScoreInfo; every update also patches the matching
				// list row.
				if (uid == Data.role.uid) {
						Socket.Send (CMD.League_getScoreInfo, null);
				}
				list.updateRank (uid, score, rank, cd);
		}

		void onGrabInfo (JsonData msg)
		{
				int cd = (int)msg ["data"] ["cd"];
				int rank = (int)msg ["data"] ["rank"];
				int score = (int)msg ["data"] ["score"];
				int point = (int)msg ["data"] ["point"];

				Tip.show (string.Format (Manager.Language.GetString ("LeagueWarScorePanel.onGrabInfo"), point), 20);

				// The cooldown is stored both in Data.leagueWar.cd and in scoreInfo.cd.
				Data.leagueWar.cd = cd;
				Data.leagueWar.scoreInfo.cd = cd;
				Data.leagueWar.scoreInfo.rank = rank;
				Data.leagueWar.scoreInfo.score = score;

				showInfo ();
		}
		void onScoreInfo (JsonData msg)
		{
				Data.leagueWar.initScoreInfo (msg ["data"]);
				hisList.Clear ();
				showInfo ();
		}
	
		void showInfo ()
		{
				
				// cd is an absolute time compared with Data.role.local_time: cd 1000 at local 940
				// leaves 60, shown red with the clear button visible. At exactly 0 the button
				// hides but the colour stays red, because only a negative time switches to green.
				int time = Data.leagueWar.scoreInfo.cd - Data.role.local_time;
				cdBtn.SetActive (time > 0);
				string c = "ff0000";
				if (time < 0) {
						time = 0;
						c = "00ff00";
				}
				cdTxt.text = string.Format (Manager.Language.GetString ("LeagueWarScorePanel.cdTxt"), c, StringUtil.timeFormat (time));
				scoreTxt.text = string.Format (Manager.Language.GetString ("LeagueWarScorePanel.scoreTxt"), Data.leagueWar.scoreInfo.score);
				rankTxt.text = string.Format (Manager.Language.GetString ("CommonRankTxt"), Data.leagueWar.scoreInfo.rank);

				string str = string.Empty;
				for (int i=0; i<hisList.Count; i++) {
						string his = hisList [i];
						str += his + "\n";
				}
				for (int i=0; i<Data.leagueWar.scoreInfo.logs.Length; i++) {
						string his = (string)Data.leagueWar.scoreInfo.logs [i];
						str += his + "\n";
				}
				hisTxt.text = str;
			
				// The list is rebuilt from scratch on every call rather than patched.
				list.removeItems ();
				for (int i=0; i<Data.leagueWar.scoreInfo.scoreList.Count; i++) {
						list.addItem (Data.leagueWar.scoreInfo.scoreList [i]);
				}
				list.Reposition ();
				
				// Refreshes the countdown text once a second; repeats started here are cancelled
				// only by CancelInvoke in OnEnable.
				InvokeRepeating ("showCD", 1, 1);
		}

		/// <summary>
		/// Same countdown rule as showInfo, but it leaves cdBtn as it is.
		/// </summary>
		void showCD ()
		{
				int time = Data.leagueWar.scoreInfo.cd - Data.role.local_time;
				string c = "ff0000";
				if (time < 0) {
						time = 0;
						c = "00ff00";
				}
				cdTxt.text = string.Format (Manager.Language.GetString ("LeagueWarScorePanel.cdTxt"), c, StringUtil.timeFormat (time));
		}

	


		public void show ()
		{
				gameObject.SetActive (true);
				Socket.Send (CMD.League_getScoreInfo, null);
		}
	
}
