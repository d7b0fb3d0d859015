using System;
using System.Collections;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Configuration.Install;

namespace Installer {
  [RunInstaller(true)]
  public class Installer1 : System.Configuration.Install.Installer {
    private Container components = null;
    private const string targetAssembly = "MouseWheelInput.exe";

    public Installer1() {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    public override void Install(IDictionary stateSaver) {
      string windir = Environment.ExpandEnvironmentVariables("%windir%");
      string fwpath = windir + @"\Microsoft.NET\Framework\v1.1.4322";

      string ipath =  Context.Parameters["assemblypath"];
      string path = ipath.Substring(0, ipath.ToLower().IndexOf("installer.dll")) + targetAssembly;

      if (Directory.Exists(fwpath)) {
        try
        {
          Process.Start(fwpath + @"\ngen.exe", "\"" + path + "\"");
        }
        catch (Exception) {}
      }
      base.Install(stateSaver);
    }
        
    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
    }
  }
}
