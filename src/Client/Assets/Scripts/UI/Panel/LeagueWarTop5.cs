/*
 * A collapsible box of up to five top-ranked heads. Collapsed (showHide) gives a short background
 * showing only the first head; expanded (showFive) gives a tall background and every head whose
 * minfo is set. show fills the heads in rank order, and the up and down buttons switch between the
 * two states. Awake starts collapsed, with the first head hidden until show fills it.
 */
using System.Collections;
using UnityEngine;
using LitJson;

public class LeagueWarTop5 : BaseMonoBehaviour
{
		public UISprite bg;
		public GameObject upBtn, downBtn;
		public WarTopHead head1, head2, head3, head4, head5;
		public UIGrid grid;
		ArrayList headList;

		void Awake ()
		{
				headList = new ArrayList (){ head1, head2, head3, head4, head5};
				UIEventListener.Get (upBtn).onClick = onClick;
				UIEventListener.Get (downBtn).onClick = onClick;
				head1.gameObject.SetActive (false);
				showHide ();
		}
	
		void onClick (GameObject go)
		{
				SoundUtils.PlaySFX (SoundUtils.effect.click);
				// Any click that is not upBtn, which means downBtn, expands.
				if (upBtn == go) {
						showHide ();
				} else {
						showFive ();
				}
		}

		public void showFive ()
		{
				bg.height = 688;
				downBtn.SetActive (false);
				upBtn.SetActive (true);
				for (int i=0; i<headList.Count; i++) {
						WarTopHead td = (WarTopHead)headList [i];
						td.gameObject.SetActive (false);
				}
				for (int i=0; i<headList.Count; i++) {
						WarTopHead td = (WarTopHead)headList [i];
						// Heads never filled by show have no minfo and stay hidden.
						if (td.minfo != null) {
								td.gameObject.SetActive (true);
						}
				}
		}

		public void showHide ()
		{
				bg.height = 165;
				downBtn.SetActive (true);
				upBtn.SetActive (false);
				for (int i=0; i<headList.Count; i++) {
						// The first head is left as it is, so it stays visible only if show filled
						// it.
						if (i != 0) {
								WarTopHead td = (WarTopHead)headList [i];
								td.gameObject.SetActive (false);
						}
				}
		}
	
		public void show (ArrayList rankList)
		{
				head1.gameObject.SetActive (false);
				// Entry i goes to head i+1. Only the first head is activated here; the others
				// appear once showFive runs.
				for (int i=0; i<rankList.Count; i++) {
						LeagueWarData.RankPlayerInfo rankInfo = (LeagueWarData.RankPlayerInfo)rankList [i];
						WarTopHead td = (WarTopHead)headList [i];
						td.show (rankInfo);
						if (i == 0) {
								head1.gameObject.SetActive (true);
						}
				}
				grid.Reposition ();
		}
}
