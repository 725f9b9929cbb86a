/*
 * Shows server push messages one at a time as a label scrolling right to left. Both showMsg
 * overloads append to a queue capped at ten, dropping the oldest, then call moveText. moveText
 * starts the next message only when none is playing. The tween's finish callback clears isPlaying
 * and calls moveText again, so the queue drains in order.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class PushMsgPanel : BaseMonoBehaviour
{
	public UILabel msgLabel;//滚动文本

	private ArrayList showList;

	private bool isPlaying;

	void Start()
	{
	}

	public void showMsg(JsonData msg)
	{
		if(showList == null)
			showList = new ArrayList();

		PushMsg info = Data.role.json2info<PushMsg>(msg);
		showList.Add(info);
		// Example: an eleventh queued message removes the first one.
		while(showList.Count > 10)
		{
			showList.RemoveAt(0);
		}
		moveText();
	}

	public void showMsg(PushMsg msgInfo)
	{
		if(showList == null)
			showList = new ArrayList();

		showList.Add(msgInfo);
		while(showList.Count > 10)
		{
			showList.RemoveAt(0);
		}
		moveText();
	}

	private void moveText()
	{
		if(isPlaying || showList.Count == 0)
		{
			gameObject.SetActive(showList.Count != 0);
			return;
		}

		PushMsg info = (PushMsg)showList[0];
		showList.RemoveAt(0);

		// A message whose menu does not match the open panel's name is dropped unseen, and the
		// next message is tried straight away.
		if(!string.IsNullOrEmpty(info.menu) && main.nowPanel && info.menu != main.nowPanel.name)
		{
			moveText();
			return;
		}

		gameObject.SetActive(true);
		msgLabel.text = info.msg;
		isPlaying = true;

		TweenPosition tween = MovieUtils.getComponent<TweenPosition>(msgLabel.gameObject);
		// Longer text scrolls longer: a width of 300 gives 5 + 300/60 = 10 seconds, after a 2
		// second delay.
		tween.duration = 5 + msgLabel.width / 60;
		tween.from = new Vector3(330f, msgLabel.transform.localPosition.y);
		tween.delay = 2f;
		// Ending at -330 minus the label width carries the whole label past the left edge.
		tween.to = new Vector3(-330 - msgLabel.width, msgLabel.transform.localPosition.y);
		tween.ResetToBeginning();
		tween.PlayForward();
		tween.onFinished.Clear();
		// Callbacks are cleared first and this one is added as one-shot, so each finish runs a
		// single moveText.
		EventDelegate.Add(tween.onFinished, () =>
		{
			isPlaying = false;
			moveText();
		}, true);
	}

	public class PushMsg
	{
		public string msg { get; set; }
		public string menu { get; set; }
	}
}
