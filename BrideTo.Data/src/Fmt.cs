using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace BrideTo.Data;

internal class Fmt {
    private int quadPP;
    private double quadCT;
    private int quadPW;
    private bool EmitBellGlyphInOutput;
    public int BellCount;
    public bool ShowBell;
    public const char BellGlyph = '␇';
    private Chars qFmtString;
    private int qFmtInd;
    private int qfmtIndPrev;
    private int startOfField;
    private bool fieldDefined;
    private int qFmtLen;
    private FieldType fieldtype;
    private int fieldw;
    private int frepfact;
    private bool dfieldfound;
    private FmtCs ffmtcs;
    private FmtStrings fmts;
    private FmtFlags fmtflags;
    private FmtSent[] fstack;
    private int fstackptr;
    private const int FSTACKSIZE = 10;
    private const int MAX_FIELD_SIZE = 32767;
    private FmtToken ft;
    private int fmtk;
    private char[] ResBuf;
    private int ResIndex;
    private Putcfn putcfn;
    private Putnlfn putnlfn;
    private Foldfn foldfn;
    private Dfmtfn dfmtfn;
    private const int DPLYBUFSIZE = 2048;
    private char[] dplybuf;
    private int expandtrigger;
    private int dplyptr;
    private int fmtptr;
    private char[] qqbuf;
    private int qqbufptr;
    private bool dplyflag;
    private bool fmtovfl;
    private int cursor;
    private int fmtzlclen;
    private int nFmtCs;
    private int qqtrigger;
    private int qqwall;
    private List<string> dplyList;
    private int odRank;
    private int[] odCounts;
    private int[] odShape;
    private FmtStats fstats;
    private const int WorkBufSize = 512;
    private const int MAXDPLYSIZE = 24;
    private const int EXPSIZE = 5;
    private const int OutBufSize = 40;
    private const int OutBufTail = 18;
    private const int OutBufMid = 22;

    // ReSharper disable once FieldCanBeMadeReadOnly.Local
    private char fnine = '9';

    private char fzee = 'Z',
        fstar = '*',
        funder = '_',
        fdot = '.',
        fcomma = ',',
        fzero = '0';

    private double fpseudo0 = 0.0;
    private bool qqout = false;

    private char[] WorkBuf { get; } = new char[1024];
    private char[] OutBuf { get; } = new char[OutBufSize];

    internal char WrapChar { get; set; } = '⤾';
    private int maxLines = int.MaxValue;
    private int lineCount = 0;
    private FormatOutputProc fcp = null;

    internal Fmt(int pp, double ct, int pw = int.MaxValue, bool emitBellGlyphInOutput = false) {
        quadPP = pp;
        quadCT = ct;
        quadPW = pw;
        EmitBellGlyphInOutput = emitBellGlyphInOutput;
        FetchCs = new FetchCs();
    }

    // ReSharper disable once UnusedMethodReturnValue.Local
    internal static int EstimateFormattedLines(Data.Aval aval) {
        if (aval.Nelm == 0)
            return 0;
        
        var rank = aval.Rank; 
        if (rank <= 1) 
            return 1;

        int lines = 1;

        int level = 0;
        foreach (int length in Enumerable.Reverse(aval.Shape).Skip(1)) {
            lines = (lines + level) * length - level;
            ++level;
        }

        return lines;
    }

    public FetchCs FetchCs { get; }

    private int OutNext { get; set; }

    private int OutStart { get; set; }

    private int OutEnd { get; set; }

    private int OutPoint { get; set; }

    private static double[] AdTens { get; } = Enumerable.Range(0, 32).Select(i => double.Parse("1e" + i, System.Globalization.CultureInfo.InvariantCulture)).ToArray();

    private static double[] AdTens32 { get; } = [1e32, 1e64, 1e128, 1e256];

    private static Data.Aval UnknownMarker { get; }

    private static Data.Aval UcsScalarMarker { get; }

    private static Data.Aval UcsArrayMarker { get; }

    /// <summary>
    /// Produces the display lines for an array. Simple data goes through fmtarray into the line
    /// buffer. Nested or string data is first formatted to a character matrix by ThornAval, then
    /// cut at the print width by Scissor. With fcp set, lines are passed to the callback and null
    /// is returned.
    /// </summary>
    internal string[] Display(Data.Aval r, bool quotequad, int maxLines = int.MaxValue,
        FormatOutputProc fcp = null) {
        var fetchType = FetchType.C;
        // A higher-rank empty array displays as no lines at all.
        if (r.Rank > 1 && r.Nelm == 0) {
            return new string[] { };
        }

        dplysetg(quotequad, maxLines, fcp);

        var dt = r.Type;
        switch (dt) {
            case DT.Zc:
            case DT.Char:
            case DT.Ucs:
            case DT.Bool:
                nFmtCs = r.Rank > 1 ? 1 : 0;
                break;
            case DT.String when r.Rank == 0:
                nFmtCs = 0;
                r = new Data.Aval(r.StringValues[0].ToCharArray());
                break;
            case DT.Int:
            case DT.Double: {
                nFmtCs = r.Rank <= 1 ? 0 : r.Shape[r.Rank - 1];
                break;
            }
            case DT.String:
            case DT.Aval: {
                putcfn = fc;
                this.ShowBell = true; // normally, display bell glyph as char
                putnlfn = fnl;
                foldfn = nullfo;
                var z = ThornAval(r);
                // ThornAval uses the display buffer setup while formatting items, so the setup is
                // done again before output begins.
                dplysetg(quotequad, maxLines, fcp);
                var columnCount = z.Shape[z.Rank - 1];
                // A result with more than one row goes through Scissor for width folding. A single
                // row is shown again as a character vector.
                if (z.Nelm != columnCount) {
                    if (r.IsCharOrZc())
                        Scissor(z, false, quotequad);
                    else
                        Scissor(z, true, quotequad);
                    return FinishDisplay();
                }

                return Display(z, quotequad, maxLines, fcp);
            }
            default:
                throw new NonceError($"FIXME: Not yet able to display datatype {r.Type}");
        }

        FmtCs[] xFmtCs = null;
        if (nFmtCs > 0) {
            xFmtCs = new FmtCs[nFmtCs];
            var k = r.Nelm / nFmtCs;

            switch (dt) {
                case DT.Zc or DT.Char or DT.Ucs:
                    xFmtCs[0].width = 1;
                    break;
                case DT.Bool:
                    xFmtCs[0].width = 2;
                    break;
                case DT.Int: {
                    var c = 0;
                    for (var j = 0; j < nFmtCs; j++) {
                        xFmtCs[j].width = 1 + intfldw(r.IntValues, c, k, nFmtCs);
                        xFmtCs[j].type = 'i';
                        c++;
                    }

                    break;
                }
                case DT.Double:
                    mkffmtcs(xFmtCs, r, quadPP);
                    fetchType = FetchType.F;
                    break;
                default:
                    throw new NonceError($"Datatype '{dt}' not yet handled");
            }
        }

        fmtarray(r, xFmtCs, fetchType, null, false);
        if (qqout) flushbuf();
        return FinishDisplay();
    }

    /// <summary>
    /// With a callback, any remaining lines are passed on and null is returned. Otherwise the
    /// collected lines are returned.
    /// </summary>
    private string[] FinishDisplay() {
        if (fcp != null) {
            if (dplyList.Count > 0) {
                fcp(dplyList);
            }

            return null;
        }

        return dplyList.ToArray();
    }

    internal string[] GridFormat(Data.Aval a, int maxRows, int maxCols, out bool more) {
        more = false;

        var dt = a.Type;
        if (dt == DT.Aval || a.Nelm == 0) {
            var limit = maxRows * maxCols;
            var text = a.ToString(limit + 1);
            if (text.Length > limit) {
                more = true;
            }
        }

        return null; // do not handle these special cases
    }

    /// <summary>
    /// Monadic or dyadic format. It computes the result shape first, with last axis y and the other
    /// axes copied or flattened. fmtarray then fills the preallocated matrix through fc and fnl.
    /// The recursing argument asks for a matrix with blank separator lines between planes, used for
    /// nested items.
    /// </summary>
    internal Data.Aval Thorn(Data.Aval left, Data.Aval right, bool recursing) {
        int x;
        int y;
        int z;
        int ec;
        int[] xs;
        var fmtIndex = 0;
        var fetchType = FetchType.C;
        FmtCs[] xFmtCs = null;
        fmtdefault();
        funder = '0';

        // Character data is already text. It is returned as it is, except that a nested call turns
        // Zc into Char, and higher ranks still need their planes flattened into a matrix.
        if (left == null || left.Nelm == 0) {
            if (right.IsCharOrZc() && !(recursing && right.Rank > 2)) {
                if (recursing && right.Type == DT.Zc) {
                    return right.ConvertToChar();
                }

                return right;
            }

            if (right.IsEmpty) {
                return right.MakeLike(recursing ? DT.Char : DT.Zc);
            }
        }

        var ncols = 1; // number of columns
        var nr = right.Rank; // rank of right
        var shapeOfRight = right.Shape; // shape of right
        if (nr == 0) {
            x = 1;
        }
        else {
            x = shapeOfRight[nr - 1];
            var j = nr;
            // ncols holds the product of all axes except the last, which is the number of rows in
            // the result. Overflow raises an error.
            while (--j > 0) {
                ncols = checked(ncols * shapeOfRight[j - 1]);
            }
        }

        if (left == null) {
            dfmtfn = dfmt;
            switch (right.Type) {
                case DT.Zc or DT.Char or DT.Ucs:
                    y = x;
                    nFmtCs = 0;
                    break;
                case DT.String when nr == 0: {
                    var s = right.StringValues[0];
                    right = new Data.Aval(s.ToCharArray());
                    y = s.Length;
                    nFmtCs = 0;
                    break;
                }

                case DT.Bool:
                    nFmtCs = nr <= 1 ? 0 : 1;
                    if (nFmtCs > 0) {
                        xFmtCs = new FmtCs[nFmtCs];
                        xFmtCs[0].width = 2;
                        xFmtCs[0].type = 'i';
                    }

                    // A Boolean takes two characters per value, with no leading blank at rank
                    // below two.
                    y = 2 * x;
                    if (nr < 2)
                        y--;
                    break;
                case DT.Int or DT.Double:
                    y = 0;
                    nFmtCs = x;
                    xFmtCs = new FmtCs[nFmtCs];
                    if (right.Type == DT.Int) {
                        fmtIndex = 0;
                        for (var i = 0; i < nFmtCs; i++) {
                            var width = intfldw(right.IntValues, fmtIndex, ncols, nFmtCs);
                            // Each column after the first, and the first column of a matrix, gets
                            // one separating blank.
                            if (i > 0 || nr > 1)
                                width++;
                            xFmtCs[i].width = width;
                            xFmtCs[i].type = 'i';
                            y += width;
                            fmtIndex++;
                        }
                    }
                    else {
                        fetchType = FetchType.F;
                        mkffmtcs(xFmtCs, right, quadPP);
                        // A vector needs no leading separator, so the first field loses a
                        // position. nFmtCs is later set to zero, so the values are printed with
                        // default display instead of these column formats.
                        if (nr < 2) {
                            xFmtCs[0].width--;
                            xFmtCs[0].dpt--;
                        }

                        for (var i = 0; i < nFmtCs; i++) {
                            y += xFmtCs[i].width;
                        }

                        // Default display drops trailing zeros and a bare point (1E10, not 1.0E10), so
                        // a vector's width is what doutg writes, with a blank between values.
                        if (nr < 2) {
                            nFmtCs = 0;
                            y = x - 1;
                            foreach (var d in right.DoubleValues)
                                y += doutg(d, WorkBuf, 0, quadPP);
                        }
                    }

                    break;
                case DT.String:
                case DT.Aval:
                    return ThornAval(right);
                default:
                    return UnknownMarker;
            }
        }
        else {
            fetchType = FetchType.F;
            dfmtfn = fpfmt;
            if (left.Rank > 1)
                throw new RankError();
            if (left.Nelm == 0)
                throw new LengthError();
            if (right.IsCharOrZc() && right.Nelm != 0)
                throw new DomainError();
            var lvals = left.AsInt();
            ec = lvals.Length;
            // A single number n means (0 n): width computed from the data, with n decimals.
            if (ec == 1) {
                lvals = new[] { 0, lvals[0] };
                ec = 2;
            }
            else if ((ec & 1) != 0) {
                throw new LengthError();
            }

            // With (0 n), one common width covers all values; mwfmtcs reads every value to find
            // it.
            if (ec == 2 && lvals[0] == 0 && lvals[1] > 1) {
                nFmtCs = 1;
                xFmtCs = new FmtCs[nFmtCs];
                FetchCs.Init(right, FetchType.F);
                var s = lvals[1];
                if (s > WorkBufSize)
                    throw new DomainError();
                mwfmtcs(ref xFmtCs[0], FetchCs, s, right.Nelm);
            }
            else {
                nFmtCs = x;
                xFmtCs = new FmtCs[nFmtCs];
                mkdyfmt(xFmtCs, lvals, right);
            }

            y = 0;
            ec = x;
            z = 0;
            // Adds up the width of every column, reusing the formats in cycles when there are
            // fewer formats than columns.
            while (!((ec = ec - 1) < 0)) {
                if (z >= nFmtCs) {
                    z = 0;
                }

                y += xFmtCs[z].width;
                z++;
            }
        }

        shapeOfRight = right.Shape;
        var cuv = 0;
        if (recursing) {
            // A nested call always produces a matrix (or a vector for rank 1). Its rows are all
            // rows plus the blank lines between planes.
            x = Math.Min(2, Math.Max(1, nr));
            xs = new int[x];
            if (x > 1) {
                xs[cuv++] = ncols;
            }
        }
        else {
            x = Math.Max(1, nr);
            xs = new int[x];
            while (!((x = x - 1) < 1)) {
                xs[cuv] = shapeOfRight[cuv];
                cuv++;
            }
        }

        xs[cuv] = y;
        Data.Aval z1;
        if (recursing) {
            ncols = ncols + BlankSepLines(right);
            if (xs.Length > 1) {
                xs[0] = ncols;
            }

            z1 = new Data.Aval(DT.Char, xs);
        }
        else {
            z1 = new Data.Aval(DT.Char, xs);
        }

        // Each character of the result is written exactly once, by position. The assert guards
        // against a row count that does not match the blank lines.
        Debug.Assert(z1.Nelm == ncols * y);
        if (0 < z1.Nelm) {
            putcfn = fc;
            ShowBell = true; // normally, display bell glyph as char
            putnlfn = fnl;
            foldfn = nullfo;
            fmtzlclen = y;
            fmtarray(right, nFmtCs > 0 ? xFmtCs : null, fetchType, z1, recursing);
        }

        return z1;
    }


