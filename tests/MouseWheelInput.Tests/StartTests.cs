using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MouseWheelInput.Tests
{
	public class StartTests
	{
		/// <summary>
		/// Pumps this thread's messages until done() is true or the seconds have passed.
		/// </summary>
		private static bool PumpUntil(Func<bool> done, int seconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done() && watch.Elapsed.TotalSeconds < seconds)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return done();
		}

		[Fact]
		public void VolumeControlRaisesHiddenWhenItsTimerRunsOut()
		{
			VolumeControl bar = new VolumeControl();
			bool hidden = false;
			bar.Hidden += delegate { hidden = true; };
			bar.Show();
			bar.Volume = 5;
			Assert.True(bar.Visible);
			Assert.True(PumpUntil(() => hidden, 15));
			Assert.False(bar.Visible);
		}

		[Fact]
		public void SplashFindsItsResourcesAndShows()
		{
			Splash splash = new Splash();
			Assert.Equal(splash.ClientSize, splash.BackgroundImage.Size);
			Assert.NotNull(splash.Icon);
			splash.Show();
			Assert.True(splash.Visible);
			Assert.True(PumpUntil(() => splash.Opacity >= 1, 5));
			splash.Close();
		}

		[Fact]
		public void ProgramRunsScriptAndEndsByItself()
		{
			string script = Path.GetTempFileName();
			File.WriteAllText(script, "VolumeControl.Volume = 12;\nMWIBridge.PowerMateSetBrightness(80);\n");
			ProcessStartInfo start = new ProcessStartInfo("mono",
				"\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MouseWheelInput.exe") + "\" \"" + script + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardError = true;
			using (Process program = Process.Start(start))
			{
				Assert.True(program.WaitForExit(30000));
				Assert.Equal(0, program.ExitCode);
				Assert.Contains("PowerMate: brightness 80", program.StandardError.ReadToEnd());
			}
		}
	}
}
