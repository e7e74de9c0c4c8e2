namespace BrideTo.Core;

internal partial class Parser
{
    /// <summary>
    /// The system names, indexed by Q: name, kind and status of each (Quad.Init installs the
    /// handlers). Entry 0 (Q.Undefined) is never a name; the placeholder Q.qname starts with '#', so
    /// it gets a symbol but no map entry. The CS* entries are the control-structure forms the
    /// parser inlines (CSTAIL niladic, the others monadic).
    /// </summary>
    internal static readonly QDef[] qtab = Init_qtab();
    internal static readonly Dictionary<string, QDef> qmap = Init_qmap();

    internal static readonly QDef qdefQUAD = qtab[(int)Q.QUAD];
    internal static readonly QDef qdefQUADP = qtab[(int)Q.QUADP];
    // ⎕NOVALUE (the "no result" of :RETURN) is compiled to XQDNOVALUE, never called.
    internal static readonly QDef qdefNOVALUE = qtab[(int)Q.NOVALUE];

    private static QDef[] Init_qtab()
    {
        var types = new Dictionary<string, QT>();
        foreach (var (list, type) in new[] { (QtVar, QT.Var), (QtFn0, QT.Fn0), (QtFunc, QT.Func) })
            foreach (var name in list.Split(' '))
                types[name] = type;

        var names = Enum.GetNames<Q>();
        var tab = new QDef[names.Length];
        tab[0] = new QDef("#", QT.Var, QS.CS);
        for (int i = 1; i < names.Length; i++)
        {
            string name = names[i];
            if (name == nameof(Q.qname))
                tab[i] = new QDef("#" + name, QT.Var, QS.CS);
            else if (name.StartsWith("CS") && !types.ContainsKey(name))
                tab[i] = new QDef(name, name == nameof(Q.CSTAIL) ? QT.Fn0 : QT.Func, QS.CS | QS.Inline);
            else
                tab[i] = new QDef(name, types[name], QS.CS);
        }
        return tab;
    }

    private const string QtVar =
            "ALX CSELF CT DEVCAP DM ELX HT HTLCURL IO LX NARG NEVENT NSELF ODBCSELF PATHCASE PDISTSELF PO PP " +
            "PR PW qname QQO QUAD QUADP RL SA SILIMIT SKDSELF SQLDB2SELF SQLITESELF SQLMYSELF SQLSELF SYS TL UCMDFILE " +
            "WARG WATCHPOINTS WB WC WEVENT WORDREPLA WRES WSELF WSESELF WSID WSNAME XSO";

    private const string QtFn0 =
            "A ACBD AI AL AV CARG CFNAMES CFNUMS CFVERSION CPCINFO CRLF CWAXIS CWLARG CWRARG CWRES CWSUB " +
            "CWVAL D DYADIC EM EXEPATH FAVAIL FN FNAMES FNUMS GUID L LC LIBS MAGIC0 MONADIC MSELF NAN NEWLINE " +
            "NNAMES NNUMS NOVALUE OS SI SINL SYMB SYSCONFIGFILE SYSID SYSINIT SYSVER SYSVERN TC TCBEL TCBS TCDEL " +
            "TCESC TCFF TCHT TCLF TCNL TCNUL TF TS TT TT32 UL USERID USERPATH VALENCE WA WP WPN WPP WPV WPX " +
            "WSEINFO WSOWNER WSSIZE WSTS WU XFNAMES XFNUMS XNNAMES XNNUMS";

    private const string QtFunc =
            "AES ARBIN ARBOUT ASK ASKEX ASKL ASKN AT BROTLI CALL CFAPPEND CFCREATE CFDROP CFDUP CFERASE CFFLUSH " +
            "CFHIST CFHOLD CFINFO CFLOCK CFRDCI CFREAD CFRENAME CFREPLACE CFSIZE CFSTIE CFSYNC CFTIE CFUNTIE " +
            "CHDIR CM CMD CN COPY CPC CPCIS CR CRC CRL CRLPC CS CSE CSR CV DEB DEF DEFL DISCLOSE DIV DL DLB " +
            "DLTB DR DRIVEINFO DROP DTB DTBR DTR DV EDIT EDITEVENTS EDITINFO EDSS EMBRCS ENLIST ERASE ERROR " +
            "EVAL EX EXPAND FAPPEND FCREATE FDROP FDUP FERASE FF FFLUSH FHIST FHOLD FI FINDINFILES FIRST FL " +
            "FLIB FLOCK FMT FNEDHIST FRDAC FRDCI FREAD FRENAME FREPLACE FRESIZE FSIZE FSTAC FSTIE FTIE FUNTIE " +
            "FX GC GVTE HTLC HTLS IDLIST IDLOC INBUF IR IT IT64 LCASE LIB LIBD LJUST LOAD LOCK LOG MAGIC " +
            "MATHNET MATRIFY MATTOSS MESSAGEBOX MF MIX MKDIR MOM NA NAPPEND NBLENGTH NC NCREATE NERASE NEXTO " +
            "NFE NFLUSH NI NL NLOCK NREAD NRENAME NREPLACE NRESIZE NSIZE NTIE NUNTIE ODBC OPENFILEDIALOG " +
            "OPENFOLDERDIALOG OVER OVERV PATH PCOPY PDIST PENCLOSE PF PROFILE PROGRESS PSAVE QLOAD QQDEFAULT " +
            "REPL REVA RJUST RMDIR RNET ROUND ROWFIND SAVE SAVEFILEDIALOG SCOM SETNEWLINES SIX SIZE SKD SPLASH " +
            "SPLIT SQL SQLDB2 SQLITE SQLMY SS SSASSIGN SSCAT SSCOMPRESS SSDEB SSDLB SSDLTB SSDROP SSDTB " +
            "SSFIND SSINDEX SSLEN SSSHAPE SSTAKE SSTOMAT SSUNIQUE STOP STPTR STRING TELPRINT TEST TEXTREPL " +
            "THROW TRACE TRANSLATE TYPE UCASE UCMD UCS UTF VGET VI VP VR VSET WATCHPOINT WCALL WGIVE WHERE WI " +
            "WORDREPL WRE WSE WSLIB XDR XFCREATE XFDUP XFERASE XFRENAME XFSTIE XFTIE XL XLIB XLOAD XML XNCREATE " +
            "XNERASE XNRENAME XNTIE XRC ZIP";
}
