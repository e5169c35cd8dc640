/*
 * Builds the XAML text for a drawing-based export, one fragment per Illustrator object. Each
 * Create*Tag method returns either the opening or the closing markup, chosen by isStartTag, so a
 * caller must call it with true, then emit the children, then call it with false to keep the
 * elements balanced. The document tag wraps everything in a Viewbox holding a Rectangle whose fill
 * is a DrawingBrush. Layers, groups and compound paths become nested DrawingGroups, and each path
 * becomes a GeometryDrawing with an optional pen and fill. The sizes come from the shared
 * XamlHelper.VisibleRect, and text frames produce no markup.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Exporter.Core.StyleProcessors;

using System.Text;

namespace Exporter.Core.Actions
{
    /// <summary>
    /// Class for creating tags in the drawing xaml.
    /// </summary>
    class DrawingTagCreator : ITagCreator
    {
        #region ITagCreator Members

        public string CreateDocumentTag(Illustrator.Document document, bool isStartTag)
        {
            StringBuilder xaml = new StringBuilder();
            if (isStartTag) // start tag
            {
                // One viewport size sets both the Viewbox and the inner Rectangle. Invariant
                // culture keeps a dot as the decimal separator in every locale, so a width of
                // 612.5 is written "612.5" and never "612,5", which XAML would reject.
                Size viewportSize = XamlHelper.VisibleRect.Size;

                xaml.AppendLine("<Viewbox ");
                xaml.AppendLine("\t" + XamlHelper.XamlNamespace + " ");
                xaml.AppendLine("\t" + XamlHelper.XamlPresentationNamespace + " ");
                xaml.Append("\tWidth=\"" + viewportSize.Width.ToString(CultureInfo.InvariantCulture) + "\" Height=\""
                    + viewportSize.Height.ToString(CultureInfo.InvariantCulture) + "\"");
                xaml.AppendLine(">");
                xaml.AppendLine();

                xaml.Append("<Rectangle ");

                xaml.Append("Width=\"" + viewportSize.Width.ToString(CultureInfo.InvariantCulture) + "\" Height=\""
                    + viewportSize.Height.ToString(CultureInfo.InvariantCulture) + "\" ");

                xaml.AppendLine(">");

                xaml.AppendLine("<Rectangle.Fill>");
                xaml.AppendLine("<DrawingBrush>");
                xaml.AppendLine("<DrawingBrush.Drawing>");
                xaml.AppendLine("<DrawingGroup>");
                xaml.AppendLine("<DrawingGroup.Children>");

                xaml.AppendLine();
            }
            else // end tag
            {
                // These closing tags undo the start branch in exact reverse order. Adding or
                // removing an element in one branch without the other breaks the nesting.
                xaml.AppendLine("</DrawingGroup.Children>");
                xaml.AppendLine("</DrawingGroup>");
                xaml.AppendLine("</DrawingBrush.Drawing>");
                xaml.AppendLine("</DrawingBrush>");
                xaml.AppendLine("</Rectangle.Fill>");
                xaml.AppendLine("</Rectangle>");
                xaml.AppendLine("</Viewbox>");
            }

            return xaml.ToString();
        }

        public string CreateLayerTag(Illustrator.Layer layer, bool isStartTag)
        {
            StringBuilder xaml = new StringBuilder();

            // The test is on PageItems only, so sublayers are not counted. The same test runs on
            // both the start and end calls, so an empty layer emits nothing on either call and the
            // output stays balanced.
            if (layer.PageItems.Count > 0)
            {
                if (isStartTag) // start tag
                {
                    xaml.AppendLine("<DrawingGroup>");
                    xaml.AppendLine("<DrawingGroup.Children>");
                }
                else // end tag
                {
                    xaml.AppendLine("</DrawingGroup.Children>");
                    xaml.AppendLine("</DrawingGroup>");
                }
            }

            return xaml.ToString();
        }

        public string CreateGroupTag(Illustrator.GroupItem group, bool isStartTag)
        {
            StringBuilder xaml = new StringBuilder();

            // An empty group emits no DrawingGroup on either call, which keeps the start and end
            // output matched.
            if (group.PageItems.Count > 0)
            {
                if (isStartTag) // start tag
                {
                    xaml.AppendLine("<DrawingGroup>");
                    xaml.AppendLine("<DrawingGroup.Children>");
                }
                else // end tag
                {
                    xaml.AppendLine("</DrawingGroup.Children>");
                    xaml.AppendLine("</DrawingGroup>");
                }
            }

            return xaml.ToString();
        }

        public string CreateCompoundPathTag(Illustrator.CompoundPathItem compoundPath, bool isStartTag)
        {
            StringBuilder xaml = new StringBuilder();

            // A compound path is tested on its PathItems rather than PageItems. Each sub-path
            // inside it becomes its own GeometryDrawing child of this DrawingGroup.
            if (compoundPath.PathItems.Count > 0)
            {
                if (isStartTag) // start tag
                {
                    xaml.AppendLine("<DrawingGroup>");
                    xaml.AppendLine("<DrawingGroup.Children>");
                }
                else // end tag
                {
                    xaml.AppendLine("</DrawingGroup.Children>");
                    xaml.AppendLine("</DrawingGroup>");
                }
            }

            return xaml.ToString();
        }

        public string CreatePathTag(Illustrator.PathItem path, bool isStartTag)
        {
            StringBuilder xaml = new StringBuilder();

            if (isStartTag) // start tag
            {
                // Divides the opacity by 100, so 75 becomes 0.75. The pen brush and the fill brush
                // both receive this value.
                double pathOpacity = path.Opacity / 100F;

                xaml.AppendLine("<GeometryDrawing ");
                xaml.AppendLine("Geometry=\"" + XamlHelper.CreatePathData(path) + "\" ");
                xaml.AppendLine(">");

                if (path.Stroked)
                {
                    xaml.AppendLine("<GeometryDrawing.Pen>");
                    xaml.AppendLine("<Pen ");

                    xaml.Append("Thickness=\"" + path.StrokeWidth.ToString(CultureInfo.InvariantCulture) + "\" ");

                    PenLineCap lineCap = PenLineCap.Flat;
                    // Projecting caps map to Square and round caps map to Round. Any other cap
                    // stays Flat. The same cap is written for both ends of the line.
                    if (path.StrokeCap == Illustrator.AiStrokeCap.aiProjectingEndCap)
                        lineCap = PenLineCap.Square;
                    else if (path.StrokeCap == Illustrator.AiStrokeCap.aiRoundEndCap)
                        lineCap = PenLineCap.Round;
                    xaml.Append("EndLineCap=\"" + lineCap + "\" StartLineCap=\"" + lineCap + "\" ");

                    PenLineJoin lineJoin = PenLineJoin.Miter;

                    // Bevel and round joins are mapped explicitly, and every other join falls back
                    // to Miter.
                    if (path.StrokeJoin == Illustrator.AiStrokeJoin.aiBevelEndJoin)
                        lineJoin = PenLineJoin.Bevel;
                    else if (path.StrokeJoin == Illustrator.AiStrokeJoin.aiRoundEndJoin)
                        lineJoin = PenLineJoin.Round;
                    xaml.Append("LineJoin=\"" + lineJoin + "\" ");

                    // Halves the Illustrator miter limit, keeps it at 1 or more, then truncates it
                    // to an int. For example, 10 gives 5, 7 gives 3.5 and then 3, and 1 gives 0.5,
                    // which is raised to 1.
                    int miterLimit = (int)Math.Max(1, path.StrokeMiterLimit / 2);
                    xaml.Append("MiterLimit=\"" + miterLimit + "\" ");

                    xaml.AppendLine(">");

                    xaml.AppendLine("<Pen.Brush>");
                    xaml.AppendLine(XamlHelper.CreateBrushTag(path.StrokeColor, pathOpacity));
                    xaml.AppendLine("</Pen.Brush>");
                    xaml.AppendLine("</Pen>");
                    xaml.AppendLine("</GeometryDrawing.Pen>");
                }

                // If a path is neither stroked nor filled, the GeometryDrawing carries geometry
                // only and nothing is drawn.
                if (path.Filled)
                {
                    xaml.Append("<GeometryDrawing.Brush ");

                    xaml.AppendLine(">");
                    xaml.AppendLine(XamlHelper.CreateBrushTag(path.FillColor, pathOpacity));

                    xaml.AppendLine("</GeometryDrawing.Brush>");
                }
            }
            else // end tag
            {
                // The start call writes everything inside the GeometryDrawing, so the end call
                // only has to close that single element.
                xaml.AppendLine("</GeometryDrawing>");
            }

            return xaml.ToString();
        }

        public string CreateTextTag(Illustrator.TextFrame text, bool isStartTag)
        {
            // Text frames contribute an empty string to this output on both the start and end
            // calls.
            return "";
        }

        #endregion
    }
}
