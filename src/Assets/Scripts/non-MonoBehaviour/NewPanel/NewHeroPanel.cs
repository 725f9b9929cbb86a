/*
 * Shows a newly obtained hero card with its name, a power value and text chosen by type, then acts
 * on the player's choice. The isheroListHave flag, set by a type-2 show, switches both the orange
 * text and what changeBtn does: with the flag it opens the hero list, otherwise it sends an
 * item-use request for the shown item. Either button then closes the panel.
 */
using UnityEngine;
using AppIF;

public class NewHeroPanel : BaseMonoBehaviour {

    public UILabel titleTxt;
    public UILabel nameTxt;
    public UILabel cpiTxt;
    public UILabel orangeTxt;
	
    public HeroBox hero;
    public GameObject changeBtn;
    public GameObject closeBtn;

    private ItemInfo _info;
    /// <summary>
    /// Never reset here, so after a type-2 show every later show call on this instance returns at
    /// once.
    /// </summary>
    private bool isheroListHave;
    public void Awake()
    {
        UIEventListener.Get(changeBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    }
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == changeBtn)
        {
            if (isheroListHave)
            {
                main.hideTavernPanel();
                main.showHerosPanel(3);//进入英雄背包界面
                main.hideActHeroLimitPanel();
            }
            else
            {
                // Uses one of the shown item, with num sent as the string "1", and resets the
                // collectTip counter to 0.
                var json = new LitJson.JsonData();
                json["id"] = _info.id;
                json["num"] = "1";
                Socket.Send(CMD.RoleItem_use, json);
                Data.collect.update("collectTip", 0);
            }
        }
        // Runs for both buttons, so every click closes the panel.
        main.hideNewHeroOpen();
    }

    public void show(ItemInfo info,int cpi, int type=1)
    {
        if (isheroListHave) return;
        gameObject.SetActive(true);
        _info = info;
        hero.show(info, true);
        //type==1:不消耗武魂精华
        if (type==1)
        {
            titleTxt.text = string.Format(Manager.Language.GetString("NewHeroPanel.titleTxt.state2"));
        }//type==2:消耗武魂精华
        else if (type==2)
        {
            titleTxt.text = string.Format(Manager.Language.GetString("NewHeroPanel.titleTxt.state1"),HeroConstants.getHeroName(info.baseInfo.name,info.baseInfo.appraise));
            isheroListHave = true;
        }
       
        // For types other than 1 and 2 the title is left unchanged and the flag keeps its earlier
        // value.
        orangeTxt.text = isheroListHave ? Manager.Language.GetString("NewHeroPanel.orangeTxt.state1") : Manager.Language.GetString("NewHeroPanel.orangeTxt.state2");
        nameTxt.text = ItemConstants.getColorNameByQuality(info);
        cpiTxt.text = string.Format(Manager.Language.GetString("NewCollectHeroPanel.cpiTxt"), cpi);
    }
}
