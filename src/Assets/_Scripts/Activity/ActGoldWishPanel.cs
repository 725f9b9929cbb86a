/*
 * Runs the gold wish wheel: a ring of reward slots, two rows of blinking lights and a wish button.
 * show fills the slots and starts the idle blink. A wish is sent at once when no cost is set, or
 * after a diamond confirmation. The reply names the winning slot and switches to a faster blink.
 * It then starts Movie, which lights the slots in turn, slows near the end, stops on the winner
 * and shows the reward. Wishing ends once wish_num reaches 10.
 */
using UnityEngine;
using System.Collections.Generic;
using static Debuger;

public class ActGoldWishPanel : BaseMonoBehaviour {
	private UILabel titleTxt;
	private UILabel bgTxt;
	private UILabel wishTxt;
	private UILabel freeTxt;
	public GameObject wishBtn;
	public UILabel needTxt;
	public Transform items;

	public Transform Grid1;
	public Transform Grid2;
	private List<GameObject> lightList1;
	private List<GameObject> lightList2;

	private List<ActGoldWishItem> itemList;

	/// <summary>
	/// Each fade lasts half of dur; it starts at 0.15 seconds and grows while the wheel slows down.
	/// </summary>
	private float dur = 0.15f;
	private int wishId;
	private ActGoldWishItem wishItem;
	/// <summary>
	/// per_wishItem is the slot four places before the winner; nowItem is the slot lit right now.
	/// </summary>
	private ActGoldWishItem per_wishItem;
	private ActGoldWishItem nowItem;
	private bool canFind;
	private int count;

	//闪烁背景
	private int countLight1;
	private int countLight2;

	private bool initAwake;

	void Awake() {
		titleTxt = transform.FindChild ("titleTxt").GetComponent <UILabel >();
		bgTxt = transform.FindChild ("bg/Label1").GetComponent <UILabel >();
		wishTxt = transform.FindChild ("wishBtn/Label").GetComponent <UILabel >();
		freeTxt = transform.FindChild ("freeTxt").GetComponent <UILabel >();
		titleTxt.text = Manager.Language.GetString ("ActGoldWishPanel.titleTxt");
		bgTxt.text = Manager.Language.GetString ("ActGoldWishPanel.bgTxt");
		wishTxt.text = Manager.Language.GetString ("ActGoldWishPanel.wishTxt");
		freeTxt.text = Manager.Language.GetString ("ActGoldWishPanel.freeTxt");

		if (initAwake) {
			return;
		}

		itemList = new List<ActGoldWishItem> ();
		lightList1 = new List<GameObject> ();
		lightList2 = new List<GameObject> ();
		for (int i = 1; i <= items.childCount; i++) {
			ActGoldWishItem item = items.Find (string.Format ("item{0}", i)).GetComponent<ActGoldWishItem> ();
			itemList.Add (item);
		}

		for (int i = 1; i <= Grid1.childCount; i++) {
			GameObject light1 = Grid1.Find (string.Format ("Sprite{0}", i)).gameObject;
			GameObject light2 = Grid2.Find (string.Format ("Sprite{0}", i)).gameObject;
			lightList1.Add (light1);
			lightList2.Add (light2);
		}

		UIEventListener.Get (wishBtn).onClick = onClick;

		initAwake = true;
	}


	/// <summary>
	/// Lights every sprite in both rows except the one at countLight1, which cycles 0 to 5, so a
	/// dark gap walks along six lights; Grid2 needs as many sprites as Grid1.
	/// </summary>
	private void normalFlash() {
		for (int j = 0; j < lightList1.Count; j++) {
			lightList1 [j].gameObject.SetActive (true);
			lightList2 [j].gameObject.SetActive (true);
		}
		lightList1 [countLight1].gameObject.SetActive (false);
		lightList2 [countLight1].gameObject.SetActive (false);
		if (countLight1 == 5) {
			countLight1 = 0;
		} else {
			countLight1++;
		}
	}


