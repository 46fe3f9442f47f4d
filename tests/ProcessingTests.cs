/*
 * Exercises the client end to end. Each test makes work directories for freshly named nodes
 * through TestEnv, runs processing passes with new processes, and checks the files moved between
 * out, sent and in, and the log lines. A message sent in one pass waits on the web service until a
 * pass for its addressee fetches it, so tests order the sender's and receiver's passes. The shared
 * collection name makes xUnit run these tests one at a time, since they change static settings.
 */
namespace VELRALIX.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Security.Cryptography.Pkcs;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using VELRALIX.Client.Settings;
    using VELRALIX.Client.Wrappers;
    using Xunit;

    [Collection("static settings")]
    public class ProcessingTests
    {
        /// <summary>
        /// Builds a process that logs into a fresh list, runs exactly one pass, finishes the
        /// process and returns the log for assertions.
        /// </summary>
        private static List<string> Pass()
        {
            var log = new List<string>();
            var process = TestEnv.NewProcess(log);
            TestEnv.RunPass(process, log);
            process.Finish();
            return log;
        }

        [Fact]
        public void SentFileIsReceivedByItsAddresseeAndConfirmed()
        {
            string receiver = TestEnv.NewName(), sender = TestEnv.NewName();
            string senderDir = TestEnv.NewWorkDir(sender);
            TestEnv.WriteFile(senderDir, "out/" + receiver + "/note.txt", "hello");
            // The receiver has no work dir yet, so this pass only sends: the file leaves
            // out/<receiver> and its text must appear under sent/<receiver>.
            Pass();
            Assert.False(File.Exists(Path.Combine(senderDir, "out", receiver, "note.txt")));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(senderDir, "sent", receiver, "note.txt")));

            string receiverDir = TestEnv.NewWorkDir(receiver);
            // Now a separate pass for the receiver must see exactly the one waiting message and
            // write it into a folder named by the sender under in.
            var log = Pass();
            Assert.Contains("Messages to receive: 1", log);
            Assert.Equal("hello", File.ReadAllText(Path.Combine(receiverDir, "in", sender, "note.txt")));
            // Besides the plain copy, the receiver keeps the signed message as
            // SignedMessages/note.txt.p7s, and its CMS content must decode to the same text.
            var cms = new SignedCms();
            cms.Decode(File.ReadAllBytes(Path.Combine(receiverDir, "in", sender, "SignedMessages", "note.txt.p7s")));
            Assert.Equal("hello", Encoding.UTF8.GetString(cms.ContentInfo.Content));

            // Delivery was confirmed, so the message is no longer new.
            Assert.Contains("Messages to receive: 0", Pass());
        }

        [Fact]
        public void EmptyFileIsMovedToDateFolderUnderUniqueName()
        {
            // IsRollDate puts sent files into a folder under sent named by today's date in
            // yyyy_MM_dd form; empty.txt already exists there to force a name clash.
            string dir = TestEnv.NewWorkDir(TestEnv.NewName(), ("IsRollDate", "True"));
            string dated = "sent/" + DateTime.Now.ToString("yyyy_MM_dd") + "/";
            TestEnv.WriteFile(dir, dated + "empty.txt", "older");
            TestEnv.WriteFile(dir, "out/" + TestEnv.NewName() + "/empty.txt", "");
            // An empty file is still moved once the log notes it has no data; because empty.txt is
            // taken, it is stored as 0_empty.txt and the older file keeps its text.
            Assert.Contains("The file holds no data.", Pass());
            Assert.True(File.Exists(Path.Combine(dir, dated + "0_empty.txt")));
            Assert.Equal("older", File.ReadAllText(Path.Combine(dir, dated + "empty.txt")));
        }

        [Fact]
        public void MessageNotSignedByServerCertificateIsNotWritten()
        {
            string receiver = TestEnv.NewName();
            TestEnv.WriteFile(TestEnv.NewWorkDir(TestEnv.NewName()), "out/" + receiver + "/a.txt", "data");
            Pass();

            // The receiver is told to expect user.pem as the server certificate, so signatures
            // made with the server's own certificate no longer match it.
            string dir = TestEnv.NewWorkDir(receiver, ("ServerCertFile", @"..\..\..\..\stubs\certs\user.pem"));
            Assert.Contains("Decoding error: The message is not signed with the server certificate.", Pass());
            Assert.False(Directory.Exists(Path.Combine(dir, "in")) && Directory.GetFiles(Path.Combine(dir, "in"), "*", SearchOption.AllDirectories).Length > 0);
        }

        [Fact]
        public void ServerSignatureThatCarriesItsCertificateChainIsAccepted()
        {
            TestEnv.NewWorkDir(TestEnv.NewName());
            AppSettings.LoadSettings("config.xml");
            var signature = new SignatureWrapper();
            Assert.True(signature.Init(new SignatureSettings(), out _));
            // Signs as the server does but adds the CA certificate to the CMS, so DecodeSignedData
            // must accept a signature carrying more than the end certificate and return the three
            // bytes with an empty error.
            var signer = new CmsSigner(new X509Certificate2(Path.Combine(TestEnv.CertDir, "server.pfx"), "test"));
            signer.Certificates.Add(new X509Certificate2(Path.Combine(TestEnv.CertDir, "ca.pem")));
            var cms = new SignedCms(new ContentInfo(new byte[] { 1, 2, 3 }));
            cms.ComputeSignature(signer, true);
            Assert.Equal(new byte[] { 1, 2, 3 }, signature.DecodeSignedData(cms.Encode(), out string error));
            Assert.Equal("", error);
        }

        [Fact]
        public void FailedPassDoesNotStopTheNextOne()
        {
            string receiver = TestEnv.NewName(), sender = TestEnv.NewName();
            TestEnv.WriteFile(TestEnv.NewWorkDir(sender), "out/" + receiver + "/a.txt", "data");
            Pass();

            // A file where the sender's incoming folder belongs makes the first pass throw.
            string dir = TestEnv.NewWorkDir(receiver);
            TestEnv.WriteFile(dir, "in/" + sender, "in the way");
            var log = new List<string>();
            // One process serves both passes, showing that a failed pass leaves it able to run the
            // next one.
            var process = TestEnv.NewProcess(log);
            TestEnv.RunPass(process, log);
            // With the blocking file gone, the second pass can create in/<sender> and write the
            // message the first pass did not take in.
            File.Delete(Path.Combine(dir, "in", sender));
            TestEnv.RunPass(process, log);
            process.Finish();
            Assert.Equal("data", File.ReadAllText(Path.Combine(dir, "in", sender, "a.txt")));
        }

        [Fact]
        public void CallsGoThroughTheConfiguredProxy()
        {
            // .NET never proxies loopback addresses, so the service is named by a host name that
            // only the proxy sees; this proxy takes the first request line and hangs up.
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            string requestLine = null;
            // Accepts a single connection, reads only its request line and stops listening without
            // replying, so the client's call fails.
            var accepted = proxy.AcceptTcpClientAsync().ContinueWith(t =>
            {
                using (var client = t.Result)
                    requestLine = new StreamReader(client.GetStream()).ReadLine();
                proxy.Stop();
            });
            string receiver = TestEnv.NewName();
            string dir = TestEnv.NewWorkDir(TestEnv.NewName(), ("ServiceEndPoint", "http://fgstub.test/"), ("IsProxyAccess", "True"),
                                            ("ProxyAddress", "127.0.0.1"), ("ProxyPort", ((IPEndPoint)proxy.LocalEndpoint).Port.ToString()));
            TestEnv.WriteFile(dir, "out/" + receiver + "/a.txt", "data");
            var log = Pass();
            Assert.True(accepted.Wait(5000));
            // A request through an HTTP proxy names the absolute URI; the failed call is logged
            // and the file stays in out for a later pass.
            Assert.StartsWith("POST http://fgstub.test/", requestLine);
            Assert.Contains(log, l => l.StartsWith("Web service call error"));
            Assert.True(File.Exists(Path.Combine(dir, "out", receiver, "a.txt")));
        }

        [Fact]
        public void MissingUserCertificateStopsWrapperSetup()
        {
            // A UserCertNum of 0102 finds no certificate, so signature setup fails and the process
            // is not marked as set up.
            TestEnv.NewWorkDir(TestEnv.NewName(), ("UserCertNum", "0102"));
            var log = new List<string>();
            var process = TestEnv.NewProcess(log);
            process.Finish();
            Assert.False(process.isInited);
            Assert.Contains("Signature initialization failed: Certificate not found.", log);
        }

        [Fact]
        public void WebServiceCallsCheckSignaturesKeysAndPeriods()
        {
            string receiver = TestEnv.NewName();
            TestEnv.NewWorkDir(TestEnv.NewName());
            AppSettings.LoadSettings("config.xml");
            var signature = new SignatureWrapper();
            var service = new WebServiceWrapper();
            Assert.True(signature.Init(new SignatureSettings(), out _));
            Assert.True(service.Init(new WebServiceSettings(), out _));
            Func<byte[], byte[]> sign = data => signature.CreateSignedData(data, out _);
            byte[] header = Encoding.UTF8.GetBytes("<Header><sender>s@node</sender><sentTo>" + receiver + "</sentTo><isGuarantee>1</isGuarantee><fileName>f.txt</fileName></Header>");

            // Data that is not a CMS signature is refused: no id comes back and errorCode is 1.
            Assert.Null(service.SendMessage(header, Encoding.UTF8.GetBytes("not signed"), out int errorCode));
            Assert.Equal(1, errorCode);

            byte[] id = service.SendMessage(header, sign(new byte[] { 1 }), out errorCode);
            Assert.Equal(0, errorCode);
            // A signed single byte serves as the sign argument; a window of an hour either side of
            // now holds the message, while one from two to one hours ago does not.
            Assert.Single(service.GetMessagesByPeriod(receiver, DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1), sign(new byte[] { 1 }), out errorCode));
            Assert.Empty(service.GetMessagesByPeriod(receiver, DateTime.Now.AddHours(-2), DateTime.Now.AddHours(-1), sign(new byte[] { 1 }), out errorCode));

            // A random Guid is not the message's confirm key, so delivery is refused with
            // errorCode 4 and the message still counts as new.
            Assert.False(service.ConfirmDelivery(sign(id), sign(Guid.NewGuid().ToByteArray()), out errorCode));
            Assert.Equal(4, errorCode);
            Assert.Single(service.GetNewMessages(sign(new byte[] { 1 }), receiver, out errorCode));
        }
    }
}
