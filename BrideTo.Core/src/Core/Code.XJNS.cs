using System.Text;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Joins the constituents of a nested strand into one value.
    /// </summary>
    internal class XJNS : Code
    {
        private readonly bool[] mask;
        private readonly bool demote;

        /// <summary>
        /// Creates a join for a strand where <paramref name="mask"/> marks constant constituents.
        /// </summary>
        /// <param name="mask">Per-element <c>true</c> = constant constituent.</param>
        /// <param name="demote">Whether the joined value should be demoted.</param>
        internal XJNS(bool[] mask, bool demote = true)
        {
            this.mask = mask;
            this.demote = demote;
        }

        /// <summary>
        /// Delegates to <see cref="Apl.XJNS(bool,bool[])"/> with stored mask and demote flag.
        /// </summary>
        /// <param name="apl">Running interpreter.</param>
        internal override void Exec(Apl apl)
        {
            // The mask and the demote flag are fixed when the strand is compiled, and every
            // execution reuses them.
            apl.XJNS(demote, mask);
        }

        public override string ToString()
        {
            var z = new StringBuilder();
            z.Append('X');
            z.Append('J');
            z.Append('N');
            z.Append('S');
            z.Append('(');
            // Each constituent prints as C when it is constant and as n otherwise, for example
            // XJNS(CnC).
            for (int i = mask.Length, j = 0; j < i; ++j)
                z.Append(mask[j] ? 'C' : 'n');
            z.Append(") demote=");
            z.Append(demote);
            z.Append(" : Join nested strand");
            return z.ToString();
        }

        internal override X X => X.XJNS;

        internal override int CanMergeConst(Parser.Wae wae)
        {
            // The constants are merged only when the previous mask.Length items are all constants;
            // otherwise 0 means no merge.
            if( wae.CheckPrevConst(mask.Length) )
                return mask.Length;
            return 0;
        }
    }
}
