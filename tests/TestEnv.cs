namespace VELRALIX.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using VELRALIX.Client.Processes;
    using VELRALIX.Client.Resources;
    using VELRALIX.Client.Settings;
    using VELRALIX.Client.Wrappers;

    /// <summary>
    /// One stand-in web service for all tests, and a fresh working folder with config.xml for each.
    /// </summary>
    public static class TestEnv
    {
        public static readonly string BinDir = Path.GetDirectoryName(typeof(TestEnv).Assembly.Location);
        public static readonly string CertDir = Path.GetFullPath(Path.Combine(BinDir, "../../../../stubs/certs"));
        public static readonly int Port = FreePort();
        private static readonly StubServer.StubServer Server = StartServer();

        public static string Endpoint => "http://127.0.0.1:" + Port + "/";

        private static StubServer.StubServer StartServer()
        {
            var server = new StubServer.StubServer(Port, new X509Certificate2(Path.Combine(CertDir, "server.pfx"), "test"));
            server.Start();
            return server;
        }

        /// <summary>
        /// A client name no other test uses, so that each test sees only its own messages.
        /// </summary>
        public static string NewName() => "c" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@node";

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Clears what earlier tests left in the static settings, log and events, then makes a working
        /// folder holding the sample config.xml with the given changes, and enters it.
        /// </summary>
        public static string NewWorkDir(string clientName, params (string name, string value)[] changes)
        {
            foreach (var f in typeof(AppSettings).GetFields(BindingFlags.Static | BindingFlags.Public))
            {
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
            typeof(MessageProcess).GetField("ProcessingInfoReceived", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            LogWrapper.DeInit();
            ResourceProvider.Init(@"Resources\res_eng.resx");

            string dir = Path.Combine(Path.GetTempPath(), "fgtest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var config = XDocument.Load(Path.Combine(BinDir, "config.xml"));
            config.Root.Element("ClientName").Value = clientName;
            config.Root.Element("ServiceEndPoint").Value = Endpoint;
            foreach (var (name, value) in changes)
            {
                config.Root.Element(name).Value = value;
            }
            config.Save(Path.Combine(dir, "config.xml"));
            Directory.SetCurrentDirectory(dir);
            return dir;
        }

        public static void WriteFile(string dir, string relativePath, string text)
        {
            string path = Path.Combine(dir, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// Loads config.xml of the working folder and sets up a MessageProcess the way the
        /// programs do; its log lines are gathered in <paramref name="log"/>.
        /// </summary>
        public static MessageProcess NewProcess(List<string> log)
        {
            AppSettings.LoadSettings("config.xml");
            var process = new MessageProcess();
            MessageProcess.ProcessingInfoReceived += line => { lock (log) log.Add(line); };
            process.InitProcessingWithParameters();
            process.InitWrappersWithParameters(new WebServiceSettings(), new SignatureSettings());
            return process;
        }

        /// <summary>
        /// One manual pass, waited for until it has begun logging and has ended.
        /// </summary>
        public static void RunPass(MessageProcess process, List<string> log)
        {
            int start;
            lock (log) start = log.Count;
            process.StartManualProcessing();
            WaitFor(() => { lock (log) return log.Count > start; }, false);
            WaitIdle(process, false);
        }

        public static bool WaitIdle(MessageProcess process, bool pump)
        {
            var field = typeof(MessageProcess).GetField("isProcessing", BindingFlags.Instance | BindingFlags.NonPublic);
            return WaitFor(() => !(bool)field.GetValue(process), pump);
        }

        /// <summary>
        /// Waits up to 20 s, pumping window messages when asked to.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, bool pump)
        {
            var end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                if (pump)
                    Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
