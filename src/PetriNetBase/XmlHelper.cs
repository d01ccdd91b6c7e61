using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace PetriNetBase
{
    /// <summary>
    /// Reading and writing the parts of PNML that every element shares.
    /// </summary>
    public static class XmlHelper
    {
        static XmlHelper()
        {
            ToolName = "Petri.NET";
            ToolVersion = Assembly.GetExecutingAssembly().GetName().Version;
        }

        /// <summary>
        /// The tool attribute of the toolspecific elements this program writes and reads.
        /// </summary>
        public static string ToolName { get; set; }

        public static Version ToolVersion { get; set; }

        /// <summary>
        /// The toolspecific child of this program among the nodes, or null.
        /// </summary>
        public static XmlNode GetToolspecificNode(XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes)
            {
                if (node.LocalName == "toolspecific" && node.Attributes["tool"] != null
                    && node.Attributes["tool"].Value == ToolName)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// The text of a PNML label: its text child, else its value child, else its own text.
        /// </summary>
        public static string GetTextOrValue(XmlNode node)
        {
            if (node == null)
                return null;
            if (node["text"] != null)
                return node["text"].InnerText;
            if (node["value"] != null)
                return node["value"].InnerText;
            return node.InnerText;
        }

        /// <summary>
        /// Reads the x and y attributes of a position or offset element.
        /// </summary>
        public static Point GetPointFromNode(XmlNode node)
        {
            return new Point(
                (int)Math.Round(double.Parse(node.Attributes["x"].Value, CultureInfo.InvariantCulture)),
                (int)Math.Round(double.Parse(node.Attributes["y"].Value, CultureInfo.InvariantCulture)));
        }

        public static void WritePoint(XmlWriter writer, string elementName, Point point)
        {
            writer.WriteStartElement(elementName);
            writer.WriteAttributeString("x", point.X.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("y", point.Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a PNML label: the element with a text child.
        /// </summary>
        public static void WriteLabel(XmlWriter writer, string elementName, string text)
        {
            writer.WriteStartElement(elementName);
            writer.WriteElementString("text", text ?? "");
            writer.WriteEndElement();
        }

        public static void WriteToolspecificStart(XmlWriter writer)
        {
            writer.WriteStartElement("toolspecific");
            writer.WriteAttributeString("tool", ToolName);
            writer.WriteAttributeString("version", ToolVersion.ToString());
        }

        /// <summary>
        /// The text of the named child of a toolspecific node, or null.
        /// </summary>
        public static string GetToolspecificValue(XmlNode toolspecific, string name)
        {
            if (toolspecific == null || toolspecific[name] == null)
                return null;
            return toolspecific[name].InnerText;
        }
    }
}
