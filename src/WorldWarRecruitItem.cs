/*
 * Shows one recruited troop row: a WorldWarArmySlider and a fire button. show passes the troop
 * data to the slider. The fire button asks for confirmation and, if confirmed, sends a dismiss
 * command built from the slider's current values.
 */
using UnityEngine;
using LitJson;

public class WorldWarRecruitItem : BaseMonoBehaviour {

	private WorldWarArmySlider slider;
	private GameObject fireBtn;
		
	private bool initAwake = false;

	private void Awake () {
		
		if(initAwake){
			return;
		}
		
		slider = transform.FindChild("sliderItem").GetComponent<WorldWarArmySlider>();
		fireBtn = transform.FindChild("fireBtn").gameObject;
			
		UIEventListener.Get(fireBtn).onClick = onClick;
		
		initAwake = true;
	}

	private void onClick(GameObject go){
		
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == fireBtn)
        {
        	// The level, name and count are read from the slider when the button is clicked, so
        	// the dialog reflects the current slider count.
        	Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format("确定将 Lv{0}{1}: {2} 解雇吗?",slider.wi_info.level, slider.wm_info.name, slider.num), 
        	            (bool yes) => {
            	            if(yes){
		                        JsonData data = new JsonData();
		                        // The payload is level and count joined by a colon. For example,
		                        // level 3 with 20 troops gives "3:20".
		                        data["data"] = slider.wi_info.level + ":" + slider.num;
		                        Socket.Send(CMD.WorldWar_dismiss, data);
            	            }
		                }, 0);
        }
	}
	
	/// <summary>
	/// type and maxNum go to the slider unchanged. maxNum defaults to 0 when omitted.
	/// </summary>
	public void show(wow_troop_info wiInfo, wow_troop_multi wmInfo, int type, int maxNum = 0){
		
		if(!initAwake){
			Awake();
		}

		gameObject.SetActive(true);
		slider.show(wiInfo, wmInfo, type, maxNum);
	}
}
