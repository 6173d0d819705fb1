/*
 * Xamarin.Forms renderer that puts a TickChartControl in place of a shared TickChart element on
 * Android and keeps the two in step. When an element first attaches, a control is created and each
 * element property is copied onto it, with Forms colours converted to Android colours and doubles
 * cast to float. Later property changes on the element are forwarded one property at a time by
 * matching the changed property's name.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Views;
using App = Android.App.Application;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using DradaRex.BO.Controls;
using DradaRex.BO.Controls.Android;

[assembly: ExportRenderer(typeof(TickChart), typeof(TickChartRenderer))]
namespace DradaRex.BO.Controls.Android
{
    public class TickChartRenderer : ViewRenderer<TickChart, TickChartControl>
    {
        public TickChartRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<TickChart> e)
        {
            base.OnElementChanged(e);

            // A control is created only when an element attaches with no previous one;
            // re-targeting to a different element creates nothing new.
            if (e.OldElement == null && e.NewElement != null)
            {
                TickChartControl control = new TickChartControl(Context);
                control.Header = e.NewElement.Header;
                control.MaxValuesCount = e.NewElement.MaxValuesCount;
                // Precision is set before the items so the first value's axis step uses the
                // element's precision; the lines are set after the items so their AdjustAxis call
                // finds values to fit.
                control.ValuesPrecision = e.NewElement.ValuesPrecision;

                control.GridMargin = e.NewElement.GridMargin;
                control.GridStep = (float)e.NewElement.GridStep;
                control.GridStroke = e.NewElement.GridStroke.ToAndroid();
                control.GridValuesForeground = e.NewElement.GridValuesForeground.ToAndroid();
                control.GridValuesFontSize = (float)e.NewElement.GridValuesFontSize;

                control.Stroke = e.NewElement.Stroke.ToAndroid();
                control.StrokeWidth = (float)e.NewElement.StrokeWidth;

                control.ItemsSource = e.NewElement.ItemsSource;
                control.HorizontalLinesSource = e.NewElement.HorizontalLinesSource;

                SetNativeControl(control);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Element property changes are forwarded to the native control after creation.
            if (e.PropertyName == TickChart.HorizontalLinesSourceProperty.PropertyName)
            {
                // Each change reassigns the whole value through the control's setter; reassigning
                // ItemsSource appends the source's items to the values already shown, as the
                // control's setter does.
                Control.HorizontalLinesSource = Element.HorizontalLinesSource;
            }
            else if (e.PropertyName == nameof(TickChart.ItemsSource))
                Control.ItemsSource = Element.ItemsSource;
            else if (e.PropertyName == nameof(TickChart.Header))
                Control.Header = Element.Header;
            else if (e.PropertyName == nameof(TickChart.MaxValuesCount))
                Control.MaxValuesCount = Element.MaxValuesCount;
            else if (e.PropertyName == nameof(TickChart.ValuesPrecision))
                Control.ValuesPrecision = Element.ValuesPrecision;
            else if (e.PropertyName == nameof(TickChart.GridMargin))
                Control.GridMargin = Element.GridMargin;
            else if (e.PropertyName == nameof(TickChart.GridStep))
                Control.GridStep = (float)Element.GridStep;
            else if (e.PropertyName == nameof(TickChart.GridStroke))
                Control.GridStroke = Element.GridStroke.ToAndroid();
            else if (e.PropertyName == nameof(TickChart.GridValuesForeground))
                Control.GridValuesForeground = Element.GridValuesForeground.ToAndroid();
            else if (e.PropertyName == nameof(TickChart.GridValuesFontSize))
                Control.GridValuesFontSize = (float)Element.GridValuesFontSize;
            else if (e.PropertyName == nameof(TickChart.Stroke))
                Control.Stroke = Element.Stroke.ToAndroid();
            else if (e.PropertyName == nameof(TickChart.StrokeWidth))
                Control.StrokeWidth = (float)Element.StrokeWidth;
        }
    }
}
