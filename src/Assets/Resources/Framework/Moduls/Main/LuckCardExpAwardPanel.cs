/*
 * Animates a reward reveal between two side items and a grid of item boxes. show fills the boxes
 * from resource strings and calls OpenMovie, which for type 1 or 2 slides the matching item aside
 * and hides the other. It also spreads the two side buttons and widens the black strip, while
 * colliders stay off until the animation ends. Clicking the enabled side button runs CloseMovie
 * with the same type, which reverses the motion and deactivates the panel when done. All tweens
 * here use showTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class LuckCardExpAwardPanel : BaseMonoBehaviour {
	public GameObject explorePanel;
	public GameObject tenItem;
	public GameObject onceItem;
	public GameObject rightBtn;
	public GameObject leftBtn;
	public GameObject black;
	public UIGrid Grid;
	/// <summary>
	/// Filled in Awake with one box per child of Grid, taken from children named ItemBox1, ItemBox2
	/// and so on.
	/// </summary>
	List<ItemBox> boxList;
	/// <summary>
	/// Length in seconds of every tween in OpenMovie and CloseMovie.
	/// </summary>
	float showTime = 0.3f;
	public void Awake()
	{
		boxList = new List<ItemBox>();
		for (int i = 0; i < Grid.transform.childCount; i++)
		{
			// Boxes are looked up by name, not by child index, so list order follows the number in
			// the name rather than the hierarchy order.
			ItemBox itemBox = Grid.transform.Find(string.Format("ItemBox{0}", (i+1))).GetComponent<ItemBox>();
			boxList.Add(itemBox);
			itemBox.gameObject.SetActive(false);
		}

		UIEventListener.Get(rightBtn).onClick = onClick;
		UIEventListener.Get(leftBtn).onClick = onClick;
	}

	void onClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == rightBtn) {
			// Right closes as type 2 and left as type 1. After OpenMovie, only the button matching
			// the opening type has its collider on.
			this.CloseMovie(2);
		} else if (go == leftBtn) {
			this.CloseMovie(1);
		}
	}

	public void show(int type,List<string> reslist){
		gameObject.SetActive (true);
		Grid.gameObject.SetActive (false);
		// Input is blocked while the opening plays; the one-shot handler in OpenMovie turns the
		// colliders back on.
		rightBtn.GetComponent<BoxCollider> ().enabled = false;
		leftBtn.GetComponent<BoxCollider> ().enabled = false;
		onceItem.GetComponent<BoxCollider> ().enabled = false;
		tenItem.GetComponent<BoxCollider> ().enabled = false;
		for (int i = 0; i < boxList.Count; i++) {
			boxList[i].gameObject.SetActive(false);
		}
		// Entries in reslist map to boxes by index; boxes past the end of the list stay hidden.
		for (int i = 0; i < reslist.Count; i++) {
			ItemInfo item = ResInfo.str2item(reslist[i]);
			boxList[i].show(item,true);
			boxList[i].gameObject.SetActive(true);
		}
		OpenMovie (type);

	}
	private void OpenMovie(int type)
	{
		if (type == 1) {
			// Type 1 hides the ten item, slides the single item from x -140 to 200 and places the
			// grid at x -67.
			tenItem.gameObject.SetActive(false);
			onceItem.transform.localPosition = new Vector3 (-140f, 31f, 0f);
			Grid.transform.localPosition = new Vector3 (-67f, 31f, 0f);
			TweenPosition tp = MovieUtils.getComponent<TweenPosition>(onceItem);
			tp.delay = 0;
			tp.duration = showTime;
			tp.from = new Vector3 (-140f, 31f, 0f);
			tp.to = new Vector3 (200f, 31f, 0f);
			tp.ResetToBeginning();
			tp.PlayForward();
		} else if (type == 2) {
			// Type 2 mirrors type 1: it hides the single item, slides the ten item from x 140 to
			// -200 and places the grid at x 67.
			onceItem.gameObject.SetActive(false);
			tenItem.transform.localPosition = new Vector3 (140f, 31f, 0f);
			Grid.transform.localPosition = new Vector3 (67f, 31f, 0f);
			TweenPosition tp = MovieUtils.getComponent<TweenPosition>(tenItem);
			tp.delay = 0;
			tp.duration = showTime;
			tp.from = new Vector3 (140f, 31f, 0f);
			tp.to = new Vector3 (-200f, 31f, 0f);
			tp.ResetToBeginning();
			tp.PlayForward();
		}
		rightBtn.transform.localPosition = new Vector3 (27f, 35f, 0f);
		leftBtn.transform.localPosition = new Vector3 (-27f, 35f, 0f);
		// The black object starts narrow on x only and widens to full width together with the
		// button slide.
		black.transform.localScale = new Vector3 (0.1f, 1f, 1f);

		// The side buttons spread from x ±27 to ±260 over the same time.
		TweenPosition tp1 = MovieUtils.getComponent<TweenPosition>(rightBtn);
		tp1.delay = 0;
		tp1.duration = showTime;
		tp1.from = new Vector3 (27f, 35f, 0f);
		tp1.to = new Vector3 (260f, 35f, 0f);
		tp1.ResetToBeginning();
		tp1.PlayForward();
		TweenPosition tp2 = MovieUtils.getComponent<TweenPosition>(leftBtn);
		tp2.delay = 0;
		tp2.duration = showTime;
		tp2.from = new Vector3 (-27f, 35f, 0f);
		tp2.to = new Vector3 (-260f, 35f, 0f);
		tp2.ResetToBeginning();
		tp2.PlayForward();
		TweenScale ts = MovieUtils.getComponent<TweenScale>(black);
		ts.delay = 0;
		ts.duration = showTime;
		ts.from = new Vector3(0.1f, 1f, 1f);
		ts.to = new Vector3(1f, 1f, 1f);
		ts.ResetToBeginning();
		ts.PlayForward();
		// One-shot finish handler. For type 2 only the right button becomes clickable, for type 1
		// only the left, and for any other type neither. The grid is shown and laid out only now,
		// after the motion ends.
		EventDelegate.Add(ts.onFinished, () => {
			rightBtn.GetComponent<BoxCollider>().enabled = (type == 2);
			leftBtn.GetComponent<BoxCollider>().enabled = (type == 1);
			onceItem.GetComponent<BoxCollider>().enabled = true;
			tenItem.GetComponent<BoxCollider>().enabled = true;
			Grid.gameObject.SetActive(true);
			Grid.Reposition ();
		}, true);
	}
	private void CloseMovie(int type)
	{
		// The grid and every collider are off during the closing animation; the finish handler
		// restores them.
		Grid.gameObject.SetActive (false);
		rightBtn.GetComponent<BoxCollider> ().enabled = false;
		leftBtn.GetComponent<BoxCollider> ().enabled = false;
		onceItem.GetComponent<BoxCollider> ().enabled = false;
		tenItem.GetComponent<BoxCollider> ().enabled = false;
		if (type == 1) {
			// Each branch runs its opening slide backwards; for example, type 1 moves the single
			// item from x 200 back to -140.
			onceItem.transform.localPosition = new Vector3 (200f, 31f, 0f);
			Grid.transform.localPosition = new Vector3 (-67f, 31f, 0f);
			TweenPosition tp = MovieUtils.getComponent<TweenPosition>(onceItem);
			tp.delay = 0;
			tp.duration = showTime;
			tp.from = new Vector3 (200f, 31f, 0f);
			tp.to = new Vector3 (-140f, 31f, 0f);
			tp.ResetToBeginning();
			tp.PlayForward();
		} else if (type == 2) {
			tenItem.transform.localPosition = new Vector3 (-200f, 31f, 0f);
			Grid.transform.localPosition = new Vector3 (67f, 31f, 0f);
			TweenPosition tp = MovieUtils.getComponent<TweenPosition>(tenItem);
			tp.delay = 0;
			tp.duration = showTime;
			tp.from = new Vector3 (-200f, 31f, 0f);
			tp.to = new Vector3 (140f, 31f, 0f);
			tp.ResetToBeginning();
			tp.PlayForward();
		}
		rightBtn.transform.localPosition = new Vector3 (27f, 35f, 0f);
		leftBtn.transform.localPosition = new Vector3 (-27f, 35f, 0f);
		black.transform.localScale = new Vector3 (0.1f, 1f, 1f);
		
		// The buttons slide back inward from ±260 to ±27 while the black strip narrows again.
		TweenPosition tp1 = MovieUtils.getComponent<TweenPosition>(rightBtn);
		tp1.delay = 0;
		tp1.duration = showTime;
		tp1.from = new Vector3 (260f, 35f, 0f);
		tp1.to = new Vector3 (27f, 35f, 0f);
		tp1.ResetToBeginning();
		tp1.PlayForward();
		TweenPosition tp2 = MovieUtils.getComponent<TweenPosition>(leftBtn);
		tp2.delay = 0;
		tp2.duration = showTime;
		tp2.from = new Vector3 (-260f, 35f, 0f);
		tp2.to = new Vector3 (-27f, 35f, 0f);
		tp2.ResetToBeginning();
		tp2.PlayForward();
		TweenScale ts = MovieUtils.getComponent<TweenScale>(black);
		ts.delay = 0;
		ts.duration = showTime;
		ts.from = new Vector3(1f, 1f, 1f);
		ts.to = new Vector3(0.1f, 1f, 1f);
		ts.ResetToBeginning();
		ts.PlayForward();
		// Both side items are made active again, undoing the hide done by OpenMovie, before the
		// panel deactivates itself.
		EventDelegate.Add(ts.onFinished, () => {
			rightBtn.GetComponent<BoxCollider>().enabled = (type == 2);
			leftBtn.GetComponent<BoxCollider>().enabled = (type == 1);
			onceItem.gameObject.SetActive(true);
			tenItem.gameObject.SetActive(true);
			onceItem.GetComponent<BoxCollider>().enabled = true;
			tenItem.GetComponent<BoxCollider>().enabled = true;
			this.gameObject.SetActive(false);
		}, true);
	}
}
