/*
 * Fills one row of the player ranking list from a PlayerRankInfo and opens that player's
 * information panel when the head icon is tapped. Awake caches the child widgets by name. show
 * writes the row and stores the player's uid. The click handler later passes that uid on, so show
 * has to run before a tap opens the right player.
 */
using System;
using UnityEngine;
using LitJson;
	
//军团战排名名次item
public class Wow3RankItem : BaseMonoBehaviour
{
	private UILabel powerTxt;
	private UILabel levelTxt;
	private UILabel heroNameTxt;
	private UILabel zldTxt;
	private UILabel ysTxt;
	private UILabel ssTxt;
	private UILabel rankTxt;
	private UISprite guanSign;
	private UISprite icon;
    private GameObject yellowBox;
	private string uid;

	public Wow3RankItem ()
	{
		
	}
	
	void Awake ()
	{
		InitPanel ();
	}
	
	void InitPanel ()
	{
        powerTxt = transform.FindChild("powerTxt").GetComponent<UILabel>();
        levelTxt = transform.FindChild("levelTxt").GetComponent<UILabel>();
		heroNameTxt = transform.FindChild ("heroNameTxt").GetComponent<UILabel> ();
		zldTxt = transform.FindChild ("zldTxt").GetComponent<UILabel> ();
		ysTxt = transform.FindChild ("ysTxt").GetComponent<UILabel> ();
		ssTxt = transform.FindChild ("ssTxt").GetComponent<UILabel> ();
		rankTxt = transform.FindChild ("rankTxt").GetComponent<UILabel> ();
		guanSign = transform.FindChild ("guanSign").GetComponent<UISprite> ();
		icon = transform.FindChild ("icon").GetComponent<UISprite> ();
		yellowBox = transform.FindChild ("yellowBox").gameObject;
		UIEventListener.Get (icon.gameObject).onClick = onClick;
	}
	
	public void OnEnable ()
	{
	}
	
	public void OnDisable ()
	{
	}
	
	void onClick (GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (icon.gameObject) {
			main.showWow3InformationPanel (uid, 1);
		}
	}
	
	public void show (WorldWarData.PlayerRankInfo info)
	{
		gameObject.SetActive (true);
		powerTxt.text = Convert.ToString (info.power);
		levelTxt.text = Convert.ToString (info.level);
		heroNameTxt.text = info.role_name;
		zldTxt.text = Convert.ToString (info.field_num);
		ysTxt.text = Convert.ToString (info.fortress_num);
		// The city number indexes the cached city map table, and the row shows that map's name
		// rather than the number.
		wow_city_map map1 = (wow_city_map)Cache.WowCityMapList [info.city];
		ssTxt.text = map1.name;
		Res.showHeadIcon (icon, info.mod, true);
		
		// Ranks 1 to 3 show a medal sprite named from the rank, so rank 2 selects sprite "rank2".
		// Any other rank shows the number in rankTxt. Each branch sets both widgets so the row
		// never shows the medal and the number together.
		if (info.rank <= 3) {
			guanSign.gameObject.SetActive (true);
			rankTxt.gameObject.SetActive (false);
			guanSign.spriteName = "rank" + Convert.ToString (info.rank);
		} else {
			guanSign.gameObject.SetActive (false);
			rankTxt.gameObject.SetActive (true);
			rankTxt.text = Convert.ToString (info.rank);
		}
		
		// List rows keep the highlight box off.
		yellowBox.gameObject.SetActive (false);
		uid = info.uid;
		
	}
}
