/*
 * Performs indexed assignment into a named variable. Exec takes the variable's current array, pops
 * Rank subscripts, writes the value left on the stack top into the indexed positions and stores
 * the array back under the symbol. The value is read with Peek rather than popped, so it stays on
 * the stack as the result. FindProfile files each run under a per-rank entry and then under a key
 * that spells out the whole assignment.
 */
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core;

partial class Code
{
    [DevStatus(X.XSUBGETS, "CodeBy: Alex", "Done")]
    internal class XSUBGETS(Sym sym, int rank) : Code
    {
        internal int Rank { get; } = rank;
        internal Sym Sym { get; } = sym;

        internal override void Exec(Apl apl)
        {
            Aval? avRoot = Sym.GetAval(apl);
            if (avRoot == null)
            {
                throw new ValueError();
            }
            // A shared array is cloned before writing so that other holders keep the old contents.
            // An unshared array is written in place, so its cached hash is cleared first.
            if (avRoot.IsShared)
            {
                avRoot = avRoot.Clone();
            }
            else
            {
                avRoot.ClearHash();
            }
            // The subscripts sit above the value on the stack. PopKeep keeps their references, and
            // the finally block releases them on success or failure, skipping null entries.
            Aval[] subs = apl.PopKeep(Rank);
            try
            {
                Aval value = apl.Peek();
                IndexFns.IndexInto(avRoot, subs, value, apl.QuadIO);
                Sym.SetAval(apl, avRoot);
                // have to check watchpoint even if same object since contents may have changed
                 if (apl.IsWatching) apl.CheckWatchpoint(Sym);
            }
            finally
            {
                foreach (Aval item in subs)
                {
                    item?.ReleaseRef();
                }
            }
        }

        internal override ProfileItem FindProfile(Apl apl)
        {
            // Rank-1 semicolons group entries by rank. For example, Rank 3 gives the key ";;" and
            // the name ⸨Var⸩[;;]←.
            string idxs = new(';', Rank - 1);
            Dictionary<string, ProfileItem> src = base.FindProfile(apl).FindSource<Dictionary<string, ProfileItem>>(() => [])!;
            if (!src.TryGetValue(idxs, out ProfileItem? idxItem))
            {
                src[idxs] = idxItem = new ProfileItem()
                {
                    Name = "⸨Var⸩[" + idxs + "]←",
                    Type = ProfileType.Op
                };
            }
            src = idxItem.FindSource<Dictionary<string, ProfileItem>>(() => [])!;
            StringBuilder sb = new StringBuilder();
            // Subscripts are read from the stack top downward, and the trailing semicolon is
            // trimmed, so subscripts i and j give "i;j".
            for (int i = 0; i < Rank; i++)
            {
                sb.Append($"{ProfileItem.FormatArg(apl.Peek(apl.StackIndex - i))};");
            }
            --sb.Length;
            string idxsStr = sb.ToString();
            string valueStr;
            try
            {
                // Reading the prior value can fail; that case is recorded as Error, and a symbol
                // without a value is recorded as NoValue.
                Aval? av = Sym.HasValue ? Sym.GetAval(apl) : null;
                if (av != null)
                {
                    valueStr = ProfileItem.FormatArg(av);
                }
                else
                {
                    valueStr = "NoValue";
                }
            }
            catch
            {
                valueStr = "Error";
            }
            // The assigned value lies just below the Rank subscripts, the same slot Exec reaches
            // with Peek after popping them.
            Aval avItem = (apl.Peek(apl.StackIndex - Rank));
            string key = $"({Sym.Name}){valueStr}[{idxsStr}]← {ProfileItem.FormatArg(avItem)}";
            src = idxItem.FindSource<Dictionary<string, ProfileItem>>(() => [])!;
            if (!src.TryGetValue(key, out idxItem))
            {
                src[key] = idxItem = new ProfileItem()
                {
                    Name = key,
                    Type = ProfileType.Arg
                };
            }

            return idxItem;
        }

        internal override void GatherValenceChecks(XCHECK xcheck)
        {
            xcheck.AddCheck(Sym);
        }

        internal override int FetchVarIndex(Q type)
        {
            switch (type)
            {
                case Q.CWVAL:
                    return Rank;
                default:
                    return -1;
            }
        }

        internal override int GetIndexRank()
        {
            return Rank;
        }

        public override string ToString()
        {
            return $"XSUBGETS Sym={Sym.Name} Rank={Rank} : Indexed-assignment";
        }

        internal override X X { get { return X.XSUBGETS; } }
    }
}
