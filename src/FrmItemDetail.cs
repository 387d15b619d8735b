/*
 * A borderless card that shows one item read from an XML node and asks for a quantity to insert.
 * The caller builds it with the shared configuration and a sync object, then calls fill with the
 * node and a document type, then shows it. fill sets max, itemID and the labels, and checks the
 * default quantity of 1. Each edit of tbNumber parses the text again into qty and recolours the
 * box. Enter closes the card, and the EAN link sends a CHANGEEAN request through pc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace BraraRo
{
    public class FrmItemDetail : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.LinkLabel llEAN;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.Label lbDescription;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbCode;
        private System.Windows.Forms.LinkLabel llStock;
        private System.Windows.Forms.Button btnStornoInsert;
        private System.Windows.Forms.Label lbVlozit;
        private System.Windows.Forms.TextBox tbNumber;
        private System.Windows.Forms.Label lbMJ;
        private System.Windows.Forms.Label label1;

        private Configuration conf;

        /// <summary>
        /// Stays -1 until fill is called. Only the value 2 turns on the over-stock warning.
        /// </summary>
        internal int typDokladu = -1;
        /// <summary>
        /// qty holds the last entry that parsed; a failed parse keeps the old value. max is the
        /// stock QUANTITY set by fill.
        /// </summary>
        internal double qty, max;
        internal string itemID = "";
        private phCommSync pc;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panel6 = new System.Windows.Forms.Panel();
            this.llEAN = new System.Windows.Forms.LinkLabel();
            this.lbName = new System.Windows.Forms.Label();
            this.lbDescription = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbCode = new System.Windows.Forms.Label();
            this.llStock = new System.Windows.Forms.LinkLabel();
            this.btnStornoInsert = new System.Windows.Forms.Button();
            this.lbVlozit = new System.Windows.Forms.Label();
            this.tbNumber = new System.Windows.Forms.TextBox();
            this.lbMJ = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Black;
            this.panel6.Location = new System.Drawing.Point(3, 158);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(228, 1);
            // 
            // llEAN
            // 
            this.llEAN.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.llEAN.Location = new System.Drawing.Point(3, 23);
            this.llEAN.Name = "llEAN";
            this.llEAN.Size = new System.Drawing.Size(125, 20);
            this.llEAN.TabIndex = 318;
            this.llEAN.Text = "EAN";
            this.llEAN.Click += new System.EventHandler(this.llEAN_Click);
            // 
            // lbName
            // 
            this.lbName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbName.Location = new System.Drawing.Point(3, 51);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(228, 31);
            this.lbName.Text = "Název položky";
            // 
            // lbDescription
            // 
            this.lbDescription.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbDescription.Location = new System.Drawing.Point(3, 90);
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new System.Drawing.Size(228, 66);
            this.lbDescription.Text = "Popis položky";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(3, 45);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(228, 1);
            // 
            // lbCode
            // 
            this.lbCode.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbCode.Location = new System.Drawing.Point(3, 3);
            this.lbCode.Name = "lbCode";
            this.lbCode.Size = new System.Drawing.Size(225, 20);
            this.lbCode.Text = "KOD";
            // 
            // llStock
            // 
            this.llStock.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.llStock.ForeColor = System.Drawing.Color.Black;
            this.llStock.Location = new System.Drawing.Point(134, 23);
            this.llStock.Name = "llStock";
            this.llStock.Size = new System.Drawing.Size(67, 20);
            this.llStock.TabIndex = 317;
            this.llStock.TabStop = false;
            this.llStock.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnStornoInsert
            // 
            this.btnStornoInsert.BackColor = System.Drawing.Color.LightCoral;
            this.btnStornoInsert.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnStornoInsert.Location = new System.Drawing.Point(3, 161);
            this.btnStornoInsert.Name = "btnStornoInsert";
            this.btnStornoInsert.Size = new System.Drawing.Size(63, 25);
            this.btnStornoInsert.TabIndex = 27;
            this.btnStornoInsert.Text = "Storno";
            this.btnStornoInsert.Click += new System.EventHandler(this.btnStorno_Click);
            // 
            // lbVlozit
            // 
            this.lbVlozit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbVlozit.Location = new System.Drawing.Point(79, 166);
            this.lbVlozit.Name = "lbVlozit";
            this.lbVlozit.Size = new System.Drawing.Size(50, 20);
            this.lbVlozit.Text = "Vložit:";
            // 
            // tbNumber
            // 
            this.tbNumber.AcceptsTab = true;
            this.tbNumber.BackColor = System.Drawing.Color.LightGreen;
            this.tbNumber.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.tbNumber.Location = new System.Drawing.Point(133, 161);
            this.tbNumber.Multiline = true;
            this.tbNumber.Name = "tbNumber";
            this.tbNumber.Size = new System.Drawing.Size(62, 26);
            this.tbNumber.TabIndex = 36;
            this.tbNumber.TextChanged += new System.EventHandler(this.tbNumber_TextChanged);
            this.tbNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbNumber_KeyPress);
            // 
            // lbMJ
            // 
            this.lbMJ.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbMJ.Location = new System.Drawing.Point(202, 166);
            this.lbMJ.Name = "lbMJ";
            this.lbMJ.Size = new System.Drawing.Size(30, 20);
            this.lbMJ.Text = "ks";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(202, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 20);
            this.label1.Text = "ks";
            // 
            // FrmItemDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(234, 190);
            this.ControlBox = false;
            this.Controls.Add(this.btnStornoInsert);
            this.Controls.Add(this.lbVlozit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbNumber);
            this.Controls.Add(this.lbMJ);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.llEAN);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.lbDescription);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbCode);
            this.Controls.Add(this.llStock);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(10, 97);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmItemDetail";
            this.Load += new System.EventHandler(this.FrmItemDetail_Load);
            this.ResumeLayout(false);

        }

        #endregion

        public FrmItemDetail(Configuration conf, phCommSync pc)
        {
            InitializeComponent();
            this.conf = conf;
            this.pc = pc;
            conf.StopAnimation(this);
            conf.resizeFonts(this);
            // The EAN link can be clicked only when conf.zmenaEAN is true.
            llEAN.Enabled = conf.zmenaEAN;
        }

        public void fill(XmlNode xn, int typDokladu)
        {
            this.typDokladu = typDokladu;
            max = conf.getValueDouble(xn, "QUANTITY");
            itemID = conf.getValue(xn, "ID");
            lbName.Text = conf.getValue(xn, "NAME");
            lbDescription.Text = conf.getValue(xn, "SPECIFICATION");
            lbCode.Text = conf.getValue(xn, "CODE");
            llEAN.Text = conf.getValue(xn, "EAN").Trim();
            // Tag keeps the real trimmed EAN, so the placeholder text set below is never passed to
            // FrmNewEAN.
            llEAN.Tag = conf.getValue(xn, "EAN").Trim();
            if (llEAN.Text == "") llEAN.Text = "NEDEFINOVÁN";
            // A nonzero CONTAINED adds a leading "*" before the stock shown to three decimals.
            llStock.Text = (conf.getValueDouble(xn, "CONTAINED") != 0 ? "*" : "") + conf.getValueDoubleFormat(xn, "QUANTITY", false, 3);
            tbNumber.Text = "1";
            // Setting Text to "1" raises no event if the box already held "1". This direct call
            // checks it again against the new max.
            tbNumber_TextChanged(tbNumber, null);
            tbNumber.SelectAll();
            // The card is hidden here, so Focus does nothing: it gets the focus when it shows.
            this.ActiveControl = tbNumber;
            this.Refresh();
        }

        private void btnStorno_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void FrmItemDetail_Load(object sender, System.EventArgs e)
        {
            // Scales the base offset (3, 50) by conf.ratio and adds conf.corner. For example, a
            // ratio of 2 gives (6, 100) plus the corner.
            this.Location = new Point((int)(3 * conf.ratio.Width) + conf.corner.X, (int)(50 * conf.ratio.Height) + conf.corner.Y);
        }

        private void tbNumber_KeyPress(object sender, KeyPressEventArgs e)
        {

            // Tab adds a comma as a decimal separator and moves the caret to the end. Handled
            // stops the tab from also being typed into the box.
            if (e.KeyChar == '\t')
            {
                tbNumber.Text += ',';
                tbNumber.Select(tbNumber.Text.Length, 0);
                e.Handled = true;
            }

            if (e.KeyChar != '\r') return;
            // A coral box holds text that won't parse, so Enter is ignored. A yellow box (over
            // stock) is still accepted.
            if (tbNumber.BackColor == Color.LightCoral) return;

            // Only the exact text "0" cancels. "0,0" closes with OK and qty 0.
            if (tbNumber.Text == "0")
            {
                DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void tbNumber_TextChanged(object sender, EventArgs e)
        {
            // pokud je na začátku 00 jako v EAN, tak se nahradí -
            if (tbNumber.Text.StartsWith("00"))
            {
                // For example, "005" becomes "-5". Setting Text runs this handler again, which
                // then parses "-5".
                tbNumber.Text = "-" + tbNumber.Text.Substring(2);
                tbNumber.SelectionStart = 1;
            }
            if (tbNumber.Text.StartsWith(";"))
            {
                // Replaces every semicolon in the text, not just the leading one.
                tbNumber.Text = tbNumber.Text.Replace(";", "-");
                tbNumber.SelectionStart = 1;
            }
            try
            {
                // Dots become commas, so both keys give the same separator. Parsing uses the
                // current culture.
                qty = double.Parse(tbNumber.Text.Replace('.', ','));
                // For example, with max 3 and an entry of 5 the box turns yellow, but only when
                // typDokladu is 2.
                if (typDokladu == 2 && qty > max)
                {
                    tbNumber.BackColor = Color.Yellow;
                }
                else
                    tbNumber.BackColor = Color.LightGreen;
            }
            catch
            {
                tbNumber.BackColor = Color.LightCoral;
            }
        }

        private void llEAN_Click(object sender, EventArgs e)
        {
            FrmNewEAN fne = new FrmNewEAN(conf, llEAN.Tag.ToString());
            if (fne.ShowDialog() == DialogResult.OK)
            {

                Dictionary<string, string> d = new Dictionary<string, string>();
                d.Add("TASK", "CHANGEEAN");
                d.Add("ID", itemID);
                d.Add("VALUE", fne.newEAN);

                XmlDocument xd = pc.processXML(pc.convertToXml("REQUEST", d));

                // A null reply and a failed state show the same error, and the link keeps its old
                // EAN.
                if (xd == null)
                {
                    FrmDialog fd = new FrmDialog(conf, "Chyba", "Při nastavování kódu došlo k chybě.", 2);
                    fd.ShowDialog();
                    fd.Dispose();
                }

                else if (!pc.getState(xd))
                {
                    FrmDialog fd = new FrmDialog(conf, "Chyba", "Při nastavování kódu došlo k chybě.", 2);
                    fd.ShowDialog();
                    fd.Dispose();
                }
                else
                {
                    llEAN.Text = fne.newEAN;
                    llEAN.Tag = fne.newEAN;
                }
            }
            fne.Dispose();
            // Returns focus to the quantity box after the EAN dialog closes.
            tbNumber.SelectAll();
            tbNumber.Focus();
        }

    }
}
