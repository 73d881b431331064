// Stand-in for the game's server (login and coin additions), not the real one: a small HTTP
// server on this machine's loopback. It keeps the accounts read from a file, one a line
// ("id email password coins"), in memory, and answers POST /api/login (email, password) and
// POST /api/add (id, monedas) with the JSON the game reads into LaravelResponse: codigoError
// "000" and the account in resultado, or another code and no account.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameServer : IDisposable
{
    class Account { public int id; public string email, password; public int monedas; }

    readonly HttpListener listener = new HttpListener();
    readonly List<Account> accounts;

    public GameServer(int port, string accountsFile)
    {
        accounts = File.ReadAllLines(accountsFile).Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(p => p.Length == 4)
            .Select(p => new Account { id = int.Parse(p[0]), email = p[1], password = p[2], monedas = int.Parse(p[3]) }).ToList();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Dispose() { listener.Close(); }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            var form = body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(kv => kv.Split('=', 2))
                .ToDictionary(kv => WebUtility.UrlDecode(kv[0]), kv => kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "");
            string answer;
            lock (accounts) answer = Answer(context.Request.Url.AbsolutePath, form);
            byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    string Answer(string path, Dictionary<string, string> form)
    {
        if (path == "/api/login")
            return Reply(accounts.FirstOrDefault(a => a.email == form.GetValueOrDefault("email") && a.password == form.GetValueOrDefault("password")), "001");
        if (path != "/api/add") return null;
        var account = accounts.FirstOrDefault(a => a.id.ToString() == form.GetValueOrDefault("id"));
        if (account == null || !int.TryParse(form.GetValueOrDefault("monedas"), out int coins)) return Reply(null, "002");
        account.monedas += coins;
        return Reply(account, "000");
    }

    static string Reply(Account a, string error)
    {
        return JsonSerializer.Serialize(new { codigoError = a == null ? error : "000", resultado = a == null ? null : new { a.id, a.email, a.monedas } });
    }

    // Arguments: the port (5080) and the accounts file (accounts.txt beside the program).
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        string file = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "accounts.txt");
        new GameServer(port, file);
        Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + ", accounts from " + file);
        Thread.Sleep(Timeout.Infinite);
    }
}
