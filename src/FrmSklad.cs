/*
 * Lets the user pick the active stock. On construction it asks the server for the SKLADY list and
 * fills the combo box, preselecting an entry flagged DEFAULT or else the first. Confirming with
 * the button or Enter sends the choice back with SELECT, stores its id in conf.selectedSklad and
 * closes with OK.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Collections.Generic;

#endregion

namespace BraraRo
{
    public class FrmSklad : Form
    {
        private Configuration conf;
        private phCommSync pc;
        private System.ComponentModel.IContainer components;
        private Label lbCaption;
        private Panel panel1;
        private Button btnSetSklad;
        private ComboBox cbStocks;
        private Label label2;

        public FrmSklad(Configuration conf, phCommSync pc)
        {
            InitializeComponent();
            this.conf = conf;
            this.pc = pc;
            this.conf.StopAnimation(this);
            conf.resizeFonts(this);
            loadSklady();
            cbStocks.BackColor = Color.LightGreen;
            cbStocks.SelectAll();
            cbStocks.Focus();
            Refresh();
        }

        private void loadSklady()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("TASK", "SKLADY");
            System.Xml.XmlDocument res = pc.processXML(pc.convertToXml("REQUEST", dict));
            if (res == null) return;
            System.Xml.XmlNodeList xnl = res.GetElementsByTagName("SKLAD");
            cbStocks.Items.Clear();
            // When several entries are flagged DEFAULT the last one wins, since each overwrites
            // the selection; a null reply returns before the box is filled.
            foreach (System.Xml.XmlNode xn in xnl)
            {
                sklad sk = new sklad(conf.getValue(xn, "ID"), conf.getValue(xn, "CODE"), conf.getValue(xn, "NAME"));
                cbStocks.Items.Add(sk);
                if (conf.getValueBool(xn, "DEFAULT")) cbStocks.SelectedItem = sk;
            }
            if (cbStocks.SelectedItem == null && cbStocks.Items.Count > 0) cbStocks.SelectedIndex = 0;
        }

        private void btnStorno_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void FrmSklad_Load(object sender, EventArgs e)
        {
            // Offsets the form by 3 and 50 base pixels from conf.corner, scaled by conf.ratio to
            // match the resized controls.
            Location = new Point((int)(3 * conf.ratio.Width) + conf.corner.X, (int)(50 * conf.ratio.Height) + conf.corner.Y);
        }

        private void cbStocks_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter confirms; the handler does not read its arguments, so nulls are passed.
            if (e.KeyChar == '\r') btnSetSklad_Click(null, null);
        }

        private void btnSetSklad_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selection. The server's reply to SELECT is not checked,
            // and the local choice is stored either way.
            if (cbStocks.SelectedItem == null) return;
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("TASK", "SKLADY");
            dict.Add("SELECT", "1");
            dict.Add("STOCKID", ((sklad)cbStocks.SelectedItem).id);
            pc.processXML(pc.convertToXml("REQUEST", dict));
            conf.selectedSklad = ((sklad)cbStocks.SelectedItem).id;
            DialogResult = DialogResult.OK;
            Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbCaption = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSetSklad = new System.Windows.Forms.Button();
            this.cbStocks = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(234, 20);
            this.lbCaption.Text = "Výběr skladu";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(3, 91);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(228, 1);
            // 
            // btnSetSklad
            // 
            this.btnSetSklad.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btnSetSklad.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnSetSklad.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnSetSklad.ForeColor = System.Drawing.Color.Black;
            this.btnSetSklad.Location = new System.Drawing.Point(159, 98);
            this.btnSetSklad.Name = "btnSetSklad";
            this.btnSetSklad.Size = new System.Drawing.Size(72, 27);
            this.btnSetSklad.TabIndex = 3;
            this.btnSetSklad.Text = "Vybrat";
            this.btnSetSklad.Click += new System.EventHandler(this.btnSetSklad_Click);
            // 
            // cbStocks
            // 
            this.cbStocks.Location = new System.Drawing.Point(3, 62);
            this.cbStocks.Name = "cbStocks";
            this.cbStocks.Size = new System.Drawing.Size(228, 23);
            this.cbStocks.TabIndex = 1;
            this.cbStocks.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbStocks_KeyPress);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(12, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(222, 36);
            this.label2.Text = "Vyberte sklad\r\nnebo zadejte jeho zkratku";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FrmSklad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(234, 138);
            this.ControlBox = false;
            this.Controls.Add(this.btnSetSklad);
            this.Controls.Add(this.cbStocks);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(3, 97);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSklad";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmSklad_Load);
            this.ResumeLayout(false);

        }
    }
}
