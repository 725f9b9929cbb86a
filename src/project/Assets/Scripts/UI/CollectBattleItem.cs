/*
 * Draws one combo-skill card. show() splits the combo's comma-separated hero ids and classifies
 * each hero as fielded, on the roster, in the bag or missing, then fills one hero slot per id. A
 * card whose heroes are all missing hides itself unless isHeroLimit is set. Otherwise it shows the
 * title, a colored progress count and two effect lines, then renames its GameObject to a sort key.
 * show() can run before Unity wakes the card, so it calls Awake itself when needed.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using System.Collections.Generic;

public class CollectBattleItem : BaseMonoBehaviour
{
	public UILabel titleTxt;
	public UILabel cpiTxt;
	public UILabel progressTxt;

	public UILabel effectTxt1;
	public UILabel effrctTxt2;

	public UIGrid grid;

	private List<CollectBattleHeroItem> itemList;


	/// <summary>
	/// Makes Awake build the slot list once, whichever of Unity or show() calls it first.
	/// </summary>
	private bool initAwake = false;


	void Awake()
	{
		if(initAwake)
			return;

		itemList = new List<CollectBattleHeroItem> ();
		for (int i = 0; i < grid.transform.childCount; i++) {
			// Slots are found by the names CollectHeroBox1 to CollectHeroBoxN, one per grid child,
			// so a combo may list at most that many heroes.
			CollectBattleHeroItem item = grid.transform.Find (string.Format ("CollectHeroBox{0}", i+1)).GetComponent<CollectBattleHeroItem>();
			itemList.Add (item);
		}

		initAwake = true;
	}

	public void show(combine_skill_info info, int cpi, bool isHeroLimit = false)
	{
		if (!initAwake)
			Awake ();

		this.gameObject.SetActive (true);

		cpiTxt.text = StringUtil.formatCount (cpi);

		List<int> heroIdList = new List<int>();
		string[] heroIdSplits = info.hero_list.Split(new char[]{','});
		for (int i = 0; i < heroIdSplits.Length; i ++)
		{
			// Convert.ToInt32 throws on a non-numeric entry, so hero_list must hold integers
			// separated by commas.
			heroIdList.Add(Convert.ToInt32(heroIdSplits[i]));
		}
			
		int collectCnt = 0;
		int noneBagCnt = 0;

		for (int i = 0; i < itemList.Count; i++) {
			// All slots are hidden first; only the first heroIdList.Count are shown again below.
			itemList [i].gameObject.SetActive (false);
		}


		for(int i = 0; i < heroIdList.Count; i++)
		{
			int IdState = 0;	//1--出战 2--人员 3--背包 4--未收录
			HeroInfo hinfo = getHeroInHeroList( heroIdList[i]);
			if (hinfo!=null)
			{
				// A roster hero with pos 0 counts as collected but not fielded.
				if(hinfo.pos == 0)
					IdState = 2;
				else
					IdState = 1;
				collectCnt += 1;
			}
			else
			{
				string sysId = string.Format("hero_{0}", heroIdList[i]);
				// Bag items are matched by a sysid of the form hero_<id>.
				if(getHeroInBag(sysId))
				{
					IdState = 3;
				}
				else
				{
					IdState = 4;
					noneBagCnt+=1;
				}
			}

			itemList [i].show (heroIdList [i], IdState);

		}

		// The early return skips the title, progress, effects and renaming for a hidden card.
		if (noneBagCnt == heroIdList.Count && !isHeroLimit) {
			this.gameObject.SetActive (false);
			return;
		} else
			grid.Reposition ();



		titleTxt.text = ItemConstants.getColorNameByQuality(info.name,info.appraise);

		// The progress count is green when it equals req_num and red otherwise.
		progressTxt.text = string.Format (Manager.Language.GetString("CollectBattleItem.progressTxt"), ((collectCnt == info.req_num) ? "[00FF00]" : "[FF0000]"), collectCnt, info.req_num);

		showEffectTxt (effectTxt1, info.effect_rate);
		showEffectTxt (effrctTxt2, info.effect_value);



		int posId = 0;
		if (collectCnt == info.req_num) {
			// Sort key: complete combos start at 1000000 and incomplete ones at 2000000, and
			// higher appraise gives a lower number; a complete combo with appraise 5 and id 12
			// gets 1000000 + 500000 + 12 = 1500012.
			posId = 1000000 + (10 - info.appraise) * 100000 + info.id;
		} else {
			posId = 2000000 + (10 - info.appraise) * 100000 + info.id;
		}


		this.gameObject.name = posId.ToString ();
	}

	private void showEffectTxt(UILabel label, string str)
    {
		// Parses a string such as a:10;b:5. The first pair replaces the label text using format
		// .1, and later pairs are appended using format .2. effectTxt1 gets a % after each value.
		string[] proArray = str.Split (new char[]{';'});
		for(int i = 0; i < proArray.Length; i++)
        {
			string[] tempStr = proArray [i].Split (new char[]{':'});
			if (i == 0) {
				label.text = string.Format (Manager.Language.GetString ("CollectBattleResultPanel.effectTxt.1"),Manager.Language.GetString(string.Format("Equip.prop.{0}", tempStr[0])), tempStr [1]);
				if(label == effectTxt1)
					label.text += "%";
			} else {
				label.text += string.Format (Manager.Language.GetString ("CollectBattleResultPanel.effectTxt.2"),Manager.Language.GetString(string.Format("Equip.prop.{0}", tempStr[0])), tempStr [1]);
				if(label == effectTxt1)
					label.text += "%";
			}
        }
    }

	private bool getHeroInBag(string sysid)
	{
		// Scans every hero-type bag item for a matching sysid.
		ArrayList heroInBag = Data.bag.getItemByType (ItemInfo.TypeHero);
		for (int j = 0; j < heroInBag.Count; j++) {
			ItemInfo itemInfo = (ItemInfo)heroInBag [j];
			if (itemInfo.sysid == sysid) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the roster entry whose sysid equals the combo's hero id, or null when the roster is
	/// empty or has no match.
	/// </summary>
	private HeroInfo getHeroInHeroList(int id)
	{
		ArrayList heroList = Data.hero.heroList;

        if (heroList == null || heroList.Count == 0)
        {
            return null;
        }

		int L = heroList.Count;

		for (int i = 0; i < L; i++)
		{
			HeroInfo sinfo = (HeroInfo)heroList[i];
			if (sinfo.sysid == id)
			{
				return sinfo;
			}
		}

		return null;
	}
}
