using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// One component of a token type: a finite set of values.
    /// </summary>
    [Serializable]
    public abstract class TokenTypeComponent
    {
        /// <summary>
        /// The component as it is typed in a type definition: "{red,green}", "1..3" or the name
        /// of a token type.
        /// </summary>
        public abstract string Definition { get; }

        /// <summary>
        /// The component for the long name of a type, with the values of a named type shown.
        /// </summary>
        public virtual string Description
        {
            get { return Definition; }
        }

        /// <summary>
        /// Every value, in order.
        /// </summary>
        public abstract IEnumerable<string> Values { get; }

        public abstract bool Contains(string value);

        /// <summary>
        /// True if the component is, or is made of, the given type.
        /// </summary>
        internal virtual bool DependsOn(ColouredTokenType type)
        {
            return false;
        }

        /// <summary>
        /// Writes the PNML sort of the component.
        /// </summary>
        internal abstract void WritePNML(XmlWriter writer, string typeName);
    }

    /// <summary>
    /// A component of named constants, e.g. {red,green}.
    /// </summary>
    [Serializable]
    public class EnumerationComponent : TokenTypeComponent
    {
        private readonly List<string> constants;

        public EnumerationComponent(IEnumerable<string> constants)
        {
            this.constants = constants.ToList();
        }

        public override string Definition
        {
            get { return "{" + string.Join(",", constants) + "}"; }
        }

        public override IEnumerable<string> Values
        {
            get { return constants; }
        }

        public override bool Contains(string value)
        {
            return constants.Contains(value);
        }

        internal override void WritePNML(XmlWriter writer, string typeName)
        {
            writer.WriteStartElement("finiteenumeration");
            foreach (string constant in constants)
            {
                writer.WriteStartElement("feconstant");
                writer.WriteAttributeString("id", typeName + "_" + constant);
                writer.WriteAttributeString("name", constant);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// A component of the integers from Start to End, e.g. 1..3.
    /// </summary>
    [Serializable]
    public class IntRangeComponent : TokenTypeComponent
    {
        private readonly int start;
        private readonly int end;

        public IntRangeComponent(int start, int end)
        {
            if (end < start)
                throw new ArgumentException(string.Format("The range {0}..{1} is empty.", start, end));
            this.start = start;
            this.end = end;
        }

        public override string Definition
        {
            get { return Text(start) + ".." + Text(end); }
        }

        public override IEnumerable<string> Values
        {
            get
            {
                for (long i = start; i <= end; i++)
                    yield return Text((int)i);
            }
        }

        public override bool Contains(string value)
        {
            int number;
            return int.TryParse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number)
                && number >= start && number <= end && Text(number) == value;
        }

        private static string Text(int number)
        {
            return number.ToString(CultureInfo.InvariantCulture);
        }

        internal override void WritePNML(XmlWriter writer, string typeName)
        {
            writer.WriteStartElement("finiteintrange");
            writer.WriteAttributeString("start", Text(start));
            writer.WriteAttributeString("end", Text(end));
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// A component whose values are the tokens of another token type.
    /// </summary>
    [Serializable]
    public class TokenTypeReferenceComponent : TokenTypeComponent
    {
        private readonly ColouredTokenType type;

        public TokenTypeReferenceComponent(ColouredTokenType type)
        {
            this.type = type;
        }

        public override string Definition
        {
            get { return type.Name; }
        }

        /// <summary>
        /// E.g. "Colour{red,green}", or "Pair(Colour{red,green} x 1..2)" for a type of more
        /// components.
        /// </summary>
        public override string Description
        {
            get
            {
                string inner = type.Description;
                return type.Name + (type.Components.Count == 1 ? inner : "(" + inner + ")");
            }
        }

        public override IEnumerable<string> Values
        {
            get { return type.GetAllValues(); }
        }

        public override bool Contains(string value)
        {
            return type.Contains(value);
        }

        internal override bool DependsOn(ColouredTokenType other)
        {
            return type == other || type.DependsOn(other);
        }

        internal override void WritePNML(XmlWriter writer, string typeName)
        {
            writer.WriteStartElement("usersort");
            writer.WriteAttributeString("declaration", type.Name);
            writer.WriteEndElement();
        }
    }
}
