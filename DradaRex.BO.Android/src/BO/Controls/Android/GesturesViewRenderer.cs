/*
 * Turns raw touches on the native view into gesture calls on the Forms GesturesView element. Touch
 * and generic-motion events are fed to a GestureDetector that uses this renderer as its listener.
 * From its callbacks, a long press reports Hold and a confirmed single tap reports Tap.
 * Separately, every finger release or cancel reports Mouse. Handlers are hooked when the first
 * element attaches and unhooked when the element goes away.
 */
using Android.Content;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DradaRex.BO.Controls.Android
{
    public class GesturesViewRenderer : ViewRenderer<GesturesView, global::Android.Views.View>,
                                           global::Android.Views.GestureDetector.IOnGestureListener,
                                           global::Android.Views.GestureDetector.IOnDoubleTapListener
    {
        private readonly GestureDetector _detector;

        public GesturesViewRenderer(Context context) : base(context)
        {
            // Because this class also implements IOnDoubleTapListener, the detector uses it for
            // double-tap callbacks too, which is what makes OnSingleTapConfirmed fire.
            _detector = new GestureDetector(context, this);
        }
        protected override void OnElementChanged(ElementChangedEventArgs<GesturesView> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement == null)
            {
                GenericMotion -= HandleGenericMotion;
                Touch -= HandleTouch;
            }
            // When one element replaces another, the handlers are already attached, so returning
            // here prevents subscribing them a second time.
            if (e.OldElement != null)
            {
                return;
            }
            // Drops any recognizers set on the Forms element, leaving gesture reporting to this
            // renderer's handlers.
            Element.GestureRecognizers.Clear();

            GenericMotion += HandleGenericMotion;
            Touch += HandleTouch;
        }
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }
        void HandleGenericMotion(object sender, GenericMotionEventArgs e)
        {
            _detector.OnTouchEvent(e.Event);
        }
        void HandleTouch(object sender, TouchEventArgs e)
        {
            _detector.OnTouchEvent(e.Event);

            // The detector sees the event first, so a long press or tap is reported before Mouse.
            // For pointer-up events Action carries the pointer index, so the separate values cover
            // the first three pointers.
            if ((e.Event.Action == MotionEventActions.Up) ||
                (e.Event.Action == MotionEventActions.Cancel) ||
                (e.Event.Action == MotionEventActions.PointerUp) ||
                (e.Event.Action == MotionEventActions.Pointer1Up) ||
                ((int)e.Event.Action == (int)MotionEventActions.Pointer2Up) ||
                ((int)e.Event.Action == (int)MotionEventActions.Pointer3Up)
                )
            {
                Element.ProcessGesture(GestureType.Mouse);
            }
        }

        #region IOnGestureListener
        public bool OnDown(MotionEvent e)
        {
            return false;
        }
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            return false;
        }

        public void OnLongPress(MotionEvent e)
        {
            Element.ProcessGesture(GestureType.Hold);
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return false;
        }

        public void OnShowPress(MotionEvent e)
        {
        }

        /// <summary>
        /// Returning true here raises nothing; Tap is reported only from OnSingleTapConfirmed,
        /// after the double-tap timeout passes without a second tap.
        /// </summary>
        public bool OnSingleTapUp(MotionEvent e)
        {
            return true;
        }
        #endregion

        #region IOnDoubleTapListener
        /// <summary>
        /// A double tap is consumed by the detector but reports no gesture, and neither tap of it
        /// becomes Tap.
        /// </summary>
        public bool OnDoubleTap(MotionEvent e)
        {
            return false;
        }

        public bool OnDoubleTapEvent(MotionEvent e)
        {
            return false;
        }

        public bool OnSingleTapConfirmed(MotionEvent e)
        {
            Element.ProcessGesture(GestureType.Tap);
            return true;
        }
        #endregion
    }
}
