/*
 * ForceFade fades over 0.3 s only while playing and active.
 */
namespace Renvefen.Framework
{
	public enum SoundStopMode
	{
		AsAuthored,
		ForceFade
	}
}
