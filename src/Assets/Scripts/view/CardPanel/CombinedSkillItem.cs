/*
 * Shows a hero's combo skill, or a fallback message when def is nonzero. With def 0 the name,
 * icon, quality frame and required heroes are shown; otherwise only defaultTxt is visible.
 */
using UnityEngine;

public class CombinedSkillItem : BaseMonoBehaviour
{
    public UISprite icon;
    public UISprite box;
    public UILabel skillHeroTxt;
    public UILabel skillDescTxt;
    public UILabel combinedTxt;
    public UILabel defaultTxt;

    public void show(Skill_info info, int def = 0)
    {
        skillHeroTxt.gameObject.SetActive(def == 0);
        skillDescTxt.gameObject.SetActive(def == 0);
        combinedTxt.gameObject.SetActive(def == 0);
		box.gameObject.SetActive(def == 0);
        defaultTxt.gameObject.SetActive(def != 0);
		// The icon is cleared in both modes and refilled only for a real skill.
		icon.spriteName = "";
        if (def == 0)
        {
            combinedTxt.text = info.name;

            hero_info [] hList = HeroConstants.getHeroArray(info.hero_req);
			
			string heroStr = "组合:";
			// Heroes from info.hero_req are joined with ", " after the prefix, with no separator
			// after the last one.
			for (int i = 0; i < hList.Length;i++)
			{
				heroStr+= HeroConstants.getHeroName(hList[i]);
				if(i != hList.Length-1)
				{
					heroStr += ", ";
				}
			}
			
            skillHeroTxt.text = heroStr;
            Res.showSkillIcon(icon, info.icon + "", true);
            box.spriteName = "" + info.appraise;
        }
        else
        {
			// 1 means the hero has no combo skill; any other nonzero value means it has only one.
			if(def == 1)
			{
            	defaultTxt.text = "该勇者天赋有限，毕生未能习得组合技能。";
			}
			else
			{
				defaultTxt.text = "该勇者尽毕生努力仅习得一个组合技能。";
			}
        }
    }
}
