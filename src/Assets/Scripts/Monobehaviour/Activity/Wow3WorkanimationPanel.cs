/*
 * On Awake, slides itembar1 in from the left in two chained tweens: from x -926 to -28 over 0.2 s,
 * then from -28 to the origin over 0.3 s. The second tween is started from the first one's finish
 * callback.
 */
using System;
using UnityEngine;

public class Wow3WorkanimationPanel : BaseMonoBehaviour
{

	public GameObject itembar1;

	void Awake() {
		show();
	}

	public void show()
	{
		
		showPosMovie(itembar1, new Vector3(-926, 0, 0), new Vector3(-28, 0, 0), 0.2f, 0f, delegate {
			showPosMovie(itembar1, new Vector3(-28, 0, 0), Vector3.zero, 0.3f, 0f, delegate {
				
			});
		});

	}
	private void showPosMovie(GameObject image, Vector3 v1, Vector3 v2, float duration, float delay, Action callback = null)
	{
		image.transform.localPosition = v1;
		image.SetActive(true);
		TweenPosition tw = MovieUtils.getComponent<TweenPosition>(image);
		tw.delay = delay;
		tw.duration = duration;
		tw.from = v1;
		tw.to = v2;
		tw.ResetToBeginning();
		tw.PlayForward();
		// Both stages reuse the same TweenPosition, so clearing onFinished drops the earlier
		// stage's callback and stops the chain from firing again. The empty delegate in stage two
		// is not null, so it is still added.
		tw.onFinished.Clear();
		if (callback != null)
		{
			EventDelegate.Add(tw.onFinished, delegate {
				callback();
			});
		}
	}
}
