/*
 * Gives every UI script short accessors to shared singletons: data, game manager, socket, command
 * names, cache, tips, resources, dialogs and the main scene. Each property returns the current
 * instance on every access, so nothing is held here. Cache is backed by the static field on
 * BaseData, so setting it here changes it for every data class too.
 */
using UnityEngine;

/// <summary>
/// 所有界面脚本的基类: 数据、管理器、网络、配置、提示、资源、主界面与对话框
/// </summary>
public class BaseMonoBehaviour : MonoBehaviour {
    /// <summary>
    /// A single command-name instance that all scripts share through CMD.
    /// </summary>
    private static readonly CommandName cmd = new CommandName();

    public static DataManager Data {
        get { return UnitySingleton<DataManager>.Instance; }
    }

    public GameManager Manager {
        get { return UnitySingleton<GameManager>.Instance; }
    }

    public GameSocket Socket {
        get { return GameSocket.Instance; }
    }

    public CommandName CMD {
        get { return cmd; }
    }

    public CacheData Cache {
        get { return BaseData.Cache; }
        set { BaseData.Cache = value; }
    }

    public TipsManager Tip {
        get { return TipsManager.Instance; }
    }

    public ResourceManager Res {
        get { return ResourceManager.Instance; }
    }

    public static IndexMain main {
        get { return GameSocket.main; }
    }

    public DialogManager Dialog {
        get { return DialogManager.Instance; }
    }

    public DiamondsDialog DiamondsDialog {
        get { return DiamondsDialog.Instance; }
    }

    /// <summary>
    /// 清理本地通知
    /// </summary>
    public void CleanNotification() {
        Debuger.Log("CleanNotification");
    }

    /// <summary>
    /// 连接游戏服务器
    /// </summary>
    public void ConnectSocket(System.Action<bool> successBack = null) {
        Socket.SocketInit(successBack);
    }
}
