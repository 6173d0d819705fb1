/*
 * Draws a circular countdown: a ring split into a gray arc for elapsed seconds and an orange arc
 * for remaining seconds, with text centered inside. The setters keep CurrentSeconds + LeftSeconds
 * equal to TotalSeconds, and each setter redraws the view. When Text is empty, the remaining time
 * is shown as mm:ss, hh:mm:ss or dd:hh:mm:ss.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using System;

namespace DradaRex.BO.Controls.Android
{
    public class RoundProgressControl : View
    {
        private string _text;
        /// <summary>
        /// The defaults already satisfy current + left = total (22 + 38 = 60).
        /// </summary>
        private int _totalSeconds = 60, _currentSeconds = 22, _leftSeconds = 38;
        private Color _textForeground = Color.White;
        public RoundProgressControl(Context context)
            : base(context)
        {
            Initialize();
        }

        public RoundProgressControl(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        public RoundProgressControl(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize();
        }
        private void Initialize()
        {
        }
        #region Public Properties
        public int TotalSeconds
        {
            get { return _totalSeconds; }
            // Values of zero or less are ignored, so the divisions by _totalSeconds in Draw never
            // divide by zero.
            set { if (value > 0) { _totalSeconds = value; Invalidate(); } }
        }

        public int CurrentSeconds
        {
            get { return _currentSeconds; }
            // Out-of-range input counts as finished: with a total of 60, setting 70 or -5 gives
            // current 60 and left 0.
            set { if ((value >= 0) && (value <= _totalSeconds)) { _currentSeconds = value; } else { _currentSeconds = _totalSeconds; } _leftSeconds = _totalSeconds - _currentSeconds; Invalidate(); }
        }

        public int LeftSeconds
        {
            get { return _leftSeconds; }
            // Out-of-range input here counts as no time left, giving left 0 and current equal to
            // the total.
            set { if ((value >= 0) && (value <= _totalSeconds)) { _leftSeconds = value; } else { _leftSeconds = 0; } _currentSeconds = _totalSeconds - _leftSeconds; Invalidate(); }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; Invalidate(); }
        }

        public Color TextForeground
        {
            get { return _textForeground; }
            set { _textForeground = value; Invalidate(); }
        }
        #endregion

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            // On a 200×300 canvas: min is 200 and the stroke is 16. The square is shifted down by
            // 50 and inset by 8 to (8,58,192,242), so the whole stroke stays inside the square.
            int min = Math.Min(canvas.Width, canvas.Height);
            float strokeWidth = min * 0.08F;

            var rect = new RectF(0, 0, min, min);
            rect.Offset((canvas.Width - min) / 2, (canvas.Height - min) / 2);
            rect.Inset(strokeWidth / 2, strokeWidth / 2);

            Paint paint = new Paint();
            paint.SetStyle(Paint.Style.Stroke);
            paint.AntiAlias = true;
            paint.StrokeWidth = strokeWidth;
            paint.Color = Color.Gray;

            Path path1 = new Path();
            // The gray arc starts at the top (270°) and sweeps counterclockwise by the elapsed
            // fraction; at 22/60 that is −132°. ArcTo treats a 360° sweep as zero, so a finished
            // countdown uses a full oval instead.
            if (_currentSeconds != _totalSeconds) { path1.ArcTo(rect, 270, -360F * _currentSeconds / _totalSeconds); } else { path1.AddOval(rect, Path.Direction.Cw); }
            canvas.DrawPath(path1, paint);

            Path path2 = new Path();
            // The orange arc sweeps clockwise over the rest (228° at 22/60) and meets the gray one
            // at 138°. At zero elapsed it is a full oval.
            if (_currentSeconds != 0) { path2.ArcTo(rect, 270, 360F - 360F * _currentSeconds / _totalSeconds); } else { path2.AddOval(rect, Path.Direction.Cw); }
            paint.Color = Color.Orange;
            canvas.DrawPath(path2, paint);

            string text = _text;
            if (string.IsNullOrEmpty(text))
            {
                // For example, 3725 s left shows "01:02:05" and 90061 s shows "01:01:01:01".
                var leftTime = TimeSpan.FromSeconds(_totalSeconds - _currentSeconds);

                if (leftTime.Days > 0)
                {
                    text = string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}", leftTime.Days, leftTime.Hours, leftTime.Minutes, leftTime.Seconds);
                }
                else if (leftTime.Hours > 0)
                {
                    text = string.Format("{0:D2}:{1:D2}:{2:D2}", leftTime.Hours, leftTime.Minutes, leftTime.Seconds);
                }
                else
                {
                    text = string.Format("{0:D2}:{1:D2}", leftTime.Minutes, leftTime.Seconds);
                }
            }

            Paint paintText = new Paint();
            paintText.SetStyle(Paint.Style.Fill);
            paintText.SetTypeface(Typeface.SansSerif);
            paintText.Color = _textForeground;
            // The base size uses integer division (200/6 = 33). Each character under 11 adds
            // strokeWidth/5, so "00:38" with a 16 px stroke gets 33 + 6×3.2 = 52.2.
            paintText.TextSize = min / 6;
            if (text.Length < 11) { paintText.TextSize = paintText.TextSize + ((11 - text.Length) * strokeWidth / 5); }
            // The text is centered horizontally by its measured width; the baseline at the center
            // plus a third of the text size roughly centers it vertically.
            canvas.DrawText(text, rect.CenterX() - paintText.MeasureText(text) / 2, rect.CenterY() + paintText.TextSize / 3, paintText);
        }
    }
}
