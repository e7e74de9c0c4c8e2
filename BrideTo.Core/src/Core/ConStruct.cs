/*
 * Turns the source of a function, expression or synthetic call into a CodeBlock whose statements
 * carry their control flow. Each Define method splits the source into XStmt objects, statement 0
 * being the header or end statement, then calls BuildStruct. BuildStruct resets the shared fields
 * and walks the statements by recursive descent from Statement_Sequence, one handler per keyword.
 * The handlers keep pending jumps as BackPatchSets over the common Bps array, patch them once
 * targets are known, and build a tree of FnNode entries. Set_Targets then copies Bps into each
 * statement's Next and NextFalse. Given a region list, the walk reports editor regions and goes on
 * past errors.
 */
using System.Collections.Generic;
using System.Linq;

namespace BrideTo.Core {
    /// <summary>
    /// Parse (and construct).
    /// </summary>
    internal class ConStruct {
        #region Private members

        /// <summary>
        /// Set by ClassifyStmt for the current statement. For a keyword it is the argument's offset
        /// from the statement start, or 0 when there is none. For a labeled line it is the absolute
        /// source offset of the label name, and for plain APL it is -1. Goto_Statement adds it to
        /// SrcIndex, while Labeled_Statement uses it directly as an offset, so the two meanings
        /// must not be mixed.
        /// </summary>
        private int CurrentKeywordArg;
        /// <summary>
        /// Keyword that ClassifyStmt returns for an empty or comment-only statement that carries a
        /// stop or trace, so such a line still becomes a step. Condition_Extension switches it to
        /// KW.EX while walking an :AND/:OR chain and restores it afterwards.
        /// </summary>
        private KW KwStopTrace = KW.APL;

        private Apl Apl { get; }

        private CodeBlock Block { get; set; }

        /// <summary>
        /// Alias of Block.Stmts for the block being built. Def_Construct swaps Block but keeps
        /// indexing this array, so the statements of a nested :DEF keep the parent's indices.
        /// </summary>
        private Code.XStmt[] Stmts { get; set; }

        private BrideTo.Data.Chars Src { get; set; }

        /// <summary>
        /// Source offset of the current statement, set by Advance_to_Next. StartRegion, EndRegion,
        /// Signal_Error and the argument scans of :GOTO and :PASSTHRU measure from it.
        /// </summary>
        private int SrcIndex { get; set; }

        /// <summary>
        /// True when the current statement has a stop or trace. Many handlers then patch the
        /// pending jumps onto the statement, or use FlowThrough, instead of routing flow past it.
        /// </summary>
        private bool IsStopOrTrace { get; set; }

        private Code.XStmt Stmt { get; set; }

        /// <summary>
        /// Shared jump table: two int slots per statement, 2*i and 2*i+1, plus one pair at index
        /// StmtCount that stands for the block's entry. Every BackPatchSet made by NewBPS writes
        /// into this array. Set_Targets reads slot 2*i+1 as a statement's Next and slot 2*i as its
        /// NextFalse.
        /// </summary>
        private int[] Bps { get; set; }

        /// <summary>
        /// Tree of FnNode entries indexed by node number. Index 0 is the root, and each node
        /// records its owner. Handlers stamp statements with node indices through Emit_Node_Index.
        /// </summary>
        private List<FnNode> Nodes { get; set; }

        /// <summary>
        /// :GOTO statements of the block being built, resolved against labels by PatchGoto. It is
        /// null until the first :GOTO is seen. Def_Construct saves and restores it, so each nested
        /// block resolves only its own.
        /// </summary>
        private List<GotoStmt> GotoStmts { get; set; }

        /// <summary>
        /// True when BuildStruct was given a region list, i.e. during an editor scan. Errors are
        /// then recorded as regions, and parsing advances past them instead of stopping.
        /// </summary>
        private bool RegionScan { get; set; }

        private List<SynRegion> Regions { get; set; }

        /// <summary>
        /// Blocks created by nested :DEF constructs. After a successful build each one is given the
        /// root block's node array.
        /// </summary>
        private List<CodeBlock> Children { get; set; }

        /// <summary>
        /// Codes queued by EmitPending to be attached after the main codes. AttachPending consumes
        /// the list and sets it to null.
        /// </summary>
        private List<Code> Pending { get; set; }

        /// <summary>
        /// Length of Stmts, including statement 0. It also serves as the pseudo-index of the block
        /// entry in Bps, and as a target value that Set_Targets maps to 0.
        /// </summary>
        private int StmtCount { get; set; }

        /// <summary>
        /// Number of nodes created so far. New_Node uses it as the next node index, and handlers
        /// use NodeCount - 1 to mean the last node created.
        /// </summary>
        private int NodeCount { get; set; }

        /// <summary>
        /// Classification of the statement at CurrentStatementIndex, or KW.EOF once past the last
        /// one. Each handler asserts on it on entry and leaves it on the statement after its
        /// construct.
        /// </summary>
        private KW CurrentKeyword { get; set; }

        private int CurrentStatementIndex { get; set; }

        /// <summary>
        /// Index of the earliest statement with a structural error, or -1. Signal_Error only lowers
        /// it, so the first error in source order is kept. A non-negative value ends
        /// Statement_Sequence unless RegionScan is on.
        /// </summary>
        private int ErrorStatementIndex { get; set; }

        private FnErr ErrorReason { get; set; }

        /// <summary>
        /// Extra value stored with the error and copied to Block.ErrorAt. Callers pass 0 or the
        /// opening statement index of an unclosed construct.
        /// </summary>
        private int ErrorAt { get; set; }

        /// <summary>
        /// Nesting depth of :TRYALL constructs. While it is above zero, Advance_to_Next rejects
        /// keywords whose table flags include ITV_MT or NTA.
        /// </summary>
        private int TryAllDepth { get; set; }

        /// <summary>
        /// Pending exits of :RETURN and :RETURNIF statements. They are patched to statement 0 at
        /// the end of BuildStruct, or to the :DEF line for a nested block.
        /// </summary>
        private BackPatchSet ReturnTargetsBps { get; set; }

        // The entry of the :TRY block being read: a jump first in it is entered, so it leaves from
        // within the :TRY and its :FINALLY runs.
        private BackPatchSet TryEntryBps { get; set; }

        /// <summary>
        /// Chain through the :TEST blocks at function scope. It starts from the entry slot, is
        /// patched onto each such :TEST, and then takes that block's end line. BuildStruct finally
        /// patches it to 0 and reads Block.TestStmt from it.
        /// </summary>
        private BackPatchSet TestBps { get; set; }

        /// <summary>
        /// Number of :TEST blocks enclosing the current statement. Labels are refused while it is
        /// above zero, and it decides whether a :TEST is an ordinary step.
        /// </summary>
        private int TestDepth = 0;

        /// <summary>
        /// Index of the node most recently created by New_Node.
        /// </summary>
        private int CurrentNode { get; set; }

        private int ValidBranchGraphSize { get; set; }

        /// <summary>
        /// Set when a :DEF line that carries a stop or trace is replaced by a new XStmtEndFunc. In
        /// that case BuildStruct calls ApplyStopsAndTraces again once all targets are set.
        /// </summary>
        private bool ReapplyStopsAndTraces { get; set; }

        // Checked while parsing so that a script can be cancelled mid-parse.
        internal volatile bool IsColoringCancelled = false;
        #endregion

/******************************************************************************/
/******************** public non-static members *******************************/
/******************************************************************************/
#region Public Non-Static
        internal ConStruct(Apl apl) {
            // Apl supplies the symbol table, the debug and test mode flags, and the function
            // tables used by the Define methods.
            this.Apl = apl;
        }

        /// <summary>
        /// Wraps each per-line stop/trace flag in its own FnLineInfo and defers to the FnLineInfo
        /// overload. A null flags array passes null info.
        /// </summary>
        internal FnDefError FnDef(BrideTo.Data.Chars src, FnStmtFlags[] flags, FnDefError accept,
    out int errLine, out int errStmt, out string errMsg, out string name, DceasInfo dceasInfo = null) {
            FnLineInfo[] lineInfo = null;
            if (flags != null) {
                lineInfo = new FnLineInfo[flags.Length];
                for (int n = 0; n < flags.Length; n++) lineInfo[n] = new FnLineInfo { Flags = flags[n] };
            }
            return FnDef(src, lineInfo, accept, out errLine, out errStmt, out errMsg, out name, dceasInfo);
        }

        /// <summary>
        /// Defines and binds a function from full source, and returns which check failed or
        /// FnDefError.OK. accept is a mask of failures the caller tolerates. With OUTER_SYNTAX set,
        /// a block with a structural error is still bound. With SIDAM set, the redefinition check
        /// against the entries from Apl.fnsndof_loc is skipped. The out values describe an outer
        /// syntax error or a failure message; errLine and errStmt stay 0 on the other paths.
        /// </summary>
        internal FnDefError FnDef(BrideTo.Data.Chars src, FnLineInfo[] info, FnDefError accept,
    out int errLine, out int errStmt, out string errMsg, out string name, DceasInfo dceasInfo = null) {
            errLine = errStmt = 0;
            errMsg = name = string.Empty;
            try {
                CodeBlock newBlock = new CodeBlock(Apl);
                newBlock.DceasInfo = dceasInfo;
                newBlock.Src = src;
                newBlock.SrcName = null;
                newBlock.HeadStmt = 0;

                int rc = 0;
                int isrc, nsrc;

                int len = src.Length;
                nsrc = len;
                isrc = 0;
                int i0 = isrc;
                int i1;
                // Reset before the header parse because the catch below may set them. BuildStruct
                // receives them as its starting error state.
                ErrorReason = FnErr.NoError;
                ErrorStatementIndex = -1;

                try {
                    newBlock.ParseFuncHeader(src, ref isrc, out nsrc);
                    name = newBlock.BlockName.Name;
                }
                catch (BrideTo.Data.OuterSyntaxError ex) {
                    // A structural header error is recorded against statement 0, and the
                    // definition goes on so that BuildStruct reports it like any other structural
                    // error. Any other AplError from the header aborts at once with HDR_SYNTAX.
                    ErrorReason = (FnErr)ex.FnErr;
                    ErrorStatementIndex = 0;
                }
                catch (BrideTo.Data.AplError) {
                    errLine = 0;
                    errStmt = 0;
                    errMsg = "Invalid header syntax";
                    name = string.Empty;
                    return FnDefError.HDR_SYNTAX;
                }

                List<Code.XStmt> stmts = new List<Code.XStmt>();
                Code.XStmt stmt = newBlock.GetStmtEnd();
                stmt.SrcOffset = i0;
                stmt.LineNo = 0;
                stmts.Add(stmt);
                // Line info is indexed by source line number; entry 0 belongs to statement 0.
                if (((info?.Length) ?? 0) != 0)
                    stmts[0].Info = info[0];
                int n0 = 0;
                int n1 = 1;
                i1 = n1;

                // Splits the body into statements. ScanEOS moves from nsrc to the next statement
                // end and returns true when that statement ended its line; rc is added into the
                // running line count n1. A statement that starts a line gets a positive LineNo,
                // and one that follows a diamond on the same line gets the negated number. Example
                // with rc 0 and body lines "A⋄B" and "C": A gets 1, B gets -1, C gets 2.
                while (isrc < len) {
                    isrc = nsrc;
                    stmt = new Code.XStmt(newBlock);
                    stmt.StmtIndex = ++n0;
                    stmt.LineNo = i1;
                    stmt.SrcOffset = isrc;
                    // Only statements that begin a line (positive i1) take line info, so info
                    // needs an entry for every line number reached.
                    if (info != null && i1 > 0)
                        stmt.Info = info[i1];
                    stmts.Add(stmt);
                    if (Parser.ScanEOS(src, ref isrc, out nsrc, out rc, false)) {
                        n1 += rc;
                        i1 = ++n1;
                    }
                    else {
                        n1 += rc;
                        i1 = -n1;
                    }
                }

                // TailStmt is the last statement index. TailLine adds rc, so a final statement
                // spread over several lines reports its last line.
                newBlock.Stmts = stmts.ToArray();
                newBlock.TailStmt = n0;
                newBlock.TailLine = newBlock.StmtToLine(n0) + rc;
                // Applied before BuildStruct, whose handlers read each statement's IsStopOrTrace
                // while choosing how to wire it.
                newBlock.ApplyStopsAndTraces(null);

                BuildStruct(newBlock, ErrorReason, ErrorStatementIndex);
                // A structural error is fatal unless the caller accepted OUTER_SYNTAX.
                // GetOuterSyntaxInfo then fills the line, statement and message from the block.
                if (newBlock.ErrorStatementIndex >= 0 && !accept.HasFlag(FnDefError.OUTER_SYNTAX)) {
                    newBlock.GetOuterSyntaxInfo(out errLine, out errStmt, out errMsg);
                    return FnDefError.OUTER_SYNTAX;
                }

                newBlock.Type = CodeBlockType.Fn;

                // Each entry returned for this name is checked with Apl.cs_check_redef. Any result
                // other than None refuses the definition, unless SIDAM is accepted. The same
                // entries are later passed to Apl.fnsndof once the block is bound.
                List<Si> sis = Apl.fnsndof_loc(newBlock.BlockName);
                if (!accept.HasFlag(FnDefError.SIDAM)) {
                    foreach (Si si in sis) {
                        if (Apl.cs_check_redef(si, newBlock) != Si.REDEF_TYPE.None)
                            return FnDefError.SIDAM;
                    }
                }

                try {
                    // Binding fails with TypeCheckError when the name already holds something that
                    // is not a function.
                    newBlock.BlockName.SetCodeBlock(newBlock);
                }
                catch (BrideTo.Data.TypeCheckError) {
                    errMsg = "Function cannot be saved over non-function \"" + newBlock.Name + "\"";
                    return FnDefError.OTHER;
                }

                // OnFnSaved is raised only when there were entries to update, and only after each
                // of them has been given the new block.
                if (sis.Count > 0) {
                    foreach (Si si in sis) { Apl.fnsndof(si, newBlock); }
                    Apl.SessToApl?.FireOnFnSaved();
                }

                return FnDefError.OK;
            }
            catch {
                errMsg = "Unable to define function";
                return FnDefError.OTHER;
            }
        }

        /// <summary>
        /// Builds a function block from source starting at isrc and returns it, even when it has a
        /// structural error. Unlike FnDef, a header AplError other than OuterSyntaxError
        /// propagates, and no stops are applied. With qdef null, the block is bound to its name.
        /// With a qdef other than Q.WATCHPOINT, the names must match ignoring case (e.g. "Foo" and
        /// "FOO"), and the block is flagged Magic and stored in Apl.MagicFns at qnum instead of
        /// being bound. A WATCHPOINT qdef leaves the block neither bound nor stored.
        /// </summary>
        internal CodeBlock DefineFunc(BrideTo.Data.Chars src, int isrc = 0, string srcName = null, QDef qdef = null) {
            CodeBlock newBlock = new CodeBlock(Apl);
            newBlock.Src = src;
            newBlock.SrcName = srcName;
            newBlock.HeadStmt = 0;

            int rc = 0;
            int nsrc;

            int len = src.Length;
            nsrc = len;
            int i0 = isrc;
            int i1, n1;
            int n0;
            ErrorReason = FnErr.NoError;
            ErrorStatementIndex = -1;

            try {
                newBlock.ParseFuncHeader(src, ref isrc, out nsrc);
            }
            catch (BrideTo.Data.OuterSyntaxError ex) {
                ErrorReason = (FnErr)ex.FnErr;
                ErrorStatementIndex = 0;
            }

            List<Code.XStmt> stmts = new List<Code.XStmt>();
            Code.XStmt stmt = newBlock.GetStmtEnd();
            stmt.SrcOffset = i0;
            stmt.LineNo = 0;
            stmts.Add(stmt);
            n0 = 0;
            n1 = 1;
            i1 = n1;

            while (isrc < len) {
                isrc = nsrc;
                stmt = new Code.XStmt(newBlock);
                stmt.StmtIndex = ++n0;
                stmt.LineNo = i1;
                stmt.SrcOffset = isrc;
                stmts.Add(stmt);
                if (Parser.ScanEOS(src, ref isrc, out nsrc, out rc, false)) {
                    n1 += rc;
                    i1 = ++n1;
                }
                else {
                    n1 += rc;
                    i1 = -n1;
                }
            }

            newBlock.Stmts = stmts.ToArray();
            newBlock.TailStmt = n0;
            newBlock.TailLine = newBlock.StmtToLine(n0) + rc;

            BuildStruct(newBlock, ErrorReason, ErrorStatementIndex);
            newBlock.Type = CodeBlockType.Fn;
            if (qdef == null) {
                newBlock.BlockName.SetCodeBlock(newBlock);
            }
            else {
                if (qdef.qnum != Q.WATCHPOINT) {
                    if (newBlock.Name.ToUpper() != qdef.name.ToUpper()) {
                        throw new BrideTo.Data.SystemError($"Magic function name '{newBlock.Name}' does not match qdef.name '{qdef.name}'");
                    }

                    newBlock.Flags |= FnFlags.Magic;
                    Apl.MagicFns[(int)qdef.qnum] = newBlock;
                }
            }

            return newBlock;
        }

