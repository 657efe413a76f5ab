// Stand-in for the game's server: challenges with placeholder images, token login and per-level
// high scores, served on 127.0.0.1 with everything kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public static class GameServer
{
    private static readonly byte[] png = BlankPng(64, 64);

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5055;
        Start(port);
        Console.WriteLine("Serving on http://127.0.0.1:" + port + "/ (Ctrl+C to stop)");
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Starts serving on 127.0.0.1:port in the background; stop it with Stop() on the result.</summary>
    public static HttpListener Start(int port)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        string[] challenges = LoadChallenges();
        var scores = new Dictionary<int, Dictionary<string, int>>(); // level -> token -> score, per server
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { break; } // the listener was stopped
                _ = Task.Run(() => Handle(context, port, challenges, scores));
            }
        });
        return listener;
    }

    private static string[] LoadChallenges()
    {
        string path = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "challenges.json");
        using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path));
        return doc.RootElement.EnumerateArray().Select(e => e.GetProperty("description").GetString()).ToArray();
    }

    private static void Handle(HttpListenerContext context, int port, string[] challenges, Dictionary<int, Dictionary<string, int>> scores)
    {
        HttpListenerResponse response = context.Response;
        try
        {
            string path = context.Request.Url.AbsolutePath;
            if (path == "/get.php")
                Send(response, 200, "application/json; charset=utf-8",
                    Encoding.UTF8.GetBytes(JsonSerializer.Serialize(Answer(context.Request.QueryString, port, challenges, scores))));
            else if (path.StartsWith("/images/") && path.EndsWith(".png")
                && int.TryParse(path.Substring(8, path.Length - 12), out int n) && n >= 1 && n <= challenges.Length)
                Send(response, 200, "image/png", png);
            else Send(response, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
            response.Abort();
        }
    }

    private static void Send(HttpListenerResponse response, int status, string contentType, byte[] body)
    {
        response.StatusCode = status;
        response.ContentType = contentType;
        response.ContentLength64 = body.Length;
        response.OutputStream.Write(body, 0, body.Length);
        response.Close();
    }

    private static object Answer(System.Collections.Specialized.NameValueCollection query, int port, string[] challenges,
        Dictionary<int, Dictionary<string, int>> scores)
    {
        var failed = new Dictionary<string, string> { ["success"] = "false" };
        string token = query["token"];
        bool hasLevel = int.TryParse(query["level"], out int level);
        switch (query["action"])
        {
            case "getChallenges":
                return new { success = "true", list = challenges.Select((d, i) =>
                    new { description = d, image = "http://127.0.0.1:" + port + "/images/" + (i + 1) + ".png" }) };
            case "login":
                return new { success = string.IsNullOrEmpty(token) ? "false" : "true", fbUrl = "" };
            case "setScore":
                if (!hasLevel || string.IsNullOrEmpty(token) || !int.TryParse(query["score"], out int score)) return failed;
                lock (scores)
                {
                    if (!scores.TryGetValue(level, out var levelScores)) scores[level] = levelScores = new Dictionary<string, int>();
                    levelScores[token] = score;
                }
                return new { success = "true" };
            case "getScores":
                if (!hasLevel) return failed;
                lock (scores)
                {
                    scores.TryGetValue(level, out var levelScores);
                    return new { success = "true", scores = (levelScores ?? new Dictionary<string, int>())
                        .OrderByDescending(p => p.Value).ThenBy(p => p.Key, StringComparer.Ordinal)
                        .Select(p => new { token = p.Key, score = p.Value }).ToList() };
                }
            default:
                return failed;
        }
    }

    /// <summary>A white RGB PNG: signature, IHDR, zlib-compressed IDAT and IEND, each chunk with its CRC.</summary>
    private static byte[] BlankPng(int width, int height)
    {
        var raw = new byte[height * (1 + width * 3)];
        for (int i = 0; i < raw.Length; i++) raw[i] = (byte)(i % (1 + width * 3) == 0 ? 0 : 255);
        var zipped = new MemoryStream();
        using (var z = new ZLibStream(zipped, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
        var header = new byte[13];
        BigEndian(header, 0, (uint)width);
        BigEndian(header, 4, (uint)height);
        header[8] = 8; header[9] = 2; // 8 bits per sample, RGB; compression, filter, interlace 0
        var file = new MemoryStream();
        file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        Chunk(file, "IHDR", header);
        Chunk(file, "IDAT", zipped.ToArray());
        Chunk(file, "IEND", new byte[0]);
        return file.ToArray();
    }

    private static void Chunk(Stream file, string type, byte[] data)
    {
        var bytes = new byte[12 + data.Length];
        BigEndian(bytes, 0, (uint)data.Length);
        Encoding.ASCII.GetBytes(type, 0, 4, bytes, 4);
        data.CopyTo(bytes, 8);
        uint crc = 0xFFFFFFFF;
        for (int i = 4; i < 8 + data.Length; i++)
        {
            crc ^= bytes[i];
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
        }
        BigEndian(bytes, 8 + data.Length, ~crc);
        file.Write(bytes, 0, bytes.Length);
    }

    private static void BigEndian(byte[] buffer, int offset, uint value)
    {
        for (int i = 0; i < 4; i++) buffer[offset + i] = (byte)(value >> (24 - 8 * i));
    }
}
