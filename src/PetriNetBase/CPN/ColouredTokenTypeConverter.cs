/*
 * Converts a coloured place's token type to and from its name for a property grid, and offers the
 * root net's coloured token types as a closed drop-down list. Both the list and the name lookup go
 * through TypesOf, which finds the place being edited from the descriptor context.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// Lets the property grid pick a coloured place's token type from the drop-down of the root
    /// net's token types.
    /// </summary>
    public class ColouredTokenTypeConverter : TypeConverter
    {
        private static ComplexTokenTypeCollection TypesOf(ITypeDescriptorContext context)
        {
            object instance = context == null ? null : context.Instance;
            // When the instance is an object array, as with several selected objects, the first
            // coloured place in it decides the list; a missing context or instance yields no
            // place.
            ColouredPlace place = instance as ColouredPlace ?? (instance as object[] ?? new object[0]).OfType<ColouredPlace>().FirstOrDefault();
            // Without a place, a containing net or coloured data on the root net, an empty
            // collection comes back, so the drop-down is empty and any non-empty name fails in
            // ConvertFrom.
            if (place == null || place.ContainingNet == null || place.ContainingNet.GetRootNet().ColouredNetData == null)
                return new ComplexTokenTypeCollection();
            return place.ContainingNet.GetRootNet().ColouredNetData.ComplexTokenTypes;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive values let the user only pick a listed type, not type free text.
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(TypesOf(context));
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string name = value as string;
            if (name == null)
                return base.ConvertFrom(context, culture, value);
            // An empty name clears the type; ConvertTo writes null back as an empty string, so the
            // two round-trip.
            if (name.Length == 0)
                return null;
            ColouredTokenType type = TypesOf(context).Find(name);
            if (type == null)
                throw new ArgumentException("There is no token type named " + name + ". Declare it with CPN > Token types.");
            return type;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return value == null ? "" : ((ColouredTokenType)value).Name;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
