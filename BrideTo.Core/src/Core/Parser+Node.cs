/*
 * Represents a parse-tree node: a terminal carries a Token, a production carries its child array
 * xa, and a node with neither prints as Root. The x1 to x9 accessors give positional children and
 * return null past the end of the array.
 */
namespace BrideTo.Core;

internal partial class Parser
{
  internal class Node
  {
    internal int state = 0;
    internal PN pn = PN.INVALID;
    internal int carpos = 0;
    internal int vvp = 0;

    internal Token? token = null;
    internal Node[]? xa = null;

    internal Node(int state)
    {
      this.state = state;
    }

    public override string ToString()
    {
      if (IsTerm) return token!.ToString() + "/" + state.ToString();
      else if (IsProd) return string.Format("{0}.{1}", (int)pn, prodNames[(int)pn]) + "/" + state.ToString();
      else return "Root";
    }

    internal PN PN => pn;
    /// <summary>
    /// Nodes without a token report TC.VEOS and SIT.OTHER, the same defaults a new Token has.
    /// </summary>
    internal TC TC => token != null ? token.tc : TC.VEOS;
    internal SIT SIT => token != null ? token.sit : SIT.OTHER;
    internal Token? Token => token;

    internal bool IsTerm => token != null;
    internal bool IsProd => xa != null;

    internal Node? x1 => GetXa(0);
    internal Node? x2 => GetXa(1);
    internal Node? x3 => GetXa(2);
    internal Node? x4 => GetXa(3);
    internal Node? x5 => GetXa(4);
    internal Node? x6 => GetXa(5);
    internal Node? x7 => GetXa(6);
    internal Node? x8 => GetXa(7);
    internal Node? x9 => GetXa(8);

    /// <summary>
    /// Dereferences xa, so it is only meaningful on production nodes.
    /// </summary>
    internal Node? GetXa(int index)
    {
      return index < xa!.Length ? xa[index] : null;
    }
  }
}
