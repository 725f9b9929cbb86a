/*
 * While enabled, requests the hero list from the server. On each reply it reloads hero data and
 * redraws the awake list if that is active, or otherwise the formation view if that is active.
 * OnEnable registers the callback and OnDisable removes it.
 */
using UnityEngine;
using LitJson;

public class HerosShowPanel : BaseMonoBehaviour
{
	public GameObject awakeBtn;
	public GameObject formationBtn;
	public GameObject returnBtn;

	public NewFormationPanel formation;
	public HeroAwakeList awakelist;

	public void OnEnable ()
	{
		if (Socket != null) {
			// Registered before the send, so the reply finds a handler.
			Socket.addCallBack(CMD.RoleHero_getHeros,callBack);
			Socket.Send(CMD.RoleHero_getHeros, null, null);
		}

	}

	void callBack (JsonData msg)
	{

		Data.hero.initData (msg ["data"]);
		Data.hero.init ();

		if (awakelist.gameObject.activeSelf) {
			awakelist.show ();
		} else if (formation.gameObject.activeSelf) {
			formation.show ();
		}

	}

	public void OnDisable ()
	{
		if (Socket != null) {
			Socket.removeCallBack (CMD.RoleHero_getHeros, callBack);
		}
	}

	void Awake ()
	{
		UIEventListener.Get(returnBtn).onClick=ButtonClick;
	}

	private void ButtonClick (GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if (awakeBtn == go) {
			showAwake ();
		} else if (formationBtn == go) {
			showFormation ();
		} else if (go==returnBtn) {
			main.showIndexPanel();
		}
	}

	private void showFormation ()
	{


	}

	private void showAwake ()
	{
	}
}
