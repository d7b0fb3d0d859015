/*
 * Stand-in for the native iowkit library, the IOWarrior USB driver, which does not exist on this
 * machine. It simulates IOWKIT_DEVICES IOWarrior24 devices (default 1; 0 means no device is
 * connected) so that IOWarrior.dll runs: handles, identity, pin state, timeouts and open mode.
 */
#include <stdlib.h>
#include <stdio.h>

#define MAX_DEVICES 16
#define HANDLE_BASE 0x100
#define PRODUCT_IOW24 0x1501
#define REVISION 0x1030

struct device {
	unsigned int pins;
	int readTimeout;
	int writeTimeout;
};

static struct device devices[MAX_DEVICES];
static int numDevices = 0;
static int legacyOpenMode = 0;

/* Returns the device behind a handle, or NULL when the handle is not an open device's. */
static struct device *find(int handle)
{
	int n = handle - HANDLE_BASE;
	return (n >= 1 && n <= numDevices) ? &devices[n - 1] : NULL;
}

int IowKitOpenDevice(void)
{
	const char *count = getenv("IOWKIT_DEVICES");
	numDevices = count != NULL ? atoi(count) : 1;
	if (numDevices < 0)
		numDevices = 0;
	if (numDevices > MAX_DEVICES)
		numDevices = MAX_DEVICES;
	for (int i = 0; i < numDevices; i++) {
		devices[i].pins = 0xFFFF;
		devices[i].readTimeout = devices[i].writeTimeout = 0;
	}
	return numDevices > 0 ? HANDLE_BASE + 1 : 0;
}

void IowKitCloseDevice(int handle)
{
	/* Like the driver, closing any handle closes every device. */
	if (find(handle) != NULL)
		numDevices = 0;
}

int IowKitGetNumDevs(void)
{
	return numDevices;
}

int IowKitGetDeviceHandle(int numDevice)
{
	return numDevice >= 1 && numDevice <= numDevices ? HANDLE_BASE + numDevice : 0;
}

int IowKitGetProductId(int handle)
{
	return find(handle) != NULL ? PRODUCT_IOW24 : 0;
}

int IowKitGetRevision(int handle)
{
	return find(handle) != NULL ? REVISION : 0;
}

void *IowKitGetThreadHandle(int handle)
{
	/* No reader thread runs behind a simulated device. */
	return NULL;
}

int IowKitGetSerialNumber(int handle, unsigned char *serial)
{
	char digits[9];
	if (find(handle) == NULL)
		return 0;
	snprintf(digits, sizeof digits, "%08X", 0x1000 + handle - HANDLE_BASE);
	/* Like the driver: eight UTF-16 characters and a terminating NUL, eighteen bytes. */
	for (int i = 0; i < 9; i++) {
		serial[2 * i] = (unsigned char)digits[i];
		serial[2 * i + 1] = 0;
	}
	return 1;
}

int IowKitWrite(int handle, int numPipe, const unsigned char *buffer, int length)
{
	struct device *dev = find(handle);
	if (dev == NULL || length < 1)
		return 0;
	/* A report on the I/O pins pipe is a report id followed by the pin bytes, lowest first. */
	if (numPipe == 0) {
		dev->pins = 0;
		for (int i = 1; i < length && i <= 4; i++)
			dev->pins |= (unsigned int)buffer[i] << (8 * (i - 1));
	}
	return length;
}

int IowKitRead(int handle, int numPipe, unsigned char *buffer, int length)
{
	struct device *dev = find(handle);
	if (dev == NULL || numPipe != 0 || length < 1)
		return 0;
	buffer[0] = 0;
	for (int i = 1; i < length && i <= 4; i++)
		buffer[i] = (unsigned char)(dev->pins >> (8 * (i - 1)));
	return length < 5 ? length : 5;
}

int IowKitReadImmediate(int handle, unsigned int *value)
{
	struct device *dev = find(handle);
	if (dev == NULL)
		return 0;
	*value = dev->pins;
	return 1;
}

int IowKitSetLegacyOpenMode(int mode)
{
	if (mode != 1 && mode != 2)
		return 0;
	legacyOpenMode = mode;
	return 1;
}

int IowKitSetTimeout(int handle, int timeout)
{
	struct device *dev = find(handle);
	if (dev == NULL)
		return 0;
	dev->readTimeout = timeout;
	return 1;
}

int IowKitSetWriteTimeout(int handle, int timeout)
{
	struct device *dev = find(handle);
	if (dev == NULL)
		return 0;
	dev->writeTimeout = timeout;
	return 1;
}

int IowKitCancelIo(int handle, int numPipe)
{
	return find(handle) != NULL;
}

const char *IowKitVersion(void)
{
	/* Like the driver: a static string that the caller must not free. */
	return "IO-Warrior Kit stand-in 1.0";
}