        /// <summary>
        /// Re-splits and rebuilds an existing block in place from its own Src. lineInfo supplies
        /// the stops and traces applied before BuildStruct. No name binding is done here.
        /// </summary>
        internal void DefineFunc(CodeBlock block, int isrc = 0, string srcName = null, FnLineInfo[] lineInfo = null) {
            BrideTo.Data.Chars src = block.Src;
            block.SrcName = srcName;
            block.HeadStmt = 0;

            int rc = 0;
            int nsrc;

            int len = src.Length;
            nsrc = len;
            int i0 = isrc;
            int i1, n1;
            int n0;
            ErrorReason = FnErr.NoError;
            ErrorStatementIndex = -1;

            try {
                block.ParseFuncHeader(src, ref isrc, out nsrc);
            }
            catch (BrideTo.Data.OuterSyntaxError ex) {
                ErrorReason = (FnErr)ex.FnErr;
                ErrorStatementIndex = 0;
            }

            List<Code.XStmt> stmts = new List<Code.XStmt>();
            Code.XStmt stmt = block.GetStmtEnd();
            stmt.SrcOffset = i0;
            stmt.LineNo = 0;
            stmts.Add(stmt);
            n0 = 0;
            n1 = 1;
            i1 = n1;

            while (isrc < len) {
                isrc = nsrc;
                stmt = new Code.XStmt(block);
                stmt.StmtIndex = ++n0;
                stmt.LineNo = i1;
                stmt.SrcOffset = isrc;
                stmts.Add(stmt);
                if (Parser.ScanEOS(src, ref isrc, out nsrc, out rc, false)) {
                    n1 += rc;
                    i1 = ++n1;
                }
                else {
                    n1 += rc;
                    i1 = -n1;
                }
            }

            block.Stmts = stmts.ToArray();
            block.TailStmt = n0;
            block.TailLine = block.StmtToLine(n0) + rc;
            block.ApplyStopsAndTraces(lineInfo);

            BuildStruct(block, ErrorReason, ErrorStatementIndex);
            block.Type = CodeBlockType.Fn;
        }


        /// <summary>
        /// Builds a function or script block and returns it unbound. headLine offsets all line
        /// numbers: statement 0 gets headLine and the first body line headLine + 1. When regions is
        /// given, BuildStruct runs in region scan mode and fills that list. A header that fails to
        /// parse sets HeaderError, unless returnNullOnHeaderError makes a plain AplError return
        /// null. errLine and errStmt are always 0 here; only errMsg can be set.
        /// </summary>
        internal CodeBlock DefineFuncCore(BrideTo.Data.Chars src,
            out int errLine, out int errStmt, out string errMsg, int headLine = 0, string srcName = null,
            List<SynRegion> regions = null, bool isFunc = true, bool returnNullOnHeaderError = true) {
            errMsg = string.Empty;
            errLine = 0;
            errStmt = 0;
            CodeBlock newBlock = new CodeBlock(Apl);
            newBlock.Src = src;
            newBlock.SrcName = srcName;
            newBlock.HeadLine = headLine;

            int rc = 0;
            int isrc, nsrc;

            int len = src.Length;
            nsrc = len;
            isrc = 0;
            int i0 = isrc;
            int i1, n1;
            ErrorReason = FnErr.NoError;
            ErrorStatementIndex = -1;

            if (isFunc) {
                try {
                    newBlock.ParseFuncHeader(src, ref isrc, out nsrc);
                }
                catch (BrideTo.Data.OuterSyntaxError ex) {
                    ErrorReason = (FnErr)ex.FnErr;
                    ErrorStatementIndex = 0;
                    newBlock.HeaderError = true;
                }
                catch (BrideTo.Data.AplError) {
                    errMsg = "Invalid header syntax";
                    if (returnNullOnHeaderError)
                        return null;
                    newBlock.HeaderError = true;
                }

                // After a failed header parse the scan position is not usable, so the first
                // statement is rescanned from offset 0 and the body starts after it.
                if (newBlock.HeaderError) {
                    isrc = 0;
                    Parser.ScanEOS(src, ref isrc, out nsrc, out _, false);
                }
            }

            List<Code.XStmt> stmts = new List<Code.XStmt>();
            Code.XStmt stmt = newBlock.GetStmtEnd();
            stmt.LineNo = headLine;
            stmt.SrcOffset = i0;
            stmts.Add(stmt);
            int n0 = 0;
            n1 = headLine + 1;
            i1 = n1;

            while (isrc < len) {
                // Checked once per statement so that a long split can be abandoned.
                // Advance_to_Next makes the same check during BuildStruct.
                if (IsColoringCancelled) throw new System.OperationCanceledException();
                isrc = nsrc;
                stmt = new Code.XStmt(newBlock);
                stmt.StmtIndex = ++n0;
                stmt.LineNo = i1;
                stmt.SrcOffset = isrc;
                stmts.Add(stmt);
                if (Parser.ScanEOS(src, ref isrc, out nsrc, out rc, false)) {
                    n1 += rc;
                    i1 = ++n1;
                }
                else {
                    n1 += rc;
                    i1 = -n1;
                }
            }

            newBlock.Stmts = stmts.ToArray();
            newBlock.TailStmt = n0;
            newBlock.TailLine = newBlock.StmtToLine(n0) + rc;

            BuildStruct(newBlock, ErrorReason, ErrorStatementIndex, regions);
            newBlock.Type = CodeBlockType.Fn;
            return newBlock;
        }

        /// <summary>
        /// Defines a function through DefineFuncCore, without regions, and binds it; returns its
        /// name, or null. Null means either a header AplError or a name that already holds a
        /// non-function. A block with a structural error is still bound. After binding, the method
        /// stores the timestamp and DceasInfo, and applies through Quad.STOP any stops already
        /// recorded for this name.
        /// </summary>
        internal string DefineFuncEx(BrideTo.Data.Chars src,
            out int errLine, out int errStmt, out string errMsg, int headLine = 0, string srcName = null, System.DateTime? dateTime = null,
            bool flocked = false, DceasInfo dceasInfo = null) {

            var block = DefineFuncCore(src, out errLine, out errStmt, out errMsg, headLine, srcName);
            if (block == null)
                return null;

            if (flocked) block.Flags |= FnFlags.Locked;

            try {
                block.BlockName.SetCodeBlock(block);
            }
            catch (BrideTo.Data.AplError) {
                errLine = errStmt = 0;
                errMsg = "Function cannot be saved over non-function \"" + block.Name + "\"";
                return null;
            }

            if (dateTime.HasValue) block.Timestamp = dateTime.Value;
            block.DceasInfo = dceasInfo;

            // If stops were set in advance, then apply them
            if (Apl.HaveLatentStops) {
                int[] stops = Apl.GetLatentStops(block.BlockName.Name);
                if (stops.Length > 0)
                    Quad.STOP(Apl, new BrideTo.Data.Aval(BrideTo.Data.Aval.EnPool(stops)), BrideTo.Data.Aval.MakeChars(block.BlockName.Name));
            }
            return block.Name;
        }

        /// <summary>
        /// Builds an expression block. There is no header, statement 0 is an XStmtEndExpr, and
        /// because nsrc starts at 0 the first statement begins at offset 0. BuildStruct starts with
        /// no prior error, and the block is returned without binding. Def_Construct and
        /// Labeled_Statement reject :DEF and labels in any block that has no LocalsList.
        /// </summary>
        internal CodeBlock DefineExpr(BrideTo.Data.Chars src) {
            CodeBlock newBlock = new CodeBlock(Apl);
            newBlock.Src = src;

            int rc = 0;
            int isrc;
            isrc = 0;

            int len = src.Length;

            List<Code.XStmt> stmts = new List<Code.XStmt>();
            Code.XStmt stmt = new Code.XStmtEndExpr(newBlock);
            stmt.SrcOffset = 0;
            stmt.LineNo = 0;
            stmts.Add(stmt);
            int n0 = 0;
            int n1 = 1;
            int i1 = n1;

            int nsrc = 0;
            while (isrc < len) {
                isrc = nsrc;
                stmt = new Code.XStmt(newBlock);
                stmt.StmtIndex = ++n0;
                stmt.LineNo = i1;
                stmt.SrcOffset = isrc;
                stmts.Add(stmt);
                if (Parser.ScanEOS(src, ref isrc, out nsrc, out rc, false)) {
                    n1 += rc;
                    i1 = ++n1;
                }
                else {
                    n1 += rc;
                    i1 = -n1;
                }
            }

            newBlock.Stmts = stmts.ToArray();
            newBlock.TailStmt = n0;
            newBlock.TailLine = newBlock.StmtToLine(n0) + rc;

            BuildStruct(newBlock, FnErr.NoError, -1);
            newBlock.Type = CodeBlockType.Expr;
            return newBlock;
        }

        /// <summary>
        /// Same split as the source overload, but done in place on an existing block, with stops
        /// and traces applied before BuildStruct.
        /// </summary>
        internal CodeBlock DefineExpr(CodeBlock block) {
            BrideTo.Data.Chars src = block.Src;
            int len = src.Length;

            List<Code.XStmt> stmts = new List<Code.XStmt>();
            Code.XStmt stmt = new Code.XStmtEndExpr(block);
            stmt.SrcOffset = 0;
            stmt.LineNo = 0;
            stmts.Add(stmt);
            int n0 = 0;
            int n1 = 1, i1 = n1, rc = 0, isrc = 0, nsrc = 0;
            while (isrc < len) {
                isrc = nsrc;
                stmt = new Code.XStmt(block);
                stmt.StmtIndex = ++n0;
                stmt.LineNo = i1;
                stmt.SrcOffset = isrc;
                stmts.Add(stmt);
                if (Parser.ScanEOS(src, ref isrc, out nsrc, out rc, false)) {
                    n1 += rc;
                    i1 = ++n1;
                }
                else {
                    n1 += rc;
                    i1 = -n1;
                }
            }

            block.Stmts = stmts.ToArray();
            block.TailStmt = n0;
            block.TailLine = block.StmtToLine(n0) + rc;
            block.ApplyStopsAndTraces(null);
            BuildStruct(block, FnErr.NoError, -1);
            block.Type = CodeBlockType.Expr;
            return block;
        }

        /// <summary>
        /// Builds a two-statement expression block that calls sym with the given valence (0, 1 or 2
        /// arguments) without parsing any source. Both statements are placeholders. Statement 1
        /// receives the call code, followed by XEOSIN and XHALT. BuildStruct still runs on the
        /// placeholders, so targets and nodes exist before AttachCode.
        /// </summary>
        internal CodeBlock DefineCall(Sym sym, int valence) {
            CodeBlock newBlock = new CodeBlock(Apl);

            newBlock.Src = new BrideTo.Data.Chars(sym.Name, 0, -1); //dummy

            Code.XStmt xs0, xs1;
            xs0 = new Code.XStmtEndExpr(newBlock);
            xs1 = new Code.XStmt(newBlock) { StmtIndex = 1, LineNo = 1 }; //dummy

            newBlock.Stmts = new Code.XStmt[] { xs0, xs1 };

            newBlock.TailStmt = 1;
            newBlock.TailLine = 1;

            BuildStruct(newBlock, FnErr.NoError, -1);

            bool isQuad = sym.IsQuad;
            Code c7;
            Code.XEOSIN x7;
            Code.XHALT x8;
            // System names take their code from the qdef type. Valence 0 accepts QT.Fn0 or QT.Var,
            // while valences 1 and 2 accept only QT.Func; magic qdefs use the Magic variants.
            // Every other combination throws ValenceError.
            if (sym.IsQuad) {
                QDef qdef = sym.Def.GetQDef();
                QT qtype = qdef.type;
                switch (valence) {
                case 0:
                    switch (qtype) {
                    case QT.Fn0:
                        if (qdef.IsMagic) c7 = new Code.XQD1Magic(qdef);
                        else c7 = new Code.XQD1(qdef);
                        break;
                    case QT.Var:
                        c7 = new Code.XQD2(qdef);
                        break;
                    default: throw new BrideTo.Data.ValenceError("");
                    }
                    break;
                case 1:
                    switch (qtype) {
                    case QT.Func:
                        if (qdef.IsMagic) c7 = new Code.XAQD1Magic(qdef);
                        else c7 = new Code.XAQD1(qdef);
                        break;
                    default: throw new BrideTo.Data.ValenceError("");
                    }
                    break;
                case 2:
                    switch (qtype) {
                    case QT.Func:
                        if (qdef.IsMagic) c7 = new Code.XAQD2Magic(qdef);
                        else c7 = new Code.XAQD2(qdef);
                        break;
                    default: throw new BrideTo.Data.ValenceError("");
                    }
                    break;
                default: throw new BrideTo.Data.ValenceError("");
                }
            }
            else {
                switch (valence) {
                case 0: c7 = new Code.XAUN(sym); break;
                // A one-argument call uses XAM when sym holds a code block with a MethodDef, and
                // XAUM otherwise.
                case 1:
                    MethodDef m = sym.HasValue ? sym.GetCodeBlock().MethodDef : null;
                    if (m != null) c7 = new Code.XAM(sym);
                    else c7 = new Code.XAUM(sym);
                    break;
                case 2: c7 = new Code.XAUD(sym); break;
                default: throw new BrideTo.Data.ValenceError("");
                }
            }
            x7 = new Code.XEOSIN();
            c7.NextCode = x7;
            x8 = new Code.XHALT();
            x7.NextCode = x8;

            newBlock.AttachCode(1, c7, false, false);
            newBlock.Type = CodeBlockType.Expr;

            return newBlock;
        }

        /// <summary>
        /// Builds a synthetic block that calls ⍙UCMD with two arguments (XAUD), with ⍙UCMD
        /// localized. With quadUcmd, ⍙RESULT becomes the block's result name and a local, and the
        /// head is an XStmtEndFunc. The call is then followed by XTAGETSV, given a stack holding
        /// ⍙RESULT, and by XEOSN. Otherwise the chain ends with XEOSID and XHALT. Locals are fixed
        /// once the code is attached.
        /// </summary>
        internal CodeBlock DefineUcmd(bool quadUcmd) {
            Sym sym = Apl.ParseName("⍙UCMD", ParseNameFlags.Normal);
            CodeBlock newBlock = new CodeBlock(Apl);
            newBlock.Src = new BrideTo.Data.Chars(sym.Name, 0, -1); //dummy
            newBlock.LocalsList = new List<Sym>();

            newBlock.AddLocal(sym, null);

            newBlock.Stmts = new Code.XStmt[2];

            Sym resSym = null;
            if (quadUcmd) {
                resSym = Apl.ParseName("⍙RESULT", ParseNameFlags.Normal);
                newBlock.ResName = resSym;
                newBlock.AddLocal(resSym, null);
                newBlock.Stmts[0] = new Code.XStmtEndFunc(newBlock); //dummy
            }
            else {
                newBlock.Stmts[0] = new Code.XStmtEndExpr(newBlock); //dummy
            }
            Code.XStmt xs1 = new Code.XStmt(newBlock) { StmtIndex = 1, LineNo = 1 }; //dummy
            newBlock.Stmts[1] = xs1;

            newBlock.TailStmt = 1;
            newBlock.TailLine = 1;

            BuildStruct(newBlock, FnErr.NoError, -1);

            // XAUD calls sym with two arguments, as in DefineCall's valence 2 case.
            Code c6 = new Code.XAUD(sym);
            if (quadUcmd) {
                BrideTo.Data.StackQueue<Sym> ss = new BrideTo.Data.StackQueue<Sym>();
                ss.Push(resSym);
                Code.XTAGETSV x71 = new Code.XTAGETSV(ss);
                c6.NextCode = x71;
                Code.XEOSN x7 = new Code.XEOSN();
                x71.NextCode = x7;
            }
            else {
                Code.XEOSID x7 = new Code.XEOSID();
                c6.NextCode = x7;
                Code.XHALT x8 = new Code.XHALT();
                x7.NextCode = x8;
            }
            newBlock.AttachCode(1, c6, false, false);
            newBlock.Type = CodeBlockType.Expr;

            newBlock.FixLocals();

            return newBlock;
        }

