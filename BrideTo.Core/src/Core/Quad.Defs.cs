namespace BrideTo.Core;

internal partial class Quad
{
    // The handler kinds a system-name entry (QDef) holds; Def tells them apart by their delegate
    // type. A function's monadic form gets a null left argument (Code.XAQD1, XAQD1A).
    internal delegate Aval Get(Apl apl);
    internal delegate void Set(Apl apl, Aval av);
    internal delegate Aval Mon(Apl apl, Aval left, Aval right);
    internal delegate Aval Dy(Apl apl, Aval left, Aval right);
    internal delegate Aval MonAx(Apl apl, Aval left, Aval right, Aval axis);
    internal delegate Aval DyAx(Apl apl, Aval left, Aval right, Aval axis);
    /// <summary>Value a localised system variable falls back to when its saved value is refused.</summary>
    internal delegate Aval UnLocDef();
    /// <summary>Makes the symbol of an entry that needs its own Sym class (⎕CT, ⎕IO, ⎕PP …).</summary>
    internal delegate Sym CustomSym(string name, QDef qdef);
    /// <summary>Defines the APL source of a system function written in APL into apl.MagicFns.</summary>
    internal delegate void Magic(Apl apl, QDef qdef);

    // Handlers of an entry before Def installs its own: every use is a SYNTAX ERROR.
    internal static readonly Get synGet = syn;
    internal static readonly Set synSet = syn;
    internal static readonly Mon synMon = syn;
    internal static readonly Dy synDy = syn;
    internal static readonly MonAx synMonAx = syn;
    internal static readonly DyAx synDyAx = syn;

    // The valence Def fills in when only the other one is given: a VALENCE ERROR.
    internal static readonly Mon valMon = val;
    internal static readonly Dy valDy = val;
    internal static readonly MonAx valMonAx = val;
    internal static readonly DyAx valDyAx = val;

    // The axis forms of a function given without one: an AXIS ERROR.
    internal static readonly MonAx axisMonAx = axis;
    internal static readonly DyAx axisDyAx = axis;

