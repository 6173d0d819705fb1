/*
 * Names the settings parameters: info, UI theme and chart colours for up and down.
 */
namespace DradaRex.BO
{
	public enum SettingsViewParamType
	{
		Info,
		UITheme,
		ChartColors,
		ChartColorUp,
		ChartColorDown
	}
}
