/*
 * A borderless, topmost dialog for editing a barcode. The constructor fills the text box with the
 * old code, selected, and Load places the form using the configured scale and corner offset.
 * Pressing Enter in the box ends the dialog with OK, after the typed text may first be reduced by
 * info128 to the GTIN it contains. The caller reads newEAN once the result is OK. Storno sets
 * Cancel and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraraRo
{
    public class FrmNewEAN : Form
    {
        private Configuration conf;
        /// <summary>
        /// Set only when Enter is pressed, so it stays null when the dialog is cancelled.
        /// </summary>
        internal string newEAN;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.lbCaption = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnStorno = new System.Windows.Forms.Button();
            this.tbNewValue = new System.Windows.Forms.TextBox();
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
            this.lbCaption.Text = "Změna čárového kódu";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(3, 73);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(228, 1);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(3, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(222, 21);
            this.label2.Text = "Zadejte nový čárový kód:";
            // 
            // btnStorno
            // 
            this.btnStorno.BackColor = System.Drawing.Color.LightCoral;
            this.btnStorno.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnStorno.Location = new System.Drawing.Point(165, 80);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new System.Drawing.Size(63, 30);
            this.btnStorno.TabIndex = 27;
            this.btnStorno.Text = "Storno";
            this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click_1);
            // 
            // tbNewValue
            // 
            this.tbNewValue.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbNewValue.Location = new System.Drawing.Point(5, 45);
            this.tbNewValue.Name = "tbNewValue";
            this.tbNewValue.Size = new System.Drawing.Size(223, 23);
            this.tbNewValue.TabIndex = 26;
            this.tbNewValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbNewValue_KeyPress);
            // 
            // FrmNewEAN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(234, 117);
            this.ControlBox = false;
            this.Controls.Add(this.btnStorno);
            this.Controls.Add(this.tbNewValue);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(3, 97);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmNewEAN";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmNewEAN_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnStorno;
        private System.Windows.Forms.TextBox tbNewValue;

        public FrmNewEAN(Configuration conf, string OldEAN)
        {
            InitializeComponent();
            this.conf = conf;
            conf.StopAnimation(this);
            conf.resizeFonts(this);

            // With the old code selected, the first keystroke replaces it, while the arrow keys
            // still allow editing it.
            tbNewValue.Text = OldEAN;
            tbNewValue.SelectAll();
            tbNewValue.Focus();
            this.Refresh();
            
        }

         private void btnStorno_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void FrmNewEAN_Load(object sender, EventArgs e)
        {
            // This overrides the designer Location with scaled offsets. For example, with ratio
            // 2.0 x 2.0 and corner (10, 20), the form lands at (3*2+10, 50*2+20) = (16, 120).
            this.Location = new Point((int)(3 * conf.ratio.Width) + conf.corner.X, (int)(50 * conf.ratio.Height) + conf.corner.Y);
            
        }

        private void tbNewValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Unless EAN-128 handling is turned off, a scan that parses as valid is replaced
                // by its GTIN (01), or failing that by the contained GTIN (02). Otherwise the text
                // is kept exactly as typed.
                if (!conf.disableEAN128)
                {
                    // Passing null as the previous reading means that only this text is parsed.
                    info128 inf = new info128(null, tbNewValue.Text);
                    if (inf.valid)
                    {
                        if (inf.GTIN != "")
                            tbNewValue.Text = inf.GTIN;
                        else if (inf.GTINcontained != "")
                            tbNewValue.Text = inf.GTINcontained;
                    }
                }
                newEAN = tbNewValue.Text;
               DialogResult = DialogResult.OK;
            }
        }

        private void btnStorno_Click_1(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

    }
}
