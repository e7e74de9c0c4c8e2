/*
 * Selects elements of the array on the stack top using Rank subscripts stacked beneath it. Profile
 * entries are grouped first by rank and then by the formatted array and subscripts.
 */
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core;

partial class Code
{
    [DevStatus(X.XSUBT, "CodeBy: Alex", "Done")]
    internal class XSUBT(int rank) : Code
    {
        internal int Rank { get; } = rank;

        internal override void Exec(Apl apl)
        {
            // The subscripts start one slot below the array. The result is written into the
            // deepest subscript slot, and Rank pops then remove the array and the other
            // subscripts. With Rank 2 and the array at k, the result lands at k-2 and becomes the
            // new top.
            Aval result = IndexFns.Index(apl, apl.Peek(), apl.StackIndex - 1, Rank, apl.QuadIO);
            apl.Replace(apl.StackIndex - Rank, result);
            for (int i = 0; i < Rank; i++)
            {
                apl.PopFree();
            }
        }

        internal override ProfileItem FindProfile(Apl apl)
        {
            Dictionary<int, ProfileItem> src = base.FindProfile(apl).FindSource<Dictionary<int, ProfileItem>>(() => [])!;
            if (!src.TryGetValue(Rank, out ProfileItem? item))
            {
                src[Rank] = item = new ProfileItem()
                {
                    Name = $"[" + new string(';', Rank - 1) + "]",
                    Type = ProfileType.Op
                };
            }
            Dictionary<string, ProfileItem> src2 = item.FindSource<Dictionary<string, ProfileItem>>(() => [])!;
            StringBuilder sb = new StringBuilder();
            // The key reads like the source expression, for example A[i;j], with the array first
            // and the subscripts in stack order downward.
            sb.Append($"{ProfileItem.FormatArg(apl.Peek())}[");
            for (int i = 1; i <= Rank; i++)
            {
                sb.Append($"{ProfileItem.FormatArg(apl.Peek(apl.StackIndex - i))};");
            }
            --sb.Length;
            sb.Append(']');
            string key = sb.ToString();
            if (!src2.TryGetValue(key, out item))
            {
                src2[key] = item = new ProfileItem()
                {
                    Name = key,
                };
            }
            return item;
        }

        internal override int GetIndexRank()
        {
            return Rank;
        }
        public override string ToString()
        {
            return $"XSUBT({Rank}) : Select indexed elements from array";
        }

        internal override X X { get { return X.XSUBT; } }
    }
}
