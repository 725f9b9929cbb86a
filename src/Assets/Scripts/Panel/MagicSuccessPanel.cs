/*
 * Popup after opening a formation: shows the master hero at the previous and new quality, the
 * combat value change from Data.magic and the bonus text, and restarts the star animation. OK
 * hides the popup and the animation object.
 */
using UnityEngine;

public class MagicSuccessPanel : BaseMonoBehaviour {

	public UIButton okBtn;
	public HeroBox hero1;
	public HeroBox hero2;
	public UILabel cpiTxt;
	public UILabel descTxt;
	public UISpriteAnimation winStar;

	private UILabel okBtnTxt;

	// Use this for initialization
	void Awake () {
		okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
		okBtnTxt.text = Manager.Language.GetString("BtnEnsure");
		UIEventListener.Get(okBtn.gameObject).onClick = onClick;
	}
	public void show(treasure_formation info, string descStr){
		gameObject.SetActive(true);
		// One step below the formation's hero quality gives the quality before it, e.g. 4 before
		// 5.
		hero1.show(Data.hero.master.mod, info.hero_appraise-1);
		hero2.show(Data.hero.master.mod, info.hero_appraise);
		cpiTxt.text = Data.magic.oldcpi + " → " + Data.magic.newcpi;
		descTxt.text = descStr;		
		winStar.gameObject.SetActive(true);
		winStar.ResetToBeginning();
		winStar.Play();
	}
	void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (okBtn.gameObject == go){
			gameObject.SetActive(false);
			winStar.gameObject.SetActive(false);
		}
	}
}
