/*
 * Holds one lexical token: its carpet position, token class, subtype and an untyped data payload
 * whose meaning depends on the subtype. The typed accessors view the payload as a symbol, a symbol
 * path, a character, a QDef, a keyword, a value or a node, and each yields null or a default when
 * the payload has another type. ToString renders the token for diagnostics.
 */
using System.Text;

namespace BrideTo.Core;

internal partial class Parser
{
  internal class Token
  {
    internal int              carpos   = 0;			// carpet position (for later syntax errors)
    internal TC               tc       = TC.VEOS;	// token type
    internal SIT              sit      = SIT.OTHER;	// sub type
    internal object?          data     = null;

    internal Token(int carpos, TC tc=TC.VEOS, SIT sit=SIT.OTHER, object? data=null)
    {
      this.carpos   = carpos;
      this.tc       = tc;
      this.sit      = sit;
      this.data     = data;
    }

    /// <summary>
    /// Returns the token to the state of a new Token at the given position and drops any payload.
    /// </summary>
    internal void Reset(int carpos)
    {
      this.tc       = TC.VEOS;
      this.sit      = SIT.OTHER;
      this.data     = null;
      this.carpos   = carpos;
    }

    internal Sym?          Sym          => data as Sym;
    internal SymDef[]?     Syms         => data as SymDef[];
    internal char          CC           => data is char   ? (char)data   : '\0';
    internal QDef?         QDef         => data as QDef;
    internal KW            KW           => data is KW     ? (KW)data     : KW.NONE;
    internal Aval?         Aval         => data as Aval;

    internal Node?         Node { get => data as Node; set => data = value; }

    public string ToString(bool showAval, bool showCarpos)
    {
      StringBuilder? _stb = new ();
      _ = _stb.Append(vocNames[(int)tc]);
      if (sit != SIT.OTHER)
      {
        _ = _stb.Append('(');
        _ = _stb.Append(sitNames[(int)sit]);
        if (data != null)
        {
          // Aval payloads are shown only when showAval is set, so brief listings can omit values.
          if (showAval || !(data is Aval))
            _ = _stb.Append("(" + data.ToString() + ")");
        }
        _ = _stb.Append(")");
      }
      if (showCarpos)
        _ = _stb.Append(" @" + carpos.ToString());
      return _stb.ToString();
    }

    public override string ToString() => ToString(true, true);
  }
}
