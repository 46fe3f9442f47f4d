// Stand-in for the message-exchange web service that ServiceObmemex calls: a small SOAP 1.1
// server (document/literal, as the proxy's attributes define) on System.Net.HttpListener, bound to
// 127.0.0.1. It checks the senders' CMS signatures, keeps the messages in memory and signs what it
// hands out with the server certificate.
// Start: mono StubServer.exe <port> <server.pfx> [pfx password]
namespace StubServer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Security.Cryptography.Pkcs;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Threading;
    using System.Xml;
    using System.Xml.Linq;

    public class StubServer
    {
        public const int BadSignature = 1, BadHeader = 2, UnknownMessage = 3, WrongKey = 4;

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "http://tempuri.org/";

        private readonly HttpListener _listener = new HttpListener();
        private readonly X509Certificate2 _serverCert;
        private readonly List<Message> _messages = new List<Message>();

        private class Message
        {
            public byte[] Id;
            public Guid ConfirmKey;
            public string Sender, SentTo, FileName, IsGuarantee;
            public byte[] Data, SenderSigned;
            public DateTime Time;
            public bool Confirmed;
        }

        public StubServer(int port, X509Certificate2 serverCert)
        {
            _serverCert = serverCert;
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        public static void Main(string[] args)
        {
            var cert = new X509Certificate2(args[1], args.Length > 2 ? args[2] : "test");
            new StubServer(int.Parse(args[0]), cert).Start();
            Console.WriteLine("Stub web service listening on http://127.0.0.1:{0}/", args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    try
                    {
                        Handle(_listener.GetContext());
                    }
                    catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        private void Handle(HttpListenerContext context)
        {
            XElement request;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                request = XDocument.Load(reader).Root.Element(Soap + "Body").Elements().First();
            }
            string op = request.Name.LocalName;
            var response = new XElement(Ns + (op + "Response"));
            int errorCode = 0;
            bool execException = false;
            try
            {
                lock (_messages)
                {
                    errorCode = Execute(op, request, response);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("{0}: {1}", op, ex.Message);
                response.RemoveAll();
                execException = true;
                errorCode = BadHeader;
            }
            if (op == "ConfirmDelivery")
            {
                response.Add(new XElement(Ns + "result", XmlConvert.ToString(errorCode == 0)),
                             new XElement(Ns + "isSignException", XmlConvert.ToString(errorCode == BadSignature)));
            }
            response.Add(new XElement(Ns + "errorCode", errorCode), new XElement(Ns + "isExecException", XmlConvert.ToString(execException)));

            var envelope = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                                                      new XElement(Soap + "Body", response)));
            byte[] body = Encoding.UTF8.GetBytes(envelope.Declaration + envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        // Fills the response with the operation's result; returns the error code.
        private int Execute(string op, XElement request, XElement response)
        {
            Func<string, byte[]> binary = name => Convert.FromBase64String((string)request.Element(Ns + name) ?? "");
            Func<string, string> text = name => (string)request.Element(Ns + name);
            XName result = Ns + (op + "Result");

            if (op == "SendMessage")
                return Store(binary("header"), binary("data"), response, result);

            // Every other operation carries one signed item first: the sign or the message id.
            byte[] first = Verify(binary(op == "GetNewMessages" || op == "GetMessagesByPeriod" ? "sign" : "signedId"));
            if (first == null)
                return BadSignature;
            if (op == "GetNewMessages")
            {
                response.Add(Items(result, _messages.Where(m => m.SentTo == text("service") && !m.Confirmed).Select(m => m.Id)));
                return 0;
            }
            if (op == "GetMessagesByPeriod")
            {
                var start = text("startDate") == null ? DateTime.MinValue : XmlConvert.ToDateTime(text("startDate"), XmlDateTimeSerializationMode.Local);
                var end = text("endDate") == null ? DateTime.MaxValue : XmlConvert.ToDateTime(text("endDate"), XmlDateTimeSerializationMode.Local);
                response.Add(Items(result, _messages.Where(m => m.SentTo == text("service") && m.Time >= start && m.Time <= end).Select(m => m.Id)));
                return 0;
            }

            Message message = _messages.FirstOrDefault(m => m.Id.SequenceEqual(first));
            if (message == null)
                return UnknownMessage;
            switch (op)
            {
                case "GetMessageById":
                    response.Add(Items(result, new[] { Sign(HeaderOf(message)), Sign(message.Data) }));
                    return 0;
                case "GetSenderSignById":
                    response.Add(Items(result, new[] { Sign(HeaderOf(message)), message.SenderSigned }));
                    return 0;
                case "ConfirmDelivery":
                    byte[] key = Verify(binary("signedKey"));
                    if (key == null)
                        return BadSignature;
                    if (!key.SequenceEqual(message.ConfirmKey.ToByteArray()))
                        return WrongKey;
                    message.Confirmed = true;
                    return 0;
            }
            throw new NotSupportedException(op);
        }

        // The header is unsigned UTF-8 XML, as MessageProcess.CreateHeader builds it.
        private int Store(byte[] header, byte[] signedData, XElement response, XName result)
        {
            byte[] data = Verify(signedData);
            if (data == null)
                return BadSignature;
            XElement xml;
            try
            {
                xml = XDocument.Parse(Encoding.UTF8.GetString(header)).Root;
            }
            catch (XmlException)
            {
                return BadHeader;
            }
            var message = new Message
            {
                Id = Guid.NewGuid().ToByteArray(),
                ConfirmKey = Guid.NewGuid(),
                Sender = (string)xml.Element("sender"),
                SentTo = (string)xml.Element("sentTo"),
                FileName = (string)xml.Element("fileName"),
                IsGuarantee = (string)xml.Element("isGuarantee") ?? "0",
                Data = data,
                SenderSigned = signedData,
                Time = DateTime.Now
            };
            if (xml.Name != "Header" || string.IsNullOrEmpty(message.Sender) || string.IsNullOrEmpty(message.SentTo) || string.IsNullOrEmpty(message.FileName))
                return BadHeader;
            _messages.Add(message);
            response.Add(new XElement(result, Convert.ToBase64String(message.Id)));
            return 0;
        }

        private static byte[] HeaderOf(Message m)
        {
            var xml = new XElement("Header", new XElement("sender", m.Sender), new XElement("sentTo", m.SentTo),
                                   new XElement("fileName", m.FileName), new XElement("isGuarantee", m.IsGuarantee),
                                   new XElement("confirmKey", m.ConfirmKey));
            return Encoding.UTF8.GetBytes(xml.ToString());
        }

        private static XElement Items(XName name, IEnumerable<byte[]> items)
        {
            return new XElement(name, items.Select(i => new XElement(Ns + "base64Binary", Convert.ToBase64String(i))));
        }

        // The signed content, or null when the CMS does not decode or its signature is wrong.
        private static byte[] Verify(byte[] signed)
        {
            try
            {
                var cms = new SignedCms();
                cms.Decode(signed);
                cms.CheckSignature(true);
                return cms.ContentInfo.Content;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private byte[] Sign(byte[] content)
        {
            var cms = new SignedCms(new ContentInfo(content), false);
            cms.ComputeSignature(new CmsSigner(_serverCert) { IncludeOption = X509IncludeOption.EndCertOnly }, true);
            return cms.Encode();
        }
    }
}
