using System;
using System.Collections;
using System.IO;
using System.Configuration.Install;

namespace InstallerHost
{
  /// <summary>
  /// Does the setup host's part: hands Installer1 the path of Installer.dll and runs Install.
  /// </summary>
  public class InstallerHost {
    public static void Main(string[] args) {
      string assemblyPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Installer.dll");
      Installer.Installer1 installer = new Installer.Installer1();
      installer.Context = new InstallContext(null, new string[] { "assemblypath=" + assemblyPath });
      installer.Install(new Hashtable());
      Console.WriteLine("Install completed for " + assemblyPath);
    }
  }
}
