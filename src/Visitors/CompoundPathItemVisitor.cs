/*
 * Walks the sub-paths of one compound path in stacking order, passing each sub-path to the shared
 * ActionHandler as a start call followed at once by an end call. CompoundPathItem must be set
 * before Visit runs, and a null value returns without any output. The caller brackets this walk
 * with its own HandleCompoundPathItem start and end calls.
 */
using System;

namespace Exporter.Core.Visitors
{
    public class CompoundPathItemVisitor : IVisitor
    {
        private Illustrator.CompoundPathItem _compoundPathItem;
        public Illustrator.CompoundPathItem CompoundPathItem
        {
            get { return _compoundPathItem; }
            set { _compoundPathItem = value; }
        }

        #region IVisitor Members

        public void Visit()
        {
            if (this.CompoundPathItem == null)
                return;

            // maintain items according to their stacking order
            object[] items = new object[this.CompoundPathItem.PathItems.Count];
            // The collection is read from index 1, hence i + 1. The items are copied into an
            // object array so that they can be sorted with ItemComparer.
            for (int i = 0; i < this.CompoundPathItem.PathItems.Count; i++)
                items[i] = this.CompoundPathItem.PathItems[i + 1];

            // sort the array according to the stacking order
            Array.Sort(items, new ItemComparer(this.CompoundPathItem));

            for (int i = 0; i < items.Length; i++)
            {
                Illustrator.PathItem pathItem = items[i] as Illustrator.PathItem;

                // A path has no children, so its end call follows its start call directly with
                // nothing between them.
                ObjectRegistry.ActionHandler.HandlePathItem(pathItem, true);

                ObjectRegistry.ActionHandler.HandlePathItem(pathItem, false);
            }
        }

        #endregion
    }
}
