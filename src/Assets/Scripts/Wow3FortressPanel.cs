/*
 * Hosts the fortress dialog, which switches between a build view and an upgrade view. show hides
 * both sub-panels, then fills the title, description and level text for one of them before calling
 * that sub-panel's show. While the dialog is enabled, it listens for the server's
 * fortress-creation and fortress-upgrade replies, marks the affected map tile with the returned
 * expire value and closes itself.
 */
using UnityEngine;

public class Wow3FortressPanel : BaseMonoBehaviour
{
    /// <summary>
    ///Building a component panel
    /// </summary>
    public Wow3FortressBuildPanel buildPanel;
    public Wow3FortressUpPanel upPanel;
    /// <summary>
    /// Location information
    /// </summary>
    private WorldWarData.TileInfo _posinfo;
    /// <summary>
    /// closeBtn
    /// </summary>
    private GameObject closeBtn;
    /// <summary>
    /// desTitleTxt
    /// </summary>
    private UILabel desTitleTxt;
    /// <summary>
    /// TitleTxt
    /// </summary>
    private UILabel TitleTxt;
    /// <summary>
    /// fortressSp
    /// </summary>
    private UISprite fortressSp;
    /// <summary>
    /// desMsgTxt
    /// </summary>
    private UILabel desMsgTxt;
    /// <summary>
    /// LvTxt
    /// </summary>
    private UILabel LvTxt;
    public WorldWarMap map;
    void Awake()
    {
        InitPanel();
        // Both sub-panels start hidden, and show later activates exactly one of them.
        upPanel.gameObject.SetActive(false);
        buildPanel.gameObject.SetActive(false);

    }
    /// <summary>
    /// InitPanel
    /// </summary>
    void InitPanel()
    {
        closeBtn = transform.FindChild("closeBtn").gameObject;
        desTitleTxt = transform.FindChild("desTitleTxt").GetComponent<UILabel>();
        TitleTxt = transform.FindChild("title/TitleTxt").GetComponent<UILabel>();
        fortressSp = transform.FindChild("block/fortressSp").GetComponent<UISprite>();
        desMsgTxt = transform.FindChild("desTitleTxt/desMsgTxt").GetComponent<UILabel>();
        LvTxt = transform.FindChild("lv/LvTxt").GetComponent<UILabel>();
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        desTitleTxt.text = Manager.Language.GetString("All.DesTitle");
        // Caps the description label at a width of 300, so long setting text wraps.
        desMsgTxt.maxWidth = 300;
    }
    /// <summary>
    /// onMouseClick
    /// </summary>
    /// <param name="go"></param>
    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            Debug.Log(closeBtn);
            gameObject.SetActive(false);
        }
    }
    public void OnEnable()
    {
        // The reply handlers are live only while the dialog is enabled; OnDisable removes both.
        Socket.addCallBack(CMD.WorldWar_fortress, onFortressInfo);
        Socket.addCallBack(CMD.WorldWar_upfortress, OnUpFotressInfo);
    }
    public void OnDisable()
    {
        Socket.removeCallBack(CMD.WorldWar_fortress, onFortressInfo);
        Socket.removeCallBack(CMD.WorldWar_upfortress, OnUpFotressInfo);
    }
    /// <summary>
    /// onFortressInfo
    /// </summary>
    /// <param name="msg"></param>
    void onFortressInfo(LitJson.JsonData msg)
    {
        int x = (int)msg["data"]["x"];
        int y = (int)msg["data"]["y"];
        int expire = (int)msg["data"]["expire"];
        // The tile at the reply's coordinates starts its build display with expire, and its
        // posInfo, when present, gets a showCD string of the form 2-expire (for example, 2-3600
        // for an expire of 3600).
        WorldFloor floor= map.getFloorTran(x, y);
        floor.showBuild(expire);
        if (floor.posInfo != null)
        {
            floor.posInfo.showCD = string.Format("2-{0}", expire);
        }
        gameObject.SetActive(false);
    }
    /// <summary>
    /// OnUpFotressInfo
    /// </summary>
    /// <param name="msg"></param>
    void OnUpFotressInfo(LitJson.JsonData msg) {
        int x = (int)msg["data"]["x"];
        int y = (int)msg["data"]["y"];
        int expire = (int)msg["data"]["expire"];
        // The upgrade reply updates the tile exactly as the creation reply does, then closes the
        // dialog.
        WorldFloor floor = map.getFloorTran(x, y);
        floor.showBuild(expire);
        if (floor.posInfo != null)
        {
            floor.posInfo.showCD = string.Format("2-{0}", expire);
        }
        gameObject.SetActive(false);
    }
    public void show(WorldWarData.TileInfo info=null,bool isbuild=false, wow_personal_building_info resInfo=null, WorldWarData.FortressInfo finfo=null)
    {
        gameObject.SetActive(true);
        _posinfo = info;
        buildPanel.gameObject.SetActive(false);
        upPanel.gameObject.SetActive(false);
        // isbuild selects the creation view, which shows level 1/4 and passes the tile and
        // resource info to buildPanel. Otherwise the upgrade view shows the current fort level
        // over 4 and calls upPanel.show with no arguments.
        if (isbuild)
        {
            TitleTxt.text = Manager.Language.GetString("FortressPanel.BuildTitle");
            setting_info info_s = (setting_info)Cache.SettingInfo["wow_fortress_create_des_1"];
            desMsgTxt.text = info_s.value;
            LvTxt.text = "1/4";
            buildPanel.show(info, resInfo);
        }
        else
        {
            TitleTxt.text = Manager.Language.GetString("FortressPanel.UpTitle");
            setting_info info_s = (setting_info)Cache.SettingInfo["wow_fortress_lvup_des"];
            desMsgTxt.text = info_s.value;
            LvTxt.text = string.Format("{0}/4", Data.worldWar.fort.level);
            upPanel.show();
        }
    }
}
