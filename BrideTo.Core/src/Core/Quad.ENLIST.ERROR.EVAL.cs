/*
 * Implements several system functions of an APL interpreter as members of the Quad class: a
 * string-driven query of the entry assembly, enlist, erase, error and throw, and text evaluation.
 * Enlist works in two passes: ProcessAval walks the argument to count the simple items and find
 * their widest type, the result is allocated, and then CopyAval walks the argument again in the
 * same order to fill it. ErrorOrThrow checks the message, strips interpreter stack frames, records
 * the error and hands control back to the caller by throwing StackManipulationException. Seval
 * scans the characters of its argument and uses CountElements to size each nesting level. A stack
 * of SavedState records carries it back out of parenthesised items.
 */
using BrideTo.Data;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;

namespace BrideTo.Core
{
  using static Prim;
  using Pfx = Func<Apl, Aval, Aval, Aval>;

  partial class Quad
  {
/// <summary>
/// Selects the action by its upper-cased name. "?" returns a usage matrix, GEAMRNS returns the
/// manifest resource names of the entry assembly, and GEAN returns that assembly's full name. Any
/// other name raises DomainError.
/// </summary>
private static Aval EMBRCS_ProcessStringArg(Apl apl, string rArg)
    {
      // Upper-casing makes the action name case-insensitive, so 'gean' and 'GEAN' select the same
      // branch.
      rArg = rArg.ToUpper();

      switch (rArg)
      {
        case "?":
          {
            // Each usage line becomes a character vector, and OVER stacks them as rows of a
            // character matrix in the order written.
            var aval = new Aval("CharMat ← ⎕EMBRCS '?'".ToCharArray());
            aval = OVER(apl, aval, new Aval("CharMat ← ⎕EMBRCS 'GEAMRNS'".ToCharArray()));
            aval = OVER(apl, aval, new Aval("CharVec ← ⎕EMBRCS 'GEAN'".ToCharArray()));
            aval = OVER(apl, aval, new Aval("⎕EMBRCS 'SRTF' 'resourceName' 'targetFilePath' 'boolOverwrite'".ToCharArray()));
            return aval;
          }
        case "GEAMRNS":
          // Outside runtime mode this action yields null instead of a matrix.
          if(!apl.IsRunTime) return null;
          var assembly = Assembly.GetEntryAssembly();
          return Aval.MakeCharMat(assembly.GetManifestResourceNames());

        case "GEAN":
          assembly = Assembly.GetEntryAssembly();
          var strAssemblyFullName = assembly.GetName().FullName;
          // A fixed text replaces a null or empty name, so the result is never an empty vector.
          if (string.IsNullOrEmpty(strAssemblyFullName)) strAssemblyFullName = "Entry Assembly Full Name null";
          return Aval.MakeChars(strAssemblyFullName);

        default:
          // The message carries the upper-cased action name, not the text as the caller typed it.
          throw new DomainError("⎕EMBRCS failed: Unknown action " + rArg);
      }
    }

    /// <summary>
    /// Passes the left argument along to Enlist, which never reads it.
    /// </summary>
    [DevStatus(Q.ENLIST, "CodeBy: Dana", "Done")]
    internal static Aval ENLIST(Apl apl,Aval? left, Aval right)
    { 
      Aval result = Enlist(apl, left, right);
      return result;
    }

