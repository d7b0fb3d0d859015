using System;
using System.Text;
using System.Runtime.InteropServices;

namespace IOWarrior
{
	/// <summary>
	/// Holds one driver handle at a time. A handle of 0 means no device is open, and every member
	/// tests against 0.
	/// </summary>
	public class Iow14
	{
		#region Constants

		public static int IowKitVendorId = 0x7C0;
		public static int IowKitMaxPipes = 2;
		public static int IowKitMaxDevices = 16;
		public static int IowKitNonLegacyRevision = 0x1010;

		#endregion

		#region Enums

		public enum IowKitProductId
		{
			Iow40 = 0x1500,
			Iow24 = 0x1501
		}

		public enum IowKitPipes
		{
			PipeIoPins = 0,
			PipeSpecial = 1
		}

		public enum IowKitLegacyOpenMode
		{
			/// <summary>
			/// With simple read
			/// </summary>
			Simple = 1,
			/// <summary>
			/// With extended read
			/// </summary>
			Complex = 2
		}

		#endregion
		/// <summary>
		/// This message is used for calls made before Open or after Close.
		/// </summary>
		private const string deviceNotOpen = "You have to open the device first!";
		#region Structs

		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public struct IOWKIT_SPECIAL_REPORT
		{
			public byte ReportID;
			public Byte[] Bytes;
		}

		/// <summary>
		/// The following structure defines a data report contianing the state of the I/O Ports. Each Port 
		/// is encoded as a bit with the least significant bit of each byte representing the even numbered 
		/// pin as shown below:
		///	<pre>
		///		Bit Bit Bit Bit Bit Bit Bit Bit
		///		 6   5   4   3   2   1   0   7
		///		14  12  10   8   6   4   2   0	(Port Number)
		///		15  13  11   9   7   5   3   1  
		///	</pre>
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct IOWKIT24_IO_REPORT
		{
			public byte ReportID;
			public short Value;
		}

