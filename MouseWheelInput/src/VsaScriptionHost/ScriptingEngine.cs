namespace VsaScriptionHost
{
	/// <summary>
	/// The scripting languages a script can be written in.
	/// </summary>
	public enum ScriptingEngine
	{
		/// <summary>
		/// No scripting language.
		/// </summary>
		None,
		/// <summary>
		/// Specifies <b>JScript</b>.
		/// </summary>
		JScript,
		/// <summary>
		/// Specifies <b>VBScript</b>.
		/// </summary>
		VBScript
	}
}