    /// <summary>
    /// Flattens the right argument into a vector of all its simple scalars, taken depth-first in
    /// ravel order. Two fast paths return an existing vector without copying.
    /// </summary>
    [DevStatus(Prim.MNF.Enlist, "CodeBy: Dana", "Done")]
    internal static Aval Enlist(Apl apl, Aval left,  Aval right)
    {
      DT ta = right.Type;
      switch (ta)
      {
        // A simple vector is already its own enlistment. Simple arrays of any other rank fall
        // through to the general path, which ravels them.
        case DT.Zc:
        case DT.Char:
        case DT.Ucs:
        case DT.String:
        case DT.Bool:
        case DT.Int:
        case DT.Double:
          if (right.Rank == 1) return right;
          break;

        case DT.Aval:
          // A one-element nested array holding a simple vector yields that vector itself. For
          // example, the enclose of 1 2 3 enlists to 1 2 3.
          if (right.HasNested && right.Nelm == 1)
          {
            var item = right.Pick(0);
            if (item.Rank == 1)
            {
              var it = item.Type;
              switch (it)
              {
                case DT.Zc:
                case DT.Char:
                case DT.Ucs:
                case DT.String:
                case DT.Bool:
                case DT.Int:
                case DT.Double:
                  return item;
              }
            }
          }
          break;
      }

      // tZ gathers the widest type of the counted items. tPro keeps the first simple type met
      // anywhere, including inside prototypes, and becomes the result type when nothing is
      // counted.
      DT tZ = DT.None;
      DT tPro = DT.None;
      int nZ = 0; // max result nelm 
      int iInProto = 0; // depth inside prototype analysis

      ProcessAval(right, ref nZ, ref tZ, ref tPro, ref iInProto);

      // For an empty argument the result is empty but typed from the prototype, so its fill
      // element keeps the right kind.
      if (nZ == 0) { // prototype case
        tZ = tPro;
      }

      Aval z = new Aval(tZ, nZ);
      int iZ = 0;

      // iZ is the next write position. CopyAval visits items in the same order ProcessAval counted
      // them, so iZ finishes at nZ.
      CopyAval(right, z, ref iZ);

      return Aval.Demote(z);
    }

    /// <summary>
    /// Recursively counts simple items into nZ and widens tZ. Heterogeneous arrays count each
    /// simple scalar as one item and recurse into the rest. Nested arrays recurse into each item,
    /// and simple arrays add their whole Nelm.
    /// </summary>
    internal static void ProcessAval(Aval pm, ref int nZ, ref DT tZ, ref DT tP, ref int iInProto)
    {
      switch (pm.Type)
      {
        case DT.Aval:
          if (pm.HasHet)
          {
            for (int i = 0; i < pm.Nelm; i++)
            {
              var item = pm.Pick(i);
              if (!item.IsSimpleScalar)
              {
                ProcessAval(item, ref nZ, ref tZ, ref tP, ref iInProto);
              }
              else
              {
                var it = item.Type;
                // Only the first simple type seen fixes tP; later types never replace it.
                if (tP == DT.None) tP = it;
                // While iInProto is above zero the walk is inside a prototype, which supplies a
                // type but adds no elements.
                if (iInProto == 0)
                {
                  nZ = nZ + 1;
                  // The unsigned cast makes a count that wrapped negative compare as at least 2^31
                  // rather than as a small number.
                  if ((uint)nZ > Aval.MaxNelm) throw new LimitError("");
                  tZ = WidestType(tZ, it);
                }
              }
            }
          }
          else if (pm.HasNested)
          {
            if (pm.Nelm > 0)
            {
              for (int i = 0; i < pm.Nelm; i++)
              {
                ProcessAval(pm.Pick(i), ref nZ, ref tZ, ref tP, ref iInProto);
              }
            }
            else if (tP == DT.None)
            {
              // Raising the depth before the call and lowering it after keeps prototype contents
              // out of nZ and tZ.
              ++iInProto;
              ProcessAval(pm.Pick(0), ref nZ, ref tZ, ref tP, ref iInProto);
              --iInProto;
            }
          }
          break;
        default:
          if (tP == DT.None) tP = pm.Type;
          // Empty simple arrays add no count and no type, but they can still set the prototype
          // type.
          if (iInProto == 0 && 0 < pm.Nelm)
          {
            nZ = nZ + pm.Nelm;
            if ((uint)nZ > Aval.MaxNelm) throw new LimitError("");
            tZ = WidestType(tZ, pm.Type);
          }
          break;
      }
    }

    /// <summary>
    /// Mirrors ProcessAval's traversal, writing into res at iZ. Empty nested arrays copy nothing
    /// because their loop bound is zero, and prototypes are never copied.
    /// </summary>
    internal static void CopyAval(Aval pm, Aval res, ref int iZ)
    {
      switch (pm.Type)
      {
        case DT.Aval:
          if (pm.HasHet)
          {
            for (int i = 0; i < pm.Nelm; i++)
            {
              Aval item = pm.Pick(i);
              if (!item.IsSimpleScalar)
              {
                CopyAval(item, res, ref iZ);
              }
              else
              {
                // Simple scalars inside a heterogeneous array are copied from their position i in
                // pm, one item at a time.
                CopyStretch.WCopy1Item(res, iZ, pm, i);
                ++iZ;
              }
            }
          }
          else if (pm.HasNested)
          {
            for (int i = 0; i < pm.Nelm; i++)
            {
              CopyAval(pm.Pick(i), res, ref iZ);
            }
          }
          break;

        default:
          // A simple array contributes all its items from index 0, and iZ then advances by that
          // count.
          WCopyItems(res, iZ, pm, 0);
          iZ = iZ + pm.Nelm;
          break;
      }
    }

