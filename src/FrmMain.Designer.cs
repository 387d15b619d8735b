namespace BraraRo
{
    partial class FrmMain
    {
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.btnSettings = new System.Windows.Forms.Button();
            this.lbVersion = new System.Windows.Forms.Label();
            this.llSklad = new System.Windows.Forms.LinkLabel();
            this.llUser = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.btnClose = new System.Windows.Forms.Button();
            this.pbKontrola = new System.Windows.Forms.PictureBox();
            this.pnlKontrola = new System.Windows.Forms.Panel();
            this.lbKontrola = new System.Windows.Forms.Label();
            this.pnlVydej = new System.Windows.Forms.Panel();
            this.lbVydej = new System.Windows.Forms.Label();
            this.pbVydej = new System.Windows.Forms.PictureBox();
            this.pnlPrijem = new System.Windows.Forms.Panel();
            this.lbPrijem = new System.Windows.Forms.Label();
            this.pbPrijem = new System.Windows.Forms.PictureBox();
            this.pnlSync = new System.Windows.Forms.Panel();
            this.lbSync = new System.Windows.Forms.Label();
            this.pbSync = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlKontrola.SuspendLayout();
            this.pnlVydej.SuspendLayout();
            this.pnlPrijem.SuspendLayout();
            this.pnlSync.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSettings
            // 
            this.btnSettings.BackColor = System.Drawing.Color.LightGray;
            this.btnSettings.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnSettings.Location = new System.Drawing.Point(154, 261);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(80, 30);
            this.btnSettings.TabIndex = 7;
            this.btnSettings.Text = "Nastavení";
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // lbVersion
            // 
            this.lbVersion.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbVersion.Location = new System.Drawing.Point(110, 268);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(39, 16);
            // 
            // llSklad
            // 
            this.llSklad.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.llSklad.Location = new System.Drawing.Point(92, 24);
            this.llSklad.Name = "llSklad";
            this.llSklad.Size = new System.Drawing.Size(142, 16);
            this.llSklad.TabIndex = 60;
            this.llSklad.TabStop = false;
            this.llSklad.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.llSklad.Click += new System.EventHandler(this.llSklad_Click);
            // 
            // llUser
            // 
            this.llUser.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.llUser.Location = new System.Drawing.Point(5, 24);
            this.llUser.Name = "llUser";
            this.llUser.Size = new System.Drawing.Size(185, 16);
            this.llUser.TabIndex = 66;
            this.llUser.TabStop = false;
            this.llUser.Click += new System.EventHandler(this.llUser_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(3, 42);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(234, 1);
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Black;
            this.label9.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(0, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(240, 20);
            this.label9.Text = "EvvoRa PDA Client";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label13.Location = new System.Drawing.Point(68, 270);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(35, 13);
            this.label13.Text = "verze";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 303);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 17);
            this.label1.TabIndex = 22;
            this.label1.Text = "BraraRo - RalleZa s.r.o. (c) 2015";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.LightCoral;
            this.btnClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnClose.Location = new System.Drawing.Point(3, 261);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(63, 30);
            this.btnClose.TabIndex = 21;
            this.btnClose.Text = "Konec";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pbKontrola
            // 
            this.pbKontrola.Image = ((System.Drawing.Image)(resources.GetObject("pbKontrola.Image")));
            this.pbKontrola.Location = new System.Drawing.Point(20, 3);
            this.pbKontrola.Name = "pbKontrola";
            this.pbKontrola.Size = new System.Drawing.Size(70, 70);
            this.pbKontrola.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbKontrola.Click += new System.EventHandler(this.pbKontrola_Click);
            // 
            // pnlKontrola
            // 
            this.pnlKontrola.BackColor = System.Drawing.Color.White;
            this.pnlKontrola.Controls.Add(this.lbKontrola);
            this.pnlKontrola.Controls.Add(this.pbKontrola);
            this.pnlKontrola.Enabled = false;
            this.pnlKontrola.Location = new System.Drawing.Point(7, 44);
            this.pnlKontrola.Name = "pnlKontrola";
            this.pnlKontrola.Size = new System.Drawing.Size(110, 100);
            this.pnlKontrola.Click += new System.EventHandler(this.pbKontrola_Click);
            // 
            // lbKontrola
            // 
            this.lbKontrola.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbKontrola.Location = new System.Drawing.Point(0, 76);
            this.lbKontrola.Name = "lbKontrola";
            this.lbKontrola.Size = new System.Drawing.Size(110, 20);
            this.lbKontrola.Text = "Kontrola zásob";
            this.lbKontrola.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pnlVydej
            // 
            this.pnlVydej.BackColor = System.Drawing.Color.White;
            this.pnlVydej.Controls.Add(this.lbVydej);
            this.pnlVydej.Controls.Add(this.pbVydej);
            this.pnlVydej.Enabled = false;
            this.pnlVydej.Location = new System.Drawing.Point(123, 44);
            this.pnlVydej.Name = "pnlVydej";
            this.pnlVydej.Size = new System.Drawing.Size(110, 100);
            this.pnlVydej.Click += new System.EventHandler(this.pbVydej_Click);
            // 
            // lbVydej
            // 
            this.lbVydej.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbVydej.Location = new System.Drawing.Point(0, 76);
            this.lbVydej.Name = "lbVydej";
            this.lbVydej.Size = new System.Drawing.Size(110, 20);
            this.lbVydej.Text = "Spotřeba";
            this.lbVydej.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pbVydej
            // 
            this.pbVydej.Image = ((System.Drawing.Image)(resources.GetObject("pbVydej.Image")));
            this.pbVydej.Location = new System.Drawing.Point(20, 3);
            this.pbVydej.Name = "pbVydej";
            this.pbVydej.Size = new System.Drawing.Size(70, 70);
            this.pbVydej.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbVydej.Click += new System.EventHandler(this.pbVydej_Click);
            // 
            // pnlPrijem
            // 
            this.pnlPrijem.BackColor = System.Drawing.Color.White;
            this.pnlPrijem.Controls.Add(this.lbPrijem);
            this.pnlPrijem.Controls.Add(this.pbPrijem);
            this.pnlPrijem.Enabled = false;
            this.pnlPrijem.Location = new System.Drawing.Point(123, 150);
            this.pnlPrijem.Name = "pnlPrijem";
            this.pnlPrijem.Size = new System.Drawing.Size(110, 100);
            this.pnlPrijem.Click += new System.EventHandler(this.pbPrijem_Click);
            // 
            // lbPrijem
            // 
            this.lbPrijem.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbPrijem.Location = new System.Drawing.Point(0, 76);
            this.lbPrijem.Name = "lbPrijem";
            this.lbPrijem.Size = new System.Drawing.Size(110, 20);
            this.lbPrijem.Text = "Příjem";
            this.lbPrijem.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pbPrijem
            // 
            this.pbPrijem.Image = ((System.Drawing.Image)(resources.GetObject("pbPrijem.Image")));
            this.pbPrijem.Location = new System.Drawing.Point(20, 3);
            this.pbPrijem.Name = "pbPrijem";
            this.pbPrijem.Size = new System.Drawing.Size(70, 70);
            this.pbPrijem.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPrijem.Click += new System.EventHandler(this.pbPrijem_Click);
            // 
            // pnlSync
            // 
            this.pnlSync.BackColor = System.Drawing.Color.White;
            this.pnlSync.Controls.Add(this.lbSync);
            this.pnlSync.Controls.Add(this.pbSync);
            this.pnlSync.Enabled = false;
            this.pnlSync.Location = new System.Drawing.Point(7, 150);
            this.pnlSync.Name = "pnlSync";
            this.pnlSync.Size = new System.Drawing.Size(110, 100);
            this.pnlSync.Click += new System.EventHandler(this.pbSync_Click);
            // 
            // lbSync
            // 
            this.lbSync.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbSync.Location = new System.Drawing.Point(0, 76);
            this.lbSync.Name = "lbSync";
            this.lbSync.Size = new System.Drawing.Size(110, 20);
            this.lbSync.Text = "Synchronizace";
            this.lbSync.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pbSync
            // 
            this.pbSync.Image = ((System.Drawing.Image)(resources.GetObject("pbSync.Image")));
            this.pbSync.Location = new System.Drawing.Point(20, 3);
            this.pbSync.Name = "pbSync";
            this.pbSync.Size = new System.Drawing.Size(70, 70);
            this.pbSync.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbSync.Click += new System.EventHandler(this.pbSync_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.Location = new System.Drawing.Point(3, 254);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(234, 1);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnlPrijem);
            this.Controls.Add(this.pnlSync);
            this.Controls.Add(this.pnlVydej);
            this.Controls.Add(this.pnlKontrola);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.llUser);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.lbVersion);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.llSklad);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMain";
            this.Text = "BraraRo";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.pnlKontrola.ResumeLayout(false);
            this.pnlVydej.ResumeLayout(false);
            this.pnlPrijem.ResumeLayout(false);
            this.pnlSync.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Label lbVersion;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.LinkLabel llUser;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel llSklad;
        private System.Windows.Forms.PictureBox pbKontrola;
        private System.Windows.Forms.Panel pnlKontrola;
        private System.Windows.Forms.Label lbKontrola;
        private System.Windows.Forms.Panel pnlVydej;
        private System.Windows.Forms.Label lbVydej;
        private System.Windows.Forms.PictureBox pbVydej;
        private System.Windows.Forms.Panel pnlPrijem;
        private System.Windows.Forms.Label lbPrijem;
        private System.Windows.Forms.PictureBox pbPrijem;
        private System.Windows.Forms.Panel pnlSync;
        private System.Windows.Forms.Label lbSync;
        private System.Windows.Forms.PictureBox pbSync;
        private System.Windows.Forms.Panel panel2;
    }
}
