/*
 * Writes the Canvas form of XAML. The document opens a root Canvas sized to the visible area, and
 * each layer, group and compound path that holds items opens a nested Canvas. Each path becomes a
 * Path with its data, stroke settings and brushes, and text frames give nothing. Every method is
 * called once with isStartTag true and once with it false for the same element, and the two calls
 * must return matching halves. Numbers are formatted with the invariant culture, so a machine that
 * writes decimal commas still gets 300.5, not 300,5.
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
    /// Class for creating tags in the canvas xaml.
    /// </summary>
    class CanvasTagCreator : ITagCreator
    {
        #region ITagCreator Members

        public string CreateDocumentTag(Illustrator.Document document, bool isStartTag)
        {
            StringBuilder xaml = new StringBuilder();
            if (isStartTag) // start tag
            {
                // Reads the rect that XamlHelper.Initialize filled during the start call of
                // DefaultActionHandler.HandleDocument; bounds 10 200 310 0 give 300 by 200.
                Size viewportSize = XamlHelper.VisibleRect.Size;

                xaml.AppendLine("<Canvas ");
                xaml.AppendLine("\t" + XamlHelper.XamlNamespace + " ");
                xaml.AppendLine("\t" + XamlHelper.XamlPresentationNamespace + " ");
                xaml.Append("\tWidth=\"" + viewportSize.Width.ToString(CultureInfo.InvariantCulture) + "\" Height=\""
                    + viewportSize.Height.ToString(CultureInfo.InvariantCulture) + "\"");
                xaml.AppendLine(">");
                xaml.AppendLine();
            }
            else // end tag
            {
                xaml.AppendLine("</Canvas>");
            }

            return xaml.ToString();
        }

        /// <summary>
        /// An empty layer writes nothing, as in DrawingTagCreator.
        /// </summary>
        public string CreateLayerTag(Illustrator.Layer layer, bool isStartTag)
        {
            // Only PageItems are counted, not sublayers. A layer holding just sublayers writes no
            // Canvas, and their Canvases land in its parent, as with the front layer in
            // ExportTests.
            return CreateCanvasTag(layer.PageItems.Count, isStartTag);
        }

        public string CreateGroupTag(Illustrator.GroupItem group, bool isStartTag)
        {
            return CreateCanvasTag(group.PageItems.Count, isStartTag);
        }

        public string CreateCompoundPathTag(Illustrator.CompoundPathItem compoundPath, bool isStartTag)
        {
            // Counts the member paths; each of them still writes its own Path inside this Canvas.
            return CreateCanvasTag(compoundPath.PathItems.Count, isStartTag);
        }

        public string CreatePathTag(Illustrator.PathItem path, bool isStartTag)
        {
            StringBuilder xaml = new StringBuilder();

            if (isStartTag) // start tag
            {
                // Illustrator opacity runs from 0 to 100; 50 becomes 0.5, which goes on both
                // brushes.
                double pathOpacity = path.Opacity / 100F;

                xaml.AppendLine("<Path ");
                // Points are moved into the visible area with y flipped: anchor 15,190 in bounds
                // 10 200 310 0 becomes 5,10.
                xaml.AppendLine("Data=\"" + XamlHelper.CreatePathData(path) + "\" ");

                if (path.Stroked)
                {
                    xaml.Append("StrokeThickness=\"" + path.StrokeWidth.ToString(CultureInfo.InvariantCulture) + "\" ");

                    // The same rules as the Pen of DrawingTagCreator.
                    PenLineCap lineCap = PenLineCap.Flat;
                    // A butt cap keeps Flat, and the same cap is written for both ends.
                    if (path.StrokeCap == Illustrator.AiStrokeCap.aiProjectingEndCap)
                        lineCap = PenLineCap.Square;
                    else if (path.StrokeCap == Illustrator.AiStrokeCap.aiRoundEndCap)
                        lineCap = PenLineCap.Round;
                    xaml.Append("StrokeEndLineCap=\"" + lineCap + "\" StrokeStartLineCap=\"" + lineCap + "\" ");

                    PenLineJoin lineJoin = PenLineJoin.Miter;
                    if (path.StrokeJoin == Illustrator.AiStrokeJoin.aiBevelEndJoin)
                        lineJoin = PenLineJoin.Bevel;
                    else if (path.StrokeJoin == Illustrator.AiStrokeJoin.aiRoundEndJoin)
                        lineJoin = PenLineJoin.Round;
                    xaml.Append("StrokeLineJoin=\"" + lineJoin + "\" ");

                    // Half the Illustrator limit, at least 1, truncated to an integer: 10 gives 5,
                    // and 3 gives 1.5, then 1.
                    int miterLimit = (int)Math.Max(1, path.StrokeMiterLimit / 2);
                    xaml.Append("StrokeMiterLimit=\"" + miterLimit + "\" ");
                }

                // Closes only the opening tag; the brush property elements follow, and the end
                // call writes </Path>.
                xaml.AppendLine(">");

                if (path.Stroked)
                {
                    xaml.AppendLine("<Path.Stroke>");
                    // Stroke comes before fill; Gray 100 gives #000000 and RGB 255,0,0 gives
                    // #FF0000.
                    xaml.AppendLine(XamlHelper.CreateBrushTag(path.StrokeColor, pathOpacity));
                    xaml.AppendLine("</Path.Stroke>");
                }

                if (path.Filled)
                {
                    xaml.AppendLine("<Path.Fill>");
                    xaml.AppendLine(XamlHelper.CreateBrushTag(path.FillColor, pathOpacity));
                    xaml.AppendLine("</Path.Fill>");
                }
            }
            else // end tag
            {
                xaml.AppendLine("</Path>");
            }

            return xaml.ToString();
        }

        /// <summary>
        /// Returns an empty string, so text frames add nothing to the canvas output.
        /// </summary>
        public string CreateTextTag(Illustrator.TextFrame text, bool isStartTag)
        {
            return "";
        }

        #endregion

        /// <summary>
        /// Opens or closes a nested Canvas when its element holds any items, so the start and end
        /// calls stay balanced.
        /// </summary>
        private string CreateCanvasTag(int itemCount, bool isStartTag)
        {
            // Returning nothing for both calls keeps the output balanced, as long as the count is
            // the same at the end call as at the start.
            if (itemCount == 0)
                return "";

            return isStartTag ? "<Canvas>" + Environment.NewLine : "</Canvas>" + Environment.NewLine;
        }
    }
}
