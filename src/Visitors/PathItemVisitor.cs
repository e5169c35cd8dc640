namespace Exporter.Core.Visitors
{
    /// <summary>
    /// Represents an object which will go through the traversing models implementation.
    /// The visitor will go through the models.
    /// </summary>
    public class PathItemVisitor : IVisitor
    {
        private Illustrator.PathItem _pathItem;
        public Illustrator.PathItem PathItem
        {
            get { return _pathItem; }
            set { _pathItem = value; }
        }

        #region IVisitor Members

        /// <summary>
        /// Does nothing beyond the null check. Path items are written by the action handler alone,
        /// and the default factory never creates this visitor.
        /// </summary>
        public void Visit()
        {
            if (this.PathItem == null)
                return;
        }

        #endregion
    }
}
