using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PetriNetBase.Analysis
{
    /// <summary>
    /// A configuration of an analysis add-in kept in a PNML file's toolspecific element. The
    /// program itself does not interpret it: it keeps the XML as read, with the net, and writes
    /// it back when the net is saved.
    /// </summary>
    [Serializable]
    public abstract class XmlConfigurationCollection : IXmlSerializable
    {
        private string xml;

        /// <summary>
        /// The configuration's XML element as it was read.
        /// </summary>
        protected string Xml
        {
            get { return xml; }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            xml = reader.ReadOuterXml();
        }

        /// <summary>
        /// Writes the attributes and content of the kept element; XmlSerializer writes the
        /// element itself.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
            {
                reader.MoveToContent();
                writer.WriteAttributes(reader, false);
                if (reader.IsEmptyElement)
                    return;
                reader.Read();
                while (reader.NodeType != XmlNodeType.EndElement)
                    writer.WriteNode(reader, false);
            }
        }

        /// <summary>
        /// Writes the collection under the given tag, if there is one.
        /// </summary>
        internal static void Write(XmlWriter writer, string tag, XmlConfigurationCollection collection)
        {
            if (collection == null || collection.xml == null)
                return;
            writer.WriteStartElement(tag);
            using (XmlReader reader = XmlReader.Create(new StringReader(collection.xml)))
            {
                reader.MoveToContent();
                writer.WriteNode(reader, false);
            }
            writer.WriteEndElement();
        }
    }
}
