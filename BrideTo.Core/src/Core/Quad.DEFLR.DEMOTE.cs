/*
 * Handles single-line edits of a stored function. Deflr sends a header replacement to Deflr0 and
 * every other line edit to DeflAir. Each of those rebuilds the complete function text from the
 * stored code block and redefines the function through apl. When function-editing change records
 * are enabled, each also appends a Dceas describing the edit to the caller's DceasInfo and
 * attaches that info to the new code block. ScanNumber reads a bounded run of digits, DEMOTE
 * recursively narrows array storage, and the DEPRECATED overloads reject retired system functions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using BrideTo.Data;
using BrideTo.Data.Extensions;
using static BrideTo.Data.Aval;
using SIPrim = BrideTo.Core.Prim.DSF;

namespace BrideTo.Core
{
  internal partial class Quad
  {
    /// <summary>
    /// Only lnum1 == 0 with lnum2 == -2 counts as a header replacement. Replacing any other line,
    /// or inserting (lnum2 other than -2), goes to DeflAir.
    /// </summary>
    internal static Aval Deflr(Apl apl, Sym sym, Chars name, int index, int lnum1, int lnum2, ref DceasInfo srcDceasInfo)
    {
      // ⎕DEFLR
      // lnum2 == -2 => ⎕DEFLR
      if ((lnum2 == -2) && (lnum1 == 0))
        return Deflr0(apl, sym, name, index, ref srcDceasInfo);
      return DeflAir(apl, sym, name, index, lnum1, lnum2, ref srcDceasInfo); // ⎕DEFLAIR
    }

    internal static Aval Deflr0(Apl apl, Sym sym, Chars input, int index, ref DceasInfo srcDceasInfo) //⎕DEFLR name  ⍝ Input
    {
      var inLen = input.Length;
      while ((index < inLen) && Parser.IsWhite(input[index]))
        index++;

      // Eat trailing white space
      int end = inLen - 1;
      // The test end > index keeps the first character, so trailing blanks and diamonds never
      // empty a one-character header.
      while ((end > index) && (Parser.IsWhite(input[end]) || (input[end] == '⋄')))
        end--;
      string lines = input.Substring(index, end - index + 1); // The inbound string that the user wants to replace
      CodeBlock memBlk = sym.GetCodeBlock();  // The stored codeblock that will be replaced
      string[] memLines = memBlk.GetLines();

      // An unchanged header returns the current name with no redefinition and no change record.
      if (lines == memLines[0]) // No change
        return Aval.MakeChars(memBlk.Name, true);

      int nlines = memLines.Length;
      string buf = lines;

      if (nlines > 1)  // May be changing more than the header
      {
        StringBuilder sb = new StringBuilder();
        sb.Append(lines);
        for (var i = 1; i < nlines; i++)
        {
          sb.AppendNL();
          sb.Append(memLines[i]);
        }
        buf = sb.ToString();
      }
      var name = apl.DefineFuncEx(buf, out int dummy1, out int dummy2, out string _);
      if (name == null)
        throw new DefnError();

      if (apl.aplSysState.FunctionEditingChangeRecordsConsidered)
      {
        Dceas dceas = new Dceas() { InsertedText = lines, Offset = 0, RemovedText = memLines[0] };
        srcDceasInfo.listDceas.Add(dceas);
        // The symbol is looked up again by the returned name because the new header may name a
        // different function, and the record belongs on the newly defined code block.
        sym = apl.ParseName(name);
        memBlk = sym.Def.GetCodeBlock();
        memBlk.DceasInfo = srcDceasInfo;
      }
      return Aval.MakeChars(name, true);
    }

    internal static Aval DeflAir(Apl apl, Sym sym, Chars name, int index, int lnum1, int lnum2, ref DceasInfo srcDceasInfo) // ⎕DEFLAIR: name(↓start0)  ⍝  Input
    {
      var codeBlock = sym.GetCodeBlock();
      var memLines = codeBlock.GetLines();
      var numLines = memLines.Length;
      // inserts[k] is where stored line k starts in the rebuilt text, counting Dceas.WinNL.Length
      // per line break. With a two-character WinNL, lines 'F' and 'A←1' give 0 then 3.
      List<int> inserts = new List<int>() { 0 };

      var input = name.Substring(index, name.Length - index); // The inbound string that the user wants to replace
      StringBuilder sb = new StringBuilder();
      for (var i = 0; i < numLines; i++)
      {
        if (i == lnum1) // lnum1 is the index of the line to be replaced on which the cursor was when Return or Enter was conceived
        {
          if (lnum2 != -2) // lnum2 is the index of the char in the input buffer to be replaced. Valid only if lnum1 >= 0
          {
            // Insert mode keeps the stored line and puts input after it; replace mode (lnum2 ==
            // -2) writes only input.
            sb.Append(memLines[i]);
            sb.AppendNL();
            inserts.Add(inserts[i] + memLines[i].Length + Dceas.WinNL.Length);
          }
          sb.Append(input);
          sb.AppendNL();
        }
        else
        {
          sb.Append(memLines[i]);
          sb.AppendNL();
        }
        inserts.Add(inserts[i] + memLines[i].Length + Dceas.WinNL.Length);
      }
      // An lnum1 beyond the last stored line never matched in the loop, so input is added as a new
      // final line.
      if (lnum1 > numLines - 1)
        sb.Append(input);
      else
        sb.Length--; // trim last NL
      string fnName = codeBlock.Name;
      apl.DefineFunc(sb.ToString());
      
      // Spit out edit record
      if (apl.aplSysState.FunctionEditingChangeRecordsConsidered)
      {
        Dceas dceas = new Dceas();
        // An insertion at or past the last line is logged as a break plus input near the end of
        // the text. An insertion after an earlier line is logged as input plus a break just after
        // that line. A replacement is logged as input over the old line at its start offset, e.g.
        // offset 3 when replacing 'A←1' in the example above.
        if ((lnum1 >= (numLines - 1)) && ((lnum2 != -2) || (lnum1 > (numLines - 1))))
        {
          dceas.InsertedText = Dceas.WinNL + input;
          dceas.Offset = inserts.Last() - 2;
          dceas.RemovedText = "";
        }
        else if (lnum2 != -2)
        {
          dceas.InsertedText = input + Dceas.WinNL;
          dceas.Offset = inserts[lnum1] + memLines[lnum1].Length + 2;
          dceas.RemovedText = "";
        }
        else
        {
          dceas.InsertedText = input;
          dceas.Offset = inserts[lnum1];
          dceas.RemovedText = memLines[lnum1];
        }
        srcDceasInfo.listDceas.Add(dceas);
        // Looking the function up by srcDceasInfo.FnName attaches the edit history to the
        // redefined code block.
        sym = apl.ParseName(srcDceasInfo.FnName);
        codeBlock = sym.Def.GetCodeBlock();
        codeBlock.DceasInfo = srcDceasInfo;
      }
      return Aval.MakeChars(codeBlock.Name, true);
    }

    // Return -1 if error
    internal static int ScanNumber(Chars input, ref int index, int minDigitCount = 1, int maxDigitCount = 9)
    {
      int count = 0;
      int total = 0;
      int inLen = input.Length;
      // Index advances past every digit even when the count is then rejected. For ASCII digits, &
      // 15 keeps the low four bits, which equal the digit value.
      while ((index < inLen) && Parser.IsDig(input[index]))
      {
        total = (total * 10) + (input[index++] & 15);
        count++;
      }
      // With the default limit of nine digits, total stays below int.MaxValue. For example, '042x'
      // returns 42 with index left on 'x'.
      if ((minDigitCount <= count) && (count <= maxDigitCount))
        return total;
      return -1;
    }

    internal static Aval DEMOTE(Apl apl, Aval left, Aval right)
    {
      switch (right.Type)
      {
        case DT.Zc: case DT.Ucs: case DT.Char: case DT.String:
          return right;

        case DT.Aval:       // Nothing to do - no copy is okay
          AvalArray nested = right.AvalValues;
          Aval[] inVals = nested.UnsafeValues;
          int nDims = right.Nelm;
          // An empty nested array still has its first stored item visited.
          if (nDims == 0) nDims++;
          for (var i = 0; i < nDims; i++)
          {
            var val = inVals[i];
            var demoted = DEMOTE(apl, null, val);
            // Nothing is allocated until an item changes. Then earlier items are copied as they
            // are, every later item is demoted into the new array, and CatFlags are carried over.
            if (val != demoted)
            {  // THEN we need to build the output here...
              Aval o1 = right.MakeLike(DT.Aval);
              AvalArray outVals = o1.AvalValues;
              for (var k = 0; k < i; k++)
                outVals[k] = inVals[k];
              outVals[i] = demoted;
              i++;
              for (; i < nDims; i++)
                outVals[i] = DEMOTE(apl, null, inVals[i]);
              o1.CatFlags = right.CatFlags;
              return o1;
            }
          }
          return right;

        default:
          bool changed = false;
          return right.DemoteSimple(ref changed);
      }
    }

    // Deprecated quad functions

    internal static Aval DEPRECATED(Apl apl)
    {
      // Each overload throws DeprecatedFeature without looking at its arguments.
      throw new DeprecatedFeature();
    }

    internal static void DEPRECATED(Apl apl, Aval av)
    {
      throw new DeprecatedFeature();
    }

    internal static Aval DEPRECATED(Apl apl, Aval left, Aval right)
    {
      throw new DeprecatedFeature();
    }

    internal static Aval DEPRECATED(Apl apl, Aval left, Aval right, Aval axis)
    {
      throw new DeprecatedFeature();
    }
  }
}
