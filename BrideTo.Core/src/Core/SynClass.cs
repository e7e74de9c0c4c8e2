/*
 * Maps each character of source text to a syntax class and defines the set of class codes used
 * with it. SyntaxClass is a static table from char to SymbolType that covers the null character,
 * space, the printable ASCII characters, accented Latin letters and APL glyphs such as ←, ⎕ and ⍝.
 * SymbolType stores a single character as each member's integer value, so a class can also be read
 * or written as that character. The enum holds more codes than the table assigns, and several of
 * its members share a value with another member.
 */
using System.Collections.Generic;

namespace BrideTo.Core
{
    /// <summary>
    /// SynClass has no instance members; its only content is the static table and the nested enum,
    /// so callers use SynClass.SyntaxClass and SynClass.SymbolType without creating an instance.
    /// </summary>
    internal class SynClass
    {
        /// <summary>
        /// An indexer lookup throws KeyNotFoundException for any character without an entry, which
        /// includes tab, carriage return, line feed and every control character except '\0';
        /// TryGetValue avoids the throw. Space is the only character classed as WHITECHARACTER. The
        /// initializer calls Add for each pair, so a repeated key throws during type
        /// initialization; '∣' and '|' are different characters and both have entries. readonly
        /// fixes only the reference, so entries changed through it affect every user of the table.
        /// For example, '3' gives DIGIT, '¯' gives NEGATE, 'E' gives EXPONENT and 'e' gives ALPHA.
        /// </summary>
        internal static readonly Dictionary<char, SymbolType> SyntaxClass = new()
        {
            { '\0', SymbolType.SYMBOL },
            { ' ', SymbolType.WHITECHARACTER },
            { '!', SymbolType.SYMBOL },
            { '"', SymbolType.DQUOTE },
            { '#', SymbolType.SYMBOL },
            { '$', SymbolType.SYMBOL },
            { '%', SymbolType.SYMBOL },
            { '&', SymbolType.SYMBOL },
            { '\'', SymbolType.SQUOTE },
            { '(', SymbolType.LPAREN },
            { ')', SymbolType.RPAREN },
            { '*', SymbolType.SYMBOL },
            { '+', SymbolType.SYMBOL },
            { ',', SymbolType.SYMBOL },
            { '-', SymbolType.SYMBOL },
            { '.', SymbolType.DECIMAL },
            { '/', SymbolType.SYMBOL },
            { '0', SymbolType.DIGIT },
            { '1', SymbolType.DIGIT },
            { '2', SymbolType.DIGIT },
            { '3', SymbolType.DIGIT },
            { '4', SymbolType.DIGIT },
            { '5', SymbolType.DIGIT },
            { '6', SymbolType.DIGIT },
            { '7', SymbolType.DIGIT },
            { '8', SymbolType.DIGIT },
            { '9', SymbolType.DIGIT },
            { ':', SymbolType.COLON },
            { ';', SymbolType.SEMICOLON },
            { '<', SymbolType.SYMBOL },
            { '=', SymbolType.SYMBOL },
            { '>', SymbolType.SYMBOL },
            { '?', SymbolType.SYMBOL },
            { '@', SymbolType.SYMBOL },
            { 'A', SymbolType.ALPHA },
            { 'B', SymbolType.ALPHA },
            { 'C', SymbolType.ALPHA },
            { 'D', SymbolType.ALPHA },
            { 'E', SymbolType.EXPONENT },
            { 'F', SymbolType.ALPHA },
            { 'G', SymbolType.ALPHA },
            { 'H', SymbolType.ALPHA },
            { 'I', SymbolType.ALPHA },
            { 'J', SymbolType.ALPHA },
            { 'K', SymbolType.ALPHA },
            { 'L', SymbolType.ALPHA },
            { 'M', SymbolType.ALPHA },
            { 'N', SymbolType.ALPHA },
            { 'O', SymbolType.ALPHA },
            { 'P', SymbolType.ALPHA },
            { 'Q', SymbolType.ALPHA },
            { 'R', SymbolType.ALPHA },
            { 'S', SymbolType.ALPHA },
            { 'T', SymbolType.ALPHA },
            { 'U', SymbolType.ALPHA },
            { 'V', SymbolType.ALPHA },
            { 'W', SymbolType.ALPHA },
            { 'X', SymbolType.ALPHA },
            { 'Y', SymbolType.ALPHA },
            { 'Z', SymbolType.ALPHA },
            { '[', SymbolType.LBRACKET },
            { '\\', SymbolType.SYMBOL },
            { ']', SymbolType.RBRACKET },
            { '^', SymbolType.SYMBOL },
            { '_', SymbolType.UNDERSCORE },
            { '`', SymbolType.SYMBOL },
            { 'a', SymbolType.ALPHA },
            { 'b', SymbolType.ALPHA },
            { 'c', SymbolType.ALPHA },
            { 'd', SymbolType.ALPHA },
            { 'e', SymbolType.ALPHA },
            { 'f', SymbolType.ALPHA },
            { 'g', SymbolType.ALPHA },
            { 'h', SymbolType.ALPHA },
            { 'i', SymbolType.ALPHA },
            { 'j', SymbolType.ALPHA },
            { 'k', SymbolType.ALPHA },
            { 'l', SymbolType.ALPHA },
            { 'm', SymbolType.ALPHA },
            { 'n', SymbolType.ALPHA },
            { 'o', SymbolType.ALPHA },
            { 'p', SymbolType.ALPHA },
            { 'q', SymbolType.ALPHA },
            { 'r', SymbolType.ALPHA },
            { 's', SymbolType.ALPHA },
            { 't', SymbolType.ALPHA },
            { 'u', SymbolType.ALPHA },
            { 'v', SymbolType.ALPHA },
            { 'w', SymbolType.ALPHA },
            { 'x', SymbolType.ALPHA },
            { 'y', SymbolType.ALPHA },
            { 'z', SymbolType.ALPHA },
            { '{', SymbolType.SYMBOL },
            { '∣', SymbolType.SYMBOL },
            { '}', SymbolType.SYMBOL },
            { '~', SymbolType.SYMBOL },
            { '≢', SymbolType.SYMBOL },
            { '€', SymbolType.SYMBOL },
            { '⊣', SymbolType.SYMBOL },
            { '⊤', SymbolType.SYMBOL },
            { '⊥', SymbolType.SYMBOL },
            { '←', SymbolType.LARROW },
            { '→', SymbolType.SYMBOL },
            { '↑', SymbolType.SYMBOL },
            { '↓', SymbolType.SYMBOL },
            { '≤', SymbolType.SYMBOL },
            { '≥', SymbolType.SYMBOL },
            { '⍲', SymbolType.SYMBOL },
            { '⍱', SymbolType.SYMBOL },
            { '⎕', SymbolType.QUAD },
            { '⍞', SymbolType.SYMBOL },
            { '⌹', SymbolType.SYMBOL },
            { '⍙', SymbolType.ALPHA }, //  up-delta underbar
            { '⍫', SymbolType.SYMBOL }, //  down tackjot
            { '∆', SymbolType.ALPHA }, // delta
            { '∇', SymbolType.SYMBOL }, // nabla
            { '⍋', SymbolType.SYMBOL }, // up caret tilde
            { '⍒', SymbolType.SYMBOL }, // down caret tilde
            { '⍕', SymbolType.SYMBOL }, // up arrow kollar
            { '⍎', SymbolType.SYMBOL }, // down arrow kollar
            { '⌈', SymbolType.SYMBOL },
            { '⌊', SymbolType.SYMBOL },
            { '⍀', SymbolType.SYMBOL },
            { '⌿', SymbolType.SYMBOL },
            { '⊂', SymbolType.SYMBOL },
            { '⊃', SymbolType.SYMBOL },
            { '∩', SymbolType.SYMBOL },
            { '∪', SymbolType.SYMBOL },
            { '∨', SymbolType.SYMBOL },
            { '¡', SymbolType.SYMBOL },
            { '¢', SymbolType.SYMBOL },
            { '£', SymbolType.SYMBOL },
            { '⊢', SymbolType.SYMBOL },
            { '¥', SymbolType.SYMBOL },
            { '|', SymbolType.SYMBOL },
            { '§', SymbolType.SYMBOL },
            { '¨', SymbolType.SYMBOL },
            { '⍝', SymbolType.LAMP },
            { '⋄', SymbolType.SYMBOL },
            { '«', SymbolType.SYMBOL },
            { '≠', SymbolType.SYMBOL },
            { '≡', SymbolType.SYMBOL },
            { '⍪', SymbolType.SYMBOL },
            { '¯', SymbolType.NEGATE },
            { '∘', SymbolType.SYMBOL },
            { '○', SymbolType.SYMBOL },
            { '⌽', SymbolType.SYMBOL },
            { '⍉', SymbolType.SYMBOL },
            { '⊖', SymbolType.SYMBOL },
            { '⍟', SymbolType.SYMBOL },
            { '⍺', SymbolType.SYMBOL },
            { '∊', SymbolType.SYMBOL },
            { '⍷', SymbolType.SYMBOL },
            { '»', SymbolType.SYMBOL },
            { '⍳', SymbolType.SYMBOL },
            { '⍴', SymbolType.SYMBOL },
            { '⍵', SymbolType.SYMBOL },
            { '¿', SymbolType.SYMBOL },
            { 'À', SymbolType.ALPHANOTID },
            { 'Á', SymbolType.ALPHANOTID },
            { 'Â', SymbolType.ALPHANOTID },
            { 'Ã', SymbolType.ALPHANOTID },
            { 'Ä', SymbolType.ALPHANOTID },
            { 'Å', SymbolType.ALPHANOTID },
            { 'Æ', SymbolType.ALPHANOTID },
            { 'Ç', SymbolType.ALPHANOTID },
            { 'È', SymbolType.ALPHANOTID },
            { 'É', SymbolType.ALPHANOTID },
            { 'Ê', SymbolType.ALPHANOTID },
            { 'Ë', SymbolType.ALPHANOTID },
            { 'Ì', SymbolType.ALPHANOTID },
            { 'Í', SymbolType.ALPHANOTID },
            { 'Î', SymbolType.ALPHANOTID },
            { 'Ï', SymbolType.ALPHANOTID },
            { '⍬', SymbolType.SYMBOL },
            { 'Ñ', SymbolType.ALPHANOTID },
            { 'Ò', SymbolType.ALPHANOTID },
            { 'Ó', SymbolType.ALPHANOTID },
            { 'Ô', SymbolType.ALPHANOTID },
            { 'Õ', SymbolType.ALPHANOTID },
            { 'Ö', SymbolType.ALPHANOTID },
            { '×', SymbolType.SYMBOL },
            { 'Ø', SymbolType.ALPHANOTID },
            { 'Ù', SymbolType.ALPHANOTID },
            { 'Ú', SymbolType.ALPHANOTID },
            { 'Û', SymbolType.ALPHANOTID },
            { 'Ü', SymbolType.ALPHANOTID },
            { 'Ý', SymbolType.SYMBOL },
            { '⌷', SymbolType.SYMBOL },
            { 'ß', SymbolType.SYMBOL },
            { 'à', SymbolType.ALPHANOTID },
            { 'á', SymbolType.ALPHANOTID },
            { 'â', SymbolType.ALPHANOTID },
            { 'ã', SymbolType.ALPHANOTID },
            { 'ä', SymbolType.ALPHANOTID },
            { 'å', SymbolType.ALPHANOTID },
            { 'æ', SymbolType.ALPHANOTID },
            { 'ç', SymbolType.ALPHANOTID },
            { 'è', SymbolType.ALPHANOTID },
            { 'é', SymbolType.ALPHANOTID },
            { 'ê', SymbolType.ALPHANOTID },
            { 'ë', SymbolType.ALPHANOTID },
            { 'ì', SymbolType.ALPHANOTID },
            { 'í', SymbolType.ALPHANOTID },
            { 'î', SymbolType.ALPHANOTID },
            { 'ï', SymbolType.ALPHANOTID },
            { '⍤', SymbolType.SYMBOL },
            { 'ñ', SymbolType.ALPHANOTID },
            { 'ò', SymbolType.ALPHANOTID },
            { 'ó', SymbolType.ALPHANOTID },
            { 'ô', SymbolType.ALPHANOTID },
            { 'õ', SymbolType.ALPHANOTID },
            { 'ö', SymbolType.ALPHANOTID },
            { '÷', SymbolType.SYMBOL },
            { 'ø', SymbolType.ALPHANOTID },
            { 'ù', SymbolType.ALPHANOTID },
            { 'ú', SymbolType.ALPHANOTID },
            { 'û', SymbolType.ALPHANOTID },
            { 'ü', SymbolType.ALPHANOTID },
            { 'ý', SymbolType.ALPHANOTID },
            { '⍨', SymbolType.SYMBOL },
            { 'ÿ', SymbolType.SYMBOL }
        };
        /// <summary>
        /// Each member's integer value is a character code, so casting gives a readable letter:
        /// (char)SymbolType.DIGIT is 'I' and (char)SymbolType.LARROW is 'a'. Members with the same
        /// value are the same enum value. SymbolType.QUAD == SymbolType.RESERVEDWORD is true, a
        /// switch cannot hold case labels for both, and ToString on such a value may print either
        /// name. The codes are case-sensitive.
        /// </summary>
        internal enum SymbolType
        {
            /// <summary>
            /// DIGIT through EXPONENT are the twenty classes that the SyntaxClass table assigns; no
            /// character there is given any member after EXPONENT.
            /// </summary>
            DIGIT = 'I',
            NEGATE = 'M',
            DECIMAL = 'D',
            ALPHA = 'A',
            /// <summary>
            /// The table assigns this to the accented Latin letters. It stays apart from ALPHA,
            /// which covers the ASCII letters except uppercase E, plus ∆ and ⍙.
            /// </summary>
            ALPHANOTID = 'P', // alpha without name disambiguity
            /// <summary>
            /// Shares 'Q' with RESERVEDWORD and S_RESERVEDWORD, so a table lookup of '⎕' yields a
            /// value equal to all three.
            /// </summary>
            QUAD = 'Q',
            COLON = ':',
            /// <summary>
            /// Only '_' has this class, and it is separate from ALPHA even though ∆ and ⍙ are
            /// ALPHA.
            /// </summary>
            UNDERSCORE = 'U',
            SYMBOL = 'Y',
            WHITECHARACTER = 'B',
            /// <summary>
            /// Has the same value as S_LARROW; only '←' is given this class.
            /// </summary>
            LARROW = 'a',
            SQUOTE = '\'',
            DQUOTE = '"',
            LPAREN = '(',
            RPAREN = ')',
            LBRACKET = '[',
            RBRACKET = ']',
            /// <summary>
            /// Only '⍝' is given this class; S_LAMP has the same value.
            /// </summary>
            LAMP = '@',
            SEMICOLON = ';',
            /// <summary>
            /// Only uppercase 'E' gets this class. Lowercase 'e' is ALPHA, so a check for the
            /// exponent letter matches 'E' alone.
            /// </summary>
            EXPONENT = 'E',   // E
            /// <summary>
            /// Has the same value as S_NUMBER, just as CWORD shares its value with S_CWORD.
            /// </summary>
            NUMBER = 'N',
            CWORD = 'W',
            RESERVEDWORD = 'Q',
            CONTROLWORD = 'C',
            OPERATION = 'O',	// O 
            WHITESPACE = 'S',
            LABEL = 'L',
            /// <summary>
            /// Lowercase 'l' keeps LWORD distinct from LABEL 'L'. Likewise q/Q separates
            /// LRESERVEDWORD from RESERVEDWORD, and g/G separates PRESERVEDWORD from PWORD.
            /// </summary>
            LWORD = 'l',           // token could have had name suppressed 
            /// <summary>
            /// (int)'G' yields the same constant that a plain 'G' would, as the other members are
            /// written.
            /// </summary>
            PWORD = (int)'G',		// pathname
            LRESERVEDWORD = 'q',   // RESERVEDWORD with name suppressed 
            PRESERVEDWORD = 'g',   // RESERVEDWORD with PATH 
            UNMATCHED = '~',		// ~ 
            QUOTESTRING = '*',		// * 
            MLPAREN = '{',		// { 
            MRPAREN = '}',		// } 
            MLBRACKET = '<',		// < 
            MRBRACKET = '>',		// > 
            TAGGED = 'T',
            HILITE = (int)'H',
            SYSCMD = (int)'!',
            /// <summary>
            /// FNNAME 'f', UNDEF 'u' and MOMNAME 'm' differ only in case from QUADFUNCTION 'F',
            /// UNDERSCORE 'U' and NEGATE 'M', so comparisons on the code must not fold case.
            /// </summary>
            FNNAME = 'f',
            UNDEF = 'u',
            QUADFUNCTION = 'F', //Quad - function uimage/isym
            MOMNAME = 'm', // m - name with "member of" info says 'token begins with a member name : independent'
            /// <summary>
            /// The code '.' is unrelated to the class the table gives the '.' character, which is
            /// DECIMAL ('D').
            /// </summary>
            ELLIPSIS = '.',
            SELECTED = 'X',
            /// <summary>
            /// Every S_ member except S_CONTROLWORDx reuses the value of a member above. S_LARROW
            /// equals LARROW, S_QUOTE equals SQUOTE, S_DELIMETER equals LPAREN and S_LAMP equals
            /// LAMP, and each of the rest equals the member whose name lacks the prefix. Testing a
            /// value against an S_ member therefore also matches its twin.
            /// </summary>
            S_LARROW = 'a',  // as in left larrow 
            S_QUOTE = (int)'\'', // suppress quote 
            S_DELIMETER = (int)'(',  // suppress delimeter 
            S_LAMP = (int)'@',     // suppress comment 
            S_NUMBER = 'N',  // suppress number
            S_CWORD = 'W',    // suppress del system word 
            S_RESERVEDWORD = 'Q',
            S_CONTROLWORD = 'C',  // suppress control word
            /// <summary>
            /// No other member uses 'c', so unlike S_CONTROLWORD this value is distinct from
            /// CONTROLWORD.
            /// </summary>
            S_CONTROLWORDx = 'c',  // suppress control word
            S_OPERATION = 'O', // suppress operator 
            S_WHITESPACE = 'S', // suppress blanks 
            /// <summary>
            /// Equals LABEL 'L', while LWORD uses lowercase 'l'.
            /// </summary>
            S_LABEL = 'L', // suppress function label 
        }
    }
}
