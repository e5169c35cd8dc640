/*
 * Visits the children of one group in stacking order and dispatches on each child's runtime type.
 * Paths and text frames get an immediate start and end handler call. Compound paths and nested
 * groups get a start call, a recursive visit by a fresh visitor, and then an end call. The
 * recursion depth follows the group nesting. Unlike the other visitors, GroupItem is not
 * null-checked, so it must be set before Visit runs.
 */
using System;

namespace Exporter.Core.Visitors
{
    public class GroupItemVisitor : IVisitor
    {
        private Illustrator.GroupItem _groupItem;
        public Illustrator.GroupItem GroupItem
        {
            get { return _groupItem; }
            set { _groupItem = value; }
        }

        #region IVisitor Members

        public void Visit()
        {
            // maintain items according to their stacking order
            object[] items = new object[this.GroupItem.PageItems.Count];
            // The collection is read from index 1, hence i + 1.
            for (int i = 0; i < this.GroupItem.PageItems.Count; i++)
                items[i] = this.GroupItem.PageItems[i + 1];

            // sort the array according to the stacking order
            Array.Sort(items, new ItemComparer(this.GroupItem));

            for (int i = 0; i < items.Length; i++)
            {
                object item = items[i];

                // The checks run in this order. A child that matches none of the four types is
                // skipped and produces no output.
                if (item is Illustrator.PathItem)
                {
                    ObjectRegistry.ActionHandler.HandlePathItem(item as Illustrator.PathItem, true);

                    ObjectRegistry.ActionHandler.HandlePathItem(item as Illustrator.PathItem, false);
                }
                else if (item is Illustrator.CompoundPathItem)
                {
                    ObjectRegistry.ActionHandler.HandleCompoundPathItem(item as Illustrator.CompoundPathItem, true);

                    // The start and end HandleCompoundPathItem calls surround this visit, so the
                    // sub-path output lands inside the compound path's markup.
                    CompoundPathItemVisitor visitor = ObjectRegistry.VisitorFactory.CreateVisitor(typeof(Illustrator.CompoundPathItem))
                        as CompoundPathItemVisitor;

                    visitor.CompoundPathItem = item as Illustrator.CompoundPathItem;
                    visitor.Visit();

                    ObjectRegistry.ActionHandler.HandleCompoundPathItem(item as Illustrator.CompoundPathItem, false);
                }
                else if (item is Illustrator.GroupItem)
                {
                    // A nested group gets its own visitor, so the handler's start and end output
                    // for inner groups nests inside the output for this group.
                    ObjectRegistry.ActionHandler.HandleGroupItem(item as Illustrator.GroupItem, true);

                    GroupItemVisitor visitor = ObjectRegistry.VisitorFactory.CreateVisitor(typeof(Illustrator.GroupItem))
                        as GroupItemVisitor;

                    visitor.GroupItem = item as Illustrator.GroupItem;
                    visitor.Visit(); 

                    ObjectRegistry.ActionHandler.HandleGroupItem(item as Illustrator.GroupItem, false);
                }
                else if (item is Illustrator.TextFrame)
                {
                    Illustrator.TextFrame tframe = item as Illustrator.TextFrame;

                    // Text frames have no children, so the end call follows directly.
                    ObjectRegistry.ActionHandler.HandleTextFrame(tframe, true);
                    ObjectRegistry.ActionHandler.HandleTextFrame(tframe, false);
                }
            }
        }

        #endregion
    }
}
