// Stand-in for the PDA server (the separate program of this system that sits in front of the
// company's ERP database), written for running and testing the BraraRo client here.
// Transport: one TCP connection per request; the request XML arrives as UTF-8 up to the end of the
// stream, the answer XML goes back as UTF-8 and the connection is closed.

using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace PdaServer
{
    internal static class Program
    {
        private static readonly object Gate = new object();
        private static Handlers handlers;

        private static int Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            int port = 3900;
            if (args.Length > 0 && (!int.TryParse(args[0], out port) || port < 1 || port > 65535))
            {
                Console.Error.WriteLine("usage: mono pdaserver.exe [port]");
                return 2;
            }

            string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml");
            try
            {
                handlers = new Handlers(Data.Load(dataFile));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("cannot read " + dataFile + ": " + e.Message);
                return 1;
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
            }
            catch (SocketException e)
            {
                Console.Error.WriteLine("cannot listen on 127.0.0.1:" + port + ": " + e.Message);
                return 1;
            }
            Console.WriteLine("listening on 127.0.0.1:" + port);
            Console.Out.Flush();

            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread t = new Thread(() => Serve(client));
                t.IsBackground = true;
                t.Start();
            }
        }

        private static void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    client.ReceiveTimeout = 30000;
                    client.SendTimeout = 30000;
                    NetworkStream stream = client.GetStream();
                    MemoryStream request = new MemoryStream();
                    stream.CopyTo(request);

                    byte[] answer;
                    lock (Gate)
                    {
                        answer = ToBytes(Answer(request.ToArray()));
                    }
                    stream.Write(answer, 0, answer.Length);
                    stream.Flush();
                    client.Client.Shutdown(SocketShutdown.Send);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("connection failed: " + e.Message);
            }
        }

        private static XmlDocument Answer(byte[] body)
        {
            XmlDocument request = new XmlDocument();
            try
            {
                string text = Encoding.UTF8.GetString(body).TrimStart('\uFEFF');
                request.LoadXml(text);
            }
            catch (Exception e)
            {
                Console.WriteLine("not XML (" + body.Length + " bytes): " + e.Message + " -> ERROR");
                return Handlers.Error();
            }

            XmlDocument answer;
            try
            {
                answer = handlers.Handle(request.DocumentElement);
            }
            catch (Exception e)
            {
                Console.WriteLine("  failed: " + e.Message);
                answer = null;
            }
            if (answer == null) answer = Handlers.Error();
            Console.WriteLine(Describe(request.DocumentElement) + " -> " + answer.DocumentElement.GetAttribute("STATE"));
            Console.Out.Flush();
            return answer;
        }

        /// <summary>One short line per request; the secrets of LOGIN are left out.</summary>
        private static string Describe(XmlElement root)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(DateTime.Now.ToString("HH:mm:ss")).Append(' ');
            sb.Append(root.GetAttribute("USERID")).Append(' ');
            sb.Append(root.Name == "REQUEST" ? root.GetAttribute("TASK") : root.Name);
            foreach (XmlAttribute a in root.Attributes)
            {
                if (a.Name == "USERID" || a.Name == "TASK") continue;
                string v = (a.Name == "PIN" || a.Name == "PASSWORD") ? "***" : a.Value;
                sb.Append(' ').Append(a.Name).Append('=').Append(v);
            }
            return sb.ToString();
        }

        private static byte[] ToBytes(XmlDocument doc)
        {
            MemoryStream ms = new MemoryStream();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter w = XmlWriter.Create(ms, settings))
            {
                doc.Save(w);
            }
            return ms.ToArray();
        }
    }
}