    /// <summary>
    /// Formats a nested or string array. The first pass collects the statistics of each column, the
    /// second formats every item using the column formats, and glueup joins them together.
    /// </summary>
    internal Data.Aval ThornAval(Data.Aval arg) {
        int i;
        int j;
        getfchinc(arg, out var nr, out var ncols);

        var z1 = Data.Aval.MakeLike(arg, DT.Aval);

        var xFmtCs = xfcsinit(ncols);

        i = 0;
        for (; i < ncols; i++) {
            clrfstats();
            j = 0;
            while (j < nr) {
                getxfstats(arg, j, i, ncols);
                j++;
            }

            mkxfcs(ref xFmtCs[i]);
        }

        var frankMap = new FmtRankMap(z1.Nelm);
        AvalArray zz = z1.AvalValues;
        i = 0;
        for (; i < ncols; i++) {
            j = 0;
            while (j < nr) {
                fmtxitem(xFmtCs, arg, zz, j, i, ncols, frankMap);
                j++;
            }
        }

        // A simple array is glued with no edge padding, while nested or string arrays get one
        // blank column at each edge.
        var flag = arg is { HasNested: false, Type: not DT.String };
        var result = glueup(z1, xFmtCs, flag ? 0 : 1, frankMap);
        // A result with a single row from an argument of rank below two becomes a vector.
        if (arg.Rank < 2 && result.Shape[0] == 1) {
            result.Shape = new[] { result.Nelm };
        }

        return result;
    }

    // PRE: Predicate is true if ⍺⍺ is QuadFmt, and we get the left argument ⍺ and the right argument ⍵.
    // POST: Returns: Aval of formatted output, or empty array if error
    internal Data.Aval QuadFmt(Data.Aval left, Data.Aval right) {
        qFmtString = qfmtlarg(left);
        qFmtLen = qFmtString.Length;
        var array = qfmtrarg(right);

        var num = array.Length;
        var flag = false;

        var zlclrows = 0;
        var zlclcols = 0;
        var indR = 0;
        var index = 0;

        var num7 = 0;
        var zlc1Shape = default(Data.Aval);
        var num8 = 0;
        var num9 = 0;
        char[] zvals = null;

        for (var z2PassNum = 1; z2PassNum <= 2; z2PassNum++) {
            if (z2PassNum == 2) {
                // Guards the result size against overflow before allocating.
                Num.TimesLimit(zlclrows, indR);
                zlc1Shape = new Data.Aval(DT.Char, zlclrows, indR);
                if (zlc1Shape.Nelm == 0)
                    return zlc1Shape;
                zvals = zlc1Shape.CharValues;
                zlc1Shape.SetAllChars(' ');
                num9 = 0;
                index = 0;
                num8 = 0;
            }

            if (z2PassNum == 1) {
                zlclrows = 0;
                indR = 0;
                index = 0;
                dfieldfound = false;
                flag = true;
            }
            else
                flag = false;

            fmtinit();
            qFmtInd = 0;
            for (var i = 0; i < num; i++) {
                var arg = array[i];
                var dt = arg.Type;
                var rank = arg.Rank;
                if (rank < 2) {
                    zlclcols = 1;
                    num7 = arg.Nelm;
                    if (z2PassNum == 2) {
                        FetchCs.Init(arg, arg.IsNum() ? FetchType.F : FetchType.C);
                    }
                }
                else {
                    var shape = arg.Shape;
                    zlclcols = shape[rank - 1];
                    num7 = 1;
                    for (var j = 0; j < rank - 1; j++) {
                        num7 = Num.TimesLimit(num7, shape[j]);
                    }

                    if (z2PassNum == 2) {
                        ifmtfcs(arg, FetchCs, arg.IsNum() ? FetchType.F : FetchType.C);
                    }
                }

                if (z2PassNum == 1) {
                    zlclrows = Math.Max(zlclrows, num7);
                }

                // Takes one field for each column of the current argument. Text and tab fields
                // before it are consumed and placed before the data field.
                while (!((zlclcols = zlclcols - 1) < 0)) {
                    getfield();
                    while (fieldtype == FieldType.FILL) {
                        if (fmts.tstr.len > 0) {
                            if (z2PassNum == 2) {
                                textfill(zvals, num9, zlclrows, indR);
                            }

                            if (flag) {
                                fieldset(ref index, ref indR);
                            }
                            else {
                                fieldset(ref index, ref num8);
                            }
                        }
                        else {
                            if (flag) {
                                tabset(ref index, ref indR);
                            }
                            else {
                                tabset(ref index, ref num8);
                            }
                        }

                        if (z2PassNum == 2)
                            num9 = index;
                        getfield();
                    }

                    if (z2PassNum == 2) {
                        colformat(FetchCs, zvals, num9, num7, indR, dt);
                    }

                    if (flag) {
                        fieldset(ref index, ref indR);
                    }
                    else {
                        fieldset(ref index, ref num8);
                    }

                    if (z2PassNum == 2) {
                        num9 = index;
                        FetchCs.Inc2();
                    }
                }
            }

            // After the last argument, any text fields left in the picture are still written,
            // until getfield reports the picture ended.
            if (!getfield()) {
                while (fieldtype == FieldType.FILL) {
                    if (fmts.tstr.len > 0) {
                        if (z2PassNum == 2) {
                            textfill(zvals, num9, zlclrows, indR);
                        }

                        if (flag) {
                            fieldset(ref index, ref indR);
                        }
                        else {
                            fieldset(ref index, ref num8);
                        }
                    }
                    else {
                        if (flag) {
                            tabset(ref index, ref indR);
                        }
                        else {
                            tabset(ref index, ref num8);
                        }
                    }

                    num9 = index;
                    if (getfield())
                        break;
                }
            }
        }

        return zlc1Shape;
    }

    /// <summary>
    /// Writes one column of values into the result at colbase, one row every incr characters. A
    /// character field given numbers, or a numeric field given characters, fills with stars.
    /// </summary>
    private void colformat(FetchCs fetchCs, char[] zvals, int colbase, int rowcount, int incr, DT dt) {
        var flag = dt == DT.Char || dt == DT.Zc;
        if (ffmtcs.type == 'a' && !flag || flag && ffmtcs.type != 'a') {
            while (!((rowcount = rowcount - 1) < 0)) {
                var num = colbase;
                var width = ffmtcs.width;
                fetchCs.Fetch();
                while (!((width = width - 1) < 0)) {
                    zvals[num++] = '*';
                }

                colbase += incr;
            }

            return;
        }

        while (!((rowcount = rowcount - 1) < 0)) {
            var num2 = colbase;
            var width2 = ffmtcs.width;
            switch (ffmtcs.type) {
                case 'a':
                    if (width2 > 0) {
                        backfill(zvals, num2, width2);
                        num2 =
                            num2 + (width2 -= 1);
                        zvals[num2] = fetchCs.FetchC();
                    }

                    break;
                case 'e' or 'f' or 'g' or 'i':
                    fpfmt(FetchCs.FetchF(), zvals, num2, ffmtcs);
                    break;
            }

            colbase += incr;
        }
    }

    private void textfill(char[] zvals, int colbase, int rowcount, int incr) {
        var ind = fmts.tstr.ind;
        var num = ind + fmts.tstr.len;
        while (!((rowcount = rowcount - 1) < 0)) {
            var num2 = ind;
            var num3 = colbase;
            var num4 = fieldw;
            while (!((num4 = num4 - 1) < 0)) {
                if (num2 >= num) {
                    num2 = ind;
                }

                zvals[num3++] = qFmtString[num2++];
            }

            colbase += incr;
        }
    }

    /// <summary>
    /// Handles the t (absolute) and x (relative) fields. T with no number moves to the current
    /// right edge. A relative move cannot go before column 0. The right edge only grows.
    /// </summary>
    private void tabset(ref int coloffset, ref int field) {
        if (ffmtcs.type == 't') {
            if (ffmtcs.width == int.MaxValue) {
                coloffset = field;
            }
            else if (ffmtcs.width > field) {
                field = ffmtcs.width;
                coloffset = field;
            }
            else
                coloffset = ffmtcs.width;
        }
        else {
            coloffset += ffmtcs.width;
            if (coloffset < 0) {
                coloffset = 0;
            }

            if (coloffset > field) {
                field = coloffset;
            }
        }
    }

    private void fieldset(ref int coloffset, ref int field) {
        coloffset = Num.PlusLimit(coloffset, fieldw);
        field = Math.Max(field, coloffset);
    }

    /// <summary>
    /// Reads the next field from the picture, handling repetition counts, groups in parentheses and
    /// the option characters before a field. When the picture is exhausted it starts again from the
    /// beginning. If that happens with no data field ever found, a format error is raised, so a
    /// picture of only text cannot loop forever. Returns true when the picture wrapped or a group
    /// boundary was crossed.
    /// </summary>
    private bool getfield() {
        var result = false;
        while (true) {
            // A remaining repetition count repeats the field just parsed, without reading the
            // picture again.
            if (frepfact > 1) {
                frepfact--;
                break;
            }

            fmtdefault();
            if (!getftoken()) {
                qFmtInd = 0;
                if (!getftoken()) {
                    squawk();
                }

                if (!dfieldfound) {
                    squawk();
                }

                result = true;
            }

            ungetftoken();
            fieldDefined = false;
            startOfField = qFmtInd;
            var restart = false;
            while (!fieldDefined) {
                if (!getftoken()) {
                    squawk();
                }

                switch (ft.type) {
                    case FmtTokenType.ER:
                        squawk();
                        break;
                    case FmtTokenType.NM:
                        frepfact = ft.val.num;
                        if (frepfact < 0) squawk();
                        if (!getftoken()) {
                            squawk();
                        }

                        if (ft.ctokenis('(')) {
                            // A count of zero skips the group, matching nested parentheses until
                            // its close.
                            if (frepfact == 0) {
                                var num = 1;
                                while (num > 0) {
                                    if (!getftoken()) {
                                        squawk();
                                    }

                                    if (ft.ctokenis(')')) {
                                        num--;
                                    }

                                    if (ft.ctokenis('(')) {
                                        num++;
                                    }
                                }

                                result = true;
                                frepfact = 1;
                                if (!getftoken() || ft.ctokenis(',')) {
                                    restart = true;
                                    break;
                                }

                                squawk();
                            }

                            fpushrep(frepfact - 1);
                            frepfact = 1;
                            result = true;
                        }
                        else {
                            ungetftoken();
                        }

                        break;
                    case FmtTokenType.ST:
                        fmts.tstr.ind = ft.val.str;
                        fmts.tstr.len = ft.stl;
                        fieldtype = FieldType.FILL;
                        // A count of zero keeps the text but gives it no width.
                        fieldw = frepfact == 0 ? 0 : ft.stl;
                        fieldDefined = true;
                        break;
                    case FmtTokenType.CH: {
                        switch (ft.val.ch) {
                            case 'b':
                                fmtflags.blank = true;
                                break;
                            case 'c':
                                fmtflags.comma = true;
                                break;
                            case 'l':
                                fmtflags.ljust = true;
                                break;
                            case 'z':
                                fmtflags.zfill = true;
                                break;
                            case 'o':
                                fps0set();
                                stringset(ft.val.ch);
                                break;
                            case 'm' or 'n' or 'p' or 'q' or 'r':
                                stringset(ft.val.ch);
                                break;
                            case 's':
                                sstringset();
                                break;
                            case 'k':
                                kvalset();
                                break;
                            case 'a' or 'e' or 'f' or 'g' or 'i':
                                dfieldset(ft.val.ch);
                                if (frepfact > 0) {
                                    dfieldfound = true;
                                }

                                break;
                            case 't' or 'x':
                                tfieldset(ft.val.ch);
                                break;
                            case '(':
                                fpushrep(0);
                                frepfact = 1;
                                result = true;
                                break;
                            case ')':
                                if (fstack[fstackptr].count > 0) {
                                    result = true;
                                }

                                fpoprep();
                                break;
                            default:
                                squawk();
                                break;
                        }

                        break;
                    }
                }

                if (restart) break;
            }

            if (restart) continue;

            if (!fmtcheck()) squawk();
            if (!getftoken()) break;

            if (!(ft.type == FmtTokenType.CH)) {
                squawk();
            }

            if (ft.val.ch == ')') {
                if (fstack[fstackptr].count > 0) {
                    result = true;
                }

                fpoprep();
                break;
            }

            if (ft.val.ch == ',') {
                break;
            }

            squawk();
            break;
        }

        return result;
    }

    /// <summary>
    /// The t form stores its column minus one, since columns in the picture start at 1. With no
    /// number it means the current right edge.
    /// </summary>
    private void tfieldset(char t) {
        ffmtcs.type = t;
        fieldtype = FieldType.FILL;
        if (t == 'x') {
            ffmtcs.width = 1;
        }
        else {
            ffmtcs.width = int.MaxValue;
        }

        if (!getftoken()) {
            fieldDefined = true;
            return;
        }

        if (ft.type == FmtTokenType.NM) {
            if (ft.val.num > MAX_FIELD_SIZE) squawk();
            if (t == 'x') {
                ffmtcs.width = frepfact == 0 ? 0 : ft.val.num;
            }
            else {
                if (ft.val.num < 1) squawk();
                ffmtcs.width = ft.val.num - 1;
            }
        }
        else {
            ungetftoken();
        }

        fieldDefined = true;
    }