	/// <summary>
	/// With countLight2 = 0 it darkens lights 0, 2, 4 and lights 5, 3, 1; with 1 it darkens 1, 3, 5
	/// and lights 4, 2, 0, so the two halves swap on each tick.
	/// </summary>
	void wishFlash() {
		for (int j = 0; j < 3; j++) {
			lightList1 [countLight2 + j * 2].gameObject.SetActive (false);
			lightList1 [5 - (countLight2 + j * 2)].gameObject.SetActive (true);
			lightList2 [countLight2 + j * 2].gameObject.SetActive (false);
			lightList2 [5 - (countLight2 + j * 2)].gameObject.SetActive (true);
		}
		if (countLight2 == 1) {
			countLight2 = 0;
		} else {
			countLight2++;
		}
	}

	private void onClick(GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == wishBtn) {
			// A null wish_req means the next wish is free and goes out without a dialog.
			if (Data.activity.goldSign.wish_req != null) {
				DiamondsDialog.show (Manager.Language.GetString ("DialogDefaultTitle"), string.Format(Manager.Language.GetString ("ActGoldWishPanel.DiamondsDialog"), ResInfo.str2item(Data.activity.goldSign.wish_req).num), Data.checkDiamondsTip (DiamondsTip.ActGoldSignWish), (boo, check) => {
					if (boo) {
						Socket.Send (CMD.ActGoldSign_wish, null, null);
						if (check) {
							Data.addDiamondsTip (DiamondsTip.ActGoldSignWish);
						}
					}
				});
			} else {
				Socket.Send (CMD.ActGoldSign_wish, null, null);
			}
		}
	}

	private void OnEnable(){
		if (Socket) {
			Socket.addCallBack (CMD.ActGoldSign_wish, OnWish);
		}
	}

	private void OnDisable(){
		if (Socket) {
			Socket.removeCallBack (CMD.ActGoldSign_wish, OnWish);
		}
	}

	private void OnWish(LitJson.JsonData msg) {
		// The reply gives the winning slot id, the new wish count and the cost of the next wish,
		// stored before the animation starts.
		wishId = (int)msg ["data"] ["id"];
		int num = (int)msg ["data"] ["num"];
		string req = msg ["data"] ["req"].ToString ();
		Data.activity.goldSign.wish_num = num;
		Data.activity.goldSign.wish_req = req;
		// The idle blink stops before the fast one starts so they don't fight over the same
		// lights; the button stays disabled until the spin ends.
		CancelInvoke ("normalFlash");
		countLight2 = 0;
		InvokeRepeating ("wishFlash", 0.0f, 0.07f);
		wishBtn.GetComponent<UIButton> ().isEnabled = false;
		if (Data.activity.goldSign.wish_num >= 10) {
			needTxt.transform.Find ("Sprite").gameObject.SetActive (false);
			needTxt.text = Manager.Language.GetString ("ActGoldWishPanel.needTxt");
		} else {
			needTxt.text = string.Format (Manager.Language.GetString ("ActGoldWishPanel.needTxt1"),ResInfo.str2item (Data.activity.goldSign.wish_req).num);
		}
		Movie ();
	}

	public void show() {
		if (!initAwake) {
			Awake ();
		}

		this.gameObject.SetActive (true);
		// At 10 wishes the button is disabled and the cost label becomes the finished text with
		// its icon hidden.
		wishBtn.GetComponent<UIButton> ().isEnabled = Data.activity.goldSign.wish_num < 10;
		needTxt.text = string.Format (Manager.Language.GetString ("ActGoldWishPanel.needTxt1"),Data.activity.goldSign.wish_req == null ? 0 : ResInfo.str2item (Data.activity.goldSign.wish_req).num);
		if (Data.activity.goldSign.wish_num >= 10) {
			needTxt.transform.Find ("Sprite").gameObject.SetActive (false);
			needTxt.text = Manager.Language.GetString ("ActGoldWishPanel.needTxt");
		}
		// Slots get 1-based indexes in list order, which the spin relies on; wishList must not be
		// longer than itemList.
		for (int i = 0; i < Data.activity.goldSign.wishList.Count; i++) {
			ActivityData.GoldSignWish info = Data.activity.goldSign.wishList [i];
			itemList [i].show (info, i + 1);
			itemList [i].light.SetActive (false);
		}

		wishItem = null;
		per_wishItem = null;
		nowItem = itemList [0];
		nowItem.light.GetComponent<UIWidget> ().alpha = 1;
		nowItem.light.SetActive (true);
		countLight1 = 0;
		InvokeRepeating ("normalFlash", 0.0f, 0.1f);
	}

	public void Movie() {
		// A later spin starts from the slot where the previous one stopped.
		if (wishItem != null) {
			nowItem = wishItem;
		}
		for (int i = 0; i < itemList.Count; i++) {
			if (itemList [i]._info.id == wishId) {
				wishItem = itemList [i];
			}
		}
		// perNum is the slot four before the winner, wrapping over 10: winner 7 gives 3, winner 2
		// gives 8, winner 4 gives 10.
		int perNum = wishItem._index - 4 > 0 ? wishItem._index - 4 : 10 + (wishItem._index - 4);
		for (int j = 0; j < itemList.Count; j++) {
			if (itemList [j]._index == perNum) {
				per_wishItem = itemList [j];
			}
		}
		showAlphaMovie ();
	}



	private void showAlphaMovie() {
		count++;
		nowItem.light.GetComponent<UIWidget>().alpha = 0;
		nowItem.light.SetActive (true);
		TweenAlpha ta = MovieUtils.getComponent<TweenAlpha> (nowItem.light);
		//设置到达终点的时间
		ta.delay = 0f;
		ta.duration = dur*0.5f;
		//初始值和终值
		ta.from = 0.0f;
		ta.to = 1.0f;
		ta.animationCurve=new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.8f, 0, 1), new Keyframe(1, 1.0f));
		ta.ResetToBeginning ();

		ta.PlayForward ();

		// Handlers are cleared before adding because the same TweenAlpha is reused on every step.
		ta.onFinished.Clear();
		EventDelegate.Add(ta.onFinished, () => {
			// Stopping happens after a fade-in, so the winner stays lit; the spin state is then
			// reset for the next wish.
			if (canFind && nowItem == wishItem) {
				BaseMonoBehaviour.main.awardGivePanel.show (wishItem._info.res, true);
				wishItem._info.done = 1;
				wishItem.show (wishItem._info,wishItem._index);
				wishBtn.GetComponent<UIButton> ().isEnabled = Data.activity.goldSign.wish_num < 10;
				CancelInvoke ("wishFlash");
				countLight1 = 0;
				InvokeRepeating ("normalFlash", 0.0f, 0.1f);
				canFind = false;
				dur = 0.15f;
				count = 0;
				return;
			}
			nowItem.light.GetComponent<UIWidget>().alpha = 1;
			ta.delay = 0f;
			ta.duration = dur*0.5f;
			ta.from = 1.0f;
			ta.to = 0f;
			ta.animationCurve=new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.2f, 1, 0), new Keyframe(1, 1.0f));
			ta.ResetToBeginning ();

			ta.PlayForward ();
			ta.onFinished.Clear();
			EventDelegate.Add(ta.onFinished, () => {
				nowItem.light.SetActive (false);
				// After more than 15 fade-ins, reaching the slot four before the winner allows
				// stopping. From then on each step is 0.15 s longer: the next three slots take
				// 0.3, 0.45 and 0.6 s, and the winner's dur is 0.75 s.
				if (count > 15) {
					if (nowItem == per_wishItem) {
						canFind = true;
					}
				}
				if (canFind) {
					dur = dur+0.15f;
				}
				// _index is 1-based, so itemList[_index] is the next slot; slot 10 wraps to the
				// first.
				if (nowItem._index == 10) {
					nowItem = itemList [0];
				} else {
					nowItem = itemList [nowItem._index];
				}
					showAlphaMovie ();
			}, true);
		}, true);
	}
}
