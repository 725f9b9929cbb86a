// A stand-in for the game's server, for running and testing the client on this machine: NOT the real game server.
// It answers GameSocket's requests (4-byte big-endian length + UTF-8 JSON {"c","m","data","s"}) with
// 4-byte big-endian length + gzip-compressed JSON {"c","m","data"} taken from a scenario file, and serves the
// client's HTTP fetches (as the HTTP proxy it is pointed at) from the same scenario. It knows no command or screen.
//   dotnet run --project stubs/GameServer -- SCENARIO.json [PORT]     (HTTP on PORT+1)
// Scenario: a JSON object. Keys are commands ("Role.loginr") or HTTP paths ("/Tool_Version/getServers", matched
// as the longest prefix of the request path). Values: a plain value is the data; an array answers successive
// requests in turn (the last element repeats); {"error": E} answers with that error; {"change": C, "data": D}
// adds a change block; {"push": {"C.m": D, ...}} (beside "data") then sends those messages as the server's own; for HTTP, {"gzip": X} answers with the gzip-compressed JSON of X. Unnamed commands get
// {"data":{}}, unnamed paths 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public class GameServer
{
    private static readonly JsonSerializerOptions Relaxed = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    private readonly JsonObject scenario;
    private readonly Dictionary<string, int> turns = new Dictionary<string, int>();
    private readonly List<string> requests = new List<string>();
    private readonly List<TcpClient> clients = new List<TcpClient>();
    private readonly List<NetworkStream> games = new List<NetworkStream>();
    private TcpListener gameListener, httpListener;

    /// <summary>Where the request lines are printed too (standard output by default; null for nowhere).</summary>
    public TextWriter Output { get; set; } = Console.Out;
    public int Port { get; private set; }
    /// <summary>Milliseconds before each answer, a network's round trip: a screen may listen just after it sends, as some of the game's do (the run from the command line; the tests keep 0).</summary>
    public int Latency { get; set; }
    public int HttpPort { get; private set; }

    /// <param name="port">The game socket's port; HTTP listens on port+1. 0 picks free ports (see Port, HttpPort).</param>
    public GameServer(string scenarioJson, int port)
    {
        scenario = JsonNode.Parse(scenarioJson) as JsonObject ?? throw new ArgumentException("The scenario must be a JSON object.");
        Port = port;
        HttpPort = port == 0 ? 0 : port + 1;
    }

    /// <summary>The request lines received so far ("Role.loginr {...}", "GET /path"), a snapshot.</summary>
    public List<string> Requests { get { lock (requests) return new List<string>(requests); } }

    public void Start()
    {
        try
        {
            gameListener = new TcpListener(IPAddress.Loopback, Port);
            gameListener.Start();
            Port = ((IPEndPoint)gameListener.LocalEndpoint).Port;
            httpListener = new TcpListener(IPAddress.Loopback, HttpPort);
            httpListener.Start();
            HttpPort = ((IPEndPoint)httpListener.LocalEndpoint).Port;
        }
        catch { Stop(); throw; }
        Print("GameServer stand-in listening: game socket 127.0.0.1:" + Port + ", HTTP (proxy) 127.0.0.1:" + HttpPort, false);
        Task.Run(() => AcceptLoop(gameListener, ServeGame));
        Task.Run(() => AcceptLoop(httpListener, ServeHttp));
    }

    public void Stop()
    {
        gameListener?.Stop();
        httpListener?.Stop();
        lock (clients) { foreach (var c in clients) c.Close(); clients.Clear(); }
    }

    private void AcceptLoop(TcpListener listener, Action<TcpClient> serve)
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); } catch { return; } // stopped
            lock (clients) clients.Add(client);
            Task.Run(() =>
            {
                try { serve(client); } catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
                catch (Exception e) { Print("error: " + e, false); }
                finally { lock (clients) clients.Remove(client); client.Close(); }
            });
        }
    }

    private void Print(string line, bool record = true)
    {
        if (record) lock (requests) requests.Add(line);
        var output = Output;
        if (output == null) return;
        lock (output) { output.WriteLine(line); output.Flush(); }
    }

    // The scenario's answer for a key: an array gives its elements in turn, the last one repeating.
    private JsonNode Next(string key)
    {
        JsonNode value = scenario[key];
        if (value is JsonArray array && array.Count > 0)
            lock (turns)
            {
                turns.TryGetValue(key, out int n);
                turns[key] = n + 1;
                value = array[Math.Min(n, array.Count - 1)];
            }
        return value?.DeepClone();
    }

    private void ServeGame(TcpClient client)
    {
        var stream = client.GetStream();
        lock (games) games.Add(stream);
        var buffer = new List<byte>();
        var chunk = new byte[8192];
        int read;
        while ((read = stream.Read(chunk, 0, chunk.Length)) > 0)
        {
            buffer.AddRange(chunk.Take(read));
            while (buffer.Count >= 4)
            {
                int length = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(buffer.Take(4).ToArray(), 0));
                if (buffer.Count < 4 + length) break;
                string text = Encoding.UTF8.GetString(buffer.Skip(4).Take(length).ToArray());
                buffer.RemoveRange(0, 4 + length);
                List<byte[]> answers = Answer(text);
                Thread.Sleep(Latency);
                foreach (byte[] answer in answers) Write(stream, answer);
            }
        }
    }

    private List<byte[]> Answer(string text)
    {
        string c, m, data;
        try
        {
            using var doc = JsonDocument.Parse(text);
            var root = doc.RootElement;
            c = root.TryGetProperty("c", out var ce) ? ce.ToString() : "";
            m = root.TryGetProperty("m", out var me) ? me.ToString() : "";
            data = root.TryGetProperty("data", out var de) ? " " + de.GetRawText().Replace("\r", "").Replace("\n", " ") : "";
            Print(c + "." + m + data);
        }
        catch (JsonException) { Print("(not JSON) " + text); return new List<byte[]>(); }

        var reply = new JsonObject { ["c"] = c, ["m"] = m };
        string key = scenario.ContainsKey(c + "." + m + data) ? c + "." + m + data : c + "." + m; // "C.m DATA" first
        JsonNode value = Next(key);
        if (value is JsonObject o && o.ContainsKey("error")) reply["error"] = o["error"]?.DeepClone();
        else if (value is JsonObject oc && (oc["change"] is JsonObject || oc["push"] is JsonObject)) // not a data field named so
        {
            reply["data"] = oc["data"]?.DeepClone() ?? new JsonObject();
            if (oc.ContainsKey("change")) reply["change"] = oc["change"]?.DeepClone();
        }
        else reply["data"] = scenario.ContainsKey(key) ? value : new JsonObject();
        var answers = new List<byte[]> { Gzip(reply.ToJsonString(Relaxed)) };
        if (value is JsonObject op && op["push"] is JsonObject pushes)
            foreach (var push in pushes)
            {
                string[] cm = push.Key.Split('.', 2);
                answers.Add(Gzip(new JsonObject { ["c"] = cm[0], ["m"] = cm[1], ["data"] = push.Value?.DeepClone() }.ToJsonString(Relaxed)));
            }
        return answers;
    }

    private static void Write(Stream stream, byte[] answer)
    {
        var frame = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(answer.Length)).Concat(answer).ToArray();
        lock (stream) stream.Write(frame, 0, frame.Length);
    }

    /// <summary>Sends a message of the server's own ("C.m" with its data) to every game client connected.</summary>
    public void Push(string command, string dataJson)
    {
        string[] cm = command.Split('.', 2);
        byte[] message = Gzip(new JsonObject { ["c"] = cm[0], ["m"] = cm[1], ["data"] = JsonNode.Parse(dataJson) }.ToJsonString(Relaxed));
        lock (games)
            foreach (var stream in games)
                try { Write(stream, message); } catch (Exception e) when (e is IOException || e is ObjectDisposedException) { } // gone
    }

    private static byte[] Gzip(string json)
    {
        var ms = new MemoryStream();
        using (var zip = new GZipStream(ms, CompressionLevel.Optimal, true)) zip.Write(Encoding.UTF8.GetBytes(json));
        return ms.ToArray();
    }

    private static string ReadLine(Stream stream)
    {
        var bytes = new List<byte>();
        int b;
        while ((b = stream.ReadByte()) >= 0 && b != '\n') bytes.Add((byte)b);
        if (b < 0 && bytes.Count == 0) return null;
        return Encoding.UTF8.GetString(bytes.ToArray()).TrimEnd('\r');
    }

    private void ServeHttp(TcpClient client)
    {
        var stream = client.GetStream();
        string requestLine = ReadLine(stream);
        if (string.IsNullOrEmpty(requestLine)) return;
        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        for (string line; !string.IsNullOrEmpty(line = ReadLine(stream));)
        {
            int colon = line.IndexOf(':');
            if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
        }
        if (headers.TryGetValue("Expect", out var expect) && expect.StartsWith("100", StringComparison.Ordinal))
            stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
        var body = new MemoryStream();
        if (headers.TryGetValue("Transfer-Encoding", out var te) && te.Contains("chunked", StringComparison.OrdinalIgnoreCase))
            for (int size; (size = Convert.ToInt32(ReadLine(stream).Split(';')[0].Trim(), 16)) > 0; ReadLine(stream))
                CopyExactly(stream, body, size);
        else if (headers.TryGetValue("Content-Length", out var cl) && int.TryParse(cl, out int length))
            CopyExactly(stream, body, length);

        string[] parts = requestLine.Split(' ');
        string target = parts.Length > 1 ? parts[1] : "/";
        string path = Uri.TryCreate(target, UriKind.Absolute, out var uri) && target.Contains("://") ? uri.AbsolutePath : target.Split('?')[0];
        string bodyText = Encoding.UTF8.GetString(body.ToArray());
        Print(parts[0] + " " + path + (bodyText.Length > 0 ? " " + bodyText.Replace("\r", "").Replace("\n", " ") : ""));

        string key = scenario.Select(p => p.Key).Where(k => k.StartsWith("/", StringComparison.Ordinal) && path.StartsWith(k, StringComparison.Ordinal))
            .OrderByDescending(k => k.Length).FirstOrDefault();
        string status = "200 OK", type = "application/json";
        byte[] content;
        if (key == null) { status = "404 Not Found"; type = "text/plain"; content = Encoding.UTF8.GetBytes("not in the scenario: " + path); }
        else
        {
            JsonNode value = Next(key);
            content = value is JsonObject o && o.Count == 1 && o.ContainsKey("gzip")
                ? Gzip(o["gzip"]?.ToJsonString(Relaxed) ?? "null")
                : Encoding.UTF8.GetBytes(value?.ToJsonString(Relaxed) ?? "null");
        }
        string head = "HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
        stream.Write(Encoding.ASCII.GetBytes(head));
        stream.Write(content);
        stream.Flush();
    }

    private static void CopyExactly(Stream from, Stream to, int count)
    {
        var buffer = new byte[Math.Min(count, 8192)];
        for (int read; count > 0 && (read = from.Read(buffer, 0, Math.Min(count, buffer.Length))) > 0; count -= read) to.Write(buffer, 0, read);
    }

    /// <summary>The port src/Assets/Resources/GameSetting.txt names for the client ([Setting] port=...), else 8001.</summary>
    public static int DefaultPort()
    {
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                if (!Directory.Exists(Path.Combine(dir.FullName, "src", "Assets", "Resources"))) continue;
                string file = Path.Combine(dir.FullName, "src", "Assets", "Resources", "GameSetting.txt");
                if (!File.Exists(file)) return 8001;
                string section = "";
                foreach (string raw in File.ReadAllLines(file))
                {
                    string line = raw.Trim();
                    if (line.StartsWith("[") && line.EndsWith("]")) section = line.Substring(1, line.Length - 2).Trim();
                    else if (section.Equals("Setting", StringComparison.OrdinalIgnoreCase) && line.Contains('=')
                             && line.Substring(0, line.IndexOf('=')).Trim().Equals("port", StringComparison.OrdinalIgnoreCase)
                             && int.TryParse(line.Substring(line.IndexOf('=') + 1).Trim(), out int port))
                        return port;
                }
                return 8001;
            }
        return 8001;
    }
}

internal static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 1) { Console.Error.WriteLine("usage: GameServer SCENARIO.json [PORT]"); return 2; }
        Console.OutputEncoding = Encoding.UTF8;
        int port = args.Length > 1 ? int.Parse(args[1]) : GameServer.DefaultPort();
        try { new GameServer(File.ReadAllText(args[0]), port) { Latency = 20 }.Start(); }
        catch (SocketException e) { Console.Error.WriteLine("cannot listen on 127.0.0.1:" + port + " or " + (port + 1) + ": " + e.Message); return 1; }
        Thread.Sleep(Timeout.Infinite); // until killed
        return 0;
    }
}
