using System;
using System.Globalization;
using System.Text;
using System.Windows;

namespace Exporter.Core.StyleProcessors
{
    /// <summary>
    /// Contains the namespaces, path data and brushes shared by the tag creators.
    /// </summary>
    public static class XamlHelper
    {
        public const string XamlNamespace = "xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"";
        public const string XamlPresentationNamespace = "xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"";

        // visible area of the active document: X is its left, Y its top, in Illustrator points
        private static Rect _visibleRect;

        public static Rect VisibleRect
        {
            get { return _visibleRect; }
        }

        /// <summary>
        /// Reads the visible bounds [left, top, right, bottom] of the active document, whose y
        /// grows upward.
        /// </summary>
        public static void Initialize()
        {
            double[] bounds = ObjectRegistry.AiApplication.ActiveDocument.VisibleBounds;
            _visibleRect = new Rect(bounds[0], bounds[1], bounds[2] - bounds[0], bounds[1] - bounds[3]);
        }

        /// <summary>
        /// Moves to the first anchor, then draws a cubic segment to each next anchor. A closed path
        /// gets one more segment back to the first anchor.
        /// </summary>
        public static string CreatePathData(Illustrator.PathItem path)
        {
            Illustrator.PathPoints points = path.PathPoints;
            StringBuilder data = new StringBuilder("M " + MapPoint(points[1].Anchor));

            int segmentCount = path.Closed ? points.Count : points.Count - 1;
            for (int i = 1; i <= segmentCount; i++)
            {
                Illustrator.PathPoint from = points[i], to = points[i % points.Count + 1];
                data.Append(" C " + MapPoint(from.RightDirection) + " " + MapPoint(to.LeftDirection) + " "
                    + MapPoint(to.Anchor));
            }

            if (path.Closed)
                data.Append(" Z");

            return data.ToString();
        }

        // maps an Illustrator point into the visible area, where y grows downward
        private static string MapPoint(double[] point)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1}", point[0] - VisibleRect.X,
                VisibleRect.Y - point[1]);
        }

        /// <summary>
        /// Creates a SolidColorBrush from an RGBColor (0 to 255), a CMYKColor (0 to 100) or a
        /// GrayColor (the per cent of black).
        /// </summary>
        public static string CreateBrushTag(object color, double opacity)
        {
            double red = 0, green = 0, blue = 0;
            if (color is Illustrator.RGBColor)
            {
                Illustrator.RGBColor rgb = color as Illustrator.RGBColor;
                red = rgb.Red;
                green = rgb.Green;
                blue = rgb.Blue;
            }
            else if (color is Illustrator.CMYKColor)
            {
                Illustrator.CMYKColor cmyk = color as Illustrator.CMYKColor;
                double white = 255 * (1 - cmyk.Black / 100);
                red = white * (1 - cmyk.Cyan / 100);
                green = white * (1 - cmyk.Magenta / 100);
                blue = white * (1 - cmyk.Yellow / 100);
            }
            else if (color is Illustrator.GrayColor)
            {
                red = green = blue = 255 * (1 - (color as Illustrator.GrayColor).Gray / 100);
            }

            return string.Format(CultureInfo.InvariantCulture, "<SolidColorBrush Color=\"#{0:X2}{1:X2}{2:X2}\" Opacity=\"{3}\" />",
                (int)Math.Round(red), (int)Math.Round(green), (int)Math.Round(blue), opacity);
        }
    }
}
