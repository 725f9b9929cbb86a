/*
 * Shows a policy window with two tabs, one for an exchange sub-panel and one for a migrate
 * sub-panel, and keeps only one visible at a time. Data.worldWar.exchange decides the layout: when
 * it equals 1, show selects the exchange tab, otherwise the migrate tab is selected and the
 * exchange tab's toggle is disabled. Clicking the locked exchange tab asks the player to confirm,
 * then sends them to the science panel through main.
 */
using UnityEngine;

public class Wow3PolicyPanel : BaseMonoBehaviour
{
	GameObject closeBtn;
	UILabel titleTxt;
	GameObject mBtn1;
	GameObject mBtn2;

	public Wow3ExchangePanel exchangePanel;
	public Wow3MigratePanel migratePanel;

	void Awake ()
	{
		InitPanel ();
	}

	void InitPanel ()
	{
		closeBtn = transform.FindChild ("closeBtn").gameObject;
		titleTxt = transform.FindChild ("titleTxt").GetComponent <UILabel> ();
		mBtn1 = transform.FindChild ("Scroll View/Grid/mBtn1").gameObject;
		mBtn2 = transform.FindChild ("Scroll View/Grid/mBtn2").gameObject;

		titleTxt.text = Manager.Language.GetString ("Wow3PolicyPanel.titleTxt");

		UIEventListener.Get (closeBtn).onClick = onMouseClick;
		UIEventListener.Get (mBtn1).onClick = onMouseClick;
		UIEventListener.Get (mBtn2).onClick = onMouseClick;
	}

	/// <summary>
	/// A single handler serves all three buttons and picks the branch by comparing the clicked
	/// object with the cached references.
	/// </summary>
	void onMouseClick (GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == closeBtn) {
			gameObject.SetActive (false);
			main.showWorldWarPanel ();
		} else if (go == mBtn1) {
			if (Data.worldWar.exchange == 1) {
				hideAllPanel ();
				exchangePanel.show ();
			} else {
				// Confirming closes this panel, reopens the world war panel and then jumps to the
				// science panel; cancelling leaves everything unchanged.
				Dialog.show (Manager.Language.GetString ("DialogDefaultTitle"), Manager.Language.GetString ("Wow3PolicyPanel.mBtn1"), (bool yes) => {
					if (yes) {
						gameObject.SetActive (false);
						main.showWorldWarPanel ();
						main.skip2Wow3SciencePanel (3, 29);
					}
				});
			}
		} else if (go == mBtn2) {
			hideAllPanel ();
			migratePanel.gameObject.SetActive (true);
		}
	}

	public void show ()
	{
		gameObject.SetActive (true);
		if (Data.worldWar.exchange == 1) {
			mBtn1.GetComponent <UIToggle> ().value = true;
			hideAllPanel ();
			exchangePanel.show ();
		} else {
			mBtn2.GetComponent <UIToggle> ().value = true;
			hideAllPanel ();
			migratePanel.gameObject.SetActive (true);
		}
		// This runs after the tab choice, so with exchange locked mBtn2 stays selected and mBtn1's
		// toggle stops responding.
		mBtn1.GetComponent <UIToggle> ().enabled = Data.worldWar.exchange == 1;
	}

	/// <summary>
	/// Called before either sub-panel is shown, so that only one is ever active.
	/// </summary>
	void hideAllPanel ()
	{
		exchangePanel.gameObject.SetActive (false);
		migratePanel.gameObject.SetActive (false);
	}
}