        /// <summary>
        /// Builds the control flow for block. errReason and errIndex carry an error already found,
        /// such as one from the header. With errIndex &gt;= 0 the walk does not run unless regions
        /// is given. On success it fills Nodes, TestStmt, StartStmt, StartCode, every statement's
        /// Next and NextFalse and fix counts, and attaches pending codes. On failure it only
        /// records the error and calls SetOuterSyntaxError. All state lives in fields reset here,
        /// so one call must finish before the next one starts.
        /// </summary>
        internal void BuildStruct(CodeBlock block, FnErr errReason, int errIndex, List<SynRegion> regions = null) {
            Block = block;
            ErrorReason = errReason;
            ErrorStatementIndex = errIndex;
            Src = Block.Src;
            NodeCount = 0;
            StmtCount = 1;
            Stmts = Block.Stmts;
            StmtCount = Stmts.Length;
            // Example: 5 statements give 2 * 6 = 12 slots, and the entry pair uses slots 10 and
            // 11.
            Bps = new int[2 * (StmtCount + 1)]; //current and next

            // Nodes form a tree: index 0 is the root node, which encloses all statements
            // (the end statement counts as a statement); each node records its owner node.

            BackPatchSet x0 = NewBPS();
            // x0 holds the jump into the first executable statement. x1 receives the exits of the
            // last top-level statement, which become implicit returns to statement 0.
            BackPatchSet x1 = NewBPS();
            TestBps = NewBPS();
            ReturnTargetsBps = NewBPS();
            Nodes = new List<FnNode>(); //create empty node list
            int newnode = New_Node(-1, FnNodeFlags.ntFunc); // the root node
            System.Diagnostics.Debug.Assert(newnode == 0);
            Children = new List<CodeBlock>();
            Pending = new List<Code>();
            GotoStmts = null;

            RegionScan = regions != null;
            if (RegionScan) { Regions = regions; Regions?.Clear(); }
            else Regions = null;

            ReapplyStopsAndTraces = false;

            // retbps is made with head -1 and passed as the continue set of the outermost
            // sequence. Continue_Statement and ContinueIf_Statement signal BadContinue when the
            // set they receive is not active.
            BackPatchSet retbps = NewBPS(-1);

            // Leave kind NONE makes :LEAVE and :LEAVEIF outside loops errors.
            LeaveContext leave_context = new LeaveContext(Bps, LeaveContext.Kind.NONE);
            // The entry is wired as the false exit of pseudo-statement StmtCount. The first
            // executable statement therefore lands in slot 2*StmtCount, which Set_Targets reads
            // back as the start.
            x0.InsertF(StmtCount);					// [Stmts<tail:x0>->return]
            TestBps.InsertT(StmtCount);			// [Ts  <tail:head=0> -> return]
            CurrentStatementIndex = 0;
            // Advance_to_Next increments before reading, so starting from 0 the walk begins at
            // statement 1. Statement 0 is never classified.
            Advance_to_Next();
            Statement_Sequence(x0, x1, newnode, retbps, leave_context, true); 	// statement 0, active

            // Statement_Sequence returns on any keyword it cannot start, so a leftover closer or
            // bad keyword at top level arrives here. A trailing :END or :ENDDEF is accepted only
            // when no error was found yet, the block is flagged FnFlags.Def, and that keyword is
            // the last statement.
            if (CurrentKeyword != KW.EOF) {
                bool bs = true;
                if (ErrorStatementIndex < 0 && (CurrentKeyword == KW.END || CurrentKeyword == KW.ENDDEF)) {
                    if (((System.Enum)Block.Flags).HasFlag(FnFlags.Def) && (CurrentStatementIndex == Stmts.Length - 1))
                        bs = false;
                }
                if (bs) {
                    // These keyword errors pass at -1, which makes Signal_Error discard any
                    // earlier error so that they replace it.
                    switch (CurrentKeyword) {
                    case KW.EOF: break;
                    case KW.UNKNOWN: Signal_Error(FnErr.Unrecognized, -1); break;
                    case KW.NEEDARG: Signal_Error(FnErr.NeedArg, -1); break;
                    case KW.NOARG: Signal_Error(FnErr.NoArg, -1); break;
                    case KW.ICSONLY: Signal_Error(FnErr.InlineOnly, -1); break;
                    // Keywords below KW.NONE are real keywords found out of place; other values
                    // map to Unknown. Both pass at 0, so an earlier error on a lower statement is
                    // kept.
                    default: if (ErrorStatementIndex < 0 && CurrentKeyword < KW.NONE) Signal_Error(FnErr.Unexpected, 0); else Signal_Error(FnErr.Unknown, 0); break;
                    }
                }
            }

            // Labels are resolved only after the walk, because a :GOTO may name a label on a later
            // line.
            PatchGoto();
            Block.ErrorStatementIndex = ErrorStatementIndex;
            if (ErrorStatementIndex >= 0) {
                Block.ErrorReason = ErrorReason;
                Block.ErrorAt = ErrorAt;
                Block.SetOuterSyntaxError();
                if (RegionScan) block.FixLocals();
            }
            else {
                //Implicit returns
                x1.Patch(0);
                // The last statement's exits were just patched to 0, and returns go there as well,
                // so both end at the end statement.
                ReturnTargetsBps.Patch(0);

                //Set test statement, returns or nulls
                TestBps.Patch(0);
                Block.TestStmt = TestBps.Replace(0, true, -1);

                //Return node list and children nodes
                Block.Nodes = Nodes.ToArray();
                // A node's depth is the sum of PopCount over the node and all its owners up to the
                // root. Example: the root has 0, a :FOR node 1, and a :SELECT node inside it 1, so
                // statements in the :SELECT have depth 2.
                for (int n = 0; n < Block.Nodes.Length; n++) {
                    Block.Nodes[n].Depth = 0;
                    for (int i = n; i >= 0; i = Block.Nodes[i].OwnerNode)
                        Block.Nodes[n].Depth += Block.Nodes[i].PopCount;
                }

                // Nested :DEF blocks index the same node tree as the root, because their
                // statements were stamped with root node numbers.
                foreach (CodeBlock f in Children) {
                    f.Nodes = Block.Nodes;  // Children use the nodelist of the root block
                }

                //Set target addresses for all jumps (to keep track of remove options when debugging)
                Set_Targets();
                // Codes queued for :ENDFOR, :ENDSELECT, :ENDTRY and resolved :GOTO lines are
                // attached only now, after every target is known.
                AttachPending();

                // Stops and Traces must be refreshed to target new properly
                if (ReapplyStopsAndTraces) {
                    ReapplyStopsAndTraces = false;
                    block.ApplyStopsAndTraces(null);
                }
                block.DoUpdateCodes = true;

                block.FixLocals();
            }
        }

        #endregion
#region Private Non-Static

        /// <summary>
        /// Create new Backpatchset.
        /// </summary>
        private BackPatchSet NewBPS(int head = 0) {
            // Every set shares Bps, so patching one writes into the same array that Set_Targets
            // reads.
            return new BackPatchSet(Bps, head);
        }

        private LeaveContext NewLeave(LeaveContext.Kind kind) {
            return new LeaveContext(Bps, kind);
        }

        /// <summary>
        /// Insert node in node list.
        /// </summary>
        private int New_Node(int xnodeOwner, FnNodeFlags fnNodeFlags, short pop = 0) {
            // The low four bits of the flags hold the node type and must not exceed 10. The new
            // index equals the node's list position, which the assert checks, and it becomes
            // CurrentNode. pop is stored as PopCount, which BuildStruct sums into Depth.
            System.Diagnostics.Debug.Assert(10 >= ((int)fnNodeFlags & 15));
            CurrentNode = NodeCount++;
            FnNode fn = new FnNode();
            Nodes.Add(fn);
            System.Diagnostics.Debug.Assert(Nodes.Count == NodeCount);

            fn.Flags = fnNodeFlags;
            fn.PopCount = pop;
            fn.OwnerNode = xnodeOwner;
            return CurrentNode;
        }

        /// <summary>
        /// Put index of current node on statement no xnode.
        /// </summary>
        private void Emit_Node_Index(int xnode) {
            // FirstStmt keeps the first statement stamped with this node. 0 means unset, which
            // works because the walk never stamps statement 0.
            Stmt.NodeIndex = xnode;
            FnNode n = Nodes[xnode];
            if (n.FirstStmt == 0)
                n.FirstStmt = CurrentStatementIndex;
        }

        /// <summary>
        /// Read next syntactic statement.
        /// </summary>
        private void Advance_to_Next() {
            // Moves to the next statement and classifies it, giving KW.EOF once past the end.
            // Cancellation is checked first, so an editor scan can stop between statements.
            if (IsColoringCancelled) throw new System.OperationCanceledException();
            CurrentKeywordArg = 0;
            if (++CurrentStatementIndex < StmtCount) {
                Stmt = Stmts[CurrentStatementIndex];
                SrcIndex = Stmt.SrcOffset;
                IsStopOrTrace = Stmt.IsStopOrTrace;
                int iKey;
                CurrentKeyword = ClassifyStmt(Src, SrcIndex, out CurrentKeywordArg, out iKey, IsStopOrTrace, KwStopTrace);
                if (RegionScan) { // scanning for editor
                    // report keyword errors as regions of the keyword itself
                    switch (CurrentKeyword) {
                    case KW.UNKNOWN:
                    case KW.NEEDARG:
                    case KW.NOARG:
                        // During an editor scan a bad keyword is reported as a region over the
                        // keyword text, from its colon to the end of its letters. Example: ":FOOO
                        // x" gives a region over ":FOOO", named by that text.
                        int ir = iKey + 1;
                        var k = LookupKw(Src, ref ir);
                        var r = new SynRegion() {
                            StartOffset = iKey,
                            EndOffset = ir,
                            Name = Src.Substring(iKey, ir - iKey)
                        };
                        switch (CurrentKeyword) {
                        case KW.UNKNOWN: Signal_Error(FnErr.Unrecognized, -1, r); CurrentKeyword = KW.APL; break;
                        case KW.NEEDARG: Signal_Error(FnErr.NeedArg, -1, r); CurrentKeyword = k; break; //Fake classification as k = CurrentKeyword but with CurrentKeywordArg == 0
                        case KW.NOARG: Signal_Error(FnErr.NoArg, -1, r); CurrentKeyword = k; break; //Fake classification as k  = CurrentKeyword
                        default: break;
                        }
                        break;
                    default: break;
                    }
                }

                // Inside :TRYALL, keywords flagged ITV_MT or NTA in Parser.kwtab are errors. Only
                // values below KW.NONE are used to index the table.
                if (TryAllDepth > 0 && CurrentKeyword < KW.NONE && (Parser.kwtab[(int)CurrentKeyword].flags & (KWF.ITV_MT | KWF.NTA)) != 0x0) {
                    Signal_Error(FnErr.NotInTryAll, 0);
                }

            }
            else CurrentKeyword = KW.EOF;
        }

        /// <summary>
        /// When we encounter something. If already in error mode, we can handle additional errors by just advancing to the next statement.
        /// </summary>
        private void Signal_Error(FnErr reason = FnErr.Unknown, int at = 0, SynRegion region = null) {
            // Records an error at the current statement, keeping the lowest statement index seen.
            // A negative at forces the new error to win by clearing the previous index, and is
            // then stored as 0. The message, with its %s and % placeholders removed, becomes the
            // region's error text. In editor scan mode it also advances, so the caller goes on
            // with the next statement; otherwise the set ErrorStatementIndex stops
            // Statement_Sequence.
            if (at < 0) { ErrorStatementIndex = -1; at = 0; }
            if (region != null) {
                region.Error = LookupMessage(reason).Replace("%s", "").Replace("%", "");
            }
            else if (RegionScan) {
                region = new SynRegion() { Error = LookupMessage(reason).Replace("%s", "").Replace("%", ""), StartOffset = SrcIndex, EndOffset = SrcIndex };
            }
            EndRegion(region, false);
            if (ErrorStatementIndex < 0 || CurrentStatementIndex < ErrorStatementIndex) {
                ErrorStatementIndex = CurrentStatementIndex;
                ErrorReason = reason;
                ErrorAt = at;
            }
            if (RegionScan) // scanning for editor
                Advance_to_Next();
        }

        /// <summary>
        /// Classify a statement as one of the CS keywords.
        /// </summary>
        internal static KW ClassifyStmt(BrideTo.Data.Chars src, int ic, out int iArg, out int iKey, bool isStopOrTrace = false, KW kwStopTrace = KW.APL) {
            // Classifies the statement at ic without changing any parser state. Empty and
            // comment-only statements become KW.EMPTY or KW.COMMENT, or kwStopTrace when they
            // carry a stop or trace. A letter-led name followed by ":" is KW.LABELED, with iArg
            // the absolute offset of the name. Anything else that does not start with ":" is
            // KW.APL with iArg -1.
            int i0 = ic;
            iArg = 0;
            iKey = -1;

            char ch = SkipWhiteRemarkCont(src, ref ic);
            switch (ch) {
            case '\0':
            case '\r':
            case '\n':
            case '⋄':
                return isStopOrTrace ? kwStopTrace : KW.EMPTY;
            case '⍝':
                return isStopOrTrace ? kwStopTrace : KW.COMMENT;
            case ':':
                iKey = ic;
                break;
            default:
                if (Parser.IsLet(ch)) {
                    int i1 = ic;
                    ic++;
                    while (Parser.IsID(src[ic])) ic++;
                    ch = src.SkipWhite(ref ic);
                    if (ch == ':') { //labeled
                        iArg = i1;
                        return KW.LABELED;
                    }
                }
                iArg = -1;
                return KW.APL;
            }

            // iKey holds the colon's offset. For an unknown keyword, iArg is the offset just past
            // its letters.
            ic++;
            var kw = LookupKw(src, ref ic);

            if (kw == KW.UNKNOWN) { iArg = ic - i0; return kw; }

            KWF flags = Parser.kwtab[(int)kw].flags;
            if ((flags & KWF.ICSONLY) != 0) return KW.ICSONLY;

            ch = SkipWhiteRemarkCont(src, ref ic);
            switch (ch) {
            case '\0':
            case '\r':
            case '\n':
            case '⋄':
            case '⍝':
                break;
            default:
                iArg = ic - i0;
                break;
            }

            // The keyword flags set the argument rule. INA requires an argument (none gives
            // NEEDARG), NXA accepts either case, and every other keyword refuses one (NOARG).
            // Example: ":IF x" at offset 100 has its argument at 104, so iArg is 4.
            if ((int)(KWF.INA & flags) != 0) {
                return iArg != 0 ? kw : KW.NEEDARG;
            }

            if ((int)(KWF.NXA & flags) != 0) {
                return kw;
            }

            return (iArg == 0) ? kw : KW.NOARG;
        }

        /// <summary>
        /// Skip whitespace, remark and continuation sequences.
        /// </summary>
        public static char SkipWhiteRemarkCont(BrideTo.Data.Chars src, ref int i) {
            // Moves i past white space, remarks and "&" continuations, and returns the first other
            // character with i left on it. A "&" that ScanAmp does not accept as a continuation is
            // returned as is.
            char ch = src[i];
            int d;
            for (; ; ) {
                if (BrideTo.Data.Chars.IsWhite(ch))
                    ch = src[++i]; // skip white
                else if (ch == '\u27C3') {
                    // Got a remark character
                    Parser.ScanRemark(src, ref i, out d, out _, null);
                    ch = src[i];
                    continue;
                }
                else if (ch == '&') {
                    // Got a &
                    int s = 0;
                    if (Parser.ScanAmp(src, ref i, ref s, null)) {
                        ch = src[i];
                        continue;
                    }
                    else return ch; // & but not an honest-to-badness continuation...
                }
                else return ch;
            }
        }


        /// <summary>
        /// Lookup current identifier as a keyword.
        /// </summary>
        internal static KW LookupKw(BrideTo.Data.Chars src, ref int ic) {
            // Collects the run of letters starting at ic, leaving ic just after it. The word is
            // looked up with KW.UNKNOWN as the fallback.
            char ch = src[ic];
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            while (Parser.IsLet(ch)) {
                sb.Append(ch);
                ch = src[++ic];
            }
            return Parser.LookupKW(sb.ToString(), KW.UNKNOWN);
        }

        /// <summary>
        /// Set the target address of all statements.
        /// </summary>
        private void Set_Targets() {
            // Reset Statement Target info
            for (int i = 0; i < StmtCount; i++) {
                // Fix counts are cleared first because the loops below recount them from scratch.
                var x = Stmts[i];
                x.FixAbove = 0;
                x.FixBelow = 0;
            }

            int i0c, i1c;
            Code.XStmt xsi;
            for (int i2 = 1; i2 < StmtCount; i2++) {
                xsi = Stmts[i2];
                // Slot 2*i+1 becomes Next and slot 2*i becomes NextFalse; a target equal to
                // StmtCount means the end statement and becomes 0. When slot 2*i+1 is -1 the
                // statement has a single exit taken from slot 2*i, and NextFalse becomes -1.
                // Example: slots 7 and -1 give Next 7 and NextFalse -1.
                i0c = Bps[2 * i2 + 1];
                if (i0c == StmtCount) i0c = 0;
                i1c = Bps[2 * i2];
                if (i1c == StmtCount) i1c = 0;

                if (i0c == -1) {
                    i0c = i1c;
                    i1c = -1;
                    FixupCount(i0c, i2);
                }
                else {
                    FixupCount(i0c, i2);
                    FixupCount(i1c, i2);
                }
                xsi.Next = i0c;
                xsi.NextFalse = i1c;
            }

            // The entry slot 2*StmtCount names the first executable statement, with flag bit
            // 0x40000000 masked off. Statement 0 jumps there, and that edge is counted like any
            // other.
            int i0 = Bps[2 * StmtCount] & ~0x40000000;
            Block.StartStmt = i0;
            Stmts[0].Next = i0;
            Stmts[0].NextFalse = -1;
            Block.StartCode = Stmts[i0].GetExecCode().Leader;
            FixupCount(i0, 0);

        }

        /// <summary>
        /// Increment step distance.
        /// </summary>
        private void FixupCount(int iTo, int iFrom) {
            // Counts one incoming edge on the target: from a lower statement index it is a
            // FixAbove, otherwise a FixBelow. Negative targets and the 0x60000000 marker are
            // skipped, and flag bit 0x40000000 is removed before indexing. Example: a jump from
            // statement 9 back to 3 adds to Stmts[3].FixBelow.
            if (0 <= iTo && iTo != 0x60000000) {
                iTo &= ~0x40000000;
                if (iFrom < iTo) IncrementFixAbove(Stmts[iTo]);
                else IncrementFixBelow(Stmts[iTo]);
            }
        }

        private void IncrementFixAbove(Code.XStmt stmt) {
            // The counts are ushort. Beyond 65535 incoming edges, TooManyFixes is signalled
            // instead of counting.
            if (stmt.FixAbove < ushort.MaxValue) ++stmt.FixAbove;
            else Signal_Error(FnErr.TooManyFixes);
        }

