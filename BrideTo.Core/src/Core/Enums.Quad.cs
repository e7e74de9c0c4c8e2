namespace BrideTo.Core
{
    /// <summary>
    /// Ids of the system names (⎕-names and the inline control-structure entries CS*, CW*). A value
    /// indexes Parser.qtab; entry 0 (Undefined) is never a name, Init_qmap starts at 1. qname is the
    /// dummy placeholder entry (DevComp_Q_Filter).
    /// </summary>
    [DevComp("System Names", "System functions and variables", true, -1, typeof(Parser))]
    internal enum Q
    {
        Undefined,
        A, ACBD, AES, AI, AL, ALX, ARBIN, ARBOUT, ASK, ASKL,
        ASKN, AT, AV, BROTLI, CALL, CARG, CFAPPEND, CFCREATE, CFDROP, CFDUP,
        CFERASE, CFFLUSH, CFHIST, CFHOLD, CFINFO, CFLOCK, CFNAMES, CFNUMS, CFRDCI, CFREAD,
        CFRENAME, CFREPLACE, CFSIZE, CFSTIE, CFSYNC, CFTIE, CFUNTIE, CFVERSION, CHDIR, CM,
        CMD, CN, COPY, CPC, CPCINFO, CPCIS, CR, CRC, CRL, CRLF,
        CRLPC, CS, CSAND, CSCASE, CSCASETHEN, CSCHOOSE, CSCHOOSETF, CSCONTINUE, CSE, CSELF,
        CSELSE, CSGOTO, CSHEAD, CSLEAVE, CSOR, CSR, CSRETURN, CSTAIL, CSTHEN, CT,
        CV, CWAXIS, CWLARG, CWRARG, CWRES, CWSUB, CWVAL, D, DEB, DEF,
        DEFL, DEVCAP, DISCLOSE, DIV, DL, DLB, DLTB, DM, DR, DRIVEINFO,
        DROP, DTB, DTBR, DTR, DV, DYADIC, EDIT, EDITEVENTS, EDITINFO, EDSS,
        ELX, EM, EMBRCS, ENLIST, ERASE, ERROR, EVAL, EX, EXEPATH, EXPAND,
        FAPPEND, FAVAIL, FCREATE, FDROP, FDUP, FERASE, FF, FFLUSH, FHIST, FHOLD,
        FI, FINDINFILES, FIRST, FL, FLIB, FLOCK, FMT, FN, FNAMES, FNEDHIST,
        FNUMS, FRDAC, FRDCI, FREAD, FRENAME, FREPLACE, FRESIZE, FSIZE, FSTAC, FSTIE,
        FTIE, FUNTIE, FX, GC, GUID, GVTE, HT, HTLC, HTLCURL, HTLS,
        IDLIST, IDLOC, INBUF, IO, IR, IT, IT64, L, LC, LCASE,
        LIB, LIBD, LIBS, LJUST, LOAD, LOCK, LOG, LX, MAGIC, MAGIC0,
        MATHNET, MATRIFY, MATTOSS, MESSAGEBOX, MF, MIX, MKDIR, MOM, MONADIC, MSELF,
        NA, NAN, NAPPEND, NARG, NBLENGTH, NC, NCREATE, NERASE, NEVENT, NEWLINE,
        NEXTO, NFE, NFLUSH, NI, NL, NLOCK, NNAMES, NNUMS, NOVALUE, NREAD, NRENAME,
        NREPLACE, NRESIZE, NSELF, NSIZE, NTIE, NUNTIE, ODBC, ODBCSELF, OPENFILEDIALOG, OPENFOLDERDIALOG,
        OS, OVER, OVERV, PATH, PATHCASE, PCOPY, PDIST, PDISTSELF, PENCLOSE, PF,
        PO, PP, PR, PROFILE, PROGRESS, PSAVE, PW, QLOAD, qname, QQDEFAULT,
        QQO, QUAD, QUADP, REPL, REVA, RL, RMDIR, RNET, ROUND, ROWFIND,
        SA, SAVE, SAVEFILEDIALOG, SCOM, SETNEWLINES, SI, SILIMIT, SINL, SIX, SIZE,
        SKD, SKDSELF, SPLASH, SPLIT, SQL, SQLDB2, SQLDB2SELF, SQLITE, SQLITESELF, SQLMY, SQLMYSELF,
        SQLSELF, SS, SSASSIGN, SSCAT, SSCOMPRESS, SSDEB, SSDLB, SSDLTB, SSDROP, SSDTB,
        SSFIND, SSINDEX, SSLEN, SSSHAPE, SSTAKE, SSTOMAT, SSUNIQUE, STOP, STPTR, STRING,
        SYMB, SYS, SYSCONFIGFILE, SYSID, SYSINIT, SYSVER, SYSVERN, TC, TCBEL, TCBS,
        TCDEL, TCESC, TCFF, TCHT, TCLF, TCNL, TCNUL, TELPRINT, TEST, TEXTREPL,
        TF, THROW, TL, TRACE, TRANSLATE, TS, TT, TT32, TYPE, UCASE,
        UCMD, UCMDFILE, UCS, UL, USERID, USERPATH, UTF, VALENCE, VGET, VI,
        VP, VR, VSET, WA, WARG, WATCHPOINT, WATCHPOINTS, WB, WC, WCALL,
        WEVENT, WGIVE, WHERE, WI, WORDREPL, WORDREPLA, WP, WPN, WPP, WPV,
        WPX, WRE, WRES, WSE, WSEINFO, WSELF, WSESELF, WSID, WSLIB, WSNAME,
        WSOWNER, WSSIZE, WSTS, WU, XDR, XFCREATE, XFDUP, XFERASE, XFNAMES, XFNUMS,
        XFRENAME, XFSTIE, XFTIE, XL, XLIB, XLOAD, XNCREATE, XNERASE, XNNAMES, XNNUMS,
        XNRENAME, XNTIE, XRC, ZIP,
        // Added at the end: a saved workspace holds a system name by its number (SymDefQuad QNum).
        ASKEX, RJUST, XSO, XML,    }

    /// <summary>
    /// Kind of a system-name entry (QDef.type): which symbol Init_qmap makes for it.
    /// </summary>
    internal enum QT
    {
        Var,
        Func,
        Fn0,
        // The lexer's names for the same kinds: niladic functions lex as constants, variables as
        // special variables.
        Const = Fn0,
        SpecVar = Var,
    }

    /// <summary>
    /// Status bits of a system-name entry (QDef.sys). An entry without CS is deprecated; Inline
    /// entries are handled by the parser and get no symbol.
    /// </summary>
    [Flags]
    internal enum QS
    {
        CS = 1,
        Inline = 2,
    }

    /// <summary>
    /// System names that are served by the 32-bit interpreter (Apl.A32 QuadGet/QuadSet/QuadCall).
    /// </summary>
    internal enum Q32
    {
        QCHDIR,
        QIT,
        QNARG,
        QNAdef,
        QNAexec,
        QNEVENT,
        QNI,
        QNSELF,
        QWARG,
        QWCALL,
        QWEVENT,
        QWI,
        QWRES,
        QWSELF,
    }

    /// <summary>
    /// Settings of ⎕SA (apl.QuadSa); SymDefQuadLocalSA stores them as the variable's value.
    /// </summary>
    internal enum QuadSa
    {
        Undefined,
        Null,
        Clear,
        Exit,
        Off,
        Error,
    }

    /// <summary>Handler of one ⎕IT64 command (Quad.ItDef).</summary>
    internal delegate Aval OnIT(Apl apl, string name, Aval arg);

    /// <summary>Fills one row of ⎕AT's result for a scope type (QDat1, QDat2).</summary>
    internal delegate void Qdat(int[] output, int idx, SymDef def);

    /// <summary>Clock that ⎕MF reads (apl.MfGetTime): tick count or performance counter.</summary>
    internal delegate long MfTimeProc();
}
