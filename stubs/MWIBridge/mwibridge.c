/*
 * Stand-in for MWIBridge.dll, the driver bridge of the Griffin PowerMate knob, a device that this
 * machine does not have. It keeps what the calls set, reads it back, and prints each change on
 * stderr in place of the knob's light. MouseWheelInput.exe.config maps the stdcall names to these.
 */
#include <stdio.h>

static void *window = NULL;
static int brightness = 0;
static int pulseSpeed = 0;
static int pulseAlways = 0;
static int pulseDuringSleep = 0;
static int lowPowerMode = 0;

void Initialize(void *hwnd)
{
	window = hwnd;
	fprintf(stderr, "PowerMate: initialized for window %p\n", window);
}

int GetPulseSpeed(void)
{
	return pulseSpeed;
}

int GetPulseAlways(void)
{
	return pulseAlways;
}

int GetPulseDuringSleep(void)
{
	return pulseDuringSleep;
}

int GetBrightness(void)
{
	return brightness;
}

int LowPowerMode(void)
{
	return lowPowerMode;
}

void PulseAlways(int state)
{
	pulseAlways = state != 0;
	fprintf(stderr, "PowerMate: pulse always %s\n", pulseAlways ? "on" : "off");
}

void SetBrightness(int value)
{
	brightness = value;
	fprintf(stderr, "PowerMate: brightness %d\n", brightness);
}

void SetPulseSpeed(int speed)
{
	pulseSpeed = speed;
	fprintf(stderr, "PowerMate: pulse speed %d\n", pulseSpeed);
}
