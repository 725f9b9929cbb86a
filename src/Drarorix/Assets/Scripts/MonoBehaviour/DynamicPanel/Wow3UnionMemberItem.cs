/*
 * Displays one alliance member as a row. show copies the member record into the labels, picks a
 * rank badge from the member's pos, and turns the edit button on or off by comparing the viewer's
 * own alliance pos with the member's. Clicking the edit button records this row as the panel's
 * selectItem and opens its edit dialog. Clicking the go button centres the world war map on the
 * member's coordinates and switches to the world war panel.
 */
using System;
using UnityEngine;
using DG.Tweening;
public class Wow3UnionMemberItem : BaseMonoBehaviour {

		public UILabel forceTxt;
		public UILabel exploitTxt;
		public UILabel contributeTxt;
		public UILabel homeTxt;
		public UILabel locateTxt;

		public UILabel numberTxt;
		public UILabel nameTxt;

		private UILabel membTxt1;
		private UILabel membTxt2;
		private UILabel membTxt3;
		private UILabel membTxt4;
		private UILabel membTxt5;
		private UILabel iconTxt;
		private UILabel operationTxt;
		public UISprite icon;
		private UISprite icon1;
		public GameObject opreateBtn;
		public GameObject goBtn;

		public Wow3UnionMemberPanel panel;
		public WorldWarData.AllianceMemberInfo _info;
		public int timeIndex;
		public int totalIndex;
		
		void Awake()
		{
			// Each FindChild path must exist under this row, and opreateBtn must be assigned
			// before Awake, or GetComponent is called on null and throws.
			membTxt1 = transform.FindChild ("forceTxt/Label").GetComponent<UILabel> ();
			membTxt2 = transform.FindChild ("exploitTxt/Label").GetComponent<UILabel>();
			membTxt3 = transform.FindChild ("homeTxt/Label").GetComponent<UILabel>();
			membTxt4 = transform.FindChild ("contributeTxt/Label").GetComponent<UILabel>();
			membTxt5 = transform.FindChild ("locateTxt/Label").GetComponent<UILabel> ();
			icon1 = transform.FindChild ("icon1").GetComponent<UISprite>();
			iconTxt = transform.FindChild ("icon1/iconTxt").GetComponent<UILabel>();
			operationTxt = opreateBtn.transform.FindChild ("operationTxt").GetComponent<UILabel> ();
			membTxt1.text = Manager.Language.GetString ("Wow3UnionMemberItem.membTxt1");
			membTxt2.text = Manager.Language.GetString ("Wow3UnionMemberItem.membTxt2");
			membTxt3.text = Manager.Language.GetString ("Wow3UnionMemberItem.membTxt3");
			membTxt4.text = Manager.Language.GetString ("Wow3UnionMemberItem.membTxt4");
			membTxt5.text = Manager.Language.GetString ("Wow3UnionMemberItem.membTxt5");
			operationTxt.text = Manager.Language.GetString ("Wow3UnionEditPanel.titleTxt");
			// Both buttons share one handler, which tells them apart by comparing the clicked
			// object.
			UIEventListener.Get(opreateBtn).onClick = onClick;
			UIEventListener.Get (goBtn).onClick = onClick;
		}

		void onClick(GameObject go) {
				SoundUtils.PlaySFX(SoundUtils.effect.click);
				if (go == opreateBtn) {
						// Stored before the dialog opens so the panel keeps a reference to the row
						// being edited.
						panel.selectItem = this;
						panel.editPanel.show(_info.role_name, _info.pos);
				}

				if (goBtn == go) {
						main.showWorldWarPos(_info.x,_info.y);
						main.hideWow3UnionPanel();
						main.showWorldWarPanel();
				}
		}

		public void dyshow() {
				gameObject.SetActive (false);
		}

		public void show(WorldWarData.AllianceMemberInfo info) {
				// Reactivating first lets a row hidden by dyshow be filled and shown again.
				gameObject.SetActive(true);

				_info = info;
				forceTxt.text =  Convert.ToString(info.power);
				exploitTxt.text = string.Format(Manager.Language.GetString("Wow3UnionMemberItem.exploitTxt")+" {0}", Convert.ToString(info.exploit));
				wow_city_map cc = (wow_city_map)Cache.WowCityMapList[info.city];
				homeTxt.text =  string.Format("{0}",cc.name);
				// Two placeholders: total points first, then weekly points, each passed through
				// formatCount.
				contributeTxt.text = string.Format(Manager.Language.GetString("Wow3UnionMemberItem.contributeTxt"), StringUtil.formatCount(info.point),StringUtil.formatCount(info.week_point));
				locateTxt.text = string.Format("({0},{1})",info.x,info.y);
				numberTxt.text = info.server;
				nameTxt.text = info.role_name;
				Res.showHeadIcon(icon,info.mod,true);
				// pos 3 hides the badge. Values 1, 2, 4 and 5 each set their own text, and the
				// sprite object is named "1icon" for pos 1 and "2icon" for the other three.
				if (info.pos != 3) {
						iconTxt.gameObject.SetActive(true);
						icon1.gameObject.SetActive(true);
						switch (info.pos) {
						case 1 :
								iconTxt.text = Manager.Language.GetString ("Wow3UnionMemberItem.iconTxt1");
								icon1.name = 1 + "icon";
								break;
						case 2:
								iconTxt.text =Manager.Language.GetString ("Wow3UnionMemberItem.iconTxt2");
								icon1.name = 2 + "icon";
								break;
						case 4:
								iconTxt.text = Manager.Language.GetString ("Wow3UnionMemberItem.iconTxt3");
								icon1.name = 2 + "icon";
								break;
						case 5:
								iconTxt.text = Manager.Language.GetString ("Wow3UnionMemberItem.iconTxt4");
								icon1.name = 2 + "icon";
								break;
						default :
								break;
						}	
				} else {
						iconTxt.gameObject.SetActive(false);
						icon1.gameObject.SetActive(false);
				}
				// A viewer above 2 never gets the button. A viewer at 2 gets it only for members
				// above 2, so for a member at 4 but not for one at 1. A viewer at 1 gets it for
				// every member not at 1. Any other viewer value leaves the button as it was.
				if (Data.worldWar.allianceInfo.pos > 2) {
						opreateBtn.gameObject.SetActive (false);
				} else if (Data.worldWar.allianceInfo.pos == 2) {
						if (info.pos > 2) {
								opreateBtn.gameObject.SetActive (true);
						} else {
								opreateBtn.gameObject.SetActive (false);
						}

				} else if (Data.worldWar.allianceInfo.pos == 1) {
						if (info.pos != 1 ) {
					opreateBtn.gameObject.SetActive (true);
				} else {
					opreateBtn.gameObject.SetActive (false);
				}
		}
	}
}
