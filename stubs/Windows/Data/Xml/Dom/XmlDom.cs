// Stand-in for WinRT Windows.Data.Xml.Dom (XmlDocument, XmlElement, XmlText, XmlNodeList, IXmlNode), wrapping System.Xml.
using System;
using SX = System.Xml;

namespace Windows.Data.Xml.Dom
{
    /// <summary>
    /// Attributes, comments and other node kinds make Wrap throw NotSupportedException here.
    /// WinRT's SelectSingleNode and node lists return those nodes.
    /// </summary>
    public interface IXmlNode
    {
        IXmlNode AppendChild(IXmlNode newChild);
    }

    public sealed class XmlDocument : IXmlNode
    {
        internal readonly SX.XmlDocument Document = new SX.XmlDocument();

        internal static XmlDocument Parse(string xml)
        {
            var document = new XmlDocument();
            document.Document.LoadXml(xml);
            return document;
        }

        public XmlText CreateTextNode(string data) => new XmlText(Document.CreateTextNode(data));

        public XmlNodeList GetElementsByTagName(string tagName) => new XmlNodeList(Document.GetElementsByTagName(tagName));

        public IXmlNode SelectSingleNode(string xpath) => Nodes.Wrap(Document.SelectSingleNode(xpath));

        public IXmlNode AppendChild(IXmlNode newChild) => Nodes.Append(Document, newChild);
    }

    public sealed class XmlElement : IXmlNode
    {
        internal readonly SX.XmlElement Element;
        internal XmlElement(SX.XmlElement element) { Element = element; }

        public void SetAttribute(string attributeName, string attributeValue) => Element.SetAttribute(attributeName, attributeValue);

        public IXmlNode AppendChild(IXmlNode newChild) => Nodes.Append(Element, newChild);
    }

    public sealed class XmlText : IXmlNode
    {
        internal readonly SX.XmlText Text;
        internal XmlText(SX.XmlText text) { Text = text; }

        public IXmlNode AppendChild(IXmlNode newChild) => Nodes.Append(Text, newChild);
    }

    public sealed class XmlNodeList
    {
        private readonly SX.XmlNodeList list;
        internal XmlNodeList(SX.XmlNodeList list) { this.list = list; }

        public IXmlNode this[int index] => Nodes.Wrap(list[index]);
    }

    internal static class Nodes
    {
        internal static IXmlNode Wrap(SX.XmlNode node)
        {
            switch (node)
            {
                case null: return null;
                case SX.XmlElement element: return new XmlElement(element);
                case SX.XmlText text: return new XmlText(text);
                default: throw new NotSupportedException("Nodes of type " + node.NodeType + " are not wrapped.");
            }
        }

        internal static IXmlNode Append(SX.XmlNode parent, IXmlNode newChild)
        {
            switch (newChild)
            {
                case XmlElement element: parent.AppendChild(element.Element); break;
                case XmlText text: parent.AppendChild(text.Text); break;
                // Appending anything but an element or a text node throws ArgumentException here.
                // The WinRT DOM also appends comments, CDATA and other node kinds.
                default: throw new ArgumentException("Only elements and text nodes can be appended.", nameof(newChild));
            }
            return newChild;
        }
    }
}
