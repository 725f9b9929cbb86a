/*
 * Confirmation dialog for placing a military building on a map tile. A caller sets resInfo, then
 * calls show with the tile. show stores the position, activates the panel and writes a prompt
 * naming the building, its level and the coordinates. Confirm sends the tile x, y and the typed
 * name to the server; close, cancel and confirm all hide the panel.
 */
using LitJson;
using Wszw;
using Valbero.Modules.Sockets;
using UnityEngine;
using Translate;
using static Tips;

public class Wow3BuildOkPanel : BaseMonoBehaviour
{
    /// <summary>
    /// 坐标信息
    /// </summary>
    private WorldWarData.TileInfo posinfo;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    private GameObject closeBtn;

    /// <summary>
    /// 提示文本
    /// </summary>
    private UILabel tipTxt;

    /// <summary>
    /// 取消按钮
    /// </summary>
    private GameObject cancleBtn;
 
    /// <summary>
    /// 确定按钮
    /// </summary>
    private GameObject okBtn;

    /// <summary>
    /// 标题
    /// </summary>
    private UILabel titleTxt;

    /// <summary>
    /// 输入框
    /// </summary>
    private UIInput inputTxt;

    /// <summary>
    /// 警告
    /// </summary>
    private UILabel warningTxt;

    /// <summary>
    /// 取消文本
    /// </summary>
    private UILabel cancleTxt;

    /// <summary>
    /// 确定文本
    /// </summary>
    private UILabel okTxt;

    /// <summary>
    /// 当前要建造的建筑信息
    /// </summary>
    public wow_personal_building_info resInfo;

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        InitPanel();
    }

    /// <summary>
    /// 初始化面板
    /// </summary>
    private void InitPanel()
    {
        closeBtn = transform.FindChild("closeBtn").gameObject;
        tipTxt = transform.FindChild("tipTxt").GetComponent<UILabel>();
        cancleBtn = transform.FindChild("cancleBtn").gameObject;        
        okBtn = transform.FindChild("okBtn").gameObject;
        titleTxt = transform.FindChild("title/titleTxt").GetComponent<UILabel>();
        inputTxt = transform.FindChild("Input").GetComponent<UIInput>();
        warningTxt = transform.FindChild("warning/warningTxt").GetComponent<UILabel>();
        cancleTxt = transform.FindChild("cancleBtn/cancleTxt").GetComponent<UILabel>();
        okTxt = transform.FindChild("okBtn/okTxt").GetComponent<UILabel>();
        
        //修改文本
        warningTxt.text = Manager.Language.GetString("Wow3BuildOkPanel.warningTxt");
        cancleTxt.text = Manager.Language.GetString("BtnCancel");
        okTxt.text = Manager.Language.GetString("BtnEnsure");
        // The input starts with localized default text, so confirming without typing sends that
        // default as the building name.
        inputTxt.text = Manager.Language.GetString("Wow3BuildOkPanel.inputTxt");

        //为按钮设置事件
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(cancleBtn).onClick = onMouseClick;
        UIEventListener.Get(okBtn).onClick = onMouseClick;
    }

    /// <summary>
    /// 响应按钮点击
    /// </summary>
    /// <param name="go"></param>
    private void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)　//关闭按钮
        {

        }
        else if (go == cancleBtn)  //取消按钮
        { 

        }
        else if (go == okBtn)  //确定按钮
        {
            // posinfo is only set by show, so this branch relies on show having run for the
            // current tile.
            JsonData data = new JsonData();
            data["x"] = posinfo.x;
            data["y"] = posinfo.y;
            data["name"] = inputTxt.value;
            //发送协议创建军事建筑
            Socket.Send(CMD.WorldWar_fortress,data);
            
        }
        // Every button reaches this line, so each click closes the dialog after any request is
        // sent.
        gameObject.SetActive(false);
    }

    /// <summary>
    ///  建造军事建筑
    /// </summary>
    public void show(WorldWarData.TileInfo info)
    {
        posinfo = info;

        //显示确认建造页面
        gameObject.SetActive(true);

        // Activating the panel first matters: if it has never been active, SetActive(true) runs
        // Awake, which finds tipTxt before it is written here. The [ffff00]...[-] tags colour the
        // level, so a level-2 building at (12,7) shows Lv2. The coordinate bracket opened here is
        // closed by the second localized string.
        tipTxt.text = Manager.Language.GetString("Wow3BuildOkPanel.tipTxt1") + resInfo.name
            + " \n[ffff00]Lv" + resInfo.level+"[-][00ff00]("+
            info.x+","+info.y+Manager.Language.GetString("Wow3BuildOkPanel.tipTxt2");
    }

    public void OnEnable()
    {
        // The title is blanked each time the panel becomes active.
        titleTxt.text = string.Empty;
    }

    public void OnDisable()
    {

    }

}