    /// <summary>
    /// Reads the width of a data field, or the picture text for g. For e and f it then reads the
    /// digits after the '.'. The decimal point position is derived and checked to be within the
    /// field.
    /// </summary>
    private void dfieldset(char t) {
        ffmtcs.type = t;
        if (!getftoken()) {
            squawk();
        }

        switch (t) {
            case 'g':
                if (!(ft.type == FmtTokenType.ST)) {
                    squawk();
                }

                fmts.gstr.ind = ft.val.str;
                fmts.gstr.len = ft.stl;
                if (!(fmts.gstr.len < WorkBufSize)) {
                    squawk();
                }

                ffmtcs.width = fmts.gstr.len;
                break;
            case 'a':
            case 'e':
            case 'f':
            case 'i':
                if (!(ft.type == FmtTokenType.NM)) {
                    squawk();
                }

                ffmtcs.width = ft.val.num;
                break;
        }

        if (frepfact > 0) {
            fieldtype = FieldType.DATA;
            fieldw = ffmtcs.width;
        }
        else {
            fieldtype = FieldType.FILL;
            fieldw = 0;
            ffmtcs.width = 0;
        }

        switch (t) {
            case 'e' or 'f':
                if (!getftoken() || !ft.ctokenis('.')) {
                    squawk();
                }

                if (!getftoken() || !(ft.type == FmtTokenType.NM)) {
                    squawk();
                }

                break;
        }

        switch (t) {
            case 'e':
                if (ft.val.num < 0) squawk();
                ffmtcs.sdigits = -ft.val.num;
                // The E field's integer part leaves room for the exponent and point, six
                // characters besides the digits.
                ffmtcs.dpt = ffmtcs.width - (6 + ft.val.num);
                break;
            case 'f':
                if (ft.val.num < 0) squawk();
                ffmtcs.dpt = ffmtcs.width - 1 - ft.val.num;
                break;
            case 'i':
                ffmtcs.dpt = ffmtcs.width;
                break;
        }

        switch (t) {
            case 'e':
            case 'f':
            case 'i': {
                if (ffmtcs.dpt < 0 || ffmtcs.dpt > ffmtcs.width || ffmtcs.width < 0) {
                    squawk();
                }

                break;
            }
        }

        fieldDefined = true;
    }

    private void kvalset() {
        if (!getftoken())
            squawk();
        else {
            if (!(ft.type == FmtTokenType.NM)) squawk();
            fmtk = ft.val.num;
        }
    }

    /// <summary>
    /// The s option takes pairs: a standard picture character followed by its replacement. An odd
    /// length is a format error.
    /// </summary>
    private void sstringset() {
        if (!getftoken()) {
            squawk();
            return;
        }

        var ind = ft.val.str;
        var num = ind + ft.stl;
        if ((1 & ft.stl) != 0) {
            squawk();
            return;
        }

        while (ind < num) {
            var c = qFmtString[ind++];
            switch (c) {
                case '9':
                    fnine = qFmtString[ind++];
                    break;
                case 'Z':
                    fzee = qFmtString[ind++];
                    break;
                case '*':
                    fstar = qFmtString[ind++];
                    break;
                case '_':
                    funder = qFmtString[ind++];
                    break;
                case '.':
                    fdot = qFmtString[ind++];
                    break;
                case ',':
                    fcomma = qFmtString[ind++];
                    break;
                case '0':
                    fzero = qFmtString[ind++];
                    break;
                default:
                    squawk();
                    return;
            }
        }
    }

    /// <summary>
    /// The o option may give a value right after the letter. Values within the comparison tolerance
    /// of it count as zero; without one, only exact zero does.
    /// </summary>
    private void fps0set() {
        fpseudo0 = 0.0;
        var num = 0;
        var c = qFmtString[qFmtInd];
        while (c == ' ') {
            qFmtInd++;
            c = qFmtString[qFmtInd];
        }

        var num2 = qFmtInd;
        while (c is >= '0' and <= '9' || c == '¯' || c == '.' || c == 'E' || c == ' ') {
            qFmtInd++;
            num++;
            c = qFmtString[qFmtInd];
        }

        if (num == 0) {
            return;
        }

        if (qFmtInd > qFmtLen) {
            squawk();
        }

        try {
            Num.ParseNum(qFmtString.SubChars(num2, qFmtInd - num2), out fpseudo0);
        }
        catch {
            squawk();
        }
    }

    private void stringset(char c) {
        if (!getftoken()) {
            squawk();
            return;
        }

        if (ft.type != FmtTokenType.ST) {
            ungetftoken();
            ft.type = FmtTokenType.ST;
            ft.stl = 0;
            ft.val.str = 0;
        }

        switch (c) {
            case 'm':
                fmts.mstr.len = ft.stl;
                fmts.mstr.ind = ft.val.str;
                break;
            case 'n':
                fmts.nstr.len = ft.stl;
                fmts.nstr.ind = ft.val.str;
                break;
            case 'o':
                fmts.ostr.len = ft.stl;
                fmts.ostr.ind = ft.val.str;
                break;
            case 'p':
                fmts.pstr.len = ft.stl;
                fmts.pstr.ind = ft.val.str;
                break;
            case 'q':
                fmts.qstr.len = ft.stl;
                fmts.qstr.ind = ft.val.str;
                break;
            case 'r':
                fmts.rstr.len = ft.stl;
                fmts.rstr.ind = ft.val.str;
                break;
            default:
                throw new SystemError($"Fmt.stringset called with unknown token code c={c}");
        }
    }

    /// <summary>
    /// Pushes a repetition frame that points at the group's first token. Nesting is limited by the
    /// fixed stack.
    /// </summary>
    private void fpushrep(int n) {
        if (!getftoken()) {
            squawk();
            return;
        }

        ungetftoken();
        if (fstackptr >= FSTACKSIZE - 1) {
            squawk();
            return;
        }

        ++fstackptr;
        fstack[fstackptr].index = qFmtInd;
        fstack[fstackptr].count = n;
    }

    /// <summary>
    /// Closing a group either repeats it, jumping back to the saved index with one less count, or
    /// pops the frame when the count is used up. Extra closing parentheses pop further frames.
    /// </summary>
    private void fpoprep() {
        if (!(fstackptr > 0)) {
            squawk();
        }
        else if (fstack[fstackptr].count == 0) {
            fstackptr--;
            if (!getftoken() || ft.ctokenis(',')) {
                return;
            }

            if (ft.ctokenis(')')) {
                fpoprep();
            }
            else
                squawk();
        }
        else {
            fstack[fstackptr].count--;
            qFmtInd = fstack[fstackptr].index;
        }
    }

    /// <summary>
    /// Checks that the options given can apply to the field type. Options and substitutions that
    /// the field does not use are a format error.
    /// </summary>
    private bool fmtcheck() {
        if (ffmtcs.type is 'f' or 'i') {
            return true;
        }

        if (fmtflags.comma || fmtflags.ljust || fmtflags.zfill) {
            return false;
        }

        if (ffmtcs.type == 'g') {
            return true;
        }

        if (fmtflags.blank) {
            return false;
        }

        if (ffmtcs.type == 'a' && fmtk != 0) {
            return false;
        }

        if (fmts.mstr.len != -1 || fmts.nstr.len != 0 || fmts.ostr.len != -1 ||
            fmts.pstr.len != 0 || fmts.qstr.len != 0) {
            return false;
        }

        return fnine == '9' && fstar == '*' && funder == '_' && fdot == '.' && fcomma == ',' && fzero == '0';
    }

    /// <summary>
    /// Raises a format error with the text around the current point: up to 20 characters of the
    /// field, a marker arrow at the error, and the rest of the field up to the next comma.
    /// </summary>
    private void squawk() {
        var num = startOfField;
        if (num > qFmtInd) {
            num = 0;
        }

        var num2 = qFmtInd;
        var sb = new StringBuilder();
        var num3 = 20;
        while (num < num2 && sb.Length < num3)
            sb.Append(qFmtString[num++]);

        sb.Append('←');
        num2 = qFmtLen;
        while (num < num2 && qFmtString[num] != ',' && sb.Length < num3)
            sb.Append(qFmtString[num++]);

        sb.Append(" FORMAT ERROR");
        throw new GenericError(E.FORMAT_ERROR, sb.ToString());
    }

    private bool getftoken() {
        qfmtIndPrev = qFmtInd;
        return nxtoken(qFmtString, ref qFmtInd, ref ft);
    }

    private void ungetftoken() {
        qFmtInd = qfmtIndPrev;
    }

    /// <summary>
    /// Reads one picture token: a number (possibly negative), an option letter, punctuation, or
    /// delimited text. Letters are accepted in upper case only. Unknown characters give an ER token
    /// rather than ending the scan, so the caller can report the position.
    /// </summary>
    private bool nxtoken(Chars buf, ref int i, ref FmtToken ft) {
        var negNumFollows = false;
        skipblanks(buf, ref i);
        if (!(i < buf.Length)) {
            return false;
        }

        var c = buf[i++];
        if (char.IsDigit(c) || c == '¯' || c == '-') {
            ft.type = FmtTokenType.NM;
            negNumFollows = c == '¯' || c == '-';
            if (negNumFollows) {
                skipblanks(buf, ref i);
                c = buf[i++];
                if (!char.IsDigit(c) || i > buf.Length) {
                    ft.type = FmtTokenType.ER;
                    return true;
                }
            }

            var num = c - 48;
            while (i < buf.Length && char.IsDigit(c = buf[i])) {
                num = Num.PlusLimit(Num.TimesLimit(num, 10), c - 48);
                i++;
            }

            if (negNumFollows) num = -num;
            ft.val.num = num;
            return true;
        }

        switch (c) {
            case 'A' or 'B' or 'C' or 'E' or 'F' or 'G' or 'I' or 'K' or 'L' or 'M' or 'N'
                or 'O' or 'P' or 'Q' or 'R' or 'S' or 'T' or 'X' or 'Z':
                ft.type = FmtTokenType.CH;
                ft.val.ch = char.ToLower(c);
                return true;
            case '(' or ')' or ',' or '.':
                ft.type = FmtTokenType.CH;
                ft.val.ch = c;
                return true;
            case '/' or '<' or '¨' or '≤' or '⊂' or '⍞' or '⎕':
                // For text, val.str is the index of its first character after the opening
                // delimiter, and stl is its length.
                ft.val.str = i;
                ft.type = FmtTokenType.ST;
                var num2 = getstr(buf, ref i, c);
                if (num2 < 0) {
                    ft.type = FmtTokenType.ER;
                }

                ft.stl = num2;
                return true;
        }

        ft.type = FmtTokenType.ER;
        return true;
    }

    private void skipblanks(Chars buf, ref int i) {
        while (i < buf.Length && buf[i] == ' ') {
            i++;
        }
    }

    /// <summary>
    /// Returns the text length up to the matching closing delimiter and moves past it. Returns -1
    /// when the closing delimiter is missing.
    /// </summary>
    private int getstr(Chars buf, ref int i, char c) {
        var num = 0;
        switch (c) {
            case '<':
                c = '>';
                break;
            case '≤':
                c = '≥';
                break;
            case '⊂':
                c = '⊃';
                break;
            case '/' or '¨' or '⍞' or '⎕':
                // default is '/', '¨', '⍞', '⎕' so we use the given char
                break;
            default:
                throw new SystemError($"Fmt.getstr called with invalid delimiter c={c}");
        }

        while (i < buf.Length) {
            if (buf[i] == c) {
                i++;
                return num;
            }

            num++;
            i++;
        }

        return -1;
    }

    private Chars qfmtlarg(Data.Aval arg) {
        if (arg.Rank != 1)
            throw new RankError();
        if (arg.Nelm == 0)
            throw new LengthError();
        Chars r = arg.GetChars(false, false);

        return r;
    }

    /// <summary>
    /// The right argument is either one simple array or a vector of simple arrays, each formatted
    /// as a group of columns. An empty or deeper nested argument is a domain error.
    /// </summary>
    private Data.Aval[] qfmtrarg(Data.Aval arg) {
        switch (arg.Type) {
            case DT.Zc or DT.Char or DT.Bool or DT.Int or DT.Double:
                return new[] { arg };
            case DT.Aval: {
                if (arg.Rank > 1) {
                    throw new RankError();
                }

                var atom = arg.AvalValues;
                var len = arg.Nelm;
                if (len == 0) {
                    throw new DomainError();
                }

                for (var i = 0; i < len; i++) {
                    switch (atom[i].Type) {
                        case DT.Zc or DT.Char or DT.Bool or DT.Int or DT.Double:
                            continue;
                    }

                    throw new DomainError();
                }

                return atom.UnsafeValues;
            }
            default:
                throw new DomainError();
        }
    }

    /// <summary>
    /// Joins the formatted items of a nested array into one character matrix. Each row of items is
    /// as high as its tallest item, plus blank lines for items of higher rank. Each column is as
    /// wide as its widest item, plus the separation that rank requires between neighbours.
    /// Character columns ('c') are left-aligned and the others right-aligned. pad adds blank
    /// columns at both edges.
    /// </summary>
    private Data.Aval glueup(Data.Aval arg, FmtCs[] xFmtCs, int pad, FmtRankMap frankMap) {
        getfchinc(arg, out var nr, out var ncols);
        var rowWidths = new int[nr];
        var columnWidths = new int[ncols];
        var xFmtCsWidth = new int[ncols];
        odinit(arg);

        var index = 0;
        var zz = arg.AvalValues; // not a copy
        var iz = 0;
        for (; iz < nr; iz++) {
            var iv = 0;
            while (iv < ncols) {
                getsize(zz[index], out var num4, out var num5);
                if (iz < nr - 1) {
                    // odcrank returns the number of higher axes that rolled over after this row,
                    // and each one adds a blank separator line under the row.
                    num4 += odcrank();
                    var ranki2 = frankMap[index];
                    // uint.MaxValue marks a nested item, which does not count toward the rank
                    // spacing. The top bit marks a character or simple item, and the mask removes
                    // it so only the rank is left.
                    if (ranki2 == uint.MaxValue) {
                        ranki2 = 0U;
                    }
                    else {
                        ranki2 = ranki2 & 2147483647U;
                    }

                    var ranki1 = frankMap[index + ncols];
                    if (ranki1 == uint.MaxValue) {
                        ranki1 = 0U;
                    }
                    else {
                        ranki1 = ranki1 & 2147483647U;
                    }

                    ranki2 = Math.Max(ranki2, ranki1);
                    if (ranki2 > 1U) {
                        num4 += (int)ranki2 - 1;
                    }
                }

                if (num4 > rowWidths[iz]) {
                    rowWidths[iz] = num4;
                }

                if (num5 > columnWidths[iv]) {
                    columnWidths[iv] = num5;
                }

                index++;
                iv++;
            }
        }

        index = 0;
        var intface = 0;
        iz = 0;
        for (; iz < nr; iz++) {
            var ib = 0;
            while (ib < ncols) {
                getsize(zz[index], out var num8, out var num9);
                if (ib > 0) {
                    // The gap between neighbours must be at least the larger of the two items'
                    // ranks. The part already supplied by the unused space of character columns is
                    // subtracted, and only the shortfall is added to the column.
                    var rankf = frankMap.xfrank(index - 1);
                    var ranki = frankMap.xfrank(index);
                    var num10 = Math.Max(rankf, ranki);
                    var num11 = xFmtCs[ib].type == 'c' ? 0 : columnWidths[ib] - num9;
                    var num12 = xFmtCs[ib - 1].type != 'c' ? 0 : columnWidths[ib - 1] - intface;
                    var num13 = num10 - (num12 + num11);
                    if (num13 > 0) {
                        xFmtCsWidth[ib] = Math.Max(num13, xFmtCsWidth[ib]);
                    }
                }

                intface = num9;
                index++;
                ib++;
            }
        }

        // Total size is computed with checked arithmetic, so a result too large for an int raises
        // a LimitError instead of wrapping.
        int num15, num19;
        try {
            num15 = 0;
            for (iz = 0; iz < nr; iz++) {
                num15 = checked(num15 + rowWidths[iz]);
            }

            num19 = 0;
            var ib = 0;
            while (ib < ncols) {
                columnWidths[ib] = checked(columnWidths[ib] + xFmtCsWidth[ib]);
                num19 = checked(num19 + columnWidths[ib]);
                ib++;
            }

            num19 += pad + pad;
            var num3 = checked(num15 * num19);
        }
        catch (OverflowException) {
            throw new LimitError();
        }

        var z1 = new Data.Aval(DT.Char, num15, num19);
        var zValues = z1.CharValues;
        int num22;
        for (num22 = 0; num22 < zValues.Length; num22++) {
            zValues[num22] = ' ';
        }

        var num25 = num19;
        var num23 = 0;
        index = 0;
        iz = 0;
        for (; iz < nr; iz++) {
            var indx = num23 + pad;
            var ib = 0;
            while (ib < ncols) {
                var zi = zz[index];
                getsize(zi, out var num16, out var num17);
                var array = zi.AsChar();
                var num18 = 0;
                num22 = indx;
                if (xFmtCs != null && xFmtCs[ib].type == 'c') {
                    var num26 = xFmtCsWidth[ib];
                    while (!((num26 = num26 - 1) < 0)) {
                        num22++;
                    }

                    while (!((num16 = num16 - 1) < 0)) {
                        num26 = num17;
                        while (!((num26 = num26 - 1) < 0)) {
                            zValues[num22++] = array[num18++];
                        }

                        num22 += num25 - num17;
                    }
                }
                else {
                    // Numeric items are right-aligned: first skip the difference between column
                    // width and item width, then copy the item's characters row by row.
                    while (!((num16 = num16 - 1) < 0)) {
                        var width = columnWidths[ib];
                        while (width > num17) {
                            num22++;
                            width--;
                        }

                        while (!((width = width - 1) < 0)) {
                            zValues[num22++] = array[num18++];
                        }

                        num22 += num25 - columnWidths[ib];
                    }
                }

                indx += columnWidths[ib];
                index++;
                ib++;
            }

            num23 += rowWidths[iz] * num19;
        }

        return z1;
    }

