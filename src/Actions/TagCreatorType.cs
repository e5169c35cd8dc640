namespace Exporter.Core.Actions
{
    /// <summary>
    /// The forms of XAML that TagCreatorFactory can create.
    /// </summary>
    public enum TagCreatorType
    {
        Drawing,
        Canvas
    }
}
