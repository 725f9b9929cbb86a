/*
 * Edits the player's league details. show opens the panel and fills the inputs from Data.league.
 * Save sends League_modify with the five fields. While the panel is enabled, the reply reaches
 * onInfo, which closes the panel and requests League_getinfo to refresh the data. Cancel only
 * hides the panel and sends nothing.
 */
using UnityEngine;

public class LeagueEditPanel : BaseMonoBehaviour {

    public UIInput nameTxt;

    public UIInput shortTxt;

    public UIInput qqTxt;

    public UIInput descTxt;

    public UILabel typeTxt;

    public GameObject saveBtn;

    public GameObject cancelBtn;

    private UILabel ggtxt;//联盟公告

    private UILabel gjzctxt;// gjzctxt  关键字查询

    private UILabel gjmtxt;//  联盟简称   gjmtxt

    private UILabel hztxt;//联系方式   hztxt 

    private UILabel saveBtntxt;//确定修改

    private UILabel cancelBtntxt;//取消

    void Awake()
    {
        // The static labels are looked up under bg by path and localized once, in Awake.
        ggtxt = transform.FindChild("bg/ggtxt").GetComponent<UILabel>();
        gjzctxt = transform.FindChild("bg/gjzctxt").GetComponent<UILabel>();
        gjmtxt = transform.FindChild("bg/gjmtxt").GetComponent<UILabel>();
        hztxt = transform.FindChild("bg/hztxt").GetComponent<UILabel>();
        saveBtntxt = saveBtn.transform.FindChild("Label").GetComponent<UILabel>();
        cancelBtntxt = cancelBtn.transform.FindChild("Label").GetComponent<UILabel>();

        ggtxt.text = Manager.Language.GetString("LeagueEditPanel.ggtxt");
        gjzctxt.text = Manager.Language.GetString("LeagueEditPanel.gjzctxt");
        gjmtxt.text = Manager.Language.GetString("LeagueEditPanel.gjmtxt");
        hztxt.text = Manager.Language.GetString("LeagueEditPanel.hztxt");
        saveBtntxt.text = Manager.Language.GetString("BtnEnsure");
        cancelBtntxt.text = Manager.Language.GetString("BtnCancel");

        UIEventListener.Get(saveBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;
    }

    /// <summary>
    /// The modify reply is heard only between OnEnable and OnDisable, so a reply that arrives after
    /// the panel is hidden is not handled here.
    /// </summary>
    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.League_modify, onInfo);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.League_modify, onInfo);
        }
    }

    private void onInfo(LitJson.JsonData msg)
    {
        // The panel closes only when the server reply arrives, so it stays open while the save is
        // pending.
        gameObject.SetActive(false);

        //更新盟主数据
        Socket.Send(CMD.League_getinfo, null);
    }

    public void show()
    {
        gameObject.SetActive(true);

        nameTxt.value = Data.league.title;
        shortTxt.value = Data.league.short_name;
        // When the league has no info text, the description comes from the cached league_info row
        // keyed by the league id.
        if (Data.league.info == null)
        {
            league_info info = (league_info)Cache.LeagueInfoList[Data.league.id];
            descTxt.value = info.desc;
        }
        else
        {
            descTxt.value = Data.league.info;
        }

        // typeTxt is a label, not an input, so an empty type shows the localized placeholder
        // instead.
        typeTxt.text = !string.IsNullOrEmpty(Data.league.type) ? Data.league.type : Manager.Language.GetString("LeagueEditPanel.typeTxt");
        qqTxt.value = Data.league.contact;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (saveBtn == go)
        {
            LitJson.JsonData param = new LitJson.JsonData();
            param["title"] = nameTxt.value;
            param["short_name"] = shortTxt.value;
            param["info"] = descTxt.value;
            // The type is read from the label's text, so when the league had no type, the
            // localized placeholder is sent back as the type.
            param["type"] = typeTxt.text;
            param["contact"] = qqTxt.value;

            Socket.Send(CMD.League_modify, param);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

}
