/*
 * A panel that only changes its own visibility: hide, show, or flip the current activeSelf state.
 */
using UnityEngine;

public class ChallegePanel : MonoBehaviour {
    public UIButton firendBtn, arenaBtn, bossBtn, leagueBtn;
	// Use this for initialization
	void Start () {
	
	}
    public void hidePanel()
    {
        gameObject.SetActive(false);
    }
    public void showPanel()
    {
        gameObject.SetActive(true);
    }
    public void showOrHide()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}
