using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using MouseWheelInput.Interfaces;

namespace ConfigEditor
{
  /// <summary>
  /// ConfigEditor &lt;config.xml&gt; [caption=translation ...]: loads an application configuration,
  /// shows it in a PropertyGrid and saves it back when the window closes.
  /// </summary>
  public class ConfigEditor
  {
    [STAThread]
    public static int Main(string[] args)
    {
      if(args.Length == 0)
      {
        Console.WriteLine("usage: ConfigEditor <config.xml> [caption=translation ...]");
        return 2;
      }
      // The translator is keyed by the lower-case text that it replaces.
      Hashtable translator = new Hashtable();
      for(int i = 1; i < args.Length; i++)
      {
        string[] pair = args[i].Split(new char[] {'='}, 2);
        translator[pair[0].ToLower()] = pair[1];
      }

      string configFile = Path.GetFullPath(args[0]);
      SortedList appConfigs = new SortedList();
      AppConfig appConfig = AppConfigTools.AddAppConfig(configFile, new FileInfo(configFile).Directory, ref appConfigs, translator);
      if(appConfig == null)
      {
        Console.WriteLine("Cannot load " + configFile);
        return 1;
      }

      Form form = new Form();
      form.Text = appConfig.Name;
      form.ClientSize = new System.Drawing.Size(400, 500);
      PropertyGrid grid = new PropertyGrid();
      grid.Dock = DockStyle.Fill;
      // Mono's categorized view leaves out the "Menu" category, which shares its name with its
      // property; the alphabetical view lists the menu.
      grid.PropertySort = PropertySort.Alphabetical;
      grid.SelectedObject = appConfig;
      form.Controls.Add(grid);
      Application.Run(form);

      try
      {
        AppConfigTools.SaveAppConfig(configFile, appConfig);
      }
      catch(Exception e)
      {
        Console.WriteLine("Cannot save " + configFile + ": " + e.Message);
        return 1;
      }
      Console.WriteLine("Saved " + configFile);
      return 0;
    }
  }
}
