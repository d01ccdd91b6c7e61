using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using PetriNetBase.PNException;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// A token type (colour set): a name and one or more components. Its tokens have one value
    /// of each component, e.g. Pair = Colour x 1..2 has the token (red,2).
    /// </summary>
    [Serializable]
    public class ColouredTokenType
    {
        private static readonly Regex IdentifierPattern = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*$");
        private static readonly Regex RangePattern = new Regex(@"^(-?\d+)\s*\.\.\s*(-?\d+)$");

        private string name;
        private List<TokenTypeComponent> components;

        public ColouredTokenType(string name, IEnumerable<TokenTypeComponent> components)
        {
            this.name = name;
            this.components = components.ToList();
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public IList<TokenTypeComponent> Components
        {
            get { return components.AsReadOnly(); }
        }

        /// <summary>
        /// The components as typed in the editor, e.g. "Colour x 1..2".
        /// </summary>
        public string Definition
        {
            get { return string.Join(" x ", components.Select(c => c.Definition)); }
        }

        /// <summary>
        /// The components with the values of the named types, e.g. "Colour{red,green} x 1..2".
        /// </summary>
        public string Description
        {
            get { return string.Join(" x ", components.Select(c => c.Description)); }
        }

        /// <summary>
        /// The name with the components, e.g. "Pair: Colour{red,green} x 1..2".
        /// </summary>
        public string LongName
        {
            get { return name + ": " + Description; }
        }

        /// <summary>
        /// Gives the type new components; its tokens made so far may no longer fit.
        /// </summary>
        public void SetComponents(IEnumerable<TokenTypeComponent> newComponents)
        {
            components = newComponents.ToList();
        }

        /// <summary>
        /// True if a component of the type is, or is made of, the other type.
        /// </summary>
        public bool DependsOn(ColouredTokenType other)
        {
            return components.Any(c => c.DependsOn(other));
        }

        /// <summary>
        /// The value of each component of a value string, or null if it is no value of the type.
        /// </summary>
        private List<string> Split(string value)
        {
            List<string> parts = components.Count == 1 ? new List<string> { value } : ColouredDescartesToken.SplitTuple(value);
            if (parts == null || parts.Count != components.Count)
                return null;
            for (int i = 0; i < parts.Count; i++)
                if (!components[i].Contains(parts[i]))
                    return null;
            return parts;
        }

        public bool Contains(string value)
        {
            return Split(value) != null;
        }

        /// <summary>
        /// The token of a value string such as "red" or "(red,2)". A value that is not of the
        /// type is an error of the place named.
        /// </summary>
        public ColouredDescartesToken ParseToken(string value, string placeName)
        {
            List<string> parts = Split(value);
            if (parts == null)
                throw new PetriNetException(ColouredExpression.ErrorCode, string.Format(
                    "The value {0} is not of the token type {1} of the place {2}.", value, LongName, placeName));
            return new ColouredDescartesToken(parts);
        }

        /// <summary>
        /// Every value of the type as a value string, the last component changing fastest.
        /// </summary>
        public IEnumerable<string> GetAllValues()
        {
            IEnumerable<List<string>> tuples = new[] { new List<string>() };
            foreach (TokenTypeComponent component in components)
            {
                TokenTypeComponent current = component;
                tuples = tuples.SelectMany(t => current.Values.Select(v => new List<string>(t) { v }));
            }
            return tuples.Select(t => new ColouredDescartesToken(t).ValueString);
        }

        /// <summary>
        /// True for a name usable in types, variables and expressions: a letter or underscore,
        /// then letters, digits and underscores.
        /// </summary>
        internal static bool IsIdentifier(string text)
        {
            return text != null && IdentifierPattern.IsMatch(text);
        }

        /// <summary>
        /// The components of a definition: parts separated by " x " or "*", each an enumeration
        /// "{red, green}", an integer range "1..3" or the name of one of the types.
        /// </summary>
        /// <exception cref="ArgumentException">The definition is not valid; the message says why.</exception>
        internal static List<TokenTypeComponent> ParseDefinition(string definition, ComplexTokenTypeCollection types)
        {
            List<TokenTypeComponent> result = new List<TokenTypeComponent>();
            foreach (string rawPart in Regex.Split(definition ?? "", @"\s+x\s+|\*"))
            {
                string part = rawPart.Trim();
                Match range = RangePattern.Match(part);
                if (part.StartsWith("{") && part.EndsWith("}"))
                {
                    List<string> constants = part.Substring(1, part.Length - 2).Split(',').Select(c => c.Trim()).ToList();
                    string wrong = constants.FirstOrDefault(c => !IsIdentifier(c));
                    if (wrong != null)
                        throw new ArgumentException(string.Format("\"{0}\" is not a valid constant name.", wrong));
                    if (constants.Distinct().Count() != constants.Count)
                        throw new ArgumentException("A constant is listed twice in " + part + ".");
                    result.Add(new EnumerationComponent(constants));
                }
                else if (range.Success)
                {
                    int start, end;
                    if (!int.TryParse(range.Groups[1].Value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out start)
                        || !int.TryParse(range.Groups[2].Value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out end))
                        throw new ArgumentException("The bounds of " + part + " are too large.");
                    result.Add(new IntRangeComponent(start, end));
                }
                else
                {
                    ColouredTokenType type = types.Find(part);
                    if (type == null)
                        throw new ArgumentException(string.Format(
                            "\"{0}\" is neither {{constants}}, a range such as 1..3, nor the name of a token type.", part));
                    result.Add(new TokenTypeReferenceComponent(type));
                }
            }
            return result;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
