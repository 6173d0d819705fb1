/*
 * Shows a popup of 33 color swatches, drawn as circles on a SkiaSharp canvas in a five-column
 * grid. Each paint lays out the shared swatch list when needed and draws every swatch. A touch
 * release on a swatch records it; the next paint draws a ring around it, passes its color to
 * OnAction and closes the popup. The touch handler only records the choice and asks for a repaint,
 * so the callback and the close always come from the paint handler. Three properties pass colors
 * through to named elements from the XAML.
 */
using System;
using System.Collections.Generic;
using Rg.Plugins.Popup.Extensions;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ColorPickerPopup
    {
        /// <summary>
        /// Shared by every popup instance. Positions and radii are written into these items again
        /// whenever the canvas width changes, so they match the latest canvas width painted.
        /// </summary>
        private static readonly List<ColorPickerItem> ColorPicks = new List<ColorPickerItem>
        {
            new ColorPickerItem("#25c5db"),
            new ColorPickerItem("#0098a6"),
            new ColorPickerItem("#0e47a1"),
            new ColorPickerItem("#1665c1"),
            new ColorPickerItem("#039be6"),
            new ColorPickerItem("#64b5f6"),

            new ColorPickerItem("#ff7000"),
            new ColorPickerItem("#ff9f00"),
            new ColorPickerItem("#ffb200"),
            new ColorPickerItem("#cf9702"),
            new ColorPickerItem("#8c6e63"),
            new ColorPickerItem("#6e4c42"),

            new ColorPickerItem("#d52f31"),
            new ColorPickerItem("#ff1643"),
            new ColorPickerItem("#f44236"),
            new ColorPickerItem("#ec407a"),
            new ColorPickerItem("#ad1457"),
            new ColorPickerItem("#6a1b9a"),
            new ColorPickerItem("#ab48bf"),
            new ColorPickerItem("#b968c7"),

            new ColorPickerItem("#00695b"),
            new ColorPickerItem("#00887a"),
            new ColorPickerItem("#4cb6ac"),
            new ColorPickerItem("#307c32"),
            new ColorPickerItem("#43a047"),
            new ColorPickerItem("#64dd16"),

            new ColorPickerItem("#222222"),
            new ColorPickerItem("#5f7c8c"),
            new ColorPickerItem("#b1bec6"),
            new ColorPickerItem("#465a65"),
            new ColorPickerItem("#607d8d"),
            new ColorPickerItem("#91a5ae"),
            new ColorPickerItem("#ffffff")
        };

        /// <summary>
        /// Static, so layout runs for the first paint in the process and again whenever a canvas
        /// of another pixel width is painted.
        /// </summary>
        private static bool _colorPicksInitialized = false;

        /// <summary>
        /// Pixel width used by the last layout; the paint handler compares it with the current
        /// canvas width.
        /// </summary>
        private static int _colorPicksWidth;

        private const int ColorsPerRow = 5;
        private const int CanvasPadding = 5;

        private readonly SKPaint _clrPickPaint =
            new SKPaint {Style = SKPaintStyle.Fill, IsAntialias = true};

        /// <summary>
        /// Stroke-only paint, so the highlight around the picked swatch is a ring and not a filled
        /// circle.
        /// </summary>
        private readonly SKPaint _pickedClrPaint =
            new SKPaint {Style = SKPaintStyle.Stroke, StrokeWidth = 5, IsAntialias = true};

        private ColorPickerItem _pickedColor;
        /// <summary>
        /// Set by a touch release on a swatch and cleared by the paint that reports it, so one pick
        /// fires OnAction only once.
        /// </summary>
        private bool _colorChanged;

        public ColorPickerPopup()
        {
            InitializeComponent();
        }

        public Color PopupBackgroundColor
        {
            get => gridPopup.BackgroundColor;
            set => gridPopup.BackgroundColor = value;
        }

        public Color HeaderTextColor
        {
            get => labelHeader.TextColor;
            set => labelHeader.TextColor = value;
        }

        public Color CancelTextColor
        {
            get => buttonCancel.TextColor;
            set => buttonCancel.TextColor = value;
        }

        private async void Cancel_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }

        private async void CanvasView_OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var info = e.Info;
            var canvas = e.Surface.Canvas;

            canvas.Clear();

            // Layout runs before drawing because swatch positions and radii must match the current
            // canvas width.
            if (!_colorPicksInitialized || _colorPicksWidth != info.Width)
                InitializeColorPicks(info.Width);

            foreach (var item in ColorPicks)
            {
                _clrPickPaint.Color = item.Color.ToSKColor();
                canvas.DrawCircle(item.Position.X, item.Position.Y, item.Radius, _clrPickPaint);
            }

            if (_pickedColor != null)
            {
                _pickedClrPaint.Color = _pickedColor.Color.ToSKColor();
                // The ring's radius is 10 larger than the swatch's, so it circles the swatch with
                // a gap.
                canvas.DrawCircle(_pickedColor.Position.X, _pickedColor.Position.Y,
                    _pickedColor.Radius + 10, _pickedClrPaint);

                if (_colorChanged)
                {
                    // Cleared before the await, so a repaint while the popup closes does not
                    // report the same pick again.
                    _colorChanged = false;
                    OnAction?.Invoke(_pickedColor.Color);
                    await Navigation.PopPopupAsync();
                }
            }
        }

        private static void InitializeColorPicks(int skImageWidth)
        {
            // Integer division. For example, width 510 gives cellWidth (510 - 10) / 5 = 100, a
            // first center at (55, 55) and radius 50 - 10 = 40.
            var cellWidth = (skImageWidth - CanvasPadding * 2) / ColorsPerRow;
            var firstCellCenteredPos = new SKPoint(cellWidth / 2 + CanvasPadding, cellWidth / 2 + CanvasPadding);
            var col = 1;
            var row = 1;
            var radius = cellWidth / 2 - CanvasPadding * 2;

            foreach (var colorPick in ColorPicks)
            {
                // Wraps after the fifth column, so 33 swatches fill 7 rows with 3 in the last row.
                // In the example above, the sixth swatch goes to (55, 155).
                if (col > ColorsPerRow)
                {
                    col = 1;
                    row++;
                }

                var posX = firstCellCenteredPos.X + cellWidth * (col - 1);
                var posY = firstCellCenteredPos.Y + cellWidth * (row - 1);

                colorPick.Radius = radius;
                colorPick.Position = new SKPoint(posX, posY);
                col++;
            }

            _colorPicksWidth = skImageWidth;
            _colorPicksInitialized = true;
        }

        private void CanvasView_Touch(object sender, SKTouchEventArgs e)
        {
            // Only a release picks a color, so a press alone changes nothing.
            if (e.ActionType == SKTouchAction.Released)
            {
                var point = e.Location;

                foreach (var colorPick in ColorPicks)
                    if (colorPick.IsTouched(point))
                    {
                        _colorChanged = true;
                        _pickedColor = colorPick;
                        break;
                    }

                // Called even when no swatch was hit; then _colorChanged stays false and the
                // repaint fires no callback.
                canvasView.InvalidateSurface();
            }

            // Marks every touch event as handled, which SkiaSharp needs in order to keep sending
            // the later events of a touch, including the release.
            e.Handled = true;
        }
    }
}
