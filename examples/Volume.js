VolumeControl.Volume = 12;
MWIBridge.PowerMateSetBrightness(80);
