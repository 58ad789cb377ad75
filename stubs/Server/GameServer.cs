// Stand-in for the game's HTTP server (its PHP pages): answers each page the game posts to,
// from players, accounts and battle logs kept in memory, optionally seeded from a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Server
{
    public class GameServer
    {
        class Log
        {
            public string jogador, jogador2;
            public int ganhou, trofeus, trofeus2;
            public DateTime hora;
        }

        readonly object trava = new object();
        readonly Dictionary<string, Dictionary<string, string>> jogadores = new Dictionary<string, Dictionary<string, string>>();
        readonly List<Log> logs = new List<Log>();
        string version = "1,0";
        int flag = 0, multiGems = 100;
        HttpListener listener;

        public GameServer(string dataFile = null)
        {
            if (dataFile == null) return;
            using var doc = JsonDocument.Parse(File.ReadAllText(dataFile));
            var raiz = doc.RootElement;
            if (raiz.TryGetProperty("version", out var v)) version = Texto(v);
            if (raiz.TryGetProperty("flag", out v)) flag = int.Parse(Texto(v));
            if (raiz.TryGetProperty("multi_gems", out v)) multiGems = int.Parse(Texto(v));
            if (raiz.TryGetProperty("players", out v))
                foreach (var p in v.EnumerateObject())
                    jogadores[p.Name] = p.Value.EnumerateObject().ToDictionary(c => c.Name, c => Texto(c.Value));
            if (raiz.TryGetProperty("logs", out v))
                foreach (var l in v.EnumerateArray())
                    logs.Add(new Log
                    {
                        jogador = Texto(l.GetProperty("jogador")),
                        jogador2 = Texto(l.GetProperty("jogador2")),
                        ganhou = int.Parse(Texto(l.GetProperty("ganhou"))),
                        trofeus = int.Parse(Texto(l.GetProperty("trofeus"))),
                        trofeus2 = int.Parse(Texto(l.GetProperty("trofeus2"))),
                        hora = DateTime.UtcNow.AddSeconds(-(l.TryGetProperty("age", out var a) ? a.GetDouble() : 0))
                    });
        }

        static string Texto(JsonElement e) => e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();

        public string Start(int port = 0)
        {
            if (port == 0)
            {
                var tcp = new TcpListener(IPAddress.Loopback, 0);
                tcp.Start();
                port = ((IPEndPoint)tcp.LocalEndpoint).Port;
                tcp.Stop();
            }
            string url = "http://127.0.0.1:" + port + "/";
            listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            var l = listener;
            new Thread(() => Loop(l)) { IsBackground = true }.Start();
            return url;
        }

        public void Stop()
        {
            listener?.Close();
            listener = null;
        }

        void Loop(HttpListener l)
        {
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Atender(ctx));
            }
        }

        void Atender(HttpListenerContext ctx)
        {
            var campos = new List<KeyValuePair<string, string>>();
            Ler(ctx.Request.Url.Query.TrimStart('?'), campos);
            using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                Ler(r.ReadToEnd(), campos);
            string pagina = ctx.Request.Url.AbsolutePath.Trim('/');
            string resposta;
            lock (trava)
                resposta = Pagina(pagina, campos);
            var res = ctx.Response;
            res.StatusCode = resposta == null ? 404 : 200;
            res.ContentType = "text/plain; charset=utf-8";
            var bytes = Encoding.UTF8.GetBytes(resposta ?? "");
            res.ContentLength64 = bytes.Length;
            res.OutputStream.Write(bytes, 0, bytes.Length);
            res.Close();
        }

        static void Ler(string texto, List<KeyValuePair<string, string>> campos)
        {
            foreach (var par in texto.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int i = par.IndexOf('=');
                string k = i < 0 ? par : par.Substring(0, i), v = i < 0 ? "" : par.Substring(i + 1);
                campos.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(k), WebUtility.UrlDecode(v)));
            }
        }

        static string Campo(Dictionary<string, string> j, string nome, string padrao) =>
            j.TryGetValue(nome, out var v) && v != "" ? v : padrao;

        static int Int(Dictionary<string, string> j, string nome) => int.TryParse(Campo(j, nome, "0"), out int n) ? n : 0;

        string Pagina(string pagina, List<KeyValuePair<string, string>> campos)
        {
            string Get(string k) => campos.LastOrDefault(c => c.Key == k).Value ?? "";
            string nome = Get("username");
            jogadores.TryGetValue(nome, out var j);
            switch (pagina)
            {
                case "checkVersion.php":
                    return version + "|0|" + flag + "|" + multiGems;
                case "registerNome.php":
                    if (j != null) return "1";
                    jogadores[nome] = new Dictionary<string, string> { ["elemento"] = Get("elemento") };
                    return "0";
                case "setConta.php":
                    if (j == null) return "1";
                    foreach (var c in campos.Where(c => c.Key != "username")) j[c.Key] = c.Value;
                    return "0";
                case "getConta.php":
                    return j == null ? "" : string.Join("\n", j.Select(c => c.Key + "|" + c.Value));
                case "getJogadorPvp.php":
                    if (j == null) return "";
                    int trofeus = Int(j, "trofeus");
                    int rank = 1 + jogadores.Values.Count(o => Int(o, "trofeus") > trofeus);
                    return nome + "|" + Campo(j, "nivel", "1") + "|" + trofeus + "|" + rank + "|" + Campo(j, "facebook_id", "0");
                case "getJogadorProfile.php":
                    if (j == null) return "";
                    var linhas = new List<string> { Int(j, "wins") + "|" + Int(j, "jogos"), Campo(j, "stages", "0").Replace(',', '|') };
                    var traits = Campo(j, "traits", "").Split(',', StringSplitOptions.RemoveEmptyEntries);
                    linhas.Add(string.Join("|", traits.SelectMany(t => t.Split(':')).Prepend(traits.Length.ToString())));
                    linhas.Add("deck");
                    linhas.AddRange(Campo(j, "deck", "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(c => c.Replace(':', '|')));
                    return string.Join("\n", linhas);
                case "getBattleLogs.php":
                    var agora = DateTime.UtcNow;
                    return string.Join("\n", logs.Where(l => l.jogador == nome || l.jogador2 == nome).OrderByDescending(l => l.hora)
                        .Select(l => string.Join("|", l.jogador, l.jogador2, l.ganhou, l.trofeus, l.trofeus2, (int)(agora - l.hora).TotalSeconds)));
                case "getFacebook.php":
                    string fb = Get("facebook_id");
                    var achado = jogadores.FirstOrDefault(p => p.Value.TryGetValue("facebook_id", out var f) && f == fb);
                    return achado.Key == null ? "" : achado.Key + "|" + Campo(achado.Value, "nivel", "1");
                case "atualizarCompras.php":
                    if (j == null) return "1";
                    j["gems_compradas"] = (Int(j, "gems_compradas") + (int.TryParse(Get("gems_compradas"), out int g) ? g : 0)).ToString();
                    return "0";
            }
            return null;
        }

        static void Main(string[] args)
        {
            var server = new GameServer(args.Length > 1 ? args[1] : null);
            Console.WriteLine("Server on " + server.Start(args.Length > 0 ? int.Parse(args[0]) : 0));
            Console.In.ReadToEnd();
            server.Stop();
        }
    }
}
