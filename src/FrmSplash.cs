/*
 * A borderless, top-most splash form showing a stretched picture. When it loads, it places itself
 * using the scale and corner values from conf, shows itself, and grows a thin gray bar as a
 * blocking animation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace BraraRo
{
	public class FrmSplash : Form
	{
	
	private Configuration conf;

	public FrmSplash(Configuration conf)
		{
		InitializeComponent();
		this.conf = conf;
		conf.StopAnimation(this);
		conf.resizeFonts(this);
		}

		private void FrmSplash_Load(object sender, System.EventArgs e)
		{
		// The X offset is 0, so only conf.corner.X counts. Y is 50 scaled by ratio.Height: for
		// example, ratio.Height 1.5 and corner (0,20) give (0,95).
		this.Location = new Point( (int)(0*conf.ratio.Width) + conf.corner.X , (int)(50*conf.ratio.Height) + conf.corner.Y);	
		this.Visible = true;
		// Pumps pending messages so the form paints before the loop below holds the UI thread.
		Application.DoEvents();

		// Runs for about 120 × 15 ms, roughly 1.8 s. Refresh repaints each step because no
		// messages are processed meanwhile. The final width is 238 × ratio.Width, which is 238 px
		// at ratio 1, inside the 240-px form.
		for (int i=0;i<120;i++)
			{
			pnlSplash.Size = new System.Drawing.Size((int)(2 * i*conf.ratio.Width), 2);
			pnlSplash.Refresh();
			System.Threading.Thread.Sleep(15);
			}
		}

			#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		private System.Windows.Forms.Panel pnlSplash;
		private System.Windows.Forms.PictureBox pictureBox1;


			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSplash));
				this.pnlSplash = new System.Windows.Forms.Panel();
				this.pictureBox1 = new System.Windows.Forms.PictureBox();
				this.SuspendLayout();
				// 
				// pnlSplash
				// 
				this.pnlSplash.BackColor = System.Drawing.Color.DarkGray;
				this.pnlSplash.Location = new System.Drawing.Point(0, 119);
				this.pnlSplash.Name = "pnlSplash";
				this.pnlSplash.Size = new System.Drawing.Size(0, 2);
				// 
				// pictureBox1
				// 
				this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
				this.pictureBox1.Location = new System.Drawing.Point(0, 0);
				this.pictureBox1.Name = "pictureBox1";
				this.pictureBox1.Size = new System.Drawing.Size(240, 161);
				this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
				// 
				// FrmSplash
				// 
				this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
				this.BackColor = System.Drawing.Color.White;
				this.ClientSize = new System.Drawing.Size(240, 165);
				this.ControlBox = false;
				this.Controls.Add(this.pnlSplash);
				this.Controls.Add(this.pictureBox1);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
				this.Location = new System.Drawing.Point(10, 97);
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "FrmSplash";
				this.TopMost = true;
				this.Load += new System.EventHandler(this.FrmSplash_Load);
				this.ResumeLayout(false);

			}
			#endregion

		}

}
