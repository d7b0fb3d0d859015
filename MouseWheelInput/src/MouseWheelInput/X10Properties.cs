/*
 * XML-serializable holder for an X10 device string that defaults to A1 and is kept out of property
 * grids by Browsable(false). ToString returns the device, so it serves as the object's text.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace MouseWheelInput
{
	[XmlRootAttribute("X10Properties")]
	public class X10Properties
	{
		private const string X10Settings = "X10 Settings";
		private string x10Device = "A1";
		[Category(X10Settings)]
		[DescriptionAttribute("Defines which X10 device to use (A1 is the default device setting).")]
		[Browsable(false)]
		public string X10Device
		{
			get { return x10Device; }
			set { x10Device = value; }
		}

		public override string ToString()
		{
			return x10Device;
		}
	}
}