    /// <summary>
    /// Copies n consecutive items from pmS at iS to pmT at iT, one item at a time. A count of zero
    /// or less copies nothing.
    /// </summary>
    internal static void WCopyItems(Aval pmT, int iT, Aval pmS, int iS, int n)
    {
      while (n > 0)
      {
        CopyStretch.WCopy1Item(pmT, iT, pmS, iS);
        ++iT; ++iS; --n;
      }
    }

    /// <summary>
    /// Copies the whole source, starting from iS.
    /// </summary>
    internal static void WCopyItems(Aval pmT, int iT, Aval pmS, int iS)
    {
      WCopyItems(pmT, iT, pmS, iS, pmS.Nelm);
    }

    /// <summary>
    /// Returns the type able to hold both inputs. DT.None acts as identity, so folding from None
    /// yields the first type met.
    /// </summary>
    internal static DT WidestType(DT tX, DT tY)
    {
      if (tX == DT.None) return tY;
      else if (tY == DT.None) return tX;
      else
      {
        DT ta = tX;
        DT tb = tY;
        // Types ordered after DT.Aval lie outside the join table and raise NonceError.
        if (ta > DT.Aval || tb > DT.Aval)
        {
          throw new NonceError("");
        }
        // The table is indexed by the enum ordinals of both types.
        return jointab2[(int)ta, (int)tb];
      }
    }

    /// <summary>
    /// Erases each named object and returns a character matrix of the names whose Erase returned
    /// false. If every name was erased, or no names were given, it returns the MC00RHOC constant
    /// instead.
    /// </summary>
    [DevStatus(Q.ERASE, "CodeBy: Robin", "Done")]
    internal static Aval ERASE(Apl apl,Aval? avLeft, Aval avRight)
    {
      if (avLeft != null) 
        throw new NonceError("");

      var aNames = apl.ParseNames(avRight, ParseNameFlags.Throw);
      if (aNames.Count == 0) return Aval.Const(MC.MC00RHOC);

      List<string> nots = null;

      foreach (var name in aNames)
      {
        if (!name.Erase())
        {
          // The list is created only when the first failure occurs, so the all-success case
          // allocates nothing.
          if (nots == null) nots = new List<string>();
          nots.Add(name.Name);
        }
      }

      if (nots == null) return Aval.Const(MC.MC00RHOC);
      return Aval.MakeCharMat(nots.ToArray());
    }

    /// <summary>
    /// ERROR and THROW are monadic only and differ just in the doError flag passed to ErrorOrThrow.
    /// </summary>
    [DevStatus(Q.ERROR, "CodeBy: Robin", "Done")]
    internal static Aval ERROR(Apl apl,Aval? avLeft, Aval avRight)
    {
      if (avLeft != null) ValenceError.Throw();
      return ErrorOrThrow(apl, avRight, true, false);
    }

    [DevStatus(Q.THROW, "CodeBy: Robin", "Done")]
    internal static Aval THROW(Apl apl,Aval? avLeft, Aval avRight)
    {
      if (avLeft != null) ValenceError.Throw();
      return ErrorOrThrow(apl, avRight, false, false);
    }

