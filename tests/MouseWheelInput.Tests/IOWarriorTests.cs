using System;
using IOWarrior;
using Xunit;

namespace MouseWheelInput.Tests
{
	public class IOWarriorTests
	{
		[Fact]
		public void OpenReadsIdentityAndWritesPinsThatReadBack()
		{
			Environment.SetEnvironmentVariable("IOWKIT_DEVICES", "1");
			Iow14 iow = new Iow14();
			Assert.True(iow.Open());
			Assert.Equal(1, iow.DeviceCount);
			Assert.Equal("00001001", iow.SerialNumber);
			Assert.Equal((int)Iow14.IowKitProductId.Iow24, iow.ProductId);
			Assert.True(iow.Revision >= Iow14.IowKitNonLegacyRevision);
			Assert.StartsWith("IO-Warrior Kit", Iow14.IowKitVersion());

			iow.Write((int)Iow14.IowKitPipes.PipeIoPins, new byte[] { 0, 0x34, 0x12 }, 3);
			int value = 0;
			iow.ReadImmediate(ref value);
			Assert.Equal(0x1234, value);
			iow.Close();
		}

		[Fact]
		public void OpenWithNoDeviceReturnsFalse()
		{
			Environment.SetEnvironmentVariable("IOWKIT_DEVICES", "0");
			Assert.False(new Iow14().Open());
		}

		[Fact]
		public void DeviceMembersThrowBeforeOpenAndAfterClose()
		{
			Environment.SetEnvironmentVariable("IOWKIT_DEVICES", "1");
			Iow14 iow = new Iow14();
			AssertNotOpen(iow);
			Assert.True(iow.Open());
			iow.ReadTimeout = 100;
			iow.Close();
			AssertNotOpen(iow);
		}

		private static void AssertNotOpen(Iow14 iow)
		{
			Assert.Throws<InvalidOperationException>(() => iow.ProductId);
			Assert.Throws<InvalidOperationException>(() => iow.Revision);
			Assert.Throws<InvalidOperationException>(() => iow.ReadTimeout = 100);
			Assert.Throws<InvalidOperationException>(() => iow.WriteTimeout = 100);
		}

		[Fact]
		public void OpenUsesThePreferredDeviceOfSeveral()
		{
			Environment.SetEnvironmentVariable("IOWKIT_DEVICES", "2");
			Iow14 iow = new Iow14();
			iow.PreferredDevice = 2;
			Assert.True(iow.Open());
			Assert.Equal(2, iow.DeviceCount);
			Assert.Equal("00001002", iow.SerialNumber);

			iow.Write((int)Iow14.IowKitPipes.PipeIoPins, new byte[] { 0, 0x0F, 0x00 }, 3);
			int second = 0, first = 0;
			Iow14.IowKitReadImmediate(iow.GetDeviceHandle(2), ref second);
			Iow14.IowKitReadImmediate(iow.GetDeviceHandle(1), ref first);
			Assert.Equal(0x000F, second);
			Assert.Equal(0xFFFF, first);
			iow.Close();
		}
	}
}
