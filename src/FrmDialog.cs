/*
 * Shows a small borderless, top-most box with a caption, a message and either Ano/Ne buttons or a
 * single OK, and hands the pressed button's DialogResult back to the caller of ShowDialog. The
 * constructor fills the texts and rearranges the buttons after the designer layout is built. The
 * Load handler then moves the box to a spot scaled from the shared configuration.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraraRo
{
    /// <summary>
    /// Small message box: type 1 asks a question (Ano / Ne), type 2 reports an error (OK); without
    /// a type it only informs (OK).
    /// </summary>
    public class FrmDialog : Form
    {
        /// <summary>
        /// Kept past the constructor because the Load handler reads its ratio and corner.
        /// </summary>
        private Configuration conf;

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
            this.lbText = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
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
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbText
            // 
            this.lbText.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbText.Location = new System.Drawing.Point(3, 23);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(228, 84);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(3, 110);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(228, 1);
            // 
            // btnYes
            // 
            this.btnYes.BackColor = System.Drawing.Color.LightGreen;
            this.btnYes.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnYes.Location = new System.Drawing.Point(3, 117);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(72, 30);
            this.btnYes.TabIndex = 1;
            this.btnYes.Text = "Ano";
            this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            // 
            // btnNo
            // 
            this.btnNo.BackColor = System.Drawing.Color.LightCoral;
            this.btnNo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnNo.Location = new System.Drawing.Point(159, 117);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(72, 30);
            this.btnNo.TabIndex = 2;
            this.btnNo.Text = "Ne";
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
            // 
            // FrmDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(234, 153);
            this.ControlBox = false;
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbText);
            this.Controls.Add(this.lbCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(3, 97);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDialog";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmDialog_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Label lbText;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnYes;
        private System.Windows.Forms.Button btnNo;

        /// <summary>
        /// An information box with one OK button.
        /// </summary>
        public FrmDialog(Configuration conf, string caption, string text)
            : this(conf, caption, text, 0)
        {
        }

        public FrmDialog(Configuration conf, string caption, string text, int type)
        {
            InitializeComponent();
            this.conf = conf;
            conf.StopAnimation(this);
            lbCaption.Text = caption;
            lbText.Text = text;
            // Only a question keeps both buttons; the others close with one OK.
            if (type != 1)
            {
                btnNo.Visible = false;
                btnYes.Text = "OK";
                btnYes.DialogResult = DialogResult.OK;
                // The OK button takes the place of the hidden Ne button, at the right edge.
                btnYes.Location = btnNo.Location;
            }
            conf.resizeFonts(this);
            btnYes.Focus();
        }

        private void FrmDialog_Load(object sender, EventArgs e)
        {
            // Runs on Load, so it overrides the designer's fixed location; with ratio 2×2 and
            // corner (0,0) the box lands at (6, 100).
            this.Location = new Point((int)(3 * conf.ratio.Width) + conf.corner.X, (int)(50 * conf.ratio.Height) + conf.corner.Y);
        }
    }
}
