/*
 * Represents one statement in a code block's chain. An XStmt keeps the statement's source offset,
 * line data, debug flags and its true and false successor targets. The codes compiled for it
 * follow it in the NextCode chain and carry the same StmtIndex. A statement is compiled the first
 * time it executes, and FixupTargets later links the last code of each statement, and its false
 * branches, to the targets held in Next and NextFalse. Source helpers cut the statement text out
 * of the block source, optionally split at line breaks.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core;

partial class Code
{
    [DevStatus(X.XStmt, "CodeBy: Alex", "Need to resolve some **FIXME** item(s)")]
    internal class XStmt : Code
    {
        internal const ushort FixMax = 0xffff;

        /// <summary>
        /// A block's last statement has false target of eob. Once a backward target has 
        /// been established and tested non-negatively, a test for less than 0 may be used 
        /// to end execution. When created, value is -1.
        /// </summary>
        /// <example>
        /// <code>p←{x←0 ⋄ :return ⋄ x+←1}</code>
        /// <code>]disasm  'p'</code>
        /// <code>t←0 ⋄ :forever ⋄ p 0 ⋄ t+←1</code>
        /// <code>]disasm  't'</code>
        /// </example>
        internal int NextFalse { get; set; } = -1;

        private FnLineInfo _Info = FnLineInfo.Default;

        internal XStmt(CodeBlock block)
        {
            Block = block;
        }

        internal CodeBlock Block { get; }
        internal int SrcOffset { get; set; }
        internal int Next { get; set; }

        /// <summary>
        /// Accepts null to clear stmt information
        /// </summary>
        internal FnLineInfo Info
        {
            get { return _Info; }
            set
            {
                if (value == null)
                {
                    _Info = FnLineInfo.Default;
                }
                else
                {
                    _Info = value.Clone();
                }
            }
        }

        internal FnStmtFlags Flags
        {
            get { return Info.Flags; }
            set
            {
                // Setting None swaps in FnLineInfo.Default. Setting other flags while the current
                // flags are None first replaces the info with a new FnLineInfo; otherwise the
                // existing info object is updated in place.
                if (value == FnStmtFlags.None)
                {
                    _Info = FnLineInfo.Default;
                }
                else
                {
                    if (_Info.Flags == FnStmtFlags.None)
                    {
                        _Info = new();
                    }
                    _Info.Flags = value;
                }
            }
        }

        internal bool IsStopOrTrace { get { return (Flags & (FnStmtFlags.Stop | FnStmtFlags.Trace)) != 0; } }
        internal ushort FixAbove { get; set; }
        internal ushort FixBelow { get; set; }
        internal int LineNo { get; set; }
        internal int NodeIndex { get; set; }
        internal Code[] Code
        {
            get
            {
                List<Code> list = [];
                // Collects this statement's codes by following NextCode from the statement until
                // the chain ends or a code has a different StmtIndex.
                for (Code? code = NextCode; code != null && code.StmtIndex == StmtIndex; code = code.NextCode)
                {
                    list.Add(code);
                }
                return [.. list];
            }
        }

        internal virtual bool IsEnd => false;

        internal override void Exec(Apl apl)
        {
            if (NextCode == null) // compile on first exec
            {
                // ParseAndEmit fills in the chain, after which GetExecCode returns the first code
                // rather than the statement.
                apl.ParseAndEmit();
            }
        }
        internal override ProfileItem FindProfile(Apl apl)
        {
            // The same node is profiled as a compile step before its code exists and as a plain
            // statement afterwards. Each case lazily creates one shared entry in apl.ProfileCodes
            // at its own slot.
            bool isCompile = NextCode == null;
            int pri = isCompile ? 184 : 179;
            ProfileItem? item = apl.ProfileCodes[pri];
            return item ??= apl.ProfileCodes[pri] =
            new()
            {
                Name = isCompile ? "XCOMPILE" : "XStmt",
                Description = isCompile ? "Compile APL statement to xcode" : "",
                Type = ProfileType.Code
            };
        }
        public override string ToString()
        {
            return $"{X} : {ToString(Block.Src, SrcOffset, out int nNL)}";
        }

        public string GetSource()
        {
            return ToString(Block.Src, SrcOffset, out _);
        }

        public override string Format()
        {
            return ToString(Block.Src, SrcOffset, out _);
        }

        /// <summary>
        /// Get the statement source code.
        /// </summary>
        internal static string ToString(Chars src, int isrc, out int nNL, bool dontAdvanceOver = false, bool breakAtEmbeddedNull = false, bool continueAfterLF = false)
        {
            int i = isrc;
            // ScanEOS moves i to the end of the statement, and both outcomes return the text from
            // isrc up to i.
            if (Parser.ScanEOS(src, ref i, out _, out nNL, dontAdvanceOver, breakAtEmbeddedNull, continueAfterLF))
            {
                return src.Substring(isrc, i - isrc);
            }
            return src.Substring(isrc, i - isrc);
        }

        internal string GetSource(out string[] extra)
        {
            Chars src = Block.Src;
            int isrc = SrcOffset;
            int i = isrc;
            // nNL counts the line breaks that ScanEOS met. With none, the statement is a single
            // line and extra is null.
            Parser.ScanEOS(src, ref i, out _, out int nNL);
            if (nNL == 0)
            {
                extra = null;
                return src.Substring(isrc, i - isrc);
            }
            else
            {
                extra = new string[nNL];
                string? first = null;
                // Splits the text into nNL+1 lines: pass -1 fills the returned first line, and
                // passes 0 to nNL-1 fill extra. Each pass stops after a '\0', '\n' or '\r', and a
                // '\n' that follows '\r' is consumed with it. So "a\r\nb" with one break returns
                // "a" and sets extra to ["b"].
                for (int inl = -1; inl < nNL; inl++)
                {
                    StringBuilder sb = new();
                    for (bool nl = false; !nl && isrc < i; isrc++)
                    {
                        char c = src[isrc];
                        switch (c)
                        {
                            case '\0':
                                nl = true;
                                break;
                            case '\r':
                                nl = true;
                                if (src[isrc + 1] == '\n')
                                {
                                    isrc++;
                                }
                                break;
                            case '\n':
                                nl = true;
                                break;
                            default:
                                sb.Append(c);
                                break;
                        }
                    }
                    if (inl < 0)
                    {
                        first = sb.ToString();
                    }
                    else
                    {
                        extra[inl] = sb.ToString();
                    }
                }
                return first!;
            }
        }
        internal override X X { get { return X.XStmt; } }

        internal Code? FindLastPrefixCode()
        {
            Code? code = NextCode;
            // A statement without code of its own (a label alone) leads straight to the next
            // statement's code, which is not its prefix.
            if (code != null && code.IsPrefixOrPersist && code.StmtIndex == StmtIndex)
            {
                Code? next;
                // Stops at the first code that is neither prefix nor persist, or that belongs to
                // another statement, and returns the last code that qualified.
                while ((next = code.NextCode) != null && next.IsPrefixOrPersist && next.StmtIndex == StmtIndex)
                {
                    code = next;
                }
                return code;
            }

            return null;
        }

        internal Code? FindLastCode()
        {
            // The walk stops at the chain end, on leaving this statement, or if it cycles back to
            // the first code. A first code from another statement, as for a lone label, yields
            // null.
            if (NextCode is Code last)
            {
                Code first = last;
                Code? next = last.NextCode;
                while (next != null && next != first && next.StmtIndex == StmtIndex)
                {
                    last = next;
                    next = last.NextCode;
                }
                return last.StmtIndex == StmtIndex ? last : null;
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal Code GetExecCode()
        {
            // Before compilation NextCode is null, so the statement itself is the target and
            // jumping to it triggers ParseAndEmit.
            return NextCode ?? this;
        }

        internal void FixupTargets(XStmt[] stmts)
        {
            // Last code in this stmt
            if (FindLastCode() is Code last)
            {
                // Assumes absolute Next targets referencing stmts have only one 
                // dependent code and is the code of the first stmt at the Next target.
                // So if CseCompiler::FixupTargets creates a new "target" for a 
                // code, it updates Next to GetExecCode, so we don't need to check 
                // for rel here
                if ((Next & 0x40000000) == 0)
                {
                    last.NextCode = stmts[Next & ~0x40000000].GetExecCode();
                }
                else if (last is not XCONT && last is not XCSELX)
                {
                    last.NextCode = Next == 0x60000000 ? new XCSELX { StmtIndex = StmtIndex } : new XCONT(Next, StmtIndex);
                }
            }
            else if (StmtIndex == Block.HeadStmt)
            {
                // A statement with no code of its own that heads the block makes its target's exec
                // code, through Leader, the block's starting code.
                Block.StartCode = stmts[Next & ~0x40000000].GetExecCode().Leader;
            }

            // NextFalse stays -1 unless a false branch was recorded. The false target is built
            // like the true one but always through Leader, and FixupFalse is applied to each code
            // of this statement, stopping if the chain loops back to the first code.
            if (NextFalse >= 0)
            {
                Code nextFalseCode = (NextFalse & 0x40000000) != 0
                    ? (NextFalse == 0x60000000 ? new XCSELX { StmtIndex = StmtIndex } : new XCONT(NextFalse, StmtIndex))
                    : stmts[NextFalse & ~0x40000000].GetExecCode();
                nextFalseCode = nextFalseCode.Leader;
                Code next = NextCode!;
                Code? stop = next; // will always match since we stop when we've looped around to NextCode
                while (next != null && next.StmtIndex == StmtIndex)
                {
                    next.FixupFalse(nextFalseCode);
                    next = next.NextCode!;
                    if (next == stop)
                    {
                        break;
                    }
                }
            }
        }

        // fix up targets
        internal int FixupTargets(int targetStmt, Code targetCode)
        {
            // Retargets only those links of this statement that point at targetStmt and returns
            // how many matched. For example, the count is 2 when Next and NextFalse both mask to
            // targetStmt.
            int cnt = 0;
            if (targetStmt == (Next & ~0x40000000))
            {
                cnt++;
                if (FindLastCode() is Code last)
                {
                    // Assumes absolute Next targets referencing stmts have only one 
                    // dependent code and is the code of the first stmt at the Next target.
                    // So if CseCompiler::FixupTargets creates a new "target" for a 
                    // code, it updates Next to GetExecCode, so we don't need to check 
                    // for rel here
                    if ((Next & 0x40000000) == 0)
                    {
                        // The true path links to targetCode.UnLeader, while the false path below
                        // uses targetCode.Leader.
                        last.NextCode = targetCode.UnLeader;
                    }
                    else if (last is not XCONT && last is not XCSELX)
                    {
                        Code target = Next == 0x60000000 ? new XCSELX { StmtIndex = StmtIndex } : new XCONT(Next, StmtIndex);
                        last.NextCode = target;
                    }
                }
            }

            if (targetStmt == (NextFalse & ~0x40000000))
            {
                targetCode = targetCode.Leader;
                cnt++;
                Code next = NextCode!;
                Code? stop = next; // will always match since we stop when we've looped around to NextCode
                while (next != null && next.StmtIndex == StmtIndex)
                {
                    // Each code of the statement gets either the given target or, when bit
                    // 0x40000000 of NextFalse is set, a new XCSELX or XCONT taken through Leader.
                    if ((NextFalse & 0x40000000) == 0)
                    {
                        next.FixupFalse(targetCode);
                    }
                    else
                    {
                        Code nextFalseCode = NextFalse == 0x60000000 ? new XCSELX { StmtIndex = StmtIndex } : new XCONT(NextFalse, StmtIndex);
                        next.FixupFalse(nextFalseCode.Leader);
                    }
                    next = next.NextCode!;
                    if (next == stop)
                    {
                        break;
                    }
                }
            }

            return cnt;
        }

        /// <summary>
        /// Plain statements have no header block; the end-of-function and end-of-method statements
        /// return theirs.
        /// </summary>
        internal virtual CodeBlock? GetHeader() => null;
    }

    [DevStatus(X.XStmtEndExpr, "CodeBy: Alex", "Done")]
    internal class XStmtEndExpr(CodeBlock block) : XStmt(block)
    {
        internal override bool IsEnd => true;

        internal override void Exec(Apl apl)
        {
            // An FNIMM frame halts execution directly. Any other frame is popped, and an FNEX
            // frame gets a null pushed as its required result before lafvek. Execution then halts
            // if no code follows.
            apl.Si.CheckFrameDepth("StmtEndExpr");
            SiType sitype = apl.Si.Type;
            if (sitype == SiType.FNIMM)
            {
                apl.xhalt();
            }
            else
            {
                apl.PopSi();
                if (sitype == SiType.FNEX) // requires result
                {
                    apl.Push(null);
                    apl.lafvek();
                }
                if (apl.NextCode == null)
                {
                    apl.xhalt();
                }

            }
        }

        internal override X X { get { return X.XStmtEndExpr; } }
    }
}
