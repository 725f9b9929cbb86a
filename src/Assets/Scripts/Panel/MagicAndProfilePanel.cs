/*
 * Hub screen with a back button that returns to the index panel and a profile button that opens
 * the player's own info; while enabled it binds guide step 900014 to the back button.
 */
using LitJson;
using UnityEngine;

public class MagicAndProfilePanel : BaseMonoBehaviour {

	public GameObject backBtn;
	public GameObject profileBtn;

	// Use this for initialization
	void Awake () {
		UIEventListener.Get(backBtn).onClick = onClick;
		UIEventListener.Get(profileBtn.gameObject).onClick = onClick;
	}

	void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);

		if (backBtn == go){
			main.hideMagicAndProfile();
			main.showIndexPanel();

		} else if (profileBtn == go){

			main.showPlayerInfoPanel(Data.role.uid);

		}
	}
	public void OnEnable(){
		if (Socket){
			main.gameGuide.bind(backBtn, 900014, Vector2.zero, GuideManager.Dir.UP);
		}
	}
	public void OnDisable(){
		if (Socket){
			main.gameGuide.unbind(backBtn, 0);
		}
	}
}
