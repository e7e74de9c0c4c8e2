/*
 * Describes one argument or result in a method header by its symbol, rank, type and default. It
 * binds a call value to that symbol, falling back to the default, and renders the C# type text
 * used in generated signatures.
 */
using System;
using System.Linq;
using System.Text;

using BrideTo.Data;

namespace BrideTo.Core
{
  internal class HeaderToken
  {
    internal Sym Sym { get; set; }
    internal int Rank { get; set; }
    internal string Default { get; set; }
    internal Aval DefaultValue { get; set; } = null;
    internal DT Type { get; set; } = DT.None;


    internal HeaderToken()
    {
    }

    internal HeaderToken(Sym sym)
    {
      this.Sym = sym;
    }

    /// <summary>
    /// A null value means the argument was omitted; then DefaultValue is bound, and without one an
    /// ArgumentError names the symbol.
    /// </summary>
    internal void SetArg(Aval value)
    {
      if (value != null)
      {
        Sym.SetAval(value);
      }
      else
      {
        if (DefaultValue != null)
        {
          Sym.SetAval(DefaultValue);
        }
        else
        {
          throw new ArgumentError("Argument '" + Sym.Name + "' is missing");
        }
      }
    }

    /// <summary>
    /// Format datatype 
    /// </summary>
    /// <param name="emitName"></param>
    /// <returns></returns>
    internal string Format(bool emitName)
    {
      // DT.None is permanently replaced by DT.Other on the token, so it renders as object.
      if (Type == DT.None)
      {
        Type = DT.Other;
      }

      var sb = new StringBuilder();

      switch (Type)
      {
        case DT.Bool:
          sb.Append("bool");
          break;

        case DT.Int:
          sb.Append("int");
          break;

        case DT.Double:
          sb.Append("double");
          break;

        case DT.Char:
          sb.Append("char");
          break;

        case DT.String:
          sb.Append("string");
          break;

        case DT.Other:
          sb.Append("object");
          break;

        default:
          // DT values other than the six handled here are rejected with a DefnError.
          throw new DefnError("");
      }

      // A positive rank gives a rectangular array with rank minus one commas: 1 gives "[]", 3
      // gives "[,,]". A negative rank gives a jagged array, where -2 gives "[][]". Rank 0 leaves
      // the bare scalar type.
      var xRank = Rank;

      if (xRank > 0)
      {
        sb.Append('[');

        while ((--xRank) > 0)
        {
          sb.Append(',');
        }

        sb.Append(']');
      }
      else if (xRank < 0)
      {
        while (xRank++ < 0)
        {
          sb.Append("[]");
        }
      }

      if (emitName)
      {
        // The @ prefix makes the symbol a verbatim C# identifier, so names that are keywords still
        // compile.
        sb.Append($" @{Sym.Name}");
      }

      return sb.ToString();
    }
  }
}
