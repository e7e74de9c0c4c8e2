namespace AlbeTix.APL64WpfSession
{
    public static class CharExtensions
    {
        /// <summary>
        /// True for the digits 0 to 9 only, the ones int.TryParse reads.
        /// </summary>
        public static bool IsDigit(this char c) => c >= '0' && c <= '9';
    }
}
