/*
 * Clones the skillItem row under grid and fills it with the given skill, lock flag, level and
 * attack; the clone is returned even when it lacks a CardSkillItem.
 */
using UnityEngine;

public class CardSkillList : DynamicScrollView
{
    public CardSkillItem skillItem;

    public GameObject addItem(Skill_info skill, bool isLock, int skillLevel, int atk)
    {
        GameObject go = NGUITools.AddChild(grid.gameObject, skillItem.gameObject);

        CardSkillItem skillItem1 = go.GetComponent<CardSkillItem>();
        if (skillItem1 != null)
        {
            skillItem1.show(skill, isLock, skillLevel, atk);
        }
        return go;
    }
}
