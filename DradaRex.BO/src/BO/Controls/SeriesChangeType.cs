/*
 * Names the four kinds of change reported for a chart series.
 */
namespace DradaRex.BO.Controls
{
	public enum SeriesChangeType
	{
		Add,
		Remove,
		LastUpdate,
		FullUpdate
	}
}
