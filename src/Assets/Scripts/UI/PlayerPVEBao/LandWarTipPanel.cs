/*
 * Shows a tip when a land-war stage ends, with two texts. For the tear land type it shows a fixed
 * message. For other types it formats the land name and the "union_war_immediate_rate" setting
 * value into the message. Either button hides the tip, sends the leave-land command, hides the
 * land-war panel and reopens the land list.
 */
using UnityEngine;

public class LandWarTipPanel : BaseMonoBehaviour
{
    public UISprite mineSp;

    public GameObject okBtn;

    public GameObject closeBtn;

    public UILabel titleTxt;
       
    public UILabel descTxt;

    private UILabel determineTxt;//确定

    public void Awake()
    {
        // The label is found by child path, so renaming okBtn or determineTxt makes FindChild
        // return null and this line throw.
        determineTxt = transform.FindChild("okBtn/determineTxt").GetComponent<UILabel>();
        determineTxt.text = Manager.Language.GetString("BtnEnsure");

        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(okBtn).onClick = onClick;
    }

    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        gameObject.SetActive(false);

        //设置状态
        Socket.Send(CMD.UnionWar_leaveland, null);

        main.hideLandWarPanel();
        main.showLandListPanel(true);
    }

    public void OnEnable()
    {
        

    }

    public void OnDisable()
    {
    }

    public void show(LandWarData.LandBalance value)
    {
        titleTxt.text = Manager.Language.GetString("LandWarTipPanel.titleTxt");

        if (value.type == LandWarData.LandType.Type_Tear)
        {
            descTxt.text = Manager.Language.GetString("LandWarTipPanel.descTxt1");//占领后返回联盟战界面
        }
        else 
        {
            // The setting's value is the second format argument, placed after the land name.
            setting_info setting = (setting_info)Cache.SettingInfo["union_war_immediate_rate"];

            descTxt.text = string.Format(Manager.Language.GetString("LandWarTipPanel.descTxt2"), value.name, setting.value);
        }
    }
}
