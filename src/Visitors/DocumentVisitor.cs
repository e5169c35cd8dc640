/*
 * Visits the top-level layers of a document in stacking order. Each layer's sublayers and items
 * are walked by a LayerVisitor, bracketed by HandleLayer start and end calls. A null Document
 * returns without output.
 */
using System;
using System.Collections.Generic;

namespace Exporter.Core.Visitors
{
    public class DocumentVisitor : IVisitor
    {
        private Illustrator.Document _document;
        public Illustrator.Document Document
        {
            get { return _document; }
            set { _document = value; }
        }

        #region IVisitor Members

        public void Visit()
        {
            if (this.Document == null)
                return;

            List<object> layerList = new List<object>();

            #region maintain layers according to stacking order

            // The layers are copied into a List because sorting with ItemComparer needs a mutable
            // list rather than the collection itself.
            foreach (Illustrator.Layer layer in this.Document.Layers)
                layerList.Add(layer);

            // sort the array according to the stacking order
            layerList.Sort(new ItemComparer(this.Document));

            #endregion

            foreach (Illustrator.Layer layer in layerList)
            {
                ObjectRegistry.ActionHandler.HandleLayer(layer, true);

                // The visitor comes from the registry factory and is cast with as. If the factory
                // returns any other type, visitor is null and the next line throws.
                LayerVisitor visitor = ObjectRegistry.VisitorFactory.CreateVisitor(typeof(Illustrator.Layer))
                    as LayerVisitor;

                visitor.Layer = layer;
                visitor.Visit();

                ObjectRegistry.ActionHandler.HandleLayer(layer, false);
            }
        }

        #endregion
    }
}
