/*
 * show fills three widgets from one HeroInfo: the name gets a quality colour and "+upgrade_level",
 * and cpi becomes text.
 */
using UnityEngine;

/// <summary>
/// 进化结果里的英雄: 头像、名字与战力
/// </summary>
public class HeroEvolutionDown : BaseMonoBehaviour {

    public HeroBox hero;
    public UILabel nameTxt;
    public UILabel fightTxt;

    public void show(HeroInfo info) {
        hero.show(info.mod + string.Empty, info.baseInfo.appraise, false);
        nameTxt.text = ItemConstants.getColorNameByQuality(info.name, info.quality) + "+" + info.upgrade_level;
        fightTxt.text = info.cpi + string.Empty;
    }
}
