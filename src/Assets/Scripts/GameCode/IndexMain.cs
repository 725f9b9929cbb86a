using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 主场景: 打开与关闭各个界面
/// </summary>
public class IndexMain : BaseMonoBehaviour {
    /// <summary>
    /// 战斗中(暂停处理网络消息)
    /// </summary>
    public bool inBattle;

    /// <summary>
    /// 界面的父节点
    /// </summary>
    public Transform parent;

    /// <summary>
    /// 点击屏幕的光效
    /// </summary>
    public GameObject tapLight;

    /// <summary>
    /// 网络状态与电量
    /// </summary>
    public UISprite netState;
    public UISprite powerLine;

    /// <summary>
    /// 主界面与当前打开的界面
    /// </summary>
    public IndexPanel indexPanel;
    public GameObject nowPanel;

    private readonly Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();

    void Awake() {
        GameSocket.main = this;
    }

    void Start() {
        showIndexPanel();
    }

    void OnEnable() {
        Socket.addCallBack(CMD.Change, onChange);
    }

    void OnDisable() {
        Socket.removeCallBack(CMD.Change, onChange);
    }

    /// <summary>
    /// 服务器推送的数据变化: 更新角色与主界面
    /// </summary>
    void onChange(JsonData msg) {
        IDictionary change = msg["change"];
        if (change.Contains("role")) {
            Data.role.initData(msg["change"]["role"]);
            if (indexPanel != null) {
                indexPanel.show();
            }
        }
    }


    void OnDestroy() {
        if (GameSocket.main == this) {
            GameSocket.main = null;
        }
    }

    /// <summary>
    /// 打开界面: 加载预设(已打开则复用), 调用它的 show
    /// </summary>
    public GameObject showPanel(string name, object arg = null) {
        GameObject go;
        if (!panels.TryGetValue(name, out go) || go == null) {
            go = ToolKit.loadPrefab<Transform>("panles/" + name, parent, name).gameObject;
            panels[name] = go;
        }
        go.SetActive(true);
        nowPanel = go;
        go.SendMessage("show", arg, SendMessageOptions.DontRequireReceiver);
        return go;
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    private void hidePanel(string name) {
        GameObject go;
        if (panels.TryGetValue(name, out go)) {
            panels.Remove(name);
            if (go != null) {
                Destroy(go);
            }
        }
    }

    public void showTapLight() {
        tapLight.transform.localPosition = Input.mousePosition;
        tapLight.SetActive(false);
        tapLight.SetActive(true);
    }

    public void showIndexPanel() {
        indexPanel = showPanel("IndexPanel").GetComponent<IndexPanel>();
    }

    public void showPlayerInfoPanel(string uid) {
        showPanel("PlayerInfoPanel", uid);
    }





    public void showOpenMoviePanel() {
        showPanel("OpenMoviePanel");
    }

    public void hideOpenMovie() {
        hidePanel("OpenMoviePanel");
    }

    public void hideFirstMovie() {
        hidePanel("FirstMoviePanel");
    }

    public void hideNewFirstMovie() {
        hidePanel("NewFirstMoviePanel");
    }

    public void hideNewHeroOpen() {
        hidePanel("NewHeroPanel");
    }

    public void showHerosPanel(int tab) {
        showPanel("HerosPanel", tab);
    }

    public void hideHero() {
        hidePanel("HerosPanel");
    }

    public void hideTavernPanel() {
        hidePanel("TavernPanel");
    }

    public void hideActHeroLimitPanel() {
        hidePanel("ActHeroLimitPanel");
    }
}
