namespace VsaScripting {
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.Vsa;

	/// <summary>
	/// Shows a script's compile error: where it is, the line's text and the description.
	/// </summary>
	public class ScriptingErrorDialog : Form {
		private Label labelError = new Label();
		private Button buttonOk = new Button();
		private IVsaError error = null;

		public ScriptingErrorDialog()
		{
			labelError.Location = new Point(8, 8);
			labelError.Size = new Size(384, 112);
			buttonOk.Text = "OK";
			buttonOk.DialogResult = DialogResult.OK;
			buttonOk.Location = new Point(317, 128);

			this.AcceptButton = buttonOk;
			this.ClientSize = new Size(400, 160);
			this.Controls.Add(labelError);
			this.Controls.Add(buttonOk);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Script error";
		}

		public IVsaError Error
		{
			get { return error; }
			set
			{
				error = value;
				labelError.Text = string.Format("{0}, line {1}, column {2}:\n\n{3}\n\n{4}",
					error.SourceMoniker, error.Line, error.StartColumn, error.LineText, error.Description);
			}
		}
	}
}
