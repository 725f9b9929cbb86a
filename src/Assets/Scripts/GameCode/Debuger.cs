using UnityEngine;

/// <summary>
/// 日志: EnableLog 关闭时不输出 (GameSetting 的 showLog)
/// </summary>
public class Debuger {
    public static bool EnableLog = true;

    public static void Log(object message) {
        if (EnableLog) {
            Debug.Log(message);
        }
    }

    public static void LogError(object message) {
        if (EnableLog) {
            Debug.LogError(message);
        }
    }
}
