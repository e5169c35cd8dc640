using System;

namespace Exporter.Core.Visitors
{
    /// <summary>
    /// Creates the visitor for an Illustrator type.
    /// </summary>
    public interface IVisitorFactory
    {
        IVisitor CreateVisitor(Type itemType);
    }
}
