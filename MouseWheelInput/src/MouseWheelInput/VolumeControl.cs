/*
 * Shows a volume level as a borderless bar of 20 segments that hides itself. Each Volume set
 * repaints the bar and restarts a 5000 ms timer. When the timer fires, HideForm steps the opacity
 * down, hides the form and raises Hidden. The stored Opacity value is the level Show restores and
 * the level HideForm starts from.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel; 
using System.Drawing.Drawing2D;

namespace MouseWheelInput
{
	/// <summary>
	/// Displays the volume level as a bar of segments.
	/// </summary>
	public class VolumeControl : System.Windows.Forms.Form
	{
		public event EventHandler Hidden;
		private System.Drawing.Color contourColor;
		private int volume = 0;
		private double opacity = 1.0;

		private System.Windows.Forms.Timer timerHide;
		private System.ComponentModel.IContainer components;

		public VolumeControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Double buffering keeps the bar from flickering when a Volume change repaints it.
			SetStyle(ControlStyles.DoubleBuffer, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x08000000;
				cp.ExStyle |= 0x00000008;
				return cp;
			}

		}//createparams

		public System.Drawing.Color ContourColor
		{
			get { return contourColor; }
			set { contourColor = value; }
		}

		public int Volume
		{
			get { return volume; }
			set
			{
				volume = value;
				RestartHideTimer();
				Invalidate();
			}
		}

		/// <summary>
		/// Hides Form.Opacity, so the designer's 0.75 lands in the field. Show and HideForm read
		/// that field rather than the live form value.
		/// </summary>
		public double Opacity
		{
			get { return opacity; }
			set
			{
				opacity = value;
				base.Opacity = opacity;
			}
		}

		public void Show()
		{
			base.Show();
			base.Opacity = opacity;
			RestartHideTimer();
		}

		public void HideForm()
		{
			// With opacity 0.75 the steps are 0.75, 0.65 … 0.15: seven steps of 5 ms each, and the
			// loop holds the calling thread meanwhile.
			for(double i = opacity; i >= 0.1; i -= 0.1)
			{
				base.Opacity = i;
				System.Threading.Thread.Sleep(5);
			}
			base.Hide();

			if(Hidden != null) Hidden(this, new EventArgs());
		}

		private void RestartHideTimer()
		{
			// restart timer
			timerHide.Stop();
			timerHide.Start();
		}

		private void timerHide_Tick(object sender, System.EventArgs e)
		{
			// Stopped first so one tick leads to one hide; a later Volume set or Show starts the
			// timer again.
			timerHide.Stop();
			HideForm();
		}

		private void VolumeControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			SolidBrush sb = new SolidBrush(ForeColor);
			Pen p = new Pen(sb, 3);
			Pen pc = new Pen(ContourColor, 1);
			int w = Width / 20;

			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			// A segment is filled when volume >= i, so volume 0 fills one segment, 5 fills six,
			// and 19 or more fills all 20. Unfilled segments get an inset 3-pixel outline. With
			// Width 300, each segment is 15 pixels wide.
			for(int i = 0; i < 20; i++)
			{
				if(volume >= i)
				{
					e.Graphics.FillRectangle(sb, 1 + i*w, 1, w-2, Height-2);
				}
				else
				{
					e.Graphics.DrawRectangle(p, 2 + i*w, 2, w-4, Height-4);
				}            

				e.Graphics.DrawRectangle(pc, 1 + i*w, 1, w-2, Height-2);
			}

			sb.Dispose();
			p.Dispose();
			pc.Dispose();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timerHide = new System.Windows.Forms.Timer(this.components);
			// 
			// timerHide
			// 
			this.timerHide.Interval = 5000;
			this.timerHide.Tick += new System.EventHandler(this.timerHide_Tick);
			// 
			// VolumeControl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(300, 40);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VolumeControl";
			this.Opacity = 0.75;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "VolumeControl";
			this.TransparencyKey = System.Drawing.SystemColors.Control;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.VolumeControl_Paint);

		}
		#endregion
	}
}
