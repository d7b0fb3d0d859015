using System;
using System.Runtime.InteropServices;

namespace Win32
{
	/// <summary>
	/// The calls into winmm.dll, the Windows multimedia library.
	/// </summary>
	public class WinMM
	{
		/// <summary>
		/// Plays a sound named by a file, an alias or a resource, as the flags say.
		/// </summary>
		[DllImport("winmm.dll")]
		public static extern bool PlaySound(string sound, IntPtr module, int flags);
	}
}
