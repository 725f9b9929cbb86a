/*
 * A row in the arena attacker list that fills in a hero's name, avatar, combat power and level, or
 * blanks them out.
 */
using UnityEngine;

public class ArenaAtkPlayerItem : BaseMonoBehaviour {

    public BaseAvatar Avatar;

    /// <summary>
    /// 姓名
    /// </summary>
    public UILabel heroNameTxt;
    /// <summary>
    /// 战力
    /// </summary>
    public UILabel cpiTxt;
    /// <summary>
    /// 等级
    /// </summary>
    public UILabel levelTxt;

	

	public void Awake () {
     
	}
    public void show(string nameStr,int quality,string mod,int cpi,int level)
    {
        heroNameTxt.text = HeroConstants.getHeroName(nameStr, quality);
        Avatar.gameObject.SetActive(true);
        Avatar.show( mod);
        cpiTxt.gameObject.SetActive(true);
        cpiTxt.text = "" + cpi;
        levelTxt.text = "" + level;
    }
    public void hide()
    {
        // cpiTxt stays active here with empty text; show reactivates it along with the avatar.
        Avatar.gameObject.SetActive(false);
        cpiTxt.text = "";
        levelTxt.text = "";
        heroNameTxt.text = "";
    }    
}
