/*
 * Names three sounds the app can play: tick-tock, win and loss.
 */
namespace DradaRex.BO
{
	public enum SoundType
	{
		TickTock,
		Win,
		Loss
	}
}
