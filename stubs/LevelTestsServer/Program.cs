// Plain stand-in for the server that collects test-level statistics: listens on 127.0.0.1 at the
// port given as its argument, prints the fields of each POST to /home/submitdata and answers with
// a line made from them.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace LevelTestsServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{(args.Length > 0 ? args[0] : "5080")}/");
            listener.Start();
            Console.WriteLine("Listening on " + listener.Prefixes.First());
            while (true)
            {
                var context = listener.GetContext();
                var answer = "not found";
                context.Response.StatusCode = 404;
                if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/home/submitdata")
                {
                    var fields = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                    answer = "received " + string.Join(" ", fields.AllKeys.Select(k => $"{k}={fields[k]}"));
                    context.Response.StatusCode = 200;
                }
                Console.WriteLine(answer);
                var body = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
