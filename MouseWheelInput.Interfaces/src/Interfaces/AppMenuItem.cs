using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;

namespace MouseWheelInput.Interfaces
{
  /// <summary>
  /// Describes an AppMenuItem.
  /// </summary>
	[XmlRootAttribute("MenuItem")]
	public class AppMenuItem
	{
    private int             id;
    private string          backgroundImage;
    private string          image             = null;
    private string          caption           = null;
    private AppItemAction   action            = AppItemAction.None;
    private string          param             = null;
    private string          processName       = null;
    private string          windowCaption     = null;
    private zBitmap         backImage         = null;
    private zBitmap         symbol            = null;
    private IntPtr          handle            = IntPtr.Zero;
    private Icon            icon              = null;
    private bool            useIcon           = false;
    
    public AppMenuItem()
    {}

    public AppMenuItem(
      int id, 
      AppItemAction action, 
      string backgroundImage,
      string image, 
      string caption, 
      string processName, 
      string windowCaption)
    {
      this.Id				= id;
      this.Action			= action;
      this.BackgroundImage= backgroundImage;
      this.Image			= image;
      this.Caption		= caption;
      this.ProcessName	= processName;
      this.WindowCaption	= windowCaption;
    }

    /// <summary>
    /// Sets the Id property for this config
    /// </summary>
		[XmlAttributeAttribute("id")]
		public int Id
		{
			get { return id; }
			set { id = value; }
		}
    
    /// <summary>
    /// Gets/sets the BackImage
    /// </summary>
    [XmlIgnore, 
    DescriptionAttribute("Defines the background image of the menu item."), 
    Editor(typeof(BitmapEditor), typeof(UITypeEditor)), 
    CategoryAttribute("Appearance")]
    public zBitmap BackImage
    {
      get { return backImage; }
      set 
      { 
        backImage = value;
        // Reads value.FileName first, so null throws; BackgroundImage is updated so the XML keeps
        // the path.
        backgroundImage = value.FileName;
      }
    }

    /// <summary>
    /// Sets the image property for this config
    /// </summary>
    [BrowsableAttribute(false)]
    [XmlAttributeAttribute("backgroundImage")]
    public string BackgroundImage
    {
      get { return backgroundImage; }
      set { backgroundImage = value; }
    }

    /// <summary>
    /// Sets the symbol to be displayed in the sub menu.
    /// </summary>
    [DescriptionAttribute("Defines the symbol (icon) of this menu item."),
    CategoryAttribute("Appearance"),
    XmlIgnore,
    Editor(typeof(BitmapEditor), typeof(UITypeEditor))]
    public zBitmap Symbol
    {
      get { return symbol; }
      set 
      {
        symbol = value;
        // Keeps the serialized image attribute in step with the picked bitmap.
        image = value.FileName;
      }
    }

    /// <summary>
    /// Sets the image
    /// </summary>
    [XmlIgnore, 
    BrowsableAttribute(false)]
    public System.Drawing.Icon Icon
    {
      get { return this.icon; }
      set { this.icon = value; }
    }
    
    /// <summary>
    /// If set to "true" the icon will be used istead of the image.
    /// </summary>
    [XmlIgnore, 
    BrowsableAttribute(false)]
    public bool UseIcon
    {
      get { return this.useIcon; }
      set { this.useIcon = value; }
    }
    
    /// <summary>
    /// Sets the image property for this config
    /// </summary>
    [XmlAttributeAttribute("image"),
    BrowsableAttribute(false)]
    public string Image
    {
      get { return this.image; }
      set { this.image = value; }
    }

    /// <summary>
    /// Sets the name for this definition
    /// </summary>
    [XmlAttributeAttribute("caption"), 
    DescriptionAttribute("Defines the text of this menu item.")]
    public string Caption
    {
      get { return caption; }
      set { caption = value; }
    }

    /// <summary>
    /// Sets the Action property
    /// </summary>
    [DescriptionAttribute("Defines what action is to be taken on click."), 
    XmlAttributeAttribute("action")]
    public AppItemAction Action
    {
      get { return action; }
      set { action = value; }
    }
    /// <summary>
    /// Sets the Action param
    /// </summary>
    [XmlAttributeAttribute("param"), 
    DescriptionAttribute("Defines additional parameters for Action.")]
    public string Param
    {
      get { return param; }
      set { param = value; }
    }
    /// <summary>
    /// Sets the processName
    /// </summary>
    [DescriptionAttribute("Defines the name of the process (as it appears in Taskmanager)."), 
    XmlAttributeAttribute("processName")]
    public string ProcessName
    {
      get { return processName; }
      set { processName = value; }
    }
    /// <summary>
    /// Sets the windowCaption
    /// </summary>
    [XmlAttributeAttribute("windowCaption"), 
    DescriptionAttribute("Defines the name of the window if ProcessName is not available.")]
    public string WindowCaption
    {
      get { return windowCaption; }
      set { windowCaption = value; }
    }

		/// <summary>
		/// Gets/sets the windows handle of the application that is executed by this menu item.
		/// </summary>
		[BrowsableAttribute(false), XmlIgnore]
    public IntPtr Handle
    {
      get { return handle; }
      set { handle = value; }
    }

    /// <summary>
    /// Returns the caption for this menu item.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      // The id is added so items with equal captions are still distinguishable in the grid.
      return caption+"  [id="+id+"]";
    }
  }
}
