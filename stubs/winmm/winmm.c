/*
 * Stand-in for winmm.dll, the Windows multimedia library, which does not exist on this machine.
 * Sound is a device: PlaySound plays nothing and answers success.
 */
int PlaySound(const char *sound, void *module, int flags)
{
	return 1;
}
