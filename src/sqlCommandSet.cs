/*
 * Builds SQL query text by string concatenation for lookups in tables such as SKz, SKzVC, SKzInv,
 * AD, sZAK and sCrady; it only returns strings and runs nothing. Text values go through escapeStr
 * before being placed in quoted literals. ID strings go through idStr, so only a reparsed integer
 * is emitted. Several builders switch on typDokladu: when it is 10 they join the SKzInv tables
 * filtered by invID instead of reading SKz alone. The search builders split the input on spaces
 * and AND one condition per word.
 */
using System;

namespace BraraRo
{
    public static class sqlCommandSet
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal, e.g. O'Neil
        /// becomes O''Neil. Null is returned as null, which string concatenation then renders as
        /// nothing.
        /// </summary>
        private static string escapeStr(string value)
        {
            if (value == null) return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Trims, parses the text as a long with invariant culture and prints it back, so " 0042 "
        /// becomes "42". Empty or non-numeric text throws FormatException, out-of-range text throws
        /// OverflowException, and null throws from Trim, so no such input reaches the SQL.
        /// </summary>
        private static string idStr(string value)
        {
            long id = long.Parse(value.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
            return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static string getStrediska()
        {
            string sql = "SELECT ID, IDS, STEXT FROM sSTR order by IDS";
            return sql;
        }

        internal static string getCinnosti()
        {
            string sql = "SELECT ID, IDS, STEXT FROM sCIN order by IDS";
            return sql;
        }

        internal static string getUcty()
        {
            string sql = "SELECT IDS FROM sUcet";
            return sql;
        }

        internal static string getStocks()
        {
            string sql = "SELECT ID, IDS, SText from sSklad order by IDS";
            return sql;
        }

        /// <summary>
        /// The two queries differ only in the stavvc&gt;0 filter, which all=false adds. The expiry
        /// date comes back split into separate day, month and year columns.
        /// </summary>
        internal static string getSerials(int id, bool all)
        {
            if (all) return "select skz.relskzvc, skzvc.stavvc, skzvc.vcislo, datepart(day,skzvc.datexp),datepart(month,skzvc.datexp),datepart(year,skzvc.datexp) from skzvc, skz where skz.id=skzvc.refag and skzvc.refag=" + id + " order by skzvc.vcislo";
            return "select skz.relskzvc, skzvc.stavvc, skzvc.vcislo, datepart(day,skzvc.datexp),datepart(month,skzvc.datexp),datepart(year,skzvc.datexp) from skzvc, skz where skz.id=skzvc.refag and skzvc.stavvc>0 and skzvc.refag=" + id + " order by skzvc.vcislo";
        }

        /// <summary>
        /// The left join on refag and vcislo keeps inventory serials that have no SKzVC row; their
        /// three expiry columns are then NULL.
        /// </summary>
        internal static string getSerialsInv(int SKZinvID)
        {
            return "select skz.relskzvc, skzinvvc.StavZsk, skzinvvc.vcislo, datepart(day,skzvc.datexp),datepart(month,skzvc.datexp),datepart(year,skzvc.datexp) from skzinvvc left join skzvc on skzvc.refag=skzinvvc.refskz and skzvc.vcislo=skzinvvc.vcislo, skz where skz.id=skzinvvc.refskz and skzinvvc.refinvpol=" + SKZinvID + " order by skzinvvc.vcislo";
        }

        /// <summary>
        /// The serial is escaped and compared with =, so it must match exactly. id is an int and is
        /// emitted as plain digits.
        /// </summary>
        internal static string getSNqty(int id, string serial)
        {
            string sql = "SELECT SKzVC.StavVC from SKzVC where RefAG=" + id + " AND VCislo='" + escapeStr(serial) + "'";
            return sql;
        }

        internal static string getExpiry(int id, string serial)
        {
            string sql = "SELECT SKzVC.DatExp from SKzVC where RefAG=" + id + " AND VCislo='" + escapeStr(serial) + "'";
            return sql;
        }

        /// <summary>
        /// Matches the serial with LIKE but adds no wildcards, so the caller's text decides:
        /// without % or _ it behaves as an exact match. The typDokladu 10 branch ignores stockID
        /// and onlyVyrob.
        /// </summary>
        internal static string getSkzIDevc(string value, int stockID, bool onlyVyrob, int typDokladu, int invID)
        {
            string sql;
            if (typDokladu == 10)//invetura
            {
                sql = "SELECT SKz.ID FROM SKzInv, skzinvlst, skz, SKzVC WHERE skz.id=skzinv.refskz and skzinvlst.id=" + invID + " and skzvc.refag=skz.id and skzinvlst.id=skzinv.refag and skzvc.vcislo like '" + escapeStr(value) + "'";
            }
            else
            {
                sql = "SELECT SKz.ID FROM SKz, SKzVC WHERE SKz.id=skzvc.refag and skzvc.vcislo like '" + escapeStr(value) + "'";
                if (onlyVyrob)
                {
                    sql = sql + " AND skz.RelSkTyp=5";
                }
                if (stockID > 0)
                {
                    sql += " AND skz.refSklad=" + stockID;
                }
            }
            return sql;
        }

        /// <summary>
        /// Either branch returns the given id only when a matching row exists, so an empty result
        /// means no such SKz row, or no SKzInv row under invID when typDokladu is 10.
        /// </summary>
        internal static string getSkzID(string id, int typDokladu, int invID) //vrati SKZid z SKz nebo SKzinv podle typu dokladu
        {
            if (typDokladu == 10)
                return "SELECT SKzInv.RefSKz FROM SKzInv WHERE skzinv.refskz=" + idStr(id) + " and skzinv.RefAg=" + invID;
            else
                return "SELECT SKz.ID FROM SKz WHERE SKz.id=" + idStr(id);
        }

        /// <summary>
        /// Finds EAN inside the secondaryEAN text when it follows a / and is followed by : or /;
        /// for example, EAN 123 matches text containing /123: or /123/. Each row carries the
        /// literal 'bal' as its third column. The typDokladu 10 branch ignores stockID and
        /// onlyVyrob.
        /// </summary>
        internal static string getSkzIDsecondEANtext(string EAN, int stockID, bool onlyVyrob, int typDokladu, int invID)
        {
            string sql;
            if (typDokladu == 10)//invetura
            {
                sql = "";
                sql = "SELECT skz.ID, SKz.secondaryEAN,'bal' FROM SKzInv, SKzInvLst, skz WHERE skz.id=skzinv.refskz and skzinvlst.id=skzinv.refag and (SKz.secondaryEAN like '%/" + escapeStr(EAN) + ":%' OR SKz.secondaryEAN like '%/" + escapeStr(EAN) + "/%') AND SKzInv.refAg=" + invID;
            }
            else
            {
                sql = "SELECT SKz.ID, SKz.secondaryEAN, 'bal' FROM SKz, sSklad WHERE SKz.Refsklad=ssklad.id and (SKz.secondaryEAN like '%/" + escapeStr(EAN) + ":%' OR SKz.secondaryEAN like '%/" + escapeStr(EAN) + "/%')";
                if (stockID > 0)
                {
                    sql = sql + "AND skz.refSklad=" + stockID;
                }
                if (onlyVyrob)
                {
                    sql = sql + " AND skz.RelSkTyp=5";
                }
            }
            return sql;
        }

        /// <summary>
        /// Exact match on SKzNC.EAN, returning the item ID together with that row's MJkoefEAN and
        /// MJEAN columns.
        /// </summary>
        internal static string getSkzIDsecondEANE1(string EAN, int stockID, bool onlyVyrob, int typDokladu, int invID)
        {
            string sql;
            sql = "SELECT SKz.ID, SKzNC.MJkoefEAN, SKzNC.MJEAN FROM SKz, sSklad, skznc WHERE skz.id=skznc.refag and SKz.Refsklad=ssklad.id and SKzNC.EAN='" + escapeStr(EAN) + "'";
            if (stockID > 0)
            {
                sql = sql + "AND skz.refSklad=" + stockID;
            }
            if (onlyVyrob)
            {
                sql = sql + " AND skz.RelSkTyp=5";
            }

            return sql;
        }

        /// <summary>
        /// Asterisks become hyphens first, then each space-separated word adds one ANDed condition
        /// inside parentheses. Key ID parses the word via idStr, exact uses =, and otherwise LIKE
        /// with % on both sides. Example: key Nazev, value "abc d*e", not exact, gives (SKz.Nazev
        /// like '%abc%' AND SKz.Nazev like '%d-e%').
        /// </summary>
        internal static string getSkzID(string key, string value, bool exact, int stockID, bool onlyVyrob, int typDokladu, int invID, int maxItems)
        {
            if (value != null) value = value.Replace('*', '-');
            string[] values = value.Split(' ');

            string cond = "(";
            if (key == "ID")
            {
                foreach (string k in values)
                {
                    if (k != "") cond += " SKz." + key + "=" + idStr(k) + " AND ";
                }
            }
            else if (exact)
            {
                foreach (string k in values)
                {
                    cond += " SKz." + key + " = '" + escapeStr(k) + "' AND ";
                }
            }
            else
            {
                foreach (string k in values)
                {
                    // Empty words from repeated spaces are skipped in the ID and LIKE branches; in
                    // the exact branch they become = '' conditions.
                    if (k != "") cond += " SKz." + key + " like '%" + escapeStr(k) + "%' AND ";
                }
            }
            // Cuts the trailing "AND " and closes the group. If no word produced a condition, e.g.
            // a value of only spaces in the ID or LIKE branch, the group becomes (1=1) and matches
            // every row up to maxItems.
            if (cond.EndsWith("AND ")) cond = cond.Substring(0, cond.Length - 4) + ")";
            else cond += "1=1)";
            string sql;
            // maxItems caps the row count through TOP. When typDokladu is 10 the query is limited
            // to inventory invID, and onlyVyrob and stockID are ignored.
            if (typDokladu == 10) //inventura
            {
                sql = "SELECT top(" + maxItems + ") SKz.ID FROM SKzInv, skzinvlst, skz WHERE skz.id=skzinv.refskz and skzinvlst.id=" + invID + " and skzinvlst.id=skzinv.refag and " + cond;
            }
            else
            {
                sql = "SELECT top(" + maxItems + ") SKz.ID FROM SKz WHERE " + cond;
                if (onlyVyrob)
                {
                    sql = sql + " AND skz.RelSkTyp=5";
                }
                if (stockID > 0)
                {
                    sql += " AND skz.refSklad=" + stockID;
                }
            }
            return sql;
        }

        internal static string getSkzInfoID(string skzID)
        {
            string sql = "SELECT SKz.ID, SKz.IDS, SKz.EAN, SKz.Nazev, SKzStav.Stav,SKzStav.StavRez,skz.relskzvc, SKz.SText, SKz.MJ, SKz.RelSkTyp, SKz.MJ2, SKz.MJ2koef, SKz.MJ3, SKz.MJ3koef FROM SKz, SKzStav WHERE SKz.id=SKzStav.SKzID and SKz.ID=" + idStr(skzID);
            return sql;
        }

        internal static string getSkzNCsDPH(string skzID)
        {
            string sql = "SELECT SkCS.SDPHNC FROM SKz,skcs WHERE skcs.id=skz.refskskup and SKz.ID=" + idStr(skzID);
            return sql;
        }

        /// <summary>
        /// Inner joins the customer's price list (ad.cenyids) to the item's SKzCn row, so no row
        /// comes back when the item has no price in that list.
        /// </summary>
        internal static string getPrice(int customerID, int itemID)
        {
            string sql = "select SKzCn.Price, skceny.sdph,SkCeny.IDS, skCeny.RelTpCeny from ad, skzcn, skceny where skzcn.PriceID=skceny.id and skzcn.SKzID=" + itemID + " and ad.cenyids=skceny.id and ad.id=" + customerID;
            return sql;
        }
        /// <summary>
        /// Matches through the item's group (skz.refskskup to adcn.skzid) rather than the item
        /// itself. The second column is a fixed label.
        /// </summary>
        internal static string getINDDiscountGroup(int customerID, int itemID)
        {
            string sql = "select adcn.sleva,'Ind. skup.' from adcn, skz, skcs where adcn.relagid=22 and skz.id=" + itemID + " and skcs.id=skz.refskskup  and skcs.id=adcn.skzid and adcn.adid=" + customerID;
            return sql;
        }
        internal static string getTypVedlejsiCeny(int customerID)
        {
            string sql = "select skceny.reltpceny from skceny, ad where ad.cenyids=skceny.id and ad.id=" + customerID;
            return sql;
        }
        /// <summary>
        /// Per-item counterpart of getINDDiscountGroup: it joins adcn directly on the item id and
        /// filters relagid=20 instead of 22.
        /// </summary>
        internal static string getINDPrice(int customerID, int itemID)
        {
            string sql = "select adcn.price, adcn.sdph,'Ind.', adcn.sleva from ad, adcn, skz where ad.id=adcn.adid and skz.id=adcn.skzid and adcn.relagid=20 and skz.id=" + itemID + " and ad.id=" + customerID;
            return sql;
        }

        internal static string getADInfoID(string adID)
        {
            string sql = "SELECT AD.ID, AD.Cislo, AD.Firma, AD.Jmeno, AD.Ulice, AD.PSC, AD.Obec, AD.ICO, AD.DIC, AD.Firma2, AD.Jmeno2, AD.Ulice2, AD.PSC2, AD.Obec2, '' FROM AD WHERE AD.ID=" + idStr(adID);
            return sql;
        }

        internal static string getZAKInfoID(string zakID)
        {
            string sql = "SELECT sZAK.ID, sZAK.Cislo, sZAK.Firma, sZAK.Jmeno, sZAK.Ulice, sZAK.PSC, sZAK.Obec, sZAK.ICO, sZAK.DIC, sZAK.Firma2, sZAK.Jmeno2, sZAK.Ulice2, sZAK.PSC2, sZAK.Obec2, sZAK.RefAD, sZAK.SText FROM sZAK WHERE sZAK.ID=" + idStr(zakID);
            return sql;
        }

        /// <summary>
        /// key is placed verbatim as a column name after "AD.", so it must be a real AD column.
        /// Only the value is escaped or parsed.
        /// </summary>
        internal static string getADID(string key, string value, bool exact)
        {
            string sql;
            string cond = "";
            string prefix = "";

            if (key == "ID")
            {
                prefix = "AD." + key;
                cond = "=" + idStr(value);
            }
            else if (exact)
            {
                prefix = "AD." + key;
                cond = "='" + escapeStr(value) + "'";
            }
            else
            {
                prefix = "AD." + key;
                cond = "like '%" + escapeStr(value) + "%'";
            }
            sql = "SELECT AD.ID FROM AD WHERE " + prefix + " " + cond;
            return sql;
        }

        internal static string getZAKID(string key, string value, bool exact)
        {
            string sql;
            string cond = "";

            if (key == "ID")
            {
                cond = "=" + idStr(value);
            }
            else if (exact)
            {
                cond = "='" + escapeStr(value) + "'";
            }
            else
            {
                cond = "like '%" + escapeStr(value) + "%'";
            }
            sql = "SELECT sZAK.ID FROM sZAK WHERE sZAK." + key + " " + cond;
            return sql;
        }

        internal static string getADpocetDodacichID(string adID)
        {
            string sql = "SELECT count(ADdodaci.ID) FROM ADdodaci WHERE Vychozi=0 AND ADdodaci.RefAg=" + idStr(adID);
            return sql;
        }

        internal static string getADdodaci(string ADid)
        {
            string sql = "SELECT ID, Firma2, Jmeno2, Ulice2, PSC2, Obec2 , Vychozi from ADdodaci WHERE RefAg=" + idStr(ADid) + " ORDER BY Vychozi";
            return sql;
        }

        /// <summary>
        /// The word conditions are built once with ### as a placeholder column, then copied for
        /// Firma, Jmeno and ICO and joined with OR. A row therefore matches when any one of those
        /// columns holds every word. Example: "ab cd", not exact, gives (Firma like '%ab%' AND
        /// Firma like '%cd%') OR the same for Jmeno and ICO.
        /// </summary>
        internal static string searchAD(string value, bool exact, int maxItems)
        {
            string[] values = value.Split(' ');

            string cond = "(";

            foreach (string k in values)
            {
                if (exact)
                    cond = cond + " ###='" + escapeStr(k) + "' AND ";
                else
                    cond = cond + " ### like '%" + escapeStr(k) + "%' AND ";
            }

            // Split always yields at least one element, so there is always a trailing "AND " to
            // cut. An empty value gives like '%%' when exact is false, which matches any non-null
            // column.
            cond = cond.Substring(0, cond.Length - 4) + ")";
            string sql = "SELECT top(" + maxItems + ") AD.ID, AD.Firma, AD.Jmeno, AD.Ulice, AD.PSC, AD.Obec FROM AD WHERE ( " + cond.Replace("###", "Firma") + " OR  " + cond.Replace("###", "Jmeno") + " OR " + cond.Replace("###", "ICO") + ")";

            return sql;
        }

        /// <summary>
        /// Uses the same placeholder scheme as searchAD, always with LIKE, across Firma, Jmeno,
        /// Cislo and SText.
        /// </summary>
        internal static string searchZAK(string value, int maxItems)
        {
            string[] values = value.Split(' ');

            string cond = "(";

            foreach (string k in values)
            {
                cond = cond + " ### like '%" + escapeStr(k) + "%' AND ";
            }

            cond = cond.Substring(0, cond.Length - 4) + ")";
            string sql = "SELECT top (" + maxItems + ") sZAK.ID, sZAK.Cislo, sZAK.Firma, sZAK.Jmeno, sZAK.SText FROM sZAK WHERE (" + cond.Replace("###", "Firma") + " OR " + cond.Replace("###", "Jmeno") + " OR  " + cond.Replace("###", "Cislo") + " OR  " + cond.Replace("###", "SText") + ")";

            return sql;
        }

        /// <summary>
        /// Both branches return nine columns in the same positions. Outside typDokladu 10 the two
        /// inventory quantity columns are literal 0, and the last column comes from SKzStav.Stav
        /// instead of SKz.StavZ.
        /// </summary>
        internal static string searchSKZ(string[,] skzID, int typDokladu, int invID)
        {
            string sql;
            if (typDokladu == 10)
            {
                sql = "SELECT SKzInv.RefSKz, SKzInv.IDS, SKzInv.EAN,SKz.Nazev, SSklad.IDS, SKzINv.StavZsk, SKzINv.StavZ,SKz.RelSKzVC,SKz.StavZ FROM SKz, sSklad, skzinv WHERE skz.id=skzinv.refskz and sSklad.id=skzinv.refsklad and skz.id in " + getInCond(skzID) + " AND SKzINV.RefAG=" + invID;
            }
            else
            {
                sql = "SELECT SKz.ID, SKz.IDS, SKz.EAN,SKz.Nazev, SSklad.IDS,0,0, SKz.RelSKzVC, SKzStav.Stav FROM SKz, sSklad, skzstav WHERE skzstav.skzid=skz.id and sSklad.id=skz.refsklad and skz.id in " + getInCond(skzID);
            }

            return sql;
        }

        /// <summary>
        /// Reads only column 0 of each row of the 2-D array, parses it through idStr and joins the
        /// results with commas. For example, rows {"5",…} and {"12",…} give (5,12); zero rows give
        /// the empty list ().
        /// </summary>
        private static string getInCond(string[,] skzID)
        {
            string inids = "";


            for (int i = 0; i < skzID.GetLength(0); i++)
            {
                inids = inids + idStr(skzID[i, 0]) + ',';
            }
            inids = inids.TrimEnd(',');
            return "(" + inids + ")";
        }

        internal static string getFormaUhradyAD(int id)
        {
            string sql = "SELECT RelForUh, Splatnost FROM AD where id=" + id.ToString();
            return sql;
        }



        internal static string getZakazkaDetailInfo(int zakID)
        {
            string sql = "SELECT sZAK.RefAD, sZAK.Firma, sZAK.Jmeno, sZAK.Ulice, sZAK.PSC, sZAK.Obec, sZAK.ico, sZAK.dic, sZAK.Firma2, sZAK.Jmeno2, sZAK.Ulice2, sZAK.PSC2, sZAK.Obec2, sZAK.Tel2, sZAK.Email2, sZAK.RefZeme2, sZAK.RefZeme, sZAK.Tel, sZAK.Email FROM sZAK WHERE sZAK.ID =" + zakID;

            return sql;
        }


        internal static string getDodaciDetailInfo(int dodID)
        {
            string sql = "SELECT Firma2, Utvar2, Jmeno2, Ulice2, PSC2, Obec2, Tel2, Email2, RefZeme2 FROM ADdodaci WHERE ID =" + dodID;
            return sql;
        }

        internal static string getCiziMeny()
        {
            string sql = "SELECT Kod, Kurs, Datum from sCmeny order by Kod";
            return sql;
        }



        /// <summary>
        /// $$$ is a placeholder: it is replaced by TOP(1) when first is set and removed otherwise,
        /// so first returns only the row with the lowest IDS. For agenda 22, podtyp 1 adds
        /// RelCRtyp=1 and podtyp 2 adds RelCRtyp=8. Any other agenda or podtyp adds no type filter.
        /// </summary>
        internal static string getCiselneRady(int agenda, int podtyp, bool first)
        {
            string sql = "SELECT $$$ IDS, Cislo FROM sCrady where RelCrAg=" + agenda;
            if (first)
                sql = sql.Replace("$$$", "TOP(1)");
            else
                sql = sql.Replace("$$$", "");
            if (agenda == 22)
            {
                if (podtyp == 1)
                {
                    sql = sql + " AND RelCRtyp=1";
                }
                if (podtyp == 2)
                {
                    sql = sql + " AND RelCRtyp=8";
                }

            }
            sql = sql + " ORDER BY IDS";
            return sql;
        }
    }
}
