/*
 * Shows one hero slot either as an animated avatar or as a static head icon, with a frame and
 * background sprite chosen by quality. The overload taking an ItemInfo passes on that item's icon
 * id and appraise value as the model and quality.
 */
using UnityEngine;


public class HeroBox : BaseMonoBehaviour
{
	public BaseAvatar avatar;
	public UISprite box;
	public UISprite icon;
	public UISprite heroBg;

	void Awake (){

		// The background is kept at depth 18, below the icon at 20, so that the head icon always
		// draws on top of it.
		heroBg.depth = 18;
		icon.depth = 20;
	}

	public void show(ItemInfo info, bool isMovie = true){
		this.show (info.baseInfo.icon, info.baseInfo.appraise, isMovie);
	}

	/**
	 * model : icon id
	 * quality : 品质
	 * */
	public void show(string model, int quality, bool isMovie = true){
		this.gameObject.SetActive (true);

		// The movie branch hides the static icon and plays the avatar, while the other branch does
		// the reverse.
		if (isMovie) {
			icon.gameObject.SetActive (false);
			avatar.gameObject.SetActive (true);
			avatar.show (model);
		} else {
			icon.gameObject.SetActive (true);
			heroBg.gameObject.SetActive (true);
			if (avatar) {
				avatar.gameObject.SetActive (false);
			}
			Res.showHeadIcon (icon, model, true);
		}
		box.spriteName = HeroConstants.getBoxNameByQuality (quality);

		// The background sprite name is built from the quality number, so quality 3 selects
		// "iconColor3".
		heroBg.spriteName = "iconColor"+ quality;

	}

	public void hide(){
		this.gameObject.SetActive (false);
	}
}
