/*
 * Global static state that lives across scenes: server and log addresses, version numbers,
 * platform flags and the name of the scene to load next. GotoStage sets NextStage and then
 * instantiates the PreLoading prefab from Resources. GotoInitDate bypasses that prefab and loads
 * the DownLoad scene directly when isUpToDate is false.
 */
using UnityEngine;

/// <summary>
/// 全局设置与场景切换
/// </summary>
public class GlobalTools {
    public static bool GameDebug;
    public static bool LoadLocal;

    /// <summary>
    /// 支持第三方(网页)充值
    /// </summary>
    public static bool THRID_SUPPORT;

    /// <summary>
    /// 世界战争联盟: 主页的成员/领地按钮可用(打开成员页或领地页时关闭, 返回主页时再开)
    /// </summary>
    public static bool btn = true;
    /// <summary>
    /// The address and URL strings start as empty strings rather than null, so string operations on
    /// them do not throw before they are filled in.
    /// </summary>
    public static string GameIP = string.Empty;
    public static int GamePort;
    public static string LogIP = string.Empty;
    public static short LogPort;
    public static string GameUrl = string.Empty;
    public static string CacheUrl = string.Empty;
    public static int CacheVer;
    public static int ClientVer;
    public static long ClientTime;
    public static string serverid = string.Empty;
    public static string pf = string.Empty;
    public static string newpf = string.Empty;

    /// <summary>
    /// 版署版本
    /// </summary>
    public static bool isBanshu;
    public static bool isUpToDate;
    public static bool isNewUser;
    public static bool create = true;
    public static bool VIP;
    public static bool HasShare = true;
    public static bool ret;

    /// <summary>
    /// 下一个场景
    /// </summary>
    public static string NextStage = string.Empty;

    /// <summary>
    /// 经由加载界面切换场景
    /// </summary>
    public static void GotoStage(string stage) {
        // NextStage is written before Instantiate because Instantiate runs the new object's Awake
        // at once, and anything there that reads NextStage must already see the new target.
        NextStage = stage;
        Object.Instantiate(Resources.Load("PreLoading"));
    }

    /// <summary>
    /// 资源未初始化时回到下载场景
    /// </summary>
    public static bool GotoInitDate() {
        // Callers treat false as "stop here", since the switch to DownLoad has already begun; true
        // means resources are current and nothing was changed.
        if (!isUpToDate) {
            NextStage = "DownLoad";
            UnityEngine.SceneManagement.SceneManager.LoadScene(NextStage);
            return false;
        }
        return true;
    }
}
