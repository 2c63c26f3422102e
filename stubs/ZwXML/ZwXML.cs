// Stand-in for the CAD program's XML layer ZwXML: the members that the CUI library calls, over System.Xml.
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ZwXML
{
    /// <summary>
    /// Result of loading a document: kNoState and kOk both mean success.
    /// </summary>
    public enum DocState
    {
        kNoState = 0,
        kOk = 0,
        kFileNotFound,
        kBadXml
    }

    /// <summary>
    /// Child numbers for CuiFiler.seekChild, which counts from 1.
    /// </summary>
    public static class NodeType
    {
        public const int NODE_ELEMENT = 1;
    }

    public class Document
    {
        private XmlDocument mXmlDoc = new XmlDocument();

        public Document()
        {
        }

        public Document(string version, string encoding)
        {
            mXmlDoc.AppendChild(mXmlDoc.CreateXmlDeclaration(version, encoding, null));
        }

        public DocState loadXmlFile(string path)
        {
            try
            {
                mXmlDoc.Load(path);
            }
            catch (IOException)
            {
                return DocState.kFileNotFound;
            }
            catch (XmlException)
            {
                return DocState.kBadXml;
            }
            return DocState.kOk;
        }

        public void saveXmlFile(string path)
        {
            mXmlDoc.Save(path);
        }

        public Node RootElement
        {
            get { return Node.wrap(mXmlDoc.DocumentElement); }
        }

        public Node createElementNode(string name)
        {
            return Node.wrap(mXmlDoc.CreateElement(name));
        }

        public void appendNode(Node node)
        {
            mXmlDoc.AppendChild(node.mXmlNode);
        }

        public Node selectOneNode(string xpath)
        {
            return Node.wrap(mXmlDoc.SelectSingleNode(xpath));
        }
    }

    public class Node
    {
        internal XmlNode mXmlNode;

        private Node(XmlNode xmlNode)
        {
            mXmlNode = xmlNode;
        }

        internal static Node wrap(XmlNode xmlNode)
        {
            return xmlNode == null ? null : new Node(xmlNode);
        }

        public string Name
        {
            get { return mXmlNode.Name; }
        }

        public string Content
        {
            get { return mXmlNode.InnerText; }
            set { mXmlNode.InnerText = value; }
        }

        public string Value
        {
            get { return mXmlNode.Value; }
        }

        public Node OwnerNode
        {
            get { return wrap(mXmlNode.ParentNode); }
        }

        public Node NextNode
        {
            get { return wrap(mXmlNode.NextSibling); }
        }

        public Node PrevNode
        {
            get { return wrap(mXmlNode.PreviousSibling); }
        }

        public int ChildCount
        {
            get { return mXmlNode.ChildNodes.Count; }
        }

        public IList<Node> ChildNodes
        {
            get
            {
                List<Node> nodes = new List<Node>();
                foreach (XmlNode child in mXmlNode.ChildNodes)
                {
                    nodes.Add(new Node(child));
                }
                return nodes;
            }
        }

        public void appendNode(Node node)
        {
            mXmlNode.AppendChild(node.mXmlNode);
        }

        public string getAttribute(string name, string defaultValue = null)
        {
            XmlAttribute attr = mXmlNode.Attributes == null ? null : mXmlNode.Attributes[name];
            return attr == null ? defaultValue : attr.Value;
        }

        public void setAttribute(string name, string namespaceURI, string value)
        {
            XmlAttribute attr = namespaceURI == null ? mXmlNode.OwnerDocument.CreateAttribute(name)
                : mXmlNode.OwnerDocument.CreateAttribute(name, namespaceURI);
            attr.Value = value;
            mXmlNode.Attributes.SetNamedItem(attr);
        }

        public void setAttribute(string name, string value)
        {
            setAttribute(name, null, value);
        }
    }
}