    /// <summary>
    /// Installs the handlers of the system variables and functions (and the entries' own symbol
    /// classes and APL-defined functions) in Parser.qtab; Parser.Init_qmap calls it before it makes
    /// the symbols. A name with no handler (⎕UCMD, compiled inline; ⎕WATCHPOINT) keeps the SYNTAX
    /// ERROR defaults.
    /// </summary>
    internal static void Init()
    {
        Def(Q.A, (Get)A);
        Def(Q.ACBD, (Get)ACBD);
        Def(Q.AI, (Get)AI);
        Def(Q.AL, (Get)AL);
        Def(Q.ALX, (Get)ALX, (Set)ALX);
        Def(Q.AV, (Get)AV);
        Def(Q.CARG, (Get)CARG);
        Def(Q.CFNAMES, (Get)CFNAMES);
        Def(Q.CFNUMS, (Get)CFNUMS);
        Def(Q.CFVERSION, (Get)CFVERSION);
        Def(Q.CPCINFO, (Get)CPCINFO);
        Def(Q.CRLF, (Get)CRLF);
        Def(Q.CSELF, (Get)CSELF, (Set)CSELF);
        Def(Q.CT, (Get)CT, (Set)CT, (CustomSym)CT);
        Def(Q.CWAXIS, (Get)CWAXIS);
        Def(Q.CWLARG, (Get)CWLARG);
        Def(Q.CWRARG, (Get)CWRARG);
        Def(Q.CWRES, (Get)CWRES);
        Def(Q.CWSUB, (Get)CWSUB);
        Def(Q.CWVAL, (Get)CWVAL);
        Def(Q.D, (Get)D);
        Def(Q.DEVCAP, (Get)DEVCAP, (Set)DEVCAP);
        Def(Q.DM, (Get)DM, (Set)DM);
        Def(Q.DYADIC, (Get)DYADIC);
        Def(Q.ELX, (Get)ELX, (Set)ELX);
        Def(Q.EM, (Get)EM);
        Def(Q.EXEPATH, (Get)EXEPATH);
        Def(Q.FAVAIL, (Get)FAVAIL);
        Def(Q.FN, (Get)FN);
        Def(Q.FNAMES, (Get)FNAMES);
        Def(Q.FNUMS, (Get)FNUMS);
        Def(Q.GUID, (Get)GUID);
        Def(Q.HT, (Get)HT, (Set)HT);
        Def(Q.HTLCURL, (Get)HTLCURL, (Set)HTLCURL);
        Def(Q.IO, (Get)IO, (Set)IO, (CustomSym)IO);
        Def(Q.L, (Get)L);
        Def(Q.LC, (Get)LC);
        Def(Q.LIBS, (Get)LIBS);
        Def(Q.LX, (Get)LX, (Set)LX);
        Def(Q.MAGIC, (Magic)MAGIC);
        Def(Q.MAGIC0, (Magic)MAGIC0);
        Def(Q.MONADIC, (Get)MONADIC);
        Def(Q.MSELF, (Get)MSELF);
        Def(Q.NAN, (Get)NAN);
        Def(Q.NARG, (Get)NARG, (Set)NARG);
        Def(Q.NEVENT, (Get)NEVENT, (Set)NEVENT);
        Def(Q.NEWLINE, (Get)NEWLINE);
        Def(Q.NNAMES, (Get)NNAMES);
        Def(Q.NNUMS, (Get)NNUMS);
        Def(Q.NSELF, (Get)NSELF, (Set)NSELF);
        Def(Q.ODBCSELF, (Get)ODBCSELF, (Set)ODBCSELF);
        Def(Q.OS, (Get)OS);
        Def(Q.PATHCASE, (Get)PATHCASE, (Set)PATHCASE);
        Def(Q.PDISTSELF, (Get)PDISTSELF, (Set)PDISTSELF);
        Def(Q.PO, (Get)PO, (Set)PO);
        Def(Q.PP, (Get)PP, (Set)PP, (CustomSym)PP);
        Def(Q.PR, (Get)PR, (Set)PR);
        Def(Q.PW, (Get)PW, (Set)PW, (CustomSym)PW);
        Def(Q.qname, (Get)qname, (Set)qname, (Mon)qname, (Dy)qname, (MonAx)qname, (DyAx)qname);
        Def(Q.QQO, (Get)QQO, (Set)QQO);
        Def(Q.QUAD, (Get)QUAD, (Set)QUAD);
        Def(Q.QUADP, (Get)QUADP, (Set)QUADP);
        Def(Q.RL, (Get)RL, (Set)RL, (CustomSym)RL);
        Def(Q.SA, (Get)SA, (Set)SA, (CustomSym)SA);
        Def(Q.SI, (Get)SI);
        Def(Q.SILIMIT, (Get)SILIMIT, (Set)SILIMIT);
        Def(Q.SINL, (Get)SINL);
        Def(Q.SKDSELF, (Get)SKDSELF, (Set)SKDSELF);
        Def(Q.SQLDB2SELF, (Get)SQLDB2SELF, (Set)SQLDB2SELF);
        Def(Q.SQLITESELF, (Get)SQLITESELF, (Set)SQLITESELF);
        Def(Q.SQLMYSELF, (Get)SQLMYSELF, (Set)SQLMYSELF);
        Def(Q.SQLSELF, (Get)SQLSELF, (Set)SQLSELF);
        Def(Q.SYMB, (Get)SYMB);
        Def(Q.SYS, (Get)SYS, (Set)SYS);
        Def(Q.SYSCONFIGFILE, (Get)SYSCONFIGFILE);
        Def(Q.SYSID, (Get)SYSID);
        Def(Q.SYSINIT, (Get)SYSINIT);
        Def(Q.SYSVER, (Get)SYSVER);
        Def(Q.SYSVERN, (Get)SYSVERN);
        Def(Q.TC, (Get)TC);
        Def(Q.TCBEL, (Get)TCBEL);
        Def(Q.TCBS, (Get)TCBS);
        Def(Q.TCDEL, (Get)TCDEL);
        Def(Q.TCESC, (Get)TCESC);
        Def(Q.TCFF, (Get)TCFF);
        Def(Q.TCHT, (Get)TCHT);
        Def(Q.TCLF, (Get)TCLF);
        Def(Q.TCNL, (Get)TCNL);
        Def(Q.TCNUL, (Get)TCNUL);
        Def(Q.TF, (Get)TF);
        Def(Q.TL, (Get)TL, (Set)TL);
        Def(Q.TS, (Get)TS);
        Def(Q.TT, (Get)TT);
        Def(Q.TT32, (Get)TT32);
        Def(Q.UCMDFILE, (Get)UCMDFILE, (Set)UCMDFILE);
        Def(Q.UL, (Get)UL);
        Def(Q.USERID, (Get)USERID);
        Def(Q.USERPATH, (Get)USERPATH);
        Def(Q.VALENCE, (Get)VALENCE);
        Def(Q.WA, (Get)WA);
        Def(Q.WARG, (Get)WARG, (Set)WARG);
        Def(Q.WATCHPOINTS, (Get)WATCHPOINTS, (Set)WATCHPOINTS);
        Def(Q.WB, (Get)WB, (Set)WB);
        Def(Q.WC, (Get)WC, (Set)WC);
        Def(Q.WEVENT, (Get)WEVENT, (Set)WEVENT);
        Def(Q.WORDREPLA, (Get)WORDREPLA, (Set)WORDREPLA);
        Def(Q.WP, (Get)WATCHPOINTS);
        Def(Q.WPN, (Get)WPN);
        Def(Q.WPP, (Get)WPP);
        Def(Q.WPV, (Get)WPV);
        Def(Q.WPX, (Get)WPX);
        Def(Q.WRES, (Get)WRES, (Set)WRES);
        Def(Q.WSEINFO, (Get)WSEINFO);
        Def(Q.WSELF, (Get)WSELF, (Set)WSELF);
        Def(Q.WSESELF, (Get)WSESELF, (Set)WSESELF);
        Def(Q.WSID, (Get)WSID, (Set)WSID);
        Def(Q.WSNAME, (Get)WSNAME, (Set)WSNAME);
        Def(Q.WSOWNER, (Get)WSOWNER);
        Def(Q.WSSIZE, (Get)WSSIZE);
        Def(Q.WSTS, (Get)WSTS);
        Def(Q.WU, (Get)WU);
        Def(Q.XFNAMES, (Get)XFNAMES);
        Def(Q.XFNUMS, (Get)XFNUMS);
        Def(Q.XNNAMES, (Get)XNNAMES);
        Def(Q.XNNUMS, (Get)XNNUMS);
        Def(Q.XSO, (Get)XSO, (Set)XSO);
        DefFns();
    }

