/*
 * Visits one layer: it gathers the sublayers and page items into one array, sorts it by stacking
 * order, and dispatches each entry by runtime type. Sublayers, compound paths and groups recurse
 * through a fresh visitor from the registry factory, bracketed by their handler's start and end
 * calls. Paths and text frames get a start call followed directly by an end call. A null Layer
 * returns without output.
 */
using System;


namespace Exporter.Core.Visitors
{
    public class LayerVisitor : IVisitor
    {
        private Illustrator.Layer _layer;

        public Illustrator.Layer Layer
        {
            get { return _layer; }
            set { _layer = value; }
        }

        #region IVisitor Members

        public void Visit()
        {
            // Without this check, the Count reads on the next lines would throw.
            if (Layer == null)
                return;

            // maintain items according to their stacking order
            object[] items = new object[Layer.Layers.Count + Layer.PageItems.Count];
            //collect the individual layers first, Layer.Layers represents sublayers
            // those are layers put inside Layer object in Illustrator Layer Dialog
            for (int i = 0; i < Layer.Layers.Count; i++)
                items[i] = Layer.Layers[i + 1];

            // followed by the page items, Layer.PageItems represents non-layer items
            // such as rectangle. ellipse, text
            for (int i = 0; i < Layer.PageItems.Count; i++)
                items[Layer.Layers.Count + i] = Layer.PageItems[i + 1];

            // sort the array according to the stacking order
            Array.Sort(items, new ItemComparer(this.Layer));

            // After the sort, sublayers and page items are interleaved by index and no longer
            // grouped by kind.
            for (int i = 0; i < items.Length; i++)
            {
                object item = items[i];

                // Sublayers recurse into another LayerVisitor, so the layer nesting in the output
                // follows the nesting in Illustrator.
                if (item is Illustrator.Layer)
                {
                    ObjectRegistry.ActionHandler.HandleLayer(item as Illustrator.Layer, true);

                    LayerVisitor visitor = ObjectRegistry.VisitorFactory.CreateVisitor(typeof(Illustrator.Layer))
                        as LayerVisitor;

                    visitor.Layer = item as Illustrator.Layer;
                    visitor.Visit();

                    ObjectRegistry.ActionHandler.HandleLayer(item as Illustrator.Layer, false);
                }
                else if (item is Illustrator.PathItem)
                {
                    // A path has no children, so its end call follows its start call with nothing
                    // between them.
                    ObjectRegistry.ActionHandler.HandlePathItem(item as Illustrator.PathItem, true);

                    ObjectRegistry.ActionHandler.HandlePathItem(item as Illustrator.PathItem, false);
                }
                else if (item is Illustrator.CompoundPathItem)
                {
                    // The sub-paths are emitted between the compound path's start and end calls,
                    // so they sit inside its DrawingGroup.
                    ObjectRegistry.ActionHandler.HandleCompoundPathItem(item as Illustrator.CompoundPathItem, true);

                    CompoundPathItemVisitor visitor = ObjectRegistry.VisitorFactory.CreateVisitor(typeof(Illustrator.CompoundPathItem))
                        as CompoundPathItemVisitor;

                    visitor.CompoundPathItem = item as Illustrator.CompoundPathItem;
                    visitor.Visit();

                    ObjectRegistry.ActionHandler.HandleCompoundPathItem(item as Illustrator.CompoundPathItem, false);
                }
                else if (item is Illustrator.GroupItem)
                {
                    // Groups are handed to a GroupItemVisitor, which does no null check of its
                    // own. GroupItem must therefore be assigned here before Visit runs.
                    ObjectRegistry.ActionHandler.HandleGroupItem(item as Illustrator.GroupItem, true);

                    GroupItemVisitor visitor = ObjectRegistry.VisitorFactory.CreateVisitor(typeof(Illustrator.GroupItem))
                        as GroupItemVisitor;

                    visitor.GroupItem = item as Illustrator.GroupItem;
                    visitor.Visit();

                    ObjectRegistry.ActionHandler.HandleGroupItem(item as Illustrator.GroupItem, false);
                }
                else if (item is Illustrator.TextFrame)
                {
                    // A page item that matches none of these types is skipped without output.
                    Illustrator.TextFrame tframe = item as Illustrator.TextFrame;

                    ObjectRegistry.ActionHandler.HandleTextFrame(tframe, true);
                    ObjectRegistry.ActionHandler.HandleTextFrame(tframe, false);
                }
            }
        }

        #endregion
    }
}
