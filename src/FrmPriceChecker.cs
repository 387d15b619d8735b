/*
 * Lets a handheld user look up store cards by a scanned or typed code and, when opened for a
 * document, add the entered quantities to it line by line. Every lookup, added line and the final
 * save is a REQUEST dictionary that pc turns into XML and the server answers. A failed lookup
 * turns the code box red and beeps, and a found card turns it green. One item card form and one
 * card chooser are built in the constructor, refilled for each lookup and disposed when the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using System.Xml;

namespace BraraRo
{
    /// <summary>
    /// Item screen: stock check (type -1) or entering items into an open document (1 Příjem,
    /// 2 Spotřeba).
    /// </summary>
    public class FrmPriceChecker : Form
    {
        /// <summary>
        /// Configuration.
        /// </summary>
        private Configuration conf;
        /// <summary>
        /// Data connector.
        /// </summary>
        private phCommSync pc;
        /// <summary>
        /// Type of document, -1 for stock check.
        /// </summary>
        private int type;
        /// <summary>
        /// Card of one item, reused for every lookup.
        /// </summary>
        private FrmItemDetail fid;
        /// <summary>
        /// Choice of store cards.
        /// </summary>
        private FrmChoose fch;
        /// <summary>
        /// Lines confirmed by the server; null in stock check.
        /// </summary>
        private DATprijemvydej doklad;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conf">Configuration.</param>
        /// <param name="pc">Data connector.</param>
        /// <param name="type">Type of document, -1 for stock check.</param>
        public FrmPriceChecker(Configuration conf, phCommSync pc, int type)
        {
            InitializeComponent();
            conf.StopAnimation(this);
            this.conf = conf;
            this.pc = pc;
            this.type = type;
            // The caption is the entry of conf.names under the type, so each type used needs one
            // there.
            Text = conf.names[type];
            lbCaption.Text = conf.names[type];
            fid = new FrmItemDetail(conf, pc);
            fch = new FrmChoose(conf, pc, "SKZ");
            if (type == 1 || type == 2) {
                // Only types 1 and 2 create doklad; showItem tests doklad for null to tell a
                // document from stock check.
                doklad = new DATprijemvydej(type, pc.oiStatic, "", "", conf, true, DateTime.Now);
            } else {
                // Stock check only shows cards: no list, nothing to save.
                lbItems.Visible = false;
                btnSave.Visible = false;
            }
            conf.resizeFonts(this);
        }

        /// <summary>
        /// On loading.
        /// </summary>
        private void FrmPriceChecker_Load(object sender, EventArgs e)
        {
            Location = conf.corner;
            tbCode.Focus();
        }

        /// <summary>
        /// Reused dialogs are released with the form.
        /// </summary>
        private void FrmPriceChecker_Closed(object sender, EventArgs e)
        {
            // fid and fch live as long as this form, so they are disposed here rather than after
            // each use.
            fid.Dispose();
            fch.Dispose();
        }

        /// <summary>
        /// Scanned or typed code, looked up on Enter.
        /// </summary>
        private void tbCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter acts; setting Handled keeps the carriage return out of the box, and an
            // empty box sends nothing.
            if (e.KeyChar != '\r') return;
            e.Handled = true;
            if (tbCode.Text == "") return;
            // GS1-128: the GTIN inside is looked up instead of the whole code.
            if (!conf.disableEAN128) {
                info128 inf = new info128(null, tbCode.Text);
                if (inf.valid) {
                    // The box itself is rewritten, so the user sees which GTIN was looked up; with
                    // neither GTIN set, the typed text is used as it is.
                    if (inf.GTIN != "")
                        tbCode.Text = inf.GTIN;
                    else if (inf.GTINcontained != "")
                        tbCode.Text = inf.GTINcontained;
                }
            }
            string code = tbCode.Text;
            XmlNodeList xn = askItem("LOOKUP", code);
            if (xn == null) return;
            // A single card opens straight away; askItem gives null rather than an empty list, so
            // Count is at least one here.
            if (xn.Count == 1) {
                showItem(xn[0]);
            } else {
                // Several cards: the list is filtered on the field they all share, otherwise on
                // the code as plain text.
                bool allEAN = true, allCode = true;
                foreach (XmlNode x in xn) {
                    if (conf.getValue(x, "EAN") != code) allEAN = false;
                    if (conf.getValue(x, "CODE") != code) allCode = false;
                }
                // Doubling apostrophes keeps the code one quoted literal, e.g. O'K becomes
                // EAN='O''K'. Two cards whose EAN both equal 8591234 give EAN='8591234'; if one
                // matches by EAN and the other by CODE, both flags end false and the plain text is
                // searched.
                if (allEAN)
                    fch.search("EAN='" + code.Replace("'", "''") + "'", true);
                else if (allCode)
                    fch.search("CODE='" + code.Replace("'", "''") + "'", true);
                else
                    fch.search(code, false);
                // The picked card is fetched again by ID, so showItem gets an ITEM node from the
                // server just as in a direct lookup.
                if (fch.ShowDialog() == DialogResult.OK) askItemID(fch.id);
                tbCode.SelectAll();
                tbCode.Focus();
            }
        }

        /// <summary>
        /// Search button.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            // Same path as a lookup that finds several cards, but no filter is set before the
            // chooser opens.
            if (fch.ShowDialog() == DialogResult.OK) askItemID(fch.id);
            tbCode.SelectAll();
            tbCode.Focus();
        }

        /// <summary>
        /// Asks for one card by its ID and shows it.
        /// </summary>
        private void askItemID(string id)
        {
            XmlNodeList xn = askItem("ID", id);
            // askItem returns null unless it found at least one ITEM, so xn[0] exists here.
            if (xn != null) showItem(xn[0]);
        }

        /// <summary>
        /// Asks the server for store cards by LOOKUP or ID; no answer or no ITEM marks the code box
        /// and gives null.
        /// </summary>
        private XmlNodeList askItem(string key, string value)
        {
            Dictionary<String, String> data = new Dictionary<string, string>();
            data.Add("TASK", "ASKITEM");
            data.Add(key, value);
            // A null reply and a reply without ITEM both end in itemNotFound, so callers only have
            // to handle null.
            XmlDocument res = pc.processXML(pc.convertToXml("REQUEST", data));
            XmlNodeList xn = res == null ? null : res.GetElementsByTagName("ITEM");
            if (xn != null && xn.Count > 0) return xn;
            itemNotFound();
            return null;
        }

        /// <summary>
        /// Shows the card; in a document OK adds the entered quantity.
        /// </summary>
        private void showItem(XmlNode xn)
        {
            // Green clears the red left by an earlier itemNotFound.
            tbCode.BackColor = Color.LightGreen;
            // fid is reused, so fill must run before every ShowDialog to replace the previous
            // card.
            fid.fill(xn, type);
            DialogResult dr = fid.ShowDialog();
            // In stock check the result is ignored.
            if (doklad != null && dr == DialogResult.OK) {
                // The item ID and quantity are read back from the card after it closes.
                addItem(fid.itemID, fid.qty);
            }
            tbCode.SelectAll();
            tbCode.Focus();
        }

        /// <summary>
        /// Sends the line to the open document and lists it once the server confirms it.
        /// </summary>
        private void addItem(string id, double qty)
        {
            Dictionary<String, String> data = new Dictionary<string, string>();
            data.Add("TASK", "ADDITEM");
            data.Add("ID", id);
            data.Add("QUANTITY", qty.ToString());
            XmlDocument res = pc.processXML(pc.convertToXml("REQUEST", data));
            // The line joins doklad only after the server accepts it, so the list shows no line
            // the server refused.
            if (!pc.getState(res)) {
                FrmDialog dlg = new FrmDialog(conf, "Chyba", "Položku se nepodařilo vložit do dokladu.", 2);
                dlg.ShowDialog();
                dlg.Dispose();
                return;
            }
            doklad.addItem(new DATitem(id, qty));
            // Newest lines are at the top.
            lbItems.Items.Clear();
            foreach (DATitem it in doklad.items) {
                lbItems.Items.Add(it.info.code + "  " + conf.formatNumber(it.quantity, false, 3) + " " + it.info.unit + "  " + it.info.name);
            }
        }

        /// <summary>
        /// In case of error.
        /// </summary>
        private void itemNotFound()
        {
            // The red box and the exclamation sound mark the failure; the text stays selected, so
            // the next scan replaces it.
            tbCode.BackColor = Color.LightCoral;
            SystemSounds.Exclamation.Play();
            tbCode.SelectAll();
            tbCode.Focus();
        }

        /// <summary>
        /// Saves the document; the screen closes only when the server stores it.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            Dictionary<String, String> data = new Dictionary<string, string>();
            data.Add("TASK", "SAVE");
            XmlDocument res = pc.processXML(pc.convertToXml("REQUEST", data));
            // Setting DialogResult closes this modal form and reports OK to its opener; on failure
            // the form stays open with its lines kept.
            if (pc.getState(res)) {
                DialogResult = DialogResult.OK;
                return;
            }
            FrmDialog dlg = new FrmDialog(conf, "Chyba", "Doklad se nepodařilo uložit.", 2);
            dlg.ShowDialog();
            dlg.Dispose();
            tbCode.SelectAll();
            tbCode.Focus();
        }

        /// <summary>
        /// Leave this screen.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            // Leaves without sending SAVE.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Show keyboard.
        /// </summary>
        private void btnKeyb_Click(object sender, EventArgs e)
        {
            conf.showKeyb();
            tbCode.Focus();
        }

        /// <summary>
        /// Display version dialog.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            // The version goes into the caption and the server's address:port into the text of a
            // plain OK box.
            FrmDialog dlg = new FrmDialog(conf, conf.version, conf.pdaServerIP + ":" + conf.pdaServerPort);
            dlg.ShowDialog();
            dlg.Dispose();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbCaption = new System.Windows.Forms.Label();
            this.tbCode = new System.Windows.Forms.TextBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbItems = new System.Windows.Forms.ListBox();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(240, 20);
            this.lbCaption.Text = "Kontrola zásob";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbCode
            // 
            this.tbCode.BackColor = System.Drawing.Color.LightGreen;
            this.tbCode.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.tbCode.Location = new System.Drawing.Point(4, 22);
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(192, 26);
            this.tbCode.TabIndex = 1;
            this.tbCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbCode_KeyPress);
            // 
            // btnFind
            // 
            this.btnFind.BackColor = System.Drawing.Color.LightGray;
            this.btnFind.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnFind.Location = new System.Drawing.Point(201, 22);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(34, 26);
            this.btnFind.TabIndex = 2;
            this.btnFind.Text = "?";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(3, 52);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(234, 1);
            // 
            // lbItems
            // 
            this.lbItems.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbItems.Location = new System.Drawing.Point(3, 56);
            this.lbItems.Name = "lbItems";
            this.lbItems.Size = new System.Drawing.Size(234, 199);
            this.lbItems.TabIndex = 3;
            this.lbItems.TabStop = false;
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 4;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.LightGreen;
            this.btnSave.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnSave.Location = new System.Drawing.Point(125, 261);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(71, 30);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Uložit";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnKeyb.Location = new System.Drawing.Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 30);
            this.btnKeyb.TabIndex = 6;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 303);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 17);
            this.label1.TabIndex = 7;
            this.label1.Text = "BraraRo - Sample Soft s.r.o. (c) 2015";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // FrmPriceChecker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lbItems);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.tbCode);
            this.Controls.Add(this.lbCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmPriceChecker";
            this.Text = "Kontrola zásob";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmPriceChecker_Load);
            this.Closed += new System.EventHandler(this.FrmPriceChecker_Closed);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.TextBox tbCode;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListBox lbItems;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.LinkLabel label1;
    }
}
