/*
 * Shows one troop row in the world-war panel: the leader's name, the troop count, a state label
 * and icon, a coordinate or countdown, and up to three action buttons. Awake caches the child
 * widgets and routes all buttons to one click handler. One show overload fills the row from a
 * war-list entry and keeps it in _info for the countdown and the commands. The other fills it from
 * a map line, hides the buttons and asks the server for the hero name, handled by onPath until
 * OnDisable unregisters it. Each button asks for confirmation and then sends a command carrying
 * the troop id.
 */
using UnityEngine;
using DG.Tweening;
using LitJson;

public class WorldWarBackItem : BaseMonoBehaviour
{

		private BaseAvatar avatar;
		private UILabel heroNameTxt;
		private UILabel troopTxt;
		private UILabel stateTxt;
		private UILabel timeTxt;
		private UILabel toTxt;

		private UISprite stateSp;


		private GameObject backBtn;
		private UILabel backTxt;
		private GameObject quickBtn;
		private UILabel quickTxt;
		private GameObject homeBtn;
		private UILabel homeTxt;

		private UILabel refTxt;

		//=====================================================[⬇ other]
		public WorldWarPanel worldWarPanel;

		public WorldWarData.WarListInfo _info;

		private void Awake ()
		{
				InitPanel ();
		}

		private void OnDisable ()
		{
				// Skips removal when Socket evaluates false, mirroring the guarded add in
				// show(LineInfo).
				if (Socket) {

						Socket.removeCallBack (CMD.WorldWar_pathInfo, onPath);
				}
		}

		/// <summary>
		/// Reply to the request sent by show(LineInfo); it replaces the empty name set there with
		/// the role name and quality from the reply's data object.
		/// </summary>
		private void onPath (JsonData msg)
		{
				string roleName = msg ["data"] ["role_name"].ToString ();
				int quality = (int)msg ["data"] ["quality"];
				heroNameTxt.text = HeroConstants.getHeroName (roleName, quality);
		}

		/// <summary>
		/// Every path must match the prefab's child hierarchy, or the chained GetComponent call
		/// fails. The home caption set here may later be overwritten by show.
		/// </summary>
		private void InitPanel ()
		{
				avatar = transform.FindChild ("Avatar").GetComponent<BaseAvatar> ();
				heroNameTxt = transform.FindChild ("heroNameTxt").GetComponent<UILabel> ();
				troopTxt = transform.FindChild ("troopTxt").GetComponent<UILabel> ();
				stateTxt = transform.FindChild ("stateTxt").GetComponent<UILabel> ();
				timeTxt = transform.FindChild ("timeTxt").GetComponent<UILabel> ();
				toTxt = transform.FindChild ("toTxt").GetComponent<UILabel> ();
				stateSp = transform.FindChild ("stateSp").GetComponent<UISprite> ();

				backBtn = transform.FindChild ("backBtn").gameObject;
				backTxt = transform.FindChild ("backBtn/backTxt").GetComponent<UILabel> ();
				quickBtn = transform.FindChild ("quickBtn").gameObject;
				quickTxt = transform.FindChild ("quickBtn/quickTxt").GetComponent<UILabel> ();
				homeBtn = transform.FindChild ("homeBtn").gameObject;
				homeTxt = transform.FindChild ("homeBtn/homeTxt").GetComponent<UILabel> ();

				backTxt.text = Manager.Language.GetString ("WorldWarBackItem.backTxt");
				quickTxt.text = Manager.Language.GetString ("WorldWarBackItem.quickTxt");
				homeTxt.text = Manager.Language.GetString ("WorldWarBackItem.homeTxt");

				UIEventListener.Get (backBtn).onClick = onMouseClick;
				UIEventListener.Get (quickBtn).onClick = onMouseClick;
				UIEventListener.Get (homeBtn).onClick = onMouseClick;


		}

