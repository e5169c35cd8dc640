/*
 * Maps an Illustrator type to a new visitor instance. Callers cast the result, set its target
 * property, and then call Visit. Any type not listed, including PathItem and TextFrame, yields a
 * NullVisitor whose Visit does nothing.
 */
using System;

namespace Exporter.Core.Visitors
{
    /// <summary>
    /// Default implementation to create visitors.
    /// </summary>
    public class DefaultVisitorFactory : IVisitorFactory
    {
        #region IVisitorFactory Members

        public IVisitor CreateVisitor(Type itemType)
        {
            // The test uses exact type equality, so a derived type falls through to NullVisitor.
            // Callers cast the result with as, so a replacement factory must return these concrete
            // types or the cast produces null.
            if (itemType == typeof(Illustrator.Application))
            {
                return new ModelVisitor();
            }
            else if (itemType == typeof(Illustrator.Document))
            {
                return new DocumentVisitor();
            }
            else if (itemType == typeof(Illustrator.Layer))
            {
                return new LayerVisitor();
            }
            else if (itemType == typeof(Illustrator.CompoundPathItem))
            {
                return new CompoundPathItemVisitor();
            }
            else if (itemType == typeof(Illustrator.GroupItem))
            {
                return new GroupItemVisitor();
            }

            return new NullVisitor();
        }

        #endregion
    }
}
