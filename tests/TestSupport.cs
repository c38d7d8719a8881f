using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using LanvoLia;
using WaitDialogUi;

namespace LanvoLia.Tests
{
    // A plain HTTP server on 127.0.0.1 serving Files by name, as the update server does.
    internal sealed class TestServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

        public TestServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get; private set; }

        // The version file: the version on line 1, the package's URL on line 3, its file name on line 4.
        public byte[] VersionFile(string version, string package)
        {
            return System.Text.Encoding.ASCII.GetBytes("kingfrield\n" + version + "\nnotes\n" + Url + "\n" + package + "\n");
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                byte[] body;
                if (!Files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out body))
                    context.Response.StatusCode = 404;
                else
                {
                    context.Response.ContentLength64 = body.Length;
                    if (context.Request.HttpMethod != "HEAD")
                        context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    internal static class TestSupport
    {
        public static readonly string ConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateConfig.ini");
        public static readonly string GameExe = Path.Combine(Application.StartupPath, "kingfrield.exe");
        public const string AppKey = @"Software\kingfrield";

        public static void WriteConfig(string downloadUrl)
        {
            File.WriteAllLines(ConfigFile, new[] { "AppName=kingfrield", "ExeFileName=kingfrield", "DownloadURL=" + downloadUrl,
                "VersionFileName=version.txt", "LocalAppVersion=1.0", "TempPath=Temp/" });
        }

        public static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Lays out what the wizard needs to start: the game's exe beside it, the settings and the install path.
        public static string PrepareStart(string downloadUrl)
        {
            File.WriteAllText(GameExe, "");
            WriteConfig(downloadUrl);
            CheckUpdate.UpdateConfig.Instance.ReadConfigFile(AppDomain.CurrentDomain.BaseDirectory);
            string installPath = NewTempDir();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AppKey))
            {
                key.SetValue("InstallPath", installPath);
                key.SetValue(StringTable.ResourceKeys.ial6wdwgCG(12), installPath);
            }
            return installPath;
        }

        public static void Click(Control form, string button)
        {
            ((Button)form.Controls.Find(button, true).Single()).PerformClick();
        }

        public static bool PageShown(Control form, string page)
        {
            return form.Controls.Find(page, true).Single().Visible;
        }

        // Runs action while answering, as a user would by closing it, every modal box that it opens.
        public static void WithDialogsClosed(Action action)
        {
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 })
            {
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (f.Modal && !(f is ProgressDialog))
                            f.BeginInvoke(new MethodInvoker(f.Close));
                };
                timer.Start();
                action();
            }
        }
    }
}
