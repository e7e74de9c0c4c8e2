namespace BrideTo.Core
{
    /// <summary>
    /// Control-structure keywords (:IF, :FOR, …) and the statement kinds ConStruct.ClassifyStmt gives
    /// to lines that are not keywords. A keyword's value indexes Parser.kwtab, so every keyword lies
    /// below 100, NONE (ConStruct checks `CurrentKeyword &lt; KW.NONE` before reading kwtab) and is not 0
    /// (SynContext returns 0 for "no keyword"); Undefined (0) is the dummy entry that LookupKW's
    /// default reads. The statement kinds from 100 on have no kwtab entry.
    /// </summary>
    [DevComp("Control Structures", "Keywords", true, -1, typeof(Parser))]
    internal enum KW
    {
        Undefined,
        AND,
        ANDIF,
        ASSERT,
        CASE,
        CASELIST,
        CATCH,
        CATCHALL,
        CATCHIF,
        CHOOSE,
        CLASS,
        COLON,
        CONTINUE,
        CONTINUEIF,
        DEBUG,
        DEF,
        ELSE,
        ELSEIF,
        END,
        ENDDEF,
        ENDFOR,
        ENDFOREACH,
        ENDIF,
        ENDIFDEBUG,
        ENDIFTEST,
        ENDREGION,
        ENDREPEAT,
        ENDSELECT,
        ENDTEST,
        ENDTRY,
        ENDTRYALL,
        ENDWHILE,
        EX,
        FAIL,
        FINALLY,
        FOR,
        FOREACH,
        GOTO,
        IF,
        IFDEBUG,
        IFTEST,
        IN,
        LEAVE,
        LEAVEIF,
        LIKE,
        LOC,
        NEXTCASE,
        OR,
        ORIF,
        PASS,
        PASSTHRU,
        PUBLIC,
        REGION,
        REPEAT,
        RES,
        RETURN,
        RETURNIF,
        SELECT,
        TEST,
        THEN,
        TRACE,
        TRY,
        TRYALL,
        UNTIL,
        VAR,
        VERIFY,
        WHILE,

        NONE = 100,
        UNKNOWN,
        NEEDARG,
        NOARG,
        ICSONLY,
        EOF,
        EMPTY,
        COMMENT,
        LABELED,
        APL,
        LEFTARROW,
    }

    /// <summary>
    /// Flags of a keyword in Parser.kwtab: INA needs an argument, NXA takes one optionally,
    /// ICSONLY is allowed only inline, ITV_MT and NTA are rejected inside :TRYALL.
    /// </summary>
    [Flags]
    internal enum KWF
    {
        INA = 0x01,
        NXA = 0x02,
        ICSONLY = 0x04,
        ITV_MT = 0x08,
        NTA = 0x10,
    }

    /// <summary>
    /// Kind of an inline control-structure node (ICSNode) built by the parser's semantic actions.
    /// </summary>
    internal enum ICSType
    {
        itHead,
        itTail,
        itStmt,
        itCond,
        itThen,
        itElse,
        itCase,
        itChoose,
    }

    /// <summary>
    /// Why ConStruct rejected a function body (CodeBlock.ErrorReason); the number travels as
    /// OuterSyntaxError.FnErr.
    /// </summary>
    internal enum FnErr
    {
        NoError,
        AndOrMix,
        BadContinue,
        BadDef,
        BadLabel,
        BadLeave,
        DefExpr,
        DefFirst,
        DefScope,
        DupLabel,
        DupLocal,
        EmptyRepeat,
        ExNeedAnd,
        ExNeedAndOr,
        ExNeedOr,
        InlineOnly,
        LabExpr,
        NeedArg,
        NoArg,
        NoCatch,
        NoEndDef,
        NoEndFor,
        NoEndForeach,
        NoEndIf,
        NoEndIfDebug,
        NoEndIfTest,
        NoEndLoc,
        NoEndRegion,
        NoEndRepeat,
        NoEndSelect,
        NoEndTest,
        NoEndTry,
        NoEndTryAll,
        NoEndWhile,
        NoLabelInTest,
        NoNextCase,
        NotInTryAll,
        NotLabel,
        PtBadName,
        PtDupName,
        PtNotLocal,
        Reflow,
        TestScope,
        TooManyFixes,
        Unexpected,
        Unknown,
        Unrecognized,
    }

    /// <summary>
    /// A control-structure node (FnNode.Flags): the low four bits are the node type, the rest are
    /// flags. The types combine: the two-target jump nodes of :CONTINUEIF/:LEAVEIF/:RETURNIF are
    /// built as ntFor|ntTry|ntFinal (ntSkip), :SELECT as ntTry|ntFinal (ntSel), the shared
    /// catch node as ntFor|ntTry (ntCatch), a :PASS/:FAIL node as ntFor|ntTest (ntTCase); ntFunc is
    /// 0 (CodeBlock.LineToBlock).
    /// </summary>
    [Flags]
    internal enum FnNodeFlags
    {
        ntFunc = 0x0,
        ntFor = 0x1,
        ntTry = 0x2,
        ntCatch = ntFor | ntTry,
        ntFinal = 0x4,
        ntCase = ntFor | ntFinal,
        ntSel = ntTry | ntFinal,
        ntSkip = ntFor | ntTry | ntFinal,
        ntTest = 0x8,
        ntTCase = ntFor | ntTest,
        ntLoc = ntTry | ntTest,
        nfTypeMask = 0xF,

        nfBranchFromOwner = 0x10,
        nfBranchFirstOnly = 0x20,
        nfNoBranchToParent = 0x40,
        nfTryAll = 0x80,
        nfTryHasELX = 0x100,
        nfTwoTargets = 0x200,
        nfTest = 0x400,
    }

    /// <summary>
    /// Outcome of defining a function (ConStruct.FnDef, ISessToApl.PutFn). As the accept argument
    /// it lists the errors the caller takes as success.
    /// </summary>
    [Flags]
    public enum FnDefError
    {
        OK = 0,
        HDR_SYNTAX = 0x1,
        OUTER_SYNTAX = 0x2,
        SIDAM = 0x4,
        OTHER = 0x8,
    }

    /// <summary>
    /// What a CodeBlock holds. Saved with the block (CodeBlock/CodeBlockNa Ser constructors).
    /// </summary>
    internal enum CodeBlockType
    {
        Fn,
        Expr,
        Prop,
    }

    /// <summary>
    /// Properties of a CodeBlock. Saved with the block.
    /// </summary>
    [Flags]
    internal enum FnFlags
    {
        Locked = 0x1,
        External = 0x2,
        Def = 0x4,
        Public = 0x8,
        Magic = 0x10,
    }

    /// <summary>
    /// Per-statement state of a function line (FnLineInfo, Stmt.Flags), shared with the session
    /// (ISessToApl.GetFn/PutFn). Only the low byte is saved with a workspace (FnLineInfo writes
    /// (byte)Flags), so the interpreter's flags are the eight below; NonDebugFlags are the ones kept
    /// when a workspace is loaded.
    /// </summary>
    [Flags]
    public enum FnStmtFlags
    {
        None = 0,
        Stop = 0x01,
        Trace = 0x02,
        NoStop = 0x04,
        RegClosed = 0x08,
        Debug_Susp = 0x10,
        Debug_Run = 0x20,
        Debug_Pend = 0x40,
        Debug_Exit = 0x80,
        NonDebugFlags = Stop | Trace | NoStop | RegClosed,
        // The session editors' flags (AlbeTix.APL64WpfSession), kept only while editing.
        Bookmark = 0x100, Break = 0x200, Error = 0x400, Exec = 0x800, Mod = 0x1000, RegionOpen = 0x2000,
        Folded = 0x4000, Hidden = 0x8000, LineCollapsed = 0x10000, HasLocalVariableSyntax = 0x20000, SynRegionCloseBefore = 0x40000,
    }

    /// <summary>
    /// How Apl.ParseName(s) treats a name: Throw raises an error for an ill-formed one,
    /// AllowQuad accepts ⎕-names.
    /// </summary>
    [Flags]
    internal enum ParseNameFlags
    {
        Normal = 0,
        Throw = 0x1,
        AllowQuad = 0x2,
        AssignOp = 0x4,     // the name is the target of an assignment (AlbeTix.APL64WpfSession's spreadsheet editor)
    }

    /// <summary>
    /// What a name denotes (SymDef.Kind).
    /// </summary>
    internal enum SymKind
    {
        Var,
        Nilad,
        Monad,
        Dyad,
        Ambi,
        Method,
        Deferred,
        Fn,
        FnConst,
        Op,
        OpConst,
        Op1,
        Op2,
        Op3,
        NGo,
        Ns,
        Variable,
        Function,
        Operator,
        Niladic,
    }
}