    // The ⎕ functions that take arguments, by the valence their handler serves (read from each
    // handler's body; a monadic call gets a null left argument): QfMon never reads its left
    // argument, QfDy reads it with no null check (itself or in the helper it hands it to), QfBoth
    // checks for a null one or hands it on to a helper that decides. The Ax lists name the axis forms.
    private const string QfMon =
            "AES ARBIN ARBOUT BROTLI CALL CFDROP CFFLUSH CFHIST CFHOLD CFINFO CFLOCK CFREAD CFSIZE CFUNTIE DEFL " +
            "DISCLOSE DRIVEINFO DROP DTBR EDIT EMBRCS EVAL FI FINDINFILES FIRST FLIB IDLOC LIB LOAD MATHNET " +
            "MESSAGEBOX MIX MKDIR MOM OPENFILEDIALOG OPENFOLDERDIALOG PF PROGRESS QLOAD RJUST RMDIR RNET SAVEFILEDIALOG " +
            "SPLASH SPLIT SSLEN SSSHAPE SSUNIQUE STPTR TEST VI VP WSLIB XL XLIB XLOAD XRC";

    private const string QfDy =
            "ASK ASKEX ASKL ASKN CFAPPEND CFCREATE CFDUP CFERASE CFRENAME CFREPLACE CFSTIE DIV EXPAND FAPPEND " +
            "FCREATE FREPLACE FRESIZE FSTAC NAPPEND NCREATE NERASE NEXTO NRENAME NREPLACE NRESIZE PENCLOSE REPL " +
            "SETNEWLINES SS SSASSIGN SSDROP SSFIND SSINDEX SSTAKE TEXTREPL XFCREATE XFDUP ZIP";

    private const string QfBoth =
            "AT CFRDCI CFSYNC CFTIE CHDIR CM CMD CN " +
            "COPY CPC CPCIS CR CRC CRL CRLPC CS CSE CSR CV DEB DEF DL DLB DLTB DR DTB DTR DV EDITEVENTS EDITINFO " +
            "EDSS ENLIST ERASE ERROR EX FDROP FDUP FERASE FF FFLUSH FHIST FHOLD FL FLOCK FMT FNEDHIST " +
            "FRDAC FRDCI FREAD FRENAME FSIZE FSTIE FTIE FUNTIE FX GC GVTE HTLC HTLS IDLIST INBUF IR IT " +
            "IT64 LCASE LIBD LJUST LOCK LOG MATRIFY MATTOSS MF NA NBLENGTH NC NFE NFLUSH NI NL " +
            "NLOCK NREAD NSIZE NTIE NUNTIE ODBC OVER OVERV PATH PCOPY PDIST PROFILE PSAVE QQDEFAULT REVA " +
            "ROUND ROWFIND SAVE SCOM SIX SIZE SKD SQL SQLDB2 SQLITE SQLMY SSCAT SSCOMPRESS SSDEB SSDLB SSDLTB " +
            "SSDTB SSTOMAT STOP STRING TELPRINT THROW TRACE TRANSLATE TYPE UCASE UCS UTF VGET VR VSET WCALL WGIVE " +
            "WHERE WI WORDREPL WRE WSE XDR XFERASE XFRENAME XFSTIE XFTIE XML XNCREATE XNERASE XNRENAME " +
            "XNTIE";

    private const string QfMonAx = "MIX SPLIT";
    private const string QfDyAx = "EXPAND PENCLOSE REPL";

    /// <summary>Installs each listed function's handler, found by its name, as the delegate kinds given.</summary>
    private static void DefFns()
    {
        foreach (var (names, kinds) in new[] { (QfMon, new[] { typeof(Mon) }), (QfDy, [typeof(Dy)]), (QfBoth, [typeof(Mon), typeof(Dy)]),
                                                (QfMonAx, [typeof(MonAx)]), (QfDyAx, [typeof(DyAx)]) })
            foreach (string name in names.Split(' '))
                Def(Enum.Parse<Q>(name), kinds.Select(kind => (object)Delegate.CreateDelegate(kind, typeof(Quad), name)).ToArray());
    }
}