        private void IncrementFixBelow(Code.XStmt stmt) {
            if (stmt.FixBelow < ushort.MaxValue) ++stmt.FixBelow;
            else Signal_Error(FnErr.TooManyFixes);
        }

        /// <summary>
        /// Change flags on a node.
        /// </summary>
        private void Set_Node_Flags(int xnode, FnNodeFlags fnNodeFlagsOn, FnNodeFlags fnNodeFlagsOff) {
            FnNode fn = Nodes[xnode];
            // & binds tighter than |, so the off flags are cleared first and the on flags added
            // after. A flag in both sets therefore ends up on.
            fn.Flags = fnNodeFlagsOn | fn.Flags & ~fnNodeFlagsOff;
        }

        /// <summary>
        /// Label the catch statement of a :TRY construct.
        /// </summary>
        private void Set_Node_Catch(int xnodeTry, int xnodeTryEnd, int stmt) {
            // Gives stmt as the catch statement to nodes xnodeTry through xnodeTryEnd, which were
            // created in order while the protected part was parsed. Nodes that already have one
            // keep it. Inner constructs finish first, so their own catch statements stand.
            for (int xnode = xnodeTry; xnode <= xnodeTryEnd; xnode++) {
                FnNode fn = Nodes[xnode];
                if (fn.CatchStmt == 0)
                    fn.CatchStmt = stmt;
            }
        }

        /// <summary>
        /// Label the finally statement of a :TRY construct.
        /// </summary>
        private void Set_Node_Final(int xnode, int stmt) {
            Nodes[xnode].FinalStmt = stmt;
        }

        /// <summary>
        /// Store code that will be attached after some other code has been attached.
        /// </summary>
        /// <param name="iStmt">stmt (src) index</param>
        /// <param name="code">code</param>
        private void EmitPending(int iStmt, Code code) {
            // Queued codes must be persistent and not yet linked, since AttachPending chains them
            // through NextCode. The statement index is stored on the code for that grouping.
            System.Diagnostics.Debug.Assert(code.IsPersist);
            System.Diagnostics.Debug.Assert(code.NextCode == null);
            code.StmtIndex = iStmt;
            Pending.Add(code);
        }

        /// <summary>
        /// Attach pending codes to their leaders.
        /// </summary>
        private void AttachPending() {
            // Chains consecutive queued codes that share a statement index and attaches each chain
            // with one AttachCode call. Codes for the same statement that are not adjacent in the
            // queue are attached as separate chains. Pending is nulled afterwards, so EmitPending
            // must not run again until BuildStruct creates a new list.
            Code first = null;
            Code last = null;
            int previousSrcIndex = -1;

            foreach (Code code in Pending) {
                if (code.StmtIndex == previousSrcIndex) {
                    last.NextCode = code;
                    last = code;
                }
                else {
                    if (first != null) {
                        Block.AttachCode(previousSrcIndex, first, true, false);
                    }
                    first = last = code;
                    previousSrcIndex = code.StmtIndex;
                }
            }

            if (first != null)
                Block.AttachCode(previousSrcIndex, first, true, false);

            Pending = null;
        }

        /// <summary>
        /// Start a synatx region of interest. Does nothing if not doing editor scan
        /// </summary>
        private SynRegion StartRegion(bool titleStartsAtArgument = false) {
            // In editor scan mode, starts a region at the current statement's first non-blank
            // character and gives it a name; otherwise it returns null, which EndRegion ignores.
            // With titleStartsAtArgument the name is the keyword's argument up to the statement
            // end, e.g. the text after ":REGION". An empty argument falls back to the whole
            // statement.
            if (RegionScan) {
                int so = SrcIndex;
                Src.SkipWhite(ref so);
                string title = null;
                if (titleStartsAtArgument) {
                    // title runs from the keyword argument to the end of the statement
                    ClassifyStmt(Src, so, out int ch, out int ik);
                    if (ch > 0) {
                        int chp = so + ch;
                        int chv = chp;
                        Parser.ScanEOS(Src, ref chv, out _, out _, true);
                        title = Src.Substring(chp, chv - chp).Trim();
                    }
                }
                if (string.IsNullOrEmpty(title)) {
                    // use whole line as title
                    int chv = so;
                    Parser.ScanEOS(Src, ref chv, out _, out _, true);
                    title = Src.Substring(so, chv - so).Trim();
                }

                return new SynRegion() {
                    Name = title,
                    StartOffset = so
                };
            }
            return null;
        }

        /// <summary>
        /// End the current syntax region with any posible region starting within no maching endPrev.
        /// </summary>
        private void EndRegion(SynRegion region, bool prevStmt = false, bool push = true) {
            // Sets the region's end to the end of the current statement, or of the previous one
            // when prevStmt is set, so a clause region stops before the keyword that closed it.
            // With push, a non-empty region is added to Regions. A region that starts where the
            // last one did replaces it when the last had no error, and is dropped when it has no
            // error itself.
            if (region != null) {
                var s = CurrentStatementIndex;
                int ph = SrcIndex;
                if (prevStmt) {
                    // Override the end with previous statement source offset because we should not end up
                    // at the end of the like for e.g. ":IF x" but at the end of "x", except for the ":END"
                    // so we just intentionally avoid that from happening.
                    if (--s >= StmtCount) s = StmtCount - 1;
                    ph = Stmts[s].SrcOffset;
                }
                int ps = ph;
                Src.SkipWhite(ref ps);
                int pv = ps;
                Parser.ScanEOS(Src, ref pv, out int pc, out int pr, true);
                region.EndOffset = pv;

                // Dont start a new pending region with "empty" error e.g. of "else" or "end"
                if (push && region.EndOffset > region.StartOffset) {
                    if (Regions.Count > 0) {
                        var t = Regions.Last();
                        if (t.StartOffset == region.StartOffset) {
                            // If previous region was equal an empty error fix it with new error
                            if (string.IsNullOrEmpty(t.Error)) {
                                // Restore
                                Regions.RemoveAt(Regions.Count - 1);
                            }
                            else if (string.IsNullOrEmpty(region.Error)) {
                                // Redundant
                                return;
                            }
                        }
                    }
                    Regions.Add(region);
                }
            }
        }
        #endregion Private Non-Static

