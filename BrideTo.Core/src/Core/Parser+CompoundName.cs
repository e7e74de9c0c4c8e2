/*
 * Rewrites a symbol token into a qualified path when one or two V2DOPR tokens on the token stack
 * follow a symbol or symbol path whose code block defines a symbol matching the current token. On
 * success, the current token becomes a SIT.SYMS path, the caller's kind is taken from the inner
 * definition, and the dot and prefix tokens are popped; if any lookup fails, nothing changes. The
 * static helpers record syntax spans through an optional parser and advance a shared string start.
 */
using System.Diagnostics;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Parser
{
  private void FixupCompoundName(ref SymKind kind)
  {
    if (token_stack.Count < 2) return;

    Debug.Assert(token.sit == SIT.SYM, $"FixupCompoundName called with token.sit({token.sit}) != SIT.SYM");

    var node = token_stack.Top();
    // The top token must be a V2DOPR; otherwise the current symbol stands alone and is left
    // untouched.
    if (node.Value.tc != TC.V2DOPR) return;

    // A second V2DOPR directly below the first is counted too, so dots ends as 1 or 2 and node
    // then points at the token before the dots.
    int dots = 1;
    node = node.Previous!;
    if (node.Value.tc == TC.V2DOPR)
    {
      dots++;
      node = node.Previous!;
    }

    Token prev = node.Value;
    if (prev.tc != TC.VID && dots != 2 && prev.tc == TC.V2FN) return;

    SymDef? inner;
    SymDef[] path;
    if (prev.sit == SIT.SYM)
    {
      Sym sym = prev.Sym!;
      if (!sym.HasCode) return;
      CodeBlock? block = sym.GetCodeBlock();
      if (block == null) return;
      inner = block.FindInnerSym(token.Sym!);
      if (inner == null) return;
      path = [sym.Def, inner];
    }
    else if (prev.sit == SIT.SYMS)
    {
      // An existing path prefix is extended: the lookup uses the code block of its last element,
      // and the inner definition is appended.
      SymDef[] syms = prev.Syms!;
      SymDef last = syms[^1];
      if (!last.HasCode) return;
      CodeBlock? block = last.GetCodeBlock();
      if (block == null) return;
      inner = block.FindInnerSym(token.Sym!);
      if (inner == null) return;
      // Example: a 2-entry prefix path gives n = 2 and a new array of 3, with inner at index 2.
      int n = syms.Length;
      path = new SymDef[n + 1];
      Array.Copy(syms, path, syms.Length);
      path[n] = inner;
    }
    else
    {
      return;
    }

    if (inner.IsVar)
      kind = SymKind.Var;
    else if (inner.HasCode)
      kind = inner.GetCodeBlock().Kind;
    else
      return;

    token.sit = SIT.SYMS;
    token.data = path;
    // Pops each counted dot token and then the prefix token, so the combined token replaces all of
    // them.
    while (dots-- > 0)
      token_stack.Pop();
    token_stack.Pop();
  }

  private static void SynAddSpan(SynType type, int start, int end, Parser? parser, ref int startString)
  {
    if (parser != null)
    {
      parser.SynAdd(type, start, end, false);
      startString = end;
    }
  }

  private static void SynAddUpTo(SynType type, int j, Parser? parser, ref int startString)
  {
    if (parser != null)
    {
      parser.SynAdd(type, startString, j, false);
      startString = j;
    }
  }

  /// <summary>
  /// With startString 3, start 7 and end 9 this adds String 3..7 and Escape 7..9 and leaves
  /// startString at 9; with a null parser nothing changes.
  /// </summary>
  private static void SynAddSplit(int start, int end, Parser? parser, ref int startString)
  {
    SynAddUpTo(SynType.String, start, parser, ref startString);
    SynAddUpTo(SynType.Escape, end, parser, ref startString);
  }
}
