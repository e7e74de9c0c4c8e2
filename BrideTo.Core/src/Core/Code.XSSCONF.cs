/*
 * Defines two selective specification conform instructions, one for the whole target and one for a
 * subset. Each holds an offset and an eil value. The whole form passes only the offset to
 * xssconfw, while the subset form passes both the offset and eil to xssconfs. Both return the
 * offset from FetchVarIndex for Q.CWVAL and -1 for any other query type.
 */
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSSCONFW, "CodeBy: Morgan", "Done")]
        internal class XSSCONFW : Code
        {
            /// <summary>
            /// This offset is handed to xssconfw and is also the value FetchVarIndex reports for
            /// Q.CWVAL.
            /// </summary>
            private int offset;
            private int eil;

            /// <summary>
            /// The eil value is taken by value, so unlike the location instructions, building this
            /// one advances no caller counter.
            /// </summary>
            internal XSSCONFW(int offset, int eil)
            {
                this.offset = offset;
                this.eil = eil;
            }
            internal override void Exec(Apl apl)
            {
                apl.xssconfw(offset );
            }
            internal override int FetchVarIndex(Q type)
            {
                switch (type)
                {
                    case Q.CWVAL: return offset;
                }
                // Every query type other than Q.CWVAL yields -1.
                return -1;
            }

            public override string ToString()
            {
                return $"XSSCONFW({offset})@{eil} : Selective Specification Conform Whole";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSCONFW;
        }

        [DevStatus(X.XSSCONFS, "CodeBy: Morgan", "Done")]
        internal class XSSCONFS : Code
        {
            private int offset;
            private int eil;

            /// <summary>
            /// Both values arrive by value, so constructing this instruction leaves the caller's
            /// variables unchanged.
            /// </summary>
            internal XSSCONFS(int offset, int eil)
            {
                this.offset = offset;
                this.eil = eil;
            }
            internal override void Exec(Apl apl)
            {
                // Unlike the whole form, the eil value travels with the offset into the
                // interpreter call.
                apl.xssconfs(offset , eil);
            }
            internal override int FetchVarIndex(Q type)
            {
                switch (type)
                {
                    case Q.CWVAL: return offset;
                }
                return -1;
            }

            public override string ToString()
            {
                return $"XSSCONFS({offset})@{eil} : Selective Specification Conform Subset";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSCONFS;
        }
    }
}
