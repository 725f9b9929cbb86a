/*
 * Keeps one TCP connection to the game server and exchanges length-prefixed JSON messages over it.
 * SocketInit picks the address family, starts an asynchronous connect and waits up to three
 * seconds. connectCallback then starts the Receive loop, and each completed read goes to
 * SplitPackage. SplitPackage rebuilds frames across reads using cacheBytes, gunzips each body when
 * isCompress is set, parses it and queues CallbackContext entries on callbackList. Update drains
 * that queue on the main thread into handlers registered under "c.m" keys. InitHandler creates the
 * tables, so it has to run before callbacks are added or replies are parsed.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;
using LitJson;
using UnityEngine;

public class GameSocket : UnitySingleton<GameSocket> {
    private Socket clientSocket;
    /// <summary>
    /// Maps a "c.m" command key, or the special key "Change", to an ArrayList of SocketCallback
    /// delegates; it stays null until InitHandler runs, and addCallBack does nothing before then.
    /// </summary>
    private Hashtable handler;
    /// <summary>
    /// Pending dispatch queue. SplitPackage appends to it on the receive thread while holding
    /// lock(this), and checkUpdateFun removes from it on the main thread under the same lock.
    /// </summary>
    private ArrayList callbackList;
    public static string IP = string.Empty;
    public static int PORT = 0;

    public static bool isCompress = true;
    /// <summary>
    /// Holds the bytes of a read that did not contain a whole frame; SplitPackage puts them in
    /// front of the next read, and Closed clears them.
    /// </summary>
    public byte[] cacheBytes;

    private string nowIP;
    private int nowPort;

    public static IndexMain main;

    private byte[] GameReadPacket = new byte[1024 * 10];

    /// <summary>
    /// Command key of the last Send still waiting for a reply; Send drops the same key until a
    /// reply with that c.m arrives or delaySend clears it.
    /// </summary>
    private string lastSendStr = "";
    /// <summary>
    /// Full JSON text of the last message that could not go out because the socket was down;
    /// sendLostMsg sends it again after a reconnect.
    /// </summary>
    private string lostSendStr = "";

    private Action<bool> _successBack;

    /// <summary>
    /// Counter used in SplitPackage so that only the first handler of a command receives the change
    /// list.
    /// </summary>
    private int first;

    public delegate void SocketCallback(JsonData msg);

    /// <summary>
    /// Closes any previous connection and connects again to GlobalTools.GameIP and GamePort. The
    /// wait blocks the calling thread for up to 3000 ms: on timeout the socket is closed and a tip
    /// is shown; on success successBack(true) runs and the endpoint is kept in nowIP and nowPort.
    /// checkConnect, scheduled 0.2 s later, reports false through the same callback if canConnected
    /// is not set.
    /// </summary>
    public void SocketInit(Action<bool> successBack = null) {
        IP = GlobalTools.GameIP;
        PORT = GlobalTools.GamePort;
        Closed();
        Debuger.Log("Before Ip:" + IP + " Port:" + PORT);

        string tempIP;
        AddressFamily mode = AddressFamily.InterNetwork;
        // Returns the address family the socket must be created with and may return a rewritten
        // address; an empty tempIP keeps the configured IP.
        IPv6SupportMidleware.getIPType(IP, PORT.ToString(), out tempIP, out mode);
        if (!string.IsNullOrEmpty(tempIP))
            IP = tempIP;

        clientSocket = new Socket(mode, SocketType.Stream, ProtocolType.Tcp);
        Debuger.Log("Socket AddressFamily :" + mode + "ServerIp:" + IP + " Port:" + PORT);

        _successBack = successBack;
        Invoke("checkConnect", 0.2f);

        // IPAddress.Parse throws on a host name, so IP must already be a literal address here.
        IPAddress ipAddress = IPAddress.Parse(IP);
        IPEndPoint remoteEp = new IPEndPoint(ipAddress, PORT);
        IAsyncResult ar = clientSocket.BeginConnect(remoteEp, new AsyncCallback(connectCallback), clientSocket);
        bool success = ar.AsyncWaitHandle.WaitOne(3000, true);
        if (!success) {
            Closed();
            TipsManager.Instance.show(Manager.Language.GetString("GameSocket.Instance"));
        } else if (clientSocket.Connected) {
            if (successBack != null)
                successBack(true);
            nowIP = IP;
            nowPort = PORT;
        }
    }

    private bool canConnected;

    /// <summary>
    /// Polls every 0.2 s while canConnected is true. Once it is false, meaning no connect completed
    /// or EndConnect failed, it passes false to the pending callback and stops polling.
    /// </summary>
    private void checkConnect() {
        if (!canConnected) {
            if (_successBack != null)
                _successBack(false);
        } else {
            Invoke("checkConnect", 0.2f);
        }
    }

    public bool isConnected() {
        return clientSocket.Connected;
    }

    /// <summary>
    /// Creates the handler table and the queue on the first call and empties both on every call, so
    /// registrations from an earlier scene are dropped.
    /// </summary>
    public void InitHandler() {
        if (handler == null) {
            handler = new Hashtable();
            callbackList = new ArrayList();
        }
        handler.Clear();
        callbackList.Clear();
    }

    /// <summary>
    /// Posts one asynchronous read into a fresh 8192-byte buffer; receiveCallback posts the next
    /// read, so only one read is outstanding at a time.
    /// </summary>
    public void Receive() {
        SocketStateObject state = new SocketStateObject(8192);
        clientSocket.BeginReceive(state.buffer, 0, state.buffer.Length,
            SocketFlags.None, new AsyncCallback(receiveCallback), state);
    }

    /// <summary>
    /// Runs on a thread-pool thread. A completion for a socket that a later SocketInit has replaced
    /// is closed and ignored, so only the current clientSocket starts receiving.
    /// </summary>
    private void connectCallback(IAsyncResult asyncConnect) {
        Socket socket = (Socket) asyncConnect.AsyncState;
        if (socket != clientSocket) {
            socket.Close();
            return;
        }
        try {
            socket.EndConnect(asyncConnect);
            canConnected = socket.Connected;
            if (canConnected)
                Receive();
        } catch (Exception e) {
            canConnected = false;
            Debuger.Log("connect error." + e);
        }
        Debuger.Log("connect to Service!->" + canConnected);
    }

    /// <summary>
    /// Returns at once while main.inBattle is true, so queued replies wait until the battle ends.
    /// </summary>
    public void Update() {
        if (main != null && main.inBattle) {
            return;
        }
        checkUpdateFun(callbackList, true);
    }

    /// <summary>
    /// Runs every change callback in order, then clears the list so the same change data is not
    /// delivered twice.
    /// </summary>
    private void checkUpdateChangeFun(ArrayList hp) {
        if (hp != null && hp.Count > 0) {
            for (int i = 0; i < hp.Count; i++) {
                CallbackContext context = (CallbackContext) hp[i];
                context.func(context.data);
            }
            hp.Clear();
        }
    }

    /// <summary>
    /// Takes entries from the front one at a time under the lock that receiveCallback holds, so
    /// dispatching does not race with SplitPackage appending. Change callbacks run before the
    /// command's own handler, and draining stops mid-queue if a handler starts a battle.
    /// </summary>
    private void checkUpdateFun(ArrayList hp, bool showLog = false) {
        if (hp != null && hp.Count > 0) {
            while (hp.Count > 0) {
                if (main != null && main.inBattle) {
                    break;
                }
                CallbackContext context;
                lock (this) {
                    context = (CallbackContext) hp[0];
                    hp.RemoveAt(0);
                }
                Debuger.Log("recv(" + (context.change == null ? "0" : "1") + ")->" + context.data.ToJson());
                if (context.change != null)
                    checkUpdateChangeFun(context.change);
                context.func(context.data);
            }
        }
    }

    /// <summary>
    /// The next read gets its own SocketStateObject, so Receive can be posted before parsing.
    /// Exactly read bytes are copied out of the state buffer first. Any socket or parse exception
    /// closes the connection.
    /// </summary>
    private void receiveCallback(IAsyncResult ar) {
        if (clientSocket.Connected == false) {
            return;
        }
        try {
            lock (this) {
                SocketStateObject state = (SocketStateObject) ar.AsyncState;

                int read = clientSocket.EndReceive(ar);
                if (read <= 0) {
                    clientSocket.Close();
                }
                Receive();
                byte[] bytes = new byte[read];
                Array.Copy(state.buffer, 0, bytes, 0, read);
                SplitPackage(bytes, 0);
            }
        } catch (Exception e) {
            Debuger.Log("解析数据出错 error." + e);
            Closed();
        }
    }

    /// <summary>
    /// A frame is a 4-byte big-endian body length followed by the body. Example: header 00 00 00 2A
    /// means 42; with 50 bytes read, l2 = 46, so the 42-byte body is parsed and the last 4 bytes
    /// are passed back in as a new buffer. An incomplete body sends the whole buffer to cacheBytes
    /// to wait for the next read.
    /// </summary>
    private void SplitPackage(byte[] bytes, int index) {
        while (true) {
            if (index == bytes.Length)
                break;
            if (cacheBytes != null) {
                byte[] totalBytes = new byte[bytes.Length + cacheBytes.Length];
                Array.Copy(cacheBytes, 0, totalBytes, 0, cacheBytes.Length);
                Array.Copy(bytes, 0, totalBytes, cacheBytes.Length, bytes.Length);
                bytes = totalBytes;
                cacheBytes = null;
            }
            if (bytes.Length < 4) {
                cacheBytes = bytes;
                break;
            }
            var lenBytes = new byte[4];
            var next = index + 4;
            Array.Copy(bytes, index, lenBytes, 0, 4);
            // BitConverter reads in host order, and HostToNetworkOrder swaps the bytes back on
            // little-endian hosts, so the big-endian header becomes the right int.
            var len = BitConverter.ToInt32(lenBytes, 0);
            var l = IPAddress.HostToNetworkOrder(len);
            var l2 = bytes.Length - 4;
            if (l <= l2) {
                var msgBytes = new byte[l];
                Array.Copy(bytes, next, msgBytes, 0, l);
                msgBytes = isCompress ? decompression(msgBytes) : msgBytes;
                string str = Encoding.UTF8.GetString(msgBytes);
                JsonData jo = JsonMapper.ToObject(str);
                // Dispatch key in the same "c.m" form that Send splits and addCallBack registers.
                string cmd = jo["c"] + "." + jo["m"];
                // A reply to the pending command lifts Send's duplicate guard at once.
                if (cmd == lastSendStr) {
                    lastSendStr = "";
                }
                IDictionary iDictionary = jo;
                bool hasErr = iDictionary.Contains("error");
                bool hasChange = iDictionary.Contains("change");
                ArrayList changes = null;
                // Each "Change" handler is queued with this message as its payload; they run
                // before the command handler in checkUpdateFun.
                if (hasChange && handler["Change"] != null) {
                    changes = new ArrayList();
                    var list = (ArrayList) handler["Change"];
                    foreach (SocketCallback callback in list) {
                        changes.Add(new CallbackContext(callback, jo));
                    }
                }
                // Role.register is the only command whose error reply still reaches its own
                // handlers; GlobalTools.create is set to false first.
                if (hasErr && cmd == "Role.register") {
                    GlobalTools.create = false;
                }
                if (hasErr == false || cmd == "Role.register") {
                    if (handler[cmd] != null) {
                        first = 0;
                        ArrayList list = (ArrayList) handler[cmd];
                        if (list == null || list.Count == 0) {
                            callbackList.Add(new CallbackContext(OnChange, jo, changes));
                        } else {
                            foreach (SocketCallback callback in list) {
                                // Attaches the change list to the first handler only, so change
                                // callbacks fire once per message. Example: with three handlers,
                                // the first gets changes and the other two get null.
                                ArrayList _changes = (++first == 1 ? changes : null);
                                callbackList.Add(new CallbackContext(callback, jo, _changes));
                            }
                        }
                    } else {
                        // Commands with no registered handler are still queued with OnChange, so
                        // any change payload is delivered.
                        callbackList.Add(new CallbackContext(OnChange, jo, changes));
                        Debuger.Log("Get CMD " + cmd + " not handler");
                        Debuger.Log("recMsg:" + jo.ToJson());
                    }
                } else {
                    // Error replies for every other command go only to OnErrorHandler; the
                    // command's own handlers are not called.
                    SocketCallback callback = OnErrorHandler;
                    callbackList.Add(new CallbackContext(callback, jo));
                }
                var l3 = l2 - l;

                if (l3 > 0) {
                    var bytes2 = new byte[l3];
                    Array.Copy(bytes, next + l, bytes2, 0, l3);
                    SplitPackage(bytes2, 0);
                    break;
                }

                break;
            } else {
                cacheBytes = bytes;
                break;
            }
        }
    }

    private static void OnChange(JsonData msg) {
        Debuger.Log("OnChange->" + msg.ToJson());
    }

    /// <summary>
    /// An error containing "Resource.Item.Failed." is split on '.', and the fourth part is looked
    /// up as an item id to show its coloured name. Example: "Resource.Item.Failed.1001" gives
    /// args[3] = "1001". Any other error text is used as a language key for a red tip.
    /// </summary>
    private static void OnErrorHandler(JsonData msg) {
        Debuger.Log("error->" + msg.ToJson());
        string error = (string) msg["error"];
        if (error.IndexOf("Resource.Item.Failed.", StringComparison.Ordinal) != -1) {
            CacheWrap<item_info> ItemList = CacheData.Instance.ItemList;
            string[] args = StringUtil.Split(error, ".");
            item_info info = (item_info) ItemList[args[3]];
            if (info != null) {
                TipsManager.Instance.show(
                    "" + ItemConstants.getColorNameByQuality(info) +
                    UnitySingleton<GameManager>.Instance.Language.GetString("GameSocket.Instance1"));
            }
        } else {
            TipsManager.Instance.show("[FF3333]" +
                                      UnitySingleton<GameManager>.Instance.Language.GetString((string) msg["error"]) +
                                      "[-]");
        }
    }

    //发送消息
    public void Send(string c, object obj = null, Action errorBack = null) {
        // c must contain a dot or strs[1] throws; only the first two parts are used. The signature
        // s is computed over the JSON without s, then added and the JSON is built again.
        JsonData data = new JsonData();
        string[] strs = c.Split('.');
        data["c"] = strs[0];
        data["m"] = strs[1];
        if (obj != null) {
            string dataStr = JsonMapper.ToJson(obj);
            JsonData rd = obj as JsonData;
            // A JsonData payload is used as-is; any other object is turned into JSON text and
            // parsed back into JsonData.
            JsonData d = rd == null ? JsonMapper.ToObject(dataStr) : rd;
            data["data"] = d;
        }
        string s = data.ToJson();
        data["s"] = TakenTools.getSign(s);
        s = data.ToJson();
        if (lastSendStr == c) {
            return;
        }
        CancelInvoke("delaySend");
        // Restarting the timer makes the guard last ten seconds from the latest send.
        Invoke("delaySend", 10);
        lastSendStr = c;
        SendMessage(s, errorBack);
    }

    private void delaySend() {
        lastSendStr = "";
    }

    /// <summary>
    /// 发送消息 BeginSend,
    /// </summary>
    /// <param name="str">信息.</param>
    private void SendMessage(string str, Action errorBack = null) {
        // While disconnected, errorBack runs, the text is kept in lostSendStr for sendLostMsg, and
        // showConnect offers a reconnect.
        if (clientSocket == null || clientSocket.Connected == false) {
            if (errorBack != null)
                errorBack();
            lostSendStr = str;
            showConnect();
            return;
        }
        try {
            var bytes = Encoding.UTF8.GetBytes(str);

            var len = bytes.Length;
            // The prefix is the UTF-8 byte count, not the character count, written big-endian to
            // match SplitPackage. Example: "{}" gives 2, sent as 00 00 00 02.
            var len2 = IPAddress.HostToNetworkOrder(len);
            var bl = BitConverter.GetBytes(len2);

            var bytes2 = new byte[bl.Length + bytes.Length];

            Array.Copy(bl, 0, bytes2, 0, bl.Length);
            Array.Copy(bytes, 0, bytes2, bl.Length, bytes.Length);

            IAsyncResult asyncSend = clientSocket.BeginSend(bytes2, 0, bytes2.Length, SocketFlags.None,
                new AsyncCallback(sendCallback), clientSocket);
            Debuger.Log("send -->" + str + " size:" + bytes.Length);
        } catch {
            Debuger.Log("send message error");
        }
    }

    public void sendLostMsg() {
        // Stored text containing "update" is not resent.
        if (!string.IsNullOrEmpty(lostSendStr) && lostSendStr.IndexOf("update", StringComparison.Ordinal) == -1)
            SendMessage(lostSendStr);
    }

    /// <summary>
    /// GZip of the UTF-8 text; zip.Close writes the gzip trailer, and MemoryStream.ToArray still
    /// works on the closed stream.
    /// </summary>
    public static byte[] compress(string msg) {
        var ms = new MemoryStream();
        var zip = new GZipOutputStream(ms);
        var src = Encoding.UTF8.GetBytes(msg);
        zip.Write(src, 0, src.Length);
        zip.Close();
        var bytes = ms.ToArray();
        return bytes;
    }

    /// <summary>
    /// Reads the gzip stream in 4096-byte chunks until Read returns 0 and collects them in a memory
    /// stream.
    /// </summary>
    public static byte[] decompression(byte[] msg) {
        var zip = new GZipInputStream(new MemoryStream(msg));
        var ms = new MemoryStream();
        int size;
        var data = new byte[4096];
        while ((size = zip.Read(data, 0, data.Length)) != 0) {
            ms.Write(data, 0, size);
        }
        var bytes = ms.ToArray();
        return bytes;
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="obj"></param>
    public void SendMessage(object obj) {
        // Sends a marshalled struct behind a 2-byte host-order length header, unlike the 4-byte
        // big-endian header of the string overload. It blocks up to 5000 ms and closes the socket
        // on timeout.
        if (clientSocket.Connected == false) {
            TipsManager.Instance.show(Manager.Language.GetString("GameSocket.Instance2"));
            return;
        }
        try {
            var headLength = (short) Marshal.SizeOf((obj));

            var headBytes = BitConverter.GetBytes(headLength);
            var bodyBytes = StructToBytes(obj);

            var sbytes = new byte[headBytes.Length + bodyBytes.Length];

            Array.Copy(headBytes, 0, sbytes, 0, headBytes.Length);
            Array.Copy(bodyBytes, 0, sbytes, headBytes.Length, bodyBytes.Length);

            var nLen = Marshal.SizeOf(headLength) + Marshal.SizeOf(obj);

            IAsyncResult asyncSend = clientSocket.BeginSend(sbytes, 0, nLen, SocketFlags.None,
                new AsyncCallback(sendCallback), clientSocket);
            bool success = asyncSend != null && asyncSend.AsyncWaitHandle.WaitOne(5000, true);

            if (!success) {
                clientSocket.Close();
                Debuger.Log("Time Out !");
            }
        } catch (Exception e) {
            Debuger.Log("send message error: " + e);
        }
    }

    /// <summary>
    /// 结构体转化为bytes数组
    /// </summary>
    /// <param name="structObj"></param>
    /// <returns></returns>
    public byte[] StructToBytes(object structObj) {
        // Copies through unmanaged memory sized by Marshal.SizeOf; the finally block frees it even
        // if marshalling throws.
        int size = Marshal.SizeOf(structObj);
        IntPtr buffer = Marshal.AllocHGlobal(size);
        try {
            Marshal.StructureToPtr(structObj, buffer, false);
            byte[] bytes = new byte[size];
            Marshal.Copy(buffer, bytes, 0, size);
            return bytes;
        } finally {
            Marshal.FreeHGlobal(buffer);
        }
    }

    /// <summary>
    /// bytes数组转化为结构体
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="strcutType"></param>
    /// <returns></returns>
    public object BytesToStruct(byte[] bytes, Type strcutType) {
        // bytes must hold at least Marshal.SizeOf(strcutType) bytes, or Marshal.Copy throws.
        int size = Marshal.SizeOf(strcutType);
        IntPtr buffer = Marshal.AllocHGlobal(size);
        try {
            Marshal.Copy(bytes, 0, buffer, size);
            return Marshal.PtrToStructure(buffer, strcutType);
        } finally {
            Marshal.FreeHGlobal(buffer);
        }
    }

    /// <summary>
    /// 当发送完毕的时候执行这个方法
    /// </summary>
    /// <param name="asyncSend"></param>
    private void sendCallback(IAsyncResult asyncSend) {
        Debuger.Log("Sent bytes to server.");
    }

    /// <summary>
    /// 和socket断开连接
    /// </summary>
    public void Closed() {
        // Only a connected socket is shut down and closed. cacheBytes is cleared every time, so a
        // partial frame does not merge with the next connection's data.
        if (clientSocket != null && clientSocket.Connected) {
            clientSocket.Shutdown(SocketShutdown.Both);
            clientSocket.Close();
        }
        cacheBytes = null;

        Debuger.Log("close!!!");
    }

    public bool Connected {
        get { return clientSocket != null && clientSocket.Connected; }
    }

    /// <summary>
    /// Several callbacks may share a key and are queued in the order they were registered; adding
    /// the same delegate twice makes it run twice.
    /// </summary>
    public void addCallBack(String c, SocketCallback callback) {
        if (handler == null)
            return;
        string cmd = c;
        ArrayList array = (ArrayList) handler[cmd];
        if (array == null) {
            array = new ArrayList();
            handler[cmd] = array;
        }
        array.Add(callback);
    }

    /// <summary>
    /// ArrayList.Remove drops the first equal delegate; a key with no list is ignored.
    /// </summary>
    public void removeCallBack(String c, SocketCallback callback) {
        string cmd = c;
        ArrayList array = (ArrayList) handler[cmd];
        if (array == null)
            return;
        array.Remove(callback);
    }

    /// <summary>
    /// Outside the Login stage, asks the player in a dialog whose answer goes to DialogBack; on the
    /// Login stage it reconnects at once with no callback.
    /// </summary>
    public void showConnect() {
        if (!clientSocket.Connected) {
            if (GlobalTools.NextStage != "Login") {
                string[] items = new[] {
                    Manager.Language.GetString("GameSocket.str"),
                    Manager.Language.GetString("CheckQuit.Dialog.show1")
                };

                main.Dialog.show(Manager.Language.GetString("GameSocket.Dialog1"),
                    Manager.Language.GetString("GameSocket.Dialog2"), DialogBack, 0, items);
            }
            else {
                SocketInit();
            }
        }
    }

    /// <summary>
    /// Yes reconnects, then logs in again, asks for chat logs and resends the lost message; the
    /// callback ignores its bool argument. No exits the game.
    /// </summary>
    private void DialogBack(bool yes) {
        if (yes) {
            SocketInit((boo) => {
                Send(CMD.Role_loginr, Data.Manager.loginMsg);
                Send(CMD.Chat_logs);
                sendLostMsg();
            });
        }
        else {
            Manager.exit();
        }
    }

    /// <summary>
    /// DES with the given key and IV in the provider's default CBC mode; FlushFinalBlock writes the
    /// padded final block before the bytes are read.
    /// </summary>
    public static byte[] DESEncrypt(byte[] data, byte[] desrgbKey, byte[] desrgbIV) {
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        using (MemoryStream s = new MemoryStream()) {
            using (CryptoStream cs = new CryptoStream(s, DES.CreateEncryptor(desrgbKey, desrgbIV),
                CryptoStreamMode.Write)) {
                cs.Write(data, 0, data.Length);
                cs.FlushFinalBlock();
                return s.ToArray();
            }
        }
    }

    /// <summary>
    /// FlushFinalBlock removes the padding and throws a CryptographicException if the padding is
    /// invalid.
    /// </summary>
    public static byte[] DESDecrypt(byte[] data, byte[] desrgbKey, byte[] desrgbIV) {
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        using (MemoryStream s = new MemoryStream()) {
            DES.Mode = CipherMode.CBC;
            using (CryptoStream cs = new CryptoStream(s, DES.CreateDecryptor(desrgbKey, desrgbIV),
                CryptoStreamMode.Write)) {
                cs.Write(data, 0, data.Length);
                cs.FlushFinalBlock();
                return s.ToArray();
            }
        }
    }

    /// <summary>
    /// Decrypts with the key and IV built below from UTF-8 strings and logs the time taken in
    /// milliseconds.
    /// </summary>
    public static byte[] Decrypt(byte[] data) {
        System.Diagnostics.Stopwatch timer = new System.Diagnostics.Stopwatch();
        timer.Start();
        byte[] desrgbKey = System.Text.Encoding.UTF8.GetBytes("DES__KEY");
        byte[] desrgbIV = System.Text.Encoding.UTF8.GetBytes("DES___IV");
        var arr = DESDecrypt(data, desrgbKey, desrgbIV);
        timer.Stop();
        Debuger.Log("Decrypt->" + timer.ElapsedMilliseconds);
        return arr;
    }

    /// <summary>
    /// Per-read buffer passed as the async state, so each BeginReceive writes into its own array.
    /// </summary>
    private class SocketStateObject {
        internal byte[] buffer;

        internal SocketStateObject(int size) {
            buffer = new byte[size];
        }
    }

    /// <summary>
    /// One queued dispatch: the handler, the parsed message and the optional change callbacks to
    /// run before it.
    /// </summary>
    private class CallbackContext {
        public SocketCallback func;
        public JsonData data;
        public ArrayList change;

        internal CallbackContext(SocketCallback _func, JsonData _data, ArrayList _change = null) {
            func = _func;
            data = _data;
            change = _change;
        }
    }
}
