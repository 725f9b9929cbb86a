/*
 * Shows one question and its answer from a strategy description.
 */
using UnityEngine;

public class strategyFormationItem : BaseMonoBehaviour
{
    //问题
    public UILabel questTxt;
    //解答
    public UILabel answerTxt;

    public void show(hero_strategy_des info)
    {
        questTxt.text = info.question;
        answerTxt.text = info.answer;
    }
}
