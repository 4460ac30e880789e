/*
 * Supplies display text for enum values in WPF. EnumerationExtension, used as a XAML markup
 * extension, turns an enum type into an array of value and description pairs. Each description
 * comes from a DescriptionAttribute, falling back to the member name. EnumDescriptionConverter
 * does the same lookup one way for a single bound enum value.
 */
using System;
using System.Linq;
using System.Text;

using System.Windows.Data;
using System.Windows.Markup;
using System.ComponentModel;
using System.Reflection;

namespace ElteVel._WPF
{
    public class EnumerationExtension : MarkupExtension
    {
        private Type _enumType;
        public EnumerationExtension(Type enumType)
        {
            if (enumType == null) throw new ArgumentNullException("enumType");
            EnumType = enumType;
        }

        public Type EnumType
        {
            get { return _enumType; }
            private set
            {
                if (_enumType == value) return;

                // A nullable enum passes because its underlying type is the one checked, while the
                // type as given is what gets stored.
                var enumType = Nullable.GetUnderlyingType(value) ?? value;

                if (enumType.IsEnum == false) throw new ArgumentException("Type must be an Enum.");

                _enumType = value;
            }
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var enumValues = Enum.GetValues(EnumType);

            // Builds one EnumerationMember per value, in the order Enum.GetValues returns them. A
            // binding can show Description and use Value.
            return (from object enumValue in enumValues
                    select new EnumerationMember { Value = enumValue, Description = GetDescription(enumValue) }).ToArray();
        }

        private string GetDescription(object enumValue)
        {
            // The field is found by the value's name, and only a DescriptionAttribute declared on
            // that field counts.
            var descriptionAttribute = EnumType
                .GetField(enumValue.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false)
                .FirstOrDefault() as DescriptionAttribute;


            return descriptionAttribute != null
                ? descriptionAttribute.Description
                : enumValue.ToString();
        }

        public class EnumerationMember
        {
            public string Description { get; set; }
            public object Value { get; set; }
        }
    }

    public class EnumDescriptionConverter : IValueConverter
    {
        string GetEnumDescription(Enum enumObj)
        {
            FieldInfo fieldInfo = enumObj.GetType().GetField(enumObj.ToString());

            // All custom attributes are read and the first one is used as the description. With no
            // attributes, the member name is returned.
            object[] attribArray = fieldInfo.GetCustomAttributes(false);

            if (attribArray.Length == 0)
            {
                return enumObj.ToString();
            }
            else
            {
                DescriptionAttribute attrib = attribArray[0] as DescriptionAttribute;
                return attrib.Description;
            }
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Enum myEnum = (Enum)value;
            string description = GetEnumDescription(myEnum);
            return description;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one way: any value sent back becomes an empty string, not an enum.
            return string.Empty;
        }
    }
}
