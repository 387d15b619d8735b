/*
 * Collects the lines of one stock document for a firm and office. Each added item first gets its
 * store card details from the database through the ODBC interface given to the constructor, then
 * is put at the front of the list or, with grouping on, merged into an equal line. The
 * parameterless constructor leaves items and that interface unset.
 */
using System;
using System.Collections.Generic;

namespace BraraRo
{
    public class DATprijemvydej
    {
        public string text = "";
        public DateTime date;

        public string FIRMid = "";
        public string FIRMOFFICEid = "";

        public string poznamka = "";
        public string intPoznamka = "";

        public int dokladType;
        public List<DATitem> items;
        internal Configuration conf;
        internal bool group;

        private ODBCinterface oiStatic;

        public DATprijemvydej() { }

        public DATprijemvydej(int dokladType, ODBCinterface oiStatic, string FIRMid, string FIRMOFFICEid, Configuration conf, bool group, DateTime date)
        {
            this.FIRMid = FIRMid;
            this.FIRMOFFICEid = FIRMOFFICEid;
            this.conf = conf;
            this.oiStatic = oiStatic;
            this.dokladType = dokladType;
            this.date = date;
            this.group = group;
            items = new List<DATitem>();
        }

        /// <summary>
        /// With group off each call adds a new line; with it on, the first line that Equals the
        /// item takes its quantity (2 then 3 gives one line of 5) and the new object is dropped.
        /// New lines go to index 0, so the list runs newest first. Returns -1 in every case.
        /// </summary>
        internal int addItem(DATitem item)
        {
            item.info = getItemInfo(item.id);
            if (!group)
            {
                items.Insert(0, item);
            }
            else
            {
                bool found = false;
                for (int i = 0; i < items.Count; i++)
                {
                    if (item.Equals(items[i]))
                    {
                        items[i].quantity += item.quantity;
                        found = true;
                        break;
                    }
                }
                if (!found) items.Insert(0, item);
            }
            return -1;
        }

        /// <summary>
        /// Sums quantity over every line with this card id, of which there can be several when
        /// grouping is off; 0 if there are none.
        /// </summary>
        internal double getTotalQuantity(string SKZid)
        {
            double qty = 0;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].id == SKZid)
                    qty += items[i].quantity;
            }
            return qty;
        }

        internal itemInfo getItemInfo(string SKZid)
        {
            // Single quotes in the id are doubled before it goes into the SQL literal, and null is
            // read as empty. Only the first four columns of the first row are copied; with no row,
            // an itemInfo with no values assigned is returned.
            string sql = "SELECT STORECARDS.CODE, STORECARDS.EAN, STORECARDS.NAME, STORECARDS.MAINUNITCODE,STORECARDS.SPECIFICATION " +
                        "FROM STORECARDS " +
                        "WHERE STORECARDS.ID='" + (SKZid ?? "").Replace("'", "''") + "'";

            string[,] res = oiStatic.execSQL(sql);
            if (res.GetLength(0) > 0)
            {
                itemInfo ii = new itemInfo() { code = res[0, 0], ean = res[0, 1], name = res[0, 2], unit = res[0, 3] };
                return ii;
            }
            return new itemInfo() { };
        }
    }
}
