/*
 * Keeps the chart view models for the docked chart documents, as a singleton. Each view model is
 * found by a ContentId of the form "chart:" plus a GUID, and that id links it to its AvalonDock
 * LayoutDocument. Charts are created with fresh ids, looked up by id, and removed and disposed
 * when their document closes. The whole list can be saved to XML and loaded back by replacing the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml.Linq;

using DradaRex.Core;
using DradaRex.Terminal;
using DradaRex.Terminal.Model;
using DradaRex.Terminal.Model.Serialization;
using DradaRex.Terminal.View;

using Xceed.Wpf.AvalonDock.Layout;


namespace DradaRex.Terminal.Controllers
{
	internal class ChartsController
	{
		private static ChartsController _instance = new ChartsController();
		private List<ChartViewModel> _chartViewModels;
		

		/// <summary>
		/// Runs once, from the static field initializer, and seeds the list with the two default
		/// daily candlestick charts.
		/// </summary>
		private ChartsController()
		{
			_chartViewModels = new List<ChartViewModel>();
			ResetViewModels();
		}

		#region Properties

		public static ChartsController Instance
		{
			get { return _instance; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Appends the two default charts without clearing the list. Calling it when charts already
		/// exist adds two more entries, and their ContentIds are the same fixed ones already
		/// present.
		/// </summary>
		public void ResetViewModels()
		{
			_chartViewModels.Add(new ChartViewModel()
			{
				ContentId = "chart:953D2628-D2E8-485E-9C89-6F96A7953B27",
				Symbol = "EURUSD",
				ChartType = ChartType.FilledCandlestick,
				Period = HistoryPeriod.D1
			});
			_chartViewModels.Add(new ChartViewModel()
			{
				ContentId = "chart:FBC80548-97C2-4C08-9EB9-94DD59E44496",
				Symbol = "USDCAD",
				ChartType = ChartType.FilledCandlestick,
				Period = HistoryPeriod.D1
			});
		}

		public ChartViewModel AddViewModel(string symbol, ChartType chartType, HistoryPeriod period)
		{
			ChartViewModel viewModel = new ChartViewModel()
			{ 
				Symbol = symbol,
				ChartType = chartType,
				Period = period
			};

			// A new GUID gives each chart a unique id. That id is what LayoutDocument.ContentId
			// must match, so FindViewModel and RemoveViewModel can locate the chart later.
			viewModel.ContentId = "chart:" + Guid.NewGuid().ToString();
			_chartViewModels.Add(viewModel);
			
			return viewModel;
		}

		/// <summary>
		/// An unknown id does nothing. A matching view model is taken out of the list before it is
		/// disposed, so no lookup can return a disposed instance.
		/// </summary>
		public void RemoveViewModel(string contentId)
		{
			ChartViewModel viewModel = FindViewModel(contentId);
			if (viewModel != null)
			{
				_chartViewModels.Remove(viewModel);
				viewModel.Dispose();
			}
		}

		/// <summary>
		/// Returns the first chart whose ContentId matches, or null when none does.
		/// </summary>
		public ChartViewModel FindViewModel(string contentId)
		{
			return _chartViewModels.FirstOrDefault(v => v.ContentId == contentId);
		}

		/// <summary>
		/// Meant to be attached to a LayoutDocument's Closed event. It detaches itself first, so
		/// the document holds no reference back to this controller. It then drops and disposes the
		/// chart's view model, and clears the view's reference to it.
		/// </summary>
		public void LayoutDocument_Closed(object sender, EventArgs e)
		{
			LayoutDocument layoutDocument = sender as LayoutDocument;
			layoutDocument.Closed -= LayoutDocument_Closed;
			this.RemoveViewModel(layoutDocument.ContentId);

			if (layoutDocument.Content is ChartView)
			{
				((ChartView)layoutDocument.Content).SetChartViewModel(null);
			}
		}

		/// <summary>
		/// Writes every chart in the list, the default ones included, into a single XML string.
		/// </summary>
		public string Serialize()
		{
			XmlChartModelSerializer serializer = new XmlChartModelSerializer();
			StringBuilder xml = new StringBuilder();
			using (StringWriter writer = new StringWriter(xml))
			{
				serializer.Serialize(writer, _chartViewModels);
			}

			return xml.ToString();
		}

		/// <summary>
		/// Replaces the list reference with the loaded charts, so charts held before the call are
		/// no longer tracked by this controller.
		/// </summary>
		public void Deserialize(string xmlString)
		{
			XmlChartModelSerializer serializer = new XmlChartModelSerializer();
			using (StringReader reader = new StringReader(xmlString))
			{
				List<ChartViewModel> viewModels = new List<ChartViewModel>(serializer.Deserialize(reader));
				if (viewModels != null)
				{
					_chartViewModels = viewModels;
				}
			}
		}

		#endregion Methods
	}
}
