// Stand-in for the alerts site that the program reaches at PublicUrl: an HttpListener that
// answers GET / with 200, api/applaunchquery from data/alerts.json (read on every request),
// api/login from data/users.json, and any other path from data/files, else 404.
// Arguments: the prefix (default http://localhost:8080/) and the data folder.
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace zalvaRel.Site
{
    public class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:8080/";
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            Start(prefix, data);
            Console.WriteLine($"Site stand-in on {prefix}, data in {data}");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string prefix, string data)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            var thread = new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return; // closed
                    }
                    try
                    {
                        Answer(context, new Uri(prefix), data);
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine(ex.Message);
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context, Uri site, string data)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.Substring(site.AbsolutePath.Length);
            string file = Path.Combine(data, "files", path);
            int status = 200;
            byte[] body = new byte[0];
            if (path == "api/applaunchquery")
            {
                int after = int.Parse(request.QueryString["afterAlertID"]);
                string user = request.QueryString["userID"] ?? "";
                JArray alerts = JArray.Parse(File.ReadAllText(Path.Combine(data, "alerts.json")));
                var news = alerts.Where(a => (int)a["id"] > after && (string)a["language"] == request.QueryString["language"]
                        && new[] { "", user }.Contains((string)a["user"] ?? ""))
                    .Select(a => new JObject { ["id"] = a["id"], ["tenant"] = a["tenant"], ["title"] = a["title"], ["icon"] = new Uri(site, (string)a["icon"]).AbsoluteUri })
                    .ToList();
                var answer = new JObject
                {
                    ["maxAlertID"] = alerts.Select(a => (int)a["id"]).Concat(new[] { after }).Max(),
                    ["newAlertsCount"] = news.Count,
                    ["newAlerts"] = new JArray(news)
                };
                body = Encoding.UTF8.GetBytes(answer.ToString());
            }
            else if (path == "api/login")
            {
                var form = new StreamReader(request.InputStream).ReadToEnd().Split('&').Select(p => p.Split('='))
                    .ToDictionary(p => Uri.UnescapeDataString(p[0].Replace('+', ' ')), p => Uri.UnescapeDataString(p.Last().Replace('+', ' ')));
                JArray users = JArray.Parse(File.ReadAllText(Path.Combine(data, "users.json")));
                if (!users.Any(u => (string)u["userID"] == form["userID"] && (string)u["password"] == form["password"]))
                    status = 401;
            }
            else if (File.Exists(file))
                body = File.ReadAllBytes(file);
            else if (path != "")
                status = 404;

            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
