/*
 * A strategy title entry that, when clicked, asks its panel to show the formation for the stored
 * strategy id; show must run first.
 */
using UnityEngine;

public class allStrategyItem : BaseMonoBehaviour
{
    //阵容名称
    public UILabel titleTxt;
    public AllStrategyPanel allStrategyPanel;
    private hero_strategy _info;

    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
    }

    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        allStrategyPanel.showFormation(_info.id);
    }


    public void show(hero_strategy info)
    {
        _info = info;
        titleTxt.text = info.title;
    }

}
