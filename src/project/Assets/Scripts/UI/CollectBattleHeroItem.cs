/*
 * One hero slot inside a combo card. Awake localizes the three status badges, and show() draws the
 * hero from its id, showing one badge for states 1, 2 and 3. State 1, the fielded hero, is the
 * only state without the dim mask, and any other state, such as 4, shows the mask with no badge.
 */
using UnityEngine;
using LitJson;

public class CollectBattleHeroItem : BaseMonoBehaviour
{
	public HeroBox heroBox;
	public GameObject mask;
	public UISprite major;
	public GameObject battleSign;
	public GameObject bagSign;
	public GameObject restSign;
	public UILabel heroNameTxt;

	private UILabel battleSingnTxt;
	private UILabel bagSignTxt;
	private UILabel restSignTxt;

	void Awake()
	{
		// Each badge object must have a child named Label holding its text.
		battleSingnTxt = battleSign.transform.Find ("Label").GetComponent<UILabel>();
		bagSignTxt = bagSign.transform.Find ("Label").GetComponent<UILabel>();
		restSignTxt = restSign.transform.Find ("Label").GetComponent<UILabel>();

		battleSingnTxt.text = Manager.Language.GetString("CollectBattleHeroItem.battleSingnTxt");
		bagSignTxt.text = Manager.Language.GetString("CollectBattleHeroItem.bagSignTxt");
		restSignTxt.text = Manager.Language.GetString("CollectBattleHeroItem.restSignTxt");

	}

	public void show(int id, int state)
	{
		this.gameObject.SetActive (true);

		hero_info hinfo = HeroConstants.getHeroInfo (id);

		heroBox.show (hinfo.model, hinfo.appraise, false);

		// The weapon type picks a sprite named like type3.
		major.spriteName = string.Format ("type{0}", hinfo.weapon_type);

		heroNameTxt.text = HeroConstants.getHeroName (hinfo.name, hinfo.appraise);

		mask.SetActive (!(state == 1));

		battleSign.SetActive (state == 1);

		restSign.SetActive (state == 2);

		bagSign.SetActive (state == 3);
			
	}

}
