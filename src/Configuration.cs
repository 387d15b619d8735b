/*
 * Holds the application's settings and shared helper routines for a Windows CE program that can
 * also run on desktop Windows. Public fields are written with XmlSerializer to a .conf file beside
 * the executable by saveConf, and loadConf can overwrite them by name from a server SETTINGS
 * response; internal fields live only in memory. A group of tolerant parsers reads XML attributes
 * and plain strings, returning 0, -1, "", false or today's date instead of throwing. resizeItem,
 * the two resizeFonts overloads and StopAnimation adapt forms to the screen through the shared
 * ratio, alterScale, runOnPC and resFonts settings. The coredll.dll calls are skipped when the
 * system reports an NT platform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using System.Timers;
using System.Runtime.InteropServices;

namespace BraraRo
{
    /// <summary>
    /// XmlSerializer needs the public parameterless constructor below and writes only public fields
    /// and properties. Adding a public field therefore changes the saved .conf format and also
    /// makes that field settable from the server in loadConf.
    /// </summary>
    public class Configuration
    {

        //RTC

        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEMTIME
        {
            /// <summary>
            /// Sequential layout of eight shorts in this order mirrors the Win32 SYSTEMTIME passed
            /// by reference to GetSystemTime and SetSystemTime, so fields must not be reordered,
            /// retyped or added.
            /// </summary>
            public short wYear;
            public short wMonth;
            public short wDayOfWeek;
            public short wDay;
            public short wHour;
            public short wMinute;
            public short wSecond;
            public short wMilliseconds;
        }






        // Styl pouzity na XP
        const int WS_EX_NOANIMATION = 0x04000000;

        // Parametr pouzity pro alterniativni nastaveni stylu ve Windows XP
        const int GWL_EX_STYLE = -20;

        //Pozice frmShop
        internal const int X = 20, Y = 20;

        internal SimplerAES aes;
        /// <summary>
        /// autoMark is public, so it is saved by saveConf and can be set by loadConf; alterScale is
        /// internal and keeps its value only for the running session.
        /// </summary>
        internal bool alterScale = false; public bool autoMark = false;
        //Odkaz na standardní klaveturu
        internal InputPanel ip;

        //Nepresnej vypocet EAN128
        internal bool disableEAN128 = false;

        //Okraj dolni desny roh hlavniho okna po uprave velikosti
        internal Point corner;

        //Zda se jedna o spusteni na PC
        internal bool runOnPC = false;

        //Verze aplikace
        internal string version = "1.0.0";

        //Jednotlive druhy okladu
        internal Dictionary<int, string> names = new Dictionary<int, string>();
        //Poměr okraju v obrázcích
        internal SizeF ratio = new SizeF(1, 1);
        //Poměr velikosti fontů
        internal float fontRatio = 1;

        //IP adresa PDA serveru
        public string pdaServerIP = "10.0.0.20";
        //Port PDA serveru
        public int pdaServerPort = 3900;

        /// <summary>
        /// Besides filling the per-instance names map, every construction, including the one
        /// XmlSerializer performs, replaces the static EAN128prefixes table that all instances
        /// share.
        /// </summary>
        public Configuration()
        {
            aes = new SimplerAES();
            // Dictionary.Add throws on a duplicate key, so the map must be empty before the three
            // fixed entries for -1, 1 and 2 are added.
            names.Clear();
            names.Add(-1, "Kontrola zásob");
            names.Add(1, "Příjem");
            names.Add(2, "Spotřeba");

            // The new dictionary replaces the one from the static initializer. Keys are two to
            // four characters long, and some two-character keys such as 30 are also the start of
            // longer keys such as 310. A caller matching the start of scanned data therefore has
            // to decide which key length to try.
            EAN128prefixes = new Dictionary<string, int>();
            EAN128prefixes.Add("00", 20);
            EAN128prefixes.Add("01", 16);
            EAN128prefixes.Add("02", 16);
            EAN128prefixes.Add("10", 22);
            EAN128prefixes.Add("11", 8);
            EAN128prefixes.Add("12", 8);
            EAN128prefixes.Add("13", 8);
            EAN128prefixes.Add("15", 8);
            EAN128prefixes.Add("17", 8);
            EAN128prefixes.Add("20", 4);
            EAN128prefixes.Add("21", 23);
            EAN128prefixes.Add("22", 31);
            EAN128prefixes.Add("23", 21);
            EAN128prefixes.Add("240", 33);
            EAN128prefixes.Add("241", 33);
            EAN128prefixes.Add("242", 9);
            EAN128prefixes.Add("250", 33);
            EAN128prefixes.Add("251", 33);
            EAN128prefixes.Add("253", 20);
            EAN128prefixes.Add("254", 23);
            EAN128prefixes.Add("255", 28);
            EAN128prefixes.Add("30", 10);
            EAN128prefixes.Add("310", 10);
            EAN128prefixes.Add("311", 10);
            EAN128prefixes.Add("312", 10);
            EAN128prefixes.Add("313", 10);
            EAN128prefixes.Add("314", 10);
            EAN128prefixes.Add("315", 10);
            EAN128prefixes.Add("316", 10);
            EAN128prefixes.Add("320", 10);
            EAN128prefixes.Add("321", 10);
            EAN128prefixes.Add("322", 10);
            EAN128prefixes.Add("323", 10);
            EAN128prefixes.Add("324", 10);
            EAN128prefixes.Add("325", 10);
            EAN128prefixes.Add("326", 10);
            EAN128prefixes.Add("327", 10);
            EAN128prefixes.Add("328", 10);
            EAN128prefixes.Add("329", 10);
            EAN128prefixes.Add("330", 10);
            EAN128prefixes.Add("331", 10);
            EAN128prefixes.Add("332", 10);
            EAN128prefixes.Add("333", 10);
            EAN128prefixes.Add("334", 10);
            EAN128prefixes.Add("335", 10);
            EAN128prefixes.Add("336", 10);
            EAN128prefixes.Add("340", 10);
            EAN128prefixes.Add("341", 10);
            EAN128prefixes.Add("342", 10);
            EAN128prefixes.Add("343", 10);
            EAN128prefixes.Add("344", 10);
            EAN128prefixes.Add("345", 10);
            EAN128prefixes.Add("346", 10);
            EAN128prefixes.Add("347", 10);
            EAN128prefixes.Add("348", 10);
            EAN128prefixes.Add("349", 10);
            EAN128prefixes.Add("350", 10);
            EAN128prefixes.Add("351", 10);
            EAN128prefixes.Add("352", 10);
            EAN128prefixes.Add("353", 10);
            EAN128prefixes.Add("354", 10);
            EAN128prefixes.Add("355", 10);
            EAN128prefixes.Add("356", 10);
            EAN128prefixes.Add("357", 10);
            EAN128prefixes.Add("360", 10);
            EAN128prefixes.Add("361", 10);
            EAN128prefixes.Add("362", 10);
            EAN128prefixes.Add("363", 10);
            EAN128prefixes.Add("364", 10);
            EAN128prefixes.Add("365", 10);
            EAN128prefixes.Add("366", 10);
            EAN128prefixes.Add("367", 10);
            EAN128prefixes.Add("368", 10);
            EAN128prefixes.Add("369", 10);
            EAN128prefixes.Add("37", 10);
            EAN128prefixes.Add("390", 19);
            EAN128prefixes.Add("391", 22);
            EAN128prefixes.Add("392", 19);
            EAN128prefixes.Add("393", 22);
            EAN128prefixes.Add("400", 33);
            EAN128prefixes.Add("401", 33);
            EAN128prefixes.Add("402", 20);
            EAN128prefixes.Add("403", 33);
            EAN128prefixes.Add("410", 16);
            EAN128prefixes.Add("411", 16);
            EAN128prefixes.Add("412", 16);
            EAN128prefixes.Add("413", 16);
            EAN128prefixes.Add("414", 16);
            EAN128prefixes.Add("420", 23);
            EAN128prefixes.Add("421", 18);
            EAN128prefixes.Add("422", 6);
            EAN128prefixes.Add("423", 18);
            EAN128prefixes.Add("424", 6);
            EAN128prefixes.Add("425", 6);
            EAN128prefixes.Add("426", 6);
            EAN128prefixes.Add("7001", 17);
            EAN128prefixes.Add("7002", 34);
            EAN128prefixes.Add("7003", 14);
            EAN128prefixes.Add("7004", 8);
            EAN128prefixes.Add("703", 34);
            EAN128prefixes.Add("8001", 18);
            EAN128prefixes.Add("8002", 24);
            EAN128prefixes.Add("8003", 34);
            EAN128prefixes.Add("8004", 34);
            EAN128prefixes.Add("8005", 10);
            EAN128prefixes.Add("8006", 22);
            EAN128prefixes.Add("8007", 34);
            EAN128prefixes.Add("8008", 16);
            EAN128prefixes.Add("8018", 22);
            EAN128prefixes.Add("8020", 29);
            EAN128prefixes.Add("8100", 10);
            EAN128prefixes.Add("8101", 14);
            EAN128prefixes.Add("8102", 6);
            EAN128prefixes.Add("8110", 34);
            EAN128prefixes.Add("8200", 74);
            EAN128prefixes.Add("90", 32);
            EAN128prefixes.Add("91", 32);
            EAN128prefixes.Add("92", 32);
            EAN128prefixes.Add("93", 32);
            EAN128prefixes.Add("94", 32);
            EAN128prefixes.Add("95", 32);
            EAN128prefixes.Add("96", 32);
            EAN128prefixes.Add("97", 32);
            EAN128prefixes.Add("98", 32);
            EAN128prefixes.Add("99", 32);
        }


        /// <summary>
        /// Static and internal, so the table is shared by all instances and is not serialized into
        /// the .conf file.
        /// </summary>
        internal static Dictionary<string, int> EAN128prefixes = new Dictionary<string, int>();

        public string staticFile = "";

        public string dokladyFile = "";

        //Kod aktualniho skladu
        internal string selectedSklad = "";
        //Id aktualniho uzivatele
        internal string selectedUser = "3I10000101";

        //Id aktualni pobocky
        internal string selectedOffice = "VD10000101";

        public bool usePIN = true;
        

        public bool zmenaEAN = true;

        public bool resFonts = true;

        public double maxFactor = 10f;


        //Maximalni pocet hledanych zaznamu
        internal int maxSearchedItems = 30;

        internal string startPath = "";
        //Ulozit konfiguraci
        public void saveConf()
        {
            // Any failure, from path building through serialization, is caught, so the caller
            // cannot tell whether the settings were written; the user only sees the dialog.
            try
            {
                string confFile = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
              confFile = confFile.Replace(".exe", ".conf").Replace(".EXE",".conf").Replace("file://","").Replace("/","\\");
                
                XmlSerializer xs = new XmlSerializer(typeof(Configuration));
                // FileMode.Create truncates an existing file, so the whole configuration is
                // rewritten on each save.
                using (FileStream fs = new FileStream(confFile, FileMode.Create))
                {
                    xs.Serialize(fs, this);
                }
            }
            catch (Exception)
            {
                // The dialog is disposed right after ShowDialog returns, because a modal form is
                // not disposed automatically when it closes.
                FrmDialog dialog = new FrmDialog(this, "Chyba ukládání nastavení", "Nepodařilo se uložit nastavení aplikace, které je uloženo přímo v terminálu. Příčinou může být například vícekrát spuštěná aplikace.", 2);
                dialog.ShowDialog();
                dialog.Dispose();
            }
        }

        //Formatovani cisla
        internal string FormatNumber(string number)
        {
            // A leading asterisk is kept aside and put back in front of the reformatted number.
            // For example, "*12.50" parses to 12.5 and returns "*12.5" under a culture that uses a
            // dot as its decimal separator.
            string znak = "";
            if (number.StartsWith("*"))
            {
                znak = number[0].ToString();
                number = number.Substring(1);
            }

            double doubleValue;
            string value;
            try
            {
                doubleValue = Double.Parse(number);
                value = znak + doubleValue.ToString();
            }
            catch
            {
                // Unparseable input returns a bare "0", and any asterisk that was stripped is
                // dropped as well.
                value = "0";
            }
            return value;
        }

        internal void showKeyb()
        {
            // Desktop Windows reports an NT platform string, and the InputPanel belongs to Windows
            // CE, so on a PC the call does nothing.
            if (Environment.OSVersion.ToString().Contains("NT")) //Windows XP
            {
                return;
            }
            
            //On/off klávesnice
            try
            {
                // The input panel is created on first use and then reused, so each call toggles
                // the same panel between shown and hidden. Exceptions are swallowed, so the call
                // silently does nothing where no panel is available.
                if (ip == null)
                {
                    ip = new InputPanel();
                }
                ip.Enabled = !ip.Enabled;
            }
            catch { }

        }

        

        /// <summary>
        /// Returns 0 both for a missing attribute and for a value that cannot be parsed, so a
        /// caller cannot tell a real zero from bad data.
        /// </summary>
        internal double getValueDouble(XmlNode xn, string attr)
        {
            try
            {
                if (xn.Attributes[attr] != null)
                {
                    // Dots are turned into commas before parsing, so the parse relies on the
                    // current culture using a comma as its decimal separator. For example, "2.5"
                    // becomes "2,5", which parses as 2.5 there.
                    return Double.Parse(xn.Attributes[attr].Value.Replace('.', ','));
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// A missing attribute throws inside the try and yields -1, the same result as an
        /// unparseable value.
        /// </summary>
        public long getValueLong(XmlNode xn, string name)
        {
            try
            {
                return long.Parse(xn.Attributes[name].Value);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// A missing or unparseable attribute yields DateTime.Today, which is today's date at
        /// midnight. The parse uses the current culture's date format.
        /// </summary>
        internal DateTime getValueDate(XmlNode xn, string attr)
        {
            try
            {
                if (xn.Attributes[attr] != null)
                {
                    return DateTime.Parse(xn.Attributes[attr].Value);
                }
                else
                {
                    return DateTime.Today;
                }
            }
            catch
            {
                return DateTime.Today;
            }
        }

        /// <summary>
        /// Builds a custom format with a group separator and numDec decimal places. With decComp
        /// the places are forced zeros, otherwise they are optional. For example, 1234.5 with
        /// decComp and 2 places uses "#,0.00" and shows two decimals, while without decComp
        /// "#,0.##" drops trailing zeros. Separators come from the current culture.
        /// </summary>
        internal string formatNumber(double number, bool decComp, int numDec)
        {
            string comp = "";
            for (int i = 0; i < numDec; i++)
            {
                comp += "0";
            }
            // Zero is handled separately so that decComp with two places gives "0,00". That comma
            // is fixed and does not follow the culture, unlike the formatted path below.
            if (number == 0)
            {
                if (decComp && numDec > 0)
                {
                    return "0," + comp;
                }
                return "0";
            }

            if (!decComp)
            {
                // Switching each 0 to # makes the decimal places optional, so 2.50 formats as 2.5.
                comp = comp.Replace('0', '#');
            }
            string value = String.Format("{0:#,0." + comp + "}", number);
            return value;
        }

        /// <summary>
        /// A missing or unparseable attribute formats as 0, so the caller always gets a displayable
        /// string.
        /// </summary>
        internal string getValueDoubleFormat(XmlNode xn, string attr, bool decComp, int numDec)
        {
            double ret = 0;
            try
            {
                if (xn.Attributes[attr] != null)
                {
                    ret = Double.Parse(xn.Attributes[attr].Value.Replace('.', ','));
                }
            }
            catch
            {
            }
            return formatNumber(ret, decComp, numDec);
        }


        internal string getValueDoubleFormatNeg(XmlNode xn, string attr, bool decComp, int numDec)
        {
            double ret = 0;
            try
            {
                if (xn.Attributes[attr] != null)
                {
                    // The parsed value is negated before formatting. A zero attribute becomes
                    // negative zero, which still equals 0 and therefore takes the zero branch of
                    // formatNumber.
                    ret = -Double.Parse(xn.Attributes[attr].Value.Replace('.', ','));
                }
            }
            catch
            {
            }
            return formatNumber(ret, decComp, numDec);
        }


        internal string getValueDateFormat(XmlNode xn, string attr)
        {
            DateTime dt = new DateTime();
            try
            {
                // The attribute is read as a tick count, not as a date string. A missing or
                // non-numeric attribute, or a count out of range, returns an empty string. Output
                // shows day and month without leading zeros and a two-digit year.
                dt = new DateTime(long.Parse(xn.Attributes[attr].Value));
            }
            catch (Exception)
            {
                return "";
            }
            return dt.ToString("d.M.yy");
        }

        internal int getValueInt(XmlNode xn, string attr)
        {
            try
            {
                if (xn.Attributes[attr] != null)
                {
                    // After dots become commas, a value such as "3.0" no longer parses as an
                    // integer and returns -1, the same result as a missing attribute.
                    return Int32.Parse(xn.Attributes[attr].Value.Replace('.', ','));
                }
                else
                {
                    return -1;
                }
            }
            catch
            {
                return -1;
            }
        }
        internal bool getValueBool(XmlNode xn, string attr)
        {
            // Accepts "true" in any letter case or exactly "1"; every other value, and a missing
            // attribute, counts as false.
            if (xn.Attributes[attr] != null && (xn.Attributes[attr].Value.ToLower() == "true" || xn.Attributes[attr].Value == "1"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        internal string getValue(XmlNode xn, string attr)
        {
            // A missing attribute returns an empty string rather than null, so callers can use the
            // result directly.
            if (xn.Attributes[attr] != null)
            {
                return xn.Attributes[attr].Value;
            }
            else
            {
                return "";
            }
        }



        //Jestli se retezec vyskytuje v rete,zci oddelenem carkami
        public bool isIN(string key, string list)
        {
            // Tokens are compared exactly, with no trimming, so "b" is not found in "a, b" because
            // the token there is " b". An empty list splits into one empty token, so an empty key
            // matches it.
            string[] tokens = list.Split(',');

            foreach (string token in tokens)
            {
                if (key == token)
                {

                    return true;
                }
            }
                return false;
        }


        
        //Jestli se retezec vyskytuje v rete,zci oddelenem carkami
        public bool isIN(int key, string list)
        {
            // The key is compared through its decimal text, so 5 matches "3,5" but not "3, 5" or
            // "05".
            string[] tokens = list.Split(',');

            foreach (string token in tokens)
            {
                if (key.ToString() == token)
                {

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Komprimuje zadany string a vrati ho v Base64.
        /// </summary>
        /// <param name="text">Text, ktery se ma komprimovat.</param>
        /// <returns>Zkomprimovany text.</returns>
        public string Compress(string text)
        {
            // vezmeme vstupni data
            byte[] data = Encoding.UTF8.GetBytes(text);
            // do tohoto datoveho proudu zapiseme zkomprimovane vystupni data
            System.IO.MemoryStream msZ = new System.IO.MemoryStream();
            // kompresni proud
            using (System.IO.Compression.GZipStream gzOut = new System.IO.Compression.GZipStream(msZ, System.IO.Compression.CompressionMode.Compress, true))
            {
                // The gzip stream is opened with leaveOpen true, so disposing it at the end of the
                // using block flushes the gzip trailer while msZ stays readable.
                gzOut.Write(data, 0, data.Length);
            }
            // The stream is rewound so that the compressed bytes can be read back from the start.
            msZ.Position = 0;

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            {
                // A single Read is relied on to copy the whole memory stream into the array.
                byte[] compressorData = new byte[msZ.Length];
                msZ.Read(compressorData, 0, compressorData.Length);

                // Four extra bytes at the front hold the uncompressed length. For example, "abc"
                // is 3 UTF-8 bytes, so the buffer starts with 3 in the machine's byte order from
                // BitConverter, followed by the gzip data.
                byte[] gZipBuffer = new byte[compressorData.Length + 4];
                System.Buffer.BlockCopy(compressorData, 0, gZipBuffer, 4, compressorData.Length);
                // The length uses the UTF-8 byte count, not the character count, so non-ASCII text
                // records more bytes than characters.
                System.Buffer.BlockCopy(BitConverter.GetBytes(data.Length), 0, gZipBuffer, 0, 4);
                return Convert.ToBase64String(gZipBuffer);
            }
        }

        //Nacteni konfigurace ze serveru
        internal bool loadConf(phCommSync pc, bool off, ProgressBar pb, Label lbPos, Label lbOp)
        {
            //Info
            lbOp.Text = "Načítám nastavení aplikace ze serveru...";
            // The label is repainted before the blocking server call so that the message is
            // visible while the call runs.
            lbOp.Refresh();
            // A null response means the request produced no document, and the settings are left
            // unchanged.
            XmlDocument response = pc.getResponseOnline(pc.convertToXml("SETTINGS"), false, pb, lbPos, lbOp);

            if (response == null)
            {
                return false;
            }

            // Only the first SETTING element is used. The node-list indexer gives null when the
            // element is absent, which is handled next.
            XmlNode node = response.GetElementsByTagName("SETTING")[0];

            if (node == null)
            {
                return false;
            }

            Type myType = this.GetType();
            foreach (XmlAttribute attr in node.Attributes)
            {
                // GetField with default binding finds only public fields and is case-sensitive. An
                // attribute that names an internal field, or no field at all, gives null here, and
                // the resulting exception skips just that attribute.
                try
                {
                    //Vezmu pole
                    FieldInfo pole = myType.GetField(attr.Name);
                    //Boolean
                    if (pole.FieldType == typeof(Boolean))
                    {
                        // Only the exact text "True" sets true, which is the form getBool
                        // produces. "true" or "1" sets false.
                        pole.SetValue(this, attr.Value == "True");
                    }
                    //Integer
                    else if (pole.FieldType == typeof(Int32))
                    {
                        pole.SetValue(this, int.Parse(attr.Value));
                    }
                    //Double
                    else if (pole.FieldType == typeof(Double))
                    {
                        // Doubles go through the same dot-to-comma conversion as the XML readers,
                        // so the culture must use a comma decimal separator.
                        pole.SetValue(this, double.Parse(attr.Value.Replace('.', ',')));

                    }
                    //String
                    else
                    {
                        // Any field that is not bool, int or double is assigned the raw string. A
                        // field of another type makes SetValue throw, and that attribute is
                        // skipped.
                        pole.SetValue(this, attr.Value);
                    }
                }
                //Ostatni
                catch
                {
                }
            }
            // Returns true whenever a SETTING node exists, even if none of its attributes matched
            // a field.
            return true;
        }

        /// <summary>
        /// coredll.dll exists only on Windows CE, so these calls must stay behind the NT checks or
        /// inside try blocks when running on a PC.
        /// </summary>
        [DllImport("Coredll.dll", SetLastError = true)]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("coredll.dll")]
        private static extern void GetSystemTime(ref SYSTEMTIME lpSystemTime);

        [DllImport("coredll.dll")]
        private static extern uint SetSystemTime(ref SYSTEMTIME lpSystemTime);

        private void NastavSystemovyCas(DateTime dt)
        {

            // SetSystemTime expects UTC, so the local time is converted first.
            dt = System.TimeZone.CurrentTimeZone.ToUniversalTime(dt);

            // Day of week and milliseconds stay 0. The result of SetSystemTime is ignored, and
            // exceptions, such as a missing coredll.dll on a PC, are swallowed.
            SYSTEMTIME st = new SYSTEMTIME();
            st.wYear = (short)dt.Year;
            st.wMonth = (short)dt.Month;
            st.wDay = (short)dt.Day;
            st.wHour = (short)dt.Hour;
            st.wMinute = (short)dt.Minute;
            st.wSecond = (short)dt.Second;
            try
            {
                SetSystemTime(ref st);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns -1 for any unparseable input, so -1 cannot be told apart from a real -1.
        /// </summary>
        public int parseInt(string input)
        {
            try
            {
                return Int32.Parse(input);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Normalises a flag to "True" or "False", the exact text loadConf recognises as a boolean.
        /// </summary>
        public string getBool(string input)
        {
            if (input.ToLower() == "true" || input == "1")
            {
                return "True";
            }
            else
            {
                return "False";
            }
        }

        /// <summary>
        /// Same acceptance rule as getBool and getValueBool. A null input throws, because nothing
        /// here catches it.
        /// </summary>
        public bool parseBool(string input)
        {
            if (input.ToLower() == "true" || input == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Unparseable input returns 0. The dot-to-comma step assumes a comma decimal separator, as
        /// elsewhere in this class.
        /// </summary>
        public double parseDouble(string input)
        {
            try
            {
                return double.Parse(input.Replace('.', ','));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Flattens a two-dimensional array row by row. For example, a 2x2 array a,b / c,d becomes
        /// "a^b^~c^d^~". A null cell contributes only its separator.
        /// </summary>
        public string Arr2Seq2D_CE_safe(String[,] data)
        {
            StringBuilder output = new StringBuilder();
            for (int row = 0; row <= data.GetLength(0) - 1; row++)
            {
                for (int col = 0; col <= data.GetLength(1) - 1; col++)
                {
                    // Appending a char to a string concatenates, so each cell is followed by one
                    // caret.
                    output.Append(data[row, col] + '^');
                }
                output.Append('~');
            }
            return output.ToString();
        }



        //Resize fontu v závislosti na poměru rozlišení obrazovek
        private void resizeItem(object item)
        {
            // Types are matched exactly with GetType, so a control derived from one of these
            // classes is left unchanged. Any exception is swallowed per control.
            try
            {
                if (item.GetType() == typeof(Label))
                {
                    // Fonts scale by ratio.Height when running on a PC or with alterScale. For
                    // example, a 9-point font with a height ratio of 2 becomes 18 points.
                    if (runOnPC || alterScale)
                    {
                        ((Label)item).Font = new Font(((Label)item).Font.Name, ((Label)item).Font.Size * ratio.Height, ((Label)item).Font.Style);
                    }
                    // With alterScale, position and size scale by Width and Height separately and
                    // are truncated to integers. For example, x = 7 with a width ratio of 1.5
                    // becomes 10.
                    if (alterScale)
                    {
                        ((Label)item).Location = new Point((int)(((Label)item).Location.X * ratio.Width), (int)(((Label)item).Location.Y * ratio.Height));
                        ((Label)item).Size = new Size((int)(((Label)item).Size.Width * ratio.Width), (int)(((Label)item).Size.Height * ratio.Height));
                    }
                }
                else if (item.GetType() == typeof(TrackBar))
                {
                    // Track bars and picture boxes have no text to scale, so only their geometry
                    // changes, and only with alterScale.
                    if (alterScale)
                    {
                        ((TrackBar)item).Location = new Point((int)(((TrackBar)item).Location.X * ratio.Width), (int)(((TrackBar)item).Location.Y * ratio.Height));

                        ((TrackBar)item).Size = new Size((int)(((TrackBar)item).Size.Width * ratio.Width), (int)(((TrackBar)item).Size.Height * ratio.Height));
                    }
                }
                else if (item.GetType() == typeof(PictureBox))
                {
                    if (alterScale)
                    {
                        ((PictureBox)item).Location = new Point((int)(((PictureBox)item).Location.X * ratio.Width), (int)(((PictureBox)item).Location.Y * ratio.Height));

                        ((PictureBox)item).Size = new Size((int)(((PictureBox)item).Size.Width * ratio.Width), (int)(((PictureBox)item).Size.Height * ratio.Height));
                    }
                }
                else if (item.GetType() == typeof(LinkLabel))
                {
                    if (runOnPC || alterScale)
                    {
                        ((LinkLabel)item).Font = new Font(((LinkLabel)item).Font.Name, ((LinkLabel)item).Font.Size * ratio.Height, ((LinkLabel)item).Font.Style);
                    }
                    if (alterScale)
                    {
                        ((LinkLabel)item).Location = new Point((int)(((LinkLabel)item).Location.X * ratio.Width), (int)(((LinkLabel)item).Location.Y * ratio.Height));
                        ((LinkLabel)item).Size = new Size((int)(((LinkLabel)item).Size.Width * ratio.Width), (int)(((LinkLabel)item).Size.Height * ratio.Height));
                    }
                }
                else if (item.GetType() == typeof(Button))
                {
                    if (runOnPC || alterScale)
                    {
                        ((Button)item).Font = new Font(((Button)item).Font.Name, ((Button)item).Font.Size * ratio.Height, ((Button)item).Font.Style);
                    }
                    if (alterScale)
                    {
                        ((Button)item).Location = new Point((int)(((Button)item).Location.X * ratio.Width), (int)(((Button)item).Location.Y * ratio.Height));
                        ((Button)item).Size = new Size((int)(((Button)item).Size.Width * ratio.Width), (int)(((Button)item).Size.Height * ratio.Height));
                    }
                }
                else if (item.GetType() == typeof(CheckBox))
                {
                    if (runOnPC || alterScale)
                    {
                        ((CheckBox)item).Font = new Font(((CheckBox)item).Font.Name, ((CheckBox)item).Font.Size * ratio.Height, ((CheckBox)item).Font.Style);
                    }
                    if (alterScale)
                    {
                        ((CheckBox)item).Location = new Point((int)(((CheckBox)item).Location.X * ratio.Width), (int)(((CheckBox)item).Location.Y * ratio.Height));
                        ((CheckBox)item).Size = new Size((int)(((CheckBox)item).Size.Width * ratio.Width), (int)(((CheckBox)item).Size.Height * ratio.Height));
                    }
                }
                else if (item.GetType() == typeof(TextBox))
                {
                    if (runOnPC || alterScale)
                    {
                        ((TextBox)item).Font = new Font(((TextBox)item).Font.Name, ((TextBox)item).Font.Size * ratio.Height, ((TextBox)item).Font.Style);
                    }
                    if (alterScale)
                    {
                        ((TextBox)item).Location = new Point((int)(((TextBox)item).Location.X * ratio.Width), (int)(((TextBox)item).Location.Y * ratio.Height));
                        ((TextBox)item).Size = new Size((int)(((TextBox)item).Size.Width * ratio.Width), (int)(((TextBox)item).Size.Height * ratio.Height));
                    }
                }
                else if (item.GetType() == typeof(ComboBox))
                {
                    if (runOnPC || alterScale)
                    {
                        ((ComboBox)item).Font = new Font(((ComboBox)item).Font.Name, ((ComboBox)item).Font.Size * ratio.Height, ((ComboBox)item).Font.Style);
                    }
                    if (alterScale)
                    {
                        ((ComboBox)item).Location = new Point((int)(((ComboBox)item).Location.X * ratio.Width), (int)(((ComboBox)item).Location.Y * ratio.Height));
                        ((ComboBox)item).Size = new Size((int)(((ComboBox)item).Size.Width * ratio.Width), (int)(((ComboBox)item).Size.Height * ratio.Height));
                    }
                }
                //Radiobuttony
                else if (item.GetType() == typeof(RadioButton))
                {
                    if (runOnPC || alterScale)
                    {
                        ((RadioButton)item).Font = new Font(((RadioButton)item).Font.Name, ((RadioButton)item).Font.Size * ratio.Height, ((RadioButton)item).Font.Style);
                    }
                    if (alterScale)
                    {
                        ((RadioButton)item).Location = new Point((int)(((RadioButton)item).Location.X * ratio.Width), (int)(((RadioButton)item).Location.Y * ratio.Height));
                        ((RadioButton)item).Size = new Size((int)(((RadioButton)item).Size.Width * ratio.Width), (int)(((RadioButton)item).Size.Height * ratio.Height));
                    }
                }
                else if (item.GetType() == typeof(DateTimePicker))
                {
                    if (runOnPC || alterScale)
                    {
                        ((DateTimePicker)item).Font = new Font(((DateTimePicker)item).Font.Name, ((DateTimePicker)item).Font.Size * ratio.Height, ((DateTimePicker)item).Font.Style);
                    }
                    if (alterScale)
                    {
                        ((DateTimePicker)item).Location = new Point((int)(((DateTimePicker)item).Location.X * ratio.Width), (int)(((DateTimePicker)item).Location.Y * ratio.Height));
                        ((DateTimePicker)item).Size = new Size((int)(((DateTimePicker)item).Size.Width * ratio.Width), (int)(((DateTimePicker)item).Size.Height * ratio.Height));
                    }
                }
                else if (item.GetType() == typeof(Panel))
                {
                    if (alterScale)
                    {
                        ((Panel)item).Location = new Point((int)(((Panel)item).Location.X * ratio.Width), (int)(((Panel)item).Location.Y * ratio.Height));
                        ((Panel)item).Size = new Size((int)(((Panel)item).Size.Width * ratio.Width), (int)(((Panel)item).Size.Height * ratio.Height));
                    }
                    // Panels recurse into their children, so nested panels are handled at any
                    // depth. If scaling the panel itself throws, its children are skipped.
                    resizeFonts((Panel)item);
                }
            }
            catch { }
        }

        //Prodleni fontu v panelech a v kontejnerech
        private void resizeFonts(Panel pnl)
        {
            // Each child goes back through resizeItem, which recurses again for any inner Panel.
            foreach (object o in pnl.Controls)
            {
                resizeItem(o);
            }
        }


        //Prodloužení fontů ve formulářích
        internal void resizeFonts(Form frm)
        {
            //Zastaveni prodluzovani, pokud jsme na stejnem rozliseni
            if (ratio.Width == 1)
            {
                // Nothing is adjusted when the width ratio is exactly 1, even if the height ratio
                // differs.
                return;
            }

            if (!alterScale)
            {
                // Without alterScale the form relies on the built-in Scale call, and the manual
                // geometry scaling in resizeItem stays off.
                frm.Scale(ratio);
            }

            //Dodatecna uprava pro novejsi zarizeni
            if (Environment.OSVersion.ToString().Contains("NT"))
            {
                // On an NT platform the form is placed at the stored corner point and taken out of
                // the maximized or minimized state.
                frm.Location = corner;
                frm.WindowState = FormWindowState.Normal;
            }

            //Prizpusobeni velikosti okna na PC
            if (runOnPC || alterScale)
            {
                // The location is multiplied by the ratio after any move to corner above, so on a
                // PC that also reports NT the corner point itself is scaled.
                frm.Location = new Point((int)(frm.Location.X * ratio.Width), (int)(frm.Location.Y * ratio.Height));
                // On a PC only the location changes, because the size has already been handled by
                // Scale when alterScale is off.
                if (!runOnPC)
                {
                    frm.Size = new Size((int)(frm.Size.Width * ratio.Width), (int)(frm.Size.Height * ratio.Height));
                }
            }

            // With resFonts turned off, forms are still scaled, but their controls' fonts and
            // geometry are left alone.
            if (!resFonts)
            {
                return;
            }
            //Prizpusobeni fontu
            foreach (object o in frm.Controls)
            {
                // Only direct children of the form are visited here. Controls inside panels are
                // reached through resizeItem's recursion, but other container types are not
                // walked.
                resizeItem(o);
            }
        }

        //Zastavi animaci
        internal void StopAnimation(Form form)
        {
            // The window-style calls use coredll.dll, so they are skipped on an NT platform.
            if (Environment.OSVersion.ToString().Contains("NT"))
            {
                return;
            }
            //Nastaveni rozsireneho stylu okna pres P/Invoke
            int dwExStyle = GetWindowLong(form.Handle, GWL_EX_STYLE);
            // The existing extended style is read first and the flag is ORed in, so other extended
            // style bits are kept. Reading form.Handle creates the window handle if it does not
            // exist yet.
            dwExStyle = dwExStyle | WS_EX_NOANIMATION;
            SetWindowLong(form.Handle, GWL_EX_STYLE, dwExStyle);
          
        }
    }
}
