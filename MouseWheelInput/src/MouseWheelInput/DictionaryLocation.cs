/*
 * Names two placements, right and below, as lower-case members.
 */
namespace MouseWheelInput
{
	public enum DictionaryLocation
	{
		right,
		below
	}
}
