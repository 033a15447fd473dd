// Stand-in for the game's server: answers every request with <dataFolder>/<command>.json, from the
// first of its data folders that has that file (data-newplayer holds only a new player's own
// answers and goes in front of data: GameServer 8642 data-newplayer data).
//
// What a data file must hold so the game accepts the answer (cErrorHandler.GetValidatedDictionary,
// cServerHelper.ValidateData):
//   - one JSON object, e.g. {"i8":"5005", ...}: "i8" equal to "5005" means success; any other value
//     is a failure whose code is "s2" (e.g. "E-187" maintenance, "5023" with "s3"/"s6" a smart error).
//   - the game checks the signature unless GameData.SecurityEnabled is "5003": the text must end with
//     "signature=" + md5hex(SIGNATURE_SALT + body), lower-case hex of the UTF-8 bytes, where body is
//     all the text before "signature=" and SIGNATURE_SALT is the salt written in cServerHelper.
//     The server appends that signature to the file's body itself (the body is the file's text,
//     trimmed); a file that already holds "signature=" is sent as it is.
//   - "{{N}}" in a file is replaced by the request path's N-th segment after the command, and
//     "{{name}}" by the posted form's field of that name.
//   - the game parses the whole text, signature included, with fastJSON: the stand-in parser reads
//     the first JSON value and ignores what follows it.
// The command is the longest leading part of the request path (after an "i.php" segment, if any)
// that names a file: /i.php/lu/f/<uid>/URQ/<id>/<session>/<sig> -> lu/f.json. No file: 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

public static class GameServerHost
{
    public const int DefaultPort = 8642;
    public const string SignatureSalt = "SIGNATURE_SALT_PLACEHOLDER";

    // Several folders: a request is answered from the first that has its command's file (a folder of
    // a player's own answers in front of the default data).
    public static RunningServer Start(int port, params string[] dataFolders)
    {
        if (port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        return new RunningServer(port, Array.ConvertAll(dataFolders, ResolveFolder));
    }

    public static string ResolveFolder(string dataFolder)
    {
        if (string.IsNullOrEmpty(dataFolder))
        {
            foreach (string candidate in new[] { Path.Combine("stubs", "GameServer", "data"), "data" })
            {
                if (Directory.Exists(candidate))
                    return Path.GetFullPath(candidate);
            }
            return Path.Combine(AppContext.BaseDirectory, "data");
        }
        if (Path.IsPathRooted(dataFolder) || Directory.Exists(dataFolder))
            return Path.GetFullPath(dataFolder);
        return Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, dataFolder));
    }

    public static string Sign(string body)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(SignatureSalt + body));
        return body + "signature=" + Convert.ToHexString(hash).ToLowerInvariant();
    }

    // The full path of the file answering, with the path's segments that follow the command (user id, item id, ...).
    public static string FindCommandFile(string[] dataFolders, string requestPath, out string[] arguments)
    {
        arguments = new string[0];
        string[] parts = requestPath.Split('/', StringSplitOptions.RemoveEmptyEntries);
        int start = Array.LastIndexOf(parts, "i.php") + 1;
        for (int n = parts.Length - start; n > 0; n--)
        {
            string[] command = new string[n];
            for (int i = 0; i < n; i++)
                command[i] = Uri.UnescapeDataString(parts[start + i]);
            if (Array.Exists(command, s => s == ".." || s == "." || s.Contains('\\')))
                continue;
            string relative = string.Join("/", command) + ".json";
            foreach (string dataFolder in dataFolders)
            {
                if (File.Exists(Path.Combine(dataFolder, relative)))
                {
                    arguments = Array.ConvertAll(parts[(start + n)..], Uri.UnescapeDataString);
                    return Path.Combine(dataFolder, relative);
                }
            }
        }
        return null;
    }

    public sealed class RunningServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public int Port { get; }
        public string DataFolder { get { return DataFolders[0]; } }
        public string[] DataFolders { get; }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

        internal RunningServer(int port, string[] dataFolders)
        {
            Port = port;
            DataFolders = dataFolders;
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            Task.Run(Loop);
        }

        private async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Answer(context));
            }
        }

        // The requests answered, in order (method, path, posted text): tests read what the game sent.
        public sealed class Request
        {
            public string Method, Path, Body;
        }

        private readonly List<Request> requests = new List<Request>();

        public List<Request> Requests
        {
            get { lock (requests) return new List<Request>(requests); }
        }

        // The requests whose path starts with the given command, e.g. "/error_log/f".
        public List<Request> To(string command)
        {
            return Requests.FindAll(r => r.Path.StartsWith(command));
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string posted = new StreamReader(context.Request.InputStream).ReadToEnd();
            lock (requests) requests.Add(new Request { Method = context.Request.HttpMethod, Path = path, Body = posted });
            string file = FindCommandFile(DataFolders, path, out string[] arguments);
            string body;
            int status = 200;
            if (file == null)
            {
                status = 404;
                body = "{\"i8\":\"5003\",\"s2\":\"E-404\",\"s3\":\"no data file for " + path.Replace("\"", "'") + "\"}";
            }
            else
            {
                // "{{N}}" in a data file stands for the request's N-th segment after the command,
                // so that an answer can echo what was asked (a transaction id, a name).
                // "{{name}}" stands for the field of that name in a posted form.
                var form = System.Web.HttpUtility.ParseQueryString(posted);
                body = Regex.Replace(File.ReadAllText(file).Trim(), @"\{\{(\w+)\}\}", m =>
                    int.TryParse(m.Groups[1].Value, out int n) ? (n < arguments.Length ? arguments[n] : "") : form[m.Groups[1].Value] ?? "");
                if (!body.Contains("signature="))
                    body = Sign(body);
            }
            Console.WriteLine(context.Request.HttpMethod + " " + path + " -> " + (file ?? "404"));
            try
            {
                byte[] bytes = new UTF8Encoding(false).GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("answer failed: " + e.Message);
            }
        }

        public void Dispose()
        {
            if (listener.IsListening)
                listener.Stop();
            listener.Close();
        }
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : GameServerHost.DefaultPort;
        string[] folders = args.Length > 1 ? args[1..] : new string[] { null };
        folders = Array.ConvertAll(folders, GameServerHost.ResolveFolder);
        foreach (string folder in folders)
        {
            if (!Directory.Exists(folder))
            {
                Console.Error.WriteLine("data folder not found: " + folder);
                return 1;
            }
        }
        using (GameServerHost.RunningServer server = GameServerHost.Start(port, folders))
        {
            Console.WriteLine("game server stand-in on " + server.BaseUrl + " answering from " + string.Join(", ", folders));
            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.Wait();
        }
        return 0;
    }
}
