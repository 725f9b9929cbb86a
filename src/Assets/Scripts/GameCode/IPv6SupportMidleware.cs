/*
 * Turns a server address into an IP string and the address family to connect with. A literal IP is
 * kept as it is, with its own family. A host name is resolved through DNS, preferring the first
 * IPv4 result and otherwise using the first address returned. On a DNS socket error, or an empty
 * result, the input and IPv4 are returned unchanged.
 */
using System.Net;
using System.Net.Sockets;

/// <summary>
/// IPv6 支持: 把服务器地址解析成 IP, 并给出连接用的地址族 (IPv4 或 IPv6)
/// </summary>
public class IPv6SupportMidleware {
    public static void getIPType(string serverIp, string serverPort, out string newServerIp, out AddressFamily mode) {
        newServerIp = serverIp;
        mode = AddressFamily.InterNetwork;
        IPAddress address;
        if (IPAddress.TryParse(serverIp, out address)) {
            mode = address.AddressFamily;
            return;
        }
        try {
            IPAddress[] list = Dns.GetHostAddresses(serverIp);
            address = null;
            foreach (IPAddress one in list) {
                // Takes the first address, then swaps it for the first IPv4 address if the current
                // one is not IPv4. Later IPv4 addresses do not replace the first.
                if (address == null || one.AddressFamily == AddressFamily.InterNetwork && address.AddressFamily != AddressFamily.InterNetwork) {
                    address = one;
                }
            }
            if (address != null) {
                newServerIp = address.ToString();
                mode = address.AddressFamily;
            }
        } catch (SocketException e) {
            Debuger.LogError("getIPType " + serverIp + ":" + serverPort + " " + e.Message);
        }
    }
}
