#nullable enable
namespace BrideTo.Core
{
    /// <summary>
    /// Definition of a single control-structure keyword, including the masks that say which regions
    /// it may end.
    /// </summary>
    internal class KWDef
	{
		/// <summary>
		/// The keyword name: :IF, :DEBUG, :section - NOTE the surrounding ':' and the key is in a case insensitive hash
		/// </summary>
		internal string key;

		/// <summary>
		/// a mask of "control structures" Kind: NONE, IF/IFDEBUG, SELECT, REPEAT/WHILE/UNTIL/VERIFY/FOR
		/// </summary>
		internal ulong regionEndings;

		/// <summary>
		/// a mask of "control structures" Kind: THEN
		/// </summary>
		internal ulong regionEnd;

		internal KWF flags;

		/// <summary>
		/// Stores the arguments without checking them; key is expected to keep its surrounding
		/// colons.
		/// </summary>
		internal KWDef(string key, ulong regionEndings, ulong regionEnd, KWF flags)
		{
			this.key = key;
			this.regionEndings = regionEndings;
			this.regionEnd = regionEnd;
			this.flags = flags;
		}
	}

}
