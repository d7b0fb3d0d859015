using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace MouseWheelInput.Tests
{
	public class InstallerTests
	{
		[Fact]
		public void InstallPrecompilesTheProgramOnlyWhenTheFrameworkFolderExists()
		{
			string windir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			string argsFile = Path.Combine(windir, "ngen-args.txt");
			Directory.CreateDirectory(windir);
			Environment.SetEnvironmentVariable("windir", windir);

			Install();
			Thread.Sleep(500);
			Assert.False(File.Exists(argsFile));

			string framework = Path.Combine(windir, "Microsoft.NET/Framework/v1.1.4322");
			Directory.CreateDirectory(framework);
			string ngen = Path.Combine(framework, "ngen.exe");
			File.WriteAllText(ngen, "#!/bin/sh\necho \"$@\" > " + argsFile + "\n");
			Process.Start("chmod", "+x " + ngen).WaitForExit();

			Install();
			for (int i = 0; i < 100 && !File.Exists(argsFile); i++)
				Thread.Sleep(100);
			Thread.Sleep(200);
			Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MouseWheelInput.exe"),
				File.ReadAllText(argsFile).Trim());
		}

		/// <summary>
		/// Does the setup host's part: Install with the path of Installer.dll in the output folder.
		/// </summary>
		private static void Install()
		{
			string assemblyPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Installer.dll");
			Installer.Installer1 installer = new Installer.Installer1();
			installer.Context = new InstallContext(null, new string[] { "assemblypath=" + assemblyPath });
			installer.Install(new Hashtable());
		}
	}
}
