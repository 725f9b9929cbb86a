/*
 * Test harness for Unity's Handheld full-screen movie player. Awake plays movie.mov once, and any
 * input cancels it. OnGUI then draws four buttons that replay the same file under different
 * FullScreenMovieControlMode values.
 */
using UnityEngine;
using System.Collections;

public class MovieShow : MonoBehaviour {
   public UITexture movie;
	void Awake () {
		StartCoroutine (CoroutinePlayMovie ());
	}

	public void OnEnable(){
	}

	protected IEnumerator CoroutinePlayMovie() {
            Handheld.PlayFullScreenMovie("movie.mov", Color.black, FullScreenMovieControlMode.CancelOnInput);

            // The "over" log runs two seconds after the coroutine resumes from the play call, so
            // it does not track when playback actually ends.
            yield return new WaitForSeconds(2);

			print("over");

	}

	void OnGUI() {
		if (GUI.Button(new Rect(20f, 10f, 200f, 50f), "PLAY ControlMode.CancelOnTouch")) {
			Handheld.PlayFullScreenMovie("movie.mov", Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
		if (GUI.Button(new Rect(20f, 90f, 200f, 25f), "PLAY ControlMode.Full")) {
			Handheld.PlayFullScreenMovie("movie.mov", Color.black, FullScreenMovieControlMode.Full);
		}
		if (GUI.Button(new Rect(20f, 170f, 200f, 25f), "PLAY ControlMode.Hidden")) {
			Handheld.PlayFullScreenMovie("movie.mov", Color.black, FullScreenMovieControlMode.Hidden);
		}
		if (GUI.Button(new Rect(20f, 250f, 200f, 25f), "PLAY ControlMode.Minimal")) {
			Handheld.PlayFullScreenMovie("movie.mov", Color.black, FullScreenMovieControlMode.Minimal);
		}
	}
}
