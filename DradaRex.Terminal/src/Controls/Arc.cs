/*
 * Draws a ring band as a WPF shape. The three dependency properties each re-render the shape on
 * change and feed DefiningGeometry, which builds one closed path: the outer arc, a radial line
 * inward, the inner arc back and the closing edge. Angles are in degrees, start at the top and run
 * clockwise.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DradaRex.Terminal.Controls
{
    /// <summary>
    /// A ring band from StartAngle to EndAngle, in degrees clockwise from the top, ArcThickness
    /// wide inside the element's bounds (the Blend Arc shape that RoundProgressControl turns).
    /// </summary>
    public class Arc : Shape
    {
        public static readonly DependencyProperty StartAngleProperty = DependencyProperty.Register("StartAngle", typeof(double), typeof(Arc),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty EndAngleProperty = DependencyProperty.Register("EndAngle", typeof(double), typeof(Arc),
            new FrameworkPropertyMetadata(360.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty ArcThicknessProperty = DependencyProperty.Register("ArcThickness", typeof(double), typeof(Arc),
            new FrameworkPropertyMetadata(10.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public double StartAngle
        {
            get { return (double)GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        public double EndAngle
        {
            get { return (double)GetValue(EndAngleProperty); }
            set { SetValue(EndAngleProperty, value); }
        }

        public double ArcThickness
        {
            get { return (double)GetValue(ArcThicknessProperty); }
            set { SetValue(ArcThicknessProperty, value); }
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                // The sweep is clamped to 0..360, so an EndAngle at or below StartAngle draws
                // nothing and a sweep over a full turn draws as a full ring.
                double sweep = Math.Max(0.0, Math.Min(360.0, EndAngle - StartAngle));
                // The outer radius fits the smaller side: a 100 by 60 shape gives 30, and with the
                // default thickness of 10 the inner radius is 20.
                double outer = Math.Min(ActualWidth, ActualHeight) / 2;
                // A thickness larger than the radius is capped so the inner radius never goes
                // below zero.
                double inner = Math.Max(0.0, outer - ArcThickness);
                if (sweep <= 0 || outer <= 0) return Geometry.Empty;

                var center = new Point(ActualWidth / 2, ActualHeight / 2);
                // A full turn is drawn as two halves; one arc segment can't start and end at the
                // same point.
                if (sweep >= 360.0) sweep = 359.99;
                // WPF needs the large-arc flag when the sweep exceeds half a turn, to choose the
                // longer of the two arcs between the same end points.
                bool large = sweep > 180.0;
                double end = StartAngle + sweep;

                var figure = new PathFigure { StartPoint = PointAt(center, outer, StartAngle), IsClosed = true };
                figure.Segments.Add(new ArcSegment(PointAt(center, outer, end), new Size(outer, outer), 0, large, SweepDirection.Clockwise, true));
                figure.Segments.Add(new LineSegment(PointAt(center, inner, end), true));
                // The inner arc runs back counterclockwise so the figure closes along the start
                // edge; with an inner radius of 0 both of its points are the centre and the band
                // becomes a pie slice.
                figure.Segments.Add(new ArcSegment(PointAt(center, inner, StartAngle), new Size(inner, inner), 0, large, SweepDirection.Counterclockwise, true));
                return new PathGeometry(new[] { figure });
            }
        }

        static Point PointAt(Point center, double radius, double angle)
        {
            // Converts an angle from the top, clockwise, to screen coordinates where y grows
            // downward: 90 degrees gives the centre plus the radius on x at the centre's y.
            double radians = angle * Math.PI / 180.0;
            return new Point(center.X + radius * Math.Sin(radians), center.Y - radius * Math.Cos(radians));
        }
    }
}
