/*
 * Edits the PDA server address and port held in the shared configuration. The constructor copies
 * the current values into the boxes. Uložit checks the port, writes both values back into conf and
 * calls saveConf, and either button closes the dialog by setting DialogResult. Load moves the box
 * to a spot scaled by conf's ratio and offset by its corner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraraRo
{
    /// <summary>
    /// The PDA server's address and port; "Uložit" keeps them in the settings file beside the
    /// executable.
    /// </summary>
    public class FrmSettings : Form
    {
        private Configuration conf;
        private phCommSync pc;

        private System.ComponentModel.IContainer components = null;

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
            this.lbCaption = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbIP = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbPort = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnKeyb = new System.Windows.Forms.Button();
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
            this.lbCaption.Text = "Nastavení";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 20);
            this.label2.Text = "Server:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbIP
            // 
            this.tbIP.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbIP.Location = new System.Drawing.Point(73, 26);
            this.tbIP.Name = "tbIP";
            this.tbIP.Size = new System.Drawing.Size(158, 23);
            this.tbIP.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 20);
            this.label3.Text = "Port:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbPort
            // 
            this.tbPort.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbPort.Location = new System.Drawing.Point(73, 55);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new System.Drawing.Size(158, 23);
            this.tbPort.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(3, 84);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(228, 1);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 91);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 27);
            this.btnBack.TabIndex = 4;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.LightGreen;
            this.btnSave.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnSave.Location = new System.Drawing.Point(119, 91);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(72, 27);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Uložit";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnKeyb.Location = new System.Drawing.Point(196, 91);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 27);
            this.btnKeyb.TabIndex = 5;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click);
            // 
            // FrmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(234, 124);
            this.ControlBox = false;
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tbPort);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbIP);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(3, 97);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSettings";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmSettings_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbIP;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbPort;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnKeyb;

        public FrmSettings(Configuration conf, phCommSync pc)
        {
            InitializeComponent();
            this.conf = conf;
            this.pc = pc;
            conf.StopAnimation(this);
            conf.resizeFonts(this);

            tbIP.Text = conf.pdaServerIP;
            tbPort.Text = conf.pdaServerPort.ToString();
            // The address is selected and focused, so typing replaces it at once.
            tbIP.SelectAll();
            tbIP.Focus();
        }

        private void FrmSettings_Load(object sender, EventArgs e)
        {
            // Same placement as the message box: 3 and 50 scaled by the ratio, plus the corner,
            // overriding the designer location.
            this.Location = new Point((int)(3 * conf.ratio.Width) + conf.corner.X, (int)(50 * conf.ratio.Height) + conf.corner.Y);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // A port that is not a number is refused and nothing is kept.
            int port = conf.parseInt(tbPort.Text);
            // Only a negative result from parseInt is refused; the box turns red and the dialog
            // stays open.
            if (port < 0)
            {
                tbPort.BackColor = Color.LightCoral;
                tbPort.SelectAll();
                tbPort.Focus();
                return;
            }
            // Surrounding spaces are trimmed from the address; the conf fields are set before
            // saveConf, so the new values are the ones written.
            conf.pdaServerIP = tbIP.Text.Trim();
            conf.pdaServerPort = port;
            conf.saveConf();
            DialogResult = DialogResult.OK;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnKeyb_Click(object sender, EventArgs e)
        {
            conf.showKeyb();
        }
    }
}
