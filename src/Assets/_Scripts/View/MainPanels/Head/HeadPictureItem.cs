/*
 * One selectable entry in a head-picture list. It shows either a hero looked up by numeric id or
 * an extra picture named by a string id. Clicking it moves the selection mark and enlargement from
 * the panel's lastSelect to this entry. The isex flag records which id field, _id or _exid,
 * applies.
 */
using UnityEngine;

public class HeadPictureItem : BaseMonoBehaviour {

	public HeadPicturePanel headPicturePanel;
	public HeroBox heroBox;
	public GameObject selectSign;

	public GameObject defaultSign;
	private UILabel defaultTxt;

	public int _id;
	public bool isex = false;
	public string _exid;

	public void Awake()
	{
		defaultTxt = transform.FindChild("defaultSign/Label").GetComponent<UILabel>();
		defaultTxt.text = Manager.Language.GetString("HeadPicturePanel.defaultTxt", string.Empty);
		UIEventListener.Get (this.gameObject).onClick = new UIEventListener.VoidDelegate(onClick);
	}

	public void onClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		// lastSelect is shared through the panel, so only one entry stays marked and enlarged.
		if (headPicturePanel.lastSelect != null) {
			HeadPictureItem item = headPicturePanel.lastSelect.GetComponent<HeadPictureItem>();
			item.selectSign.SetActive(false);
			tweenScale(headPicturePanel.lastSelect, 1f);
		}
		tweenScale (this.gameObject, 1.05f);
		selectSign.SetActive(true);
		headPicturePanel.lastSelect = this.gameObject;
	}

	public void show(int id)
	{
		_id = id;
		isex = false;
		gameObject.SetActive(true);
		selectSign.SetActive(false);
		hero_info heroInfo = HeroConstants.getHeroInfo(id);
		// The false argument shows the static head icon, not an avatar movie.
		heroBox.show(heroInfo.model, heroInfo.appraise,false);
	}


	public void show(string id)
	{
		isex = true;
		_exid = id;
		gameObject.SetActive(true);
		selectSign.SetActive(false);
		// Extra pictures use the string id directly as the icon model, with a fixed quality of 7.
		heroBox.show(id, 7,false);
	}

	public void tweenScale(GameObject go, float scale){
		TweenScale ts = MovieUtils.getComponent<TweenScale> (go);
		ts.duration = 0.1f;
		// The scale starts from the current value, so an interrupted scale tween continues
		// smoothly over 0.1 seconds.
		ts.from = ts.transform.localScale;
		ts.to = new Vector3(scale, scale, scale);
		ts.ResetToBeginning ();
		ts.PlayForward ();
	}

}