		/// <summary>
		/// The three buttons share this handler and are told apart by comparing the clicked object
		/// with the cached references.
		/// </summary>
		private void onMouseClick (GameObject go)
		{
				SoundUtils.PlaySFX (SoundUtils.effect.click);

				if (backBtn == go) {
						// State 2 gets its own confirmation text. Every other state gets a text
						// built from the wow_back_cd setting divided by 60 with integer division,
						// so 300 gives 5 and 90 gives 1.
						if (_info.state == 2) {

								Dialog.show (Manager.Language.GetString ("DialogDefaultTitle"), Manager.Language.GetString ("WorldWarBackItem.backBtn.tip"), delegate(bool yes) {
										if (yes) {
												JsonData jd = new JsonData ();
												jd ["troop"] = _info.id;
												Socket.Send (CMD.WorldWar_back, jd);
										}
								}, 0, Manager.Language.GetString ("WorldWarBackItem.backTxt"), Manager.Language.GetString ("BtnCancel"));
						} else {

								setting_info backSetting = (setting_info)Cache.SettingInfo ["wow_back_cd"];
								int len = System.Convert.ToInt32 (backSetting.value) / 60;
								Dialog.show (Manager.Language.GetString ("DialogDefaultTitle"), string.Format (Manager.Language.GetString ("WorldWarBackItem.backBtn.tip1"), len), delegate(bool yes) {
										if (yes) {
												JsonData jd = new JsonData ();
												jd ["troop"] = _info.id;
												Socket.Send (CMD.WorldWar_back, jd);
										}
								}, 0, Manager.Language.GetString ("WorldWarBackItem.backTxt"), Manager.Language.GetString ("BtnCancel"));

						}

				} else if (quickBtn == go) {

						// The cost shown comes from the wow_back_immediately_cost setting. When
						// the player ticks the check box, addDiamondsTip records it so that the
						// same tip can be read back through checkDiamondsTip next time.
						setting_info costSetting = (setting_info)Cache.SettingInfo ["wow_back_immediately_cost"];
						DiamondsDialog.show (Manager.Language.GetString ("DialogDefaultTitle"), string.Format (Manager.Language.GetString ("WorldWarBackItem.quickBtn.tip"), costSetting.value), Data.checkDiamondsTip (DiamondsTip.Wow3QuickBack)
								, delegate(bool boo, bool check) {
										if (boo) {
												//停止地图滚动
												worldWarPanel.map.group.transform.DOKill ();

												JsonData jd = new JsonData ();
												jd ["troop"] = _info.id;
												// This flag marks the paid instant return; otherwise
												// it is the same command the back button sends.
												jd ["urgent"] = 1;
												Socket.Send (CMD.WorldWar_back, jd);
												if (check) {
														Data.addDiamondsTip (DiamondsTip.Wow3QuickBack);
												}

										}
								}, null);

				} else if (homeBtn == go) {

						// Unlike the other two buttons, this one sends the retreat command rather
						// than the back command.
						Dialog.show (Manager.Language.GetString ("DialogDefaultTitle"), Manager.Language.GetString ("WorldWarBackItem.homeBtn.tip"), delegate(bool yes) {
								if (yes) {
										JsonData jd = new JsonData ();
										jd ["troop"] = _info.id;
										Socket.Send (CMD.WorldWar_retreat, jd);
								}
						}, 0, null);
				}
		}


		/// <summary>
		/// Always shows state 2 with a hidden troop count. The from coordinates go in timeTxt and
		/// the to coordinates in toTxt. The name stays empty until onPath runs.
		/// </summary>
		public void show (WorldWarData.LineInfo info)
		{
				heroNameTxt.text = string.Empty;
				stateTxt.text = Manager.Language.GetString ("Wow3TroopState.2");
				troopTxt.text = string.Format ("{0} {1}", Manager.Language.GetString ("Wow3ArmyPanel.troopsTxt"), "???");
				toTxt.gameObject.SetActive (true);
				timeTxt.text = string.Format ("({0}, {1})", info.fx, info.fy);
				toTxt.text = string.Format ("({0}, {1})", info.tx, info.ty);

				// An empty model falls back to a fixed default model name.
				if (string.IsNullOrEmpty (info.model)) {
						avatar.show ("zhongjiaqishi");
				} else {
						avatar.show (info.model);

				}
				backBtn.SetActive (false);
				quickBtn.SetActive (false);
				homeBtn.SetActive (false);

				if (Socket) {
						Socket.addCallBack (CMD.WorldWar_pathInfo, onPath);
				}

				// The server's answer to this request reaches onPath through the callback
				// registered just above.
				JsonData jd = new JsonData ();
				jd ["id"] = info.id;
				Socket.Send (CMD.WorldWar_pathInfo, jd);
		}

