/*
 * Copies text to the Android clipboard by calling a static copy method through the current Unity
 * activity.
 */
using UnityEngine;

public class ClipboardTools
{
	
	public static void CopyToClipboard(string input)
	{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.CallStatic("copy", jo, input);
				}    
			}
		}
}
