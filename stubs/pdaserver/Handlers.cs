// Stand-in for the PDA server (the separate program of this system that sits in front of the
// company's ERP database), written for running and testing the BraraRo client here.
// One method per request of the protocol (PROTOCOL.md); every answer is computed from the data.
// A method returns null for <RESPONSE STATE="ERROR"/>.

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace PdaServer
{
    internal class Line
    {
        public string CardId;
        public decimal Quantity;
    }

    internal class Document
    {
        public int Type;
        public string FirmId, OfficeId;
        public List<Line> Lines = new List<Line>();
    }

    /// <summary>What the server keeps per USERID: the current warehouse and one open document.</summary>
    internal class Session
    {
        public string StockId;
        public Document Doc;
    }

    internal class Handlers
    {
        private const int MaxSearched = 30;

        private readonly Data data;
        private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        private readonly Dictionary<string, int> counters = new Dictionary<string, int>();

        public Handlers(Data data)
        {
            this.data = data;
        }

        public XmlDocument Handle(XmlElement req)
        {
            Session s = SessionOf(req.GetAttribute("USERID"));
            if (req.Name == "SETTINGS") return Settings();
            if (req.Name != "REQUEST") return null;

            switch (req.GetAttribute("TASK"))
            {
                case "LOGIN":
                    if (req.GetAttribute("LOGON") == "1") return Logon(req);
                    if (req.GetAttribute("LOGOUT") == "1") { s.Doc = null; return Ok(); }
                    return null;
                case "SKLADY": return req.GetAttribute("SELECT") == "1" ? SelectStore(s, req.GetAttribute("STOCKID")) : Stores(s);
                case "ASKHEADER": return AskHeader(req);
                case "SEARCH": return Search(s, req);
                case "CREATE": return Create(s, req);
                case "ASKITEM": return AskItem(s, req);
                case "ADDITEM": return AddItem(s, req);
                case "SAVE": return Save(s, req.GetAttribute("USERID"));
                case "CHANGEEAN": return ChangeEan(req);
                case "FILE": return File(req.GetAttribute("NAME"));
                default: return null;
            }
        }

        private Session SessionOf(string userId)
        {
            Session s;
            if (!sessions.TryGetValue(userId, out s))
            {
                // A known user starts in his default warehouse; anyone else in the first one.
                User u = data.FindUser(userId);
                s = new Session();
                s.StockId = u != null && u.StockId != "" ? u.StockId : (data.Stores.Count > 0 ? data.Stores[0].Id : "");
                sessions[userId] = s;
            }
            return s;
        }

        // ---- answers -------------------------------------------------------------------------

        public static XmlDocument Error()
        {
            XmlDocument d = new XmlDocument();
            XmlElement r = d.CreateElement("RESPONSE");
            r.SetAttribute("STATE", "ERROR");
            d.AppendChild(r);
            return d;
        }

        private static XmlDocument Ok()
        {
            XmlDocument d = new XmlDocument();
            XmlElement r = d.CreateElement("RESPONSE");
            r.SetAttribute("STATE", "OK");
            d.AppendChild(r);
            return d;
        }

        /// <summary>Adds a child element to RESPONSE with attributes given as name, value, name, value...</summary>
        private static XmlElement Add(XmlDocument d, string name, params string[] attrs)
        {
            XmlElement e = d.CreateElement(name);
            for (int i = 0; i + 1 < attrs.Length; i += 2) e.SetAttribute(attrs[i], attrs[i + 1] ?? "");
            d.DocumentElement.AppendChild(e);
            return e;
        }

        private static XmlElement AddRecord(XmlDocument d, string name, Record r, string[] fields)
        {
            XmlElement e = Add(d, name);
            foreach (string f in fields) e.SetAttribute(f, r[f]);
            return e;
        }

        // ---- requests ------------------------------------------------------------------------

        private XmlDocument Settings()
        {
            XmlDocument d = Ok();
            XmlElement e = Add(d, "SETTING");
            foreach (KeyValuePair<string, string> kv in data.Settings) e.SetAttribute(kv.Key, kv.Value);
            return d;
        }

        private XmlDocument Logon(XmlElement req)
        {
            User found = null;
            if (req.HasAttribute("PIN"))
            {
                string pin = Decrypt(req.GetAttribute("PIN"));
                if (pin != null && pin != "") found = data.Users.Find(u => u.Pin != "" && u.Pin == pin);
            }
            else if (req.HasAttribute("USERNAME") && req.HasAttribute("PASSWORD"))
            {
                string login = req.GetAttribute("USERNAME").Trim();
                string password = Decrypt(req.GetAttribute("PASSWORD"));
                if (password != null)
                    found = data.Users.Find(u => u.Login != "" && string.Equals(u.Login, login, StringComparison.OrdinalIgnoreCase) && u.Password == password);
            }
            if (found == null) return null;

            XmlDocument d = Ok();
            d.DocumentElement.SetAttribute("ID", found.Id);
            return d;
        }

        private static string Decrypt(string secret)
        {
            try
            {
                return new BraraRo.SimplerAES().Decrypt(secret);
            }
            catch
            {
                return null;
            }
        }

        private XmlDocument Stores(Session s)
        {
            XmlDocument d = Ok();
            foreach (Store st in data.Stores)
                Add(d, "SKLAD", "ID", st.Id, "CODE", st.Code, "NAME", st.Name, "DEFAULT", st.Id == s.StockId ? "1" : "0");
            return d;
        }

        private XmlDocument SelectStore(Session s, string stockId)
        {
            if (data.FindStore(stockId) == null) return null;
            s.StockId = stockId;
            return Ok();
        }

        private XmlDocument AskHeader(XmlElement req)
        {
            XmlDocument d = Ok();
            if (req.HasAttribute("ID"))
            {
                Record p = data.FindPartner(req.GetAttribute("ID"));
                if (p == null) return null;
                AddRecord(d, "PARTNER", p, Data.PartnerFields);
                return d;
            }

            // The first of these fields that matches anyone decides; none gives no PARTNER.
            string text = req.GetAttribute("LOOKUP");
            foreach (string field in new[] { "CODE", "ORGIDENTNUMBER", "NAME" })
            {
                List<Record> hits = data.Partners.FindAll(p => p[field] == text);
                if (hits.Count == 0) continue;
                XmlElement e = AddRecord(d, "PARTNER", hits[0], Data.PartnerFields);
                if (hits.Count == 1)
                {
                    e.SetAttribute("MORERESULTS", "1");
                }
                else
                {
                    e.SetAttribute("MORERESULTS", "0");
                    e.SetAttribute("FOUNDBY", field);
                }
                break;
            }
            return d;
        }

        private XmlDocument Search(Session s, XmlElement req)
        {
            string agenda = req.GetAttribute("AGENDA");
            List<Record> source;
            string[] fields, containFields;
            if (agenda == "AD") { source = data.Partners; fields = Data.PartnerFields; containFields = new[] { "NAME", "CODE", "ORGIDENTNUMBER" }; }
            else if (agenda == "SKZ") { source = data.Cards; fields = Data.CardFields; containFields = new[] { "NAME", "CODE", "EAN" }; }
            else return null;

            string lookup = req.GetAttribute("LOOKUP");
            string exact = req.GetAttribute("EXACT");
            Predicate<Record> match;
            if (exact == "True" || exact == "true" || exact == "1")
            {
                // FIELD='value' with a quote doubled inside the value.
                int eq = lookup.IndexOf('=');
                if (eq <= 0) return null;
                string field = lookup.Substring(0, eq).Trim().ToUpperInvariant();
                string value = lookup.Substring(eq + 1).Trim();
                if (Array.IndexOf(fields, field) < 0 || value.Length < 2 || value[0] != '\'' || value[value.Length - 1] != '\'')
                    return null;
                value = value.Substring(1, value.Length - 2).Replace("''", "'");
                match = r => r[field] == value;
            }
            else
            {
                string text = lookup.Trim();
                match = r => Array.Exists(containFields, f => r[f].IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            }

            XmlDocument d = Ok();
            int count = 0;
            foreach (Record r in source)
            {
                if (count >= MaxSearched) break;
                if (!match(r)) continue;
                count++;
                if (agenda == "AD")
                {
                    string town = (r["POSTCODE"] + " " + r["CITY"]).Trim();
                    string address = r["STREET"] != "" && town != "" ? r["STREET"] + ", " + town : r["STREET"] + town;
                    Add(d, "RESULT", "ID", r["ID"], "NAME", r["NAME"], "ADDRESS", address);
                }
                else
                {
                    Add(d, "RESULT", "ID", r["ID"], "NAME", r["NAME"], "CODE", r["CODE"],
                        "QUANTITY", Data.FormatNumber(r.StockIn(s.StockId)), "MAINUNITCODE", r["MAINUNITCODE"]);
                }
            }
            return d;
        }

        private XmlDocument Create(Session s, XmlElement req)
        {
            int type;
            if (!int.TryParse(req.GetAttribute("TYPDOKLADU"), out type)) return null;
            string firmId = req.GetAttribute("FIRMID");
            if (firmId != "" && data.FindPartner(firmId) == null) return null;
            // A document left open is dropped.
            s.Doc = new Document { Type = type, FirmId = firmId, OfficeId = req.GetAttribute("OFFICEID") };
            return Ok();
        }

        private XmlDocument AskItem(Session s, XmlElement req)
        {
            XmlDocument d = Ok();
            if (req.HasAttribute("ID"))
            {
                Record c = data.FindCard(req.GetAttribute("ID"));
                if (c == null) return null;
                AddItemElement(d, s, c);
                return d;
            }
            string code = req.GetAttribute("LOOKUP").Trim();
            if (code == "") return d;
            foreach (Record c in data.Cards)
                if (c["EAN"] == code || c["CODE"] == code) AddItemElement(d, s, c);
            return d;
        }

        private void AddItemElement(XmlDocument d, Session s, Record c)
        {
            decimal contained = 0m;
            if (s.Doc != null)
                foreach (Line l in s.Doc.Lines)
                    if (l.CardId == c["ID"]) contained += l.Quantity;
            XmlElement e = AddRecord(d, "ITEM", c, Data.CardFields);
            e.SetAttribute("QUANTITY", Data.FormatNumber(c.StockIn(s.StockId)));
            e.SetAttribute("CONTAINED", Data.FormatNumber(contained));
        }

        private XmlDocument AddItem(Session s, XmlElement req)
        {
            if (s.Doc == null) return null;
            Record c = data.FindCard(req.GetAttribute("ID"));
            if (c == null) return null;
            decimal qty;
            try { qty = Data.ParseNumber(req.GetAttribute("QUANTITY")); }
            catch { return null; }

            Line line = s.Doc.Lines.Find(l => l.CardId == c["ID"]);
            if (line == null)
            {
                line = new Line { CardId = c["ID"] };
                s.Doc.Lines.Add(line);
            }
            line.Quantity += qty;
            return Ok();
        }

        private XmlDocument Save(Session s, string userId)
        {
            Document doc = s.Doc;
            if (doc == null || doc.Lines.Count == 0) return null;

            string prefix = doc.Type == 1 ? "PR" : doc.Type == 2 ? "VY" : "D" + doc.Type;
            int n;
            counters.TryGetValue(prefix, out n);
            counters[prefix] = ++n;
            string number = prefix + "-" + n.ToString("0000");

            // A receipt (1) adds to the user's warehouse, a consumption (2) takes away; other types
            // move nothing.
            int sign = doc.Type == 1 ? 1 : doc.Type == 2 ? -1 : 0;
            foreach (Line l in doc.Lines)
            {
                Record c = data.FindCard(l.CardId);
                if (sign != 0) c.Stock[s.StockId] = c.StockIn(s.StockId) + sign * l.Quantity;
            }
            s.Doc = null;
            Print(number, doc, s.StockId, userId);

            XmlDocument d = Ok();
            d.DocumentElement.SetAttribute("NUMBER", number);
            return d;
        }

        private void Print(string number, Document doc, string stockId, string userId)
        {
            string type = doc.Type == 1 ? "příjemka" : doc.Type == 2 ? "výdejka" : "doklad";
            Record p = doc.FirmId != "" ? data.FindPartner(doc.FirmId) : null;
            Store st = data.FindStore(stockId);
            Console.WriteLine("=== saved " + number + ": " + type + " (type " + doc.Type + "), warehouse "
                + (st != null ? st.Code : stockId) + ", user " + userId);
            Console.WriteLine("    partner: " + (p != null ? p["CODE"] + " " + p["NAME"] : "(none)")
                + (doc.OfficeId != "" ? ", office " + doc.OfficeId : ""));
            foreach (Line l in doc.Lines)
            {
                Record c = data.FindCard(l.CardId);
                Console.WriteLine("    " + c["CODE"].PadRight(12) + " " + c["NAME"].PadRight(32) + " "
                    + Data.FormatNumber(l.Quantity) + " " + c["MAINUNITCODE"]);
            }
        }

        private XmlDocument ChangeEan(XmlElement req)
        {
            Record c = data.FindCard(req.GetAttribute("ID"));
            if (c == null) return null;
            c["EAN"] = req.GetAttribute("VALUE").Trim();
            return Ok();
        }

        private XmlDocument File(string name)
        {
            byte[] bytes;
            if (name == "static.sdf")
            {
                bytes = StaticDb.Build(data);
            }
            else
            {
                // Only plain names in the server's own folder; never the data file with the secrets.
                if (name == "" || name.Contains("/") || name.Contains("\\") || name.Contains("..")
                    || string.Equals(name, "data.xml", StringComparison.OrdinalIgnoreCase))
                    return null;
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
                if (!System.IO.File.Exists(path)) return null;
                bytes = System.IO.File.ReadAllBytes(path);
            }
            XmlDocument d = Ok();
            XmlElement e = Add(d, "FILE", "NAME", name);
            e.InnerText = Convert.ToBase64String(bytes);
            return d;
        }
    }
}
