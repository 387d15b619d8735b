// Stand-in for the PDA server (the separate program of this system that sits in front of the
// company's ERP database), written for running and testing the BraraRo client here.
// The data it serves: read once from data.xml at start, kept and changed in memory afterwards.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace PdaServer
{
    internal class User
    {
        public string Id, Name, Login, Password, Pin, StockId;
    }

    internal class Store
    {
        public string Id, Code, Name, OfficeId;
    }

    /// <summary>A partner or a store card: its attributes by name, as the protocol names them.</summary>
    internal class Record
    {
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
        public Dictionary<string, decimal> Stock = new Dictionary<string, decimal>();   // store cards only

        public string this[string field]
        {
            get { string v; return Fields.TryGetValue(field, out v) ? v : ""; }
            set { Fields[field] = value; }
        }

        public decimal StockIn(string storeId)
        {
            decimal q;
            return storeId != null && Stock.TryGetValue(storeId, out q) ? q : 0m;
        }
    }

    internal class Data
    {
        public static readonly string[] PartnerFields = { "ID", "CODE", "NAME", "STREET", "POSTCODE", "CITY", "ORGIDENTNUMBER", "VATIDENTNUMBER" };
        public static readonly string[] CardFields = { "ID", "CODE", "EAN", "NAME", "SPECIFICATION", "MAINUNITCODE" };
        /// <summary>The only settings handed out; the client's address settings never are.</summary>
        public static readonly string[] SettingNames = { "usePIN", "zmenaEAN", "resFonts", "maxFactor" };

        public List<KeyValuePair<string, string>> Settings = new List<KeyValuePair<string, string>>();
        public List<User> Users = new List<User>();
        public List<Store> Stores = new List<Store>();
        public List<Record> Partners = new List<Record>();
        public List<Record> Cards = new List<Record>();

        public static Data Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement root = doc.DocumentElement;
            Data d = new Data();

            XmlElement setting = (XmlElement)root.SelectSingleNode("SETTING");
            if (setting != null)
                foreach (string name in SettingNames)
                    if (setting.HasAttribute(name))
                        d.Settings.Add(new KeyValuePair<string, string>(name, setting.GetAttribute(name)));

            foreach (XmlElement e in root.SelectNodes("USER"))
                d.Users.Add(new User
                {
                    Id = e.GetAttribute("ID"), Name = e.GetAttribute("NAME"), Login = e.GetAttribute("LOGIN"),
                    Password = e.GetAttribute("PASSWORD"), Pin = e.GetAttribute("PIN"), StockId = e.GetAttribute("STOCKID")
                });

            foreach (XmlElement e in root.SelectNodes("STORE"))
                d.Stores.Add(new Store
                {
                    Id = e.GetAttribute("ID"), Code = e.GetAttribute("CODE"), Name = e.GetAttribute("NAME"), OfficeId = e.GetAttribute("OFFICEID")
                });

            foreach (XmlElement e in root.SelectNodes("PARTNER"))
                d.Partners.Add(Read(e, PartnerFields));

            foreach (XmlElement e in root.SelectNodes("STORECARD"))
            {
                Record card = Read(e, CardFields);
                foreach (XmlElement s in e.SelectNodes("STOCK"))
                    card.Stock[s.GetAttribute("STOREID")] = ParseNumber(s.GetAttribute("QUANTITY"));
                d.Cards.Add(card);
            }
            return d;
        }

        private static Record Read(XmlElement e, string[] fields)
        {
            Record r = new Record();
            foreach (string f in fields) r[f] = e.GetAttribute(f);
            return r;
        }

        public User FindUser(string id) { return Users.Find(u => u.Id == id); }
        public Store FindStore(string id) { return Stores.Find(s => s.Id == id); }
        public Record FindPartner(string id) { return Partners.Find(p => p["ID"] == id); }
        public Record FindCard(string id) { return Cards.Find(c => c["ID"] == id); }

        /// <summary>Accepts a decimal comma as well as a point; throws on anything else.</summary>
        public static decimal ParseNumber(string s)
        {
            return decimal.Parse((s ?? "").Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>Invariant culture, a point, no trailing zeros: 152.5, 40, -3.25.</summary>
        public static string FormatNumber(decimal d)
        {
            return d.ToString("0.##########", CultureInfo.InvariantCulture);
        }
    }
}
