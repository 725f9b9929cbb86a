/*
 * Shows the rune loadout of one fighting hero: four rune slots, tip markers, summed attribute
 * bonuses and rune suit effects, and opens a rune list when a slot is clicked. Start binds the
 * four add buttons and fills two zero-valued hash tables. OnEnable and show fill the formation
 * items, and show picks the first hero in the fight list through showSelectInfo. A
 * WorldWar_setRune socket reply, handled only while the panel is enabled, refreshes rune data and
 * tips, reruns OnrefreshDown and hides the list. OnrefreshDown rebuilds the whole slot, bonus and
 * suit display for _selectInfo from Data.worldwarrune and the cache tables.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using LitJson;

public class RuneSetPanel : BaseMonoBehaviour
{
		/// <summary>
		/// One view per slot: entry i shows slot key (i + 1) of the hero's rune JSON, and each
		/// entry must have the children RuneImg (with child Sprite), AddImg, FuMo/FuMoValue and
		/// JinHuaValue.
		/// </summary>
		public GameObject[] heroRuneMsg;
		/// <summary>
		/// Entry k - 1 is shown when the selected hero's tip list contains slot number k.
		/// </summary>
		public GameObject[] tipSigns;
		public GameObject addRune1;
		public GameObject addRune2;
		public GameObject addRune3;
		public GameObject addRune4;
		public UILabel fightAdd;
		//已镶嵌符文加成
		public Transform runeGroup1;
		public Transform runeGroup2;
		//符文属性加成
		public Transform proAddTran;
		public RuneListPanel runeListPanel;
		public BaseAvatar avatar;
		private HeroInfo _selectInfo;
		/// <summary>
		/// Slot number 1 to 4 of the add button last clicked.
		/// </summary>
		private int runeShape;
		//符文属性加成 用于显示界面
		private Hashtable upValueHash;
		//符文属性加成 用于计算战力
		private Hashtable ecmValueHash;

		//===================================
		public UILabel heroNameTxt;
		public UILabel AddTxt;
		public UILabel ZuheTxt;
		private void Start ()
		{
				// All four add buttons share one handler, which tells them apart by comparing the
				// sender with each field.
				UIEventListener.Get(addRune1).onClick = OnClicked;
				UIEventListener.Get(addRune2).onClick = OnClicked;
				UIEventListener.Get(addRune3).onClick = OnClicked;
				UIEventListener.Get(addRune4).onClick = OnClicked;
				AddTxt.text = Manager.Language.GetString ("RuneSetPanel.AddTxt");
				ZuheTxt.text = Manager.Language.GetString ("RuneSetPanel.ZuheTxt");
				fightAdd.transform.parent.GetComponent<UILabel> ().text = Manager.Language.GetString ("RunePanel.addGradeTxt");
				heroNameTxt.gameObject.SetActive (false);
				// Both tables hold the same eight keys; OnrefreshDown only adds to keys already
				// present here, so a property under any other name is left out of the totals.
				upValueHash = new Hashtable ();
				upValueHash.Add ("hp", 0);
				upValueHash.Add ("atk", 0);
				upValueHash.Add ("def", 0);
				upValueHash.Add ("speed", 0);
				upValueHash.Add ("hit", 0);
				upValueHash.Add ("dodge", 0);
				upValueHash.Add ("crit", 0);
				upValueHash.Add ("tenacity", 0);
				ecmValueHash = new Hashtable ();
				ecmValueHash.Add ("hp", 0);
				ecmValueHash.Add ("atk", 0);
				ecmValueHash.Add ("def", 0);
				ecmValueHash.Add ("speed", 0);
				ecmValueHash.Add ("hit", 0);
				ecmValueHash.Add ("dodge", 0);
				ecmValueHash.Add ("crit", 0);
				ecmValueHash.Add ("tenacity", 0);
		}

		private void OnClicked (GameObject go)
		{
				// With no runes owned, a dialog is shown instead of the list; confirming it closes
				// the rune panel and opens the workshop panel.
				if (Data.worldwarrune.runeList.Count == 0) {
						Dialog.show (Manager.Language.GetString ("DialogDefaultTitle"), Manager.Language.GetString ("RuneSetPanel.noRune"), delegate (bool yes) {

							if (yes) {
							
										main.hideRunePanel ();
										main.showWorkShopPanel ();
							
							}


							
						}, 0, Manager.Language.GetString ("BtnGoto"));
						return;
				}

				// The list gets the slot number and whatever hero is selected at the moment.
				if (addRune1 == go) {
						runeShape = 1;
						runeListPanel.show (1, _selectInfo);
				} else if (addRune2 == go) {
						runeShape = 2;
						runeListPanel.show (2, _selectInfo);
				} else if (addRune3 == go) {
						runeShape = 3;
						runeListPanel.show (3, _selectInfo);
				} else if (addRune4 == go) {
						runeShape = 4;
						runeListPanel.show (4, _selectInfo);
				}
		}

		private void OnEnable ()
		{
				// Formation items are found by the path bg/FormationItemN, so the hierarchy must
				// contain FormationItem1 to FormationItem15; each gets a back-reference to this
				// panel.
				for (var i = 1; i <= 15; i++) {
						var item = transform.FindChild ("bg/FormationItem" + i).gameObject;
						var heroUpItem = item.GetComponent<HeroUpItem> ();
						heroUpItem.runeSetPanel = this;
						heroUpItem.show (i);
				}
				// Registered here and removed in OnDisable, so replies that arrive while the panel
				// is hidden are not handled.
				if (Socket) {
						Socket.addCallBack (CMD.WorldWar_setRune, OnSetRune);
				}
		}

		private void OnDisable ()
		{
				if (Socket) {
						Socket.removeCallBack (CMD.WorldWar_setRune, OnSetRune);
				}
		}


		private void OnSetRune (JsonData msg)
		{
				
				// The hero rune hash is refreshed before the tips are rechecked and before
				// OnrefreshDown reads it, so the redraw shows the new loadout.
				Data.worldwarrune.RefreshHeroRuneHash (msg ["data"]);
				Data.worldwarrune.CheckRuneTipList ();
				refreshTip ();
				//更新主界面符文提示状态
				main._worldWarPanel.checkRuneTips ();

				OnrefreshDown ();
				// id is the rune that was just set; oldid comes only when a rune is replaced,
				// otherwise 0 is passed on.
				int sysId = (int)msg ["data"] ["id"];
				int oldSysId = 0;
				if (((IDictionary)msg ["data"]).Contains ("oldid")) {
						oldSysId = (int)msg ["data"] ["oldid"];
				}
				runeListPanel.refreshRuneInfo (sysId, oldSysId);

				runeListPanel.gameObject.SetActive (false);
		}

		private void refreshTip ()
		{
				// Each item rechecks its own tip marker against runeTipList.
				Debug.Log ("count......................." + Data.worldwarrune.runeTipList.Count);
				for (var i = 1; i <= 15; i++) {
						var item = transform.FindChild ("bg/FormationItem" + i).gameObject;
						var heroUpItem = item.GetComponent<HeroUpItem> ();
						heroUpItem.checkRuneTip ();
				}
		}

		public void show ()
		{
				Data.worldwarrune.CheckRuneTipList ();
				int fightCount = Data.role.fight_max;
				var fightList = Data.hero.fightList;
				// An empty or null fight list returns before anything is drawn, leaving the
				// previous display.
				if (fightList == null || fightList.Count == 0) {
						return;
				}
				bool first = true;
				// The fight list is indexed from 1 up to fight_max; empty positions are passed as
				// null, and the first filled position becomes the selected hero.
				for (int index = 1; index <= fightCount; index++) {
						var item = transform.FindChild ("bg/FormationItem" + index).gameObject;
						var heroUpItem = item.GetComponent<HeroUpItem> ();
						HeroInfo heroInfo = null;
						if (fightList [index] != null) {
								heroInfo = (HeroInfo)fightList [index];
								if (first) {
										first = false;
										showSelectInfo (heroInfo);
								}
						}
						heroUpItem.show (heroInfo, true);
						heroUpItem.hideTip ();
				}

				refreshTip ();
		}

		/// <summary>
		/// Clears the selection highlight on the first fight_max formation items.
		/// </summary>
		public void hideSelect ()
		{
				var fightCount = Data.role.fight_max;
				for (var index = 1; index <= fightCount; index++) {
						var item = transform.FindChild ("bg/FormationItem" + index).gameObject;
						var heroUpItem = item.GetComponent<HeroUpItem> ();
						heroUpItem.hideSelect ();
				}
		}

		public void showSelectInfo (HeroInfo info)
		{
				// Stores the hero, shows its name, model and rune_cpi, then redraws the rune
				// details.
				_selectInfo = info;
				if (!GlobalTools.isBanshu) {
						heroNameTxt.text = HeroConstants.getHeroName (info.name, (int)info.quality);
				} else {
						heroNameTxt.text = HeroConstants.getHeroName (info.name, (int)info.quality);
				}

				avatar.show (_selectInfo.mod);
				fightAdd.text = _selectInfo.rune_cpi.ToString ();
				OnrefreshDown ();
		}

		private void OnrefreshDown ()
		{
				if (_selectInfo == null) {
						return;
				}

				// Swaps in the fight list entry with the same pid, so data replaced after a server
				// update is used; if no entry matches, the old object stays.
				for (int i = 1; i <= Data.role.fight_max; i++) {
						if (Data.hero.fightList [i] != null && _selectInfo.pid == ((HeroInfo)Data.hero.fightList [i]).pid) {
								_selectInfo = (HeroInfo)Data.hero.fightList [i];
								break;
						}
				}

				// The tip list is keyed by pid and holds slot numbers; for example [2, 4] shows
				// tipSigns[1] and tipSigns[3] and hides the rest.
				if (Data.worldwarrune.runeTipList.ContainsKey (_selectInfo.pid)) {
						ArrayList arr = Data.worldwarrune.runeTipList [_selectInfo.pid];
						for (var tipCount = 1; tipCount<tipSigns.Length + 1; tipCount++) {
								tipSigns [tipCount - 1].SetActive (arr.IndexOf (tipCount) != -1);
						}
				} else {
						for (var tipCount =0; tipCount<tipSigns.Length; tipCount++) {
								tipSigns [tipCount].SetActive (false);
						}
				}

				// While heroRuneHash is empty the whole redraw is skipped, including bonuses,
				// suits and fightAdd.
				if (Data.worldwarrune.heroRuneHash.Count != 0) {
						// heroRune is null when the hero has no entry; every slot then shows its
						// add icon and no bonuses are summed.
						JsonData heroRune = (JsonData)Data.worldwarrune.heroRuneHash [_selectInfo.pid];	
						for (var i = 0; i < heroRuneMsg.Length; i++) {
								UISprite runeIcon = heroRuneMsg [i].transform.FindChild ("RuneImg").GetComponent<UISprite> ();
								UISprite runeBg = runeIcon.transform.FindChild ("Sprite").GetComponent<UISprite> ();
								GameObject addIcon = heroRuneMsg [i].transform.FindChild ("AddImg").gameObject;
								UILabel xuliEn = heroRuneMsg [i].transform.FindChild ("FuMo/FuMoValue").GetComponent<UILabel> ();
								UILabel jinhuaNum = heroRuneMsg [i].transform.FindChild ("JinHuaValue").GetComponent<UILabel> ();
								if (heroRune != null && ((IDictionary)heroRune).Contains ((i + 1).ToString ())) {
										// A filled slot shows the icon and background from the
										// rune cache row, enchant as "current/max" with the max
										// taken from the enchant table by quality, and upgrade as
										// "+N".
										int runeId = Convert.ToInt32 (heroRune [(i + 1).ToString ()].ToString ());
										WorldWarRuneData.RuneInfo info = Data.worldwarrune.GetRuneInfoById (runeId);
										wow_rune_info runeInfoCache = (wow_rune_info)Cache.WowRuneInfoList [info.sysid];
										runeIcon.gameObject.SetActive (true);
										runeIcon.spriteName = (string)runeInfoCache.icon_2.ToString ();
										runeBg.spriteName = (string)runeInfoCache.icon_1.ToString ();
										runeBg.MakePixelPerfect ();
										addIcon.SetActive (false);
										wow_rune_enchant runeEn = (wow_rune_enchant)Cache.WowRuneEnchantList [runeInfoCache.quality];
										xuliEn.text = string.Format ("{0}/{1}", info.enchant, runeEn.enchant_num);
										jinhuaNum.text = "+" + info.upgrade;
										xuliEn.transform.parent.gameObject.SetActive (true);
										jinhuaNum.gameObject.SetActive (true);
								} else {
										runeIcon.gameObject.SetActive (false);
										addIcon.SetActive (true);
										xuliEn.transform.parent.gameObject.SetActive (false);
										jinhuaNum.gameObject.SetActive (false);
								}
						}

						// Reset on every redraw so totals from a previously selected hero don't
						// carry over.
						upValueHash ["hp"] = 0;
						upValueHash ["atk"] = 0;
						upValueHash ["def"] = 0;
						upValueHash ["speed"] = 0;
						upValueHash ["hit"] = 0;
						upValueHash ["dodge"] = 0;
						upValueHash ["crit"] = 0;
						upValueHash ["tenacity"] = 0;
						ecmValueHash ["hp"] = 0;
						ecmValueHash ["atk"] = 0;
						ecmValueHash ["def"] = 0;
						ecmValueHash ["speed"] = 0;
						ecmValueHash ["hit"] = 0;
						ecmValueHash ["dodge"] = 0;
						ecmValueHash ["crit"] = 0;
						ecmValueHash ["tenacity"] = 0;


				  

						if (heroRune != null) {

								// Always checks slot keys "1" to "4", whatever the length of
								// heroRuneMsg.
								for (int i = 0; i < 4; i++) {
										if (((IDictionary)heroRune).Contains ((i + 1).ToString ())) {
												int runeId = Convert.ToInt32 (heroRune [(i + 1).ToString ()].ToString ());
												WorldWarRuneData.RuneInfo info = Data.worldwarrune.GetRuneInfoById (runeId);
												// Extra properties add flat values into ecmValueHash
												// by property name.
												if (info.pro_ex != null) {
														Hashtable runeProHash = Data.worldwarrune.GetRuneProHash (info.pro_ex);
														IDictionaryEnumerator enumerator = runeProHash.GetEnumerator ();
														while (enumerator.MoveNext()) {
																WorldWarRuneData.RunePro pro = (WorldWarRuneData.RunePro)enumerator.Value;
																if (ecmValueHash.Contains (pro.prop)) {
																		var ecmValue = Convert.ToInt32 (ecmValueHash [pro.prop].ToString ());
																		ecmValue += pro.value;
																		ecmValueHash [pro.prop] = ecmValue;
																}
														}
												}

												wow_rune_info runeInfoCache = (wow_rune_info)Cache.WowRuneInfoList [info.sysid];
												string[] keys = new string[]{runeInfoCache.main_property,
			                                runeInfoCache.affiliated_property_1,
			                                runeInfoCache.affiliated_property_2,
			                                runeInfoCache.affiliated_property_3,
			                                runeInfoCache.affiliated_property_4,
			                                runeInfoCache.affiliated_property_5};

												//符文进化加成
												wow_rune_evolution runeEnCache = (wow_rune_evolution)Cache.WowRuneEvolutionList [info.upgrade];
												// attrAdd is 1 plus the evolution table's effect
												// divided by 100 for the rune's upgrade level; with
												// a multiplier of 1.5 a value of 7 gives
												// CeilToInt(10.5) = 11.
												float attrAdd = 1;
												if (runeEnCache != null) {
														attrAdd += runeEnCache.effect / 100;
												}
												for (var key = 0; key < keys.Length; key++) {
														// A property string counts only if splitting on '_'
														// and ':' gives exactly three parts: the name, a
														// middle part that is not read, and the value;
														// "atk_a:12" adds ceil(12 * attrAdd) to atk, while
														// an empty string gives one part and is skipped.
														var runePro = keys [key].Split (new char[]{'_',':'});
														if (runePro.Length != 3) {
																continue;
														}
														if (upValueHash.Contains (runePro [0])) {
																var value = Convert.ToInt32 (upValueHash [runePro [0]].ToString ());
																value += Mathf.CeilToInt (int.Parse (runePro [2]) * attrAdd);
																upValueHash [runePro [0]] = value;
														}
												}
										}

								}
						}


						// Each row's second child is named after the property key; the Key label
						// is localized as Equip.prop.<name>, UpValue shows the percentage sum and
						// EcmValue shows the flat sum.
						for (int i=0; i<proAddTran.childCount; i++) {
								var tran = proAddTran.GetChild (i);
								var proTran = tran.GetChild (1);
								var name = proTran.name;

								tran.FindChild ("Key").GetComponent<UILabel> ().text = Manager.Language.GetString (string.Format ("Equip.prop.{0}", name));
								if (upValueHash.Contains (name)) {
										proTran.FindChild ("UpValue").GetComponent<UILabel> ().text = string.Format ("+{0}%", upValueHash [name]);
								}
								if (ecmValueHash.Contains (name)) {
										proTran.FindChild ("EcmValue").GetComponent<UILabel> ().text = string.Format (Manager.Language.GetString ("RuneSetPanel.proTran"), ecmValueHash [name]);
								}

						}
						 

						// rune_suit maps suit id to piece count; a count of 1 uses the first
						// effect and rate, any other count uses the second.
						if (_selectInfo.rune_suit != null) {
								IDictionary runeSuit = _selectInfo.rune_suit;
								IDictionaryEnumerator enumerator = runeSuit.GetEnumerator ();
								int groupCount = 0;
								while (enumerator.MoveNext()) {
										var suitId = Convert.ToInt32 (enumerator.Key.ToString ());
										var count = Convert.ToInt32 (enumerator.Value.ToString ());
										wow_rune_suit runeSuitcache = (wow_rune_suit)Data.Cache.WowRuneSuitList [suitId];
										string effectStr = string.Empty;
										string rateStr = string.Empty;
										if (count == 1) {
												effectStr = runeSuitcache.effect_1;
												rateStr = runeSuitcache.rate_1;
										} else {
												effectStr = runeSuitcache.effect_2;
												rateStr = runeSuitcache.rate_2;
										}
										// The effect must be "prop:value" and the rate must split
										// into three parts; any other shape leaves that tooltip
										// line empty.
										string[] effectData = effectStr.Split (new char[]{':'});
										string[] rateData = rateStr.Split (new char[]{'_',':'});
										string effect = string.Empty;
										string rate = string.Empty;
										if (effectData.Length == 2) {
												effect = string.Format ("{0}+{1}", Manager.Language.GetString (string.Format ("Equip.prop.{0}", effectData [0])), effectData [1]);
										}

										if (rateData.Length == 3) {
												rate = string.Format ("{0}+{1}%", Manager.Language.GetString (string.Format ("Equip.prop.{0}", rateData [0])), rateData [2]);
										}

										// The first suit fills runeGroup1 and every later one
										// overwrites runeGroup2, so at most two suits are shown;
										// effect and rate are declared inside the loop, so each
										// press handler shows its own suit's text.
										if (groupCount == 0) {
												runeGroup1.gameObject.SetActive (true);
												runeGroup1.GetComponent<UISprite> ().spriteName = runeSuitcache.icon.ToString ();
												runeGroup1.GetComponent<UISprite> ().MakePixelPerfect ();
												runeGroup1.FindChild ("Label").GetComponent<UILabel> ().text = (string)runeSuitcache.name;
												UIEventListener.Get (runeGroup1.gameObject).onPress = delegate (GameObject go, bool state) {
														if (state) {
																string tooltip = effect + "\n" + rate;
																UITooltip.Show (tooltip);
														} else {
																UITooltip.Hide ();
														}
												};
										} else {
												runeGroup2.gameObject.SetActive (true);
												runeGroup2.GetComponent<UISprite> ().spriteName = runeSuitcache.icon.ToString ();
												runeGroup2.GetComponent<UISprite> ().MakePixelPerfect ();
												runeGroup2.FindChild ("Label").GetComponent<UILabel> ().text = (string)runeSuitcache.name;
												UIEventListener.Get (runeGroup2.gameObject).onPress = delegate (GameObject go, bool state) {
														if (state) {
																string tooltip = effect + "\n" + rate;
																UITooltip.Show (tooltip);
														} else {
																UITooltip.Hide ();
														}
												};
										}
										groupCount++;
								}
								// With one suit the second group is hidden; a non-null but empty
								// dictionary leaves both groups as they were.
								if (groupCount == 1) {
										runeGroup2.gameObject.SetActive (false);
								}
						} else {
								runeGroup1.gameObject.SetActive (false);
								runeGroup2.gameObject.SetActive (false);
						}

						// Updated from the hero fetched again above, so it matches the new
						// loadout.
						fightAdd.text = _selectInfo.rune_cpi.ToString ();
				}

		}
}