    private void getsize(Data.Aval a, out int iht, out int iwd) {
        var rank = a.Rank;
        iht = iwd = 1;
        if (rank == 0) {
            return;
        }

        var shape = a.Shape;
        var ib = 0;
        if (rank == 1) {
            iwd = shape[ib];
            return;
        }

        try {
            ib += rank = rank - 1;
            iwd = shape[ib];
            while (rank-- > 0) {
                iht = checked(iht * shape[ib - 1]);
                ib--;
            }
        }
        catch (OverflowException) {
            throw new LimitError();
        }
    }

    private FmtCs[] xfcsinit(int ncols) {
        nFmtCs = ncols;
        var array = new FmtCs[nFmtCs];
        for (var i = 0; i < ncols; i++) {
            array[i].type = 'c';
        }

        return array;
    }

    private void clrfstats() {
        fstats.emin = 0;
        fstats.emax = 0;
        fstats.neg = false;
        fstats.emaxneg = false;
        fstats.efmtsize = 0;
        fstats.allchar = true;
        fstats.s = 2;
        fstats.srdpt = 0;
        fstats.chw = 0;
    }

    /// <summary>
    /// Adds one item to the statistics of a column. Simple numbers feed the numeric measures, and
    /// characters or character matrices widen chw. Anything else clears allchar, so the column
    /// stops being treated as pure text.
    /// </summary>
    private void getxfstats(Data.Aval r, int row, int col, int ncols) {
        var data = r.Pick(col + row * ncols);
        if (data.Rank == 0) {
            switch (data.Type) {
                case DT.Zc or DT.Char or DT.Ucs:
                    fstats.chw = Math.Max(1, fstats.chw);
                    break;
                case DT.String: {
                    fstats.allchar = false;
                    break;
                }
                case DT.Bool or DT.Int or DT.Double: {
                    var x = xi0af(data);
                    xfstat(x);
                    break;
                }
                case DT.Aval:
                    fstats.allchar = false;
                    break;
                default:
                    fstats.allchar = false;
                    break;
            }
        }
        else if (data.IsCharOrZc() && data.Rank <= 2) {
            getfchinc(data, out var nr2, out var ncols2);
            fstats.chw = Math.Max(ncols2, fstats.chw);
        }
        else {
            fstats.allchar = false;
        }
    }

    /// <summary>
    /// Adds one number to the column statistics, the same measures mkffmtcs gathers for plain
    /// arrays.
    /// </summary>
    private void xfstat(double x) {
        var neg = false;
        fstats.allchar = false;
        if (x < 0.0) {
            neg = true;
            fstats.neg = neg;
        }

        var num = dout(x, WorkBuf, 0, quadPP);
        var num2 = quadPP - 1;
        while (num2 >= 0 && WorkBuf[num2] == '0') {
            num2--;
        }

        var num3 = 1 + num2;
        fstats.s = Math.Max(fstats.s, num3);
        num3 -= num;
        fstats.srdpt = Math.Max(fstats.srdpt, num3);
        int num4;
        if (num < 0) {
            num4 = -num + 1;
        }
        else {
            num4 = num - 1;
        }

        var num5 = 1;
        if (num4 > 9) {
            num5++;
        }

        if (num4 > 99) {
            num5++;
        }

        if (num <= 0) {
            num5++;
        }

        fstats.efmtsize = (ushort)Math.Max(num5, fstats.efmtsize);
        if (num < fstats.emin) {
            fstats.emin = num;
        }
        else if (num == fstats.emax) {
            fstats.emaxneg = neg || fstats.emaxneg;
        }
        else if (num > fstats.emax) {
            fstats.emax = num;
            fstats.emaxneg = neg;
        }
    }

    /// <summary>
    /// Chooses a format for a column of nested items: 'c' for pure text, E or F for numbers. If
    /// character items are wider, the field is widened on the left so the decimal points stay
    /// aligned.
    /// </summary>
    private void mkxfcs(ref FmtCs fmtCs) {
        if (fstats.allchar) {
            fmtCs.type = 'c';
            fmtCs.width = fstats.chw;
        }
        else {
            if (fstats.emin < -5 || fstats.emax > quadPP) {
                fmtCs.type = 'e';
                fmtCs.width = fstats.s + 4;
                fmtCs.dpt = 2;
                fmtCs.sdigits = fstats.s;
                if (fstats.neg) {
                    fmtCs.dpt++;
                    fmtCs.width++;
                    fmtCs.sdigits = -fmtCs.sdigits;
                }

                fmtCs.width += fstats.efmtsize - 1;
            }
            else {
                fmtCs.type = 'f';
                fmtCs.dpt = Math.Max(1, fstats.emax);
                if (fstats.emax <= 1 && fstats.neg || fstats.emax > 1 && fstats.emaxneg) {
                    fmtCs.dpt++;
                }

                fmtCs.width = fmtCs.dpt + (fstats.srdpt > 0 ? 1 + fstats.srdpt : 0);
                fmtCs.sdigits = fstats.emaxneg ? 0 - quadPP : quadPP;
            }

            var num = fstats.chw;
            if (num > fmtCs.width) {
                fmtCs.dpt += num - fmtCs.width;
                fmtCs.width = num;
            }
        }
    }

    /// <summary>
    /// Formats one item of a nested array into zz and records its rank in frankMap. The top bit
    /// marks simple characters or vectors, and uint.MaxValue marks a nested item. glueup uses these
    /// marks to decide spacing.
    /// </summary>
    private void fmtxitem(FmtCs[] xFmtCs, Data.Aval r, AvalArray zz, int row, int col, int ncols,
        FmtRankMap frankMap) {
        var index = col + row * ncols;
        var pick = r.Pick(index);
        var fmtCs = xFmtCs[col];
        switch (pick.Type) {
            case DT.Zc:
            case DT.Char:
            case DT.Ucs: {
                var zzi = default(Data.Aval);
                uint num;
                if (pick.Rank > 2) {
                    zzi = Thorn(null, pick, true);
                    num = (uint)pick.Rank;
                    frankMap[index] = num - 1U;
                }
                else {
                    // 2147483648 is the top bit, so this stores the rank with the simple-item
                    // mark.
                    frankMap[index] = 2147483648U | (uint)pick.Rank;
                    zzi = pick.ConvertToChar();
                }

                zz[index] = zzi;
                break;
            }
            case DT.String when pick is { Rank: < 2, Nelm: 1 }:
                zz[index] = new Data.Aval(Data.Aval.EnPool(pick.StringValues[0].ToCharArray()));
                // A string scalar is treated as a character vector, which is rank 1 with the
                // simple-item mark.
                frankMap[index] = 2147483649U;
                break;
            case DT.String: {
                var z = new Data.Aval(DT.Aval, pick.Shape);
                if (z.Nelm == 0) {
                    z.SetProto(Data.Aval.Const(MC.MC0RHOC));
                }
                else {
                    var zValues = z.AvalValues;
                    for (var i = 0; i < zValues.Length; i++) {
                        zValues[i] = new Data.Aval(Data.Aval.EnPool(pick.StringValues[i].ToCharArray()));
                    }
                }

                pick = z;
                // An array of strings is rebuilt as a nested array of character vectors and
                // formatted by the nested case.
                goto case DT.Aval;
            }
            case DT.Bool:
            case DT.Int:
            case DT.Double: {
                var zzi = default(Data.Aval);
                var num = (uint)pick.Rank;
                if (pick.Rank == 0) {
                    var zi = xi0af(pick);
                    zzi = new Data.Aval(DT.Char, fmtCs.width);
                    char[] array = zzi.CharValues;
                    for (var i = 0; i < fmtCs.width; i++) {
                        array[i] = ' ';
                    }

                    if (fmtCs.type == 'e') {
                        efmt(zi, array, 0, fmtCs, DpMode.Yes);
                    }
                    else {
                        fpfmtx(zi, array, 0, fmtCs);
                    }
                }
                else {
                    zzi = Thorn(null, pick, true);
                }

                frankMap[index] = num;
                zz[index] = zzi;
                break;
            }
            case DT.Aval: {
                var zzi = ThornAval(pick);
                // A simple mixed item is formatted with no edge blanks: it is spaced as numbers are.
                frankMap[index] = pick.HasNested ? uint.MaxValue : (uint)pick.Rank;
                zz[index] = zzi;
                return;
            }
            default:
                zz[index] = UnknownMarker;
                frankMap[index] = 2147483648U | (uint)pick.Rank;
                break;
        }
    }

    private double xi0af(Data.Aval arg) {
        if (arg.Nelm == 1) {
            switch (arg.Type) {
                case DT.Bool: {
                    return arg.BoolValues.GetInt(0);
                }
                case DT.Int: {
                    return arg.IntValues[0];
                }
                case DT.Double: {
                    return arg.DoubleValues[0];
                }
            }
        }

        throw new DTError("Fmt.xi0af called for argument Rank=" + arg.Rank + " Type=" + arg.Type);
    }

    /// <summary>
    /// Splits an array into rows and columns: columns is the last axis, rows is the product of the
    /// others. Scalars give 1 by 1.
    /// </summary>
    private void getfchinc(Data.Aval a, out int nrows, out int ncols) {
        var rank = a.Rank;
        var shape = a.Shape;
        nrows = 1;
        ncols = 1;
        if (rank <= 0) {
            return;
        }

        var num = 0;
        while (!((rank = rank - 1) < 1)) {
            nrows = checked(nrows * shape[num++]);
        }

        ncols = shape[num];
    }

    private void odinit(Data.Aval a) {
        odRank = a.Rank;
        odShape = a.Shape;
        odCounts = new int[odRank];
    }

    /// <summary>
    /// Used by dpl_slice between output rows; the return value is the number of blank lines to add
    /// after each row.
    /// </summary>
    private int kodcrank() {
        var num = 0;
        var num2 = odRank - 2;
        // Advances the odometer over all axes except the last. It returns how many axes rolled
        // over, each standing for an extra blank line between planes. The highest axis never
        // resets.
        while (++odCounts[num2] == odShape[num2] && num2 > 0) {
            odCounts[num2] = 0;
            num++;
            num2--;
        }

        return num;
    }

    /// <summary>
    /// Like kodcrank but ticks the last axis first, so it is called once for each item in a row.
    /// </summary>
    private int odcrank() {
        var num = odRank - 1;
        var num2 = 0;
        if (++odCounts[num] == odShape[num]) {
            odCounts[num--] = 0;
            while (++odCounts[num] == odShape[num] && num > 0) {
                odCounts[num--] = 0;
                num2++;
            }
        }

        return num2;
    }

    private void PutOutBuf() {
        for (var index = OutStart; index < OutEnd; index++) putcfn(OutBuf[index]);
    }


    private void PutChars(char c, int repeat = 1) {
        while (repeat-- > 0)
            putcfn(c);
    }

    /// <summary>
    /// Appends one character to the display line. Carriage return ends the line. Line feed ends it
    /// and continues at the same column on the next line. Bells are counted and shown only when
    /// allowed. Backspace steps back. Other control characters become their symbols from the
    /// control picture block (offset 0x2400).
    /// </summary>
    private void dc(char c) {
        if (!(dplyptr < expandtrigger)) {
            expandbuf();
        }

        if (c == '\r') {
            dnl(0);
            return;
        }

        if (c == '\n') {
            var num = dplyptr;
            dnl(0);
            while (dplyptr < num) {
                dplybuf[dplyptr++] = ' ';
            }

            cursor = num;
            return;
        }

        if (c is '\0') {
            return;
        }

        if (c is '\a' or '␇') {
            BellCount++;
            if (this.EmitBellGlyphInOutput) {
                dplybuf[dplyptr++] = BellGlyph;
                cursor++;
            }

            return;
        }

        if (c == '\b') {
            if (dplyptr > 0) {
                dplyptr--;
            }

            if (cursor > 0) {
                cursor--;
            }

            return;
        }

        if (c < ' ' && c != '\t') {
            c = (char)(c + 9216);
        }

        dplybuf[dplyptr++] = c;
        cursor++;
    }

