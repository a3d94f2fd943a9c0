/*
 * Starts the site with the run script found above the test binaries, waits until it answers, and
 * stops it when the xUnit fixture is disposed. The constructor finds a free port by briefly
 * binding port 0 on loopback and passes it to the script as PORT. It then polls /AccessDenied.aspx
 * once a second for up to five minutes. Browser is the HTTP client the tests use: each Post first
 * fetches the page, copies its hidden fields, and then overrides the fields it was given.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace Links.Tests
{
    /// <summary>The site as ./run starts it, on a free port; stopped with SIGTERM after the tests.</summary>
    public class Site : IDisposable
    {
        public readonly string Root;
        private readonly Process run;
        /// <summary>
        /// The modulo keeps the millisecond count within int range before the cast, so runs started
        /// at different times begin from different ids.
        /// </summary>
        private int nextModuleId = (int)(DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond % int.MaxValue);

        public Site()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopped so that the script can bind the same port.
            listener.Stop();
            Root = "http://127.0.0.1:" + port;
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output directory, one parent at a time, until a directory
            // holding run is found.
            while (!File.Exists(Path.Combine(dir, "run"))) { dir = Path.GetDirectoryName(dir.TrimEnd('/')); }
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(dir, "run")) { UseShellExecute = false };
            start.EnvironmentVariables["PORT"] = port.ToString();
            run = Process.Start(start);
            for (DateTime end = DateTime.Now.AddMinutes(5); !Answers(); Thread.Sleep(1000))
            {
                // Gives up after five minutes, or as soon as the script has exited. Dispose runs
                // first, so the process is signalled before the exception is thrown.
                if (DateTime.Now > end || run.HasExited) { Dispose(); throw new InvalidOperationException("./run did not serve the site"); }
            }
        }

        private bool Answers()
        {
            // Connection failures surface through .Result as an AggregateException and count as
            // "not up yet".
            try { return new Browser(this).Send("/AccessDenied.aspx").StatusCode == HttpStatusCode.OK; }
            catch (AggregateException) { return false; }
        }

        /// <summary>A module id that no test has used: the ids start at this run's start in milliseconds.</summary>
        public int NewModuleId() { return Interlocked.Increment(ref nextModuleId); }

        public void Dispose()
        {
            // Sends SIGTERM through the kill command, then waits up to 30 seconds for the script
            // to exit.
            Process.Start("kill", "-TERM " + run.Id).WaitForExit();
            run.WaitForExit(30000);
        }
    }

    /// <summary>Keeps cookies, follows no redirect, and posts a page's own hidden fields back.</summary>
    public class Browser
    {
        /// <summary>
        /// With redirects off, tests can read Location headers. The cookie container keeps the
        /// forms-auth cookie across this Browser's requests only.
        /// </summary>
        private readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
        private readonly string root;

        public Browser(Site site) { root = site.Root; }

        public HttpResponseMessage Send(string path) { return http.GetAsync(root + path).Result; }

        public string Get(string path) { return Text(Send(path)); }

        public static string Text(HttpResponseMessage response) { return response.Content.ReadAsStringAsync().Result; }

        /// <summary>Fields are named by their name within the content placeholder, or in full when they start with __.</summary>
        public HttpResponseMessage Post(string path, params string[] fields)
        {
            // Collects the page's hidden inputs, such as view state, with their values
            // HTML-decoded, so that the post is a postback of that page. The regex only matches
            // inputs whose attributes come in type, name, id, value order.
            Dictionary<string, string> form = Regex.Matches(Get(path), "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            // Fields come as name and value pairs. For example, txtName becomes
            // ctl00$main$txtName, while __EVENTTARGET is sent as given.
            for (int i = 0; i < fields.Length; i += 2) { form[(fields[i].StartsWith("__") ? "" : "ctl00$main$") + fields[i]] = fields[i + 1]; }
            return http.PostAsync(root + path, new FormUrlEncodedContent(form)).Result;
        }

        public HttpResponseMessage Click(string path, string imageButton)
        {
            // An image button posts its click coordinates as name.x and name.y, and ASP.NET takes
            // their presence as the click.
            return Post(path, imageButton + ".x", "1", imageButton + ".y", "1");
        }
    }
}
