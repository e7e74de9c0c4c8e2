/*
 * An enum converter that turns a value into display text. It uses the value's first Description
 * attribute when that attribute is non-empty, and the value's name otherwise.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace AlbeTix.APL64WpfSession {
    public class EnumDescriptionTypeConverter : EnumConverter
    {
        public EnumDescriptionTypeConverter( Type type ) : base( type ) { }

        public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType ) {
            if ( destinationType == typeof( string ) ) {
                if ( value != null ) {
                    // The field is looked up by the value's name, so combined flags or undefined
                    // numbers match no field and fall through to an empty string.
                    FieldInfo fi = value.GetType().GetField( value.ToString() );
                    if ( fi != null ) {
                        DescriptionAttribute[] attributes = (DescriptionAttribute[] )fi.GetCustomAttributes( typeof( DescriptionAttribute ), false );
                        return( ( ( attributes.Length > 0 ) && ( ! string.IsNullOrEmpty( attributes[ 0 ].Description ) ) ) ? attributes[ 0 ].Description : value.ToString() );
                    }
                }

                return( string.Empty );
            }

            return( base.ConvertTo( context, culture, value, destinationType ) );
        }
    }
}