    /// <summary>
    /// Signals the error text in arg. It expects arg on top of the interpreter stack, as the
    /// assertion checks. It returns null for "no error", and otherwise leaves by throwing so the
    /// caller's frames unwind.
    /// </summary>
    internal static Aval ErrorOrThrow(Apl apl, Aval arg, bool doError, bool resume)
    {
      Debug.Assert(apl.Peek() == arg);

      Si si = apl.Si;
      bool mainTry = true;

      // A throw inside an FNELX or FNALX frame is handled as a full error. In any other frame it
      // only records the message.
      if (!doError)
      {
        if (si.Type is SiType.FNELX or SiType.FNALX) doError = true;
        else mainTry = false;
      }

      try
      {
        int iEC = 0;

        string lpszErrorMsg;

        // On resume the message comes from arg as given, and the error code from axResume, so
        // validation and the ES push are skipped.
        if (resume)
        {
          lpszErrorMsg = arg.GetString();
          iEC = apl.axResume.nData;
        }
        else
        {
          int n = arg.Nelm;
          // Any vector, or a one-element array of any rank, is accepted. A 2×3 matrix raises
          // RankError, while a 1×1 matrix passes.
          if (n != 1 && arg.Rank != 1) throw new RankError("");
          // An empty argument signals nothing and returns null.
          if (n == 0)
          {
            mainTry = false;
            return null; // no error
          }

          switch (arg.Type)
          {
            case DT.Zc:
            case DT.Char:
            case DT.Ucs:
              lpszErrorMsg = arg.GetString();
              break;

            // A string item must be a single string, and an empty string signals nothing.
            case DT.String:
              if (n != 1) throw new LengthError("");
              lpszErrorMsg = arg.GetString();
              if (lpszErrorMsg.Length == 0)
              {
                mainTry = false;
                return null; // no error
              }
              break;

            default:
              throw new DomainError("");
          }

          // When an error-handler frame is pushed, control moves there through the exception.
          if (doError && apl.ConditionallyPushEs(si, EsType.esPreError, arg, 0, EsResume.esrThrow))
          {
            throw new StackManipulationException();
          }
        }

        if (doError)
        {
          // Strips frames of type FNEX, FNELX, FNALX and FNTEST, and FNIMM, FNUCMD and FNQUAD
          // frames without SFEXTRN, plus any FNES frame. It stops at the first frame of another
          // kind, such as FNDEF, FNEOS or an external immediate frame.
          while (
            !(
            si.Type != SiType.FNEX &&
            !(si.Type == SiType.FNIMM && !si.Flags.HasFlag(SiFlags.SFEXTRN)) &&
            !(si.Type == SiType.FNUCMD && !si.Flags.HasFlag(SiFlags.SFEXTRN)) &&
            !(si.Type == SiType.FNQUAD && !si.Flags.HasFlag(SiFlags.SFEXTRN)) &&
            si.Type != SiType.FNELX && si.Type != SiType.FNALX &&
            si.Type != SiType.FNTEST
            )
            || si.Type == SiType.FNES)
          {
            // Crossing an execute frame sets the error code to 1. With CatchCallbackErrors on and
            // an immediate callback frame below it, the code becomes -1.
            if (si.Type == SiType.FNELX)
            {
              iEC = 1;
              if (apl.Properties.CatchCallbackErrors)
              {
                var prev = si.PrevSi;
                if (prev != null && prev.Type == SiType.FNIMM && prev.Flags.HasFlag(SiFlags.SFCALLBK))
                {
                  iEC = -1;
                }
              }
            }

            apl.StripSi();
            si = apl.Si;

            mainTry = false;
          }
          switch (si.Type)
          {
            case SiType.FNIMM:
            case SiType.FNQUAD:
            case SiType.FNUCMD:
              // With more than one active exec, an external immediate, quad or user-command frame
              // hands the error back to the host. Inside an FNQUAD frame during InAskEx it raises
              // GenericError instead.
              if (apl.OnExecCount > 1)
              {
                if (si.Type == SiType.FNQUAD && apl.InAskEx)
                {
                  throw new GenericError(lpszErrorMsg);
                }
                else
                {
                  Debug.Assert(si.Flags.HasFlag(SiFlags.SFEXTRN));
                  apl.Abend = E.NOERROR;
                  apl.AxResume(ResumeReason.AXR_ERROR, iEC, arg, null);
                  apl.ExRunning = false;
                  throw new StackManipulationException();
                }
              }
              break;
          }
        }

        // An FNEOS frame reached with a nonzero error code records SINFO instead of ERROR.
        if (si.Type == SiType.FNEOS && iEC != 0)
        {
          apl.SetError(E.SINFO, lpszErrorMsg);
        }
        else
        {
          apl.SetError(E.ERROR, lpszErrorMsg);
          if (doError)
          {
            // In a defined function, a positive rc from CheckBranchGraph means control must move
            // to the :Finally block through BranchTo.
            if (si.Type == SiType.FNDEF)
            {
              Apl.CheckBranchGraph(si, si.Block, apl.CurrCode.StmtIndex, 0, out int rc);
              if (rc > 0)
              {
                if (apl.BranchTo(EsAllow.denyPushES, false, 0, arg))
                {
                  apl.Abend = E.NOERROR; // overrule pending abend and redirect to Finally block
                  apl.ExRunning = true;
                  throw new StackManipulationException();
                }
                else
                {
                  throw new SystemError("BranchTo inside ErrorOrThrow didn't redirect to :Finally statement");
                }
              }
            }
          }
          else
          {
            // THROW outside execute frames only records the error and returns.
            return null;
          }
        }

        // The current frame is popped unless it is FNEOS or marked SFTEST. Control then always
        // leaves by exception.
        if (doError && si.Type != SiType.FNEOS && !si.Flags.HasFlag(SiFlags.SFTEST))
        {
          apl.PopSi();
          mainTry = false;
        }
        throw new StackManipulationException();
      }
      catch
      {
        mainTry = false;
        throw;
      }
      finally
      {
        if (mainTry)
        {
          apl.PopFree();
        }
      }
    }

