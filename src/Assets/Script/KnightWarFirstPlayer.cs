/*
 * Shows a hero's avatar, name and class for an item, and opens that hero's card panel when
 * clicked.
 */
using System;
using UnityEngine;
using LitJson;

public class KnightWarFirstPlayer : BaseMonoBehaviour
{
	public UISprite classSign;
	public UILabel nameTxt;
	public BaseAvatar avatar;

	private hero_info _hInfo;

	private void Awake(){
		UIEventListener.Get (gameObject).onClick = onClick;
	}

	private void onClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);

		main.showCardPanel (_hInfo);
	}

	public void show(ItemInfo info){
		// The second '_'-separated part of the id must be an integer: "x_12" looks up hero 12.
		// Anything else makes Convert throw.
		string[] strs = info.baseInfo.id.Split ('_');
		hero_info hInfo = HeroConstants.getHeroInfo (System.Convert.ToInt32(strs [1]));
		_hInfo = hInfo;

		avatar.show (hInfo.model);
		nameTxt.text = HeroConstants.getHeroName (hInfo.name, hInfo.appraise);
		classSign.spriteName = HeroConstants.getClassStr (hInfo);
	}
}
