namespace BrideTo.Core;

/// <summary>
/// Names: the symbol table, turning text into symbols, the def a name has at a given scope of the
/// state indicator, and the definition of functions (through ConStruct).
/// </summary>
public partial class Apl
{
    internal SymTab SymTab { get; set; }

    internal ConStruct ConStruct { get; }

    /// <summary>The ⎕ functions defined in APL, by ⎕-name number (filled on first call, QDef).</summary>
    internal CodeBlock[] MagicFns;

    /// <summary>Editor options: sort the local names of a header, and separate them by blanks.</summary>
    public bool SortLocals { get; set; }

    public bool WhiteSpaceLocals { get; set; }

    /// <summary>The symbol of the name in text[index..end), blanks around it skipped; index ends after it.</summary>
    internal Sym ParseName(Chars text, ref int index, int end, ParseNameFlags flags = ParseNameFlags.Normal)
    {
        while (index < end && Parser.IsWhite(text[index]))
            index++;
        if (index < end && text[index] == '⎕')
        {
            int start = ++index;
            while (index < end && Parser.IsID(text[index]))
                index++;
            QDef qdef = flags.HasFlag(ParseNameFlags.AllowQuad) && index > start
                ? Parser.LookupQname(text.Substring(start, index - start)) : null;
            if (qdef?.sym != null)
                return qdef.sym;
        }
        else
        {
            string name = Parser.ScanID(text, ref index, end);
            if (name.Length > 0)
                return SymTab[name];
        }
        if (flags.HasFlag(ParseNameFlags.Throw))
            throw new DomainError();
        return null;
    }

    /// <summary>The symbol of the one name that text[start..end) holds, or null (or an error) when it holds no well-formed name.</summary>
    internal Sym ParseName(Chars text, int start, int end, ParseNameFlags flags = ParseNameFlags.Normal)
    {
        Sym sym = ParseName(text, ref start, end, flags);
        while (start < end && Parser.IsWhite(text[start]))
            start++;
        if (start == end)
            return sym;
        if (flags.HasFlag(ParseNameFlags.Throw))
            throw new DomainError();
        return null;
    }

    internal Sym ParseName(Chars text, ParseNameFlags flags = ParseNameFlags.Normal) => ParseName(text, 0, text.Length, flags);

    internal Sym ParseName(string name, ParseNameFlags flags = ParseNameFlags.Normal) => ParseName(new Chars(name), flags);

    internal Sym ParseName(Aval name, ParseNameFlags flags = ParseNameFlags.Normal) => ParseName(name.GetChars(true), flags);

    /// <summary>
    /// The names of a list (blank separated), a matrix (one per row) or a nested vector (one per
    /// item); an ill-formed name gives null in its place.
    /// </summary>
    internal List<Sym> ParseNames(Aval names, ParseNameFlags flags = ParseNameFlags.Normal)
    {
        List<Sym> syms = [];
        if (names.Type == DT.Aval)
        {
            for (int i = 0; i < names.Nelm; i++)
                syms.Add(ParseName(names.Pick(i), flags));
        }
        else if (names.Rank == 2)
        {
            Chars text = names.Type switch
            {
                DT.Zc => new Chars(names.ZcValues),
                DT.Char => new Chars(names.CharValues),
                _ => throw new DomainError(),
            };
            int cols = names.Shape[1];
            for (int start = 0; start < text.Length; start += cols)
                syms.Add(ParseName(text, start, start + cols, flags));
        }
        else
        {
            Chars text = names.GetChars();
            int end = text.Length;
            for (int i = text.SkipWhite(0); i < end; i = text.SkipWhite(i))
            {
                int start = i;
                while (i < end && !Parser.IsWhite(text[i]))
                    i++;
                syms.Add(ParseName(text, start, i, flags));
            }
        }
        return syms;
    }

