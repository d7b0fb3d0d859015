using System;
using System.Diagnostics;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace MouseWheelInput.Interfaces
{
  /// <summary>
  /// Describes a MWI configuration.
  /// </summary>
	[XmlRootAttribute("AppConfig")]
  public class AppConfig
  {
    private string			name					    = null;
    private string			imageString       = null;
    private zBitmap     image             = null;
    private AppPathSetting    appPath       = null;
    private AppMenuItem[]     menu          = null;
    private int             index         = -1;
    private bool            enabled       = true;
    private int             lastSelectedItem = -1;
    private bool            isDirty       = false;
    private SpecialFunction special       = SpecialFunction.None;
    private int             id            = -1;
    private string          configPath    = null;

    public AppConfig()
    {
    }

    /// <summary>
    /// Sets the name for this definition
    /// </summary>
    [DescriptionAttribute("Defines the display name for this application configuration."), 
    CategoryAttribute("Basic")]
    public string Name
    {
      get { return name; }
      set { name = value; }
    }
    
    /// <summary>
    /// Sets the file name for the icon
    /// </summary>
    [BrowsableAttribute(false)]
    public string Image
    {
      // This string is what XML stores; Symbol is rebuilt from it on load.
      get { return imageString; }
      set { imageString = value; }
    }
    
    /// <summary>
    /// Sets the symbol to be displayed in the AppControl window.
    /// </summary>
    [DescriptionAttribute("Defines the symbol to be displayed in the AppControl window."), 
    CategoryAttribute("Basic"),
    XmlIgnore,
    Editor(typeof(BitmapEditor), typeof(UITypeEditor))]
    public zBitmap Symbol
    {
      get { return image; }
      set 
      {
        image = value;
        // Reads value.FileName before anything else, so assigning null throws; Image is kept in
        // step so the XML keeps the file name.
        imageString = value.FileName;
      }
    }

    /// <summary>
    /// Sets the settings for the executable
    /// </summary>
    [CategoryAttribute("Basic"), 
    TypeConverter(typeof(AppControlPropertiesConverter))]
    public AppPathSetting AppPath 
    {
      get { return appPath; }
      set 
      {
        appPath = value;
        // Macros are expanded in place on the object passed in, so a later save writes the
        // expanded paths, not the %...% form.
        appPath.ExePath = ParseMacros(appPath.ExePath);
        appPath.WorkingDirectory = ParseMacros(appPath.WorkingDirectory);
      }
    }
    
    /// <summary>
    /// Sets the AppMenuItem[] property of this config
    /// </summary>
    [XmlArray(ElementName = "Menu"), 
    XmlArrayItem(ElementName = "MenuItem", Type = typeof(AppMenuItem)),
    CategoryAttribute("Menu")]
    public AppMenuItem[] Menu
    {
      get { return menu; }
      set { menu = value; }
    }

    /// <summary>
    /// Sets the index property for this config
    /// </summary>
    [DescriptionAttribute("Sets the index (position) for this definition."), 
    CategoryAttribute("Basic")]
    public int Index
    {
      get { return index; }
      set { index = value; }
    }

		/// <summary>
		/// Sets the Id property for this config
		/// </summary>
		[CategoryAttribute("Basic"), 
    DescriptionAttribute("Sets the id for this definition.")]
		public int Id
		{
			get { return id; }
			set { id = value; }
		}

    /// <summary>
    /// Sets whether this configuration is to be loaded at startup or not
    /// </summary>
    [DescriptionAttribute("Defines whether this configuration will be loaded at startup ort not."), 
    CategoryAttribute("Basic")]
    public bool Enabled
    {
      get { return enabled; }
      set { enabled = value; }
    }

    /// <summary>
    /// Path where the configuration is read from
    /// </summary>
    [BrowsableAttribute(false), XmlIgnore]
    public string ConfigPath
    {
      get { return configPath; }
      // Setting this runs ParseMacros, so a value with an unknown %...% shows a message box and
      // is stored unchanged.
      set { configPath = ParseMacros(value); }
    }

    /// <summary>
    /// returns last selected item
    /// to allow the user interface to open the config up at the user's
    /// previous selection
    /// </summary>
    [BrowsableAttribute(false), XmlIgnore]
    public int LastSelectedItem
    {
      get { return lastSelectedItem; }
      set { lastSelectedItem = value; }
    }

    /// <summary>
    /// a flag to indicate if there is any unsaved stuff in this config
    /// </summary>
    [BrowsableAttribute(false), XmlIgnore]
    public bool IsDirty
    {
      get { return isDirty; }
      set { isDirty = value; }
    }

    /// <summary>
    /// Sets the Special property of this config
    /// </summary>
    [DescriptionAttribute("Defines whether this application will have a special meaning."), 
    CategoryAttribute("Basic")]
    public SpecialFunction Special 
    {
      get { return special; }
      set { special = value; }
    }
    
    #region private methods

    /// <summary>
    /// just resolve environment variables
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private string ParseMacros(string path)
    {
      if( path == null ) return null;
      int start;
      int end;
      string macroname = null;
      string macrobody = null;
      if(path.IndexOf("%") != -1)		//found possible macro
      {
        try
        {
          start = path.IndexOf("%") + 1;
          // With a single "%" this gives -1, so Substring throws and lands in the catch below.
          end = path.IndexOf("%", start);
          macroname = path.Substring(start, end - start);
          // Only the first %...% pair is resolved, and only when its name parses as an
          // Environment.SpecialFolder member; "%ProgramFiles%\x" becomes the folder path plus
          // "\x".
          macrobody = Environment.GetFolderPath((Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), macroname));
          return path.Replace("%" + macroname + "%", macrobody);
        }
        catch(Exception)
        {
          MessageBox.Show(
            "Macro %"+macroname+"% could not be resolved!",
            "Error in configuration", 
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
          // On failure the caller receives the path unchanged, so a later save keeps it.
          return path;
        }
      }
      else return path;
    }
    #endregion private methods
  }

  /// <summary>
  /// Describes the path of the executable and its working directory.
  /// </summary>
	[XmlRootAttribute("AppPath")]
  public class AppPathSetting
  {
    private string path               = null;
    private string arguments          = null;
    private string workingDirectory   = null;

    public AppPathSetting()
    {
    }

    /// <summary>
    /// To string override
    /// </summary>
    public override string ToString()
    {
      return path;
    }

    /// <summary>
    /// Sets/gets the path to start
    /// </summary>
    [EditorAttribute(typeof(FileNameEditor), typeof(UITypeEditor)),
    XmlAttributeAttribute("executable"), 
    DescriptionAttribute("Defines the path and the filename of the executable.")]
    public string ExePath
    {
      get { return path; }
      set { path = value; }
    }

    /// <summary>
    /// Sets/gets optional arguments [Default: null]
    /// </summary>
    [XmlAttributeAttribute("arguments"), 
    DescriptionAttribute("Defines the optional arguments for the executable.\nSet this to  $param$  to use the content of the Param attribute of the current AppMenuItem as an argument passed to the executable.")]
    public string Arguments
    {
      get { return arguments; }
      set { arguments = value; }
    }

    /// <summary>
    /// Sets/gets absolute path to start in.
    /// </summary>
    [XmlAttributeAttribute("workingDirectory"), 
    EditorAttribute(typeof(FolderNameEditor), typeof(UITypeEditor)), 
    DescriptionAttribute("Defines the path that will be set as the working directory.")]
    public string WorkingDirectory
    {
      get { return workingDirectory; }
      set { workingDirectory = value; }
    }
  }

  /// <summary>
  /// Helper methods for loading, setting up and saving AppConfigs.
  /// </summary>
  public class AppConfigTools
	{
		public AppConfigTools()
		{
		}

    /// <summary>
    /// Loads appConfig from configFile, parses icons and symbols, addes AppConfig to appConfigs
    /// a sorted list containing AppConfigs sorted by config.Name. Function returns the loaded 
    /// AppConfig for further use.
    /// appConfigs can be "null", <code>appConfigs</code> sorted by <code>Name</code> of the 
    /// AppConfig.
    /// </summary>
    /// <param name="configFile"></param>
    /// <param name="dirInfo"></param>
    /// <param name="appConfigs"></param>
    /// <param name="translator"></param>
    public static AppConfig AddAppConfig(
      string configFile, 
      DirectoryInfo dirInfo,
      ref SortedList appConfigs,
      Hashtable translator)
    {
      AppConfig appConfig = LoadAppConfig(configFile);
      if(appConfig != null)
      {
        // ConfigPath ends with a backslash so relative image names can be appended to it directly.
        appConfig.ConfigPath = dirInfo.FullName + @"\";
        string imageString = null;
        // A name shorter than two characters cannot be tested for a drive colon or a leading
        // backslash, so it is used unchanged.
        if(appConfig.Image == null || appConfig.Image.Length < 2)
          imageString = appConfig.Image;
        else if(appConfig.Image.Substring(1, 1) != ":" && appConfig.Image.Substring(1, 1) != @"\")			//no absolute path
          imageString = appConfig.ConfigPath + appConfig.Image;
        else imageString = appConfig.Image; // is absolute path
        // Assigning Symbol rewrites Image with the resolved path, so the config is marked clean
        // right after.
        appConfig.Symbol = new zBitmap(imageString);
        appConfig.IsDirty = false;

        // A config without a Name is not translated; the translator is keyed by lower-case text
        // and its values replace the name.
        if(appConfig.Name != null && translator.ContainsKey(appConfig.Name.ToLower()))
          appConfig.Name = translator[appConfig.Name.ToLower()].ToString();

        SetupMenuItems(appConfig, translator);

        try
        {
          // Disabled configs are loaded and returned but not added to the list.
          if( appConfigs != null && appConfig.Enabled)
          {
            // Indexed configs get key Index+10000 (index 5 gives "10005"), so they sort as text
            // before most names; a duplicate key throws and is reported below.
            if(appConfig.Index != -1)
              appConfigs.Add((appConfig.Index + 10000).ToString(), appConfig);
            else
              appConfigs.Add(appConfig.Name, appConfig);
          }
        }
        catch(Exception)
        {
          MessageBox.Show(
            string.Format("Adding the configuration for\n   {0}\nhas failed!\nPlease check whether two configurations\nmay have the same name.", appConfig.ConfigPath),
            "Config processing");
        }
        return appConfig;
      }
      else
        return null;
    }

    /// <summary>
    /// Fills references to images into the AppMenuItems by loading them.
    /// </summary>
    /// <param name="appConfig"></param>
    /// <param name="translator"></param>
    public static void SetupMenuItems(AppConfig appConfig, Hashtable translator)
    {
      string imageString;
      // A config without a Menu has no items; every Caption must be non-null here, or this throws.
      if(appConfig.Menu == null) return;
      foreach(AppMenuItem menuItem in appConfig.Menu)
      {
        if(translator.ContainsKey(menuItem.Caption.ToLower()))
          menuItem.Caption = translator[menuItem.Caption.ToLower()].ToString();

        if(menuItem.BackgroundImage != null && menuItem.BackgroundImage != "")
        {
          // A one-character name makes Substring(1, 1) throw.
          if(menuItem.BackgroundImage.Substring(1, 1) != ":" && menuItem.BackgroundImage.Substring(1, 1) != @"\")		//no absolute path
            imageString = appConfig.ConfigPath + menuItem.BackgroundImage;
          else imageString = menuItem.BackgroundImage;	// is absolute path
          menuItem.BackImage = new zBitmap(imageString);
        }
        if(menuItem.Image != null && menuItem.Image != "")
        {
          if(menuItem.Image.Substring(1, 1) != ":" && menuItem.Image.Substring(1, 1) != @"\")		//no absolute path
            imageString = appConfig.ConfigPath + menuItem.Image;
          else imageString = menuItem.Image;	// is absolute path
          menuItem.Symbol = new zBitmap(imageString);
        }
      }
    }

    /// <summary>
    /// Returns AppConfig stored in XML stored in configFile
    /// </summary>
    /// <param name="configFile"></param>
    /// <returns></returns>
    public static AppConfig LoadAppConfig(string configFile)
    {
      try
      {
        XmlSerializer deserializer = new XmlSerializer(typeof(AppConfig));
        XmlReaderSettings readerSettings = new XmlReaderSettings();
        // DTDs are refused and no external resources are resolved while reading the file.
        readerSettings.DtdProcessing = DtdProcessing.Prohibit;
        readerSettings.XmlResolver = null;
        // Both readers are closed on success and on failure.
        using(StreamReader streamReader = new StreamReader(configFile))
        using(XmlReader xmlReader = XmlReader.Create(streamReader, readerSettings))
        {
          return (AppConfig)deserializer.Deserialize(xmlReader);
        }
      }
      catch(Exception e)
      {
        Debug.WriteLine("Exception in LoadAppConfig(): " + e.ToString());
        // Any failure, including a missing file or bad XML, yields null.
        return null;
      }
    }

    /// <summary>
    /// Saves the appConfig to configFile; throws when it cannot be written.
    /// </summary>
    /// <param name="configFile"></param>
    /// <param name="appConfig"></param>
    public static void SaveAppConfig(string configFile, AppConfig appConfig)
    {
      try
      {
        XmlSerializer serializer = new XmlSerializer(typeof(AppConfig));
        // The file is truncated on open, so a failing serialize can leave it partly written;
        // the writer is closed either way.
        using(StreamWriter streamWriter = new StreamWriter(configFile))
        {
          serializer.Serialize(streamWriter, appConfig);
        }
      }
      catch(Exception e)
      {
        Debug.WriteLine("Exception in SaveAppConfig(): " + e.ToString());
        // The caller learns that the config was not saved.
        throw;
      }
    }
  }
}
