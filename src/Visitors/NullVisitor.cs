using System;

namespace Exporter.Core.Visitors
{
    /// <summary>
    /// Represents an object which will do nothing.
    /// This is an implementation of the Null Object pattern.
    /// </summary>
    public class NullVisitor : IVisitor
    {
        #region IVisitor Members

        /// <summary>
        /// Returned for types that have no visitor of their own, so callers can always call Visit.
        /// </summary>
        public void Visit()
        {
            // do nothing
        }

        #endregion
    }
}
