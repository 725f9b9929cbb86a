/*
 * Shows one skill row: icon, quality frame named by appraise, and title and description for the
 * given level and attack, with the lock and open markers toggled opposite each other.
 */
using UnityEngine;


public class CardSkillItem : BaseMonoBehaviour
{
    public UISprite skillIcon;
    public UISprite box;
    public UILabel skillTxt;
    public UILabel skillDescTxt;
    public GameObject lockImg;
    public GameObject openImg;

    public void show(Skill_info info, bool isLock, int skillLevel, int atk)
    {
        Res.showSkillIcon(skillIcon, info.icon + "", true);
        box.spriteName = "" + info.appraise;

        string lvStr = "Lv.";
        // Unlocked rows build the title inline with NGUI colour tags; locked rows use the
        // CardSkillItem.skillTxt template with name, "Lv." and level as {0} to {2}.
        if (!isLock)
        {
            skillTxt.text = "[f5d174]" + info.name + " " + lvStr + skillLevel + "[-]";
            skillDescTxt.text = "[e5e5e5]" + info.skillDesc(skillLevel, atk) + "[-]";
        }
        else
        {
            skillTxt.text = string.Format(Manager.Language.GetString("CardSkillItem.skillTxt"), info.name, lvStr, skillLevel);
            skillDescTxt.text = "[e5e5e5]" + info.skillDesc(skillLevel, atk) + "[-]";
        }

        lockImg.SetActive(isLock);
        openImg.SetActive(!isLock);
    }
}
