using System;
using IOWarrior;

namespace IOWarriorDemo
{
	/// <summary>
	/// Opens the IOWarrior, prints what it is, writes the pin value given on the command line and
	/// reads the pins back.
	/// </summary>
	public class IOWarriorDemo
	{
		public static int Main(string[] args)
		{
			Iow14 iow = new Iow14();
			if (!iow.Open())
			{
				Console.WriteLine("No IOWarrior is connected.");
				return 1;
			}
			Console.WriteLine("Driver:       " + Iow14.IowKitVersion());
			Console.WriteLine("DeviceCount:  " + iow.DeviceCount);
			Console.WriteLine("SerialNumber: " + iow.SerialNumber);
			Console.WriteLine("ProductId:    0x" + iow.ProductId.ToString("X4"));
			Console.WriteLine("Revision:     0x" + iow.Revision.ToString("X4"));

			int pins = args.Length > 0 ? Convert.ToInt32(args[0], 16) : 0;
			// An IOWarrior24 report is the report id followed by the two port bytes.
			iow.Write((int)Iow14.IowKitPipes.PipeIoPins, new byte[] { 0, (byte)pins, (byte)(pins >> 8) }, 3);
			int value = 0;
			iow.ReadImmediate(ref value);
			Console.WriteLine("Pins:         0x" + value.ToString("X4"));

			iow.Close();
			return 0;
		}
	}
}
