namespace Exporter.Core.Actions
{
    /// <summary>
    /// Receives each element of the walk twice, with isStartTag true before its children and false
    /// after them.
    /// </summary>
    public interface IActionHandler
    {
        void HandleDocument(Illustrator.Document document, bool isStartTag);
        void HandleLayer(Illustrator.Layer layer, bool isStartTag);
        void HandleGroupItem(Illustrator.GroupItem group, bool isStartTag);
        void HandleCompoundPathItem(Illustrator.CompoundPathItem compoundPath, bool isStartTag);
        void HandlePathItem(Illustrator.PathItem path, bool isStartTag);
        void HandleTextFrame(Illustrator.TextFrame text, bool isStartTag);
    }
}
