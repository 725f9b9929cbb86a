/*
 * Shows one slot of the gold wish wheel: its reward in an ItemBox, with done 1 showing the got
 * mark and the "had" sprite and done 0 the "normal" sprite.
 */
using UnityEngine;
using static Debuger;

public class ActGoldWishItem : BaseMonoBehaviour {
	private ItemBox itemBox;
	public GameObject getSign;
	public GameObject light;
	public UISprite icon;

	public ActivityData.GoldSignWish _info;
	public int _index;

	bool initAwake;

	void Awake(){
		if (initAwake) {
			return;
		}
		itemBox = transform.Find ("ItemBox").GetComponent<ItemBox>();
		getSign = transform.Find ("getSign").gameObject;
		light = transform.Find ("light").gameObject;
		icon = transform.GetComponent <UISprite>();
		initAwake = true;
	}

	public void show(ActivityData.GoldSignWish info, int index) {
		if (!initAwake) {
			Awake ();
		}

		// _index is the slot's 1-based position, which the panel uses to step around the wheel.
		_info = info;
		_index = index;
		switch (info.done) {
		case 0:
			getSign.SetActive(false);
			icon.spriteName = "normal";
			break;
		case 1:
			getSign.SetActive(true);
			icon.spriteName = "had";
			break;
		default:
			break;
		}

		itemBox.show (ResInfo.str2item (info.res), true);
	}
}
