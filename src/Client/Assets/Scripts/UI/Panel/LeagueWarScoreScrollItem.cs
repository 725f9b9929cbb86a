/*
 * One row of the league-war score list: player head, name tagged as same or other league, score,
 * league and position icons, rank medal or number, and a grab button with countdown. show fills
 * the row from a ScorePlayerInfo kept in mInfo and starts a one-second showCD repeat that
 * OnDisable cancels; updateRank patches mInfo from live updates. Clicking the button sends a grab
 * request for the row's uid unless it is grayed, which happens for players in the role's own
 * league; clicking the head opens player info.
 */
using System.Text;
using UnityEngine;
using LitJson;

public class LeagueWarScoreScrollItem : BaseMonoBehaviour
{
		public UISprite openBtn;
		public HeroBox hero;
		public UILabel titleTxt, descTxt, btnTxt;
		public UILabel rankTxt;
		public UISprite leagueIcon, posIcon, rankIcon;
		public LeagueWarData.ScorePlayerInfo mInfo;

		public LeagueWarScoreScrollItem ()
		{
		}

		public void Awake ()
		{
				UIEventListener.Get (hero.gameObject).onClick = onClick;
				UIEventListener.Get (openBtn.gameObject).onClick = onClick;
		}

		void onClick (GameObject go)
		{
				SoundUtils.PlaySFX (SoundUtils.effect.click);
				
				if (openBtn.gameObject == go) {
						if (openBtn.isGray) {
								return;
						}
			
						JsonData jd = new JsonData ();
						jd ["uid"] = mInfo.uid;
						Socket.Send (CMD.League_grab, jd);

				} else if (hero.gameObject == go) {
						main.showPlayerInfoPanel (mInfo.uid);
				}
		}

		public void show (LeagueWarData.ScorePlayerInfo score)
		{
				this.mInfo = score;
				gameObject.SetActive (true);

				hero.show (score.mod, score.quality, false);

				// Key ".1" is used for a player in the role's own league, ".2" for any other.
				string sameLeagueStr = score.league_id == Data.role.league_id ? Manager.Language.GetString ("LeagueWarScoreScrollItem.show.otherStr.1") : Manager.Language.GetString ("LeagueWarScoreScrollItem.show.otherStr.2");
				titleTxt.text = HeroConstants.getHeroName (score.role_name, score.quality) + " " + sameLeagueStr;
				descTxt.text = string.Format (Manager.Language.GetString ("LeagueWarScoreScrollItem.descTxt"), StringUtil.formatCount (score.score));

				posIcon.spriteName = score.pos + "icon";

				// League ids 1 to 3 choose a word icon; any other id hides leagueIcon, and nothing
				// here shows it again.
				switch (mInfo.league_id) {
				case 1:
						leagueIcon.spriteName = "windword";
						break;
				case 2:
						leagueIcon.spriteName = "fireword";
						break;
				case 3:
						leagueIcon.spriteName = "waterword";
						break;
            default:
                leagueIcon.gameObject.SetActive(false);
                break;
				}

				// Ranks 1 to 3 show a medal and hide the number; rank 4 shows "4" and hides the
				// icon. A rank of 0 or below also shows the icon, with whatever sprite it already
				// had.
				if (score.rank <= 3) {
						if (score.rank == 1) {
								rankIcon.spriteName = "1st2";
						} else if (score.rank == 2) {
								rankIcon.spriteName = "2nd2";
						} else if (score.rank == 3) {
								rankIcon.spriteName = "3rd2";
						}
				}
				rankTxt.text = score.rank + "";
				rankTxt.gameObject.SetActive (score.rank > 3);
				rankIcon.gameObject.SetActive (!rankTxt.gameObject.activeSelf);

				// Gray marks same-league rows, and onClick returns early for them.
				openBtn.isGray = score.league_id == Data.role.league_id;

				// A cd of 0 means no cooldown and shows the button label; otherwise the remaining
				// seconds are shown, e.g. cd 500 at local 470 gives 30. The value is not clamped
				// at zero.
				if (score.cd == 0 || openBtn.isGray) {
						btnTxt.text = Manager.Language.GetString ("LeagueWarScoreScrollItem.btnTxt");
				} else {
						int time = score.cd - Data.role.local_time;
						btnTxt.text = StringUtil.timeFormat (time);
				}
				InvokeRepeating ("showCD", 1, 1);
		}

		void showCD ()
		{
				if (mInfo.cd == 0 || openBtn.isGray) {
						btnTxt.text = Manager.Language.GetString ("LeagueWarScoreScrollItem.btnTxt");
				} else {
						int time = mInfo.cd - Data.role.local_time;
						btnTxt.text = StringUtil.timeFormat (time);
				}
		}

		public void OnDisable ()
		{
				// Stops the showCD repeat when the row is disabled, e.g. when the list removes it.
				CancelInvoke ();
		}

		/// <summary>
		/// Called by the scroll view only on the row whose mInfo.uid matches; the rank and icon
		/// rules are the same as in show.
		/// </summary>
		public void updateRank (string uid, int score, int rank, int cd)
		{
				this.mInfo.score = score;
				this.mInfo.rank = rank;
				this.mInfo.cd = cd;

				if (mInfo.rank <= 3) {
						if (mInfo.rank == 1) {
								rankIcon.spriteName = "1st2";
						} else if (mInfo.rank == 2) {
								rankIcon.spriteName = "2nd2";
						} else if (mInfo.rank == 3) {
								rankIcon.spriteName = "3rd2";
						}
				}
				rankTxt.text = mInfo.rank + "";
				rankTxt.gameObject.SetActive (mInfo.rank > 3);
				rankIcon.gameObject.SetActive (!rankTxt.gameObject.activeSelf);

				descTxt.text = string.Format (Manager.Language.GetString ("LeagueWarScoreScrollItem.descTxt"), StringUtil.formatCount (mInfo.score));
				showCD ();
		}






}
