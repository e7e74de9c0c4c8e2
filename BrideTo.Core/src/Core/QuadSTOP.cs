/*
 * Reports or sets the statement stops of a named function from a character right argument, and,
 * after a leading '!', the latent stops kept by name in the workspace. Current stops are gathered
 * from XSTOP prefixes on the statements (or read from the latent table), returned as integers, and
 * then replaced when a left argument is given. Setting decodes the left argument, toggles each
 * statement's XSTOP prefix and Stop flag, and reflows the code afterwards.
 */
using AlbeTix.Core.Interfaces;
using BrideTo.Data;
using System.Collections.Generic;
using System.Linq;

namespace BrideTo.Core;

internal partial class Quad
{
  [DevStatus(Q.STOP, "CodeBy: Alex", "Done", "TestBy: Sam")]
  internal static Aval STOP(Apl apl, Aval avLeft, Aval avRight)
  {
    Chars chars = avRight.GetChars();
    int ix = 0;
    int lenChars = chars.Length;
    ix = chars.SkipLeadingBlanks(ix, lenChars);
    // A leading '!' selects the latent form, which also works for names that have no code block.
    bool query = chars[ix] == '!';
    List<int> stops;
    Sym sym;
    SymDef def;
    string name;
    CodeBlock? code;
    Code.XStmt[]? stmts;
    int stmtCt;

    if (query)
    {
      chars = chars.SubChars(ix + 1);
      lenChars = chars.Length;
      ix = chars.SkipLeadingBlanks(0, lenChars);
      // '!' alone lists every name in the latent table as a character matrix in ordinal order, and
      // takes no left argument.
      if (ix >= lenChars)
      {
        if (avLeft != null)
        {
          throw new ValenceError();
        }
        var mats = new List<string>();
        foreach (var kvp in apl.LatentStops)
        {
          mats.Add(kvp.Key);
        }
        mats.Sort(System.StringComparer.Ordinal);
        return Aval.MakeCharMat(mats, true);
      }
    }
    sym = apl.ParseName(chars, ParseNameFlags.Throw);
    def = sym.Def;
    name = sym.Name;
    code = null;
    try
    {
      code = def.GetCodeBlock();
    }
    catch (TypeCheckError)
    {
      if (!query)
      {
        throw new DomainError();
      }
    }
    stmts = code?.Stmts;
    stmtCt = (stmts != null) ? stmts.Length : 0;
    stops = new List<int>(stmtCt);
    if (query)
    {
      stops = apl.GetLatentStops(name).ToList();
    }
    else if (code != null)
    {
      bool found_zerostop = false;
      for (int ixStmt = 0; ixStmt < stmtCt; ++ixStmt)
      {
        Code.XStmt stmt = stmts![ixStmt];
        int nLine = stmt.LineNo;
        // Statements with a negative line number are never reported as stopped.
        if (nLine < 0)
        {
          continue;
        }
        // Only the run of prefix codes just after the statement start is searched for XSTOP.
        for (Code code2 = stmt.NextCode; code2 != null && code2.IsPrefix; code2 = code2.NextCode)
        {
          if (code2.X == X.XSTOP)
          {
            if (!stops.Contains(nLine))
            {
              if (nLine == 0)
              {
                found_zerostop = true;
              }
              else
              {
                stops.Add(nLine);
              }
            }
            break;
          }
        }
      }
      if (found_zerostop)
      {
        stops.Add(-1);
      }
    }
    var retval = new Aval(stops);
    if (avLeft != null)
    {
      stops.Clear();
      if (avLeft.Rank > 1)
      {
        throw new RankError();
      }
      int ct = avLeft.Nelm;
      for (int ixLeft = 0; ixLeft < ct; ++ixLeft)
      {
        int mask = avLeft.PickInt(ixLeft);
        if (mask > 0)
        {
          stops.Add(mask);
        }
        else if (mask == -1)
        {
          stops.Add(0);
        }
        else if (mask != 0)
        {
          throw new DomainError();
        }
      }
      if (query)
      {
        apl.SetLatentStops(name, stops.ToArray());
      }
      if (code != null)
      {
        // An empty stop list is still allowed on a locked function, and it clears its stops.
        if (code.IsLocked && stops.Count > 0)
        {
          throw new Data.LockedFunctionError("Cannot set ⎕STOP on locked function " + code.BlockName.Name);
        }
        for (int ixStmt = 0; ixStmt < stmtCt; ++ixStmt)
        {
          Code.XStmt stmt = stmts![ixStmt];
          int nline = stmt.LineNo;
          if (nline < 0)
          {
            nline = -nline;
          }
          if (stops.Contains(nline) && stmt.LineNo >= 0)
          {
            code.ModifyPrefix(ixStmt, X.XSTOP, true);
            stmts![ixStmt].Flags |= FnStmtFlags.Stop;
          }
          else
          {
            code.ModifyPrefix(ixStmt, X.XSTOP, false);
            // Only the listed flags survive this mask, so Stop is cleared.
            stmts![ixStmt].Flags &= (FnStmtFlags.NoStop | FnStmtFlags.Trace | FnStmtFlags.RegClosed | FnStmtFlags.Debug_Susp | FnStmtFlags.Debug_Run | FnStmtFlags.Debug_Pend | FnStmtFlags.Debug_Exit);
          }
        }
        code.ReflowStopTrace();
      }
    }

    return retval;
  }
}
