/*
 * Collects the business partner for the header of a new document, asks the server to create that
 * document and then opens the price checker. Enter in the search box sends an ASKHEADER lookup. A
 * single PARTNER reply flagged MORERESULTS=1 fills the labels directly, and otherwise the shared
 * FrmChoose dialog is filtered and the chosen ID is requested again. The Find button reaches the
 * same ID request through the chooser. The partner ID found this way is kept in customerID and
 * later sent as FIRMID by the Next button; clear() and itemNotFound() reset it.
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
    /// Screen asking for all information about header of requested document.
    /// </summary>
    public class FrmSlipHeader : Form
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
        /// Type of document.
        /// </summary>
        internal int dokladType;
        /// <summary>
        /// Choice of customers.
        /// </summary>
        private FrmChoose fch;
        /// <summary>
        /// ID of chosen customer.
        /// </summary>
        private String customerID = "";
        /// <summary>
        /// ID of chosen office.
        /// </summary>
        private String dodaciID = "";
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conf">Configuration.</param>
        /// <param name="pc">Data connector.</param>
        /// <param name="dokladType">Type of currently processed slip.</param>
        public FrmSlipHeader(Configuration conf, phCommSync pc, int dokladType)
        {
            // Builds the controls first, because the lines below set captions and visibility on
            // them.
            InitializeComponent();
            conf.StopAnimation(this);
            this.pc = pc;
            this.conf = conf;
            // conf.names is indexed by the document type, so the type must be a valid index into
            // it.
            Text = conf.names[dokladType] + " - hlavička";
            lbCaption.Text = conf.names[dokladType] + " - hlavička";
            btnFind.Visible = true;
            this.dokladType = dokladType;
            // One chooser is created here and reused by both lookup paths. It is disposed only
            // when leaving through Back or after a successful Next.
            fch = new FrmChoose(conf,pc,"AD");
            conf.resizeFonts(this);
        }

         /// <summary>
         /// Leave this screen.
         /// </summary>
         /// <param name="sender">Sender.</param>
         /// <param name="e">Arguments.</param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            fch.Dispose();
            this.Close();
        }

        /// <summary>
        /// On loading.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void FrmSlipHeader_Load(object sender, EventArgs e)
        {
            Location = conf.corner;
            // For type 5 focus starts on the Next button, so the header can be confirmed without
            // searching.
            if (dokladType == 5) {
                btnNext.Focus();
            } else {
                tbText.Focus();
            }
        }

        /// <summary>
        /// Looking for partner.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void tbText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter starts the lookup; marking it handled keeps the key from reaching
            // the text box.
            if (e.KeyChar == '\r') {
                e.Handled = true;
                // An empty box sends nothing; the Enter key is still swallowed.
                if (tbText.Text == "") return;
                // Lookup runs only for types below 7 or equal to 13; for example, type 8 ignores
                // Enter.
                if (dokladType < 7 || dokladType == 13) {
                    getADHeader();
                }
            }
        }

        /// <summary>
        /// Getting header for open database.
        /// </summary>
        private void getADHeader()
        {
            // The dictionary becomes a REQUEST XML document that processXML sends to the server. A
            // null reply ends the method with no colour change or sound.
            Dictionary<String, String> data = new Dictionary<string, string>();
            data.Add("TASK","ASKHEADER");
            data.Add("LOOKUP",tbText.Text);
            XmlDocument doc = pc.processXML(pc.convertToXml("REQUEST",data));
            if (doc == null) return;
            XmlNodeList xn = doc.GetElementsByTagName("PARTNER");
            // No PARTNER element means no match, and the search box turns LightCoral.
            if (xn.Count == 0) itemNotFound(Color.LightCoral);
            else if (conf.getValueInt(xn[0], "MORERESULTS") == 1)
                getCustomerDetails(xn[0]);
            else {
                    // Builds a filter of the form field='text' from the reply's FOUNDBY value.
                    // Single quotes are doubled, so the field CODE with input O'B becomes
                    // CODE='O''B'.
                    fch.search(conf.getValue(xn[0], "FOUNDBY") + "='" + tbText.Text.Replace("'", "''") + "'", true);
                    if (fch.ShowDialog() == DialogResult.OK) {
                        // Clears the earlier LOOKUP entry so the second request carries only TASK
                        // and ID.
                        data.Clear();
                        data.Add("TASK", "ASKHEADER");
                        data.Add("ID", fch.id);
                        doc = pc.processXML(pc.convertToXml("REQUEST", data));
                        // Unlike the first request, a null reply here is reported as not found.
                        if (doc == null) {
                            itemNotFound(Color.LightCoral);
                            return;
                        }
                        xn = doc.GetElementsByTagName("PARTNER");
                        if (xn.Count == 0) {
                            itemNotFound(Color.LightCoral);
                            return;
                        }
                        // Only exactly one PARTNER fills the details; several leave the screen
                        // unchanged.
                        if (xn.Count == 1) {
                            getCustomerDetails(xn[0]);
                        }
                    }

                }
        }

        /// <summary>
        /// Fill available fields with details of found customer.
        /// </summary>
        /// <param name="xn">Node with customer data.</param>
        private void getCustomerDetails(XmlNode xn)
        {
            // Green marks a found partner; itemNotFound colours the box coral on failure.
            tbText.BackColor = Color.LightGreen;
            // This ID is what btnNext_Click sends as FIRMID; an empty value counts as no partner.
            customerID = conf.getValue(xn, "ID"); // id
            lbFirma.Text = conf.getValue(xn, "NAME"); // name
            lbUlice.Text = conf.getValue(xn, "STREET"); // street
            // Postcode and city share one label, separated by a space.
            lbObec.Text = conf.getValue(xn, "POSTCODE") + " " + conf.getValue(xn, "CITY"); // city
            lbIC.Text = conf.getValue(xn, "ORGIDENTNUMBER"); // company ID
            lbDIC.Text = conf.getValue(xn, "VATIDENTNUMBER"); // VAT ID
            btnNext.Visible = true;
            // Focus moves to Next so the user can continue straight after a match.
            btnNext.Focus();
        }

        /// <summary>
        /// In case of error.
        /// </summary>
        /// <param name="color">Background color of search box.</param>
        private void itemNotFound(Color color)
        {
            // Clearing first also drops customerID, so a failed search cannot leave an earlier
            // partner to be submitted.
            clear();
            tbText.BackColor = color;
            SystemSounds.Exclamation.Play();
            // Selecting the text lets the user overtype the failed query at once.
            tbText.SelectAll();
            tbText.Focus();
        }

        /// <summary>
        /// Clear displayed informations.
        /// </summary>
        private void clear()
        {
            // Resets the partner ID that btnNext_Click checks, together with every detail label.
            customerID = "";
            lbIC.Text = "";
            lbDIC.Text = "";
            lbFirma.Text = "";
            lbUlice.Text = "";
            lbObec.Text = "";
            tbText.SelectAll();
            tbText.Focus();
        }

        /// <summary>
        /// Moving to next screen.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            FrmDialog dlg;
            // With no partner chosen, a dialog asks whether to create the document without a link
            // to the address book.
            if (customerID == "") {
                dlg = new FrmDialog(conf, "Není vybrán partner", "Nevybrali jste žádného partnera, chcete opravdu vytvořit doklad bez vazby na adresář?", 1);
                // Only a No answer returns to the search box; any other result continues to
                // creation.
                if (dlg.ShowDialog() == DialogResult.No) {
                    dlg.Dispose();
                    tbText.SelectAll();
                    tbText.Focus();
                    return;
                }
                dlg.Dispose();
            }

            // The CREATE request carries the document type, the partner ID and the office ID; both
            // IDs may be empty strings.
            Dictionary<String, String> data = new Dictionary<string, string>();
            data.Add("TASK","CREATE");
            data.Add("TYPDOKLADU",dokladType.ToString());
            data.Add("FIRMID",customerID);
            data.Add("OFFICEID",dodaciID);
            XmlDocument doc = pc.processXML(pc.convertToXml("REQUEST",data));
            // The server's state decides whether to continue; on failure the form stays open with
            // nothing shown.
            if (pc.getState(doc)) {
                FrmPriceChecker frm = new FrmPriceChecker(conf, pc, dokladType);
                DialogResult dr = frm.ShowDialog();
                frm.Dispose();
                // Only an OK from the price checker ends this screen; any other result returns to
                // the header with the partner still selected.
                if (dr == DialogResult.OK) {
                    fch.Dispose();
                    Close();
                }
            }
        }

        /// <summary>
        /// Show keyboard.
        /// </summary>
        private void btnKeyb_Click(object sender, EventArgs e)
        {
            // On NT-family Windows, whose version string contains "NT", the button does nothing
            // and no keyboard is shown.
            if (Environment.OSVersion.ToString().Contains("NT")) {
                return;
            }
            conf.showKeyb();
            tbText.Focus();
        }

        /// <summary>
        /// Call choice dialog.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            // Shows the shared chooser in whatever state earlier searches left it.
            if (fch.ShowDialog() == DialogResult.OK) {
                Dictionary<String, String> data = new Dictionary<string, string>();
                data.Add("TASK", "ASKHEADER");
                // Unlike the Enter path, this request also sends the document type.
                data.Add("TYPDOKLADU",dokladType.ToString());
                data.Add("ID", fch.id);
                XmlDocument doc = pc.processXML(pc.convertToXml("REQUEST", data));
                if (doc == null) {
                    itemNotFound(Color.LightCoral);
                    return;
                }
                XmlNodeList xn = doc.GetElementsByTagName("PARTNER");
                if (xn.Count == 0) {
                    itemNotFound(Color.LightCoral);
                    return;
                }
                // As with Enter, only a single PARTNER reply fills the details.
                if (xn.Count == 1) {
                    getCustomerDetails(xn[0]);
                }
            }
        }

        /// <summary>
        /// Display version dialog.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            // The dialog shows the application version and the server address as host:port.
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
            // Designer components are released only on an explicit dispose, not during
            // finalization.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSlipHeader));
            this.tbText = new System.Windows.Forms.TextBox();
            this.lbCaptName = new System.Windows.Forms.Label();
            this.lbIC = new System.Windows.Forms.Label();
            this.lbFirma = new System.Windows.Forms.Label();
            this.lbUlice = new System.Windows.Forms.Label();
            this.lbCaptStreet = new System.Windows.Forms.Label();
            this.lbObec = new System.Windows.Forms.Label();
            this.lbCaptCity = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.btnFind = new System.Windows.Forms.Button();
            this.lbCaption = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.lbDIC = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // tbText
            // 
            this.tbText.BackColor = System.Drawing.Color.LightGreen;
            this.tbText.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.tbText.Location = new System.Drawing.Point(4, 22);
            this.tbText.Name = "tbText";
            this.tbText.Size = new System.Drawing.Size(192, 26);
            this.tbText.TabIndex = 4;
            this.tbText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbText_KeyPress);
            // 
            // lbCaptName
            // 
            this.lbCaptName.Location = new System.Drawing.Point(-1, 151);
            this.lbCaptName.Name = "lbCaptName";
            this.lbCaptName.Size = new System.Drawing.Size(51, 20);
            this.lbCaptName.Text = "IČ:";
            this.lbCaptName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbIC
            // 
            this.lbIC.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbIC.Location = new System.Drawing.Point(54, 150);
            this.lbIC.Name = "lbIC";
            this.lbIC.Size = new System.Drawing.Size(184, 20);
            // 
            // lbFirma
            // 
            this.lbFirma.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbFirma.Location = new System.Drawing.Point(4, 57);
            this.lbFirma.Name = "lbFirma";
            this.lbFirma.Size = new System.Drawing.Size(231, 38);
            // 
            // lbUlice
            // 
            this.lbUlice.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbUlice.Location = new System.Drawing.Point(54, 110);
            this.lbUlice.Name = "lbUlice";
            this.lbUlice.Size = new System.Drawing.Size(184, 20);
            // 
            // lbCaptStreet
            // 
            this.lbCaptStreet.Location = new System.Drawing.Point(-1, 111);
            this.lbCaptStreet.Name = "lbCaptStreet";
            this.lbCaptStreet.Size = new System.Drawing.Size(51, 20);
            this.lbCaptStreet.Text = "Ulice:";
            this.lbCaptStreet.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbObec
            // 
            this.lbObec.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbObec.Location = new System.Drawing.Point(54, 130);
            this.lbObec.Name = "lbObec";
            this.lbObec.Size = new System.Drawing.Size(184, 20);
            // 
            // lbCaptCity
            // 
            this.lbCaptCity.Location = new System.Drawing.Point(-1, 131);
            this.lbCaptCity.Name = "lbCaptCity";
            this.lbCaptCity.Size = new System.Drawing.Size(51, 20);
            this.lbCaptCity.Text = "Obec:";
            this.lbCaptCity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.LightGreen;
            this.btnNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnNext.Location = new System.Drawing.Point(125, 261);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(71, 30);
            this.btnNext.TabIndex = 23;
            this.btnNext.Text = "Další >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 24;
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
            this.btnKeyb.TabIndex = 122;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click);
            // 
            // btnFind
            // 
            this.btnFind.BackColor = System.Drawing.Color.LightGray;
            this.btnFind.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnFind.Location = new System.Drawing.Point(201, 22);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(34, 26);
            this.btnFind.TabIndex = 154;
            this.btnFind.Text = "?";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(240, 20);
            this.lbCaption.Text = "Příjemka";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 303);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 17);
            this.label1.TabIndex = 189;
            this.label1.Text = "BraraRo - Sample Soft s.r.o. (c) 2015";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // lbDIC
            // 
            this.lbDIC.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbDIC.Location = new System.Drawing.Point(54, 170);
            this.lbDIC.Name = "lbDIC";
            this.lbDIC.Size = new System.Drawing.Size(184, 20);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(-1, 171);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 20);
            this.label3.Text = "DIČ:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 200);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(240, 51);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(3, 99);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(234, 1);
            // 
            // FrmSlipHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lbDIC);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbIC);
            this.Controls.Add(this.lbCaptName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbFirma);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.lbCaptStreet);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.lbUlice);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.lbCaptCity);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lbObec);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.tbText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmSlipHeader";
            this.Text = "Prodejka";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmSlipHeader_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Designer-created controls; they exist only after InitializeComponent has run in the
        /// constructor.
        /// </summary>
        private System.Windows.Forms.TextBox tbText;
        private System.Windows.Forms.Label lbCaptName;
        private System.Windows.Forms.Label lbIC;
        private System.Windows.Forms.Label lbFirma;
        private System.Windows.Forms.Label lbUlice;
        private System.Windows.Forms.Label lbCaptStreet;
        private System.Windows.Forms.Label lbObec;
        private System.Windows.Forms.Label lbCaptCity;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.Label lbDIC;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
    }
}
