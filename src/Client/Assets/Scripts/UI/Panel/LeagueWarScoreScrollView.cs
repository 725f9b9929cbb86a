/*
 * Ranked list of LeagueWarScoreScrollItem rows cloned from one template. addItem clones itemObject
 * under the grid, or under the scroll view when there is no grid, fills the clone and activates
 * it. updateRank finds the row for a uid and forwards a live score update. Start hides the
 * template, so only the clones are shown.
 */
using UnityEngine;
using LitJson;

public class LeagueWarScoreScrollView : DynamicScrollView {

		public GameObject itemObject;
	
		public LeagueWarScoreScrollView ()
		{
		}
	
		public void Start ()
		{
				itemObject.SetActive (false);
		}
	
		public void OnEnable ()
		{

		}
	
		public GameObject addItem (LeagueWarData.ScorePlayerInfo score)
		{
				GameObject go;
				GameObject item = itemObject;
				if (grid) {
						go = NGUITools.AddChild (grid.gameObject, item);
				} else {
						go = NGUITools.AddChild (scroll.gameObject, item);
				}

				LeagueWarScoreScrollItem td = go.GetComponent<LeagueWarScoreScrollItem> ();
				td.show (score);
				go.SetActive (true);
				return go;
		}


		public void updateRank (string uid, int score, int rank, int cd)
		{
				int len = Length ();
				// Linear scan that stops at the first matching uid; if no row matches, the update
				// is dropped.
				for (int i=0; i<len; i++) {
						GameObject go = (GameObject)getChild (i);
						LeagueWarScoreScrollItem td = go.GetComponent<LeagueWarScoreScrollItem> ();
						if (td.mInfo.uid == uid) {
								td.updateRank (uid, score, rank, cd);
								break;
						}
				}
		}

}
