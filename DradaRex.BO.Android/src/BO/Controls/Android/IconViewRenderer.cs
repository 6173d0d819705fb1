/*
 * Shows an IconView as a native ImageView holding the drawable resource named by Source, tinted
 * with the Foreground color. The image is rebuilt whenever Source or Foreground changes. After
 * disposal, updates are skipped.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Widget;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DradaRex.BO.Controls.Android
{
    public class IconViewRenderer : ViewRenderer<IconView, ImageView>
    {
        /// <summary>
        /// Guards against running base disposal twice and stops UpdateBitmap from touching the
        /// control once disposed.
        /// </summary>
        private bool _isDisposed;

        public IconViewRenderer(Context context) : base(context)
        {
            AutoPackage = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            _isDisposed = true;

            base.Dispose(disposing);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<IconView> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement == null)
            {
                // The ImageView is created only on first attach and is reused when the element is
                // replaced.
                SetNativeControl(new ImageView(Context));
            }
            UpdateBitmap(e.OldElement);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == IconView.SourceProperty.PropertyName)
            {
                UpdateBitmap();
            }
            else if (e.PropertyName == IconView.ForegroundProperty.PropertyName)
            {
                UpdateBitmap();
            }
        }

        void UpdateBitmap(IconView previous = null)
        {
            // A blank Source leaves whatever image is already shown in place.
            if (_isDisposed || string.IsNullOrWhiteSpace(Element.Source))
            {
                return;
            }

            // Mutate gives this drawable its own state, so the color filter and alpha below don't
            // change other uses of the same resource.
            var drawable = ResourceManager.GetDrawable(Context, Element.Source).Mutate();
            // Each RGB channel c becomes c*fg/255 + fg, capped at 255. A black pixel therefore
            // becomes exactly the foreground color, and brighter pixels saturate toward white in
            // the channels the foreground uses.
            drawable.SetColorFilter(
                new LightingColorFilter(Element.Foreground.ToAndroid(), Element.Foreground.ToAndroid()));
            // The color's alpha byte (0–255) matches the Drawable.Alpha range, so a translucent
            // foreground makes the icon translucent.
            drawable.Alpha = (int)Element.Foreground.ToAndroid().A;

            Control.SetImageDrawable(drawable);

            ((IVisualElementController)Element).NativeSizeChanged();
        }
    }
}
