/*
 * Shows league-war reward items with a staged animation: the background stretches open, then the
 * title, then the ring scale in, then the items slide in one after another. show stores the reward
 * string and either runs showAward after 0.2 seconds or queues it with main.addShowList. showAward
 * fills up to six item boxes through showItem and starts showMovie. Taps on the black overlay
 * count up in moving, and the panel closes only once moving has reached 3. Closing shows
 * eventPanel when Data.leagueWar.type is nonzero.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Linq;

public class LeagueWarWinPanel : BaseMonoBehaviour
{
		public ItemBox itembox1, itembox2, itembox3, itembox4, itembox5, itembox6;
		
		public UILabel itemTxt1, itemTxt2, itemTxt3, itemTxt4, itemTxt5, itemTxt6;
		
		public GameObject black;
		public UIGrid grid;
		public GameObject title, ring, bg;
		/// <summary>
		/// Parallel lists, box i with label i, built on the first showAward call.
		/// </summary>
		ArrayList itemList, labelList;
		List<ItemBox> posArr;
		/// <summary>
		/// Counts overlay taps; the last item's slide sets it straight to 3.
		/// </summary>
		int moving = 0;
		bool over = false;
		UILabel titleTxt, defaultTxt;

		public LeagueWarEventPanel eventPanel;

		string _showStr;


		public void Awake ()
		{
				titleTxt = transform.FindChild ("Sprite1/Label").GetComponent<UILabel> ();
				defaultTxt = transform.FindChild ("bg/Label").GetComponent<UILabel> ();
				titleTxt.text = Manager.Language.GetString ("LeagueWarWinPanel.titleTxt");
				defaultTxt.text = Manager.Language.GetString ("ClickCancelTip");
				UIEventListener.Get (black).onClick = onClick;
		}

		public void OnEnable ()
		{
				
		}

		public void OnDisable ()
		{
				if (Data.leagueWar.type != 0) {
						eventPanel.show ();
				}
		}

		void onClick (GameObject go)
		{
				// From 0, three taps bring moving to 3 and the fourth closes the panel, unless the
				// animation sets 3 first.
				if (moving >= 3) {
						SoundUtils.PlaySFX (SoundUtils.effect.click);
						gameObject.SetActive (false);
				} else {
						moving++;
				}
		}

		public void show (string resStr, bool showNow = true)
		{
				// The check reads Data.leagueWar.res rather than resStr, so an empty stored result
				// blocks any reward string.
				if (string.IsNullOrEmpty (Data.leagueWar.res)) {
						return;
				}
				_showStr = resStr;
				// Drops any pending showAward or checkMovie from an earlier show.
				CancelInvoke ();
				if (showNow) {
						Invoke ("showAward", 0.2f);
				} else {
						main.addShowList (showAward);
				}
		}

		private void checkMovie ()
		{
				if (!over) {
						over = true;
						showItem (_showStr);
						showMovie ();
				}
		}

		void showAward ()
		{
				if (itemList == null) {
						itemList = new ArrayList (){ itembox1, itembox2, itembox3, itembox4, itembox5, itembox6 };
						labelList = new ArrayList (){ itemTxt1, itemTxt2, itemTxt3, itemTxt4, itemTxt5, itemTxt6 };
				}
				moving = 0;
				showItem (_showStr);
				gameObject.SetActive (true);
				showMovie ();
		}


		void showMovie ()
		{
				Invoke ("checkMovie", 0.6f);
				over = true;
				title.SetActive (false);
				ring.SetActive (false);

				// The grid is laid out before positions are read, so each slide ends at the box's
				// final grid position.
				grid.Reposition ();
				posArr = new List<ItemBox> ();
				// Boxes made visible by showItem are collected in order and hidden, so they can
				// slide in later.
				for (int i=0; i<itemList.Count; i++) {
						ItemBox b = (ItemBox)itemList [i];
						if (b.gameObject.activeSelf) {
								posArr.Add (b);
								b.gameObject.SetActive (false);
						}
				}

				TweenScale bgMovie = MovieUtils.getComponent<TweenScale> (bg);
				bgMovie.duration = 0.1f;
				bgMovie.from = new Vector3 (1, 0.1f);
				bgMovie.delay = 0f;
				bgMovie.to = new Vector3 (1, 1);
				bgMovie.ResetToBeginning ();
				bgMovie.PlayForward ();
				EventDelegate.Set (bgMovie.onFinished, delegate() {
						
						title.SetActive (true);
						TweenScale titleMovie = MovieUtils.getComponent<TweenScale> (title);
						titleMovie.duration = 0.1f;
						titleMovie.from = new Vector3 (0.1f, 0.1f);
						titleMovie.delay = 0f;
						titleMovie.to = new Vector3 (1, 1);
						titleMovie.ResetToBeginning ();
						titleMovie.PlayForward ();
						EventDelegate.Set (titleMovie.onFinished, delegate() {
								ring.SetActive (true);
								TweenScale ringMovie = MovieUtils.getComponent<TweenScale> (ring);
								ringMovie.duration = 0.15f;
								ringMovie.from = new Vector3 (0.1f, 0.1f);
								ringMovie.delay = 0f;
								ringMovie.to = new Vector3 (1, 1);
								ringMovie.ResetToBeginning ();
								ringMovie.PlayForward ();
				
								for (int i=0; i<posArr.Count; i++) {
										ItemBox box = posArr [i];
										box.gameObject.SetActive (true);
										TweenPosition tp = MovieUtils.getComponent<TweenPosition> (box.gameObject);
										tp.duration = 0.15f;
										tp.to = box.transform.localPosition;
										// Each box starts 450 units to the left; the delay
										// 0.1*i+0.1 starts box 0 at 0.1 seconds and box 2 at 0.3
										// seconds.
										tp.from = new Vector3 (box.transform.localPosition.x - 450, box.transform.localPosition.y);
										tp.delay = 0.1f * i + 0.1f;
										tp.ResetToBeginning ();
										tp.PlayForward ();
										// Only the last box's slide sets moving, so with no items
										// the panel needs taps to close.
										if (i == posArr.Count - 1) {
												EventDelegate.Set (tp.onFinished, delegate() {
														moving = 3;
												}
												);
										}
								}
						}
						);
				}
				);
		}
		
		void showItem (string resStr)
		{
				List<ItemInfo> iminfo = ResInfo.str2itemList (resStr);
				// All boxes are hidden first so that boxes from an earlier, longer reward do not
				// stay visible.
				for (int i=0; i<itemList.Count; i++) {
						ItemBox item = (ItemBox)itemList [i];
						item.gameObject.SetActive (false);
				}
				for (int i=0; i<iminfo.Count; i++) {
						// At most six items are shown; any beyond the box count are dropped.
						if (i >= itemList.Count) {
								break;
						}
						ItemBox item = (ItemBox)itemList [i];
						item.show (iminfo [i]);
						item.gameObject.SetActive (true);
						UILabel label = (UILabel)labelList [i];
						label.text = ItemConstants.getColorNameByQuality (iminfo [i]);
						// Equipment names get "+" and the item's prams, e.g. "+5".
						if (iminfo [i].baseInfo.type == ItemInfo.TypeEquip) {
								label.text += "+" + iminfo [i].prams;
						}
				}
				grid.Reposition ();
		}
}