    /// <summary>
    /// Doubles the line buffer up to int.MaxValue and keeps the current contents; at that limit a
    /// LimitError is raised.
    /// </summary>
    private void expandbuf() {
        long num = dplybuf.Length;
        if (num == 2147483647L) {
            throw new LimitError();
        }

        num <<= 1;
        if (num > 2147483647L) {
            num = 2147483647L;
        }

        var destinationArray = new char[num];
        Array.Copy(dplybuf, destinationArray, dplyptr);
        dplybuf = destinationArray;
        expandtrigger = (int)num - 1;
    }

    /// <summary>
    /// Each finished line goes to dplyList. When maxLines is reached, the lines are handed to the
    /// callback and the list is cleared, so long output is streamed in batches.
    /// </summary>
    private void flushbuf() {
        dplyList.Add(new string(dplybuf, 0, dplyptr));
        dplyptr = 0;
        cursor = 0;
        if (++lineCount >= maxLines) {
            if (fcp != null) {
                fcp(dplyList);
                dplyList.Clear();
                lineCount = 0;
            }
            else {
                lineCount = 0;
            }
        }
    }

    /// <summary>
    /// Trailing blanks are removed from a line before it is stored.
    /// </summary>
    private void dnl(int n) {
        while (dplyptr > 0 && dplybuf[dplyptr - 1] == ' ') {
            dplyptr--;
        }

        cursor = 0;
        qqbufptr = 0;
        flushbuf();
    }

    private void fc(char c) {
        ResBuf[ResIndex++] = c;
    }

    private void fnl(int n) {
        while (!((n = n - 1) < 0)) {
            ResBuf[ResIndex++] = ' ';
        }
    }

    private void nullfo(int n) {
    }

