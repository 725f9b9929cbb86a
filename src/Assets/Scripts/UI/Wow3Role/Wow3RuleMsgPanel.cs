/*
 * Fills the title, time and description from the language table, and the scrolling message body
 * from the "wow_help" setting. show reloads that body each time, so it reflects the current cache.
 */
using UnityEngine;

public class Wow3RuleMsgPanel: BaseMonoBehaviour {

	UILabel titleTxt;
	UILabel timeTxt;
	UILabel descTxt;
	UILabel MsgTxt;
	
	void Awake() {
		InitPanel();
	}
	
	void InitPanel() {
		titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
		timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();
		descTxt = transform.FindChild("descTxt").GetComponent<UILabel>();
		MsgTxt = transform.FindChild("Scroll View/MsgTxt").GetComponent<UILabel>();

		// These caps set where each label wraps its text; the message body wraps at roughly twice
		// the description's width.
		descTxt.maxWidth = 296;
		MsgTxt.maxWidth = 568;
		
		titleTxt.text = Manager.Language.GetString("Wow3RuleMsgPanel.titleTxt");
		timeTxt.text = Manager.Language.GetString("Wow3RuleMsgPanel.timeTxt");
		descTxt.text = Manager.Language.GetString("Wow3RuleMsgPanel.descTxt");
		
		setting_info msgInfo = (setting_info)Cache.SettingInfo["wow_help"];
		MsgTxt.text = msgInfo.value;
	}
	
	public void show() {
		gameObject.SetActive(true);
		setting_info msgInfo = (setting_info)Cache.SettingInfo["wow_help"];
		MsgTxt.text = msgInfo.value;
	}
}
