/*
 * Edits the lines of an existing function for ⎕DEFL. DEFL reads a name and a bracket suffix from
 * the right argument. A ~ or ∆ followed by numbers sends the function to Defld, which uses
 * ScanLineNumbers and redefines the function without those lines; a number with an optional .m
 * part goes to Deflr. When change records are kept, the function's DceasInfo is prepared before
 * the edit, and Defld extends it with one entry per deleted line. A suffix that matches neither
 * form, an unresolved name or a locked function yields a constant result and leaves the function
 * as it is.
 */
using System.Text;
using BrideTo.Data;
using BrideTo.Data.Extensions;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// ⎕DEFL 'name[~n1 n2 ...]' deletes lines of an unlocked defined function;
        /// ⎕DEFL 'name[n.m]...' replaces lines.
        /// Returns the function name, or a constant when nothing is done.
        /// </summary>
        [DevStatus(Q.DEFL, "CodeBy: Blake", "Done")]
        internal static Aval DEFL(Apl apl, Aval left, Aval right)
        {
            // Only a vector is accepted. Other ranks raise a rank error, and types other than
            // Char, Zc and String raise a domain error.
            if (right.Rank != 1)
                throw new RankError();
            switch (right.Type)
            {
                case DT.Char:
                case DT.Zc:
                case DT.String:
                    break;
                default:
                    throw new DomainError();
            }
            int j = 0;
            Chars data = right.GetChars();
            int n = data.Length;
            // The text must begin with a letter. ParseName then reads the name and leaves j at the
            // char after it.
            if (Parser.IsLet(data[j]))
            {
                Sym p = apl.ParseName(data, ref j, n);
                if (p is not null)
                {
                    CodeBlock c;
                    try
                    {
                        // A locked function, or a symbol whose definition raises TypeCheckError
                        // when asked for its code block, is left unchanged.
                        c = p.Def.GetCodeBlock();
                        if (c.IsLocked)
                            return Aval.Const(MC.MC0RHOC);
                    }
                    catch(TypeCheckError)
                    {
                        return Aval.Const(MC.MC0RHOC);
                    }
                    
                    DceasInfo srcDceasInfo = null;
                    // With change records kept, the function's existing record is reused, or a new
                    // one is made. It is stamped with the function name so that Defld can find the
                    // redefined function again.
                    if (apl.aplSysState.FunctionEditingChangeRecordsConsidered)
                    {
                        srcDceasInfo = c.DceasInfo;
                        if (srcDceasInfo is null)
                            srcDceasInfo = new DceasInfo();
                        srcDceasInfo.FnName = c.Name;
                    }
                    if (data[j] == '[')
                    {
                        j++;
                        if (j < n)
                        {
                            // A ~ or ∆ starts a list of lines to delete, and that list must begin
                            // with a digit.
                            if ((data[j] == '~') || (data[j] == '∆'))
                            {
                                j++;
                                if (j < n && Parser.IsDig(data[j]))
                                    return Defld(apl, c, data, j, ref srcDceasInfo);
                            }
                            else if (Parser.IsDig(data[j]) || (data[j] == '.'))
                            {
                                int first, second;
                                // first comes from ScanNumber, and second stays -2 unless a .
                                // follows. Deflr is reached only when neither is -1 and a ] comes
                                // next.
                                first = ScanNumber(data, ref j,  0, 4);
                                second = -2;
                                if (j < n)
                                {
                                    if (data[j] == '.')
                                    {
                                        j++;
                                        second = ScanNumber(data, ref j, 1, 4);
                                    }
                                    if ((first != -1) && (second != -1))
                                    {
                                        if (j < n)
                                        {
                                            if (data[j] == ']')
                                            {
                                                j++;
                                                return Deflr(apl, p, data, j, first, second, ref srcDceasInfo);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Input matching neither form returns the constant and does not touch the function.
            return Aval.Const(MC.MC0RHOC);
        }

        internal static Aval Defld(Apl apl, CodeBlock block, Chars name, int index, ref DceasInfo srcDceasInfo)
        {
            List<int> ld;
            // ld := linedeletions
            ld = ScanLineNumbers(name, index);
            // A null result from ScanLineNumbers leaves the function unchanged.
            if (ld == null) 
                return Aval.Const(MC.MC0RHOC);
            //now proceed to count lines in current block
            string[] lines = block.GetLines();
            int nlines = lines.Length;
            StringBuilder sb = new StringBuilder();
            // charLengthIdx[i] is the char offset where line i starts once the lines are joined by
            // Dceas.WinNL. For example, with a WinNL of length w, lines of 5 and 3 chars start at
            // 0 and 5+w.
            var charLengthIdx = new List<int>() { 0 };

            // Add the current total char length before the new line.
            for (int i = 0; i < nlines; i++)
            {
                charLengthIdx.Add(charLengthIdx[i] + lines[i].Length + Dceas.WinNL.Length);
                if (!ld.Contains(i))
                {
                    sb.Append(lines[i]);
                    sb.AppendNL();
                }
            }
            // trim the last newline.
            sb.Length--;

            // The remaining text is passed to DefineFunc, while the change entries below use the
            // offsets and text of the old lines.
            apl.DefineFunc(sb.ToString());
            if (apl.aplSysState.FunctionEditingChangeRecordsConsidered)
            {
                ld.Sort();
                for (int i = ld.Count - 1; i >= 0; i--)  // quicker to traverse back down from top.
                {
                    // Each entry records an old line and its line end as removed at that line's
                    // old offset. Entries go from the highest line down, so if they are applied in
                    // list order, each removal leaves the offsets of the earlier lines still to
                    // apply unchanged.
                    int idx = ld[i];
                    if (idx > nlines - 1)
                        continue;
                    Dceas d = new()
                    {
                        InsertedText = "",
                        Offset = charLengthIdx[idx],
                        RemovedText = lines[idx] + Dceas.WinNL,
                    };
                    srcDceasInfo.listDceas.Add(d);
                }
                // update the ref'ed CodeBlock
                var sym = apl.ParseName(srcDceasInfo.FnName);
                // The symbol is looked up again by name, so the record lands on the code block
                // that exists after DefineFunc, and that block's name is returned.
                block = sym.Def.GetCodeBlock();
                block.DceasInfo = srcDceasInfo;
            }
            return Aval.MakeChars(block.Name);
        }

        /// <summary>
        /// Scan for line numbers, only positive integers; null on any other input.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        internal static List<int> ScanLineNumbers(Chars input, int index)
        {
            // example input format: 'fn[~1 2 3 9]'
            int len = input.Length;
            // extract the numbers from input;
            int num = 0;
            // Blanks are skipped, and each run of digits becomes one number. A zero, as from '0'
            // or '00', makes the whole input invalid.
            var lst = new List<int>();

            while (index < len)
            {
                if (Parser.IsWhite(input[index]))  // pass
                    index++;
                else if(Parser.IsDig(input[index]))   // build number
                {
                    while(index < len && Parser.IsDig(input[index]) )
                    {
                        // For ASCII digits the low four bits give the value.
                        num = num * 10 + (input[index++] & 0xF);
                    }
                    if (num == 0)
                        return null;
                    lst.Add(num);
                    num = 0;
                }
                else
                {
                    // Any other char is an error unless it is a ] that is also the last char of
                    // the input. Text that ends with no ] still returns the numbers read.
                    if(index == len-1 && input[index] == ']')
                    {
                        break;
                    }
                    return null; // bail already
                }
            }
            // Returned in ascending order with duplicates kept; for example, '3 1 3]' gives 1 3 3.
            lst.Sort();
            return lst;
        }
    }
}
