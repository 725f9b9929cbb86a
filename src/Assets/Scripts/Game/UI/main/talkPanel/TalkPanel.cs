/*
 * Story dialogue box. show splits a script on | into lines of the form speaker#model#text,
 * optionally followed by #button label, and the OK button steps through them with showTalk. After
 * the last line it runs the callback once and closes. The OK button stays disabled until the
 * avatar panel finishes and calls showTalk for the first line. When Data.mystery.isGuide is set,
 * enabling and disabling the panel each advance the guide step.
 */
using UnityEngine;
using System.Collections;
using System;
/// <summary>
/// 剧情对话框
/// </summary>
public class TalkPanel : BaseMonoBehaviour {

	public AvatarPanel avatarPanel;
	public UILabel talkTxt;
	public UIButton okBtn;
	public GameObject black;
	public HeroBox hero;
	public UILabel nameTxt;
    public UILabel btnTxt;
	private string[] _info;
	private int count;
	private Action callback;

	public void Awake(){
		UIEventListener.Get(okBtn.gameObject).onClick = onClick;
		okBtn.gameObject.SetActive (false);
		talkTxt.supportEncoding = true;
		UIEventListener.Get (black).onClick = onClick;
	}

	public void OnDisable(){
		if (Data.mystery.isGuide) {
			main.gameGuide.unbind (okBtn.gameObject);
			main.gameGuide.showGuide (++Data.mystery.nowGuide);
		}
	}

	public void OnEnable(){
		if (Data.mystery.isGuide) {
			main.gameGuide.bind (okBtn.gameObject, new ArrayList(){17007}, Vector2.zero, GuideManager.Dir.UP, true);
			main.gameGuide.showGuide (++Data.mystery.nowGuide);
		}
	}

	private void onClick(GameObject go){
        SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (okBtn.gameObject == go) {
			// count has already moved past the shown line, so with three lines the fourth click
			// runs the callback.
			if (count < _info.Length) {
				showTalk ();
			} else {
				if (callback != null) {
					callback ();
					// Cleared after use so the callback cannot run twice.
					callback = null;
				}
				main.hideTalkPanel ();
			}
		} else {
			
		}
	}

	private void changeSpeed(){
	}

	/// <summary>
	/// 显示界面
	/// 【我说话了#601#脸疼|他说话了#601#脸疼|大家说话了#601#脸疼】
	/// 对应的左边，某某，对话内容
	/// </summary>
	/// <param name="showStr">对话内容</param>
	/// <param name="modelLeft">左边模型</param>
	/// <param name="model">右边模型</param>
	/// <param name="back">回调方法</param>
	public void show(string showStr, string modelLeft, string model, Action back){
		callback = back;
		gameObject.SetActive (true);
		_info = StringUtil.Split (showStr, "|");
		okBtn.gameObject.SetActive (true);
		count = 0;
		okBtn.isEnabled = false;
		avatarPanel.show (true, modelLeft, model, false, showTalk);
		talkTxt.text = string.Empty;
		nameTxt.text = string.Empty;
		hero.hide();
	}

	private void showTalk(){
		okBtn.isEnabled = true;
		if (count >= _info.Length) {
			return;
		}
		string info = _info [count];
		count++;
		// Empty segments, such as one left by a trailing |, are skipped by recursing to the next
		// line.
		if (string.IsNullOrEmpty (info)) {
			showTalk ();
			return;
		}
        string[] infos = StringUtil.Split(info, "#");//role#600#贾维斯星人说话了
        // The speaker role stands for the player: name and model come from the player's role and
        // master hero, with the master's quality. Other speakers get quality 2 and the model from
        // the second field.
        bool isRole = infos [0] == "role";
		string name = isRole ? Data.role.role_name : infos [0];
		string modle = isRole ? Data.hero.master.mod + string.Empty : infos [1];
		// Each line needs at least three fields, or this index throws.
		string talk = infos [2];
		string btnStr = infos.Length > 3 ? infos [3] : Manager.Language.GetString("BtnEnsure");
        nameTxt.text = HeroConstants.getHeroName(name, isRole ? Data.hero.master.quality:2);
        talkTxt.text = talk;
        hero.show(modle, isRole ? Data.hero.master.quality:2, true);
        //按钮显示名称
        btnTxt.text = btnStr;
        if (isRole) {
			avatarPanel.avatar1.showEmotion (BaseAvatar.Face.dian);
			avatarPanel.avatarRight.hideEmotion ();
		} else {
			avatarPanel.avatarRight.showEmotion (BaseAvatar.Face.dian);
			avatarPanel.avatar1.hideEmotion ();
		}
	}
}
