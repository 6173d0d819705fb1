/*
 * A content view that raises GestureRecognized when ProcessGesture is called. The event carries
 * the gesture type and the current CommandParameter. The view detects no gestures itself; other
 * code must call ProcessGesture.
 */
using System;
using Xamarin.Forms;

namespace DradaRex.BO.Controls
{
    public class GesturesView : ContentView
    {
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(
                nameof(CommandParameter),
                typeof(object),
                typeof(GesturesView),
                null,
                BindingMode.OneWay);

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public event EventHandler<GestureEventArgs> GestureRecognized;

        /// <summary>
        /// Sends CommandParameter as it is at the time of the call. If there are no subscribers,
        /// nothing happens.
        /// </summary>
        public void ProcessGesture(GestureType gestureType)
        {
            GestureRecognized?.Invoke(this, new GestureEventArgs(gestureType, CommandParameter));
        }
    }

    public class GestureEventArgs : EventArgs
    {
        public GestureEventArgs(GestureType gestureType, object param)
        {
            GestureType = gestureType;
            Param = param;
        }

        public GestureType GestureType { get; private set; }
        public object Param { get; private set; }
    }
}
