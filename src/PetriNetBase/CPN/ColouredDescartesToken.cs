using System;
using System.Collections.Generic;
using System.Linq;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// A coloured token: one value for each component of its token type. Tokens with the same
    /// values are equal.
    /// </summary>
    [Serializable]
    public class ColouredDescartesToken : IEquatable<ColouredDescartesToken>
    {
        private readonly string[] values;

        public ColouredDescartesToken(IEnumerable<string> values)
        {
            this.values = values.ToArray();
        }

        /// <summary>
        /// The value alone for one component, e.g. "red"; a tuple for more, e.g. "(red,2)".
        /// </summary>
        public string ValueString
        {
            get { return values.Length == 1 ? values[0] : JoinTuple(values); }
        }

        /// <summary>
        /// "(a,b)" of the parts.
        /// </summary>
        internal static string JoinTuple(IEnumerable<string> parts)
        {
            return "(" + string.Join(",", parts) + ")";
        }

        /// <summary>
        /// The parts of a tuple value such as "((red,1),2)", split at its outer commas; null if
        /// the value is no tuple.
        /// </summary>
        internal static List<string> SplitTuple(string value)
        {
            if (value == null || value.Length < 2 || value[0] != '(' || value[value.Length - 1] != ')')
                return null;
            List<string> parts = new List<string>();
            int depth = 0, start = 1;
            for (int i = 1; i < value.Length - 1; i++)
            {
                if (value[i] == '(')
                    depth++;
                else if (value[i] == ')')
                    depth--;
                else if (value[i] == ',' && depth == 0)
                {
                    parts.Add(value.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            parts.Add(value.Substring(start, value.Length - 1 - start).Trim());
            return parts;
        }

        public bool Equals(ColouredDescartesToken other)
        {
            return other != null && values.SequenceEqual(other.values);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ColouredDescartesToken);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (string value in values)
                hash = hash * 31 + value.GetHashCode();
            return hash;
        }

        public override string ToString()
        {
            return ValueString;
        }
    }
}
