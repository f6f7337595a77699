// Stand-in for the mailing-list service's API 2.0 (not the real service): serves
// POST /2.0/lists/subscribe.json on 127.0.0.1, keeping each list's addresses in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

public static class MailChimpServer
{
    private static readonly Dictionary<string, List<string>> _lists = new Dictionary<string, List<string>>();

    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]));
        Console.WriteLine("Listening on http://127.0.0.1:" + args[0] + "/2.0/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
                Answer(await listener.GetContextAsync());
        });
        return listener;
    }

    private static void Answer(HttpListenerContext context)
    {
        HttpListenerResponse response = context.Response;
        object reply;
        if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath != "/2.0/lists/subscribe.json")
        {
            response.StatusCode = 404;
            reply = new { status = "error", error = "Unknown method" };
        }
        else
        {
            using JsonDocument body = JsonDocument.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
            // No apikey is read from the body, so this stub accepts any call, while the real API
            // 2.0 rejects a request without a valid key.
            string listId = body.RootElement.GetProperty("id").GetString();
            string email = body.RootElement.GetProperty("email").GetProperty("email").GetString() ?? "";
            reply = Subscribe(listId, email, response);
        }
        byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
        response.ContentType = "application/json";
        response.OutputStream.Write(bytes);
        response.Close();
    }

    private static object Subscribe(string listId, string email, HttpListenerResponse response)
    {
        lock (_lists)
        {
            List<string> list;
            // An unknown list id gets a new empty list here; the real service answers it with a
            // List_DoesNotExist error instead.
            if (!_lists.TryGetValue(listId, out list))
                _lists[listId] = list = new List<string>();
            if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                return Error(response, -100, "ValidationError", "An email address must contain a single @");
            if (list.Contains(email.ToLowerInvariant()))
                return Error(response, 214, "List_AlreadySubscribed", email + " is already subscribed to the list.");
            list.Add(email.ToLowerInvariant());
            string euid = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(email.ToLowerInvariant()))).Substring(0, 10);
            return new { email = email, euid = euid, leid = list.Count.ToString() };
        }
    }

    private static object Error(HttpListenerResponse response, int code, string name, string message)
    {
        response.StatusCode = 500;
        response.Headers["X-MailChimp-API-Error-Code"] = code.ToString();
        return new { status = "error", code = code, name = name, error = message };
    }
}
