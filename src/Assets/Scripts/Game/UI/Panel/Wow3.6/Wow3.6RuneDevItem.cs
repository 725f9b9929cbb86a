/*
 * One rune row for upgrading. show looks up the rune, enchant and evolution config and fills in
 * the name, power, icons, current and next upgrade effects, the material cost against the usable
 * count, and the equipping hero. Clicking the row opens the detail panel and clicking the button
 * opens the selection panel. The parent panel's setScrollBar runs first in both cases.
 */
using UnityEngine;

public class RuneDevItem : BaseMonoBehaviour
{

    public WorldWarRuneData.RuneInfo _info;

    RuneDevPanel _panel;

    public GameObject btnOpt;
    public UISprite runeBg;
    public UISprite runeIcon;
    public UISprite btnImg;
    public UILabel runeNameTxt;
    public UILabel runeHeroNameTxt;
    public UILabel runeFumoValue;
    public UILabel runeUpValue;
    public UILabel runeFightNum;
    
    public UILabel btnNameTxt;
    public UILabel constTxt;
    public UILabel currentEffTxt;
    public UILabel nextEffTxt;
    public UILabel runeEcmValueTxt;
    public UILabel devTxt;
    public UILabel MaxLevelTxt;
    
    private bool canUp;
    private int upCon;

    public RuneMsgPanel runeMsgPanel;
    public RuneDevSelPanel runeDevSelectPanel;


    public UILabel BtnDevTxt;
    public UILabel SameRuneTxt;
    public UILabel FightTxt;

    void Start()
    {
        BtnDevTxt.text = Manager.Language.GetString("RuneItem.BtnChangeTxt");
        SameRuneTxt.text = Manager.Language.GetString("RuneDevItem.SameRuneTxt");
        FightTxt.text = Manager.Language.GetString("RuneDevItem.FightTxt");
        btnNameTxt.text = Manager.Language.GetString("RuneDevItem.btnDevTxt");
        // The power label's parent label carries the caption, so the caption is set through the
        // parent.
        runeFightNum.transform.parent.GetComponent<UILabel>().text = Manager.Language.GetString("RunePanel.gradeTxt");
        


        UIEventListener.Get(gameObject).onClick = OnClicked;
        UIEventListener.Get(btnOpt).onClick = OnClicked;
    }

    private void OnClicked(GameObject go)
    {
        // Runs for both click targets before the branch.
        _panel.setScrollBar();
        if (gameObject == go)
        {
            runeMsgPanel.show(_info);
        }else if (btnOpt == go)
        {
            runeDevSelectPanel.show(_info);
        }
    }

    public void show(WorldWarRuneData.RuneInfo info, RuneDevPanel panel)
    {
        gameObject.SetActive(true);
        _info = info;
        _panel = panel;
        wow_rune_info itemData = (wow_rune_info) Cache.WowRuneInfoList[info.sysid];
        // 魔符名
        runeNameTxt.text = ItemConstants.getColorNameByQuality(itemData.name, itemData.quality) + "  +" + info.upgrade;
        runeFightNum.text = itemData.cpi.ToString();

        runeBg.spriteName = itemData.icon_2.ToString();
        runeBg.MakePixelPerfect();
        runeIcon.spriteName = itemData.icon_1.ToString();
        runeIcon.MakePixelPerfect();
        runeIcon.transform.localPosition = Data.worldwarrune.GetIconLocalPos(itemData.shape);
        // The usable count, compared against needNum to pick the cost colour.
        int canUseCount = Data.worldwarrune.GetRuneCanUseCount(info.sysid, info.id);

        int needNum = 0;
        // The evolution table's entry count is taken as the highest level, so its keys are read as
        // levels 1 to Count.
        int maxlv = Cache.WowRuneEvolutionList.Count;
        // There are three cases. Level 0 has no current effect and previews level 1. The top level
        // hides the button and repeats its own effect and cost. Any other level previews level +
        // 1. With Count 10 and upgrade 3, the current effect comes from entry 3, the next effect
        // and cost come from entry 4, and devTxt gets 3 and 4.
        if (info.upgrade == 0)
        {
            wow_rune_evolution evoData = (wow_rune_evolution)Cache.WowRuneEvolutionList[1];
            currentEffTxt.text = Manager.Language.GetString("RuneDevItem.noEffectTxt");
            nextEffTxt.text = string.Format(Manager.Language.GetString("RuneDevItem.allPro"), evoData.effect);
            btnOpt.SetActive(true);
            MaxLevelTxt.gameObject.SetActive(false);
            needNum = evoData.material_num;

            devTxt.text = string.Format(Manager.Language.GetString("RuneDevItem.DevTxt"), info.upgrade, (info.upgrade + 1));
        }
        else
        {
            wow_rune_evolution evoData = (wow_rune_evolution)Cache.WowRuneEvolutionList[info.upgrade];
            currentEffTxt.text = string.Format(Manager.Language.GetString("RuneDevItem.allPro"), evoData.effect);
            
            if (info.upgrade == maxlv)
            {
                btnOpt.SetActive(false);
                MaxLevelTxt.gameObject.SetActive(true);
                MaxLevelTxt.text = Manager.Language.GetString("RuneDevItem.MaxLevelTxt");
                nextEffTxt.text = string.Format(Manager.Language.GetString("RuneDevItem.allPro"), evoData.effect);
                needNum = evoData.material_num;

                // At the top level the target reads Max.
                devTxt.text = string.Format(Manager.Language.GetString("RuneDevItem.DevTxt"), info.upgrade, "Max");
            }
            else
            {
                btnOpt.SetActive(true);
                MaxLevelTxt.gameObject.SetActive(false);
                wow_rune_evolution nextEvo = (wow_rune_evolution)Cache.WowRuneEvolutionList[info.upgrade + 1];
                nextEffTxt.text = string.Format(Manager.Language.GetString("RuneDevItem.allPro"), nextEvo.effect);
                needNum = nextEvo.material_num;

                devTxt.text = string.Format(Manager.Language.GetString("RuneDevItem.DevTxt"), info.upgrade, (info.upgrade + 1));

            }
        }

        // The cost reads need/usable, with the usable count wrapped in an NGUI colour tag that [-]
        // closes. needNum 5 with canUseCount 3 gives 5/[FF0000]3[-], and 6 usable would take the
        // first tag.
        constTxt.text = string.Format("{0}/{2}{1}[-]", needNum, canUseCount, canUseCount >= needNum ? "[64FF45]" : "[FF0000]");

        if (info.heroid != 0)
        {
            // The hero is looked up only when heroid is set. At 0 the label's parent is hidden
            // instead and its old text is left in place.
            HeroInfo hi = (HeroInfo)Data.hero.heroHash[_info.heroid];
            runeHeroNameTxt.text = string.Format(Manager.Language.GetString("RuneListItem.isEquiping"), HeroConstants.getHeroName(hi));
        }
        runeHeroNameTxt.gameObject.transform.parent.gameObject.SetActive(info.heroid != 0);
        // The enchant limit is keyed by the rune's quality.
        wow_rune_enchant enchantData = (wow_rune_enchant)Cache.WowRuneEnchantList[itemData.quality];
        runeFumoValue.text = string.Format("{0}/{1}", info.enchant, enchantData.enchant_num);
        runeEcmValueTxt.text = string.Format(Manager.Language.GetString("RunePanel.EcmTxt"), info.enchant, enchantData.enchant_num);

        runeUpValue.text = "+" + info.upgrade;

    }

}
