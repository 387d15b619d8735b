using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace BraraRo
{
    /// <summary>
    /// The program's link to the PDA server, one TCP exchange per request, and to the local
    /// databases static.sdf and doklady.sdf.
    /// </summary>
    public class phCommSync
    {
        private Configuration conf;

        internal ODBCinterface oiStatic;
        internal ODBCinterface oiDoklady;

        public phCommSync(Configuration conf)
        {
            this.conf = conf;
        }

        internal XmlDocument convertToXml(string root)
        {
            return convertToXml(root, new Dictionary<string, string>());
        }

        /// <summary>
        /// One element named root with one attribute per entry.
        /// </summary>
        internal XmlDocument convertToXml(string root, Dictionary<string, string> values)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement el = doc.CreateElement(root);
            foreach (KeyValuePair<string, string> kv in values)
                el.SetAttribute(kv.Key, kv.Value);
            doc.AppendChild(el);
            return doc;
        }

        /// <summary>
        /// Adds the current user to the request and sends it with no progress display.
        /// </summary>
        internal XmlDocument processXML(XmlDocument doc)
        {
            doc.DocumentElement.SetAttribute("USERID", conf.selectedUser);
            return getResponseOnline(doc, false, null, null, null);
        }

        /// <summary>
        /// Writes the request, shuts down the sending side and reads the answer to its end. No
        /// connection, a time-out or an answer that is not XML gives null. With a ProgressBar and
        /// labels the bytes received so far are shown.
        /// </summary>
        internal XmlDocument getResponseOnline(XmlDocument doc, bool off, ProgressBar pb, Label lbPos, Label lbOp)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    IAsyncResult ar = client.BeginConnect(conf.pdaServerIP, conf.pdaServerPort, null, null);
                    if (!ar.AsyncWaitHandle.WaitOne(5000))
                        return null;
                    client.EndConnect(ar);
                    client.ReceiveTimeout = 60000;
                    client.SendTimeout = 60000;

                    NetworkStream ns = client.GetStream();
                    byte[] request = Encoding.UTF8.GetBytes(doc.OuterXml);
                    ns.Write(request, 0, request.Length);
                    client.Client.Shutdown(SocketShutdown.Send);

                    MemoryStream ms = new MemoryStream();
                    byte[] buffer = new byte[8192];
                    int size;
                    while ((size = ns.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        ms.Write(buffer, 0, size);
                        if (pb != null && lbPos != null)
                        {
                            pb.Value = (pb.Value + 1) % (pb.Maximum + 1);
                            lbPos.Text = (ms.Length / 1024) + " kB";
                            lbPos.Refresh();
                            pb.Refresh();
                        }
                    }

                    XmlDocument response = new XmlDocument();
                    response.LoadXml(Encoding.UTF8.GetString(ms.ToArray()));
                    return response;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// True only for an answer whose RESPONSE has STATE="OK".
        /// </summary>
        internal bool getState(XmlDocument doc)
        {
            if (doc == null) return false;
            XmlNodeList xnl = doc.GetElementsByTagName("RESPONSE");
            return xnl.Count > 0 && conf.getValue(xnl[0], "STATE") == "OK";
        }

        internal string getUser(string id)
        {
            string[,] res = oiStatic.execSQL("SELECT NAME FROM USERS WHERE ID=@p0", id);
            return res.GetLength(0) > 0 ? res[0, 0] : id;
        }

        internal string getSklad(string id)
        {
            string[,] res = oiStatic.execSQL("SELECT ID, CODE, NAME FROM STORES WHERE ID=@p0", id);
            return res.GetLength(0) > 0 ? new sklad(res[0, 0], res[0, 1], res[0, 2]).ToString() : "";
        }

        /// <summary>
        /// The warehouse of the selected office becomes the selected one.
        /// </summary>
        internal void getSkladByOffice()
        {
            string[,] res = oiStatic.execSQL("SELECT ID FROM STORES WHERE OFFICEID=@p0", conf.selectedOffice);
            if (res.GetLength(0) > 0)
                conf.selectedSklad = res[0, 0];
        }

        /// <summary>
        /// Asks the server for a file; null when it has none or does not answer.
        /// </summary>
        private byte[] getFile(string name, ProgressBar pb, Label lbPos, Label lbOp)
        {
            Dictionary<string, string> cmd = new Dictionary<string, string>();
            cmd.Add("TASK", "FILE");
            cmd.Add("NAME", name);
            XmlDocument xd = getResponseOnline(convertToXml("REQUEST", cmd), false, pb, lbPos, lbOp);
            if (!getState(xd)) return null;
            XmlNodeList xnl = xd.GetElementsByTagName("FILE");
            if (xnl.Count == 0) return null;
            return Convert.FromBase64String(xnl[0].InnerText);
        }

        /// <summary>
        /// Fetches the SQL CE runtime archive when it is missing beside the executable.
        /// </summary>
        internal void checkDll(ProgressBar pb, Label lbPos, Label lbOp)
        {
            string zip = conf.startPath + "sqlce.wce5.armv4i.zip";
            if (File.Exists(zip)) return;
            byte[] data = getFile("sqlce.wce5.armv4i.zip", pb, lbPos, lbOp);
            if (data != null)
                File.WriteAllBytes(zip, data);
        }

        /// <summary>
        /// Replaces static.sdf with the server's data; both connections are closed by the caller,
        /// and the documents database is opened again for the clean-up that follows.
        /// </summary>
        internal bool performFullSync(ProgressBar pb, Label lbPos, Label lbOp)
        {
            lbOp.Text = "Stahuji data ze serveru...";
            lbOp.Refresh();
            byte[] data = getFile("static.sdf", pb, lbPos, lbOp);
            if (data == null) return false;
            try
            {
                File.WriteAllBytes(conf.staticFile, data);
                oiDoklady.connect();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
