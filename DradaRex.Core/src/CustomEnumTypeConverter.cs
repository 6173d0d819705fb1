using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace DradaRex.Core {
    /// <summary>
    /// # Overview
    /// The CustomEnumTypeConverter deduces the enum values from the generic parameter.  The resulting
    /// enum values are cached into a dictionary with the enum value as the key and the Display attribute
    /// as the value.  This allows us to simply do lookups.  Conversion is done from strings to enums 
    /// or from enums to string.
    /// </summary>
    public class CustomEnumTypeConverter<T> : TypeConverter where T : struct {
        /// <summary>
        /// Static fields exist once per closed type T, so each enum has its own cache shared by all
        /// converter instances.
        /// </summary>
        static readonly Dictionary<T, DisplayAttribute> _toStringLocalized;
        static bool _isInitialized;

        static CustomEnumTypeConverter() {
            _toStringLocalized = new Dictionary<T, DisplayAttribute>();
        }

        /// <summary>
        /// The constructor will ensure that the enum values are read into the cache.
        /// </summary>
        public CustomEnumTypeConverter() {
            // The cache fills on the first converter construction. Calling the static
            // GetDescription before any instance exists finds it empty and returns ToString().
            if(!_isInitialized) {
                Initialize();
                _isInitialized = true;
            }
        }

        /// <summary>
        /// This method will parse out the enum values from the generic enum and store the
        /// values and display attributes in the cache.
        /// </summary>
        protected void Initialize() {
            foreach(FieldInfo field in typeof(T).GetFields(BindingFlags.Static | BindingFlags.Public)) {
                T enumValue = (T)field.GetValue(null);

                // Members sharing one value land on one key. ToString() yields a single name for
                // that value, so all aliases get that name's attribute.
                _toStringLocalized[enumValue] = GetDisplayAttribute(enumValue);
            }
        }

        /// <summary>
        /// This method allows us to lookup the value from the generic enum and return it
        /// quickly.
        /// </summary>
        /// <param name="optionValue">The enum value to resolve</param>
        /// <returns>The formatted string value</returns>
        public static string GetDescription(T optionValue) {
            // DisplayAttribute.GetDescription() returns only the Description text. An attribute
            // with only Name set yields null, not the enum name.
            if(_toStringLocalized.ContainsKey(optionValue)) {
                DisplayAttribute editorBrowsable = _toStringLocalized[optionValue];

                if(editorBrowsable != null)
                    return editorBrowsable.GetDescription();
            }
            return optionValue.ToString();
        }
        
        /// <summary>
        /// This method will load the display from the given enum value.
        /// </summary>
        /// <param name="optionValue">The enum option value in question</param>
        /// <returns>The display attribute defined in the source code</returns>
        static DisplayAttribute GetDisplayAttribute(T optionValue) {
            string strValue = optionValue.ToString();

            FieldInfo fieldInfo = typeof(T).GetField(strValue);

            if(Attribute.IsDefined(fieldInfo, typeof(DisplayAttribute))) {
                return (DisplayAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DisplayAttribute));
            }

            return null;
        }

        #region TypeConverter Overrides

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            if(destinationType == typeof(string)) {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            // value must be a boxed T. Anything else throws on this cast, before destinationType
            // is checked.
            T optionValue = (T)value;

            if(destinationType == typeof(string) &&
               _toStringLocalized.ContainsKey(optionValue)) {
                DisplayAttribute editorBrowsable = _toStringLocalized[optionValue];

                if(editorBrowsable != null)
                    return editorBrowsable.GetDescription();
            }
            // Members without a Display attribute, and non-string targets, go to the base
            // converter, which turns a string target into value.ToString().
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if(sourceType == typeof(string)) {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            return base.ConvertFrom(context, culture, value);
        }
        #endregion
    }
}
