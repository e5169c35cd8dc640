/*
 * Checks a BaseTagCreator subclass that writes through Writer: after UpdateXamlText, what it wrote
 * comes back as XamlText, and a second instance starts empty. The test creator writes one element
 * for the document and one for each layer, while the other kinds write nothing.
 */
using System.IO;
using Exporter.Core.Actions;
using Xunit;

namespace Exporter.Core.Tests
{
    public class BaseTagCreatorTests
    {
        // a caller's own tag creator: one element for the document and one for each layer
        private class ElementTagCreator : BaseTagCreator
        {
            public override void CreateDocumentTag(Illustrator.Document document, bool isStartTag)
            {
                WriteTag("Document", isStartTag);
            }

            public override void CreateLayerTag(Illustrator.Layer layer, bool isStartTag)
            {
                WriteTag("Layer", isStartTag);
            }

            public override void CreateGroupTag(Illustrator.GroupItem group, bool isStartTag) { }
            public override void CreateCompoundPathTag(Illustrator.CompoundPathItem compoundPath, bool isStartTag) { }
            public override void CreatePathTag(Illustrator.PathItem path, bool isStartTag) { }
            public override void CreateTextTag(Illustrator.TextFrame text, bool isStartTag) { }

            /// <summary>
            /// The end call closes the most recently opened element, so start and end calls must
            /// nest.
            /// </summary>
            private void WriteTag(string name, bool isStartTag)
            {
                if (isStartTag)
                    Writer.WriteStartElement(name);
                else
                    Writer.WriteEndElement();
            }

            /// <summary>
            /// Closes the writer before UpdateXamlText is called, then returns the XamlText that
            /// call leaves.
            /// </summary>
            public string Finish()
            {
                Writer.Close();
                UpdateXamlText();
                return XamlText;
            }
        }

        [Fact]
        public void WhatTheWriterWroteComesBackAsXamlTextAndANewCreatorStartsEmpty()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<Document VisibleBounds='0 200 300 0'><Layer /></Document>");
            ObjectRegistry.AiApplication = new Illustrator.Application();
            // Layers[1] below is the only layer, since Illustrator collections index from 1.
            Illustrator.Document document = ObjectRegistry.AiApplication.Open(file);

            ElementTagCreator creator = new ElementTagCreator();
            creator.CreateDocumentTag(document, true);
            creator.CreateLayerTag(document.Layers[1], true);
            creator.CreateLayerTag(document.Layers[1], false);
            creator.CreateDocumentTag(document, false);
            // Removing \r makes the check hold whatever line ending the writer uses; the empty
            // layer comes out self-closed.
            Assert.Equal("<Document>\n  <Layer />\n</Document>", creator.Finish().Replace("\r", ""));

            // A fresh creator given only the document calls must yield just "<Document />", so
            // nothing from the first run carries over.
            creator = new ElementTagCreator();
            creator.CreateDocumentTag(document, true);
            creator.CreateDocumentTag(document, false);
            Assert.Equal("<Document />", creator.Finish());
        }
    }
}
