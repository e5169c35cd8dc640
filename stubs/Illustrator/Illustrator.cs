// Stand-in for Adobe Illustrator's COM automation (Illustrator.Application), with only the members
// that Exporter.Core calls. Application.Open reads the document from an XML file whose elements
// mirror these types; children come in index order, the first being index 1, the frontmost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Illustrator
{
    public enum AiStrokeCap
    {
        aiButtEndCap,
        aiRoundEndCap,
        aiProjectingEndCap
    }

    public enum AiStrokeJoin
    {
        aiMiterEndJoin,
        aiRoundEndJoin,
        aiBevelEndJoin
    }

    /// <summary>
    /// An Illustrator collection, indexed from 1.
    /// </summary>
    public class Items<T> : IEnumerable
    {
        private List<T> _items = new List<T>();

        public int Count => _items.Count;

        public T this[int index] => _items[index - 1];

        public int Index(T item)
        {
            return _items.IndexOf(item) + 1;
        }

        public void Add(T item)
        {
            _items.Add(item);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class Documents : Items<Document> { }
    public class Layers : Items<Layer> { }
    public class PageItems : Items<object> { }
    public class PathItems : Items<PathItem> { }
    public class PathPoints : Items<PathPoint> { }

    public class Application
    {
        public Documents Documents { get; } = new Documents();
        public Document ActiveDocument { get; private set; }

        /// <summary>
        /// Reads the document from the file, adds it to Documents and makes it the active one.
        /// </summary>
        public Document Open(string file)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(file);
            ActiveDocument = (Document)Read(xml.DocumentElement);
            Documents.Add(ActiveDocument);
            return ActiveDocument;
        }

        // An element is the type of its name; an attribute sets the property of its name; a child
        // that names a property (FillColor, StrokeColor) sets it to its own child, any other child is
        // added to the item.
        private static object Read(XmlElement element)
        {
            Type type = typeof(Application).Assembly.GetType("Illustrator." + element.Name, true);
            object item = Activator.CreateInstance(type);
            foreach (XmlAttribute attribute in element.Attributes)
            {
                PropertyInfo property = type.GetProperty(attribute.Name);
                property.SetValue(item, property.PropertyType.IsArray
                    ? attribute.Value.Split(' ').Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray()
                    : TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Value));
            }
            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
            {
                PropertyInfo property = type.GetProperty(child.Name);
                if (property != null)
                    property.SetValue(item, Read(child.ChildNodes.OfType<XmlElement>().First()));
                else
                    type.GetMethod("Add").Invoke(item, new object[] { Read(child) });
            }
            return item;
        }
    }

    public class Document
    {
        public Layers Layers { get; } = new Layers();

        /// <summary>
        /// Left, top, right and bottom in points; y grows upward.
        /// </summary>
        public double[] VisibleBounds { get; set; }

        public void Add(Layer layer)
        {
            Layers.Add(layer);
        }
    }

    public class Layer
    {
        public Layers Layers { get; } = new Layers();
        public PageItems PageItems { get; } = new PageItems();

        public void Add(object item)
        {
            if (item is Layer)
                Layers.Add((Layer)item);
            else
                PageItems.Add(item);
        }
    }

    public class GroupItem
    {
        public PageItems PageItems { get; } = new PageItems();

        public void Add(object item)
        {
            PageItems.Add(item);
        }
    }

    public class CompoundPathItem
    {
        public PathItems PathItems { get; } = new PathItems();

        public void Add(PathItem path)
        {
            PathItems.Add(path);
        }
    }

    public class TextFrame { }

    public class PathItem
    {
        public PathPoints PathPoints { get; } = new PathPoints();
        public bool Closed { get; set; }
        public double Opacity { get; set; }
        public bool Filled { get; set; }
        public object FillColor { get; set; }
        public bool Stroked { get; set; }
        public object StrokeColor { get; set; }
        public double StrokeWidth { get; set; }
        public AiStrokeCap StrokeCap { get; set; }
        public AiStrokeJoin StrokeJoin { get; set; }
        public double StrokeMiterLimit { get; set; }

        public void Add(PathPoint point)
        {
            PathPoints.Add(point);
        }
    }

    /// <summary>
    /// Each point is an x and y pair in points.
    /// </summary>
    public class PathPoint
    {
        public double[] Anchor { get; set; }
        public double[] LeftDirection { get; set; }
        public double[] RightDirection { get; set; }
    }

    public class RGBColor
    {
        public double Red { get; set; }
        public double Green { get; set; }
        public double Blue { get; set; }
    }

    public class CMYKColor
    {
        public double Cyan { get; set; }
        public double Magenta { get; set; }
        public double Yellow { get; set; }
        public double Black { get; set; }
    }

    public class GrayColor
    {
        public double Gray { get; set; }
    }
}
