// Stand-in for the SkiaSharp.Views.Forms package (not served): the canvas view draws with the real
// SkiaSharp onto a surface of its own size and keeps it, so a host or test can look at the picture.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    /// <summary>What the platform renderer calls on the view: the host plays that part.</summary>
    public interface ISKCanvasViewController
    {
        void OnTouch(SKTouchEventArgs e);
    }

    public class SKCanvasView : View, ISKCanvasViewController
    {
        /// <summary>Pixels per Forms unit (the display density), set by the host.</summary>
        public static float PixelScale { get; set; } = 1;

        private SKImageInfo _info;

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;
        public event EventHandler<SKTouchEventArgs> Touch;

        public bool EnableTouchEvents { get; set; }

        /// <summary>The surface of the last paint.</summary>
        public SKSurface Surface { get; private set; }

        /// <summary>
        /// Paints now: the view's size times PixelScale, at least 1x1 pixel. The surface is kept
        /// while the size stays, so like the device's bitmap it holds the previous picture.
        /// </summary>
        public void InvalidateSurface()
        {
            int width = Math.Max(1, (int)(Width * PixelScale));
            int height = Math.Max(1, (int)(Height * PixelScale));
            if (Surface == null || _info.Width != width || _info.Height != height)
            {
                Surface?.Dispose();
                _info = new SKImageInfo(width, height);
                Surface = SKSurface.Create(_info);
            }
            OnPaintSurface(new SKPaintSurfaceEventArgs(Surface, _info));
            Surface.Canvas.Flush();
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        protected virtual void OnTouch(SKTouchEventArgs e)
        {
            Touch?.Invoke(this, e);
        }

        void ISKCanvasViewController.OnTouch(SKTouchEventArgs e)
        {
            if (EnableTouchEvents)
                OnTouch(e);
        }

        /// <summary>A view that gets a new size is drawn again, as on the device.</summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public enum SKTouchAction { Pressed, Moved, Released }

    public class SKTouchEventArgs : EventArgs
    {
        public SKTouchEventArgs(long id, SKTouchAction type, SKPoint location)
        {
            Id = id;
            ActionType = type;
            Location = location;
        }

        public long Id { get; }
        public SKTouchAction ActionType { get; }
        public SKPoint Location { get; }
        public bool Handled { get; set; }
    }

    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color)
        {
            return new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
        }
    }
}
