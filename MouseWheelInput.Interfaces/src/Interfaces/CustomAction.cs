/*
 * Holds one custom wheel-event action: a WheelItemAction, a free-form parameter, and a target
 * named by process name or window caption. Each property maps to an XML attribute and carries a
 * description for a property grid. ToString builds a one-line summary, and Clone copies all four
 * fields into a new instance.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace MouseWheelInput.Interfaces
{
	/// <summary>
	/// Describes a custom action that is executed on a wheel event.
	/// </summary>
  public class CustomAction : ICloneable
  {
	  
		/// <summary>
		/// A new instance starts at None, and so does one read from XML without an action
		/// attribute.
		/// </summary>
		private WheelItemAction  action            = WheelItemAction.None;
		private string           param             = null;
		private string           processName       = null;
		private string           windowCaption     = null;

    public CustomAction()
    {
    }

    /// <summary>
    /// Sets the Action property
    /// </summary>
		[DescriptionAttribute("Defines what action is to be taken on click."), 
    XmlAttributeAttribute("action")]
    public WheelItemAction Action
    {
      get { return action; }
      set { action = value; }
    }
    /// <summary>
    /// Sets the ActionParam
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
		[XmlAttributeAttribute("processName"), 
    DescriptionAttribute("Defines the name of the process (as it appears in Taskmanager).")]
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

    public override string ToString()
    {
      // With None, only "None" is returned, even if other fields are set; otherwise a null field
      // shows as empty, e.g. "SendKey; x; ; ".
      if(action == WheelItemAction.None)
        return action.ToString();
      else
        return action.ToString() + "; "+param+"; "+processName+"; "+windowCaption;
    }

    public object Clone()
    {
      // The fields are assigned directly; strings cannot change, so the copy is independent of the
      // original.
      CustomAction ca = new CustomAction();
      ca.param = this.param;
      ca.processName = this.processName;
      ca.windowCaption = this.windowCaption;
      ca.action = this.action;

      return ca;
    }
  }
}
