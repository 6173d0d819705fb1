/*
 * Bridges the Forms RoundProgress element to a native RoundProgressControl. The control is created
 * on first attach, and its values are copied in again when the element is replaced. After that,
 * each changed property is forwarded on its own. TotalSeconds is always set before CurrentSeconds
 * and LeftSeconds, so their range checks use the new total.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DradaRex.BO.Controls.Android
{
    public class RoundProgressRenderer : ViewRenderer<RoundProgress, RoundProgressControl>
    {
        #region Local Variables
        /// <summary>
        /// The same instance is handed to SetNativeControl, so it is also what Control returns
        /// below.
        /// </summary>
        private RoundProgressControl _roundProgressControl;
        #endregion

        public RoundProgressRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<RoundProgress> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement == null)
            {
                if (e.NewElement != null)
                {
                    _roundProgressControl = new RoundProgressControl(Context);

                    // CurrentSeconds is applied before LeftSeconds, so LeftSeconds wins when the
                    // two disagree. With total 60, current 22 and left 30, the control ends with
                    // left 30 and current 30.
                    _roundProgressControl.TotalSeconds = e.NewElement.TotalSeconds;
                    _roundProgressControl.CurrentSeconds = e.NewElement.CurrentSeconds;
                    _roundProgressControl.LeftSeconds = e.NewElement.LeftSeconds;
                    _roundProgressControl.TextForeground = e.NewElement.TextForeground.ToAndroid();

                    _roundProgressControl.Text = e.NewElement.Text;

                    SetNativeControl(_roundProgressControl);
                }
            }
            else
            {
                // This stays null if the first attach had no new element, and then a later element
                // gets no control.
                if (_roundProgressControl != null)
                {
                    if (e.NewElement != null)
                    {
                        _roundProgressControl.TotalSeconds = e.NewElement.TotalSeconds;
                        _roundProgressControl.CurrentSeconds = e.NewElement.CurrentSeconds;
                        _roundProgressControl.LeftSeconds = e.NewElement.LeftSeconds;
                        _roundProgressControl.TextForeground = e.NewElement.TextForeground.ToAndroid();

                        _roundProgressControl.Text = e.NewElement.Text;
                    }
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == RoundProgress.TotalSecondsProperty.PropertyName)
            {
                // Changing only the total does not re-run the Current or Left setters, so the
                // control keeps its previous split until one of those changes.
                Control.TotalSeconds = Element.TotalSeconds;
            }
            else if (e.PropertyName == RoundProgress.CurrentSecondsProperty.PropertyName)
            {
                Control.CurrentSeconds = Element.CurrentSeconds;
            }
            else if (e.PropertyName == RoundProgress.LeftSecondsProperty.PropertyName)
            {
                Control.LeftSeconds = Element.LeftSeconds;
            }
            else if (e.PropertyName == RoundProgress.TextProperty.PropertyName)
            {
                Control.Text = Element.Text;
            }
            else if (e.PropertyName == RoundProgress.TextForegroundProperty.PropertyName)
            {
                Control.TextForeground = Element.TextForeground.ToAndroid();
            }
        }
    }
}
