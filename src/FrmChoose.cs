/*
 * Shows a full-screen search dialog for the agenda named by task. The typed text goes to the
 * server as a SEARCH request through phCommSync, each RESULT node becomes a row panel, and at most
 * lines rows are shown at once, paged by a vertical track bar or the Up and Down keys. Clicking a
 * row's link stores its ID in id and closes with OK; the back button closes with Cancel. The
 * result nodes stay in xnl between a search and later paging.
 */
#region

using System;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;

#endregion

namespace BraraRo
{
    public class FrmChoose : Form
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Designer generated code

        private void InitializeComponent()
        {
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.LinkLabel();
            this.label9 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlList = new System.Windows.Forms.Panel();
            this.trbList = new System.Windows.Forms.TrackBar();
            this.lbLimit = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbSearch
            // 
            this.tbSearch.BackColor = System.Drawing.Color.LightGreen;
            this.tbSearch.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbSearch.Location = new System.Drawing.Point(61, 22);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(117, 23);
            this.tbSearch.TabIndex = 6;
            this.tbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSearch_KeyDown);
            this.tbSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSearch_KeyPress);
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.LightGray;
            this.btnSearch.Location = new System.Drawing.Point(182, 22);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(56, 23);
            this.btnSearch.TabIndex = 14;
            this.btnSearch.Text = "Hledat";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 19;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnKeyb.Location = new System.Drawing.Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 30);
            this.btnKeyb.TabIndex = 37;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Black;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(0, 303);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(240, 17);
            this.label4.TabIndex = 43;
            this.label4.Text = "BraraRo - Sample Soft s.r.o. (c) 2015";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label4.Click += new System.EventHandler(this.label4_Click);
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Black;
            this.label9.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(0, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(240, 20);
            this.label9.Text = "Výběr / vyhledávání";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(52, 20);
            this.label5.Text = "Hledat:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Black;
            this.panel3.Location = new System.Drawing.Point(2, 47);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(236, 1);
            // 
            // pnlList
            // 
            this.pnlList.BackColor = System.Drawing.Color.MistyRose;
            this.pnlList.Location = new System.Drawing.Point(2, 49);
            this.pnlList.Name = "pnlList";
            this.pnlList.Size = new System.Drawing.Size(213, 210);
            // 
            // trbList
            // 
            this.trbList.Enabled = false;
            this.trbList.Location = new System.Drawing.Point(215, 49);
            this.trbList.Name = "trbList";
            this.trbList.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trbList.Size = new System.Drawing.Size(25, 210);
            this.trbList.TabIndex = 39;
            this.trbList.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trbList.ValueChanged += new System.EventHandler(this.trbList_ValueChanged);
            // 
            // lbLimit
            // 
            this.lbLimit.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbLimit.ForeColor = System.Drawing.Color.DarkRed;
            this.lbLimit.Location = new System.Drawing.Point(72, 263);
            this.lbLimit.Name = "lbLimit";
            this.lbLimit.Size = new System.Drawing.Size(124, 30);
            this.lbLimit.Text = "zobrazeno prvních 30 položek";
            this.lbLimit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbLimit.Visible = false;
            // 
            // FrmChoose
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.MistyRose;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.lbLimit);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.trbList);
            this.Controls.Add(this.pnlList);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmChoose";
            this.Text = "Hledání";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmChoose_Load);
            this.ResumeLayout(false);

        }

        private TextBox tbSearch;
        private Button btnSearch;
        private Button btnBack;
        private Button btnKeyb;
        private LinkLabel label4;
        private Label label9;
        private Label label5;
        private Panel panel3;
        private Panel pnlList;
        private TrackBar trbList;
        private Label lbLimit;

        #endregion


        private Configuration conf;
        private phCommSync pc;
        private XmlNodeList xnl;
        public string id;
        private string task;

        /// <summary>
        /// Rows that fit in pnlList, which is 210 high: 7 rows of 28 for AD, 5 of 42 for SKZ, 6
        /// otherwise.
        /// </summary>
        private int lines = 6;

        internal FrmChoose(Configuration conf, phCommSync pc, string task)
        {
            InitializeComponent();
            conf.StopAnimation(this);
            this.task = task;
            this.conf = conf;
            this.pc = pc;
            this.conf.resizeFonts(this);
            if (task == "AD") lines = 7;
            if (task == "SKZ") lines = 5;
        }

        /// <summary>
        /// A null reply only hides the limit note and leaves the old list on screen. The note that
        /// only the first items are shown appears once the count reaches conf.maxSearchedItems.
        /// </summary>
        internal void search(string filter, bool exact)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("TASK", "SEARCH");
            dict.Add("AGENDA", task);
            dict.Add("LOOKUP", filter);
            dict.Add("EXACT", exact.ToString());
            XmlDocument res = pc.processXML(pc.convertToXml("REQUEST", dict));
            if (res == null)
            {
                lbLimit.Visible = false;
                return;
            }

            xnl = res.GetElementsByTagName("RESULT");
            lbLimit.Visible = xnl.Count >= conf.maxSearchedItems;
            // With no hits the list is cleared and the field is turned red and selected, so the
            // next text typed replaces it.
            if (xnl.Count == 0)
            {
                clearList();
                trbList.Visible = false;
                tbSearch.BackColor = Color.LightCoral;
                tbSearch.SelectAll();
                tbSearch.Focus();
                return;
            }
            tbSearch.BackColor = Color.LightGreen;
            trbList.Visible = true;
            // The track bar runs inverted: Value at Maximum means the top of the list, so the
            // first shown row is Maximum - Value. With 20 results and 6 lines, Maximum is 14;
            // Value 14 shows rows 0-5, Value 0 shows rows 14-19.
            if (xnl.Count > lines)
            {
                trbList.Enabled = true;
                trbList.Maximum = xnl.Count - lines;
                trbList.Value = trbList.Maximum;
                showList(trbList.Maximum - trbList.Value);
            }
            else
            {
                trbList.Enabled = false;
            }
            showList(0);
        }

        /// <summary>
        /// id is the row's position on screen, not in the results; it picks the stripe colour and
        /// the vertical offset. Tasks other than AD and SKZ get an empty panel. The link's Tag
        /// holds the record ID read by llLine1_Click.
        /// </summary>
        internal Panel getPanel(XmlNode xn, int id)
        {
            Color linecol = id % 2 == 0 ? Color.WhiteSmoke : Color.Gainsboro;
            Panel res = new Panel();
            if (task == "AD")
            {
                res.Bounds = new Rectangle(0, id * 28, 213, 28);
                res.BackColor = linecol;

                LinkLabel lbLine1 = new LinkLabel();
                lbLine1.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                lbLine1.Bounds = new Rectangle(2, 0, 209, 14);
                lbLine1.Text = conf.getValue(xn, "NAME");
                lbLine1.Tag = conf.getValue(xn, "ID");
                lbLine1.Click += new EventHandler(llLine1_Click);

                Label lbLine2 = new Label();
                lbLine2.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                lbLine2.Bounds = new Rectangle(2, 14, 209, 14);
                lbLine2.Text = conf.getValue(xn, "ADDRESS");

                res.Controls.Add(lbLine1);
                res.Controls.Add(lbLine2);
            }
            if (task == "SKZ")
            {
                res.Bounds = new Rectangle(0, id*42, 213, 42);
                res.BackColor = linecol;

                LinkLabel lbLine1 = new LinkLabel();
                lbLine1.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                lbLine1.Bounds = new Rectangle(2, 0, 209, 28);
                lbLine1.Text = conf.getValue(xn, "NAME");
                lbLine1.Tag = conf.getValue(xn, "ID");
                lbLine1.Click += new EventHandler(llLine1_Click);

                Label lbLine2 = new Label();
                lbLine2.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                lbLine2.Bounds = new Rectangle(52, 28, 159, 14);
                lbLine2.Text = conf.getValue(xn, "CODE");

                Label lbLine3 = new Label();
                lbLine3.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                lbLine3.Bounds = new Rectangle(2, 28, 40, 14);
                lbLine3.TextAlign = ContentAlignment.TopRight;
                // The quantity is read through getValueDouble and shown followed by the main unit
                // code.
                double x = conf.getValueDouble(xn, "QUANTITY");
                lbLine3.Text = x + " " + conf.getValue(xn, "MAINUNITCODE");

                res.Controls.Add(lbLine1);
                res.Controls.Add(lbLine2);
                res.Controls.Add(lbLine3);
            }
            
            return res;
        }

        private void llLine1_Click(object sender, EventArgs e)
        {
            // id is set before DialogResult, which closes the modal form, so the caller can read
            // it afterwards.
            id = (((LinkLabel)sender).Tag).ToString();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Skips the first startPosition nodes, then adds rows until lines of them are on screen.
        /// Each row is scaled by conf.ratio because getPanel builds it at base size. Layout stays
        /// suspended while rows are added.
        /// </summary>
        private void showList(int startPosition)
        {
            pnlList.SuspendLayout();
            clearList();
            int iCounter = 0;
            Panel pLine;
            foreach (XmlNode xn in xnl)
            {
                if (iCounter < startPosition)
                {
                    iCounter++;
                    continue;
                }
                pLine = getPanel(xn, iCounter - startPosition);
                pLine.Scale(conf.ratio);
                pnlList.Controls.Add(pLine);
                iCounter++;
                if (iCounter - startPosition >= lines) break;
            }
            pnlList.ResumeLayout();
            tbSearch.SelectAll();
            tbSearch.Focus();
        }

        /// <summary>
        /// Empties the list and releases its rows, with their labels and the labels' fonts.
        /// </summary>
        private void clearList()
        {
            // Rows are removed one at a time from index 0. Each label's font is disposed as well,
            // because getPanel creates a new Font for every label.
            while (pnlList.Controls.Count > 0)
            {
                Control row = pnlList.Controls[0];
                pnlList.Controls.Remove(row);
                foreach (Control c in row.Controls) c.Font.Dispose();
                row.Dispose();
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnKeyb_Click(object sender, EventArgs e)
        {
            conf.showKeyb();
            tbSearch.Focus();
        }

        private void tbSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter runs a non-exact search.
            if (e.KeyChar == '\r') search(tbSearch.Text, false);
        }

        private void trbList_ValueChanged(object sender, EventArgs e)
        {
            showList(trbList.Maximum - trbList.Value);
            tbSearch.SelectAll();
            tbSearch.Focus();
        }

        private void label4_Click(object sender, EventArgs e)
        {
            // Shows the version and the PDA server address as IP:port, and disposes the dialog
            // once it closes.
            FrmDialog fm = new FrmDialog(conf, conf.version, conf.pdaServerIP + ":" + conf.pdaServerPort);
            fm.ShowDialog();
            fm.Dispose();
        }

        private void tbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts only while paging is possible. Down lowers Value by lines - 1, which shows
            // later rows with one row of overlap; Up does the reverse; both clamp at the ends.
            // With 5 lines and Value 2, Down goes to Minimum. Any exception from setting Value is
            // ignored.
            if (!trbList.Enabled) return;
            if (!trbList.Visible) return;
            try
            {
                if (e.KeyValue == (int)Keys.Down && trbList.Value > trbList.Minimum)
                {
                    if (trbList.Value - (lines - 1) >= trbList.Minimum)
                    {
                        trbList.Value = trbList.Value - (lines - 1);
                    }
                    else
                        trbList.Value = trbList.Minimum;
                }

                if (e.KeyValue == (int)Keys.Up && trbList.Value < trbList.Maximum)
                {
                    if (trbList.Value + (lines - 1) <= trbList.Maximum)
                    {
                        trbList.Value = trbList.Value + (lines - 1);
                    }
                    else
                        trbList.Value = trbList.Maximum;
                }
            }
            catch
            {
            }
            e.Handled = true;
        }

        private void FrmChoose_Load(object sender, EventArgs e)
        {
            Location = conf.corner;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            search(tbSearch.Text, false);
        }
    }
}