    internal static Aval error(Apl apl,E errNo, string errMsg)
    {
      throw new NonceError("Quad.error not implemented");
    }

    /// <summary>
    /// Accepts a character scalar or vector (Zc or Char of rank 1 or less) or a scalar String. A
    /// character matrix raises RankError, and a numeric vector raises DomainError. Both branches
    /// evaluate with Seval, and the left argument is unused.
    /// </summary>
    [DevStatus(Q.EVAL, "CodeBy: Dana", "Done")]
    internal static Aval EVAL(Apl apl,Aval left, Aval right)
    {
      DT ta;
      int n;

      // DOMAIN and RANK ERROR check 
      ta = right.Type;
      n = right.Rank;
      if (((ta == DT.Zc || ta == DT.Char) && n > 1) || (ta == DT.String && n > 0)) throw new RankError("");
      if (ta is not (DT.Zc or DT.Char or DT.String)) throw new DomainError("");

      switch (ta)
      {
        case DT.Char:
        case DT.Zc:
          return Seval(apl, right);

        default:
          return Seval(apl, right);
      }
    }

    /// <summary>
    /// Builds an array from literal text: numbers, quoted strings, «» strings, and items nested
    /// with ( or ⊂. CountElements returns a typed array for the current level and sets its start
    /// (idx), scan limit (arglen) and end position (cix). It yields null on attention or failure.
    /// </summary>
    private static Aval Seval(Apl apl, Aval argument)
    {
      int idx = 0;
      int arglen = argument.Nelm;
      int cix = 0;

      var protoBearer = CountElements(apl, argument, ref idx, ref arglen, ref cix);
      if (apl.DATTN() || protoBearer == null) return null;
      var agetChars = argument.GetChars();
      // Only blanks may follow the top-level item, otherwise a SyntaxError is raised.
      for (int dix = cix; dix < argument.Nelm; ++dix)
      {
        if (agetChars[dix] != ' ')
          throw new SyntaxError("");
      }

      int src = idx;
      int dst = 0;
      var tZ = protoBearer.Type;
      var nZ = protoBearer.Nelm;
      // An empty nested level still gets one slot, where its prototype item is written at index 0.
      if (nZ == 0 && tZ == DT.Aval) nZ = 1;
      // Each SavedState holds the parent level's array, write index, scan limit and end position,
      // so scanning can resume after a nested item.
      var stack = new Stack<SavedState>();

      while (true)
      {
        while (src < arglen)
        {
          char c = agetChars[src];
          if (c == ' ')
          {
            src += 1;
          }
          else if ((c >= '0' && c <= '9') || c == '.' || c == '¯')
          {
            double r = 0.0;
            int neg = 0;
            // ScanNum returns 0 when no number could be read. neg then decides the form in a
            // nested level: below zero stores a double, otherwise a truncated int.
            if (ScanNum(apl, agetChars, ref src, ref r, ref neg, false, false) == 0) throw new SyntaxError("");
            // Emergency conversion to float if integer would overflow
            if (tZ == DT.Int && (r < Limits.dMinInt || r > Limits.dMaxInt))
            {
              // The dst values already written are copied into the new double array, and later
              // numbers are stored as doubles.
              var floatProto = protoBearer.MakeLike(DT.Double);
              tZ = DT.Double;
              global::System.Array.Copy(protoBearer.IntValues, floatProto.DoubleValues, dst);
              protoBearer = floatProto;
            }
            // Values beyond nZ are scanned but dropped.
            if (dst < nZ)
            {
              switch (tZ)
              {
                case DT.Bool:
                  // For a Boolean level any nonzero number stores 1.
                  protoBearer.BoolValues[dst] = r != 0.0;
                  break;
                case DT.Int:
                  protoBearer.IntValues[dst] = (int)r;
                  break;
                case DT.Double:
                  protoBearer.DoubleValues[dst] = r;
                  break;
                case DT.Aval:
                  if (neg >= 0)
                  {
                    var ir = (int)r;
                    // The values 0 and 1 reuse the shared Boolean scalars instead of new ints.
                    if (ir == 0)
                      protoBearer.AvalValues[dst] = Aval.BoolZero;
                    else if (ir == 1)
                      protoBearer.AvalValues[dst] = Aval.BoolOne;
                    else
                      protoBearer.AvalValues[dst] = new Aval(ir);
                  }
                  else
                  {
                    protoBearer.AvalValues[dst] = new Aval(r);
                  }
                  break;
                default:
                  throw new SystemError("SYSTEM ERROR #52");
              }
              dst++;
            }
          }
          else if (c == '\'' || c == '"')
          {
            int nString = 0;
            int prv = src;
            bool noZcs = true;
            // CountString moves src past the quoted text and reports its length and whether it
            // fits the Zc form.
            if (!CountString(agetChars, ref src, arglen, ref nString, ref noZcs)) throw new SyntaxError("");
            switch (tZ)
            {
              case DT.Zc:
                // Text that does not fit the Zc form converts the level to Char, and the goto
                // reuses the Char copy.
                if (!noZcs)
                {
                  protoBearer = Aval.MakeLike(protoBearer, DT.Char);
                  tZ = DT.Char;
                  goto case DT.Char;
                }
                // The length is clipped so the copy never writes past nZ.
                if (nString > nZ - dst) nString = nZ - dst;
                if (agetChars.ZcsBuf != null)
                {
                  CopyString(agetChars.ZcsData, prv, protoBearer.ZcValues, dst, nString);
                }
                else
                {
                  CopyString(agetChars.CharData, prv, protoBearer.ZcValues, dst, nString);
                }
                dst += nString;
                break;

              case DT.Char:
                if (nString > nZ - dst) nString = nZ - dst;
                CopyString(agetChars.CharData, prv, protoBearer.CharValues, dst, nString);
                dst += nString;
                break;

              case DT.Aval:
                if (dst < nZ)
                {
                  // In a nested level a one-character string becomes a scalar and a longer one a
                  // vector. For example, 'a' gives a scalar and 'ab' a 2-element vector.
                  if (nString == 1)
                  {
                    if (noZcs)
                    {
                      var par = new byte[1];
                      if (agetChars.ZcsBuf != null)
                      {
                        CopyString(agetChars.ZcsData, prv, par, 0, 1);
                      }
                      else
                      {
                        CopyString(agetChars.CharBuf, prv, par, 0, 1);
                      }
                      protoBearer.AvalValues[dst] = new Aval(par[0]);
                    }
                    else
                    {
                      var par = new char[1];
                      CopyString(agetChars.CharData, prv, par, 0, 1);
                      protoBearer.AvalValues[dst] = new Aval(par[0]);
                    }
                  }
                  else
                  {
                    if (noZcs)
                    {
                      var par = new byte[nString];
                      if (agetChars.ZcsBuf != null)
                      {
                        CopyString(agetChars.ZcsData, prv, par, 0, nString);
                      }
                      else
                      {
                        CopyString(agetChars.CharData, prv, par, 0, nString);
                      }
                      protoBearer.AvalValues[dst] = new Aval(par);
                    }
                    else
                    {
                      var par = new char[nString];
                      CopyString(agetChars.CharData, prv, par, 0, nString);
                      protoBearer.AvalValues[dst] = new Aval(par);
                    }
                  }
                  ++dst;
                }
                break;

              default:
                throw new SystemError("SYSTEM ERROR #53");
            }
          }
          else if (c == '⊂' || c == '(')
          {
            // With room left, the parent state is saved and the inner level is sized from just
            // past the opener. Filling then restarts at slot 0 of the new array.
            if (dst < nZ)
            {
              stack.Push( new SavedState(protoBearer, dst, arglen, cix) );
              src += 1;

              protoBearer = CountElements(apl, argument, ref src, ref arglen, ref cix);
              if (apl.DATTN() || protoBearer == null)
              {
                return null;
              }

              dst = 0;
              tZ = protoBearer.Type;
              nZ = protoBearer.Nelm;
              if (nZ == 0 && tZ == DT.Aval) nZ = 1;
            }
            else
            {
              // With no room left, FindArrayEnd finds the matching end, and the nested item is
              // skipped entirely.
              var nestSets = new List<Tuple<int, int>>();
              int opend = arglen;
              src += 1;

              if (!FindArrayEnd(agetChars, src, ref opend, 0, nestSets)) throw new SyntaxError("");

              src = opend;
            }
          }
          else if (c == '«')
          {
            int nString = 0;
            int prv = src;
            // CountEnString checks the extent of the «» text. Parser.ScanString then rescans it
            // from the opener to produce the decoded string, and any error report becomes a
            // SyntaxError.
            if (!CountEnString(agetChars, ref src, arglen, ref nString)) throw new SyntaxError("");
            switch (tZ)
            {
              case DT.Aval:
                if (dst < nZ)
                {
                  var result = "";
                  int errorCode = 0;
                  string? errorReport = null;
                  int cix2 = prv;
                  Parser.ScanString(agetChars, ref cix2, out result, out errorCode, out errorReport, null, null);
                  if (errorReport != null) throw new SyntaxError(errorReport);
                  protoBearer.AvalValues[dst] = new Aval(result);
                  ++dst;
                }
                break;

              case DT.String:
                var result2 = "";
                int errorCode2 = 0;
                string? errorReport2 = null;
                int cix3 = prv;
                Parser.ScanString(agetChars, ref cix3, out result2, out errorCode2, out errorReport2, null, null);
                if (errorReport2 != null) throw new SyntaxError(errorReport2);
                protoBearer.StringValues[dst] = result2;
                ++dst;
                break;

              default:
                throw new SystemError("SYSTEM ERROR #53");
            }
          }
          else if (c == ')')
          {
            // A closing parenthesis met within the scan limit is skipped.
            src += 1;
          }
          else
          {
            throw new SyntaxError("");
          }
        }
        if (dst < nZ)
        {
          // Slots not reached by the text are completed by FillResult, and a false result makes
          // the evaluation return null.
          if (!FillResult(protoBearer, dst)) return null;
        }

        // An empty nested level keeps its single slot as the prototype. Demotion happens only if
        // SetProto accepts that prototype.
        if (protoBearer.Nelm == 0 && tZ == DT.Aval)
        {
          var pro = protoBearer.Pick(0);
          if (protoBearer.SetProto(pro))
          {
            protoBearer.IpDemote();
          }
        }
        else protoBearer.IpDemote();

        if (stack.Count == 0) break;
        else
        {
          // Finishing a nested level resumes scanning at its end and restores the parent's state.
          // First on a Stack reads the top, the same entry Pop removes. The finished array fills
          // the parent's next slot, and the parent must be nested or a SystemError is raised.
          src = cix;
          var sItem = protoBearer;
          var sState = stack.First<SavedState>();
          protoBearer = sState.Res;
          dst = sState.Cur;
          arglen = sState.Len;
          cix = sState.End;
          tZ = protoBearer.Type;
          nZ = protoBearer.Nelm;
          if (nZ == 0 && tZ == DT.Aval) nZ = 1;
          stack.Pop();
          switch (tZ)
          {
            case DT.Aval:
              protoBearer.AvalValues[dst++] = sItem;
              break;

            default:
              throw new SystemError("SYSTEM ERROR #54");
          }
        }
      }

      return protoBearer;
    }
  }
}
