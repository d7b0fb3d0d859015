using System.Xml.Serialization;

namespace MouseWheelInput
{
	/// <summary>
	/// An enumeration of the potential audio settings that are granted
	/// both access and control through the program.
	/// </summary>
	public enum SoundSource
	{
		/// <summary>
		/// No sound source.
		/// </summary>
		None,
		/// <summary>
		/// Specifies <b>Master</b> volume.
		/// </summary>
		Master,
		/// <summary>
		/// Specifies <b>(Digital) Wave</b> volume.
		/// </summary>
		Wave,
		/// <summary>
		/// Specifies <b>Line-In</b> volume.
		/// </summary>
		LineIn,
		/// <summary>
		/// Specifies <b>CD</b> volume.
		/// </summary>
		CD
	}
}
