/// <summary>
/// 远程日志: 记下日志服务器地址 (GameSetting 的 LogIP/LogPort); 这里只在本地输出
/// </summary>
public class RemoteLog {
    /// <summary>
    /// Created once when the type initializes; every caller shares this instance.
    /// </summary>
    private static readonly RemoteLog instance = new RemoteLog();

    private string ip = string.Empty;
    private int port;

    public static RemoteLog Instance {
        get { return instance; }
    }

    /// <summary>
    /// Only stores the address and logs it; a later call overwrites the earlier values.
    /// </summary>
    public void Start(string logIP, int logPort) {
        ip = logIP;
        port = logPort;
        Debuger.Log("RemoteLog->" + ip + ":" + port);
    }
}
