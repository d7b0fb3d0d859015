using System;
using System.IO;
using System.Linq;
using VsaScripting;
using VsaScriptionHost;
using Xunit;

namespace MouseWheelInput.Tests
{
	public class ScriptingHostTests
	{
		/// <summary>
		/// An object that the program hands to scripts.
		/// </summary>
		public class Target
		{
			public int Level { get; set; }
			public string Caption { get; set; }
		}

		private readonly Target target = new Target();

		private VsaScriptingHost CreateHost()
		{
			VsaScriptingHost host = new VsaScriptingHost(ScriptingEngine.JScript, "Test://Script", "Test", false);
			host.RetrieveScriptingObject += delegate(int id, out object newObject, out string name)
			{
				newObject = id == 0 ? target : null;
				name = id == 0 ? "Target" : null;
			};
			host.Init();
			return host;
		}

		private static string ScriptFile(string text)
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, text);
			return file;
		}

		[Fact]
		public void ScriptChangesHandedOverObjectAndRunsAgain()
		{
			VsaScriptingHost host = CreateHost();
			Assert.True(host.Execute(ScriptFile("Target.Level = 7;\nTarget.Caption = ScriptingHost.GetType().Name;")));
			Assert.Equal(7, target.Level);
			Assert.Equal("VsaScriptingHost", target.Caption);

			Assert.True(host.Execute(ScriptFile("Target.Level = Target.Level * 2;")));
			Assert.Equal(14, target.Level);
		}

		[Fact]
		public void SyntaxErrorReachesOnCompilerErrorAndExecuteFails()
		{
			VsaScriptingHost host = CreateHost();
			using (ModalCloser closer = new ModalCloser())
			{
				Assert.False(host.Execute(ScriptFile("Target.Level = 1;\nTarget.Level = ;\n")));
				ScriptingErrorDialog dialog = closer.Closed.OfType<ScriptingErrorDialog>().Single();
				Assert.Equal(2, dialog.Error.Line);
				Assert.Equal("Target.Level = ;", dialog.Error.LineText);
			}
			Assert.Equal(0, target.Level);
		}

		[Fact]
		public void RuntimeErrorMakesExecuteFail()
		{
			VsaScriptingHost host = CreateHost();
			using (ModalCloser closer = new ModalCloser())
			{
				Assert.False(host.Execute(ScriptFile("Target.Level = 3;\nundefinedFunction();")));
				Assert.Single(closer.Closed);
			}
			Assert.Equal(3, target.Level);
		}
	}
}