    /// <summary>
    /// Calls the formatter of the element type for each row of the last axis, then ends the line.
    /// Counters that roll over for higher axes add blank lines between planes. A nested call fills
    /// those blank lines with fmtzlclen blanks, since it writes into a fixed matrix.
    /// </summary>
    private void fmtarray(Data.Aval right, FmtCs[] xFmtCs, FetchType f, Data.Aval z, bool recursing) {
        int num4;
        var dt = right.Type;
        var rank = right.Rank;
        var nelm = right.Nelm;
        if (z != null) {
            ResBuf = z.CharValues;
            ResIndex = 0;
        }

        var num = 0;
        if (rank <= 1) {
            if (f == FetchType.F) {
                dt = DT.Double;
            }

            switch (dt) {
                case DT.Zc:
                    fmtzv(right.ZcValues, num, nelm);
                    break;
                case DT.Char:
                    fmtcv(right.CharValues, num, nelm);
                    break;
                case DT.Ucs:
                    fmtuv(right.UcsValues, num, nelm);
                    break;
                case DT.Bool:
                    fmtbv(right.BoolValues, num, nelm, xFmtCs);
                    break;
                case DT.Int:
                    fmtiv(right.IntValues, num, nelm, xFmtCs);
                    break;
                case DT.Double:
                    FetchCs.Init(right, FetchType.F);
                    fmtfv(nelm, xFmtCs);
                    break;
                default:
                    throw new DomainError();
            }

            if (!qqout) {
                putnlfn(0);
            }
        }
        else {
            var array = new int[rank - 1];
            var shape = right.Shape;
            var num2 = shape[rank - 1];
            if (f == FetchType.F) {
                FetchCs.Init(right, FetchType.F);
                dt = DT.Double;
            }

            // Rows are counted by an odometer over all axes except the last; the loop ends when
            // the first axis rolls over.
            while (array[0] < shape[0]) {
                switch (dt) {
                    case DT.Char:
                        fmtcv(right.CharValues, num, num2);
                        num += num2;
                        nelm -= num2;
                        break;
                    case DT.Zc:
                        fmtzv(right.ZcValues, num, num2);
                        num += num2;
                        nelm -= num2;
                        break;
                    case DT.Ucs:
                        fmtuv(right.UcsValues, num, num2);
                        num += num2;
                        nelm -= num2;
                        break;
                    case DT.Bool:
                        fmtbv(right.BoolValues, num, num2, xFmtCs);
                        num += num2;
                        nelm -= num2;
                        break;
                    case DT.Int:
                        fmtiv(right.IntValues, num, num2, xFmtCs);
                        num += num2;
                        nelm -= num2;
                        break;
                    case DT.Double:
                        fmtfv(num2, xFmtCs);
                        nelm -= num2;
                        break;
                    default:
                        throw new DomainError();
                }

                // In quote-quad output the final row gets no newline, so the prompt stays on the
                // same line.
                if (nelm > 0 || !qqout) {
                    putnlfn(0);
                }

                num4 = rank - 2;
                while (++array[num4] == shape[num4] && num4 > 0) {
                    array[num4--] = 0;
                    if (nelm > 0) {
                        putnlfn(recursing ? fmtzlclen : 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// In display mode, control characters move the cursor without taking a column. The decrements
    /// balance the increment inside putcfn, so the fold column stays correct. CR followed by LF
    /// counts as one newline.
    /// </summary>
    private void fmtcv(char[] cv, int index, int count) {
        char c;
        if (dplyflag) {
            while (!((count = count - 1) < 0)) {
                c = cv[index++];
                switch (c) {
                    case '\r':
                        putnlfn(0);
                        if (count > 0 && cv[index] == '\n') {
                            count--;
                            index++;
                            cursor--;
                        }

                        break;
                    case '\u000B': // vertical tab
                    case '\f': // Form feed
                        putnlfn(0);
                        break;
                    case '\x1b': // Escape
                        putcfn(c);
                        cursor--;
                        break;
                    case '\b': // Backspace
                        if (cursor > 0) {
                            cursor--;
                        }

                        putcfn(c);
                        cursor--;
                        break;
                    case '\a':
                    case '␇':
                        if (ShowBell) {
                            goto default;
                        }

                        putcfn(c);
                        cursor--;
                        break;
                    default:
                        foldfn(1);
                        putcfn(c);
                        break;
                }
            }
        }
        else {
            while (!((count = count - 1) < 0)) {
                c = cv[index++];
                switch (c) {
                    case '\f':
                    case '\r':
                        putnlfn(0);
                        break;
                    case '\0':
                    case '\n':
                    case '\x1b':
                        putcfn(c);
                        cursor--;
                        break;
                    case '\b':
                        if (cursor > 0) {
                            cursor--;
                        }

                        putcfn(c);
                        cursor--;
                        break;
                    case '\a':
                    case '␇':
                        if (ShowBell) {
                            goto default;
                        }

                        putcfn(c);
                        cursor--;
                        break;
                    default:
                        foldfn(1);
                        putcfn(c);
                        break;
                }
            }
        }
    }

    private void fmtuv(uint[] uv, int index, int count) {
        if (dplyflag) {
            var text = new StringBuilder();
            char[] c;
            while (!((count = count - 1) < 0)) {
                var ch = uv[index++];
                if (ch <= 65535U) {
                    text.Append((char)ch);
                }
                else {
                    try {
                        text.Append(char.ConvertFromUtf32((int)ch));
                    }
                    catch {
                        text.Append('�');
                    }
                }
            }

            c = text.ToString().ToCharArray();
            fmtcv(c, 0, c.Length);
        }
        else {
            var array = new char[count];
            var num2 = -1;
            while (!((count = count - 1) < 0)) {
                var ch2 = uv[index++];
                if (ch2 <= 65535U) {
                    array[num2 = num2 + 1] = (char)ch2;
                }
                else {
                    array[num2 = num2 + 1] = '�';
                }
            }

            fmtcv(array, 0, array.Length);
        }
    }

    private void fmtzv(byte[] zv, int offset, int count) {
        if (dplyflag) {
            while (!((count = count - 1) < 0)) {
                var c = Chars.ToChar(zv[offset++]);
                switch (c) {
                    case '\r':
                        putnlfn(0);
                        // The value 10 is the line feed byte.
                        if (count > 0 && zv[offset] == (byte)FSTACKSIZE) {
                            count--;
                            offset++;
                            cursor--;
                        }

                        break;
                    case '\f':
                        putnlfn(0);
                        break;
                    case '\0':
                        putcfn(c);
                        cursor--;
                        break;
                    case '\b':
                        if (cursor > 0) {
                            cursor--;
                        }

                        putcfn(c);
                        cursor--;
                        break;
                    default:
                        foldfn(1);
                        putcfn(c);
                        break;
                }
            }
        }
        else {
            while (!((count = count - 1) < 0)) {
                var c2 = Chars.ToChar(zv[offset++]);
                switch (c2) {
                    case '\f':
                    case '\r':
                        putnlfn(0);
                        break;
                    case '\0':
                    case '\n':
                        putcfn(c2);
                        cursor--;
                        break;
                    case '\b':
                        if (cursor > 0) {
                            cursor--;
                        }

                        putcfn(c2);
                        cursor--;
                        break;
                    default:
                        foldfn(1);
                        putcfn(c2);
                        break;
                }
            }
        }
    }

    private void fmtbv(BoolArray bv, int offset, int count, FmtCs[] xFmtCs) {
        var num = 0;
        while (!((count = count - 1) < 0)) {
            int num2;
            if (xFmtCs == null) {
                num2 = 1;
            }
            else {
                if (num == nFmtCs) {
                    num = 0;
                }

                num2 = xFmtCs[num++].width;
            }

            // foldfn gets the whole field width, then the field is written as padding plus the
            // digit.
            foldfn(num2--);
            PutChars(' ', num2);
            putcfn(bv[offset++] ? '1' : '0');
            if (xFmtCs == null && count > 0) {
                putcfn(' ');
            }
        }
    }

    private void fmtiv(int[] iv, int offset, int count, FmtCs[] xFmtCs) {
        fmtovfl = false;
        if (xFmtCs == null) {
            while (!((count = count - 1) < 0)) {
                var value = iv[offset++];
                var n = ifmt(value);
                foldfn(n);
                PutOutBuf();
                if (count > 0) {
                    putcfn(' ');
                }
            }

            return;
        }

        var fmtindex = 0;
        while (!((count = count - 1) < 0)) {
            if (fmtindex == nFmtCs) {
                fmtindex = 0;
            }

            var value2 = iv[offset++];
            var num = ifmt(value2);
            var width = xFmtCs[fmtindex++].width;
            foldfn(width);
            // An integer wider than its column fills the column with stars and sets fmtovfl.
            if (width < num) {
                PutChars('*', width);
                fmtovfl = true;
            }
            else {
                PutChars(' ', width - num);
                PutOutBuf();
            }
        }
    }

    private void fmtfv(int count, FmtCs[] xFmtCs) {
        fmtovfl = false;
        if (xFmtCs == null) {
            while (!((count = count - 1) < 0)) {
                var v = FetchCs.FetchF();
                dfltfmt(v, count > 0);
            }

            return;
        }

        var num = 0;
        while (!((count = count - 1) < 0)) {
            if (num == nFmtCs) {
                num = 0;
            }

            var x = FetchCs.FetchF();
            var fmtCs = xFmtCs[num];
            var width = fmtCs.width;
            int num2;
            for (num2 = 0; num2 < width; num2++) {
                WorkBuf[num2] = ' ';
            }

            dfmtfn(x, WorkBuf, 0, fmtCs);
            foldfn(width);
            for (num2 = 0; num2 < width; num2++) {
                putcfn(WorkBuf[num2]);
            }

            ++num;
        }
    }

    // ReSharper disable once FlagArgument
    private void dfltfmt(double v, bool tspace) {
        var num = doutg(v, WorkBuf, 0, quadPP);
        foldfn(num);
        var b = 0;
        while (!((num = num - 1) < 0)) {
            putcfn(WorkBuf[b++]);
        }

        if (tspace) {
            putcfn(' ');
        }
    }

    /// <summary>
    /// Formats one value into a fixed-width field using the current picture state. This covers the
    /// k scaling, the o/b/z/c/l options, the m n p q r decorators, and text substitutions. It
    /// returns true when the field overflowed and was filled with stars.
    /// </summary>
    private bool fpfmtImpl(double x, char[] sink, int isink, FmtCs fmtCs, bool useDout) {
        var zf = false;
        var flag = false;

        // The test for a pseudo-zero, a value within tolerance of the o value, is done before k
        // scaling, so it applies to the value as given.
        var fqct0 = Num.qctcomp(x, fpseudo0, quadCT) == 0;
        if (fmtk > 0) {
            var num = fmtk;
            // The scale goes up in steps of 10^308, since powten cannot go higher. An overflow to
            // infinity gives a star-filled field.
            for (; num > 308; num -= 308)
                x *= powten(308);

            x *= powten(num);
            if (double.IsInfinity(x)) {
                starfill(sink, isink, fmtCs.width);
                return true;
            }
        }
        else if (fmtk < 0) {
            var num = -fmtk;
            for (; num > 308; num -= 308)
                x /= powten(308);

            x /= powten(num);
        }

        // The r decorator's background text fills the whole field first, and the digits are
        // written over it.
        backfill(sink, isink, fmtCs.width);
        if (fmtCs.type == 'e') {
            return efmt(x, sink, isink, fmtCs, DpMode.No);
        }

        if (fmtCs.type == 'g') {
            gfmt(x, sink, isink, fqct0);
            return false;
        }

        var width = fmtCs.width;
        var dpt = fmtCs.dpt;
        if (x < 0.0) {
            zf = true;
            x = -x;
        }

        // When there are no decimals, a value below one half would round to zero. It is set to
        // zero here so it gets the zero handling for the b and o options.
        if (width == dpt && x < 0.5) {
            x = 0.0;
        }

        if (x == 0.0) {
            flag = true;
            zf = false;
        }

        if (flag && fmtflags.blank) {
            return false;
        }

        if (fmts.ostr.len >= 0 && (fqct0 || (flag && fpseudo0 == 0.0))) {
            fpfmt0(width, sink, isink);
            return false;
        }

        // Number of fraction digits: width minus point position, minus one for the point itself.
        var num8 = width - dpt - 1;
        if (num8 < 0) {
            num8 = 0;
        }

        int num2;
        int num3;
        int num7;
        // The display path uses dout with quadPP significant digits, then pads with zeros until
        // the requested decimals are reached. The picture path converts exactly to num8 decimals.
        if (useDout) {
            var array = new char[MAXDPLYSIZE];
            num3 = dout(x, array, 0, quadPP);
            num7 = quadPP - 1;
            while (num7 >= 0 && array[num7] == '0') {
                num7--;
            }

            var num9 = 1 + num7;
            var num6 = num9 - num3;
            OutEnd = (OutStart = 0);
            OutPoint = OutStart + num3;
            num2 = 0;
            num7 = 0;
            while (num2++ < num9) {
                OutBuf[OutEnd++] = array[num7++];
            }

            while (num6++ < num8) {
                OutBuf[OutEnd++] = '0';
            }
        }
        else
            num3 = convfdf(x, num8);

        OutNext = OutStart;
        // A rounded result that starts with '0' counts as zero. This drops the minus sign, or
        // leaves the field blank under the b option.
        if ('0' == OutBuf[OutNext]) {
            if (fmtflags.blank) {
                return false;
            }

            flag = true;
            zf = false;
        }

        num8 = width - dpt;
        // Prefix width: the m text or the default high minus for negatives, and the p text for
        // non-negatives. The suffix width comes from n and q.
        num2 = zf ? (fmts.mstr.len == -1 ? 1 : fmts.mstr.len) : fmts.pstr.len;
        // One comma for every full group of three integer digits after the first. For example, 7
        // digits need 2 commas.
        var num10 = fmtflags.comma && num3 > 0 ? (num3 - 1) / 3 : 0;
        var num11 = zf ? fmts.nstr.len : fmts.qstr.len;
        // Total characters needed: prefix, integer digits (at least one), commas, the point and
        // fraction, and the suffix. If this exceeds the width, the whole field is filled with
        // stars.
        if (num2 + (num3 > 0 ? num3 : 1) + num10 + num8 + num11 > width) {
            starfill(sink, isink, width);
            return true;
        }

        var num4 = fmtflags.ljust ? 0 : width - (num2 + num10 + (num3 > 1 ? num3 : 1) + num8 + num11);
        if (num4 < 0) {
            starfill(sink, isink, width);
            return true;
        }

        if (fmtflags.zfill) {
            leftdec(sink, isink, zf);
            isink += num2;
            if (fmtflags.comma) {
                // Under zero fill with commas, the padding is counted as part of one digit run.
                // Every fourth position from the right becomes a comma, so the groups stay aligned
                // over the zeros as well.
                num7 = num4 + (num3 > 0 ? num3 : 1) + num10;
                while (!((num4 = num4 - 1) < 0)) {
                    if (num7 % 4 == 0) {
                        sink[isink++] = fcomma;
                    }
                    else {
                        sink[isink++] = fzero;
                    }

                    num7--;
                }

                num7 = num3;
                if (num3 <= 0) {
                    sink[isink++] = fzero;
                }

                while (num7 > 0) {
                    sink[isink++] = GetOut();
                    num7--;
                    if (num7 % 3 == 0 && num10-- > 0) {
                        sink[isink++] = fcomma;
                    }
                }
            }
            else {
                while (!((num4 = num4 - 1) < 0)) {
                    sink[isink++] = fzero;
                }

                if (num3 <= 0) {
                    sink[isink++] = fzero;
                }

                num7 = num3;
                while (!((num7 = num7 - 1) < 0)) {
                    sink[isink++] = GetOut();
                }
            }
        }
        else {
            while (!((num4 = num4 - 1) < 0)) {
                isink++;
            }

            leftdec(sink, isink, zf);
            isink += num2;
            num7 = num3;
            if (fmtflags.comma) {
                while (num7 > 0) {
                    sink[isink++] = GetOut();
                    num7--;
                    if (num7 % 3 == 0 && num10-- > 0) {
                        sink[isink++] = fcomma;
                    }
                }
            }
            else {
                while (!((num7 = num7 - 1) < 0)) {
                    sink[isink++] = GetOut();
                }
            }

            if (num3 <= 0) {
                sink[isink++] = '0';
            }
        }

        if (num8 > 0) {
            sink[isink++] = fdot;
            num8--;
        }

        // Values below 1 get leading zeros after the point first, one for each position the
        // exponent is below zero, up to the number of fraction digits.
        if (num3 < 0) {
            num3 = -num3;
            while ((num3 = num3 - 1) >= 0) {
                if ((num8 = num8 - 1) < 0) {
                    break;
                }

                sink[isink++] = '0';
            }
        }

        while (!((num8 = num8 - 1) < 0)) {
            sink[isink++] = GetOut();
        }

        rightdec(sink, isink, zf);
        return false;
    }

    private bool fpfmt(double x, char[] sink, int isink, FmtCs fmtCs) {
        return fpfmtImpl(x, sink, isink, fmtCs, false);
    }

    private bool fpfmtx(double x, char[] sink, int isink, FmtCs fmtCs) {
        return fpfmtImpl(x, sink, isink, fmtCs, true);
    }

    /// <summary>
    /// Writes the o text for a zero or pseudo-zero value. It is right-aligned unless l is set, and
    /// fills with stars if the text is wider than the field.
    /// </summary>
    private void fpfmt0(int w, char[] sink, int isink) {
        var num = 1;
        if (w < fmts.ostr.len) {
            starfill(sink, isink, w);
            return;
        }

        if (!fmtflags.ljust) {
            num = w - fmts.ostr.len;
            while (!((num = num - 1) < 0)) {
                isink++;
            }
        }

        num = fmts.ostr.len;
        var b = fmts.ostr.ind;
        while (!((num = num - 1) < 0)) {
            sink[isink++] = qFmtString[b++];
        }
    }

    /// <summary>
    /// Writes the prefix. A negative value with no m text gets the single high minus.
    /// </summary>
    private void leftdec(char[] sink, int isink, bool neg) {
        int num;
        int num2;
        if (neg) {
            if (fmts.mstr.len == -1) {
                sink[isink] = '¯';
                return;
            }

            num = fmts.mstr.len;
            num2 = fmts.mstr.ind;
        }
        else {
            num = fmts.pstr.len;
            num2 = fmts.pstr.ind;
        }

        while (!((num = num - 1) < 0)) {
            sink[isink++] = qFmtString[num2++];
        }
    }

    private void rightdec(char[] sink, int isink, bool neg) {
        int num;
        int i;
        if (neg) {
            num = fmts.nstr.len;
            i = fmts.nstr.ind;
        }
        else {
            num = fmts.qstr.len;
            i = fmts.qstr.ind;
        }

        while (!((num = num - 1) < 0)) {
            sink[isink++] = qFmtString[i++];
        }
    }

    private void starfill(char[] buf, int ibuf, int n) {
        var end = ibuf + n;
        while (ibuf < end) {
            buf[ibuf] = fstar;
            ibuf++;
        }
    }

    /// <summary>
    /// Fills the field with the r text, repeated cyclically. Nothing is written when no r text is
    /// set, so existing content or blanks stay.
    /// </summary>
    private void backfill(char[] buf, int ibuf, int w) {
        if (fmts.rstr.len != 0) {
            var num = 0;
            var num2 = 0;
            while (!((w = w - 1) < 0)) {
                if (num == 0) {
                    num = fmts.rstr.len;
                    num2 = fmts.rstr.ind;
                }

                buf[ibuf++] = qFmtString[num2++];
                num--;
            }
        }
    }

    // ReSharper disable once FlagArgument
    private bool dfmt(double x, char[] sink, int isink, FmtCs fmtCs) {
        if (fmtCs.type == 'e') {
            efmt(x, sink, isink, fmtCs, DpMode.Yes);
            return false;
        }

        if (fmtCs.type != 'f') {
            return false;
        }

        var zf = x < 0.0;
        var array = new char[MAXDPLYSIZE];
        var isrc = 0;
        int num4;
        int num;
        if (fmtCs.sdigits == 0) {
            // Without sdigits, the number of significant digits is the integer digits plus the
            // decimals the column allows.
            var num2 = dout(x, null, 0, fmtCs.width);
            num = num2 + fmtCs.width - fmtCs.dpt + 1;
        }
        else {
            num = Math.Abs(fmtCs.sdigits);
        }

        var num3 = dout(x, array, isrc, num);

        int num5;
        if (num3 <= 0) {
            num4 = fmtCs.dpt - 2;
            while (!((num4 = num4 - 1) < 0)) {
                sink[isink++] = ' ';
            }

            sink[isink++] = zf ? '¯' : ' ';
            sink[isink++] = '0';
            sink[isink++] = '.';
            num4 = num3;
            while (!((num4 = num4 + 1) > 0)) {
                sink[isink++] = '0';
            }

            num4 = num;
        }
        else {
            num4 = fmtCs.dpt - num3 - 1;
            while (!((num4 = num4 - 1) < 0)) {
                sink[isink++] = ' ';
            }

            sink[isink++] = zf ? '¯' : ' ';
            num4 = num3;
            while (!((num4 = num4 - 1) < 0)) {
                sink[isink++] = array[isrc++];
            }

            sink[isink++] = '.';
            num4 = num - num3;
        }

        while (!((num4 = num4 - 1) < 0)) {
            sink[isink++] = array[isrc++];
        }

        if (fmtCs.sdigits != 0) {
            // Steps back over trailing zeros, then below over a bare point, so 2.50 shows as 2.5
            // and 3.00 as 3.
            do {
                num5 = isink;
                isink = num5 - 1;
            } while (sink[num5 - 1] == '0');
        }

        if (sink[isink] == '.') {
            isink--;
        }

        isink++;
        isrc = fmtCs.width;
        while (isink < isrc) {
            sink[isink++] = ' ';
        }

        return false;
    }

    /// <summary>
    /// Formats in E notation. dpMode Yes places the mantissa so its point lines up at xFmtCs.dpt.
    /// dpMode No right-aligns by width. Mantissa digits come from convfdt, and exponent digits from
    /// ifmt, with a high minus for negative exponents.
    /// </summary>
    private bool efmt(double x, char[] sink, int isink, FmtCs xFmtCs, DpMode dpMode) {
        var width = xFmtCs.width;
        // convfdt makes the digits as a long, which holds 18 of them at most.
        var num2 = Math.Min(Math.Abs(xFmtCs.sdigits), 18);
        var zf = false;
        if (x < 0.0) {
            zf = true;
            x = -x;
        }

        var num = convfdt(x, num2);
        OutNext = OutStart;
        int num3;
        if (dpMode == DpMode.No) {
            // Space the mantissa needs: its digits, plus a point when there is more than one
            // digit, plus at least five for E and exponent.
            num3 = num2 > 1 ? num2 + 1 : num2;
            num3 = width - (num3 + 5);
            if (zf) {
                num3--;
            }
        }
        else {
            num3 = xFmtCs.dpt - 1;
            if (zf) {
                num3--;
            }
        }

        if (num3 < 0) {
            starfill(sink, isink, width);
            return true;
        }

        while (!((num3 = num3 - 1) < 0)) {
            isink++;
        }

        if (zf) {
            sink[isink++] = '¯';
        }

        if (num2 > 0) {
            sink[isink++] = GetOut();
        }

        if (num2 > 1) {
            sink[isink++] = fdot;
            while (!((num2 = num2 - 1) < 1)) {
                sink[isink++] = GetOut();
            }
        }

        sink[isink++] = 'E';
        // The convfdt exponent counts digits before the point, but the mantissa has one, so the
        // exponent is one less.
        num3 = ifmt(num - 1);
        OutNext = OutStart;
        while (!((num3 = num3 - 1) < 0)) {
            sink[isink++] = GetOut();
        }

        return false;
    }

    // ReSharper disable once FlagArgument
    private bool gfmt(double x, char[] sink, int isink, bool ofmt) {
        var zf = false;
        var flag = false;
        if (x < 0.0) {
            zf = true;
            x = -x;
        }

        // Rounds to an integer. The picture describes whole digits, so a picture is normally used
        // with the k option for scaling.
        var num = convfdf(x, 0);
        OutNext = OutStart;
        if ('0' == OutBuf[OutNext]) {
            if (fmtflags.blank) {
                return false;
            }

            num = 1;
            flag = true;
            zf = false;
        }

        if (fmts.ostr.len >= 0 & ofmt) {
            fpfmt0(fmts.gstr.len, sink, isink);
            return false;
        }

        var ind = fmts.gstr.ind;
        var num2 = ind + fmts.gstr.len;
        var num3 = isink;
        var num4 = 0;
        var num5 = 0;
        var num6 = 0;
        var num7 = 0;
        // One pass counts the digit places and records the first and last 9 and the last digit
        // place. The layout below depends on these positions.
        while (ind < num2) {
            if (qFmtString[ind] == fzee) {
                num7++;
                num6 = ind;
            }
            else if (qFmtString[ind] == fnine) {
                num7++;
                if (num4 == 0) {
                    num4 = ind;
                }

                num5 = ind;
                num6 = ind;
            }

            ind++;
        }

        if (num7 < num) {
            starfill(sink, isink, fmts.gstr.len);
            return true;
        }

        ind = fmts.gstr.ind;
        num2 = ind + fmts.gstr.len;
        while (ind < num2 && qFmtString[ind] != fzee && qFmtString[ind] != fnine) {
            sink[num3++] = qFmtString[ind++];
        }

        // Leading places that the number does not need are skipped, stopping at the first 9. This
        // is what makes Z positions blank.
        while (ind < num2 && ind != num4 && num7 > num) {
            num3++;
            if (qFmtString[ind] == fzee) {
                num7--;
            }

            ind++;
        }

        while (ind < num2 && qFmtString[ind] != fnine && qFmtString[ind] != fzee) {
            num3++;
            ind++;
        }

        int num8;
        if (zf) {
            // The prefix goes immediately before the first digit written. When it would start
            // before the field, the field is filled with stars.
            num8 = num3 - (fmts.mstr.len == -1 ? 1 : fmts.mstr.len);
        }
        else {
            num8 = num3 - fmts.pstr.len;
        }

        if (num8 < isink) {
            starfill(sink, isink, fmts.gstr.len);
            return true;
        }

        int num9;
        if (zf) {
            num9 = fmts.mstr.ind;
            if (fmts.mstr.len == -1) {
                sink[num8] = '¯';
            }
            else {
                var b = fmts.mstr.len;
                while (!((b = b - 1) < 0)) {
                    sink[num8++] = qFmtString[num9++];
                }
            }
        }
        else if (num4 != 0 || (!ofmt || fmts.ostr.len < 0)) {
            num9 = fmts.pstr.ind;
            var b = fmts.pstr.len;
            while (!((b = b - 1) < 0)) {
                sink[num8++] = qFmtString[num9++];
            }
        }

        while (!(ind > num5)) {
            if (qFmtString[ind] == fzee || qFmtString[ind] == fnine) {
                if (num7 > num) {
                    sink[num3++] = fzero;
                    num7--;
                }
                else {
                    if (flag) {
                        sink[num3++] = fzero;
                    }
                    else if (OutNext < OutEnd) {
                        sink[num3++] = OutBuf[OutNext];
                    }
                    else {
                        sink[num3++] = funder;
                    }

                    OutNext++;
                    num7--;
                }
            }
            else {
                sink[num3++] = qFmtString[ind];
            }

            ind++;
        }

        num9 = OutStart + num;
        if (OutEnd < num9) {
            num9 = OutEnd;
        }

        num9--;
        // Trailing zeros of the value are found so that trailing Z places can stay blank.
        while (num9 >= OutNext && OutBuf[num9] == '0') {
            num9--;
        }

        var num10 = OutStart + num - (num9 + 1);
        while (ind < num2 && num7 > num10) {
            if (qFmtString[ind] == fzee) {
                if (num7 > num) {
                    if (num4 != 0 && !flag) {
                        sink[num3++] = fzero;
                    }
                    else {
                        num3++;
                    }
                }
                else {
                    if (OutNext < OutEnd) {
                        sink[num3++] = OutBuf[OutNext];
                    }
                    else {
                        sink[num3++] = funder;
                    }

                    OutNext++;
                }

                num7--;
            }
            else {
                if (flag) {
                    num3++;
                }
                else {
                    sink[num3++] = qFmtString[ind];
                }
            }

            ind++;
        }

        var num11 = 0;
        if (zf) {
            num11 = fmts.nstr.len;
            if (num11 > 0) {
                num9 = fmts.nstr.ind;
            }
        }
        else if (!flag || num4 != 0) {
            num11 = fmts.qstr.len;
            if (num11 > 0) {
                num9 = fmts.qstr.ind;
            }
        }

        // The suffix text must fit in the rest of the picture, otherwise the field is filled with
        // stars.
        if (ind + num11 > num2) {
            starfill(sink, isink, fmts.gstr.len);
            return true;
        }

        while (!((num11 = num11 - 1) < 0)) {
            sink[num3++] = qFmtString[num9++];
            ind++;
        }

        while (!(ind > num6)) {
            num3++;
            ind++;
        }

        while (ind < num2) {
            sink[num3++] = qFmtString[ind++];
        }

        return false;
    }

    private void fmtdefault() {
        fmts.mstr.len = -1;
        fmts.mstr.ind = 0;
        fmts.nstr.len = 0;
        fmts.nstr.ind = 0;
        fmts.ostr.len = -1;
        fmts.ostr.ind = 0;
        fmts.pstr.len = 0;
        fmts.pstr.ind = 0;
        fmts.qstr.len = 0;
        fmts.qstr.ind = 0;
        fmts.rstr.len = 0;
        fmts.rstr.ind = 0;
        fmts.gstr.len = 0;
        fmts.gstr.ind = 0;
        fmts.tstr.len = 0;
        fmts.tstr.ind = 0;
        fmtk = 0;
        fmtflags.blank = false;
        fmtflags.comma = false;
        fmtflags.ljust = false;
        fmtflags.zfill = false;
        fnine = '9';
        fzee = 'Z';
        fstar = '*';
        funder = '_';
        fdot = '.';
        fcomma = ',';
        fzero = '0';
        fieldtype = FieldType.FILL;
        fieldw = 0;
        frepfact = 1;
        fpseudo0 = 0.0;
        qqout = false;
    }

    private void fmtinit() {
        fmtdefault();
        fstack = new FmtSent[FSTACKSIZE];
        fstackptr = 0;
    }

    /// <summary>
    /// Builds one format per column from the left argument's (width, precision) pairs. The pairs
    /// are reused in cycles when there are fewer pairs than columns. A negative precision means E
    /// format with that many significant digits. A width of zero means a width is computed from the
    /// data.
    /// </summary>
    private void mkdyfmt(FmtCs[] xFmtCs, int[] lvals, Data.Aval right) {
        var rank = right.Rank;
        var num = right.Nelm == 0 ? 0 : rank > 0 ? right.Nelm / right.Shape[rank - 1] : 1;
        ifmtfcs(right, FetchCs, FetchType.F);
        var num2 = lvals.Length >> 1;
        var num3 = 0;
        var b = 0;
        for (var f = 0; f < nFmtCs; f++, num2--) {
            if (num2 == 0) {
                num2 = lvals.Length >> 1;
                num3 = 0;
            }

            var iht = lvals[num3++];
            var num4 = lvals[num3++];
            // Widths and precisions are limited to WorkBufSize because the result is assembled in
            // WorkBuf.
            if (iht > WorkBufSize || Math.Abs(num4) > WorkBufSize) {
                throw new LimitError();
            }

            if (iht < 0) {
                throw new DomainError();
            }

            if (num4 < 0) {
                xFmtCs[b].type = 'e';
                if (iht != 0) {
                    xFmtCs[b].width = iht;
                }
                else {
                    // When E width is zero, the width is the digits plus room for a sign, the
                    // point, the E and a signed exponent.
                    xFmtCs[b].width = 7 + -num4;
                }

                xFmtCs[b].sdigits = -num4;
                var j = num;
                var k = 1;
                while (!((j = j - 1) < 0)) {
                    var num5 = FetchCs.FetchF();
                    // A negative value in the column keeps sdigits negative, which efmt reads as
                    // room for a minus sign.
                    if (num5 < 0.0 && xFmtCs[b].sdigits > 0) {
                        xFmtCs[b].sdigits = num4;
                    }

                    var val = dout(num5, null, 0, -num4);
                    val = ifmt(val - 1);
                    k = Math.Max(k, val);
                }

                xFmtCs[b].dpt = iht - (k + -num4 + 1);
                FetchCs.Inc2();
            }
            else if (iht > 0) {
                xFmtCs[b].width = iht;
                // With precision 0 no decimal point is written, so the whole width counts as
                // integer part.
                xFmtCs[b].dpt = num4 == 0 ? iht : iht - 1 - num4;
                xFmtCs[b].type = 'f';
                FetchCs.Inc3();
            }
            else {
                mwfmtcs(ref xFmtCs[b], FetchCs, num4, num);
                FetchCs.Inc2();
            }

            b++;
        }
    }

    /// <summary>
    /// Computes the width needed for n values formatted with s decimals. Half a unit in the last
    /// place is added before measuring, because rounding can add a digit (9.96 at s=1 becomes
    /// 10.0). For negatives the minus sign and the separator are counted.
    /// </summary>
    private void mwfmtcs(ref FmtCs fmtCs, FetchCs fetchCs, int s, int n) {
        var num = 0.0;
        var num2 = 0.0;
        while (!((n = n - 1) < 0)) {
            var val = fetchCs.FetchF();
            num = Math.Max(num, val);
            num2 = Math.Min(num2, val);
        }

        var num3 = 0;
        if (num2 < 0.0) {
            num3 = wLog10(0.5 / powten(s) - num2);
            if (num3 < 1) num3 = 1;
            num3 += 2;
        }

        var num4 = wLog10(num + 0.5 / powten(s));
        if (num4 < 1) num4 = 1;
        num4++;
        if (num3 > num4) num4 = num3;
        // A point is added only when s > 0. dpt marks where the point goes, counted from the left.
        fmtCs.width = (s > 0 ? 1 : 0) + num4 + s;
        fmtCs.dpt = s == 0 ? fmtCs.width : fmtCs.width - 1 - s;
        fmtCs.type = 'f';
    }

    private int wLog10(double dXX) {
        var num = dXX;
        var num2 = LOG2D(num);
        Debug.Assert(num2 < 1024);
        // Multiplying by 77/256 (about 0.3008) approximates log10(2), turning a binary exponent
        // into a decimal one. For example, 2^10 gives 10*77>>8 = 3, close to log10(1024). Negative
        // values use division so they round toward zero rather than toward minus infinity.
        num2 = (0 > num2 ? num2 * 77 / 256 : num2 * 77 >> 8);
        Debug.Assert(num2 <= 307);
        var num3 = powten(num2);
        // powten asserts its argument stays within ±308, so at the top of the range both the power
        // and the value are scaled down by ten. This keeps the loop below from stepping past the
        // table.
        if (num2 == 307) {
            num3 /= 10.0;
            num /= 10.0;
        }

        var num5 = 10.0 * num3;
        while (num5 <= num) {
            num3 = num5;
            num5 = 10.0 * num5;
            num2++;
        }

        while (num < num3) {
            num5 = num3;
            num3 /= 10.0;
            num2--;
        }

        Debug.Assert(num3 <= num);
        Debug.Assert(num < num5);
        // Returns the number of integer digits, one more than the decimal exponent. For example,
        // 123.4 lies between 100 and 1000, so num2 is 2 and the result is 3.
        return num2 + 1;
    }

    /// <summary>
    /// Returns the widest formatted width among count values picked every incr elements, so it
    /// covers one column of a matrix. Only the minimum and maximum are measured: the most negative
    /// number is widest on the left because of its minus sign, and the largest is widest otherwise.
    /// Both start at 0, so 0 itself is always covered.
    /// </summary>
    private int intfldw(int[] data, int idata, int count, int incr) {
        var val = 0;
        var val2 = 0;
        while (!((count = count - 1) < 0)) {
            var num = data[idata];
            idata += incr;
            if (num < val2) {
                val2 = num;
            }

            if (num > val) {
                val = num;
            }
        }

        val2 = ifmt(val2);
        val = ifmt(val);
        return val2 > val ? val2 : val;
    }

    private int ifmt(int v) {
        var flag = false;
        // Integer digits are written right to left, ending at the end of OutBuf. The return value
        // is the length, and the text is OutBuf[OutStart..OutEnd].
        OutEnd = OutStart = OutBufSize;
        if (v == 0) {
            OutBuf[--OutStart] = '0';
            return OutEnd - OutStart;
        }

        if (v < 0) {
            flag = true;
            // int.MinValue has no positive counterpart, so -v would overflow. Its digits are
            // therefore written out literally, preceded by the high minus sign.
            if (v == -2147483648) {
                OutBuf[--OutStart] = '8';
                OutBuf[--OutStart] = '4';
                OutBuf[--OutStart] = '6';
                OutBuf[--OutStart] = '3';
                OutBuf[--OutStart] = '8';
                OutBuf[--OutStart] = '4';
                OutBuf[--OutStart] = '7';
                OutBuf[--OutStart] = '4';
                OutBuf[--OutStart] = '1';
                OutBuf[--OutStart] = '2';
                OutBuf[--OutStart] = '¯';
                return OutEnd - OutStart;
            }

            v = -v;
        }

        while (v > 0) {
            var num2 = v / 10;
            // (num2<<3)+(num2<<1) is num2*10, so the index is v mod 10.
            OutBuf[--OutStart] = "0123456789"[v - ((num2 << 3) + (num2 << 1))];
            v = num2;
        }

        if (flag) {
            OutBuf[--OutStart] = '¯';
        }

        return OutEnd - OutStart;
    }

    /// <summary>
    /// Builds one fixed or exponential format for each column of a float array, using the values of
    /// that column. The first pass gathers the smallest and largest exponent, the significant
    /// digits, and whether any value is negative. The column then uses E format when some exponent
    /// is below -5 or above pp.
    /// </summary>
    private void mkffmtcs(FmtCs[] xFmtCs, Data.Aval v, int pp) {
        FmtCs fmtCs;
        var num = 0;
        ifmtfcs(v, FetchCs, FetchType.F);
        var num2 = v.Rank == 0 ? 1 : v.Nelm / v.Shape[v.Rank - 1];
        var num3 = nFmtCs;
        while (!((num3 = num3 - 1) < 0)) {
            int num5;
            var num4 = num5 = 0;
            var flag = false;
            var flag2 = false;
            var num6 = 0;
            var num7 = 2;
            var num8 = 0;
            var num9 = num2;
            while (!((num9 = num9 - 1) < 0)) {
                var num10 = FetchCs.FetchF();
                if (num10 < 0.0) {
                    flag = true;
                }

                var num11 = dout(num10, WorkBuf, 0, pp);
                var num12 = pp - 1;
                while (num12 >= 0 && WorkBuf[num12] == '0') {
                    num12--;
                }

                var num13 = 1 + num12;
                num7 = Math.Max(num7, num13);
                num13 -= num11;
                num8 = Math.Max(num8, num13);
                var num14 = num11 < 0 ? -num11 + 1 : num11 - 1;
                num12 = 1;
                if (num14 > 9) {
                    num12++;
                }

                if (num14 > 99) {
                    num12++;
                }

                if (num11 <= 0) {
                    num12++;
                }

                num6 = (ushort)Math.Max(num12, num6);
                if (num11 < num4) {
                    num4 = num11;
                }
                else if (num11 == num5) {
                    flag2 = num10 < 0.0 || flag2;
                }
                else if (num11 > num5) {
                    num5 = num11;
                    flag2 = num10 < 0.0;
                }
            }

            if (num4 < -5 || num5 > pp) {
                fmtCs = xFmtCs[num];
                fmtCs.type = 'e';
                // Exponent form uses the significant digits plus the point, the E and the
                // separator. The width of the exponent digits, including a minus sign, is added
                // below.
                fmtCs.width = num7 + 4;
                fmtCs.dpt = 2;
                fmtCs.sdigits = num7;
                if (flag) {
                    fmtCs.dpt++;
                    fmtCs.width++;
                    fmtCs.sdigits = -fmtCs.sdigits;
                }

                fmtCs.width += num6 - 1;
            }
            else {
                fmtCs = xFmtCs[num];
                fmtCs.type = 'f';
                // Positions up to and including the decimal point: one blank separator, at least
                // one integer digit, and one more for a minus sign when a negative value reaches
                // the widest integer part.
                fmtCs.dpt = 1 + Math.Max(1, num5);
                if (num5 <= 1 & flag || num5 > 1 & flag2) {
                    fmtCs.dpt++;
                }

                // Fraction digits come after the point. For example, the values 3.25 and ¯12.5
                // give dpt 4 and width 6.
                fmtCs.width = fmtCs.dpt + (num8 > 0 ? 1 + num8 : 0);
                fmtCs.sdigits = flag2 ? 0 - pp : pp;
            }

            xFmtCs[num] = fmtCs;
            FetchCs.Inc2();
            num++;
        }
    }

    /// <summary>
    /// Sets up FetchCs to walk the array down a column, then continue at the top of the next
    /// column. The last two arguments are the step within a column and the jump back to the next
    /// column.
    /// </summary>
    private void ifmtfcs(Data.Aval a, FetchCs fetchCs, FetchType type) {
        int num;
        if (a.Rank == 0 || a.Nelm == 0) {
            num = 1;
        }
        else {
            num = a.Shape[a.Rank - 1];
        }

        fetchCs.Init(a, type, 0, num, -(a.Nelm - 1), 1);
    }

    /// <summary>
    /// Writes n significant digits of |x| into sink and returns the decimal exponent, the number of
    /// digits before the point. A null sink returns only the exponent. Zero writes n zeros and
    /// returns 0.
    /// </summary>
    private int dout(double x, char[] sink, int isink, int n) {
        if (x < 0.0) x = -x;
        int num;
        if (x == 0.0) {
            if (sink != null)
                for (var i = n; i-- > 0;) {
                    sink[isink++] = '0';
                }

            return 0;
        }

        num = convfdt(x, n);

        if (sink == null)
            return num;
        OutNext = OutStart;
        while (!((n = n - 1) < 0)) {
            sink[isink++] = GetOut();
        }

        return num;
    }

    /// <summary>
    /// Default display of one number with up to n significant digits. Magnitudes whose exponent is
    /// below -5 or above n switch to E notation. Trailing zeros and a bare point are dropped. The
    /// return value is the character count, not counting the separator blank written after it.
    /// </summary>
    private int doutg(double x, char[] sink, int isink, int n) {
        // The scratch area has n digits plus spare room. FSTACKSIZE is used here only as a small
        // number.
        var array = new char[n + FSTACKSIZE];
        var isrc = 0;
        int num2;
        var val = isink;
        if (x < 0.0) {
            sink[isink++] = '¯';
        }

        var num = dout(x, array, 0, n);
        if (num < -5 || num > n) {
            sink[isink++] = array[isrc++];
            sink[isink++] = '.';
            num2 = n;
            while ((num2 = num2 - 1) > 0) {
                sink[isink++] = array[isrc++];
            }

            // Steps back over trailing zeros in the mantissa. The check that follows keeps a
            // single digit when the fraction became empty, as in 1E5.
            do {
                num2 = isink;
                isink = num2 - 1;
            } while (sink[num2 - 1] == '0');

            if (sink[isink] == '.') {
                isink--;
            }

            isink++;
            sink[isink++] = 'E';
            num2 = ifmt(num - 1);
            OutNext = OutStart;
            while (!((num2 = num2 - 1) < 0)) {
                sink[isink++] = GetOut();
            }
        }
        else {
            // For a value below 1, the leading zeros after the point are written explicitly. For
            // example, 0.00123 with exponent -2 becomes 0.00123.
            if (num <= 0) {
                sink[isink++] = '0';
                sink[isink++] = '.';
                num2 = num;
                while (!((num2 = num2 + 1) > 0)) {
                    sink[isink++] = '0';
                }

                num2 = n;
            }
            else {
                num2 = num;
                while (!((num2 = num2 - 1) < 0)) {
                    sink[isink++] = array[isrc++];
                }

                sink[isink++] = '.';
                num2 = n - num;
            }

            while (!((num2 = num2 - 1) < 0)) {
                sink[isink++] = array[isrc++];
            }

            do {
                num2 = isink;
                isink = num2 - 1;
            } while (sink[num2 - 1] == '0');

            if (sink[isink] == '.') {
                isink--;
            }

            isink++;
        }

        sink[isink] = ' ';
        return isink - val;
    }

    /// <summary>
    /// Returns the next digit from OutBuf. Once the digits run out, it returns the underscore
    /// substitute until the decimal point is reached, and blanks after that.
    /// </summary>
    private char GetOut() {
        if (OutNext < OutEnd) {
            var array = OutBuf;
            var num2 = OutNext;
            OutNext = num2 + 1;
            return array[num2];
        }

        if (OutNext < OutPoint) {
            var num3 = OutNext + 1;
            OutNext = num3;
            return funder;
        }

        {
            var num3 = OutNext + 1;
            OutNext = num3;
            return ' ';
        }
    }

    private int convfdf(double dX, int lN) {
        Debug.Assert(0.0 <= dX);
        Debug.Assert(0 <= lN);
        if (0.0 == dX) {
            return convfdc(dX, 1);
        }

        var num = 0;
        // Estimates how many decimal digits can be shifted above the point before the value
        // exceeds the 53-bit integer range (78/256 ≈ log10 2). The estimate is capped at lN, the
        // number of fraction digits requested.
        var val = (52 - LOG2D(dX)) * 78;
        val = val > 0 ? val + 255 >> 8 : 0;
        if (lN < val) {
            val = lN;
        }

        if (0 < val) {
            dX *= powten(val);
            num -= val;
        }

        // If the value is still too large to become an exact long, it is scaled down by powers of
        // ten, and the decimal point is moved right by the same amount.
        val = (LOG2D(dX) - 52) * 77;
        if (!(val < 0)) {
            val = (val + 255) / 256;
            dX /= powten(val);
            num += val;
        }
        else {
            val = 0;
        }

        // Rounding is done only while the value still has fractional bits. At 2^52 and above the
        // double is already an integer.
        if (52 > LOG2D(dX)) {
            dX = Math.Floor(dX + 0.5);
        }

        return convfdc(dX, num);
    }

    private int convfdt(double dX, int lN) {
        Debug.Assert(0.0 <= dX);
        if (0.0 == dX) {
            return convfdc(dX, 1);
        }

        var val = 0;
        // Chooses the power of ten that brings dX to about lN significant digits, in fixed point
        // with 8 fraction bits. The two loops below then correct the estimate by up to a few steps
        // each way.
        var num = lN * 256 - 256 - 77 * LOG2D(dX);
        num = num < 0 ? -(-num) / 256 : 255 + num >> 8;
        if (0 < num) {
            if (num > 307) {
                dX *= powten(256);
                dX *= powten(num - 256);
            }
            else {
                dX *= powten(num);
            }
        }
        else if (0 > num) {
            dX /= powten(-num);
        }

        val -= num;
        var num2 = powten(lN);
        while (dX >= num2) {
            dX /= 10.0;
            val++;
        }

        num2 = powten(lN - 1);
        while (dX < num2) {
            dX *= 10.0;
            val--;
        }

        // After these loops the value has exactly lN integer digits, for example 1234.0 when lN is
        // 4. The returned position of the point then records the true magnitude.
        Debug.Assert(powten(lN - 1) <= dX);
        Debug.Assert(dX < powten(lN));
        if (52 > LOG2D(dX)) {
            dX = Math.Floor(dX + 0.5);
        }

        return convfdc(dX, val);
    }

    private int convfdc(double dX, int iPoint) {
        // The digits are right-aligned so they end at OutBufMid, and zeros are added afterwards
        // until at least OutBufTail characters are available. Readers can then take more digits
        // than the value has without running off the end.
        var text = ((long)dX).ToString();
        var num = text.Length;
        OutEnd = OutBufMid;
        OutStart = OutBufMid;

        // OutPoint is the position of the decimal point measured from OutEnd. The return value is
        // the count of digits before the point; it is zero or negative for values below 1.
        OutPoint = OutEnd + iPoint;
        // For a value of zero no digits are copied, so the buffer holds only the padding zeros.
        if (dX > 0.0) {
            while (num-- > 0) {
                OutBuf[--OutStart] = text[num];
            }
        }

        while (OutEnd - OutStart < OutBufTail) {
            OutBuf[OutEnd++] = '0';
        }

        return OutPoint - OutStart;
    }

    private int LOG2D(double d) {
        // Extracts the unbiased binary exponent of a double from its exponent bits; the sign and
        // mantissa are masked off, so the result is floor(log2|d|) for normal values. Zero and
        // subnormals come out as -1023.
        return (int)((BitConverter.DoubleToInt64Bits(d) & 9218868437227405312L) >> 52) - 1023;
    }

    internal static double powten(int nn) {
        Debug.Assert(nn <= 308);
        Debug.Assert(-308 <= nn);
        int num = (0 > nn) ? (-nn) : nn;
        Debug.Assert(0 <= num);
        Debug.Assert(num <= 308);
        // powten splits the exponent into its low five bits, looked up directly in AdTens, and the
        // higher bits, applied by multiplying the matching AdTens32 factors. The exponent must
        // stay within ±308.
        double num2 = AdTens[num & 0x1F];
        num >>= 5;
        int num3 = 0;
        while (num != 0) {
            if ((num & 1) != 0) {
                num2 *= AdTens32[num3];
            }

            num >>= 1;
            num3++;
        }

        if (nn < 0) {
            // Negative powers come from the reciprocal of the positive power, so a single table
            // serves both signs.
            num2 = 1.0 / num2;
        }

        return num2;
    }

    /// <summary>
    /// Number of blank separator lines between planes. Each higher axis adds one line per boundary
    /// times its depth. For example, shape 2 3 4 4 gives (2-1)*1*2 + (3-1)*2*1 = 6.
    /// </summary>
    private int BlankSepLines(Data.Aval arg) {
        var num = 0;
        var num2 = 1;
        var num3 = arg.Rank - 2;
        var shape = arg.Shape;
        var b = 0;
        while (num3 > 0) {
            num = checked(num + (shape[b] - 1) * num2 * num3--);
            num2 = checked(num2 * shape[b++]);
        }

        return num;
    }

    /// <summary>
    /// Prints a character matrix cut into slices no wider than the print width, with continuation
    /// slices indented six places. blankbrk lets a cut move back to an all-blank column, but never
    /// more than 20 columns from the edge. A single-row text is written as one stream folded at the
    /// print width.
    /// </summary>
    private void Scissor(Data.Aval x, bool blankbrk, bool quotequad) {
        var notqq = !quotequad;
        var num2 = quadPW - 20;
        var flag = x.Type == DT.Char;
        Debug.Assert(flag, $"Scissor expected x.Type == DT.Char but was called with type {x.Type}");
        getfchinc(x, out var nr, out var ncols);

        if (nr == 0) {
            return;
        }

        if (nr == 1 && ncols == 0) {
            if (notqq) {
                putnlfn(1);
            }
        }

        var num3 = ncols;
        var array = x.CharValues;
        var num4 = 0;
        var num7 = 0;
        while (ncols > 0) {
            if (num7 > 0) {
                // Blank columns at the start of a continuation slice are dropped.
                while (ncols > 0 && blank_col(array, num4, num3, nr)) {
                    num4++;
                    ncols--;
                }

                if (nr > 1 && ncols > 0) {
                    putnlfn(1);
                }
            }

            if (nr == 1 && !blankbrk) {
                var num5 = 0;
                var num6 = num4;
                num5 = ((num7 > 0) ? 6 : 0);
                while (ncols > 0) {
                    if (num5 == quadPW) {
                        putnlfn(0);
                        num7 = 1;
                        indnt6();
                        num5 = 6;
                    }

                    switch (array[num6]) {
                        case '\r': //  carriage return
                            putnlfn(0);
                            num5 = 0;

                            break;
                        case '\b': //  backspace
                            putcfn(array[num6]);
                            num5--;

                            break;
                        case '\0':
                        case '\a':
                        case '\n':
                        case '\x1b':
                        case '␇':
                            putcfn(array[num6]);

                            break;
                        default:
                            putcfn(array[num6]);
                            num5++;

                            break;
                    }

                    ncols--;
                    num6++;
                }

                if (notqq) {
                    putnlfn(1);
                }

                break;
            }

            int num;
            if (ncols > quadPW - num7) {
                num = quadPW - num7;
                var flag2 = false;
                while (blankbrk && num > num2) {
                    if (blank_col(array, num4 + num, num3, nr)) {
                        flag2 = true;
                        break;
                    }

                    num--;
                }

                if (!flag2) {
                    num = quadPW - num7;
                }
            }
            else {
                num = ncols;
            }

            if (num > 0) {
                odinit(x);
                dpl_slice(array, num4, num, nr, num3, num7, notqq);
            }

            num4 += num;
            ncols -= num;
            num7 = 6;
        }
    }

    private bool blank_col(char[] s, int p, int ncols, int nrows) {
        while (!((nrows = nrows - 1) < 0)) {
            if (s[p] != ' ') {
                return false;
            }

            p += ncols;
        }

        return true;
    }

    private void dpl_slice(char[] s, int p, int w, int n, int incr, int indent, bool notqq) {
        var q = p;
        while (!((n = n - 1) < 0)) {
            if (indent > 0) {
                indnt6();
            }

            p = q;
            for (var i = 0; i < w; i++) {
                putcfn(s[p++]);
            }

            putnlfn(1);
            var num2 = kodcrank();
            if (n > 0) {
                while (num2-- > 0) {
                    putnlfn(1);
                }
            }

            q += incr;
        }
    }

    /// <summary>
    /// Resets all display state for a new call. Quote-quad output has no folding and keeps its last
    /// line open. Normal display folds at the print width.
    /// </summary>
    private void dplysetg(bool quotequad, int maxLines, FormatOutputProc fcp) {
        dplyflag = true;
        fmtdefault();
        this.maxLines = maxLines;
        lineCount = 0;
        this.fcp = fcp;
        dplyList = new List<string>();
        dplybuf = new char[DPLYBUFSIZE];
        dplyptr = 0;
        cursor = 0;
        expandtrigger = 2047;
        ShowBell = EmitBellGlyphInOutput;
        if (quotequad) {
            putcfn = qqdc;
            putnlfn = qqnl;
            foldfn = qqfo;
            qqout = true;
        }
        else {
            putcfn = dc;
            putnlfn = dnl;
            foldfn = fo;
            qqout = false;
        }

        dfmtfn = dfmt;
    }

    /// <summary>
    /// Starts a new indented line when the next n characters would go past the print width.
    /// </summary>
    private void fo(int n) {
        if (cursor + n > quadPW) {
            putnlfn(0);
            indnt6();
        }
    }

    private delegate bool Dfmtfn(double x, char[] sink, int isink, FmtCs fmtCs);

    private void indnt6() {
        for (var i = 0; i < 6; i++) {
            putcfn(' ');
        }
    }

    /// <summary>
    /// Quote-quad output counts bells and drops them, and flushes the line when the buffer is full
    /// instead of growing it.
    /// </summary>
    private void qqdc(char c) {
        if (c == 7 || c == 9223) {
            BellCount++;
            return;
        }

        if (!(dplyptr < expandtrigger)) {
            qqnl(0);
        }

        if (!(qqbufptr < qqtrigger)) {
            qqbufptr = 0;
        }

        dplybuf[dplyptr++] = c;
        cursor++;
    }

    private void qqnl(int n) {
        dnl(-1);
    }

    private void qqfo(int n) {
    }

    private enum DpMode {
        No = 0,
        Yes = 1,
    }

    private enum FieldType {
        FILL = 0,
        DATA = 1,
    }

    private delegate void Foldfn(int n);

    private delegate void Putcfn(char c);

    private delegate void Putnlfn(int n);
}
