/*
 * Assigns the value on the stack top to one or more names without popping it, so the value remains
 * as the expression's result. With several names, the value is split by Pick, or given whole to
 * each name if it has one element. Watchpoints are checked once all names are set. FindProfile
 * groups runs by the target names and then by the assigned value.
 */
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core;

partial class Code
{
    [DevStatus(X.XTAGETS, "CodeBy: Alex", "Done")]
    internal class XTAGETS : Code
    {
        private Sym[] names;
        internal XTAGETS(StackQueue<Sym> nameStack)
        {
            int size = nameStack.Count;
            names = new Sym[size];
            // names[i] is the i-th item popped from nameStack, and that order decides which
            // element each name receives.
            for (int i = 0; i < size; i++)
            {
                names[i] = nameStack.Pop();
            }
        }
        internal override void Exec(Apl apl)
        {
            Aval value = apl.Peek();
            int size = names.Length;
            if (size > 1)
            {
                if (value.Rank > 1) throw new RankError();
                int vsize = value.Nelm;
                // The value must have rank 0 or 1 and either one element or as many elements as
                // there are names. Three names take Pick 0, 1 and 2 of a three-element vector, all
                // names take a one-element value whole, and two elements for three names give
                // LengthError.
                if (vsize != 1 && size != vsize) throw new LengthError();
                // assign pick to names
                for (int i = 0; i < size; i++)
                {
                    Sym sym = names[i];
                    if (vsize == 1)
                    {
                        sym.SetAval(apl, value);
                    }
                    else
                    {
                        sym.SetAval(apl, value.Pick(i));
                    }
                }
                if (apl.IsWatching) apl.CheckWatchpoints(names);
            }
            else
            {
                // A single name takes the value as it is, with no rank or length check.
                Sym sym = names[0];
                sym.SetAval(apl, value);
                if (apl.IsWatching) apl.CheckWatchpoint(sym);
            }

        }

        internal override ProfileItem FindProfile(Apl apl)
        {
            Dictionary<string, ProfileItem> src = base.FindProfile(apl).FindSource<Dictionary<string, ProfileItem>>(() => [])!;
            string key;
            string profKey;
            if (names.Length > 1)
            {
                // Several names form a key such as (a b c), with the trailing space replaced by
                // the closing parenthesis.
                StringBuilder sb = new StringBuilder();
                sb.Append('(');
                foreach (var n in names)
                {
                    sb.Append(n.Name);
                    sb.Append(' ');
                }
                sb.Length--;
                sb.Append(')');
                key = profKey = sb.ToString();
            }
            else
            {
                // Quad names keep their own profile entry, while ordinary variables share ⸨Var⸩.
                // The second-level key still uses the real name, for example "x← " followed by the
                // formatted value.
                if (names[0].IsQuad)
                {
                    key = profKey = names[0].Name;
                }
                else
                {
                    key = names[0].Name;
                    profKey = "⸨Var⸩";
                }
            }
            if (!src.TryGetValue(profKey, out ProfileItem? nameItem))
            {
                src[profKey] = nameItem = new ProfileItem()
                {
                    Name = profKey + "←",
                    Type = ProfileType.Op,
                };
            }
            Aval value = apl.Peek();
            string valueKey = key + "← " + ProfileItem.FormatArg(value);
            src = nameItem.FindSource<Dictionary<string, ProfileItem>>(() => [])!;
            if (!src.TryGetValue(valueKey, out nameItem))
            {
                src[valueKey] = nameItem = new ProfileItem()
                {
                    Name = valueKey,
                    Type = ProfileType.Arg
                };
            }
            return nameItem;
        }

        internal override void GatherValenceChecks(XCHECK xcheck)
        {
            foreach (Sym sym in names)
            {
                xcheck.AddCheck(sym);
            }
        }
        public override string ToString()
        {
            string pad = "";
            StringBuilder sb = new StringBuilder("XTAGETS(");
            for (int i = 0; i < names.Length; i++)
            {
                sb.Append(pad + names[i].Name);
                pad = " ";
            }
            sb.Append(") : Assign variable(s)");
            return sb.ToString();
        }

        internal override X X { get { return X.XTAGETS; } }
    }
}
