/*
 * Fills the build sub-panel for creating a fortress on a map tile. show stores the tile, fills
 * labels from cached settings, and compares each cost in the wow_fortress_create_cost setting with
 * the role's stock, colouring shortfalls red and enabling the build button only if every check
 * passes. The click handler checks the licence count again and either hands the stored tile to
 * Wow3BuildOkPanel, whose resInfo show has already set, or shows a tip. show must run before the
 * button is used, because posinfo is only set there.
 */
using UnityEngine;
using System.Collections.Generic;

public class Wow3FortressBuildPanel : BaseMonoBehaviour
{
    /// <summary>
    /// posinfo
    /// </summary>
    private WorldWarData.TileInfo posinfo;
    /// <summary>
    /// tipTitleTxt
    /// </summary>
    private UILabel tipTitleTxt;
    /// <summary>
    /// tipMsgTxt
    /// </summary>
    private UILabel tipMsgTxt;
    /// <summary>
    /// buildBtn
    /// </summary>
    private GameObject buildBtn;
    /// <summary>
    /// titleTxt
    /// </summary>
    private UILabel titleTxt;
    /// <summary>
    /// woodTitleTxt
    /// </summary>
    private UILabel woodTitleTxt;
    /// <summary>
    /// woodMsgTxt
    /// </summary>
    private UILabel woodMsgTxt;
    /// <summary>
    /// ironTitleTxt
    /// </summary>
    private UILabel ironTitleTxt;
    /// <summary>
    /// ironMsgTxt
    /// </summary>
    private UILabel ironMsgTxt;
    /// <summary>
    /// stoneTitleTxt
    /// </summary>
    private UILabel stoneTitleTxt;
    /// <summary>
    /// stoneMsgTxt
    /// </summary>
    private UILabel stoneMsgTxt;
    /// <summary>
    /// cerealsTitleTxt
    /// </summary>
    private UILabel cerealsTitleTxt;
    /// <summary>
    /// cerealsMsgTxt
    /// </summary>
    private UILabel cerealsMsgTxt;
    /// <summary>
    /// licenceTitleTxt
    /// </summary>
    private UILabel licenceTitleTxt;
    /// <summary>
    /// licenceMsgTxt
    /// </summary>
    private UILabel licenceMsgTxt;
    /// <summary>
    /// timeTxt
    /// </summary>
    private UILabel timeTxt;
    /// <summary>
    /// buildTxt
    /// </summary>
    private UILabel buildTxt;
    /// <summary>
    /// buildOkPanel
    /// </summary>
    private Wow3BuildOkPanel buildOkPanel;
    void Awake()
    {
        InitPanel();
    }
    /// <summary>
    /// InitPanel
    /// </summary>
    void InitPanel()
    {
        tipTitleTxt = transform.FindChild("tipTitleTxt").GetComponent<UILabel>();
        tipMsgTxt = transform.FindChild("tipTitleTxt/tipMsgTxt").GetComponent<UILabel>();
        buildBtn = transform.FindChild("buildBtn").gameObject;
        titleTxt = transform.FindChild("bg/title/titleTxt").GetComponent<UILabel>();
        woodTitleTxt = transform.FindChild("bg/wood/woodTitleTxt").GetComponent<UILabel>();
        woodMsgTxt = transform.FindChild("bg/wood/woodMsgTxt").GetComponent<UILabel>();
        ironTitleTxt = transform.FindChild("bg/iron/ironTitleTxt").GetComponent<UILabel>();
        ironMsgTxt = transform.FindChild("bg/iron/ironMsgTxt").GetComponent<UILabel>();
        stoneTitleTxt = transform.FindChild("bg/stone/stoneTitleTxt").GetComponent<UILabel>();
        stoneMsgTxt = transform.FindChild("bg/stone/stoneMsgTxt").GetComponent<UILabel>();
        cerealsTitleTxt = transform.FindChild("bg/cereals/cerealsTitleTxt").GetComponent<UILabel>();
        cerealsMsgTxt = transform.FindChild("bg/cereals/cerealsMsgTxt").GetComponent<UILabel>();
        licenceTitleTxt = transform.FindChild("bg/licence/licenceTitleTxt").GetComponent<UILabel>();
        licenceMsgTxt = transform.FindChild("bg/licence/licenceMsgTxt").GetComponent<UILabel>();
        timeTxt = transform.FindChild("time/timeBg/timeTxt").GetComponent<UILabel>();
        buildTxt = transform.FindChild("buildBtn/buildTxt").GetComponent<UILabel>();
        buildOkPanel = transform.FindChild("Wow3BuildOkPanel").GetComponent<Wow3BuildOkPanel>();
        // Only buildBtn gets a handler. Titles are fixed text set once here, while the message
        // labels are refilled on every show call.
        UIEventListener.Get(buildBtn).onClick = onMouseClick;
        tipTitleTxt.text = Manager.Language.GetString("All.TipTitle");
        woodTitleTxt.text = Manager.Language.GetString("Resource.wood");
        ironTitleTxt.text = Manager.Language.GetString("Resource.iron");
        stoneTitleTxt.text = Manager.Language.GetString("Resource.rock");
        cerealsTitleTxt.text = Manager.Language.GetString("Resource.food");
        licenceTitleTxt.text = Manager.Language.GetString("Wow3FortressBuildPanel.licenceTitleTxt");
        buildTxt.text = Manager.Language.GetString("Wow3FortressBuildPanel.buildTxt");
        titleTxt.text = Manager.Language.GetString("Wow3FortressBuildPanel.titleTxt");
    }
    /// <summary>
    /// onMouseClick
    /// </summary>
    /// <param name="go"></param>
    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == buildBtn)
        {
            // The licence count required by wow_fortress_create_license must be at most the
            // player's license_num. Example: a setting of 3 with 2 licences shows the tip instead
            // of opening the confirm panel.
            if (System.Convert.ToInt32(((setting_info)Cache.SettingInfo["wow_fortress_create_license"]).value)<= Data.worldWar.license_num)
            {
                buildOkPanel.show(posinfo);
            }
            else
            {
                Tip.show(Manager.Language.GetString("Wow3FortressBuildPanel.Tip"), 20);
            }
        }
    }
    public void show(WorldWarData.TileInfo info, wow_personal_building_info resInfo)
    {
        posinfo = info;
        gameObject.SetActive(true);
        // The confirm panel receives the resource info here, before the click handler passes it
        // the tile.
        buildOkPanel.resInfo = resInfo;
        setting_info info_s = (setting_info)Cache.SettingInfo["wow_fortress_create_des_2"];
        tipMsgTxt.text = info_s.value;
        setting_info info_c = (setting_info)Cache.SettingInfo["wow_fortress_create_cd"];        
        // The creation cooldown setting is parsed as a float and formatted as a time span.
        timeTxt.text = StringUtil.timeFormat(System.Convert.ToSingle(info_c.value), true);
        bool isCanCreate = true;
        // These defaults show 0 as the requirement with the stock in yellow, so a resource missing
        // from the cost list still displays and does not block building.
        woodMsgTxt.text = string.Format("{0}/[DFCC32FF]{1}[-]", 0, StringUtil.formatCount(Data.role.wood));//Wood condition
        stoneMsgTxt.text = string.Format("{0}/[DFCC32FF]{1}[-]", 0, StringUtil.formatCount(Data.role.rock));//Stone conditions
        cerealsMsgTxt.text = string.Format("{0}/[DFCC32FF]{1}[-]", 0, StringUtil.formatCount(Data.role.food));//Grain level
        ironMsgTxt.text = string.Format("{0}/[DFCC32FF]{1}[-]", 0, StringUtil.formatCount(Data.role.iron));//Iron conditions
        setting_info info_cost = (setting_info)Cache.SettingInfo["wow_fortress_create_cost"];
        // Each cost entry overwrites the line for its key, and keys other than wood, rock, food
        // and iron are ignored. isCanCreate stays true only if every listed cost is covered.
        // Example: a wood cost of 500 with 300 in stock prints the stock in red and disables the
        // button.
        List<ResInfo> reslist = ResInfo.str2list(info_cost.value);
        for (int i = 0; i < reslist.Count; i++)
        {
            ResInfo res = reslist[i];
            if (res.key == "wood")
            {
                woodMsgTxt.text = string.Format("{0}/{1}{2}[-]", res.num, res.num > Data.role.wood ? "[FF0000]" : "[DFCC32FF]", StringUtil.formatCount(Data.role.wood));//Wood condition
                isCanCreate &= res.num <= Data.role.wood;
            }
            else if (res.key == "rock")
            {
                stoneMsgTxt.text = string.Format("{0}/{1}{2}[-]", res.num, res.num > Data.role.rock ? "[FF0000]" : "[DFCC32FF]", StringUtil.formatCount(Data.role.rock));//Stone conditions
                isCanCreate &= res.num <= Data.role.rock;
            }
            else if (res.key == "food")
            {
                cerealsMsgTxt.text = string.Format("{0}/{1}{2}[-]", res.num,res.num>Data.role.food?"[FF0000]":"[DFCC32FF]", StringUtil.formatCount(Data.role.food));//Grain level
                isCanCreate &= res.num <= Data.role.food;
            }
            else if (res.key == "iron")
            {
                ironMsgTxt.text = string.Format("{0}/{1}{2}[-]", res.num, res.num > Data.role.iron ? "[FF0000]" : "[DFCC32FF]", StringUtil.formatCount(Data.role.iron));//Iron conditions
                isCanCreate &= res.num <= Data.role.iron;
            }
        }
        setting_info info_licence= (setting_info)Cache.SettingInfo["wow_fortress_create_license"];
        // Shows the required licence count over the owned count, in red when the setting needs
        // more than license_num, which is the same comparison the click handler makes.
        licenceMsgTxt.text = string.Format("{0}/{1}{2}[-]", info_licence.value, int.Parse(info_licence.value)> Data.worldWar.license_num? "[FF0000]" : "[DFCC32FF]", Data.worldWar.license_num);
        isCanCreate &=  (int.Parse(info_licence.value) <= 10000);
        buildBtn.GetComponent<UIButton>().isEnabled = isCanCreate;
    }
}