    /// <summary>
    /// The def the name has as seen from the frame scope levels below the top (0: the current
    /// def). A frame keeps, in its locals, the def a name had before the frame localized it.
    /// </summary>
    internal SymDef SymDefAtScope(Sym sym, int scope)
    {
        if (sym == null)
            return null;
        List<Si> above = [];
        for (Si si = Si; above.Count < scope && si.Type != SiType.FNEOS; si = si.PrevSi)
            above.Add(si);
        for (int i = above.Count - 1; i >= 0; i--)
        {
            foreach (SymDef def in above[i].Locs ?? [])
            {
                if (def?.Owner == sym)
                    return def;
            }
        }
        return sym.Def;
    }

    /// <summary>The name if text is one well-formed name, else null.</summary>
    internal static string CheckName(string text)
    {
        Chars chars = new(text);
        int index = 0;
        string name = Parser.ScanID(chars, ref index, chars.Length);
        return name.Length > 0 && index == chars.Length ? name : null;
    }

    internal void DefineFunc(string src) => ConStruct.DefineFunc(new Chars(src));

    internal void DefineMagicFunc(QDef qdef, string src) => ConStruct.DefineFunc(new Chars(src), qdef: qdef);

    /// <summary>Defines a function; its name, or null when the definition failed (errLine, errStmt, errMsg tell why).</summary>
    internal string DefineFuncEx(string src, out int errLine, out int errStmt, out string errMsg, int headLine = 0,
        DateTime? dateTime = null, bool flocked = false)
        => ConStruct.DefineFuncEx(new Chars(src), out errLine, out errStmt, out errMsg, headLine, null, dateTime, flocked);

    internal FnDefError FnDef(Chars src, FnStmtFlags[] flags, FnDefError accept, out int errLine, out int errStmt,
        out string errMsg, out string name, DceasInfo dceasInfo = null)
        => ConStruct.FnDef(src, flags, accept, out errLine, out errStmt, out errMsg, out name, dceasInfo);

    internal FnDefError FnDef(Chars src, FnLineInfo[] info, FnDefError accept, out int errLine, out int errStmt,
        out string errMsg, out string name, DceasInfo dceasInfo = null)
        => ConStruct.FnDef(src, info, accept, out errLine, out errStmt, out errMsg, out name, dceasInfo);

    /// <summary>
    /// The editing history of the function fnName not yet committed (info) and the name the
    /// function has (efn); both stay as they are when it has none.
    /// </summary>
    internal void GetDceasInfo(string fnName, ref string efn, ref DceasInfo info)
    {
        if (SymTab.Table.TryGetValue(fnName, out Sym sym) && sym.HasCode && sym.GetCodeBlock() is { DceasInfo: not null } block)
        {
            efn = block.Name;
            info = block.DceasInfo;
        }
    }

    /// <summary>The editing histories of the functions not yet committed.</summary>
    internal List<DceasInfo> GetDceasInfoList()
        => SymTab.Table.Values.Where(sym => sym.HasCode).Select(sym => sym.GetCodeBlock()?.DceasInfo)
            .Where(info => info != null).ToList();

    /// <summary>A watchpoint can be set on a well-formed name that is not a function or a label.</summary>
    internal bool IsValidWatchName(string name)
    {
        name = CheckName(name);
        return name != null && !(SymTab.Table.TryGetValue(name, out Sym sym) && (sym.HasCode || sym.IsLabel));
    }

    /// <summary>The trace line of the current statement: the function name, line number and result.</summary>
    internal string FormatFnLn(bool withResult)
    {
        string text = $"{(Si.Block.Name.Length > 0 ? Si.Block.Name : "{}")}[{Si.CurrLine}]";
        Aval result = withResult && StackIndex > Si.PrevVs ? Peek() : null;
        if (result == null)
            return text;
        Aval shown = Prim.Thorn(this, null, result);
        return shown.Rank <= 1 ? text + " " + shown.GetString() : text;
    }

    /// <summary>
    /// Checks, after a call, that a value is there when the code that follows needs one: no value
    /// (null) on top before such code is a VALUE ERROR; a statement end takes none.
    /// </summary>
    internal void lafvek()
    {
        Code next = NextCode;
        if (StackIndex >= 0 && Peek() == null && next != null && Code.query_lafvek(next)
            && next is not (Code.XEOSD or Code.XEOSID or Code.XEOSIN or Code.XEOSN or Code.XStmt))
            throw new ValueError();
    }
}
