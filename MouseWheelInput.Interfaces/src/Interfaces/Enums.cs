namespace MouseWheelInput.Interfaces
{
  /// <summary>
  /// Used in AppMenuItem.
  /// </summary>
  public enum AppItemAction
  {
    //default
    None = 0,
    //-------- some predefined actions ---------
    Open,   // executes ItemPath in ItemParam
    /// <summary>
    /// Members are numbered from 0 in this order, and the WheelItemAction values depend on it, so
    /// new members belong at the end only.
    /// </summary>
    OpenOnce, // executes ItemPath in ItemParam only if not active
    Close,	// sends a WM_CLOSE message
    Kill,		// kill a task
    Show,		// shows a hidden task
    //-------- some special stuff -------------
    // This allows to cover most possible actions by your application.
    SendMessage,	// Sends a windows message (normal send)
    PostMessage,	// Posts a windows message (through message queue)
    SendCopyData,	// send a WM_COPYDATA message, param: DataString
    SendFCCMessage,// send an FCC message, param: DataString
    SendKey,		  // send a series of key press events to the selected
    ConfigureMe,  // opens configuration dialog
    RunScript,    // runs a batch file
    SwitchConfig, // switches to another configulation a multi config setup
    //--- Emults ---
    // allows you to emulate the actions provided by WheelItemAction and WheelItemEmulate
    // for AppControl
    SendMouseClick, //Emulates mouse click. See WheelItemEmuAction.SendMouseClick
    ToggleMute,     // Reverses the Mute setting of the volume control
    ConfigureMWI,   // opens settings dialog of MWI
  }
  
  /// <summary>
  /// Used in the CustomAction structure in the config file to store a
  /// custom action in the wheel events
  /// </summary>
	public enum WheelItemAction
	{
		None = 0,
		/// <summary>
		/// These values match the AppItemAction members of the same names (SendMessage is 6 there
		/// too), so the two can be cast between each other.
		/// </summary>
		SendMessage = 6,// Sends a windows message (normal send)
		PostMessage,	// Posts a windows message (through message queue)
		SendCopyData,	// send a WM_COPYDATA message, param: DataString
		SendFCCMessage,// send an FCC message, param: DataString
		/// <summary>
		/// Explicit values keep this in line with AppItemAction; 11 (ConfigureMe) has no member
		/// here.
		/// </summary>
		SendKey = 10,	// send a series of key press events to the selected
        /// <summary>
        /// 12 matches AppItemAction.RunScript.
        /// </summary>
        RunScript = 12 // runs a batch file
    }

  /// <summary>
  /// LogEntryType as defined by the logger
  /// </summary>
  public enum LogCategory
  {
    /// <summary>
    /// Warning is 0, so a default-valued LogCategory means Warning, not Debug.
    /// </summary>
    Warning,
    Error,
    FatalError,
    Debug
  }

  /// <summary>
  /// Use this for making MWI do special thinks spezific to a configuration.
  /// e.g. instead of making 1000+ XML files for tasklists, use one set of images 
  /// chose <code>SpecialFunction.Tasklist</code> and your config will behave
  /// exactly like MWIs tasklist.
  /// </summary>
  public enum SpecialFunction
  {
    /// <summary>
    /// No special function
    /// </summary>
    None,
    /// <summary>
    /// The config will behave as a tasklist.
    /// </summary>
    Tasklist,
    MWI
  }
}
