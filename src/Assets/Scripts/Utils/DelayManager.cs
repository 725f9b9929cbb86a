/*
 * Runs a callback after a delay in seconds through a coroutine, notifying the finish callback
 * first.
 */
using UnityEngine;
using System.Collections;

public class DelayCaller:MonoBehaviour
{

	public string ID;
	public DelayManager.DelayedFn fn;
	public DelayManager.CallerFinishCallBack onFinishCallBack;
	

	public void addDelay (float t, DelayManager.DelayedFn fn)
	{
		this.fn = fn;
		StartCoroutine(execWithParam (t, fn));
	}

	IEnumerator execWithParam(float t, DelayManager.DelayedFn fn)
	{
		yield return new WaitForSeconds(t);
		// This must be assigned before the delay ends.
		onFinishCallBack(this);
		fn();
	}

}
