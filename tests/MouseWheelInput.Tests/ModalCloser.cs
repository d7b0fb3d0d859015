using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MouseWheelInput.Tests
{
	/// <summary>
	/// Closes each modal form (dialogs, message boxes) that opens on this thread while it lives,
	/// and keeps the closed forms for the test to look at.
	/// </summary>
	internal sealed class ModalCloser : IDisposable
	{
		public readonly List<Form> Closed = new List<Form>();
		private readonly Timer timer = new Timer();

		public ModalCloser()
		{
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form form in new List<Form>(GetModalForms()))
				{
					Closed.Add(form);
					form.Close();
				}
			};
			timer.Start();
		}

		private static IEnumerable<Form> GetModalForms()
		{
			foreach (Form form in Application.OpenForms)
				if (form.Modal)
					yield return form;
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}
}
