/*
 * Lists the alliance members in a scroll view and lets the viewer sort them by power, jump to
 * their own row, or go back. show rebuilds one row per entry of Data.worldWar.allianceMemberList
 * and tallies members per pos into the shared position counters. onshow then refreshes those rows
 * in place by index, so show must run first. TopOn scrolls a chosen row to just below the top
 * edge, for the first row after show and for the viewer's row via infoBtn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Wow3UnionMemberPanel : BaseMonoBehaviour {
		public GameObject returnBtn;
		public GameObject infoBtn;
		public Wow3UnionMemberScrollView scrollView;
		public Wow3UnionPanel panel;
		public Wow3UnionEditPanel editPanel;

		public Wow3UnionMemberItem selectItem;

		public GameObject black;
		public GameObject selectListBtn;

		private List<Wow3UnionMemberItem> memberList;
		private Transform mytran;
		private Transform mytran1;
		public UICenterOnChild centerChild;
		private GameObject gird;
		public Transform memberIten;
		private Transform scrollPos;
		private UILabel myinfoTxt;
		private UILabel typeName;
		private UILabel selectLIst100Txt;
		private Transform member;

		void Awake() {
				myinfoTxt = transform.FindChild ("infoBtn/myinfoTxt").GetComponent<UILabel> ();
				typeName = transform.FindChild ("qualityType/typeName").GetComponent<UILabel> ();
				selectLIst100Txt = transform.FindChild ("qualityType/Grid/selectListBtn100/txt").GetComponent<UILabel>();
				myinfoTxt.text = Manager.Language.GetString ("Wow3UnionMemberPanel.myinfoTxt");
				typeName.text = Manager.Language.GetString ("Wow3UnionMemberPanel.typeName");
				selectLIst100Txt.text = Manager.Language.GetString ("Wow3UnionMemberItem.membTxt1");
				UIEventListener.Get(returnBtn).onClick = onClick;
				UIEventListener.Get(infoBtn).onClick = onClick;
				UIEventListener.Get (selectListBtn).onClick = onClick;
				UIEventListener.Get (transform.FindChild ("qualityType/selectBtn2").gameObject).onClick = QualityClick1;
				UIEventListener.Get (black).onClick = onClick;
				gird = transform.FindChild ("qualityType/Grid").gameObject;
		}

		void QualityClick1(GameObject button) {
				SoundUtils.PlaySFX(SoundUtils.effect.click);
				showOrHidePoplist();
		}

		void showOrHidePoplist() {
				black.SetActive(true);
				gird.SetActive(true);
		}

		void onClick(GameObject go) {
				SoundUtils.PlaySFX(SoundUtils.effect.click);
				if (go == returnBtn) {
						gameObject.SetActive(false);
						panel.unionmain.SetActive(true);
						GlobalTools.btn = true;
				} else if (go == infoBtn) {
						TopOn(mytran,0.15f);
				} else if (go == selectListBtn) {
						// Sorts the shared list in place, highest power first, so later
						// index-based refreshes in onshow follow this order.
						Data.worldWar.allianceMemberList.Sort(new MemberPowerCompare());
						scrollView.removeItems();
						memberList = new List<Wow3UnionMemberItem >();
						for (int i=0;i<Data.worldWar.allianceMemberList.Count;i++) {
								WorldWarData.AllianceMemberInfo info = Data.worldWar.allianceMemberList[i];
								GameObject item = scrollView.addItem(info);
								memberList.Add(item.GetComponent<Wow3UnionMemberItem>());
								// mytran holds the viewer's own row for the infoBtn scroll and is
								// set only when the viewer's uid is in the list.
								if (memberList[i]._info.uid == Data.role.uid) {
										mytran = memberList[i].transform;
								}
						}
						black.gameObject.SetActive (false);
						gird.gameObject.SetActive (false);
						scrollView.Reposition();
				} else if (go == black) {
						black.gameObject.SetActive (false);
						gird.gameObject.SetActive (false);
				}
		}
		
		int num;
		
		public void show() {
				gameObject.SetActive(true);
				memberList = new List<Wow3UnionMemberItem >();
				// Counters are zeroed before tallying: pos 2 feeds position1, 5 feeds position2
				// and 4 feeds position3.
				Data.worldWar.position1 = Data.worldWar.position2 = Data.worldWar.position3 = 0;
				scrollView.removeItems();
				for (int i=0;i<Data.worldWar.allianceMemberList.Count;i++) {
						WorldWarData.AllianceMemberInfo info = Data.worldWar.allianceMemberList[i];		
						GameObject item = scrollView.addItem(info);	
						switch (info.pos) {
						case 2:
								Data.worldWar.position1++;
								break;
						case 5:
								Data.worldWar.position2++;
								break;
						case 4:
								Data.worldWar.position3++;
								break;
						}
						memberList.Add(item.GetComponent<Wow3UnionMemberItem>());
						 if (memberList[i]._info.uid == Data.role.uid) {
								 mytran = memberList[i].transform;
						 }

						// The first row is scrolled to the top after 0.2 seconds, once Reposition
						// below has laid out the grid.
						if (i == 0) {
								mytran1 = memberList[i].transform;
								Invoke("showtran",0.2f);
						}
				}
				scrollView.Reposition();
				// num counts visible rows, and onshow lowers it as it hides them.
				num = memberList.Count;
		}

		public void onshow(int _count,string uid) {
				gameObject.SetActive (true);
				Data.worldWar.position1 = Data.worldWar.position2 = Data.worldWar.position3 = 0;
				for (int i=0;i<Data.worldWar.allianceMemberList.Count;i++) {
						WorldWarData.AllianceMemberInfo info = Data.worldWar.allianceMemberList[i];
						// Row i gets entry i, so memberList must hold at least as many rows as the
						// list has entries.
						memberList[i].show(info);
						switch (info.pos) {
						case 2:
								Data.worldWar.position1++;
								break;
						case 5:
								Data.worldWar.position2++;
								break;
						case 4:
								Data.worldWar.position3++;
								break;
						}
				}
				// With 10 rows and 9 entries, rows 0 to 8 are refilled, row 9 is hidden and num
				// becomes 9.
				if (_count == 1) {
						memberList [num-1].dyshow ();
						num--;
				}
		}

		public void showtran() {
				TopOn(mytran1,0.15f);
		}

		void TopOn(Transform tran,float delta)
		{
				UIScrollView panel = scrollView.GetComponent<UIScrollView>();
				Transform t = panel.panel.cachedTransform;
				Vector3[] corners = panel.panel.worldCorners;
				// The target point sits at the panel's horizontal centre, delta world units below
				// its top edge, where corners 0 and 2 are bottom-left and top-right.
				Vector3 pos = new Vector3( (corners[2] + corners[0]).x * 0.5f, corners[2].y -delta );//计算的一个中点坐标
				// The row's offset from the target point is measured in panel-local space, and any
				// axis the view cannot scroll is zeroed.
				Vector3 offset = t.InverseTransformPoint(tran.position) - t.InverseTransformPoint(pos);
				
				if (!panel.canMoveHorizontally) offset.x = 0f;
				if (!panel.canMoveVertically) offset.y = 0f;
				
				offset.z = 0f;
				SpringPanel.Begin(panel.panel.cachedGameObject, t.localPosition - offset, 8f);
		}

		class MemberPowerCompare : IComparer<WorldWarData.AllianceMemberInfo> {
				public int Compare(WorldWarData.AllianceMemberInfo x,WorldWarData.AllianceMemberInfo y) {
						// Sorts by descending power: x at 500 and y at 800 give 300, a positive
						// result, so x sorts after y.
						return y.power - x.power;
				}
		}
}
