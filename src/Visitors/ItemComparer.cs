/*
 * Orders the children of an Illustrator container by their index in the parent's collection, with
 * the highest index first. The constructor records which collection to search, based on the
 * parent's type. Compare then looks up the index of both objects on every call. Any object the
 * current parent type cannot resolve gets order 0.
 */
using System;
using System.Collections.Generic;

namespace Exporter.Core.Visitors
{
    public class ItemComparer : IComparer<object>
    {
        private Illustrator.Layers _layerList;
        private Illustrator.PathItems _pathItemsList;
        private Illustrator.PageItems _pageItemsList;
        private ParentType _parentType;

        public ItemComparer(object parent)
        {
            SetupParentInfo(parent);
        }

        private void SetupParentInfo(object parent)
        {
            // determine which list of parent to retrieve the stacking order from
            if (parent is Illustrator.Document)
            {
                // A Document parent only sets the layer list. Page items compared under a Document
                // parent therefore keep the default order 0.
                _layerList = (parent as Illustrator.Document).Layers;
                _parentType = ItemComparer.ParentType.Document;
            }
            else if (parent is Illustrator.Layer)
            {
                Illustrator.Layer layer = parent as Illustrator.Layer;
                // A Layer parent keeps both lists because LayerVisitor sorts sublayers and page
                // items together in one array. Each object is ranked by its position in its own
                // list.
                _pageItemsList = layer.PageItems;
                _layerList = layer.Layers;
                _parentType = ItemComparer.ParentType.Layer;
            }
            else if (parent is Illustrator.GroupItem)
            {
                _pageItemsList = (parent as Illustrator.GroupItem).PageItems;
                _parentType = ItemComparer.ParentType.Group;
            }
            else if (parent is Illustrator.CompoundPathItem)
            {
                // A compound path resolves only its PathItems.
                _pathItemsList = (parent as Illustrator.CompoundPathItem).PathItems;
                _parentType = ItemComparer.ParentType.CompoundPath;
            }
        }

        #region IComparer<object> Members

        public int Compare(object x, object y)
        {
            // The sort is descending. With indexes 1, 2 and 3, Array.Sort yields the items with
            // orders 3, 2 and 1, so the item with the largest index is handled first.
            int xOrder = GetStackingOrder(x),
                yOrder = GetStackingOrder(y);

            if (xOrder > yOrder)
                return -1;

            if (xOrder < yOrder)
                return 1;

            return 0;
        }

        private int GetStackingOrder(object obj)
        {
            // The order stays 0 when the object type or the parent type has no matching case, so
            // such objects tie with one another.
            int order = 0;
            // for rectangle, ellipse, text...
            if (obj is Illustrator.PathItem || obj is Illustrator.CompoundPathItem || obj is Illustrator.GroupItem
                || obj is Illustrator.TextFrame)
            {
                switch (_parentType)
                {
                    case ParentType.Layer:
                        order = _pageItemsList.Index(obj);
                        break;
                    case ParentType.Group:
                        order = _pageItemsList.Index(obj);
                        break;
                    case ParentType.CompoundPath:
                        // The object is passed as a PathItem because the PathItems collection's
                        // Index takes that type.
                        order = _pathItemsList.Index(obj as Illustrator.PathItem);
                        break;
                }
            }
            // for layer...
            else if (obj is Illustrator.Layer)
            {
                // A layer is looked up in the layer list set by a Document or Layer parent.
                order = _layerList.Index(obj as Illustrator.Layer);
            }

            return order;
        }

        #endregion

        #region enums

        private enum ParentType
        {
            Document,
            Layer,
            Group,
            CompoundPath
        }

        #endregion
    }
}
