/*
 * Gives each parsed name a number taken from a shared counter the first time it is asked for, then
 * kept on the symbol.
 */
using BrideTo.Data;
using System.Collections.Generic;

namespace BrideTo.Core;

internal partial class Quad
{
  [DevStatus(Q.STPTR, "CodeBy: Chris", "Done")]
  internal static Aval STPTR(Apl apl, Aval left, Aval right)
  {
    var names = apl.ParseNames(right);

    int namesCt = names.Count;
    if (namesCt == 0)
    {
      // An empty name list returns the constant one.
      return Aval.Const(MC.MCONE);
    }

    List<int> stptrList = [];
    foreach (var sym in names)
    {
      if (sym != null)
      {
        if (sym.Stptr == 0)
        {
          sym.Stptr = ++apl.StptrSeq;
        }
        stptrList.Add(sym.Stptr);
      }
      else
      {
        // A null symbol yields 0.
        stptrList.Add(0);
      }
    }

    return new(stptrList);
  }
}
