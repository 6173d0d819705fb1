/*
 * A ListView that sets its background to transparent when it is constructed.
 */
using Xamarin.Forms;

namespace DradaRex.BO.Controls
{
	public class TradeListView : ListView
	{
		public TradeListView()
		{
			this.BackgroundColor = Color.Transparent;  // 透明，用于下拉刷新
		}
	}
}
