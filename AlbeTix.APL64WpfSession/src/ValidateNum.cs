using System.Globalization;
using System.Windows.Controls;

using BrideTo.Data;

namespace AlbeTix.APL64WpfSession {
    public class ValidateNum : ValidationRule
    {
        public ValidateNum() {
            // Raw proposed value means the rule sees the text as typed, before any conversion to
            // the bound type runs.
            ValidationStep = ValidationStep.RawProposedValue;
        }

        public override ValidationResult Validate( object value, CultureInfo cultureInfo ) {
            string number = value as string; // includes nulls.
            if ( number != null ) {
                Aval val = Num.ParseNums( number );
                if ( val != null ) {
                    if ( val.IsNum() ) { // only returns true if the string contains only a not empty, valid number
                        return ValidationResult.ValidResult;
                    }
                } else if ( number.Trim().Length == 0 ) { // or only contains empty_character( s )
                    // Blank or whitespace-only text is accepted so the field can be cleared; null
                    // and non-string values fall through to the error.
                    return ValidationResult.ValidResult;
                }
            }

            return new ValidationResult( false, "ValidateNum.Validate expected string value" );
        }
    }
}
