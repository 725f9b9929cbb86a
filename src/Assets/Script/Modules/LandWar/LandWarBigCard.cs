/*
 * Plays a pop-up animation announcing a played war card. showMovie fills the texts from the cached
 * card entry, then spins, grows and lifts the card in over timeShow seconds. When that tween ends
 * it starts the glow animation and slides in the usage line. The glow's onFinished handler,
 * registered in Awake, calls hideCard, which waits keepTime before fading and raising the card and
 * finally deactivating it. Card category 1 gets green text and the first badge sprite, other
 * categories get red, and only category 2 selects the "beffect0" glow prefix.
 */
using DG.Tweening;
using UnityEngine;

public class LandWarBigCard : BaseMonoBehaviour {
	public UISpriteAnimation bigLight;
	public UILabel nameTxt;
	public UILabel descTxt;
	public UISprite signSp;
	public UISprite cardTipBg;
	public UILabel useTxt;
	public float timeShow = 0.5f;
	public float keepTime = 3f;
	public float initScale = 0.2f;

	private UISprite card;

	private void Awake(){
		card = GetComponent<UISprite>();
		EventDelegate.Add(bigLight.onFinished, delegate() {
			hideCard();
			bigLight.gameObject.SetActive(false);
		});
	}

	public void showInfo(){

	}

	public void showMovie(LandWarData.UseCardInfo useCard){
		union_war_card cardIndo = (union_war_card)Cache.UnionWarCardList[useCard.id];
		nameTxt.text = cardIndo.name;
		// b is true when the card targets the player's own union, which picks the own-union usage
		// text; otherwise the localized format takes the color, the starred short name and the
		// target name.
		bool b = useCard.to == Data.role.union_id;
		descTxt.text = cardIndo.desc_3;
		string color = cardIndo.category == 1 ? "[00ff00]" : "[ff0000]";
		if(b){
			useTxt.text = color + StringUtil.getStarName(useCard.fshort_name) + useCard.fname + Manager.Language.GetString("LandWarBigCard.useTxt");
		}else{
			useTxt.text = string.Format(Manager.Language.GetString("LandWarBigCard.useTxt1"), color, StringUtil.getStarName(useCard.fshort_name), useCard.tname);
		}
		gameObject.SetActive(true);
		cardTipBg.gameObject.SetActive(false);
		cardTipBg.alpha = 1;
		card.alpha = 1;
		card.spriteName = cardIndo.category == 1 ? "badgecard1" : "badgecard2";
		signSp.spriteName = "card" + cardIndo.id;

		transform.localRotation = Quaternion.Euler(0, 0, 0);
		// FastBeyond360 makes the full 0 to 360 spin actually play rather than being treated as no
		// rotation.
		transform.DOLocalRotate(new Vector3(0, 360, 0), timeShow, RotateMode.FastBeyond360);
		transform.localScale = new Vector3(initScale,initScale,initScale);
		transform.DOScale(Vector3.one, timeShow);
		transform.localPosition = new Vector3(0, -116);
		transform.DOLocalMoveY(-16, timeShow).OnComplete(()=>{
			bigLight.namePrefix = cardIndo.category == 2 ? "beffect0" : "geffect0";
			bigLight.gameObject.SetActive(true);
			bigLight.ResetToBeginning();
			bigLight.Play();
			cardTipBg.gameObject.SetActive(true);
			useTxt.transform.localPosition = new Vector3(0, 30);
			useTxt.transform.DOLocalMoveY(-3, timeShow);
			// With the defaults (timeShow 0.5, keepTime 3) the tip fade starts after 2.75 s and
			// lasts 0.25 s, so it ends exactly at keepTime.
			DOTween.ToAlpha(()=>cardTipBg.color, x=>cardTipBg.color=x, 0, timeShow/2).SetDelay(keepTime-timeShow/2);
		});
	}

	public void hideCard(){
		// Both tweens wait keepTime before starting, and deactivation happens only when the fade
		// completes.
		transform.DOLocalMoveY(84, timeShow).SetDelay(keepTime);
		DOTween.ToAlpha(()=>card.color, x=>card.color=x, 0, timeShow).SetDelay(keepTime).OnComplete(()=>{
			gameObject.SetActive(false);
		});
	}

}
