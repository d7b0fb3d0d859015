/*
 * Declares static P/Invoke entry points into a native bridge library that read and set a device's
 * pulse speed, pulse behaviour, brightness and low-power state. Callers invoke them directly, and
 * no state is kept on the managed side.
 */
using System;
using System.Runtime.InteropServices;

namespace MouseWheelInput
{
   public  class MWIBridge
    {
        [DllImport("MWIBridge.dll", EntryPoint = "_Initialize@4", CallingConvention = CallingConvention.StdCall)]
        public static extern void PowerMateInitialize(IntPtr hwnd);
        [DllImport("MWIBridge.dll", EntryPoint = "_GetPulseSpeed@0", CallingConvention = CallingConvention.StdCall)]
        public static extern int PowerMateGetPulseSpeed();
        /// <summary>
        /// By default the bool return is marshalled as a 4-byte Win32 BOOL, so any nonzero native
        /// value reads as true.
        /// </summary>
        [DllImport("MWIBridge.dll", EntryPoint = "_GetPulseAlways@0", CallingConvention = CallingConvention.StdCall)]
        public static extern bool PowerMateGetPulseAlways();
        [DllImport("MWIBridge.dll", EntryPoint = "_GetPulseDuringSleep@0", CallingConvention = CallingConvention.StdCall)]
        public static extern bool PowerMateGetPulseDuringSleep();
        [DllImport("MWIBridge.dll", EntryPoint = "_GetBrightness@0", CallingConvention = CallingConvention.StdCall)]
        public static extern int PowerMateGetBrightness();
        [DllImport("MWIBridge.dll", EntryPoint = "_LowPowerMode@0", CallingConvention = CallingConvention.StdCall)]
        public static extern bool PowerMateLowPowerMode();

        /// <summary>
        /// Setters return nothing, so the caller gets no sign of whether the native side accepted
        /// the value.
        /// </summary>
        [DllImport("MWIBridge.dll", EntryPoint = "_PulseAlways@4", CallingConvention = CallingConvention.StdCall)]
        public static extern void PowerMatePulseAlways(bool state);
        [DllImport("MWIBridge.dll", EntryPoint = "_SetBrightness@4", CallingConvention = CallingConvention.StdCall)]
        public static extern void PowerMateSetBrightness(int brightness);
        [DllImport("MWIBridge.dll", EntryPoint = "_SetPulseSpeed@4", CallingConvention = CallingConvention.StdCall)]
        public static extern void PowerMateSetPulseSpeed(int speed);


    }
}
