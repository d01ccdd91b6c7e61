using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// The token types of a net hierarchy.
    /// </summary>
    [Serializable]
    public class ComplexTokenTypeCollection : List<ColouredTokenType>
    {
        /// <summary>
        /// The type of the name, or null.
        /// </summary>
        public ColouredTokenType Find(string name)
        {
            return this.FirstOrDefault(t => t.Name == name);
        }
    }

    /// <summary>
    /// The declarations of a coloured net hierarchy, held by its root net: token types and
    /// variables.
    /// </summary>
    [Serializable]
    public class ColouredNetData
    {
        private readonly ComplexTokenTypeCollection complexTokenTypes = new ComplexTokenTypeCollection();
        private readonly List<ColouredVariable> variables = new List<ColouredVariable>();

        public ColouredNetData()
        {
        }

        /// <summary>
        /// Reads the PNML declaration of the net: its named sorts and variable declarations.
        /// </summary>
        public ColouredNetData(PetriNet net, XmlNode declarationNode)
        {
            List<XmlNode> sorts = Descendants(declarationNode, "namedsort");
            Dictionary<string, ColouredTokenType> byId = new Dictionary<string, ColouredTokenType>();
            foreach (XmlNode sort in sorts)
            {
                ColouredTokenType type = new ColouredTokenType(Attribute(sort, "name") ?? Attribute(sort, "id"), new TokenTypeComponent[0]);
                complexTokenTypes.Add(type);
                byId[Attribute(sort, "id") ?? type.Name] = type;
            }
            // Components are read once every type exists, as a type may use one declared later.
            for (int i = 0; i < sorts.Count; i++)
            {
                XmlNode sortNode = sorts[i].ChildNodes.OfType<XmlElement>().FirstOrDefault();
                List<XmlNode> parts = sortNode != null && sortNode.LocalName == "productsort"
                    ? sortNode.ChildNodes.OfType<XmlElement>().Cast<XmlNode>().ToList()
                    : new List<XmlNode> { sortNode };
                complexTokenTypes[i].SetComponents(parts.Where(p => p != null).Select(p => ReadComponent(p, byId)));
            }
            foreach (XmlNode declaration in Descendants(declarationNode, "variabledecl"))
            {
                XmlNode sort = declaration.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "usersort");
                ColouredTokenType type;
                byId.TryGetValue(sort == null ? "" : Attribute(sort, "declaration") ?? "", out type);
                variables.Add(new ColouredVariable(Attribute(declaration, "name") ?? Attribute(declaration, "id"), type));
            }
        }

        public ComplexTokenTypeCollection ComplexTokenTypes
        {
            get { return complexTokenTypes; }
        }

        public List<ColouredVariable> Variables
        {
            get { return variables; }
        }

        /// <summary>
        /// The variable of the name, or null.
        /// </summary>
        public ColouredVariable FindVariable(string name)
        {
            return variables.FirstOrDefault(v => v.Name == name);
        }

        /// <summary>
        /// Declares a token type of the definition, e.g. "{red, green}" or "Colour x 1..2".
        /// </summary>
        /// <exception cref="ArgumentException">The name is taken or invalid, or the definition is
        /// invalid; the message says why.</exception>
        public ColouredTokenType AddTokenType(string name, string definition)
        {
            CheckName(name, "token type", complexTokenTypes.Select(t => t.Name));
            ColouredTokenType type = new ColouredTokenType(name, ColouredTokenType.ParseDefinition(definition, complexTokenTypes));
            complexTokenTypes.Add(type);
            return type;
        }

        /// <summary>
        /// Renames the type and gives it the components of the definition. The places and
        /// variables of the type keep it.
        /// </summary>
        /// <exception cref="ArgumentException">As for AddTokenType, or the type would be made of
        /// itself.</exception>
        public void ChangeTokenType(ColouredTokenType type, string name, string definition)
        {
            CheckName(name, "token type", complexTokenTypes.Where(t => t != type).Select(t => t.Name));
            List<TokenTypeComponent> components = ColouredTokenType.ParseDefinition(definition, complexTokenTypes);
            if (components.Any(c => c.DependsOn(type)))
                throw new ArgumentException("A token type cannot be made of itself.");
            type.Name = name;
            type.SetComponents(components);
        }

        /// <summary>
        /// Removes a type that no other type and no variable uses.
        /// </summary>
        /// <exception cref="ArgumentException">The type is in use.</exception>
        public void RemoveTokenType(ColouredTokenType type)
        {
            ColouredTokenType user = complexTokenTypes.FirstOrDefault(t => t.DependsOn(type));
            if (user != null)
                throw new ArgumentException(string.Format("The token type {0} is used by the token type {1}.", type.Name, user.Name));
            ColouredVariable variable = variables.FirstOrDefault(v => v.Type == type);
            if (variable != null)
                throw new ArgumentException(string.Format("The token type {0} is used by the variable {1}.", type.Name, variable.Name));
            complexTokenTypes.Remove(type);
        }

        /// <exception cref="ArgumentException">The name is taken or invalid, or there is no type.</exception>
        public ColouredVariable AddVariable(string name, ColouredTokenType type)
        {
            CheckName(name, "variable", variables.Select(v => v.Name));
            if (type == null)
                throw new ArgumentException("Choose the token type of the variable.");
            ColouredVariable variable = new ColouredVariable(name, type);
            variables.Add(variable);
            return variable;
        }

        /// <exception cref="ArgumentException">The name is taken or invalid, or there is no type.</exception>
        public void ChangeVariable(ColouredVariable variable, string name, ColouredTokenType type)
        {
            CheckName(name, "variable", variables.Where(v => v != variable).Select(v => v.Name));
            if (type == null)
                throw new ArgumentException("Choose the token type of the variable.");
            variable.Name = name;
            variable.Type = type;
        }

        private static void CheckName(string name, string kind, IEnumerable<string> taken)
        {
            if (!ColouredTokenType.IsIdentifier(name))
                throw new ArgumentException(string.Format(
                    "\"{0}\" is not a valid name: use letters, digits and _, starting with a letter.", name));
            if (taken.Contains(name))
                throw new ArgumentException(string.Format("A {0} named {1} already exists.", kind, name));
        }

        private static List<XmlNode> Descendants(XmlNode node, string localName)
        {
            return node.SelectNodes(".//*[local-name()='" + localName + "']").Cast<XmlNode>().ToList();
        }

        private static string Attribute(XmlNode node, string name)
        {
            return node.Attributes[name] == null ? null : node.Attributes[name].Value;
        }

        private static TokenTypeComponent ReadComponent(XmlNode node, Dictionary<string, ColouredTokenType> byId)
        {
            switch (node.LocalName)
            {
                case "finiteenumeration":
                    return new EnumerationComponent(node.ChildNodes.OfType<XmlElement>().Select(c => Attribute(c, "name") ?? Attribute(c, "id")));
                case "finiteintrange":
                    return new IntRangeComponent(int.Parse(Attribute(node, "start"), CultureInfo.InvariantCulture),
                        int.Parse(Attribute(node, "end"), CultureInfo.InvariantCulture));
                case "usersort":
                    ColouredTokenType type;
                    if (byId.TryGetValue(Attribute(node, "declaration") ?? "", out type))
                        return new TokenTypeReferenceComponent(type);
                    break;
            }
            throw new FormatException("Unknown sort in the declaration: " + node.OuterXml);
        }

        /// <summary>
        /// Writes the declaration element with the types and the variables; nothing when there
        /// are none.
        /// </summary>
        public void WritePNML(XmlWriter writer)
        {
            if (complexTokenTypes.Count == 0 && variables.Count == 0)
                return;
            writer.WriteStartElement("declaration");
            writer.WriteStartElement("structure");
            writer.WriteStartElement("declarations");
            foreach (ColouredTokenType type in complexTokenTypes)
            {
                writer.WriteStartElement("namedsort");
                writer.WriteAttributeString("id", type.Name);
                writer.WriteAttributeString("name", type.Name);
                if (type.Components.Count > 1)
                    writer.WriteStartElement("productsort");
                foreach (TokenTypeComponent component in type.Components)
                    component.WritePNML(writer, type.Name);
                if (type.Components.Count > 1)
                    writer.WriteEndElement();
                writer.WriteEndElement();
            }
            foreach (ColouredVariable variable in variables)
            {
                writer.WriteStartElement("variabledecl");
                writer.WriteAttributeString("id", "var_" + variable.Name);
                writer.WriteAttributeString("name", variable.Name);
                if (variable.Type != null)
                {
                    writer.WriteStartElement("usersort");
                    writer.WriteAttributeString("declaration", variable.Type.Name);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
