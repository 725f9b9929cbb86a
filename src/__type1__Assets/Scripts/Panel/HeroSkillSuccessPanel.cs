/*
 * Shows a skill-level result popup: show fills the texts and the level sprite, activates the
 * panel, hides the effect objects and then restarts them through showEffect. A click on black only
 * deactivates the panel.
 */
using System.Text;
using UnityEngine;

public class HeroSkillSuccessPanel : BaseMonoBehaviour {
	public UILabel currentTxt;
    public UILabel nextTxt;
    public UISprite numSign;
	public GameObject black;

    public GameObject effect;
	public UISpriteAnimation winStar;

	private UILabel defaultTxt;

	public void Awake (){
        defaultTxt = transform.FindChild("bg/txt").GetComponent<UILabel>();
        defaultTxt.text = Manager.Language.GetString("ClickCloseTip");

        nextTxt.text = Manager.Language.GetString("HeroSkillSuccessPanel.nextTxt");
        UIEventListener.Get(black).onClick = OnClick;
	}
	
	private void OnClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);
	}
	
	
	private void showEffect(){
		SoundUtils.PlaySFX("win");
		effect.SetActive(true);
		winStar.gameObject.SetActive(true);
		
		TweenScale ts = effect.GetComponent<TweenScale>();
		ts.duration = 0.5f;
        ts.delay = 0f;

		ts.enabled  = true;
		ts.ResetToBeginning();
		ts.PlayForward();

		winStar.ResetToBeginning();
		winStar.Play();

        // The oneShot flag removes this handler after it first fires, so repeated show calls do
        // not pile up handlers on onFinished.
        EventDelegate.Add(winStar.onFinished, () =>
		{
			winStar.gameObject.SetActive(false);

			return;
		}, true);
	}
	
	public void show(int skillLevel){
        currentTxt.text = string.Format(Manager.Language.GetString("HeroSkillSuccessPanel.currentTxt"), skillLevel);
		// The sprite name is the level plus "s"; for example, level 3 uses sprite "3s".
		numSign.spriteName = skillLevel+"s";
		gameObject.SetActive(true);

		// The effect objects are hidden first so that showEffect re-enables them and restarts the
		// tween and animation from the beginning.
		effect.SetActive(false);
		winStar.gameObject.SetActive(false);

		showEffect();
	}
}
