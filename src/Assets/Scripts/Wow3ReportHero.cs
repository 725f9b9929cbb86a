/*
 * Fills one troop's side of a battle report: name, alliance, weapon-type icon, a bar of survivors
 * over total, the avatar, and one row per hero. Child widgets are found by path once in Awake.
 * show() clears the rows from any earlier call and rebuilds them from the resultItem template.
 */
using UnityEngine;
using LitJson;

public class Wow3ReportHero : BaseMonoBehaviour
{	
	private UILabel heroNameTxt;
	private UILabel allianceTxt;
	private UISprite major;
	private BaseAvatar Avatar;
	public UISprite progressSp;
	private UILabel progressTxt;
	
	private UIScrollView scrollView;
	private UIGrid Grid;
	/// <summary>
	/// Template row under the scroll view; show() clones it into Grid and activates each clone.
	/// </summary>
	private GameObject resultItem;
	
	private UILabel LabelTxt1;
	private UILabel LabelTxt2;
	private UILabel LabelTxt3;
	private UILabel LabelTxt4;
	
	void Awake()
	{
		InitPanel();
	}
	
	void InitPanel()
	{
		heroNameTxt = transform.FindChild("heroNameTxt").GetComponent<UILabel>();
		allianceTxt = transform.FindChild("allianceTxt").GetComponent<UILabel>();
		progressSp = transform.FindChild("progressSp").GetComponent<UISprite>();
		progressTxt = transform.FindChild("progressSp/progressTxt").GetComponent<UILabel>();
		
		
		major = transform.Find("major").GetComponent<UISprite>();
		Avatar = transform.Find("Avatar").GetComponent<BaseAvatar>();
		
		
		scrollView = transform.FindChild("scrollView").GetComponent<UIScrollView>();
		Grid = transform.FindChild("scrollView/Grid").GetComponent<UIGrid>();
		resultItem = transform.FindChild("scrollView/resultItem").gameObject;
		
		LabelTxt1 = transform.FindChild("Panel/image/LabelTxt1").GetComponent<UILabel>();
		LabelTxt2 = transform.FindChild("Panel/image/LabelTxt2").GetComponent<UILabel>();
		LabelTxt3 = transform.FindChild("Panel/image/LabelTxt3").GetComponent<UILabel>();
		LabelTxt4 = transform.FindChild("Panel/image/LabelTxt4").GetComponent<UILabel>();
		LabelTxt1.text = Manager.Language.GetString("Wow3ReportHero.LabelTxt1");
		LabelTxt2.text = Manager.Language.GetString("Wow3ReportHero.LabelTxt2");
		LabelTxt3.text = Manager.Language.GetString("Wow3ReportHero.LabelTxt3");
		LabelTxt4.text = Manager.Language.GetString("Wow3ReportHero.LabelTxt4");
	}
	
	public void show(WorldWarData.ReportTroop info)
	{
		// Uses the leader when name is empty; either way the name is formatted by quality.
		heroNameTxt.text = string.IsNullOrEmpty(info.name) ? HeroConstants.getHeroName(info.leader,info.quality) : HeroConstants.getHeroName(info.name,info.quality);
		// The sprite name is built from the weapon type, e.g. weapon_type 2 gives "type2".
		major.spriteName = "type" + info.weapon_type;
		allianceTxt.text = string.IsNullOrEmpty(info.alliance) ? Manager.Language.GetString("Wow3ReportPanel.allianceTxt") : info.alliance;
		// Fill is the fraction alive, e.g. 300 alive of 1200 gives 0.25.
		progressSp.fillAmount = (float)info.alive / (float)info.total;
		progressTxt.text = string.Format("{0}/{1}",info.alive,info.total);
		
		Avatar.show(info.mod);
			
		// Unity's Destroy removes objects at the end of the frame, so the old rows are gone before
		// the next frame draws.
		for(int i = 0; i < Grid.transform.childCount; i++)
		{
			Destroy(Grid.transform.GetChild(i).gameObject);
		}
		for(int i = 0; i < info.heroList.Count; i++)
		{
			WorldWarData.ReportHero hero = info.heroList[i];
			GameObject item = NGUITools.AddChild(Grid.gameObject,resultItem);
			item.gameObject.SetActive(true);
			showHeroItem(item.transform,hero);
		}
		// Runs after every row is added, so the grid and the scroll view work from the full set of
		// rows.
		Grid.enabled = true;
		scrollView.ResetPosition();
	}
	
	/// <summary>
	/// Fills one row: the head icon from mod, then wounded, alive, total and level as plain
	/// numbers.
	/// </summary>
	void showHeroItem(Transform item,WorldWarData.ReportHero info)
	{
		UISprite mod = item.FindChild("mod").GetComponent<UISprite>();
		UILabel hurtTxt = item.FindChild("hurtTxt").GetComponent<UILabel>();
		UILabel lastTxt = item.FindChild("lastTxt").GetComponent<UILabel>();
		UILabel allTxt = item.FindChild("allTxt").GetComponent<UILabel>();
		UILabel levelTxt = item.FindChild("levelTxt").GetComponent<UILabel>();
		
		Res.showHeadIcon(mod,info.mod);
		hurtTxt.text = info.wounded.ToString();
        lastTxt.text = info.alive.ToString();
        allTxt.text = info.num.ToString();
        levelTxt.text = info.level.ToString();
	}
}
