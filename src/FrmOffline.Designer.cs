namespace BraraRo
{
    partial class FrmOffline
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
            this.btnBack = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.label9 = new System.Windows.Forms.Label();
            this.btnCommSendSlips = new System.Windows.Forms.Button();
            this.lbCommPosition = new System.Windows.Forms.Label();
            this.lbCommOperation = new System.Windows.Forms.Label();
            this.pbCommOperation = new System.Windows.Forms.ProgressBar();
            this.lbCommQueue = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.btnCommUpdateAll = new System.Windows.Forms.Button();
            this.lbCommLastFull = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.lbPokus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 14;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 303);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "BraraRo - Vzorová firma s.r.o. (c) 2015";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Black;
            this.label9.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(0, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(240, 20);
            this.label9.Text = "Synchronizace";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnCommSendSlips
            // 
            this.btnCommSendSlips.BackColor = System.Drawing.Color.LightGreen;
            this.btnCommSendSlips.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnCommSendSlips.Location = new System.Drawing.Point(3, 156);
            this.btnCommSendSlips.Name = "btnCommSendSlips";
            this.btnCommSendSlips.Size = new System.Drawing.Size(232, 25);
            this.btnCommSendSlips.TabIndex = 40;
            this.btnCommSendSlips.Text = "Odeslat záznamy";
            this.btnCommSendSlips.Click += new System.EventHandler(this.btnCommSendSlips_Click);
            // 
            // lbCommPosition
            // 
            this.lbCommPosition.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbCommPosition.Location = new System.Drawing.Point(110, 236);
            this.lbCommPosition.Name = "lbCommPosition";
            this.lbCommPosition.Size = new System.Drawing.Size(126, 15);
            this.lbCommPosition.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbCommOperation
            // 
            this.lbCommOperation.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbCommOperation.Location = new System.Drawing.Point(4, 196);
            this.lbCommOperation.Name = "lbCommOperation";
            this.lbCommOperation.Size = new System.Drawing.Size(232, 15);
            this.lbCommOperation.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pbCommOperation
            // 
            this.pbCommOperation.Location = new System.Drawing.Point(3, 213);
            this.pbCommOperation.Name = "pbCommOperation";
            this.pbCommOperation.Size = new System.Drawing.Size(234, 20);
            // 
            // lbCommQueue
            // 
            this.lbCommQueue.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbCommQueue.Location = new System.Drawing.Point(145, 132);
            this.lbCommQueue.Name = "lbCommQueue";
            this.lbCommQueue.Size = new System.Drawing.Size(90, 18);
            this.lbCommQueue.Text = "-";
            this.lbCommQueue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label33
            // 
            this.label33.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label33.Location = new System.Drawing.Point(3, 133);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(172, 20);
            this.label33.Text = "Počet záznamů k odeslání:";
            // 
            // btnCommUpdateAll
            // 
            this.btnCommUpdateAll.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btnCommUpdateAll.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnCommUpdateAll.Location = new System.Drawing.Point(3, 78);
            this.btnCommUpdateAll.Name = "btnCommUpdateAll";
            this.btnCommUpdateAll.Size = new System.Drawing.Size(232, 25);
            this.btnCommUpdateAll.TabIndex = 9;
            this.btnCommUpdateAll.Text = "Kompletní synchronizace dat";
            this.btnCommUpdateAll.Click += new System.EventHandler(this.btnCommUpdateAll_Click);
            // 
            // lbCommLastFull
            // 
            this.lbCommLastFull.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbCommLastFull.Location = new System.Drawing.Point(2, 51);
            this.lbCommLastFull.Name = "lbCommLastFull";
            this.lbCommLastFull.Size = new System.Drawing.Size(172, 15);
            this.lbCommLastFull.Text = "-";
            // 
            // label26
            // 
            this.label26.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label26.Location = new System.Drawing.Point(3, 28);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(233, 15);
            this.label26.Text = "Poslední aktualizace dat z EvvoRau:";
            // 
            // lbPokus
            // 
            this.lbPokus.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbPokus.Location = new System.Drawing.Point(4, 236);
            this.lbPokus.Name = "lbPokus";
            this.lbPokus.Size = new System.Drawing.Size(100, 15);
            this.lbPokus.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FrmOffline
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.lbPokus);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.lbCommPosition);
            this.Controls.Add(this.btnCommSendSlips);
            this.Controls.Add(this.lbCommOperation);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pbCommOperation);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lbCommQueue);
            this.Controls.Add(this.btnCommUpdateAll);
            this.Controls.Add(this.lbCommLastFull);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmOffline";
            this.Text = "Tiskové úlohy";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmOffline_Load);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnCommSendSlips;
        internal System.Windows.Forms.Label lbCommPosition;
        internal System.Windows.Forms.Label lbCommOperation;
        internal System.Windows.Forms.ProgressBar pbCommOperation;
        private System.Windows.Forms.Label lbCommQueue;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Button btnCommUpdateAll;
        private System.Windows.Forms.Label lbCommLastFull;
        private System.Windows.Forms.Label label26;
        internal System.Windows.Forms.Label lbPokus;
        #endregion
    }
}
