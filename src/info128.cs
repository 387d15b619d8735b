/*
 * Parses an EAN-128 (GS1) barcode string into fields such as SSCC, GTIN, dates, net weight,
 * prices, batch, serial, count and a note. The constructor can first copy an earlier valid
 * reading. It then splits the input on '%' and '(', strips any ')' and hands each piece to vytez.
 * Each call to vytez consumes one application identifier from the front of a piece and returns the
 * rest, until nothing more is recognised. valid ends up true when some element set it, and false
 * for short input, parse errors, or when no element is recognised.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BraraRo
{
    class info128
    {
        //% - Přiřazovací kód pro ean128 aplikační elementy přes tř. KeyCode 
        //SSCC   (00)		Sériové označení logistické přepravní jednotky (SSCC)  n2+n18  % 
        //GTIN   (01)		globální identifikační číslo obchodní položky  n2+n14  % 
        //GTIN   (02)		globální identifikační číslo obchodní položky obsažený v logistické jednotce  n2+n14  % 
        //BEST.BEFORE (15) - datum spotřeby  n2+n6  %(n3) 
        //EXPIR  (17)		dobu trvanlivosti   n2+n6  %(n3) 
        //PRICE Y (390,391) 	n4+n..15  %(n3) 
        //PRIZE UNIT Y (392,393)  n4+n..15  %(n3) 
        //BATCH/LOT (10)		číslo šarže N2+X..20 %(n3) 
        //SERIAL NO (21)		sériové číslo N2+X..20 %(n3)
        //COUNT VYP(30)		počet vyrobených výrobků(count) n2+n..8  %(n3)
        //COUNT VZT (37)		počet vzturam(count) n2+n..8    %(n3)


        internal string SSCC;
        internal string GTIN="";
        internal string GTINcontained="";
        /// <summary>
        /// Net weight and count default to 1. nettoSpec and countSpec tell whether a value really
        /// came from the code.
        /// </summary>
        internal double netto = 1.0;
        internal double count = 1.0;
        internal string batch = "";
        internal string serial = "";
        /// <summary>
        /// MaxValue stands for "no date read".
        /// </summary>
        internal DateTime expiration = DateTime.MaxValue;
        internal DateTime bestbefore = DateTime.MaxValue;
        internal bool valid = false;
        internal bool countSpec = false;
        internal bool nettoSpec = false;
        /// <summary>
        /// Counts the recognised elements, including those carried over from an earlier reading.
        /// </summary>
        internal int cntInfo = 0;
        internal double priceUnit = 0.0;
        internal double priceTotal = 0.0;
        internal bool priceSpec = false;
        internal string note = "";


        /// <summary>
        /// A previous valid reading is carried over, except the prices, priceSpec and note, which
        /// restart at their defaults.
        /// </summary>
        public info128(info128 info, string seq)
        {
            // Only a valid earlier reading is copied, so fields missing from the new sequence keep
            // their earlier values.
            if (info != null && info.valid)
            {
                GTIN = info.GTIN;
                GTINcontained = info.GTINcontained;
                SSCC = info.SSCC;
                count = info.count;
                netto = info.netto;
                batch = info.batch;
                serial = info.serial;
                expiration = info.expiration;
                bestbefore = info.bestbefore;

                valid = info.valid;
                countSpec = info.countSpec;
                nettoSpec = info.nettoSpec;
                cntInfo = info.cntInfo;
            }

            // Input under 8 characters is rejected outright, and this also clears a valid flag
            // copied from the earlier reading.
            if (seq.Length < 8)
            {
                valid = false;
                return;
            }

            // The carried count is kept so the check below can tell whether this sequence added
            // any element.
            int carried = cntInfo;
                try
            {         
                    // For example, "(01)00012345678905(10)AB" splits into "", "01)00012345678905"
                    // and "10)AB". After the ')' is removed, these become "0100012345678905" and
                    // "10AB".
                    string[] sq = seq.Split(new char[]{'%','('});

                    foreach (string s in sq)
                    {
                        string ss = s.Replace("(","").Replace(")","");
                        // One piece can hold several elements with no delimiters between them, so
                        // vytez is called again on the remainder until it returns false.
                        for (bool ok = true; ok; )
                        {
                            ok = vytez(ss, out ss);
                            if (ok)
                                cntInfo++;
                        }
                    }
                    
                    // Recognizing no element in seq counts as invalid. Any Substring or Parse
                    // exception also ends here, and fields set before the exception stay set.
                    if (cntInfo == carried)
                        throw (new Exception());
                }
            catch
            {
                // This also overrides a valid flag copied from the earlier reading.
                valid = false;
            }
        }


        /// <summary>
        /// Reads the identifier at the start of seq into its field and returns true with the unread
        /// rest in seqOut. It returns false with seq unchanged when nothing matches. The
        /// fixed-length branches throw on input that is too short, and Parse throws on non-digits;
        /// the constructor catches both.
        /// </summary>
        public bool vytez(string seq, out string seqOut)
        {
            // The note takes at most 30 characters. Anything beyond 3+30 characters continues as
            // further elements. Notes do not set valid.
            if (seq.StartsWith("240") && seq.Length > 33)
            {
                note = seq.Substring(3, 30);
                seqOut = seq.Substring(33);
                return true;
            }else
            if (seq.StartsWith("240"))
            {
                note = seq.Substring(3);
                seqOut = "";
                return true;
            }else
            if (seq.StartsWith("00"))
            {
                // Leading zeros are trimmed. For example, an 18-digit value ending in 12345 and
                // padded with zeros is stored as "12345".
                SSCC = seq.Substring(2, 18).TrimStart(new char[] { '0' });
                seqOut = seq.Substring(20);
                valid = true;
                return true;
            }else
            if (seq.StartsWith("01"))
            {
                // For example, "0100012345678905" gives GTIN "12345678905" and leaves "" as the
                // rest. The same trimming applies to the contained GTIN (02).
                GTIN = seq.Substring(2, 14).TrimStart(new char[] { '0' });
                seqOut = seq.Substring(16);
                valid = true;
                return true;
            }else
            if (seq.StartsWith("02"))
            {
                GTINcontained = seq.Substring(2, 14).TrimStart(new char[] { '0' });
                seqOut = seq.Substring(16);
                valid = true;
                return true;
            }else
            if (seq.StartsWith("15"))
            {
                string dt = seq.Substring(2, 6);
                //day not given - last day of the month
                if (dt.EndsWith("00"))
                {
                    // Day 00 is first replaced by 01 so that ParseExact accepts it. DaysInMonth
                    // then moves the date to the month's last day, which is 29 in February of a
                    // leap year.
                    dt = dt.Substring(0, 4) + "01";
                    DateTime edt = DateTime.ParseExact(dt, "yyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                    bestbefore = new DateTime(edt.Year, edt.Month, DateTime.DaysInMonth(edt.Year, edt.Month));
                }
                else
                    bestbefore = DateTime.ParseExact(dt, "yyMMdd", System.Globalization.CultureInfo.InvariantCulture);

                // An invalid month or day makes ParseExact throw a FormatException, which the
                // constructor catches.
                seqOut = seq.Substring(8);
                valid = true;
                return true;
            }else
            if (seq.StartsWith("17"))
            {
                string dt = seq.Substring(2, 6);
                //day not given - last day of the month
                if (dt.EndsWith("00"))
                {
                    dt = dt.Substring(0, 4) + "01";
                    DateTime edt = DateTime.ParseExact(dt, "yyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                    expiration = new DateTime(edt.Year, edt.Month, DateTime.DaysInMonth(edt.Year, edt.Month));
                }
                else
                    expiration = DateTime.ParseExact(dt, "yyMMdd", System.Globalization.CultureInfo.InvariantCulture);

                seqOut = seq.Substring(8);
                valid = true;
                return true;
            }
            else
            if (seq.StartsWith("310"))
            {
                // The fourth digit gives the number of decimal places. For example, "3102001250"
                // gives 1250 / 10^2 = 12.5 and leaves an empty rest.
                int divider = Int32.Parse(seq.Substring(3, 1));
                string v = seq.Substring(4,6);
                netto = Double.Parse(v) / Math.Pow(10,divider);
                seqOut = seq.Substring(10);
                nettoSpec = true;
                valid = true;
              return true;
            }else
            if (seq.StartsWith("390"))
            {
                int divider = Int32.Parse(seq.Substring(3, 1));
                // The value is read from the whole rest of the piece, so a price must end its
                // piece for Parse to succeed. For example, "3902012345" gives 12345 / 100 =
                // 123.45. Skipping to position 15 matters only after that succeeds.
                string v = seq.Substring(4);
                priceTotal = Double.Parse(v) / Math.Pow(10, divider);
                if (seq.Length > 15)
                    seqOut = seq.Substring(15);
                else
                    seqOut = "";

                priceSpec = true;
                valid = true;
                return true;
            }
            else
            if (seq.StartsWith("392"))
            {
                int divider = Int32.Parse(seq.Substring(3, 1));
                string v = seq.Substring(4);
                priceUnit = Double.Parse(v) / Math.Pow(10, divider);
                if (seq.Length > 15)
                    seqOut = seq.Substring(15);
                else
                    seqOut = "";

                priceSpec = true;
                valid = true;
                return true;
            }
            else
            
            if (seq.StartsWith("10") && seq.Length > 22)
            {
                batch = seq.Substring(2, 20);
                seqOut = seq.Substring(22);
                valid = true;
                return true;
            }
            else
            if (seq.StartsWith("10"))
            {
                batch = seq.Substring(2);
                seqOut = "";
                valid = true;
                return true;
            }
            else
            if (seq.StartsWith("21") && seq.Length > 22)
            {
                serial = seq.Substring(2, 20);
                seqOut = seq.Substring(22);
                valid = true;
                return true;
            }
            else
            if (seq.StartsWith("21"))
            {
                serial = seq.Substring(2);
                seqOut = "";
                valid = true;
                return true;
                
            }else
            if (seq.StartsWith("30") && seq.Length > 10)
             {
                 // Both 30 and 37 write to count, so the one read last wins. A piece over 10
                 // characters yields 8 digits plus a rest. A shorter piece is parsed whole.
                 count = Double.Parse(seq.Substring(2, 8));
                 seqOut = seq.Substring(10);
                 countSpec = true;
                 valid = true;
                 return true;
             }
             else
             if (seq.StartsWith("30"))
             {
                 count = Double.Parse(seq.Substring(2));
                 seqOut = "";
                 countSpec = true;
                 valid = true;
                 return true;
             }
             else
             if (seq.StartsWith("37") && seq.Length > 10)
             {
                 count = Double.Parse(seq.Substring(2, 8));
                 seqOut = seq.Substring(10);
                 countSpec = true;
                 valid = true;
                 return true;
             }
             else
             if (seq.StartsWith("37"))
             {
                 count = Double.Parse(seq.Substring(2));
                 seqOut = "";
                 countSpec = true;
                 valid = true;
                 return true;
             }
             else
            {
                // Configured identifiers are checked only after all the built-in ones. The value
                // is the total length to skip, including the identifier itself. Nothing is stored
                // and valid is untouched, but the constructor still counts the element.
                foreach (KeyValuePair<string,int> KVi in Configuration.EAN128prefixes)
                   
                if (seq.StartsWith(KVi.Key))
                {
                    if (seq.Length > KVi.Value)
                        seqOut = seq.Substring(KVi.Value);
                    else
                        seqOut = "";
                    return true;
                }
                
                
                
                {
                    // With no match, the caller stops parsing this piece, and whatever is left of
                    // it is ignored.
                    seqOut = seq;
                    return false;
                }
            }
        }
    }
}