		/// <summary>
		/// The following structure defines a data report contianing the state of all 40 I/O Ports. Each Port 
		/// is encoded as a bit with the least significant bit of each byte representing the even numbered 
		/// pin as shown below:
		///	<pre>
		///		Bit Bit Bit Bit Bit Bit Bit Bit
		///		 6   5   4   3   2   1   0   7
		///		14  12  10   8   6   4   2   0	(Port Number)
		///		15  13  11   9   7   5   3   1  
		///	</pre>
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct IOWKIT40_IO_REPORT
		{
			public byte ReportID;
			public int Value;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct IOWKIT_REPORT
		{
			public byte ReportID;
			public int Value;
		}

		#endregion

		#region dll imports

		[DllImport("iowkit", EntryPoint="IowKitOpenDevice", SetLastError=true)]
		public static extern int IowKitOpenDevice();

		[DllImport("iowkit", EntryPoint="IowKitCloseDevice", SetLastError=true)]
		public static extern void IowKitCloseDevice(int devHandle);

		[DllImport("iowkit", EntryPoint="IowKitWrite", SetLastError=true)]
		public static extern int IowKitWrite(int devHandle,int numPipe,[MarshalAs(UnmanagedType.LPArray)] byte[] buffer,int length);

		[DllImport("iowkit", EntryPoint="IowKitRead", SetLastError=true)]
		public static extern int IowKitRead(int devHandle,int numPipe,[MarshalAs(UnmanagedType.LPArray)] byte[] buffer,int length);

		[DllImport("iowkit", EntryPoint="IowKitReadImmediate", SetLastError=true)]
		public static extern bool IowKitReadImmediate(int devHandle, ref int value);

		[DllImport("iowkit", EntryPoint="IowKitGetNumDevs", SetLastError=true)]
		public static extern int IowKitGetNumDevs();

		[DllImport("iowkit", EntryPoint="IowKitGetDeviceHandle", SetLastError=true)]
		public static extern int IowKitGetDeviceHandle(int numDevice);

		[DllImport("iowkit", EntryPoint="IowKitSetLegacyOpenMode", SetLastError=true)]
		public static extern bool IowKitSetLegacyOpenMode(IowKitLegacyOpenMode legacyOpenMode);

		[DllImport("iowkit", EntryPoint="IowKitGetProductId", SetLastError=true)]
		public static extern int IowKitGetProductId(int devHandle);

		[DllImport("iowkit", EntryPoint="IowKitGetRevision", SetLastError=true)]
		public static extern int IowKitGetRevision(int devHandle);

		[DllImport("iowkit", EntryPoint="IowKitGetThreadHandle", SetLastError=true)]
		public static extern IntPtr IowKitGetThreadHandle(int devHandle);

		[DllImport("iowkit", EntryPoint="IowKitGetSerialNumber", CharSet = CharSet.Ansi, SetLastError=true)]
		public static extern bool IowKitGetSerialNumber(int devHandle,  [MarshalAs(UnmanagedType.LPArray)] byte[] serialNumber);

		[DllImport("iowkit", EntryPoint="IowKitSetTimeout", SetLastError=true)]
		public static extern bool IowKitSetTimeout(int devHandle, int timeout);

		[DllImport("iowkit", EntryPoint="IowKitSetWriteTimeout", SetLastError=true)]
		public static extern bool IowKitSetWriteTimeout(int devHandle, int timeout);

		[DllImport("iowkit", EntryPoint="IowKitCancelIo", SetLastError=true)]
		public static extern bool IowKitCancelIo(int devHandle, int numPipe);

		[DllImport("iowkit", EntryPoint="IowKitVersion", SetLastError=true)]
		private static extern IntPtr IowKitVersionPointer();

		/// <summary>
		/// The driver returns its own static string, so it is copied and not freed.
		/// </summary>
		public static string IowKitVersion()
		{
			return Marshal.PtrToStringAnsi(IowKitVersionPointer());
		}

		#endregion

		#region Vars
		private int deviceHandle = 0;
		private int numberOfDevices = 0;
		private int writeTimeout = 0;
		private int readTimeout = 0;
		private int preferredDevice = 0;
		/// <summary>
		/// Holds 20 NUL characters until Open reads the real serial number.
		/// </summary>
		private string serialNumber = new string('\0',20);
		#endregion

		#region Properties

		public int DeviceCount
		{
			get
			{
				return this.numberOfDevices;
			}
		}

		public int ProductId
		{
			get
			{
				if (deviceHandle != 0)
					return IowKitGetProductId(deviceHandle);
				else
					throw new InvalidOperationException(deviceNotOpen);
			}
		}

		public int Revision
		{
			get
			{
				if (deviceHandle != 0)
					return IowKitGetRevision(deviceHandle);
				else
					throw new InvalidOperationException(deviceNotOpen);	
			}
		}

		public int WriteTimeout
		{
			set
			{
				// The value is stored before the handle check, so it is kept even when the setter
				// throws.
				writeTimeout = value;
				if (deviceHandle != 0)
					IowKitSetWriteTimeout(deviceHandle, writeTimeout);
				else
					throw new InvalidOperationException(deviceNotOpen);
			}
		}
		
		public int ReadTimeout
		{
			set
			{
				// The value is stored before the handle check, so it is kept even when the setter
				// throws.
				readTimeout = value;
				if (deviceHandle != 0)
					IowKitSetTimeout(deviceHandle, readTimeout);
				else
					throw new InvalidOperationException(deviceNotOpen);
			}
		}

		public IntPtr ThreadHandle
		{
			get
			{
				// Unlike the other members, this one calls the driver without checking for an open
				// handle.
				return IowKitGetThreadHandle(deviceHandle);
			}
		}

		public string SerialNumber
		{
			get
			{
				return this.serialNumber;
			}
		}

		public int PreferredDevice
		{
			get
			{
				return preferredDevice;
			}
			set
			{
				// Read only by Open. Changing it after the device is open has no effect until the
				// next Close and Open.
				this.preferredDevice = value;
			}
		}

		#endregion

		#region Methods

		public bool SetLagacyOpenMode(IowKitLegacyOpenMode openMode)
		{
			// Does not need an open device. The mode must be set before Open to affect how the
			// device is opened.
			return IowKitSetLegacyOpenMode(openMode);
		}

		/// <summary>
		/// Connects to an IOWarrior device. If multiple devices are
		/// connected, one device is selected. This function try's to
		/// get a handle from the driver.  
		/// </summary>
		public bool Open()
		{
			// When a device is already open, Open does nothing and returns true. A zero handle
			// from the driver or from GetDeviceHandle makes it return false.
			if (deviceHandle == 0)
			{
				deviceHandle = IowKitOpenDevice();
				
				// Try to connect
				if (deviceHandle != 0)
				{
					// Get The number of devices connected
					numberOfDevices = IowKitGetNumDevs();

					// Get a handle of a specific device
					if (numberOfDevices > 1 && preferredDevice != 0)
					{
						int preferredHandle = GetDeviceHandle(preferredDevice);
						// Without such a device, the devices that the driver opened are closed again.
						if (preferredHandle == 0)
							IowKitCloseDevice(deviceHandle);
						deviceHandle = preferredHandle;
					}

					// The driver writes 8 UTF-16 characters and a terminating NUL, 18 bytes; the
					// serial number is the 8 characters of the device this object uses.
					byte[] buffer = new byte[18];
					IowKitGetSerialNumber(deviceHandle, buffer);
					serialNumber = Encoding.Unicode.GetString(buffer, 0, 16);
				}
			}
			// Return true if a device is connected
			return deviceHandle != 0;
		}

		/// <summary>
		/// Close The connection to an IOWarrior device
		/// </summary>
		public void Close()
		{
			if (deviceHandle != 0)
			{
				IowKitCloseDevice(deviceHandle);
				// Resetting to 0 marks the device closed, so later reads and writes do nothing and
				// Open can connect again.
				deviceHandle = 0;
			}
		}

		public bool CancelIo(int pipe)
		{
			// Returns false without calling the driver when no device is open.
			if (deviceHandle != 0)
				return IowKitCancelIo(deviceHandle, pipe);
			else
				return false;
		}

		public void ReadImmediate(ref int value)
		{
			// Does nothing when no device is open, and the driver's result is discarded, so value
			// keeps what the caller passed in.
			if (deviceHandle != 0)
				IowKitReadImmediate(deviceHandle, ref value);					
		}

		public void Read(int pipe, ref byte[] buffer, int length)
		{
			// Does nothing when no device is open. The native return value is discarded, so the
			// caller cannot tell how many bytes were read.
			if (deviceHandle != 0)
				IowKitRead(deviceHandle, pipe, buffer, length);
		}

		public void Write(int pipe, byte[] buffer, int length)
		{
			// Does nothing when no device is open. The native return value is discarded.
			if (deviceHandle != 0)
				IowKitWrite(deviceHandle, pipe, buffer, length);
		}

		public int GetDeviceHandle(int deviceNumber)
		{
			
			// Passes the number straight to the driver and does not change the handle this object
			// uses.
			return IowKitGetDeviceHandle(deviceNumber);
		}

		#endregion
	}
}
