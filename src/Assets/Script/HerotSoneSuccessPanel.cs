/*
 * Popup for a skill result. show fills the skill box, name and description, activates the panel,
 * and replays the scale tween and star animation. Clicking the black backdrop hides the popup.
 */
using UnityEngine;

public class HerotSoneSuccessPanel : BaseMonoBehaviour
{
	public SkillBox skill;
	public UILabel skillNameTxt;
	public UILabel skillTxt;
	public UISprite numSign;
	public GameObject black;
	public GameObject effect;
	public UISpriteAnimation winStar;

	private UILabel defaultTxt1;
	private UILabel defaultTxt2;

	public void Awake(){

		defaultTxt1=transform.FindChild("bg/txt").GetComponent<UILabel>();
		defaultTxt2=transform.FindChild("bg/txt1").GetComponent<UILabel>();

		defaultTxt1.text=Manager.Language.GetString("ClickCloseTip",string.Empty);
		defaultTxt2.text=Manager.Language.GetString("HerotSoneSuccessPanel.defaultTxt2",string.Empty);

		UIEventListener.Get (black).onClick = OnClick;
	}

	private void OnClick(GameObject go){
		SoundUtils.PlaySFX( SoundUtils.effect.click);
		gameObject.SetActive(false);
	}

	private void showEffect(){
		SoundUtils.PlaySFX("win");
		effect.SetActive (true);
		winStar.gameObject.SetActive(true);
		TweenScale ts = effect.GetComponent<TweenScale> ();
		ts.duration = 0.5f;
		ts.delay = 0;
		ts.enabled = true;
		ts.ResetToBeginning ();
		ts.PlayForward ();

		winStar.ResetToBeginning();
		winStar.Play();
		
		// The true argument makes this handler one-shot: it hides the stars once the animation
		// finishes, and each show adds a new one.
		EventDelegate.Add(winStar.onFinished,()=>{
			winStar.gameObject.SetActive(false);
			return;
		}, true);


	}

	public void show(Skill_info skillInfo,int level, int skillLevel,int atk){

		// The sprite name is the level followed by "s", so level 3 uses "3s".
		numSign.spriteName=level+"s";
		skillNameTxt.text=ItemConstants.getColorNameByQuality(skillInfo.name,skillInfo.appraise)+string.Empty; 
		skillTxt.text=skillInfo.skillDesc(skillLevel,atk);
		skill.show(skillInfo,level,atk,true);

		gameObject.SetActive(true);
		
		// The effect and stars are switched off before showEffect turns them back on, so every
		// call starts from a hidden state.
		effect.SetActive (false);
		winStar.gameObject.SetActive(false);
		showEffect();
	}
}
