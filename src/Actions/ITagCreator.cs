namespace Exporter.Core.Actions
{
    /// <summary>
    /// Returns the XAML start or end tag of an element in one form of output.
    /// </summary>
    public interface ITagCreator
    {
        string CreateDocumentTag(Illustrator.Document document, bool isStartTag);
        string CreateLayerTag(Illustrator.Layer layer, bool isStartTag);
        string CreateGroupTag(Illustrator.GroupItem group, bool isStartTag);
        string CreateCompoundPathTag(Illustrator.CompoundPathItem compoundPath, bool isStartTag);
        string CreatePathTag(Illustrator.PathItem path, bool isStartTag);
        string CreateTextTag(Illustrator.TextFrame text, bool isStartTag);
    }
}
