using System.Text;
using Exporter.Core.StyleProcessors;

namespace Exporter.Core.Actions
{
    /// <summary>
    /// Default implementation to handle the walk: appends the tag that the tag creator returns for
    /// each call and exposes the whole as XamlText.
    /// </summary>
    public class DefaultActionHandler : IActionHandler
    {
        private ITagCreator _tagCreator;
        private StringBuilder _xaml = new StringBuilder();

        public DefaultActionHandler(ITagCreator tagCreator)
        {
            _tagCreator = tagCreator;
        }

        public string XamlText
        {
            get { return _xaml.ToString(); }
        }

        #region IActionHandler Members

        /// <summary>
        /// The start call reads the visible area of the active document before the document tag
        /// is written, since every tag after it maps into that area.
        /// </summary>
        public void HandleDocument(Illustrator.Document document, bool isStartTag)
        {
            if (isStartTag)
                XamlHelper.Initialize();

            _xaml.Append(_tagCreator.CreateDocumentTag(document, isStartTag));
        }

        public void HandleLayer(Illustrator.Layer layer, bool isStartTag)
        {
            _xaml.Append(_tagCreator.CreateLayerTag(layer, isStartTag));
        }

        public void HandleGroupItem(Illustrator.GroupItem group, bool isStartTag)
        {
            _xaml.Append(_tagCreator.CreateGroupTag(group, isStartTag));
        }

        public void HandleCompoundPathItem(Illustrator.CompoundPathItem compoundPath, bool isStartTag)
        {
            _xaml.Append(_tagCreator.CreateCompoundPathTag(compoundPath, isStartTag));
        }

        public void HandlePathItem(Illustrator.PathItem path, bool isStartTag)
        {
            _xaml.Append(_tagCreator.CreatePathTag(path, isStartTag));
        }

        public void HandleTextFrame(Illustrator.TextFrame text, bool isStartTag)
        {
            _xaml.Append(_tagCreator.CreateTextTag(text, isStartTag));
        }

        #endregion
    }
}
