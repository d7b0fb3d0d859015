using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace MouseWheelInput
{
	/// <summary>
	/// Displays splash screen with fade out effect
	/// </summary>
	public class Splash : System.Windows.Forms.Form
	{
		/// <summary>
		/// Both timers fire once (period -1); each fade tick re-arms timerFade with Change, so a
		/// step follows only after the previous one has finished.
		/// </summary>
		private System.Threading.Timer timerHide = null;
		private System.Threading.Timer timerFade = null;

		private string copyright = "© 2005-2006 by Jordan Blake. Based on the ManagedHook code of Sam Porter.";
		private bool fadeIn = true;
		
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor
		/// </summary>
		public Splash()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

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

		#region Windows Form Designer generated code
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();

			System.Resources.ResourceManager resources = 
				new System.Resources.ResourceManager(typeof(Splash));
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 11);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(496, 68);
			this.ControlBox = false;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Splash";
			this.Opacity = 0.1;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Splash";
			this.TopMost = true;
			this.TransparencyKey = System.Drawing.SystemColors.Control;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Splash_Paint);

		}
		#endregion

		/// <summary>
		/// Show Splash form
		/// </summary>
		public void Show()
		{
			// Any exception is caught and discarded, so a failed show never reaches the caller.
			try
			{
				base.Show();
				// Invalidate plus DoEvents paints the form once before the fade starts, so the
				// first visible frame already shows the text.
				this.Invalidate();
				Application.DoEvents();

				fadeIn = true;
				// Opacity starts at 0.1 from the designer and rises by 0.1 every 50 ms, so it is
				// fully opaque after about nine ticks (about 450 ms).
				timerFade = new System.Threading.Timer(
					new TimerCallback(timerFade_Tick), null, 50, -1);
			}
			catch(Exception exc)
			{
				exc.GetType();
			}
		}//Show

		/// <summary>
		/// Hide Splash form
		/// </summary>
		public void Hide()
		{
			try
			{
				fadeIn = false;
				// This replaces timerFade with a new timer that counts opacity down from its
				// current value.
				timerFade = new System.Threading.Timer(new TimerCallback(timerFade_Tick), null, 50, -1);
			}
			catch(Exception exc)
			{
				exc.GetType();
			}
		}//Hide
		
		/// <summary>
		/// Hide Splash form
		/// </summary>
		/// <param name="state">Timer state</param>
		private void timerHide_Tick(object state)
		{
			// Runs on a thread-pool thread 3000 ms after the fade-in completes.
			Hide();
		}//timerHide_Tick

		private void Splash_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			using(SolidBrush brush = new SolidBrush(ForeColor))
			using(Pen pen = new Pen(ForeColor, 1))
			{
				// paint copyright text
				e.Graphics.DrawString(copyright, Font, brush, 4, 4);
				// draw contour
				e.Graphics.DrawRectangle(pen, 0, 0, Width-1, Height-1);
			}
		}//Splash_Paint

		/// <summary>
		/// Get image embedded to the assembly
		/// </summary>
		/// <param name="resourceName">Name of the resource with suffix</param>
		/// <returns>Image</returns>
		private System.Drawing.Image GetEmbeddedImage(string resourceName) {
			// The resource name is prefixed with the namespace, e.g. "logo.png" becomes
			// "MouseWheelInput.logo.png". A missing resource returns null.
			System.IO.Stream stream = System.Reflection.Assembly.GetEntryAssembly(
				). GetManifestResourceStream("MouseWheelInput." + resourceName);
			if(stream == null) return null;
			// Image.FromStream needs the stream kept open for the image's lifetime, so it is not
			// disposed here.
			return System.Drawing.Image.FromStream(stream);
		}
		
		private void timerFade_Tick(object state)
		{
			// The timer calls back on a thread-pool thread; the form is changed on its own thread.
			if(InvokeRequired)
			{
				BeginInvoke(new TimerCallback(timerFade_Tick), state);
				return;
			}
			try
			{
				if(fadeIn)
				{
					// fade in
					if(Opacity < 1)
					{
						Opacity += 0.1;
						// Re-arm for the next 0.1 step.
						timerFade.Change(50, -1);
					}
					else
					{
						// stop fade timer
						timerFade.Dispose();
						timerFade = null;

						// initiate fade out
						timerHide = new System.Threading.Timer(
							new TimerCallback(timerHide_Tick), null, 3000, -1);
					}
				}
				else
				{
					// fade out
					if(Opacity > 0.1)
					{
						Opacity -= 0.1;
						timerFade.Change(50, -1);
					}
					else
					{
						// hide splash
						timerFade.Dispose();
						timerFade = null;

						// base.Hide is used because this class's own Hide would start another
						// fade-out.
						base.Hide();
					}
				}
			}
			catch(Exception exc)
			{
				exc.GetType();
			}
		}
	}//class Splash
}//namespace
