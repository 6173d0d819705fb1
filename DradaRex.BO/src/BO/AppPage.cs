/*
 * Names the eight pages the app can show, from Login through Settings.
 */
namespace DradaRex.BO
{
	public enum AppPage
	{
		Login,
		Rates,
		Chart,
		Positions,
		History,
		Deposits,
		Account,
		Settings
	}
}
