/*
 * Names the series kinds a chart can draw, from price bars and candles to indicator plots.
 */
namespace DradaRex.BO.Controls
{
	public enum ChartSeriesType
	{
		Bar,
		Candlestick,
		FilledCandlestick,
		Tick,
		PriceLine,
		HorizontalLine,
		IndicatorDot,
		IndicatorLine,
		IndicatorDashLine,
		IndicatorRangeLine,
		IndicatorPriceLine,
		IndicatorHistogram
	}
}
