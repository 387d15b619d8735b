/*
 * A borderless, topmost login dialog that signs the user in either by PIN or by user name and
 * password, showing one of two overlapping panels at a time. The starting mode comes from
 * conf.usePIN, and the change button switches between the two modes. A login attempt puts the
 * entered values into a key/value request, with the secret passed through Crypto.Encrypt, and
 * sends it as XML through pc. It then reads STATE and ID from the first RESPONSE element of the
 * reply. On success the form stores the user id in conf and closes with OK; otherwise resLogin
 * shows an error and clears the secret field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BraraRo
{
    public class FrmLogin : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbCaption;
        private Panel panel1;
        private Panel pnlUserPass;
        private Button btnChange;
        private Button btnLogin;
        private Label lbProgress;
        private TextBox tbUserPass;
        private Label label4;
        private Label label5;
        private TextBox tbUserName;
        private Label label6;
        private Panel pnlPIN;
        private TextBox tbPIN;
        private Label label3;
        private Button btnKeyb;

        private Configuration conf;
        private phCommSync pc;
        /// <summary>
        /// Decides which panel is visible and which fields tryLogin sends.
        /// </summary>
        private bool PINmode;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbCaption = new Label();
            this.panel1 = new Panel();
            this.pnlUserPass = new Panel();
            this.tbUserPass = new TextBox();
            this.label4 = new Label();
            this.label5 = new Label();
            this.tbUserName = new TextBox();
            this.label6 = new Label();
            this.btnChange = new Button();
            this.btnLogin = new Button();
            this.lbProgress = new Label();
            this.pnlPIN = new Panel();
            this.tbPIN = new TextBox();
            this.label3 = new Label();
            this.btnKeyb = new Button();
            this.pnlUserPass.SuspendLayout();
            this.pnlPIN.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = Color.Black;
            this.lbCaption.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.lbCaption.ForeColor = Color.White;
            this.lbCaption.Location = new Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new Size(234, 20);
            this.lbCaption.Text = "Přihlášení uživatele";
            this.lbCaption.TextAlign = ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.Black;
            this.panel1.Location = new Point(3, 120);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(228, 1);
            // 
            // pnlUserPass
            // 
            this.pnlUserPass.BackColor = Color.Gainsboro;
            this.pnlUserPass.Controls.Add(this.tbUserPass);
            this.pnlUserPass.Controls.Add(this.label4);
            this.pnlUserPass.Controls.Add(this.label5);
            this.pnlUserPass.Controls.Add(this.tbUserName);
            this.pnlUserPass.Controls.Add(this.label6);
            this.pnlUserPass.Location = new Point(0, 23);
            this.pnlUserPass.Name = "pnlUserPass";
            this.pnlUserPass.Size = new Size(234, 95);
            this.pnlUserPass.Visible = false;
            // 
            // tbUserPass
            // 
            this.tbUserPass.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.tbUserPass.Location = new Point(73, 64);
            this.tbUserPass.Name = "tbUserPass";
            this.tbUserPass.PasswordChar = '*';
            this.tbUserPass.Size = new Size(158, 26);
            this.tbUserPass.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.Location = new Point(12, 70);
            this.label4.Name = "label4";
            this.label4.Size = new Size(55, 20);
            this.label4.Text = "Heslo:";
            this.label4.TextAlign = ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.label5.Location = new Point(8, 7);
            this.label5.Name = "label5";
            this.label5.Size = new Size(222, 25);
            this.label5.Text = "Vyplňte své jméno a heslo";
            this.label5.TextAlign = ContentAlignment.TopRight;
            // 
            // tbUserName
            // 
            this.tbUserName.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.tbUserName.Location = new Point(73, 32);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new Size(158, 26);
            this.tbUserName.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.Location = new Point(12, 38);
            this.label6.Name = "label6";
            this.label6.Size = new Size(55, 20);
            this.label6.Text = "Jméno:";
            this.label6.TextAlign = ContentAlignment.TopRight;
            // 
            // btnChange
            // 
            this.btnChange.BackColor = Color.Navy;
            this.btnChange.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnChange.ForeColor = Color.White;
            this.btnChange.Location = new Point(2, 145);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new Size(111, 27);
            this.btnChange.TabIndex = 90;
            this.btnChange.Text = "PIN";
            this.btnChange.Click += new EventHandler(this.btnChange_Click);
            // 
            // btnLogin
            // 
            this.btnLogin.BackColor = Color.LightGreen;
            this.btnLogin.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnLogin.ForeColor = Color.Black;
            this.btnLogin.Location = new Point(119, 145);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(72, 27);
            this.btnLogin.TabIndex = 13;
            this.btnLogin.Text = "Přihlásit";
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            // 
            // lbProgress
            // 
            this.lbProgress.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lbProgress.Location = new Point(0, 122);
            this.lbProgress.Name = "lbProgress";
            this.lbProgress.Size = new Size(234, 20);
            this.lbProgress.Text = "Ověřuji zadané údaje";
            this.lbProgress.TextAlign = ContentAlignment.TopCenter;
            this.lbProgress.Visible = false;
            // 
            // pnlPIN
            // 
            this.pnlPIN.BackColor = Color.Gainsboro;
            this.pnlPIN.Controls.Add(this.tbPIN);
            this.pnlPIN.Controls.Add(this.label3);
            this.pnlPIN.Location = new Point(0, 23);
            this.pnlPIN.Name = "pnlPIN";
            this.pnlPIN.Size = new Size(234, 95);
            this.pnlPIN.Visible = false;
            // 
            // tbPIN
            // 
            this.tbPIN.Location = new Point(4, 32);
            this.tbPIN.Name = "tbPIN";
            this.tbPIN.Size = new Size(227, 23);
            this.tbPIN.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.label3.Location = new Point(8, 7);
            this.label3.Name = "label3";
            this.label3.Size = new Size(222, 25);
            this.label3.Text = "Vyplňte PIN pro přihlášení";
            this.label3.TextAlign = ContentAlignment.TopRight;
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = Color.Black;
            this.btnKeyb.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnKeyb.ForeColor = Color.FromArgb(224, 224, 224);
            this.btnKeyb.Location = new Point(195, 145);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new Size(35, 27);
            this.btnKeyb.TabIndex = 95;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new EventHandler(this.btnKeyb_Click);
            // 
            // FrmLogin
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Gainsboro;
            this.ClientSize = new Size(234, 178);
            this.ControlBox = false;
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.pnlPIN);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.pnlUserPass);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.lbProgress);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbCaption);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(3, 97);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLogin";
            this.TopMost = true;
            this.Load += new EventHandler(this.FrmLogin_Load);
            this.pnlUserPass.ResumeLayout(false);
            this.pnlPIN.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public FrmLogin(Configuration conf, phCommSync pc)
        {
            InitializeComponent();
            this.conf = conf;
            this.pc = pc;
            conf.StopAnimation(this);
            PINmode = conf.usePIN;
            // This must run after conf and PINmode are assigned, because setLogin reads both.
            setLogin();

            conf.resizeFonts(this);
            this.Refresh();

        }

        public void setLogin()
        {
            // Přepnutí loginu na PIN nebo jméno/heslo
            if (PINmode)
            {
                pnlPIN.Visible = true;
                pnlUserPass.Visible = false;
                btnChange.Text = "Jméno a heslo";
                tbPIN.Focus();
            }
            else
            {
                pnlPIN.Visible = false;
                pnlUserPass.Visible = true;
                // The button is shown only when PIN login is enabled, so without it the user
                // cannot switch into PIN mode.
                btnChange.Visible = conf.usePIN;
                btnChange.Text = "PIN";
                tbUserName.Focus();
            }
        }

        private void btnStorno_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void FrmLogin_Load(object sender, EventArgs e)
        {
            // This replaces the location set in InitializeComponent with one scaled by conf.ratio
            // and shifted by conf.corner. For example, with a width ratio of 2 and corner.X of 10,
            // x becomes 6 + 10 = 16.
            Location = new Point((int)(3 * conf.ratio.Width) + conf.corner.X, (int)(50 * conf.ratio.Height) + conf.corner.Y);
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            PINmode = !PINmode;
            setLogin();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            tryLogin();
        }

        private void tryLogin()
        {
            // Ověření a přihlášení uživatele

            lbProgress.Text = "Probíhá ověření";
            lbProgress.Visible = true;
            // The repaint makes the progress text visible before pc.processXML returns its reply.
            this.Refresh();

            Dictionary<String, String> schema = new Dictionary<String, String>();
            schema.Add("TASK", "LOGIN");
            schema.Add("LOGON", "1");

            // Přidat údaje pro ověření do dotazu
            if (PINmode)
                schema.Add("PIN", Crypto.Encrypt(tbPIN.Text));
            else
            {
                schema.Add("USERNAME", tbUserName.Text);
                schema.Add("PASSWORD", Crypto.Encrypt(tbUserPass.Text));
            }

            // Provést dotaz
            System.Xml.XmlDocument xr = pc.processXML(pc.convertToXml("REQUEST", schema));
            // A null reply and a reply without RESPONSE both lead to the generic error (code 0).
            // Only a reply whose STATE is not "OK" is treated as rejected credentials.
            if (xr == null)
            {
                resLogin(0); // Nic nevrátilo? 
                return;
            }

            // Vyhodnotit odpověď
            System.Xml.XmlNodeList nlResponse = xr.GetElementsByTagName("RESPONSE");
            if (nlResponse.Count == 0)
            {
                resLogin(0);    // Špatný odpověď z dotazu?
                return;
            }

            // Otestovat jestli byl login OK
            System.Xml.XmlNode nResponse = nlResponse[0];
            // Success needs the exact string "OK", and the ID read here becomes the selected user.
            if (conf.getValue(nResponse, "STATE") == "OK")
            {
                conf.selectedUser = conf.getValue(nResponse, "ID");
                DialogResult = DialogResult.OK;
                this.Close();
            }
            else resLogin(1);
        }

        /// <summary>
        /// p 0 means no usable reply, and any other value means the credentials were rejected. In
        /// that case only the PIN or password field is cleared, so the user name is kept.
        /// </summary>
        private void resLogin(int p)
        {
            // Odpověď na přihlášení uživatele
            if (p == 0) // chyba při navazování spojení
            {
                lbProgress.Text = "Chyba při ověřování";
            }
            else
            {
                if (PINmode)
                {
                    lbProgress.Text = "Chybný PIN";
                    tbPIN.Text = "";
                    tbPIN.Focus();
                }
                else
                {
                    lbProgress.Text = "Chybné údaje";
                    tbUserPass.Text = "";
                    tbUserPass.Focus();
                }
            }

            lbProgress.Visible = true;
            this.Refresh();
        }

        private void btnKeyb_Click(object sender, EventArgs e)
        {
            // Skryje nebo zobrazí Softwarovou klávesnici

            if (Environment.OSVersion.ToString().Contains("NT")) return;

            // This is reached only when the OS version string does not contain "NT"; on other
            // systems the button does nothing.
            conf.showKeyb();
        }
    }
}