		public void show (WorldWarData.WarListInfo info)
		{
				// A null entry leaves the row and _info unchanged.
				if (info == null) {
						return;
				}
				_info = info;

				// This writes side 1 onto the shared entry itself, so a side of 0 is treated as
				// side 1 for the troop count and buttons.
				if (info.side == 0) {
						info.side = 1;
				}

				// After the loop, leaderHero is the hero with a matching pid. If none matches it
				// is the last hero in the list, and if the list is empty it is null. It is read
				// only when leader is nonzero.
				HeroInfo leaderHero = null;
				for (int i=0; i<Data.hero.heroList.Count; i++) {
						leaderHero = (HeroInfo)Data.hero.heroList [i];
						if (leaderHero.pid == info.leader) {
								break;
						}
				}

				toTxt.gameObject.SetActive (false);
				refTxt = null;
				if (info.leader != 0) {
						heroNameTxt.text = HeroConstants.getHeroName (leaderHero.name, (int)leaderHero.quality);
						troopTxt.text = string.Format ("{0} {1}", Manager.Language.GetString ("Wow3ArmyPanel.troopsTxt"), StringUtil.formatCount (info.num));
						avatar.show (leaderHero.mod);

				} else {
						heroNameTxt.text = HeroConstants.getHeroName (info.role_name, info.quality);
						if (info.side == 1) {
								// The troop count is shown only for side 1; other sides see "???".
								troopTxt.text = string.Format ("{0} {1}", Manager.Language.GetString ("Wow3ArmyPanel.troopsTxt"), StringUtil.formatCount (info.num));
						} else {
								troopTxt.text = string.Format ("{0} {1}", Manager.Language.GetString ("Wow3ArmyPanel.troopsTxt"), "???");
						}
						avatar.show (info.mod);
				}

				switch (info.state) {
				case 0:
						// State 0 with place 0 gets no label here; its timeTxt is driven by the
						// countdown below instead.
						if (info.place != 0) {
								stateTxt.text = Manager.Language.GetString ("Wow3WarList.State.0");

								timeTxt.text = string.Format ("({0},{1})", _info.x, _info.y);

								stateSp.spriteName = "Garrison";
						}
						
						break;
				case 1:
						stateTxt.text = Manager.Language.GetString ("Wow3WarList.State.1");
						stateSp.spriteName = "rapid march";
						break;
				case 2:
						stateTxt.text = Manager.Language.GetString ("Wow3WarList.State.2");
						stateSp.spriteName = "attack a city";
						break;
				case 3:
						stateTxt.text = Manager.Language.GetString ("Wow3WarList.State.3");
						stateSp.spriteName = "rapid march";
						break;
				case 4:
						stateTxt.text = Manager.Language.GetString ("Wow3WarList.State.4");
						stateSp.spriteName = "hoarding1x";
						break;
				case 5:
						stateTxt.text = Manager.Language.GetString ("Wow3WarList.State.5");
						stateSp.spriteName = "Garrison";
						break;
				default:
						stateSp.spriteName = string.Empty;
						break;
				}
				// Cancelling first keeps a reused row from running two timers. The countdown runs
				// in every case except state 0 with a nonzero place, where timeTxt holds the
				// coordinates.
				CancelInvoke ("reduceTime");
				if (info.state != 0 || info.place == 0) {
						reduceTime ();
						InvokeRepeating ("reduceTime", 1f, 1f);
				}

				// Buttons appear only for side 1, and their conditions never overlap. Back shows
				// for any state other than 0, 3 or 5. Quick shows for state 3. Home shows for
				// state 0 with a nonzero place, or for state 5.
				backBtn.SetActive (info.state != 3
						&& info.state != 0
						&& info.state != 5
						&& info.side == 1);
				quickBtn.SetActive (info.state == 3 && info.side == 1);
				homeBtn.SetActive (((info.state == 0 && info.place != 0)			
						|| info.state == 5)
						&& info.side == 1);

				if (info.state == 0) {
						homeTxt.text = Manager.Language.GetString ("WorldWarBackItem.homeTxt");
				} else if (info.state == 5) {
						homeTxt.text = Manager.Language.GetString ("WorldWarBackItem.homeTxt.2");
				}
		}


		private void reduceTime ()
		{
				// For example, expire 1000 and local_time 940 give 60, which is formatted and
				// shown. Once the difference goes negative, zeros are shown and the repeating
				// invoke stops itself.
				int dTime = _info.expire - Data.role.local_time;
				if (dTime >= 0) {
						timeTxt.text = StringUtil.timeFormat (dTime);
				} else {

						timeTxt.text = "00:00:00";	
						CancelInvoke ("reduceTime");


				}
		}

}
