/*
 * A XAML markup extension that yields the values of an enum type as an array, for use as a binding
 * source. When the type is a nullable enum, the array gets one extra leading slot left at the
 * enum's default value, ahead of the enum's own values.
 */
using System;
using System.Windows.Markup;

namespace AlbeTix.APL64WpfSession {
    public class EnumBindingSourceExtension : MarkupExtension
    {                
        private Type _enumType;

        public Type EnumType {
            get { return _enumType; }
            set {
                if ( value != _enumType ) {
                    if ( null != value ) {
                        // Nullable wrappers are unwrapped before the enum check, so a nullable
                        // enum is accepted while a nullable int is rejected. Assigning null clears
                        // the type without any check.
                        Type enumType = Nullable.GetUnderlyingType( value ) ?? value;

                        if ( !enumType.IsEnum ) {
                            throw new ArgumentException( "Type must be for an Enum." );
                        }
                    }

                    _enumType = value;
                }
            }
        }

        public EnumBindingSourceExtension() { }

        public EnumBindingSourceExtension( Type enumType ) { EnumType = enumType; }

        public override object ProvideValue( IServiceProvider serviceProvider ) {
            if ( null == _enumType ) {
                throw new InvalidOperationException( "The EnumType must be specified." );
            }

            Type actualEnumType = Nullable.GetUnderlyingType( _enumType ) ?? _enumType;
            Array enumValues = Enum.GetValues( actualEnumType );

            if ( actualEnumType == _enumType ) {
                return enumValues;
            }

            Array tempArray = Array.CreateInstance( actualEnumType, enumValues.Length + 1 );
            enumValues.CopyTo( tempArray, 1 );
            return tempArray;
        }
    }
}
