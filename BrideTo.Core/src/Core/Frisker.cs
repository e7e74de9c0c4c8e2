using System;
using System.Text;

namespace BrideTo.Core
{
    /// <summary>
    /// )FRISK: searches the workspace for consistency errors.
    /// </summary>
    internal static class Frisker
    {
        /// <summary>Gives the text of the problems found, or an empty string when there are none.</summary>
        internal static string Frisk(Apl apl)
        {
            // Each problem is a line of its own after the "Errors detected:" heading.
            var sb = new StringBuilder();
            foreach (var (name, sym) in apl.SymTab.Table)
            {
                SymDef def = sym.Def;
                if (sym.Name != name)
                    sb.Append($"\r{name}: held under the name of {sym.Name}");
                else if (def == null)
                    sb.Append($"\r{name}: no definition");
                else if (def.Owner != sym && def != sym.NoValue)
                    sb.Append($"\r{name}: its definition belongs to {def.Owner?.Name}");
                else if (def.IsDamaged)
                    sb.Append($"\r{name}: damaged {(def.HasCode ? "function" : "variable")}");
                else if (def is SymDefVar { Value: { } value } && value.Nelm != ShapeProduct(value.Shape))
                    sb.Append($"\r{name}: {value.Nelm} elements in a shape of {ShapeProduct(value.Shape)}");
            }
            // Outside a function, the value stack holds nothing.
            if (apl.Si == apl.SiRoot && apl.StackIndex != -1)
                sb.Append($"\rValue stack: {apl.StackIndex + 1} values left");
            return sb.ToString();
        }

        private static long ShapeProduct(int[] shape)
        {
            long n = 1;
            foreach (int d in shape) n *= d;
            return n;
        }
    }
}