        #region Statements
        #region APL
        /// <summary>
        /// The basic step shape most simple statements use. All pending jumps land on this
        /// statement, and its own exit becomes pending for whatever follows.
        /// </summary>
        private void APL_Statement(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode) {
            System.Diagnostics.Debug.Assert(KW.APL == CurrentKeyword);
            entry_bps.Patch(CurrentStatementIndex);
            exit_bps.InsertU(CurrentStatementIndex);
            Emit_Node_Index(xnode);
            Advance_to_Next();
        }
        #endregion
        #region COLON
        [DevStatus(KW.COLON, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 7, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_COLON.cs")]
        private void Colon_Statement(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode) {
            // Wired exactly like an APL statement.
            Log.Assert(KW.COLON == CurrentKeyword, "Colon_Statement expected KW.COLON == CurrentKeyword");

            entry_bps.Patch(CurrentStatementIndex);
            exit_bps.InsertU(CurrentStatementIndex);
            Emit_Node_Index(xnode);
            Advance_to_Next();
        }
        #endregion
        #region Comments_and_Empty
        /// <summary>
        /// Consumes a run of empty and comment statements. Their exits are added to exit_bps
        /// without patching it, so pending jumps pass over these lines to the next real statement.
        /// Comment lines form a region only when at least two follow one another; an empty line
        /// closes the current region.
        /// </summary>
        private void Comments_and_Empty(BackPatchSet exit_bps, int xnode) {
            SynRegion region = null;
            int sephead = 0; // first comment statement of the current region
            int septail = 0; // last comment statement of the current region
            while (KW.EMPTY == CurrentKeyword || KW.COMMENT == CurrentKeyword) {
                var isComment = KW.COMMENT == CurrentKeyword;
                if (isComment && region == null) { sephead = CurrentStatementIndex; region = StartRegion(); }
                exit_bps.InsertU(CurrentStatementIndex);
                Emit_Node_Index(xnode);
                if (isComment) {
                    septail = CurrentStatementIndex;
                    EndRegion(region, false, false);
                }
                else if (region != null) {
                    if (septail > sephead) Regions.Add(region);
                    region = null;
                }
                Advance_to_Next();
            }
            if (region != null && septail > sephead) { // If a trailing region exists
                Regions.Add(region);
            }
        }
#endregion
#region CONTINUE
        [DevStatus(KW.CONTINUE, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 7, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_CONTINUE.cs")]
        private void Continue_Statement(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode, BackPatchSet bpsC) {
            System.Diagnostics.Debug.Assert(KW.CONTINUE == CurrentKeyword);
            // Sends control to the enclosing loop's continue target. Normally the pending entry
            // jumps move straight into the continue set, so the :CONTINUE line is never a step.
            // When it is stopped or traced, or is first in a :TRY body, the entry is patched onto
            // it and its own exit joins the continue set. Nothing is added to exit_bps, so the
            // statements after it are reached only by jumps.
            if (bpsC.IsActive()) {
                if (IsStopOrTrace || entry_bps == TryEntryBps)
                    entry_bps.Patch(CurrentStatementIndex);
                else
                    bpsC.MergeIn(entry_bps);
                bpsC.InsertU(CurrentStatementIndex);
            }
            else
                Signal_Error(FnErr.BadContinue);

            Emit_Node_Index(xnode);
            Advance_to_Next();
        }
#endregion
#region CONTINUEIF
        [DevStatus(KW.CONTINUEIF, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 8, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_CONTINUEIF.cs")]
        private void ContinueIf_Statement(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode, BackPatchSet bpsC) {
            System.Diagnostics.Debug.Assert(KW.CONTINUEIF == CurrentKeyword);

            // The true exit goes to the continue target and the false exit falls on. The statement
            // gets its own two-target node, owned by the current node.
            entry_bps.Patch(CurrentStatementIndex);
            if (bpsC.IsActive()) {
                bpsC.InsertT(CurrentStatementIndex);
                exit_bps.InsertF(CurrentStatementIndex);
            }
            else
                Signal_Error(FnErr.BadContinue);

            Emit_Node_Index(New_Node(xnode, FnNodeFlags.nfBranchFromOwner | FnNodeFlags.nfTwoTargets | FnNodeFlags.ntFor | FnNodeFlags.ntTry | FnNodeFlags.ntFinal));
            Advance_to_Next();
        }
#endregion
#region Debug
        [DevStatus(KW.DEBUG, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 8, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_Debug.cs")]
        [DevStatus(KW.TRACE, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 9, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_Debug.cs")]
        [DevStatus(KW.ASSERT, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 10, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_Debug.cs")]
        private void Debug_Statement(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode) {
            // Entered only in debug mode or when stopped or traced. Otherwise pending jumps merge
            // past it into exit_bps together with its own exit, so the line is skipped.
            System.Diagnostics.Debug.Assert(
                          (KW.DEBUG == CurrentKeyword) ||
                          (KW.TRACE == CurrentKeyword) ||
              (KW.ASSERT == CurrentKeyword)
            );

            // Executed if not IS_TRACE
            if (this.Apl.IsDebug || IsStopOrTrace) {
                entry_bps.Patch(CurrentStatementIndex);
                exit_bps.InsertU(CurrentStatementIndex);
            }
            else {
                exit_bps.MergeIn(entry_bps);
                exit_bps.InsertU(CurrentStatementIndex);
            }

            Emit_Node_Index(xnode);
            Advance_to_Next();
        }
#endregion
#region DEF
        [DevStatus(KW.DEF, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 8, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_DEF.cs")]
        [DevStatus(KW.ENDDEF, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 9, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_DEF.cs")]
        private void Def_Construct(int xnodeParent) {
            // Parses a nested :DEF or :CLASS up to :ENDDEF or :END as a child block that shares
            // the parent's statements. It needs a block with locals, an owner node with no type
            // bits, and a statement that starts its line. Block, ReturnTargetsBps, TestBps and
            // GotoStmts switch to the child and are restored in finally, even on an early return.
            // No parent jump is patched here, and Statement_Sequence keeps its pending set, so the
            // parent's flow skips the whole body.
            System.Diagnostics.Debug.Assert((KW.DEF == CurrentKeyword) || (KW.CLASS == CurrentKeyword));
            SynRegion region = StartRegion();

            if (Block.LocalsList == null) {
                Signal_Error(FnErr.DefExpr);
            }

            if ((Nodes[xnodeParent].Flags & FnNodeFlags.nfTypeMask) != 0) {
                Signal_Error(FnErr.DefScope);
            }

            if (Stmts[CurrentStatementIndex].LineNo < 0) {
                Signal_Error(FnErr.DefFirst);
            }

            int entryStmtIndex = CurrentStatementIndex;

            BackPatchSet x0 = NewBPS();
            BackPatchSet x1 = NewBPS();
            BackPatchSet x2 = NewBPS();
            LeaveContext leave_context = new LeaveContext(Bps, LeaveContext.Kind.NONE);

            CodeBlock savBlock = Block;
            BackPatchSet savRetTargets = ReturnTargetsBps;
            BackPatchSet savTestBps = TestBps;
            List<GotoStmt> savGotoStmts = GotoStmts;
            try {
                Block = Block.CreateChildBlock();
                ReturnTargetsBps = NewBPS();
                TestBps = NewBPS();
                GotoStmts = null;

                int newnode = New_Node(xnodeParent, FnNodeFlags.nfNoBranchToParent);

                Emit_Node_Index(newnode);
                // The :DEF line is replaced by an XStmtEndFunc that becomes the child's head. If
                // the old statement carried a stop or trace, stops are reapplied at the end of
                // BuildStruct.
                Stmt = Stmts[entryStmtIndex] = new Code.XStmtEndFunc(Stmt, Block);
                if ((Stmt.Flags & (FnStmtFlags.Stop | FnStmtFlags.Trace)) != 0)
                    ReapplyStopsAndTraces = true;

                Block.HeadStmt = entryStmtIndex;
                Block.HeadLine = Block.StmtToLine(entryStmtIndex);

                try  //parse function header
                {
                    int isrc = SrcIndex;
                    int nsrc;
                    Block.ParseFuncHeader(Src, ref isrc, out nsrc);
                }
                catch (BrideTo.Data.OuterSyntaxError ex) {
                    Signal_Error((FnErr)ex.FnErr, 0);
                }
                catch (BrideTo.Data.AplError) {
                    Signal_Error(FnErr.BadDef);
                }

                // As in BuildStruct, the head acts as the child's entry pseudo-statement. The
                // body's first statement is patched into its false slot, which is read back below
                // as StartStmt.
                x0.InsertF(entryStmtIndex);
                TestBps.InsertT(entryStmtIndex);
                Advance_to_Next();
                Statement_Sequence(x0, x1, newnode, x2, leave_context);

                if (CurrentKeyword != KW.ENDDEF && CurrentKeyword != KW.END) {
                    Signal_Error(FnErr.NoEndDef, 0, region);
                    return;
                }

                EndRegion(region);
                Block.TailStmt = CurrentStatementIndex;
                Block.TailLine = Block.StmtToLine(CurrentStatementIndex);

                // Advance to next statement. Current statement is :ENDDEF or :END
                if (IsStopOrTrace) {
                    x1.Patch(CurrentStatementIndex);    // test
                }
                else {
                    x1.Patch(entryStmtIndex);    // test
                }
                // Body fall-through goes to the head, or to :ENDDEF when that line is stopped or
                // traced. Returns and the test chain also end at the head.
                ReturnTargetsBps.Patch(entryStmtIndex);
                TestBps.Patch(entryStmtIndex);

                // The :ENDDEF line's own exit also goes to the head, so reaching it ends the
                // child.
                BackPatchSet x3 = NewBPS();
                x3.InsertU(CurrentStatementIndex); //Always stop at :ENDDEF or :END

                x3.Patch(entryStmtIndex);
                Emit_Node_Index(newnode);
                Advance_to_Next();          // move to next statement

                // The child's :GOTO statements are resolved against the child's locals. An
                // unresolved one ends the construct here.
                if (!PatchGoto())
                    return;

                Block.TestStmt = TestBps.Replace(entryStmtIndex, true, -1) & ~0x40000000;
                if (Block.TestStmt == entryStmtIndex) Block.TestStmt = 0;

                int i7 = Bps[2 * entryStmtIndex] & ~0x40000000;
                Block.StartStmt = i7;
                Block.StartCode = Stmts[i7].GetExecCode().Leader;
                Stmts[entryStmtIndex].Next = i7;
                Stmts[entryStmtIndex].NextFalse = -1; //no jump, just return

                //Implicitly connect the DEF parent symbol and DEF child symbol
                Block.FixLocals();
                Children.Add(Block);
                // The child is registered as a local of the parent under its name, holding a
                // SymDefFuncConst. A name clash gives DupLocal.
                if (!savBlock.AddLocal(Block.BlockName, new SymDefFuncConst(Block.BlockName, Block))) {
                    Signal_Error(FnErr.DupLocal);
                    return;
                }
            }
            finally {
                Block = savBlock;
                ReturnTargetsBps = savRetTargets;
                TestBps = savTestBps;
                GotoStmts = savGotoStmts;
            }
        } //End Construct
#endregion
#region Extension
        [DevStatus(KW.AND, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 15, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_Extension.cs")]
        [DevStatus(KW.ANDIF, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 16, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_Extension.cs")]
        [DevStatus(KW.OR, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 17, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_Extension.cs")]
        [DevStatus(KW.ORIF, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 18, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_Extension.cs")]
        [DevStatus(KW.EX, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 19, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_Extension.cs")]
        private void Condition_Extension(int i0, BackPatchSet false_bps, BackPatchSet true_bps, int xnode) {
            // Wires the condition statement i0 and any following :AND/:ANDIF, :OR/:ORIF and :EX
            // lines into one condition. On return, false_bps holds every exit meaning the whole
            // condition is false and true_bps every exit meaning it is true. Example: ":IF a" then
            // ":AND b" leaves both false exits in false_bps, patches the :IF true exit onto :AND,
            // and leaves the :AND true exit in true_bps.
            false_bps.InsertF(i0);
            true_bps.InsertT(i0);
            // detect if syntax error :AND or :OR is used in same sequence
            int i3 = CurrentStatementIndex;
            // Lookahead that skips blank and comment lines. The first extension kind seen sets the
            // mode. :EX lines are recorded in nextExt and extend nextEx without setting a mode.
            ExtMode extensionMode = ExtMode.none;
            int nextExt = 0;
            var t = true;
            var nextEx = i3;
            while (t && (i3 < Stmts.Length)) {
                var stmt = Stmts[i3];
                switch (ClassifyStmt(Src, stmt.SrcOffset, out _, out _)) {
                case KW.EMPTY:
                case KW.COMMENT: break;
                case KW.ANDIF:
                case KW.AND: if (extensionMode == ExtMode.none) extensionMode = ExtMode.and; nextEx = i3; break;
                case KW.ORIF:
                case KW.OR: if (extensionMode == ExtMode.none) extensionMode = ExtMode.or; nextEx = i3; break;
                case KW.EX: if (nextExt == 0) nextExt = i3; nextEx = i3; break;
                default: if (extensionMode == ExtMode.none) extensionMode = ExtMode.other; t = false; break;
                }
                ++i3;
            }

            // With no :AND/:OR, the condition is just i0. A stray :EX is reported on its own line
            // by moving CurrentStatementIndex onto it.
            if (extensionMode == ExtMode.none || extensionMode == ExtMode.other) {
                if (nextExt != 0) {
                    CurrentStatementIndex = nextExt;
                    Signal_Error(FnErr.ExNeedAndOr);
                }
                return;
            }

            // While the chain is walked, a stopped or traced blank or comment line classifies as
            // KW.EX and becomes a step on the current path. KwStopTrace is restored before
            // advancing past nextEx, so the statement after the chain is classified normally; the
            // finally restores it on every exit.
            var ks = KwStopTrace;
            try {
                KwStopTrace = KW.EX;
                System.Diagnostics.Debug.Assert(extensionMode == ExtMode.and || extensionMode == ExtMode.or);
                BackPatchSet empty_bps = NewBPS();
                nextExt = 0;
                while (CurrentStatementIndex <= nextEx) {
                    // Blank and comment lines in the chain leave their exits in empty_bps. The
                    // next member merges them into the path it continues.
                    Comments_and_Empty(empty_bps, xnode);

                    switch (CurrentKeyword) {
                    case KW.ANDIF:
                    case KW.AND:
                        nextExt = 0;
                        if (extensionMode == ExtMode.or) {
                            Signal_Error(FnErr.AndOrMix);
                            return;
                        }
                        // An :AND is reached only when everything so far was true: pending true
                        // exits are patched onto it, and its false exit joins the others.
                        true_bps.MergeIn(empty_bps);
                        empty_bps.Empty();
                        true_bps.Patch(CurrentStatementIndex);
                        true_bps.Empty();
                        false_bps.InsertF(CurrentStatementIndex);
                        true_bps.InsertT(CurrentStatementIndex);
                        break;

                    case KW.ORIF:
                    case KW.OR:
                        nextExt = 0;
                        if (extensionMode == ExtMode.and) {
                            Signal_Error(FnErr.AndOrMix);
                            return;
                        }
                        // An :OR is reached only when everything so far was false: pending false
                        // exits are patched onto it, and its true exit joins the other true exits.
                        false_bps.MergeIn(empty_bps);
                        empty_bps.Empty();
                        false_bps.Patch(CurrentStatementIndex);
                        false_bps.Empty();
                        false_bps.InsertF(CurrentStatementIndex);
                        true_bps.InsertT(CurrentStatementIndex);
                        break;

                    // An :EX is an unconditional step on the continuing path: true for :AND
                    // chains, false for :OR chains. nextExt remembers the first :EX not yet
                    // followed by an :AND/:OR member.
                    case KW.EX:
                        if (nextExt == 0) nextExt = CurrentStatementIndex;
                        if (extensionMode == ExtMode.and) {
                            true_bps.MergeIn(empty_bps);
                            empty_bps.Empty();
                            true_bps.Patch(CurrentStatementIndex);
                            true_bps.Empty();
                            true_bps.InsertU(CurrentStatementIndex); // Always stop at :EX
                        }
                        else {
                            false_bps.MergeIn(empty_bps);
                            empty_bps.Empty();
                            false_bps.Patch(CurrentStatementIndex);
                            false_bps.Empty();
                            false_bps.InsertU(CurrentStatementIndex); // Always stop at :EX
                        }
                        break;

                    default: throw new BrideTo.Data.SystemError($"Condition_Extension unexpected CurrentKeyword={CurrentKeyword}");
                    }

                    Emit_Node_Index(xnode);
                    if (CurrentStatementIndex == nextEx) KwStopTrace = ks;
                    Advance_to_Next();
                }
                // A chain that ends with :EX has no condition after it, so the error is put on
                // that :EX.
                if (nextExt != 0) {
                    CurrentStatementIndex = nextExt;
                    Signal_Error(extensionMode == ExtMode.and ? FnErr.ExNeedAnd : FnErr.ExNeedOr);
                    return;
                }

                true_bps.MergeIn(empty_bps);
            }
            finally { KwStopTrace = ks; }
        }
#endregion
#region For
        [DevStatus(KW.FOR, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 7, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_FOR.cs")]
        [DevStatus(KW.FOREACH, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 8, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_FOR.cs")]
        [DevStatus(KW.IN, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 9, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_FOR.cs")]
        [DevStatus(KW.ENDFOR, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 10, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_FOR.cs")]
        [DevStatus(KW.ENDFOREACH, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 11, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_FOR.cs")]
        private void For_Construct(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode) {
            // Wires :FOR or :FOREACH up to its end. Flow from before the loop enters the :FOR
            // line, whose false exit leaves and whose true exit runs the body. The end line gets
            // an XCSFOREND or XCSFOREACHEND queued. Its true exit goes back to the first body
            // statement (the target of the :FOR true exit) and its false exit leaves. Body
            // fall-through and :CONTINUE go to the end line, and :LEAVE exits join exit_bps.
            SynRegion region = StartRegion();
            bool isFor = KW.FOR == CurrentKeyword;
            System.Diagnostics.Debug.Assert(isFor || (KW.FOREACH == CurrentKeyword));
            int entry_stmtidx = CurrentStatementIndex;
            int for_stmtidx = CurrentStatementIndex;
            entry_bps.Patch(CurrentStatementIndex);

            BackPatchSet x0 = NewBPS();
            BackPatchSet x1 = NewBPS();
            BackPatchSet x2 = NewBPS();
            LeaveContext leave_context = NewLeave(LeaveContext.Kind.FOR);

            exit_bps.InsertF(CurrentStatementIndex);
            x0.InsertT(CurrentStatementIndex);

            xnode = New_Node(xnode, FnNodeFlags.nfBranchFromOwner | FnNodeFlags.nfBranchFirstOnly | FnNodeFlags.ntFor, 1);

            Emit_Node_Index(xnode);
            Advance_to_Next();
            Statement_Sequence(x0, x1, xnode, x2, leave_context);

            if (CurrentKeyword == KW.END || CurrentKeyword == KW.ENDFOR ||
              (!isFor && CurrentKeyword == KW.ENDFOREACH)) {
                EndRegion(region);
                // flow_end, the statement before the end line, bounds the frame-check hint set on
                // the loop's exits. That range runs from the statement after :FOR.
                var flow_end = CurrentStatementIndex - 1;
                Code c0;
                if (!isFor) c0 = new Code.XCSFOREACHEND();
                else c0 = new Code.XCSFOREND();
                EmitPending(CurrentStatementIndex, c0);

                Emit_Node_Index(xnode);

                x1.Patch(CurrentStatementIndex);
                x2.Patch(CurrentStatementIndex);
                x0.Empty();
                x0.InsertT(CurrentStatementIndex);

                int xt = x0.GetTarget(for_stmtidx, true);

                x0.Patch(xt);     // test

                exit_bps.InsertF(CurrentStatementIndex);
                Advance_to_Next();          //no bps for next                    
                exit_bps.MergeIn(leave_context.GetBps());
                exit_bps.SetFrameCheckHint(entry_stmtidx + 1, flow_end);
            }
            else Signal_Error(isFor ? FnErr.NoEndFor : FnErr.NoEndForeach, entry_stmtidx, region);
        }
#endregion
#region GOTO
        [DevStatus(KW.GOTO, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 15, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_GOTO.cs")]
        private void Goto_Statement(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode) {
            System.Diagnostics.Debug.Assert(KW.GOTO == CurrentKeyword);
            // Records the label name for PatchGoto and wires the line as a normal step. The jump
            // code itself is queued by PatchGoto once the label's line is known. The name must
            // start with a letter.
            int ic = Src.SkipWhite(SrcIndex + CurrentKeywordArg);
            string name = Parser.ScanID(Src, ref ic);
            if (name.Length == 0 || !Parser.IsLet(name[0])) {
                Signal_Error(FnErr.BadLabel);
            }
            else {
                if (GotoStmts == null) {
                    GotoStmts = new System.Collections.Generic.List<GotoStmt>();
                }
                GotoStmts.Add(new GotoStmt(name, CurrentStatementIndex));
                entry_bps.Patch(CurrentStatementIndex);
                exit_bps.InsertU(CurrentStatementIndex);
                Emit_Node_Index(xnode);
                Advance_to_Next();

                char ch = Src.SkipWhite(ref ic);
                if ((ch == '\0') || (ch == '⍝') || (ch == '\r') || (ch == '\n') || (ch == '⋄')) {
                }
                else Signal_Error(FnErr.BadLabel);
            }
        }

        /// <summary>
        /// Resolves each recorded :GOTO by finding a local with the same name that IsInitLabel. Its
        /// value, a line number, is converted to a statement index, and an XCONTP to it is queued
        /// on the :GOTO line. The first name not found signals NotLabel at its :GOTO, unless an
        /// earlier error exists, and returns false; later gotos stay unresolved.
        /// </summary>
        private bool PatchGoto() {
            if (GotoStmts != null) {
                foreach (GotoStmt gotoStmt in GotoStmts) {
                    bool notFound = true;
                    Sym sym = this.Apl.SymTab[gotoStmt.Name];
                    string name = sym.Name;
                    foreach (Sym lab in Block.LocalsList ?? new List<Sym>()) {
                        if ((lab.Name == name) && lab.IsInitLabel) {
                            int lin = lab.GetAval(this.Apl).GetInt();
                            int ist = Block.LineToStmt(lin);

                            Stmts[gotoStmt.StmtIndex].Next = ist;
                            EmitPending(gotoStmt.StmtIndex, new Code.XCONTP(ist, gotoStmt.StmtIndex));
                            notFound = false;
                            break;
                        }
                    }
                    if (notFound) {
                        if (ErrorStatementIndex < 0) {
                            int s = CurrentStatementIndex;
                            CurrentStatementIndex = gotoStmt.StmtIndex;
                            Signal_Error(FnErr.NotLabel);
                            CurrentStatementIndex = s;
                        }
                        return false;
                    }
                }
            }
            return true;
        }
#endregion
#region IF
        [DevStatus(KW.IF, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 7, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_IF.cs")]
        [DevStatus(KW.ELSE, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 8, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_IF.cs")]
        [DevStatus(KW.ELSEIF, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 9, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_IF.cs")]
        [DevStatus(KW.ENDIF, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 10, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_IF.cs")]
        private void If_Construct(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode, BackPatchSet continue_bps, LeaveContext leaveContext) {
            // Wires :IF with optional :ELSEIF, :ELSE and :END. x0 collects true exits, which enter
            // each branch body. x1 collects false exits, which move on to the next :ELSEIF, the
            // :ELSE body, or exit_bps. Each body's fall-through goes straight into exit_bps, so a
            // finished branch skips the remaining clauses. ifctxt covers the whole construct; each
            // clause's region ends at the statement before the next keyword.
            System.Diagnostics.Debug.Assert(KW.IF == CurrentKeyword);
            SynRegion ifctxt = StartRegion();

            int entry_stmtidx = CurrentStatementIndex;
            entry_bps.Patch(entry_stmtidx);

            Emit_Node_Index(xnode);
            Advance_to_Next();          // to next syntactic statement
            SynRegion region = StartRegion();

            BackPatchSet x0 = NewBPS();
            BackPatchSet x1 = NewBPS();
            Condition_Extension(entry_stmtidx, x1, x0, xnode);
            Statement_Sequence(x0, exit_bps, xnode, continue_bps, leaveContext);
            EndRegion(region, true);

            // Each :ELSEIF is reached by the previous condition's false exits and starts fresh
            // sets for its own condition.
            while (KW.ELSEIF == CurrentKeyword) {
                region = StartRegion();
                int elseif_stmtidx = CurrentStatementIndex;
                x1.Patch(elseif_stmtidx);
                Emit_Node_Index(xnode);
                Advance_to_Next();
                x0.Empty(); x1.Empty();
                Condition_Extension(elseif_stmtidx, x1, x0, xnode);
                Statement_Sequence(x0, exit_bps, xnode, continue_bps, leaveContext); 	// Branch true; Branch false
                EndRegion(region, true);
            }

            if (KW.ELSE == CurrentKeyword) {
                region = StartRegion();
                // :ELSE itself is not entered: its exit joins the false set, whose jumps land on
                // the first else statement. A stopped or traced :ELSE uses FlowThrough instead.
                if (IsStopOrTrace) x1.FlowThrough(CurrentStatementIndex);
                else x1.InsertU(CurrentStatementIndex);
                Emit_Node_Index(xnode);
                Advance_to_Next();
                Statement_Sequence(x1, exit_bps, xnode, continue_bps, leaveContext);
                EndRegion(region, true);
            }
            else {
                exit_bps.MergeIn(x1);
            }

            // Like :ELSE, the :END line joins the exits rather than being entered, unless it is
            // stopped or traced.
            if (CurrentKeyword == KW.END || CurrentKeyword == KW.ENDIF) {
                EndRegion(ifctxt);
                if (IsStopOrTrace) exit_bps.FlowThrough(CurrentStatementIndex);
                else exit_bps.InsertU(CurrentStatementIndex);
                Emit_Node_Index(xnode);
                Advance_to_Next();
            }
            else Signal_Error(FnErr.NoEndIf, entry_stmtidx, ifctxt);
        }
#endregion
#region IFDEBUG
        [DevStatus(KW.IFDEBUG, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 8, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_IFDEBUG.cs")]
        [DevStatus(KW.ELSE, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 9, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_IFDEBUG.cs")]
        [DevStatus(KW.ENDIFDEBUG, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 10, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_IFDEBUG.cs")]
        private void Ifdebug_Construct(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode, BackPatchSet continue_bps, LeaveContext leaveContext) {
            // Apl.IsDebug decides at parse time which part normal flow enters: x0 is the debug
            // body and x1 the :ELSE part. In debug mode with an argument, the line is entered so
            // its condition runs. Otherwise pending jumps go straight into the chosen part, unless
            // the line is stopped or traced. Condition_Extension then adds the line's own exits,
            // and the rest follows the :IF pattern.
            System.Diagnostics.Debug.Assert(KW.IFDEBUG == CurrentKeyword);

            int i0 = CurrentStatementIndex;

            BackPatchSet x0 = NewBPS(); //debugging
            BackPatchSet x1 = NewBPS(); //not debugging

            // This is to aid a reexecution when debugging
            if (this.Apl.IsDebug) {
                if (CurrentKeywordArg > 0) entry_bps.Patch(i0);//Fake impossible stop
                else {
                    if (IsStopOrTrace) entry_bps.Patch(i0); //For variable expressions we need the stepper to stop here
                    else x0.MergeIn(entry_bps);  //Non-stopping
                }
            }
            else {
                if (IsStopOrTrace) entry_bps.Patch(i0); //For variable expressions we need the stepper to stop here
                else x1.MergeIn(entry_bps); //Non-stopping
            }

            Emit_Node_Index(xnode);
            Advance_to_Next();          // to next syntactic statement
            Condition_Extension(i0, x1, x0, xnode);
            Statement_Sequence(x0, exit_bps, xnode, continue_bps, leaveContext);

            if (KW.ELSE == CurrentKeyword) { // there is debugging code
                if (IsStopOrTrace) x1.FlowThrough(CurrentStatementIndex);
                else x1.InsertU(CurrentStatementIndex);
                Emit_Node_Index(xnode);
                Advance_to_Next();
                Statement_Sequence(x1, exit_bps, xnode, continue_bps, leaveContext);
            }
            else {
                exit_bps.MergeIn(x1);
            }

            if (CurrentKeyword == KW.END || CurrentKeyword == KW.ENDIF || CurrentKeyword == KW.ENDIFDEBUG) {
                if (IsStopOrTrace) exit_bps.FlowThrough(CurrentStatementIndex);
                else exit_bps.InsertU(CurrentStatementIndex);
                Emit_Node_Index(xnode);
                Advance_to_Next();
            }
            else Signal_Error(FnErr.NoEndIfDebug, i0);
        }
#endregion
#region IFTEST
        [DevStatus(KW.IFTEST, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 8, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_IFTEST.cs")]
        [DevStatus(KW.ENDIFTEST, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 9, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_IFTEST.cs")]
        private void Iftest_Construct(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode, BackPatchSet continue_bps, LeaveContext leaveContext) {
            System.Diagnostics.Debug.Assert(KW.IFTEST == CurrentKeyword);

            // Same shape as Ifdebug_Construct, chosen by Apl.IsTest, without the stop or trace
            // handling on the :IFTEST or :ELSE lines.
            int entry_stmtidx = CurrentStatementIndex;

            BackPatchSet x0 = NewBPS();
            BackPatchSet x1 = NewBPS();
            if (this.Apl.IsTest) {
                if (CurrentKeywordArg > 0) entry_bps.Patch(entry_stmtidx); //Fake impossible stop
                else x0.MergeIn(entry_bps);
            }
            else {
                x1.MergeIn(entry_bps);
            }

            Emit_Node_Index(xnode);
            Advance_to_Next();          // to next syntactic statement

            Condition_Extension(entry_stmtidx, x1, x0, xnode);
            Statement_Sequence(x0, exit_bps, xnode, continue_bps, leaveContext);

            if (KW.ELSE == CurrentKeyword) { // there is non-test code
                x1.InsertU(CurrentStatementIndex);
                Emit_Node_Index(xnode);
                Advance_to_Next();
                Statement_Sequence(x1, exit_bps, xnode, continue_bps, leaveContext);
            }
            else {
                exit_bps.MergeIn(x1);
            }

            if (CurrentKeyword == KW.END || CurrentKeyword == KW.ENDIF || CurrentKeyword == KW.ENDIFTEST) {
                exit_bps.InsertU(CurrentStatementIndex);
                Emit_Node_Index(xnode);
                Advance_to_Next();
            }
            else Signal_Error(FnErr.NoEndIfTest, entry_stmtidx);
        }
#endregion
#region LABELED
        private void Labeled_Statement(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode) {
            // Registers the label at the statement's line number and wires the line as a normal
            // step. Labels are refused in blocks without locals and inside :TEST. A duplicate of
            // another label or local gives DupLabel, and the line is left unwired. Here
            // CurrentKeywordArg is the absolute offset of the name, as set by ClassifyStmt.
            System.Diagnostics.Debug.Assert(KW.LABELED == CurrentKeyword);
            if (Block.LocalsList == null) {
                Signal_Error(FnErr.LabExpr);
            }
            else if (TestDepth > 0) {
                Signal_Error(FnErr.NoLabelInTest);
            }
            else {
                if (CurrentKeywordArg >= 0) {
                    int ic = CurrentKeywordArg;
                    Sym sym = this.Apl.SymTab[Parser.ScanID(Src, ref ic)];
                    if (!Block.AddLabel(sym, Stmt.LineNo)) {
                        Signal_Error(FnErr.DupLabel);
                        return;
                    }
                }
                entry_bps.Patch(CurrentStatementIndex);
                exit_bps.InsertU(CurrentStatementIndex);
                Emit_Node_Index(xnode);
                Advance_to_Next();
            }
        }
#endregion
#region LEAVE
        [DevStatus(KW.LEAVE, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 7, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_LEAVE.cs")]
        private void Leave_Statement(BackPatchSet entry_bps, int xnode, LeaveContext leaveContext) {
            System.Diagnostics.Debug.Assert(KW.LEAVE == CurrentKeyword);
            // Sends control to the loop exit collected in the leave context. In a non-:FOR loop
            // the line is bypassed like :CONTINUE, unless it is stopped, traced or first in a :TRY
            // body. In a :FOR loop the line is always entered. Nothing is added to exit_bps.
            switch (leaveContext.GetKind()) {
            case LeaveContext.Kind.NOT_FOR:
                BackPatchSet x0 = leaveContext.GetBps();
                if (IsStopOrTrace || entry_bps == TryEntryBps) entry_bps.Patch(CurrentStatementIndex);
                else x0.MergeIn(entry_bps);
                x0.InsertU(CurrentStatementIndex);
                break;
            case LeaveContext.Kind.FOR:
                entry_bps.Patch(CurrentStatementIndex);
                leaveContext.GetBps().InsertU(CurrentStatementIndex);
                break;
            case LeaveContext.Kind.NONE:
                Signal_Error(FnErr.BadLeave);
                break;
            default:
                System.Diagnostics.Debug.Assert(false);
                break;
            }
            Emit_Node_Index(xnode);
            Advance_to_Next();
        }
#endregion
#region LEAVEIF
        [DevStatus(KW.LEAVEIF, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 9, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_LEAVEIF.cs")]
        private void LeaveIf_Statement(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode, LeaveContext leaveContext) {
            System.Diagnostics.Debug.Assert(KW.LEAVEIF == CurrentKeyword);
            // The true exit leaves the loop and the false exit falls on. Outside a loop BadLeave
            // is signalled, but the line is still entered.
            entry_bps.Patch(CurrentStatementIndex);

            switch (leaveContext.GetKind()) {
            case LeaveContext.Kind.NONE:
                Signal_Error(FnErr.BadLeave);
                break;
            case LeaveContext.Kind.NOT_FOR:
            case LeaveContext.Kind.FOR:
                leaveContext.GetBps().InsertT(CurrentStatementIndex);
                exit_bps.InsertF(CurrentStatementIndex);
                break;
            default:
                throw new BrideTo.Data.SystemError("LeaveIf_Statement unexpected leaveContext kind");
            }
            Emit_Node_Index(New_Node(xnode, FnNodeFlags.nfBranchFromOwner | FnNodeFlags.nfTwoTargets | FnNodeFlags.ntFor | FnNodeFlags.ntTry | FnNodeFlags.ntFinal));
            Advance_to_Next();
        }
#endregion
#region PASSTHRU
        [DevStatus(KW.PASSTHRU, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 13, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_PASSTHRU.cs")]
        private void Passthru_Statement(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode) {
            System.Diagnostics.Debug.Assert(KW.PASSTHRU == CurrentKeyword);
            // Replaces each name after the keyword, in place in LocalsList, with a SymPassthru
            // wrapper. Each name must already be local and not yet wrapped. The first bad name
            // stops the scan with an error. MoreOnLine shares the cursor i and moves it past white
            // space each time it is asked.
            int i = SrcIndex + CurrentKeywordArg;
            if (CurrentKeywordArg > 0) {
                for (; i > 0 && MoreOnLine(); i = Src.SkipWhite(i)) {
                    string name = Parser.ScanID(Src, ref i);

                    if (name.Length > 0) {
                        Sym sym = null;
                        for (int n = 0; n < Block.LocalsList.Count; n++) {
                            Sym t = Block.LocalsList[n];
                            if (t.Name == name) {
                                sym = t;
                                break;
                            }
                        }
                        if (sym == null) {
                            Signal_Error(FnErr.PtNotLocal);
                            break;
                        }
                        else if (sym is SymPassthru) {
                            Signal_Error(FnErr.PtDupName);
                            break;
                        }
                        else {
                            Block.LocalsList[Block.LocalsList.IndexOf(sym)] = new SymPassthru(sym);
                        }
                    }
                    else if (MoreOnLine()) {
                        Signal_Error(FnErr.PtBadName);
                        break;
                    }
                }
            }
            entry_bps.Patch(CurrentStatementIndex);
            exit_bps.InsertU(CurrentStatementIndex);
            Emit_Node_Index(xnode);
            Advance_to_Next();

            // local name for inclusion as passthru local
            bool MoreOnLine() {
                i = Src.SkipWhite(i);
                return Src[i] != 0 && Src[i] != '\r' && Src[i] != '\n';
            }
        }
#endregion
#region REGION
        [DevStatus(KW.REGION, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 7, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_REGION.cs")]
        [DevStatus(KW.ENDREGION, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 8, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_REGION.cs")]
        private void Region_Construct(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode, BackPatchSet continue_bps, LeaveContext leaveContext) {
            System.Diagnostics.Debug.Assert(KW.REGION == CurrentKeyword);
            // The region's title is the :REGION argument. The :REGION line is not entered: its
            // exit joins the pending entry set, which the first inner statement patches. The inner
            // sequence shares the outer continue and leave contexts, so a region does not change
            // what :LEAVE or :CONTINUE do. :END or :ENDREGION is passed over the same way.
            SynRegion region = StartRegion(true);
            int head = CurrentStatementIndex;
            if (IsStopOrTrace)
                entry_bps.FlowThrough(head);
            else
                entry_bps.InsertU(head);

            Emit_Node_Index(xnode);
            Advance_to_Next();
            Statement_Sequence(entry_bps, exit_bps, xnode, continue_bps, leaveContext);

            if (CurrentKeyword == KW.END || CurrentKeyword == KW.ENDREGION) {
                EndRegion(region);
                if (IsStopOrTrace) exit_bps.FlowThrough(CurrentStatementIndex);
                else exit_bps.InsertU(CurrentStatementIndex);
                Emit_Node_Index(xnode);
                Advance_to_Next();
            }
            else Signal_Error(FnErr.NoEndRegion, head, region);
        }
#endregion
#region REPEAT
        [DevStatus(KW.REPEAT, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 13, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_REPEAT.cs")]
        [DevStatus(KW.ENDREPEAT, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 14, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_REPEAT.cs")]
        private void Repeat_Construct(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode) {
            System.Diagnostics.Debug.Assert(KW.REPEAT == CurrentKeyword);
            // Wires :REPEAT up to :END or :UNTIL. The :REPEAT line and the blank or comment lines
            // after it are passed over. statementHead, the first real statement, is the loop
            // target. With :END, body fall-through and :CONTINUE loop back, and only :LEAVE ends
            // the loop. With :UNTIL, xT is passed as the false set and xF as the true set, so a
            // false condition loops and a true one leaves.
            SynRegion region = StartRegion();
            int head = CurrentStatementIndex;
            if (IsStopOrTrace)
                entry_bps.FlowThrough(head);
            else
                entry_bps.InsertU(head);

            Emit_Node_Index(xnode);
            Advance_to_Next();
            Comments_and_Empty(entry_bps, xnode);

            int statementHead = CurrentStatementIndex; //position of loop
            BackPatchSet x0 = NewBPS();
            BackPatchSet x1 = NewBPS();
            LeaveContext leave_context = NewLeave(LeaveContext.Kind.NOT_FOR);

            Statement_Sequence(entry_bps, x0, xnode, x1, leave_context);

            if (CurrentKeyword == KW.END || CurrentKeyword == KW.ENDREPEAT) {
                EndRegion(region);
                if (IsStopOrTrace) x0.FlowThrough(CurrentStatementIndex);
                else x0.InsertU(CurrentStatementIndex);

                // When nothing lies between :REPEAT and its end, the loop target would be the end
                // line itself.
                if (statementHead == CurrentStatementIndex)
                    Signal_Error(FnErr.EmptyRepeat, head, region);

                Emit_Node_Index(xnode);
                Advance_to_Next();
                x0.Patch(statementHead);   //go to loop
                x1.Patch(statementHead);   //continue loop
                exit_bps.MergeIn(leave_context.GetBps());
            }
            else if (CurrentKeyword == KW.UNTIL) {
                EndRegion(region);
                int i1 = CurrentStatementIndex;
                x0.Patch(i1);
                x1.Patch(i1);
                Emit_Node_Index(xnode);
                Advance_to_Next();

                BackPatchSet xF = NewBPS();
                BackPatchSet xT = NewBPS();
                Condition_Extension(i1, xT, xF, xnode);
                exit_bps.MergeIn(xF);
                exit_bps.MergeIn(leave_context.GetBps());
                xT.Patch(statementHead);
            }
            else Signal_Error(FnErr.NoEndRepeat, head, region);
        }
#endregion
#region RETURN
        [DevStatus(KW.RETURN, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 7, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_RETURN.cs")]
        private void Return_Statement(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode) {
            System.Diagnostics.Debug.Assert(KW.RETURN == CurrentKeyword);

            // With an argument the line is always entered, so its expression runs. Without one it
            // is bypassed like :CONTINUE, unless it is stopped, traced or first in a :TRY body.
            // Its exit joins ReturnTargetsBps, and nothing goes to exit_bps.
            if (CurrentKeywordArg != 0)
                entry_bps.Patch(CurrentStatementIndex);
            else {
                if (IsStopOrTrace || entry_bps == TryEntryBps)
                    entry_bps.Patch(CurrentStatementIndex);
                else
                    ReturnTargetsBps.MergeIn(entry_bps);
            }
            ReturnTargetsBps.InsertU(CurrentStatementIndex);

            Emit_Node_Index(xnode);
            Advance_to_Next();
        }
#endregion
#region RETURNIF
        [DevStatus(KW.RETURNIF, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 10, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_RETURNIF.cs")]
        private void ReturnIf_Statement(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode) {
            System.Diagnostics.Debug.Assert(KW.RETURNIF == CurrentKeyword);

            // The true exit returns and the false exit falls on, each through its own two-target
            // node.
            entry_bps.Patch(CurrentStatementIndex);
            ReturnTargetsBps.InsertT(CurrentStatementIndex);
            exit_bps.InsertF(CurrentStatementIndex);

            Emit_Node_Index(New_Node(xnode, FnNodeFlags.nfBranchFromOwner | FnNodeFlags.nfTwoTargets | FnNodeFlags.ntFor | FnNodeFlags.ntTry | FnNodeFlags.ntFinal));
            Advance_to_Next();
        }
#endregion
#region SELECT
        [DevStatus(KW.SELECT, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 8, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_SELECT.cs")]
        [DevStatus(KW.CASE, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 9, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_SELECT.cs")]
        [DevStatus(KW.CASELIST, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 10, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_SELECT.cs")]
        [DevStatus(KW.NEXTCASE, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 11, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_SELECT.cs")]
        [DevStatus(KW.LIKE, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 12, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_SELECT.cs")]
        [DevStatus(KW.ELSE, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 13, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_SELECT.cs")]
        [DevStatus(KW.ENDSELECT, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 14, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_SELECT.cs")]
        private void Select_Construct(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode, BackPatchSet continue_bps, LeaveContext leaveContext) {
            // Wires :SELECT with :CASE, :CASELIST or :LIKE tests, :NEXTCASE, :ELSE and :END. x0 is
            // the no-match path: it starts with the :SELECT line's exit, is patched onto each test
            // in turn, and takes that test's false exit. A test's true exit enters its body, and
            // the body's exits go to xNEXT. Unlike :IF, every path is finally patched onto the
            // :END line, where XCSSELEND is queued, and only that line's exit leaves.
            System.Diagnostics.Debug.Assert(KW.SELECT == CurrentKeyword);
            SynRegion ctxt = StartRegion();
            int entry_idx = CurrentStatementIndex;
            entry_bps.Patch(CurrentStatementIndex);
            BackPatchSet x0 = NewBPS();   // none of the cases did fire
            x0.InsertU(CurrentStatementIndex);

            // The :SELECT node owns the case bodies and has PopCount 1. Its ntCase child is
            // stamped on the test lines, the :ELSE line, and the lines before the first test.
            int two_a_node = New_Node(xnode, FnNodeFlags.nfBranchFromOwner | FnNodeFlags.ntTry | FnNodeFlags.ntFinal, 1);

            Emit_Node_Index(two_a_node);                   // :SELECT  
            Advance_to_Next();

            SynRegion region = StartRegion();
            int nodeCaseStmt = New_Node(two_a_node, FnNodeFlags.ntCase);
            Comments_and_Empty(x0, nodeCaseStmt);   // :CASE 
            EndRegion(region, true);

            BackPatchSet xNEXT = NewBPS();
            int nextCase = 0;
            while (CurrentKeyword == KW.CASE || CurrentKeyword == KW.CASELIST || CurrentKeyword == KW.LIKE) {
                region = StartRegion();
                x0.Patch(CurrentStatementIndex);
                x0.Empty();
                BackPatchSet x1 = NewBPS();
                x0.InsertF(CurrentStatementIndex);                     // no match, drop thru
                // After a :NEXTCASE, the previous body's exits fall into this body, bypassing its
                // test; otherwise they go to the exit.
                if (nextCase > 0) {
                    nextCase = 0;
                    x1.MergeIn(xNEXT);
                }
                else
                    exit_bps.MergeIn(xNEXT);
                xNEXT = NewBPS();
                x1.InsertT(CurrentStatementIndex);                     // :CASE or :CASELIST
                Emit_Node_Index(nodeCaseStmt);
                Advance_to_Next();
                Statement_Sequence(x1, xNEXT, two_a_node, continue_bps, leaveContext);
                if (CurrentKeyword == KW.NEXTCASE) {
                    // The :NEXTCASE line's exit joins xNEXT like the body's, and so do blank or
                    // comment lines after it.
                    nextCase = CurrentStatementIndex;
                    if (IsStopOrTrace)
                        xNEXT.FlowThrough(CurrentStatementIndex);
                    else
                        xNEXT.InsertU(CurrentStatementIndex);                // :NEXTCASE
                    Emit_Node_Index(two_a_node);
                    Advance_to_Next();
                    Comments_and_Empty(xNEXT, two_a_node);
                }
                EndRegion(region, true);
            }

            if (KW.ELSE == CurrentKeyword) {
                region = StartRegion();
                BackPatchSet xELSE = NewBPS();
                xELSE.MergeIn(x0);
                x0.Empty();
                if (IsStopOrTrace)
                    xELSE.FlowThrough(CurrentStatementIndex);
                else
                    xELSE.InsertU(CurrentStatementIndex);
                if (nextCase > 0) {
                    nextCase = 0;
                    xELSE.MergeIn(xNEXT);
                }
                else
                    exit_bps.MergeIn(xNEXT);
                xNEXT = NewBPS();
                Emit_Node_Index(nodeCaseStmt);
                Advance_to_Next();
                Statement_Sequence(xELSE, xNEXT, two_a_node, continue_bps, leaveContext);
                EndRegion(region, true);
            }

            if (KW.END == CurrentKeyword || KW.ENDSELECT == CurrentKeyword) {
                EndRegion(ctxt);
                // A :NEXTCASE in the last case has no following body to fall into.
                if (nextCase > 0)
                    Signal_Error(FnErr.NoNextCase, nextCase);
                // Continue, leave and return jumps from inside the :SELECT get a frame-check hint
                // that starts at the :SELECT statement.
                if (continue_bps.IsNotEmpty()) continue_bps.SetFrameCheckHint(entry_idx, 0x3FFFFFFF);
                if (leaveContext.GetKind() != LeaveContext.Kind.NONE)
                    leaveContext.GetBps().SetFrameCheckHint(entry_idx, 0x3FFFFFFF);
                ReturnTargetsBps.SetFrameCheckHint(entry_idx, 0x3FFFFFFF);
                EmitPending(CurrentStatementIndex, new Code.XCSSELEND());
                if (IsStopOrTrace)
                    x0.FlowThrough(CurrentStatementIndex);
                else
                    x0.Patch(CurrentStatementIndex);
                exit_bps.MergeIn(xNEXT);
                exit_bps.Patch(CurrentStatementIndex);
                exit_bps.Empty();
                exit_bps.InsertU(CurrentStatementIndex);
                Emit_Node_Index(two_a_node);
                Advance_to_Next();
            }
            else Signal_Error(FnErr.NoEndSelect, entry_idx, ctxt);
        }
#endregion
#region Statement_Sequence
        /// <summary>
        /// Parses statements at one nesting level until one it cannot start. x0 holds the pending
        /// jumps into the next statement. Each handler patches or extends it and receives a fresh
        /// x1 for its exits, which becomes the next x0. Blank lines, comments and :DEF keep x0.
        /// :LEAVE, :CONTINUE and :RETURN add nothing to x1, so the code after them is reached only
        /// by jumps. On KW.EOF or a closer such as :END, x0 is merged into exit_bps and the caller
        /// checks the keyword.
        /// </summary>
        private void Statement_Sequence(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode, BackPatchSet continue_bps, LeaveContext leaveContext, bool outermost = false) {
            BackPatchSet x0 = entry_bps;
            while (ErrorStatementIndex < 0 || RegionScan) {
                BackPatchSet x1 = NewBPS();
                try {
                    switch (CurrentKeyword) {
                    case KW.IF:
                        If_Construct(x0, x1, xnode, continue_bps, leaveContext);
                        x0 = x1;
                        break;
                    case KW.IFDEBUG:
                        Ifdebug_Construct(x0, x1, xnode, continue_bps, leaveContext);
                        x0 = x1;
                        break;
                    case KW.IFTEST:
                        Iftest_Construct(x0, x1, xnode, continue_bps, leaveContext);
                        x0 = x1;
                        break;
                    case KW.REPEAT:
                        Repeat_Construct(x0, x1, xnode);
                        x0 = x1;
                        break;
                    case KW.WHILE:
                        While_Construct(x0, x1, xnode);
                        x0 = x1;
                        break;
                    case KW.SELECT:
                        Select_Construct(x0, x1, xnode, continue_bps, leaveContext);
                        x0 = x1;
                        break;

                    case KW.FOR:
                    case KW.FOREACH:
                        For_Construct(x0, x1, xnode);
                        x0 = x1;
                        break;

                    case KW.CONTINUE:
                        Continue_Statement(x0, x1, xnode, continue_bps);
                        x0 = x1;
                        break;

                    case KW.CONTINUEIF:
                        ContinueIf_Statement(x0, x1, xnode, continue_bps);
                        x0 = x1;
                        break;

                    case KW.GOTO:
                        Goto_Statement(x0, x1, xnode);
                        x0 = x1;
                        break;

                    case KW.LEAVE:
                        Leave_Statement(x0, xnode, leaveContext);
                        x0 = x1;
                        break;

                    case KW.LEAVEIF:
                        LeaveIf_Statement(x0, x1, xnode, leaveContext);
                        x0 = x1;
                        break;

                    case KW.RETURN:
                        Return_Statement(x0, x1, xnode);
                        x0 = x1;
                        break;

                    case KW.RETURNIF:
                        ReturnIf_Statement(x0, x1, xnode);
                        x0 = x1;
                        break;

                    case KW.APL:
                        APL_Statement(x0, x1, xnode);
                        x0 = x1;
                        break;
                    case KW.VAR: Var_Construct(x0, x1, xnode);
                        x0 = x1;
                        break;
                    case KW.COLON: Colon_Statement(x0, x1, xnode);
                        x0 = x1;
                        break;
                    case KW.LABELED:
                        Labeled_Statement(x0, x1, xnode);
                        x0 = x1;
                        break;
                    case KW.VERIFY:
                        Verify_Statement(x0, x1, xnode);
                        x0 = x1;
                        break;
                    case KW.DEBUG:
                    case KW.TRACE:
                    case KW.ASSERT:
                        Debug_Statement(x0, x1, xnode);
                        x0 = x1;
                        break;
                    case KW.EMPTY:
                    case KW.COMMENT:
                        Comments_and_Empty(x0, xnode);
                        break;

                    case KW.TRY:
                        Try_Construct(x0, x1, xnode, continue_bps, leaveContext);
                        x0 = x1;
                        break;
                    case KW.DEF:
                    case KW.CLASS:
                        Def_Construct(xnode);
                        break;
                    case KW.TRYALL:
                        TryAll_Construct(x0, x1, xnode, continue_bps, leaveContext);
                        x0 = x1;
                        break;
                    case KW.REGION:
                        Region_Construct(x0, x1, xnode, continue_bps, leaveContext);
                        x0 = x1;
                        break;
                    case KW.TEST:
                        Test_Construct(x0, x1, xnode);
                        x0 = x1;
                        break;
                    case KW.PASSTHRU: Passthru_Statement(x0, x1, xnode);
                        x0 = x1;
                        break;
                    case KW.EOF:
                        exit_bps.MergeIn(x0);
                        return;
                    default:
                        // At the top level of an editor scan, anything else is wired as plain APL
                        // so the scan reaches the end.
                        if (RegionScan && outermost) {
                            // plain text and unparsed extensions goes here
                            CurrentKeyword = KW.APL;
                            APL_Statement(x0, x1, xnode);
                            x0 = x1;
                            break;
                        }
                        exit_bps.MergeIn(x0);
                        return;
                    }
                }
                catch (System.Exception) {
                    // Any exception skips the current statement and the loop goes on. A
                    // cancellation thrown again by this Advance_to_Next call escapes.
                    Advance_to_Next();
                    continue;
                }
            }
        }
#endregion
#region TEST
        [DevStatus(KW.TEST, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 8, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_TEST.cs")]
        [DevStatus(KW.ENDTEST, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 9, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_TEST.cs")]
        [DevStatus(KW.PASS, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 10, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_TEST.cs")]
        [DevStatus(KW.FAIL, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 11, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_TEST.cs")]
        private void Test_Construct(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode) {
            // Wires :TEST with :PASS/:FAIL clauses and :END. It is allowed inside another :TEST or
            // where the owner node has no type bits. At function scope normal flow bypasses the
            // block: TestBps is patched onto the :TEST line and continues from its end line. When
            // nested, the block is an ordinary step. The :TEST line's true exit runs its body. Its
            // false exit and the body's exits go to the first :PASS/:FAIL, which does the same for
            // the next one. The last ones go to the end line.
            System.Diagnostics.Debug.Assert(KW.TEST == CurrentKeyword);

            if (TestDepth <= 0 && ((int)Nodes[xnode].Flags & 15) != 0) {
                Signal_Error(FnErr.TestScope);
                return;
            }

            BackPatchSet test_end_bps = NewBPS();
            LeaveContext leave_context = NewLeave(LeaveContext.Kind.NONE);
            bool topLevel = TestDepth > 0;
            if (topLevel) {
                entry_bps.Patch(CurrentStatementIndex);
            }
            else {
                exit_bps.MergeIn(entry_bps);
                TestBps.Patch(CurrentStatementIndex);   // just because we know :TEST block should be executed
                TestBps.Empty();
            }
            TestDepth++;
            try {
                int headStmt = CurrentStatementIndex;
                BackPatchSet TRUE_stmt_bps = NewBPS();
                TRUE_stmt_bps.InsertT(CurrentStatementIndex);
                BackPatchSet FALSE_stmt_bps = NewBPS();
                FALSE_stmt_bps.InsertF(CurrentStatementIndex);
                int newnode = New_Node(xnode, FnNodeFlags.nfNoBranchToParent | FnNodeFlags.nfTest | FnNodeFlags.ntTest, 3);
                Emit_Node_Index(newnode);
                Advance_to_Next();

                BackPatchSet FALSE_test_stmts_bps = NewBPS();
                Statement_Sequence(TRUE_stmt_bps, FALSE_test_stmts_bps, newnode, test_end_bps, leave_context);
                TRUE_stmt_bps.CopyFrom(FALSE_stmt_bps);
                TRUE_stmt_bps.MergeIn(FALSE_test_stmts_bps);

                Set_Node_Catch(newnode, NodeCount - 1, headStmt); // the last node just created is the test block (set :CATCH)
                while (CurrentKeyword == KW.PASS || CurrentKeyword == KW.FAIL) {
                    int cs = CurrentStatementIndex;
                    int cnid = New_Node(newnode, FnNodeFlags.nfBranchFromOwner | FnNodeFlags.nfBranchFirstOnly | FnNodeFlags.nfTest | FnNodeFlags.ntFor | FnNodeFlags.ntTest);
                    Emit_Node_Index(cnid);
                    TRUE_stmt_bps.Patch(CurrentStatementIndex);    // [back]+                
                    TRUE_stmt_bps.Empty();
                    FALSE_test_stmts_bps.Empty();
                    TRUE_stmt_bps.InsertT(CurrentStatementIndex);
                    FALSE_test_stmts_bps.InsertF(CurrentStatementIndex);
                    Advance_to_Next();
                    Statement_Sequence(TRUE_stmt_bps, FALSE_test_stmts_bps, cnid, test_end_bps, leave_context);
                    TRUE_stmt_bps.CopyFrom(FALSE_test_stmts_bps);

                    Set_Node_Catch(cnid, NodeCount - 1, cs);    // the last node just created is the test block (set :CATCH)
                }

                if (CurrentKeyword != KW.END && CurrentKeyword != KW.ENDTEST) {
                    Signal_Error(FnErr.NoEndTest, headStmt);
                    return;
                }

                TRUE_stmt_bps.Patch(CurrentStatementIndex);    // [back]+
                if (topLevel)
                    exit_bps.InsertU(CurrentStatementIndex);
                else
                    TestBps.InsertU(CurrentStatementIndex);
                Emit_Node_Index(newnode);
                Advance_to_Next();		// to next syntactic statement
            }
            finally {
                TestDepth--;
            }
        }
#endregion
#region TRY
        [DevStatus(KW.TRY, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 7, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_TRY.cs")]
        [DevStatus(KW.CATCH, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 8, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_TRY.cs")]
        [DevStatus(KW.CATCHALL, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 9, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_TRY.cs")]
        [DevStatus(KW.CATCHIF, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 10, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_TRY.cs")]
        [DevStatus(KW.FINALLY, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 11, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_TRY.cs")]
        [DevStatus(KW.ENDTRY, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 12, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_TRY.cs")]
        private void Try_Construct(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode, BackPatchSet continue_bps, LeaveContext leaveContext) {
            // Wires :TRY with :CATCHIF/:CATCH clauses, :CATCHALL (or :CATCH without argument),
            // :FINALLY and :END. With an argument the :TRY line is entered and its nodes get
            // nfNoBranchToParent; otherwise the line is passed over unless stopped or traced. Body
            // and catch bodies exit to exit_bps, or to :FINALLY when present. Catch clauses chain
            // by their false exits, ending in the :CATCHALL body or, without one, in the
            // 0x60000000 marker. At least one catch clause or :FINALLY is required.
            System.Diagnostics.Debug.Assert(KW.TRY == CurrentKeyword);
            SynRegion tctxt = StartRegion();

            int stmtTry = CurrentStatementIndex;
            int stmtCatch = 0;
            int stmtFinal = 0;
            FnNodeFlags trynodeModifiers = FnNodeFlags.ntFunc;
            bool isOldTrap = false;

            int newnode_1 = xnode;
            if (CurrentKeywordArg > 0) { // old-style :TRY <num>
                entry_bps.Patch(CurrentStatementIndex);
                entry_bps.Empty();
                entry_bps.InsertU(CurrentStatementIndex); // can syntactially stop on :TRY
                trynodeModifiers = FnNodeFlags.nfNoBranchToParent;
                isOldTrap = true;
                newnode_1 = New_Node(xnode, FnNodeFlags.nfBranchFromOwner | FnNodeFlags.nfBranchFirstOnly | FnNodeFlags.nfTryHasELX | FnNodeFlags.ntTry, 1); // the try part can't branch to the owner exept through error exit
                Emit_Node_Index(newnode_1);
            }
            else {
                if (IsStopOrTrace) entry_bps.FlowThrough(CurrentStatementIndex); //For variable expressions we need the stepper to stop here
                else entry_bps.InsertU(CurrentStatementIndex); // can syntactially stop on :TRY
                newnode_1 = New_Node(xnode, FnNodeFlags.nfBranchFromOwner | FnNodeFlags.ntTry);
                Emit_Node_Index(newnode_1);
            }
            int newnode_2 = newnode_1;
            int newnode_3 = newnode_1;

            Advance_to_Next();
            SynRegion region = StartRegion();
            // Saved and restored around the body, so nested :TRY bodies each mark their own entry
            // set.
            BackPatchSet savTryEntry = TryEntryBps;
            TryEntryBps = entry_bps;
            Statement_Sequence(entry_bps, exit_bps, newnode_1, continue_bps, leaveContext);
            TryEntryBps = savTryEntry;
            EndRegion(region, true);

            BackPatchSet x0 = NewBPS(); //try
            BackPatchSet x1 = NewBPS(); //catch
            bool catchAllSeen = false;   // used to keep track of Catch or Catchall. If :CATCH is found move on. If :CATCALL found break out of loop
            if (KW.CATCHIF == CurrentKeyword || KW.CATCH == CurrentKeyword) {
                while (KW.CATCHIF == CurrentKeyword || KW.CATCH == CurrentKeyword) {
                    // A :CATCH without argument ends the chain and is handled as :CATCHALL.
                    if (KW.CATCH == CurrentKeyword && CurrentKeywordArg == 0) {
                        catchAllSeen = true;
                        break;
                    }
                    // The first catch clause creates one node shared by all catch clauses, and
                    // becomes stmtCatch.
                    if (stmtCatch == 0) {
                        stmtCatch = CurrentStatementIndex;
                        newnode_2 = New_Node(newnode_1, FnNodeFlags.nfBranchFromOwner | FnNodeFlags.ntFor | FnNodeFlags.ntTry | trynodeModifiers);
                    }
                    Emit_Node_Index(newnode_2);
                    x1.Patch(CurrentStatementIndex);
                    x1.Empty();
                    x0.Empty();
                    x1.InsertF(CurrentStatementIndex);             // Not throwing error, so jump back to flow
                    x0.InsertT(CurrentStatementIndex);             // :CATCH[<2>]
                    region = StartRegion();
                    Advance_to_Next();
                    Statement_Sequence(x0, exit_bps, newnode_2, continue_bps, leaveContext);
                    EndRegion(region, true);
                }
            }

            if (KW.CATCHALL == CurrentKeyword | catchAllSeen) {
                region = StartRegion();
                // When :CATCHALL is the only catch, stmtCatch moves to its first statement after
                // blank or comment lines. This does not happen when the :CATCHALL line is stopped
                // or traced and therefore entered.
                bool catchIsFirst = stmtCatch == 0;
                if (catchIsFirst) {
                    stmtCatch = CurrentStatementIndex;
                    newnode_2 = New_Node(newnode_1, FnNodeFlags.nfBranchFromOwner | FnNodeFlags.ntFor | FnNodeFlags.ntTry | trynodeModifiers);
                }


                if (IsStopOrTrace) {
                    x1.FlowThrough(CurrentStatementIndex);
                    catchIsFirst = false;
                }
                else x1.InsertU(CurrentStatementIndex);

                Emit_Node_Index(newnode_2);
                Advance_to_Next();
                Comments_and_Empty(x1, newnode_2);
                if (catchIsFirst) stmtCatch = CurrentStatementIndex;
                Statement_Sequence(x1, exit_bps, newnode_2, continue_bps, leaveContext);
                EndRegion(region, true);
            }
            else {
                x1.Patch(0x60000000);   // Backpatch head(0) and tail(BPSF0) to unknown state
            }

            // Normal exits and the ends of catch bodies meet at :FINALLY: exit_bps is patched onto
            // it and replaced by the :FINALLY body's exits. Without a catch clause, the :FINALLY
            // line counts as the catch statement. The finally node is owned by the catch node and
            // has PopCount 1.
            if (KW.FINALLY == CurrentKeyword) {
                region = StartRegion();
                stmtFinal = CurrentStatementIndex;
                if (stmtCatch == 0) stmtCatch = CurrentStatementIndex;     // even if there was no :CATCH, pretend there was one

                // Finally divides flow into two, error and non error. Both should be
                // treated identically in regards to finding return point
                ReturnTargetsBps.SetFrameCheckHint(stmtTry, 0x3FFFFFFF);

                exit_bps.Patch(CurrentStatementIndex);
                exit_bps.Empty();
                x1.Empty();
                x1.InsertU(CurrentStatementIndex);
                newnode_3 = New_Node(newnode_2, FnNodeFlags.nfBranchFromOwner | FnNodeFlags.nfBranchFirstOnly | FnNodeFlags.ntFinal | trynodeModifiers, 1);

                Emit_Node_Index(newnode_3); //also handles finally
                Advance_to_Next();
                Statement_Sequence(x1, exit_bps, newnode_3, continue_bps, leaveContext);
                EndRegion(region, true);
            }

            if (CurrentKeyword == KW.END || CurrentKeyword == KW.ENDTRY) {
                EndRegion(tctxt);
                if (stmtCatch == 0 && stmtFinal == 0) {
                    Signal_Error(FnErr.NoCatch, stmtTry);
                    return;
                }

                // Nodes from the body node up to the one before the catch node are the protected
                // body's nodes.
                if (stmtCatch > 0) Set_Node_Catch(newnode_1, newnode_2 - 1, stmtCatch);    // bind the nodes contained within :TRY [<2>] -> :CATCH
                // With :FINALLY, the :END line is entered, carries an XCSFINALEND and is stamped
                // with the finally node. Without it, the :END line is passed over like :ENDIF.
                if (stmtFinal > 0) {
                    Set_Node_Final(newnode_1, stmtFinal);  // Bind the ordinary stmts to :FINALLY
                    Set_Node_Final(newnode_3, stmtFinal);  // Bind error stmts to :FINALLY
                    EmitPending(CurrentStatementIndex, new Code.XCSFINALEND());   //for variable connections

                    if (continue_bps.IsNotEmpty()) continue_bps.SetFrameCheckHint(stmtTry, 0x3FFFFFFF);
                    if (leaveContext.GetKind() != LeaveContext.Kind.NONE)
                        leaveContext.GetBps().SetFrameCheckHint(stmtTry, 0x3FFFFFFF);


                    exit_bps.Patch(CurrentStatementIndex); //end finally
                    exit_bps.Empty();
                    exit_bps.InsertU(CurrentStatementIndex); //Always end with :ENDTRY
                    Emit_Node_Index(newnode_3);
                }
                else {
                    if (isOldTrap) {
                        if (continue_bps.IsNotEmpty()) continue_bps.SetFrameCheckHint(stmtTry, 0x3FFFFFFF);
                        if (leaveContext.GetKind() != LeaveContext.Kind.NONE)
                            leaveContext.GetBps().SetFrameCheckHint(stmtTry, 0x3FFFFFFF);
                    }
                    if (IsStopOrTrace) exit_bps.FlowThrough(CurrentStatementIndex);
                    else exit_bps.InsertU(CurrentStatementIndex); //Always end with :ENDTRY
                    Emit_Node_Index(xnode);
                }

                Advance_to_Next();
            }
            else {
                Signal_Error(FnErr.NoEndTry, stmtTry, tctxt);
                return;
            }
            if (isOldTrap) exit_bps.SetFrameCheckHint(stmtTry, 0x3FFFFFFF);
        }
#endregion
#region TRYALL
        [DevStatus(KW.TRYALL, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 8, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_TRYALL.cs")]
        [DevStatus(KW.ENDTRYALL, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 9, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_TRYALL.cs")]
        private void TryAll_Construct(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode, BackPatchSet continue_bps, LeaveContext leaveContext) {
            // Wires :TRYALL up to its end. TryAllDepth is raised for the body so Advance_to_Next
            // rejects disallowed keywords there. It is lowered before moving past the end, so the
            // next statement is checked outside. The line's true exit runs the body and its false
            // exit goes to the end line. Without an argument, stop or trace, pending jumps also
            // bypass the line into the body. Every node created inside gets the :TRYALL line as
            // its catch statement.
            System.Diagnostics.Debug.Assert(KW.TRYALL == CurrentKeyword);

            ++TryAllDepth;
            int entry_stmtidx = CurrentStatementIndex;
            bool isOldStyle = false;
            int stmtCatch = 0;

            BackPatchSet x0 = NewBPS();
            BackPatchSet x1 = NewBPS();

            int newnode_1;
            if (CurrentKeywordArg > 0) { // old-style :TRYALL <num>
                entry_bps.Patch(CurrentStatementIndex);
                x0.InsertT(CurrentStatementIndex);
                x1.InsertF(CurrentStatementIndex);
                isOldStyle = true;
                ++stmtCatch;
                newnode_1 = New_Node(xnode, FnNodeFlags.nfBranchFromOwner | FnNodeFlags.nfBranchFirstOnly | FnNodeFlags.nfTryAll | FnNodeFlags.ntTry | FnNodeFlags.nfTryHasELX, 1);
            }
            else {
                if (IsStopOrTrace) {
                    entry_bps.Patch(CurrentStatementIndex);
                    x0.InsertT(CurrentStatementIndex);
                    x1.InsertF(CurrentStatementIndex);
                }
                else {
                    x0.MergeIn(entry_bps);
                    x0.InsertT(CurrentStatementIndex);
                    x1.InsertF(CurrentStatementIndex);
                }
                newnode_1 = New_Node(xnode, FnNodeFlags.nfBranchFromOwner | FnNodeFlags.nfTryAll | FnNodeFlags.ntTry);
            }
            Emit_Node_Index(newnode_1);

            Advance_to_Next();
            Statement_Sequence(x0, exit_bps, newnode_1, continue_bps, leaveContext);

            if (KW.END == CurrentKeyword || KW.ENDTRY == CurrentKeyword || KW.ENDTRYALL == CurrentKeyword) {
                Set_Node_Catch(newnode_1, NodeCount - 1, entry_stmtidx);      // the last node just created is the one we want to bind it to
                x1.Patch(CurrentStatementIndex);

                if (isOldStyle) { // if :TRY <2> set appropiate error stoppers
                    exit_bps.SetFrameCheckHint(entry_stmtidx, 0x3FFFFFFF);
                    ReturnTargetsBps.SetFrameCheckHint(entry_stmtidx, 0x3FFFFFFF);
                    if (continue_bps.IsNotEmpty()) continue_bps.SetFrameCheckHint(entry_stmtidx, 0x3FFFFFFF);
                    if (leaveContext.GetKind() != LeaveContext.Kind.NONE)
                        leaveContext.GetBps().SetFrameCheckHint(entry_stmtidx, 0x3FFFFFFF);
                }


                if (IsStopOrTrace) exit_bps.FlowThrough(CurrentStatementIndex);
                else exit_bps.InsertU(CurrentStatementIndex); // Always end with :ENDTRYALL

                Emit_Node_Index(xnode);
                --TryAllDepth;
                Advance_to_Next();
            }
            else {
                Signal_Error(FnErr.NoEndTryAll, entry_stmtidx);
            }
        }
#endregion
#region Var
        private void Var_Construct(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode) {
            System.Diagnostics.Debug.Assert(KW.VAR == CurrentKeyword);

            // Treat it as a comment. Any variable name are handled at at the Codeblock level (currently :VAR must appear at the top of the function)
            entry_bps.Patch(CurrentStatementIndex);
            exit_bps.InsertU(CurrentStatementIndex);
            Emit_Node_Index(xnode);
            Advance_to_Next();
        }
#endregion
#region VERIFY
        [DevStatus(KW.VERIFY, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 10, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_VERIFY.cs")]
        private void Verify_Statement(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode) {
            System.Diagnostics.Debug.Assert(KW.VERIFY == CurrentKeyword);

            // Treat it as a comment. Any variable name are handled at at the Codeblock level (currently :VERIFY is not allowed in block header)
            entry_bps.Patch(CurrentStatementIndex);
            exit_bps.InsertU(CurrentStatementIndex);
            Emit_Node_Index(xnode);
            Advance_to_Next();
        }
#endregion
#region WHILE
        [DevStatus(KW.WHILE, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 8, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_WHILE.cs")]
        [DevStatus(KW.ENDWHILE, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 9, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_WHILE.cs")]
        [DevStatus(KW.UNTIL, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 10, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Parser\ConStruct_WHILE.cs")]
        private void While_Construct(BackPatchSet entry_bps, BackPatchSet exit_bps, int xnode) {
            // Wires :WHILE up to :END or :UNTIL. The :WHILE line is entered: its condition's false
            // exits leave and its true exits run the body. Body fall-through (break_bps) and
            // :CONTINUE (x2) loop back to the :WHILE line, going through the :END line when that
            // is stopped or traced. With :UNTIL they go to the :UNTIL line instead: a false result
            // there loops back to :WHILE and a true one leaves. :LEAVE exits join exit_bps in both
            // forms.
            System.Diagnostics.Debug.Assert(KW.WHILE == CurrentKeyword);
            SynRegion region = StartRegion();
            int entry_stmtidx = CurrentStatementIndex;
            entry_bps.Patch(entry_stmtidx);

            Emit_Node_Index(xnode);
            Advance_to_Next();          // to next syntactic statement

            BackPatchSet x0 = NewBPS();
            BackPatchSet x1 = NewBPS();
            BackPatchSet x2 = NewBPS();                         // For continueif
            BackPatchSet break_bps = NewBPS();
            LeaveContext leave_context = NewLeave(LeaveContext.Kind.NOT_FOR);

            Condition_Extension(entry_stmtidx, x1, x0, xnode);
            exit_bps.MergeIn(x1); //exit here when condition is false

            Statement_Sequence(x0, break_bps, xnode, x2, leave_context);

            if (CurrentKeyword == KW.END || CurrentKeyword == KW.ENDWHILE) {
                EndRegion(region);
                if (IsStopOrTrace) {
                    var it = CurrentStatementIndex;
                    break_bps.Patch(it);
                    x2.Patch(it);
                    Emit_Node_Index(xnode);
                    Advance_to_Next();
                    BackPatchSet break_while_bps = NewBPS();
                    break_while_bps.InsertU(it);      // Can break out of loop here
                    break_while_bps.Patch(entry_stmtidx);
                }
                else {
                    break_bps.InsertU(CurrentStatementIndex); // Can break out of loop here
                    Emit_Node_Index(xnode);
                    Advance_to_Next();
                    break_bps.Patch(entry_stmtidx); //go to loop
                    x2.Patch(entry_stmtidx); //go to loop
                }

                exit_bps.MergeIn(leave_context.GetBps());
            }
            else if (CurrentKeyword == KW.UNTIL) {
                EndRegion(region);
                int i1 = CurrentStatementIndex;
                break_bps.Patch(i1);
                x2.Patch(i1);
                Emit_Node_Index(xnode);
                Advance_to_Next();
                x0.Empty();
                x1.Empty();
                Condition_Extension(i1, x1, x0, xnode);
                exit_bps.MergeIn(x0);   //get out of loop
                x1.Patch(entry_stmtidx);
                exit_bps.MergeIn(leave_context.GetBps());
            }
            else {
                EndRegion(region, true);
                Signal_Error(FnErr.NoEndWhile, entry_stmtidx);
            }

        }
#endregion
#endregion


/******************************************************************************/
/******************** LookupMessage static members ******************************/
/******************************************************************************/
        #region LookupMessage

        internal static FnErrTab[] fnErrTab = {   // error number :  FnErrTab.code
            new FnErrTab(FnErr.Reflow,		"Reflow error... Try to )REFLOW workspace again"),
            new FnErrTab(FnErr.NoEndIf,		":IF statement%s needs an :END"),
            new FnErrTab(FnErr.NoEndFor,		":FOR statement%s needs an :END"),
            new FnErrTab(FnErr.NoEndWhile,		":WHILE statement%s needs an :END"),
            new FnErrTab(FnErr.NoEndRepeat,	":REPEAT statement%s needs an :END"),
            new FnErrTab(FnErr.NoEndSelect,	":SELECT statement%s needs an :END"),
            new FnErrTab(FnErr.NoEndIfDebug,	":IFDEBUG statement%s needs an :END"),
            new FnErrTab(FnErr.NoEndIfTest,	":IFTEST statement%s needs an :END"),
            new FnErrTab(FnErr.BadContinue,	":CONTINUE statement unexpected in this context"),
            new FnErrTab(FnErr.BadLeave,		":LEAVE statement unexpected in this context"),
            new FnErrTab(FnErr.BadLabel,		":GOTO argument must be the name of a label"),
            new FnErrTab(FnErr.NotLabel,		":GOTO argument not defined as a label in this function"),
            new FnErrTab(FnErr.NoEndTry,		":TRY statement%s needs an :END"),
            new FnErrTab(FnErr.NoCatch,		":TRY statement%s needs a :CATCH, :CATCHIF, :CATCHALL, or :FINALLY"),
            new FnErrTab(FnErr.NeedArg,		"Argument required following keyword"),
            new FnErrTab(FnErr.NoArg,		"Argument not allowed following keyword"),
            new FnErrTab(FnErr.Unrecognized,	"Unrecognized keyword"),
            new FnErrTab(FnErr.NotInTryAll,	"This statement not allowed in :TRYALL context"),
            new FnErrTab(FnErr.InlineOnly,	"Inline keyword not allowed at start of line"),
            new FnErrTab(FnErr.NoEndTryAll,	":TRYALL statement%s needs an :END"),
            new FnErrTab(FnErr.TestScope,              ":TEST statement allowed only at function scope or inside another :TEST"),
            new FnErrTab(FnErr.NoEndTest,              ":TEST statement%s needs an :END"),
            new FnErrTab(FnErr.NoEndLoc,               ":LOC statement%s needs an :END"),
            new FnErrTab(FnErr.NoLabelInTest,		"Labels are not allowed inside :TEST blocks"),
            new FnErrTab(FnErr.AndOrMix,              ":AND / :OR cannot be mixed in the same sequence"),
            new FnErrTab(FnErr.ExNeedAndOr,            ":EX extension must be followed by :AND / :OR"),
            new FnErrTab(FnErr.ExNeedAnd,              ":EX extension must be followed by another :AND"),
            new FnErrTab(FnErr.ExNeedOr,               ":EX extension must be followed by another :OR"),
            new FnErrTab(FnErr.NoEndForeach,		":FOREACH statement%s needs an :END"),
            new FnErrTab(FnErr.NoEndRegion,            ":REGION statement%s needs an :END"),
            new FnErrTab(FnErr.TooManyFixes,		$"More than {ushort.MaxValue} statements flow into statement%s"),
            new FnErrTab(FnErr.NoNextCase,            ":NEXTCASE statement%s cannot fall into :END"),
            new FnErrTab(FnErr.BadDef,                 "Invalid :DEF header statement%"),
            new FnErrTab(FnErr.NoEndDef,               ":DEF statement%s needs an :ENDDEF"),
            new FnErrTab(FnErr.DupLocal,               "Duplicate local name"),
            new FnErrTab(FnErr.DefScope,              ":DEF statement%s must be at function scope"),
            new FnErrTab(FnErr.DefFirst,              ":DEF statement%s must be first statement on line"),
            new FnErrTab(FnErr.Unexpected,		"Keyword unexpected in this context"),
            new FnErrTab(FnErr.DupLabel,              "Duplicate label conflicts with another label or local"),
            new FnErrTab(FnErr.EmptyRepeat,		":REPEAT statement%s doesn't contain any code before :ENDREPEAT"),
            new FnErrTab(FnErr.DefExpr,		":DEF statement not allowed in expression"),
            new FnErrTab(FnErr.LabExpr,		"Label not allowed in expression"),
            new FnErrTab(FnErr.PtBadName,             "Invalid passthru name"),
            new FnErrTab(FnErr.PtNotLocal,            "Passthru name must be localized"),
            new FnErrTab(FnErr.PtDupName,             "Duplicate passthru name"),
            new FnErrTab(FnErr.Unknown,		null)
        };

        /// <summary>
        /// Linear search of fnErrTab. A code with no entry gives "Unknown error", while
        /// FnErr.Unknown itself maps to a null message. %s in a message is a placeholder, which
        /// Signal_Error strips for region text.
        /// </summary>
        internal static string LookupMessage(FnErr errNo) {
            foreach (FnErrTab e in fnErrTab) {
                if (e.code == errNo)
                    return e.msg;
            }
            return "Unknown error";
        }
        #endregion LookupMessage

        #region Support constructs
        /// <summary>
        /// Kind of condition chain found by Condition_Extension's lookahead: none yet, :AND-type,
        /// :OR-type, or ended by another statement before any extension.
        /// </summary>
        private enum ExtMode { none = 0, and, or, other };
        #endregion
    }
}
