namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// The kind of value a cell of the array editor holds: a character (Zc, Char, Ucs), a string, a
    /// number (Bool, Int, Double) or a nested array (Aval).
    /// </summary>
    public enum VEditTypes
    {
        Zc,
        Char,
        Ucs,
        String,
        Bool,
        Int,
        Double,
        Aval
    }
}
