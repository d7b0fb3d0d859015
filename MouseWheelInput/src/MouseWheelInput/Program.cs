using System;
using System.Windows.Forms;
using VsaScriptionHost;

namespace MouseWheelInput
{
	/// <summary>
	/// Starts the program: the splash, the volume bar with the PowerMate bridge, and the script
	/// named by the first argument.
	/// </summary>
	public class Program
	{
		private static VolumeControl volumeControl = null;

		[STAThread]
		public static void Main(string[] args)
		{
			Splash splash = new Splash();
			splash.Show();

			volumeControl = new VolumeControl();
			volumeControl.Hidden += new EventHandler(volumeControl_Hidden);
			MWIBridge.PowerMateInitialize(volumeControl.Handle);

			VsaScriptingHost scriptingHost = new VsaScriptingHost(ScriptingEngine.JScript,
				"MouseWheelInput://Script", "MouseWheelInput", false);
			scriptingHost.RetrieveScriptingObject +=
				new VsaScriptingHost.RetrieveScriptingObjectHandler(scriptingHost_RetrieveScriptingObject);
			scriptingHost.Init();
			if (args.Length > 0)
				scriptingHost.Execute(args[0]);

			volumeControl.Show();
			Application.Run();
		}

		/// <summary>
		/// Hands scripts the volume bar as "VolumeControl" and the PowerMate bridge as "MWIBridge".
		/// </summary>
		private static void scriptingHost_RetrieveScriptingObject(int id, out object newObject, out string name)
		{
			newObject = null;
			name = null;
			if (id == 0)
			{
				newObject = volumeControl;
				name = "VolumeControl";
			}
			else if (id == 1)
			{
				newObject = new MWIBridge();
				name = "MWIBridge";
			}
		}

		private static void volumeControl_Hidden(object sender, EventArgs e)
		{
			Application.Exit();
		}
	}
}
