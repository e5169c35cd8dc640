/*
 * Runs Program.Main end to end on a document written to a temporary file, capturing Console.Out
 * and parsing it as XML. Both forms are checked for back-to-front order, size, pen or stroke
 * settings, brush colours and culture-independent numbers. A further test checks that bad starts
 * exit with 1 and print no XAML.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Exporter.Core;
using Exporter.Core.Actions;
using Xunit;

// The start and the registry are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Exporter.Core.Tests
{
    public class ExportTests
    {
        // Two top-level layers: the back one (index 2) holds a group and a compound path, the front
        // one an empty sublayer and a sublayer with the main path. Paths are told apart by the x of
        // their first anchor, which runs from 1 (backmost) to 5 (frontmost) once mapped.
        private const string Document = @"<Document VisibleBounds='10 200 310 0'>
  <Layer>
    <Layer>
      <PathItem Closed='true' Opacity='50' Filled='true' Stroked='true' StrokeWidth='2'
                StrokeCap='aiRoundEndCap' StrokeJoin='aiBevelEndJoin' StrokeMiterLimit='10'>
        <FillColor><RGBColor Red='255' Green='0' Blue='0' /></FillColor>
        <StrokeColor><GrayColor Gray='100' /></StrokeColor>
        <PathPoint Anchor='15 190' LeftDirection='15 190' RightDirection='25 190' />
        <PathPoint Anchor='115 90' LeftDirection='105 90' RightDirection='115 90' />
      </PathItem>
    </Layer>
    <Layer />
  </Layer>
  <Layer>
    <GroupItem>
      <PathItem Opacity='100'>
        <PathPoint Anchor='14 150' LeftDirection='14 150' RightDirection='14 150' />
        <PathPoint Anchor='34 150' LeftDirection='34 150' RightDirection='34 150' />
      </PathItem>
      <PathItem Opacity='100' Filled='true'>
        <FillColor><GrayColor Gray='25' /></FillColor>
        <PathPoint Anchor='13 150' LeftDirection='13 150' RightDirection='13 150' />
      </PathItem>
      <TextFrame />
    </GroupItem>
    <CompoundPathItem>
      <PathItem Opacity='100' Filled='true'>
        <FillColor><CMYKColor Cyan='0' Magenta='100' Yellow='100' Black='20' /></FillColor>
        <PathPoint Anchor='12 150' LeftDirection='12 150' RightDirection='12 150' />
      </PathItem>
      <PathItem Opacity='100'>
        <PathPoint Anchor='11 150' LeftDirection='11 150' RightDirection='11 150' />
      </PathItem>
    </CompoundPathItem>
  </Layer>
</Document>";

        /// <summary>
        /// Traced through bounds 10 200 310 0: anchor 15,190 maps to 5,10, right direction 25,190
        /// to 15,10, left direction 105,90 to 95,110, and anchor 115,90 to 105,110. Being closed,
        /// the path adds a segment back to 5,10 and ends with Z.
        /// </summary>
        private const string MainPathData = "M 5,10 C 15,10 95,110 105,110 C 105,110 5,10 5,10 Z";

        private static string WriteDocument()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, Document);
            return file;
        }

        /// <summary>
        /// Output is read in finally, so the caller gets what was written even if Main throws.
        /// Error messages go to standard error and are not captured.
        /// </summary>
        private static int Run(out string output, params string[] args)
        {
            StringWriter writer = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(writer);
            try
            {
                return Program.Main(args);
            }
            finally
            {
                Console.SetOut(console);
                output = writer.ToString();
            }
        }

        // a machine whose culture writes a decimal comma, with a fractional width and stroke
        private static XElement RunWithDecimalComma(string type)
        {
            string file = Path.GetTempFileName();
            // The first replacement widens the visible bounds so the width becomes 300.5; de-DE
            // would write that as 300,5 if the invariant culture were not used.
            File.WriteAllText(file, Document.Replace("310 0", "310.5 0").Replace("StrokeWidth='2'", "StrokeWidth='0.5'"));
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                string output;
                Run(out output, type, file);
                return XElement.Parse(output);
            }
            finally
            {
                // Restored so later tests keep the original culture.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// The root declares this as its default namespace, so every element lookup needs it.
        /// </summary>
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        [Fact]
        public void DrawingExportWritesTheDocumentBackToFront()
        {
            string output;
            Assert.Equal(0, Run(out output, "Drawing", WriteDocument()));

            XElement viewbox = XElement.Parse(output);
            Assert.Equal("Viewbox", viewbox.Name.LocalName);
            XElement rectangle = viewbox.Element(Xaml + "Rectangle");
            // Width 310 - 10 and height 200 - 0 from VisibleBounds.
            Assert.Equal(new[] { "300", "200" }, new[] { (string)viewbox.Attribute("Width"), (string)viewbox.Attribute("Height") });
            Assert.Equal(new[] { "300", "200" }, new[] { (string)rectangle.Attribute("Width"), (string)rectangle.Attribute("Height") });

            XElement[] drawings = viewbox.Descendants(Xaml + "GeometryDrawing").ToArray();
            // One-point paths are open with no segment, so they are only a move; x is anchor x -
            // 10 and y is 200 - 150. The order, compound path members then group members then main
            // path, shows children are written from the highest index down to 1.
            Assert.Equal(new[] { "M 1,50", "M 2,50", "M 3,50", "M 4,50 C 4,50 24,50 24,50", MainPathData },
                drawings.Select(d => (string)d.Attribute("Geometry")));
            // the root, the back layer, its group and compound path, and the front sublayer
            Assert.Equal(5, viewbox.Descendants(Xaml + "DrawingGroup").Count());

            XElement pen = drawings[4].Descendants(Xaml + "Pen").Single();
            // MiterLimit 5 is half of 10; Round and Bevel come from aiRoundEndCap and
            // aiBevelEndJoin.
            Assert.Equal("Thickness=2 EndLineCap=Round StartLineCap=Round LineJoin=Bevel MiterLimit=5",
                string.Join(" ", pen.Attributes().Select(a => a.Name + "=" + a.Value)));
            Assert.Equal(new[] { "#000000 0.5", "#FF0000 0.5" }, Brushes(drawings[4]));
            // CMYK 0,100,100,20: white = 255 × 0.8 = 204 = CC, and green and blue drop to 0.
            Assert.Equal(new[] { "#CC0000 1" }, Brushes(drawings[1]));
            // Gray 25: 255 × 0.75 = 191.25, rounded to 191 = BF.
            Assert.Equal(new[] { "#BFBFBF 1" }, Brushes(drawings[2]));
            // The backmost path is neither filled nor stroked, so it has no brush.
            Assert.Empty(Brushes(drawings[0]));

            XElement comma = RunWithDecimalComma("Drawing");
            Assert.Equal(new[] { "300.5", "300.5", "0.5" }, new[] { (string)comma.Attribute("Width"),
                (string)comma.Element(Xaml + "Rectangle").Attribute("Width"),
                (string)comma.Descendants(Xaml + "Pen").Single().Attribute("Thickness") });
        }

        [Fact]
        public void CanvasExportWritesTheDocumentBackToFront()
        {
            string output;
            Assert.Equal(0, Run(out output, "Canvas", WriteDocument()));

            XElement canvas = XElement.Parse(output);
            Assert.Equal(Xaml + "Canvas", canvas.Name);
            Assert.Equal("300", (string)canvas.Attribute("Width"));
            Assert.Equal(new[] { "M 1,50", "M 2,50", "M 3,50", "M 4,50 C 4,50 24,50 24,50", MainPathData },
                canvas.Descendants(Xaml + "Path").Select(p => (string)p.Attribute("Data")));

            // the back layer, holding its compound path and group, then the front sublayer
            XElement[] layers = canvas.Elements(Xaml + "Canvas").ToArray();
            // The back layer and the front sublayer with the main path; the front top-level layer
            // holds only sublayers and the empty sublayer holds nothing, so neither writes a
            // Canvas.
            Assert.Equal(2, layers.Length);
            // The back layer's compound path and group each have items, so each opens a Canvas.
            Assert.Equal(2, layers[0].Elements(Xaml + "Canvas").Count());

            XElement path = layers[1].Elements().Single();
            Assert.Equal("Data=" + MainPathData + " StrokeThickness=2 StrokeEndLineCap=Round StrokeStartLineCap=Round"
                + " StrokeLineJoin=Bevel StrokeMiterLimit=5",
                string.Join(" ", path.Attributes().Select(a => a.Name + "=" + a.Value)));
            Assert.Equal(new[] { "#000000 0.5", "#FF0000 0.5" }, Brushes(path));

            XElement comma = RunWithDecimalComma("Canvas");
            Assert.Equal(new[] { "300.5", "0.5" }, new[] { (string)comma.Attribute("Width"),
                (string)comma.Descendants(Xaml + "Path").Last().Attribute("StrokeThickness") });
        }

        [Fact]
        public void TheStartSaysWhatIsMissingInsteadOfPrintingXaml()
        {
            string output;
            // no document open: the walk stops before the document
            Assert.Equal(1, Run(out output, "Drawing"));
            Assert.Equal("", output);
            // a number that names no tag creator type
            Assert.Equal(1, Run(out output, "7", WriteDocument()));
            Assert.Equal("", output);
            Assert.Null(TagCreatorFactory.GetTagCreator((TagCreatorType)7));
        }

        /// <summary>
        /// Colour and opacity of each SolidColorBrush, in document order.
        /// </summary>
        private static string[] Brushes(XElement element)
        {
            return element.Descendants(Xaml + "SolidColorBrush")
                .Select(b => b.Attribute("Color").Value + " " + b.Attribute("Opacity").Value).ToArray();
        }
    }
}
