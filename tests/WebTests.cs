/*
 * Checks the Web API against a local HttpListener that serves a generated config and the version
 * and file-list files it names. The config's URLs point back at the same listener, so one server
 * answers every request, and Settings.Default is pointed at it before any Web call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Fiesta_Client.API;
using Fiesta_Client.Properties;
using Xunit;

public class WebTests {
    [Fact]
    public void ReadsTheServersConfigAndTheFilesItNames() {
        // Binding to port 0 lets the operating system pick a free port, and stopping at once frees
        // that number for HttpListener.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        string url = string.Format("http://127.0.0.1:{0}/", ((IPEndPoint)port.LocalEndpoint).Port);
        port.Stop();
        var config = new Dictionary<string, string> {
            { "Server-Name", "Test" },
            { "Default-Install-Location", "C:\\Games" },
            { "Patches-Version", url + "patch" },
            { "Client-Files", url + "files" },
            { "Launcher-Version", url + "launcher" },
        };
        // Response bodies are keyed by request path: the config is space-separated key/value
        // lines, while the file list uses CRLF line endings.
        var files = new Dictionary<string, string> {
            { "/Config.txt", string.Join("\n", config.Select(pair => pair.Key + " " + pair.Value)) + "\n" },
            { "/patch", "12" },
            { "/launcher", "7" },
            { "/files", "Data/One.dat\r\nData/Two.dat\r\n" },
        };
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        new Thread(() => {
            while (listener.IsListening) {
                try {
                    HttpListenerContext context = listener.GetContext();
                    byte[] body = Encoding.ASCII.GetBytes(files[context.Request.Url.AbsolutePath]);
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                } catch (HttpListenerException) {
                    // Stopping the listener makes GetContext throw, which ends this background
                    // thread.
                    return;
                }
            }
        }) { IsBackground = true }.Start();
        Settings.Default["Config_URL"] = url + "Config.txt";

        try {
            Assert.Equal(config, Web.Settings());
            // A second call must give the same result.
            Assert.Equal(config, Web.Settings());
            Assert.Equal(12, Web.ServerVersion());
            Assert.Equal(7, Web.LauncherVersion());
            Assert.Equal(new[] { "Data/One.dat", "Data/Two.dat" }, Web.ClientFiles());
        } finally {
            listener.Stop();
        }
    }
}
