namespace Exporter.Core.Visitors
{
    /// <summary>
    /// Walks one Illustrator object and hands its children to the action handler.
    /// </summary>
    public interface IVisitor
    {
        void Visit();
    }
}
