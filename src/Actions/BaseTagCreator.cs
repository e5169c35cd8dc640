/*
 * Gives tag writers a shared output: the constructor opens an indented UTF-8 XML writer on a fixed
 * file in this assembly's per-user isolated storage. Subclasses emit tags for documents, layers,
 * groups, compound paths, paths and text frames through Writer, and UpdateXamlText then reads the
 * whole file back into XamlText.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Text;
using System.Xml;
using Exporter.Core.StyleProcessors;
using Illustrator;

namespace Exporter.Core.Actions
{
    public abstract class BaseTagCreator
    {
        private string _xamlText;
        private XmlTextWriter _writer;

        public string XamlText
        {
            get { return _xamlText; }
            private set { _xamlText = value; }
        }

        protected XmlTextWriter Writer
        {
            get { return _writer; }
            private set { _writer = value; }
        }

        public BaseTagCreator()
        {
            // FileMode.Create truncates any earlier output, so each new instance starts from an
            // empty file.
            Writer = new XmlTextWriter(GetTempFileStream(FileMode.Create, FileAccess.Write), Encoding.UTF8);
            Writer.Formatting = Formatting.Indented;

            XamlHelper.Initialize();
        }

        private Stream GetTempFileStream(FileMode mode, FileAccess access)
        {
            using (IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                // Writing and reading both open this same file name, which is how UpdateXamlText
                // sees what Writer produced.
                return new IsolatedStorageFileStream("XamlExportOutput.xaml", mode, access, isolatedStorageFile);
            }
        }

        /// <summary>
        /// Content Writer still buffers is missing from XamlText unless Writer was flushed or
        /// closed before this call.
        /// </summary>
        protected void UpdateXamlText()
        {
            using (StreamReader reader = new StreamReader(GetTempFileStream(FileMode.Open, FileAccess.Read)))
            {
                XamlText = reader.ReadToEnd();
            }
        }

        public abstract void CreateDocumentTag(Document document, bool isStartTag);
        public abstract void CreateLayerTag(Layer layer, bool isStartTag);
        public abstract void CreateGroupTag(GroupItem group, bool isStartTag);
        public abstract void CreateCompoundPathTag(CompoundPathItem compoundPath, bool isStartTag);
        public abstract void CreatePathTag(PathItem path, bool isStartTag);
        public abstract void CreateTextTag(TextFrame text, bool isStartTag);
    }
}
