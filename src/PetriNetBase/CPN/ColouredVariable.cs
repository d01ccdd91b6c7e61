using System;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// A variable of the inscriptions and guards, ranging over the values of its token type.
    /// </summary>
    [Serializable]
    public class ColouredVariable
    {
        public ColouredVariable(string name, ColouredTokenType type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; set; }

        public ColouredTokenType Type { get; set; }

        /// <summary>
        /// E.g. "x : Colour".
        /// </summary>
        public override string ToString()
        {
            return Name + " : " + (Type == null ? "?" : Type.Name);
        }
    }
}
