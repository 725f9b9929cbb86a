/*
 * Animates a tutorial hand along a fixed path a set number of times, then calls the callback given
 * to showGuide. Each finished tween either restarts the move or ends the guide.
 */
using UnityEngine;
using System;

public class GuideMovie1 : MonoBehaviour {

	public GameObject hand;

	private int nowCount = 0;
	/// <summary>
	/// The hand makes its move twice before the end callback fires.
	/// </summary>
	private const int maxCount = 2;

	private Action callback;

	public void showGuide(Action endBack){
		this.gameObject.SetActive (true);
		callback = endBack;

		// The counter is reset, so calling showGuide again replays both moves.
		nowCount = 0;
		showMoveHand ();
	}

	void showMoveHand(){
		nowCount ++;
		TweenPosition tp = MovieUtils.getComponent<TweenPosition> (hand);
		tp.duration = 2;
		tp.from = new Vector3 (-167, -361);
		tp.delay = 0;
		tp.to = new Vector3 ( 18 , -143 );
		tp.ResetToBeginning ();
		tp.PlayForward ();
		//调用结束回调
		tp.onFinished.Clear();
		// The final true registers the handler as one-shot, which is why each run adds a fresh
		// one.
		EventDelegate.Add(tp.onFinished, delegate(){
			if (nowCount < maxCount) {
				showMoveHand ();
			} else {
				if (callback != null) {
					callback ();
				}
			}
		}, true);
	}

}
