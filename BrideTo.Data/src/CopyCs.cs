/*
 * Provides a typed read cursor over an Aval's element storage, to serve as a source when copying
 * values. The public constructor points the cursor at the array that matches the value's type,
 * with index x starting at zero, and Inc advances x after each copied run. InitFill instead builds
 * a scalar-extended source that holds one fill element for the type, so Inc leaves x at zero and
 * every read returns the same fill. For nested Aval arrays, the fill is chosen from the first
 * item: a prototype array if that item is a simple scalar, otherwise one built from Aval.PrimType
 * of that item.
 */
namespace BrideTo.Data;

internal class CopyCs
{
    /// <summary>
    /// Shared one-element fill sources: a blank for the character kinds and zero-filled storage for
    /// bool, int and double. Fill cursors never advance, so these are only read at index zero.
    /// </summary>
    static readonly byte[] zFill = new byte[] { (byte)' ' };
    static readonly char[] cFill = new char[] { ' ' };
    static readonly uint[] uFill = new uint[] { (uint)' ' };
    static readonly string[] sFill = new string[] { string.Empty };
    static readonly BoolCs bFill = new BoolCs(new byte[1], 1);
    static readonly int[] iFill = new int[1];
    static readonly double[] dFill = new double[1];
    /// <summary>
    /// Private, so that only InitFill and FillAval create cursors without an Aval, through object
    /// initializers.
    /// </summary>
    CopyCs()
    { }

    /// <summary>
    /// Read position into whichever storage array is set; it stays zero for fill cursors.
    /// </summary>
    internal int x;
    internal byte[] z;
    internal char[] c;
    internal uint[] u;
    internal string[] s;
    internal BoolCs b;
    internal int[] i;
    internal double[] d;
    internal AvalArray a;
    internal int count; //# of a[x]'s to be flattened
    internal bool scalext;

    static readonly AvalArray azFill = AvalArray.New(Aval.ProtoZc);
    static readonly AvalArray acFill = AvalArray.New(Aval.ProtoChar);
    static readonly AvalArray auFill = AvalArray.New(Aval.ProtoUcs);
    static readonly AvalArray asFill = AvalArray.New(Aval.ProtoString);
    static readonly AvalArray abFill = AvalArray.New(Aval.ProtoBool);
    static readonly AvalArray aiFill = AvalArray.New(Aval.ProtoInt);
    static readonly AvalArray adFill = AvalArray.New(Aval.ProtoDouble);
    /// <summary>
    /// Sets exactly one storage field, chosen by type, and uses the array the Aval property
    /// returns. Bool values are wrapped in a BoolCs, and any unlisted type raises SystemError.
    /// </summary>
    internal CopyCs(Aval av)
    {
        switch (av.Type)
        {
            case DT.Zc:
                z = av.ZcValues; break;
            case DT.Char:
                c = av.CharValues; break;
            case DT.Ucs:
                u = av.UcsValues; break;
            case DT.String:
                s = av.StringValues; break;
            case DT.Bool:
                b = new BoolCs(av.BoolValues); break;
            case DT.Int:
                i = av.IntValues; break;
            case DT.Double:
                d = av.DoubleValues; break;
            case DT.Aval:
                a = av.AvalValues; break;
            default:
                throw new SystemError($"CopyCs av.Type={av.Type} not supported");
        }
    }
    /// <summary>
    /// Example: with scalext false and x = 3, Inc(2) moves x to 5. With scalext true, x stays at 0,
    /// so the single fill element is reused for every position.
    /// </summary>
    internal void Inc(int count)
    { //increment to the next simple scalar r2[ix] 
        if (scalext)
        { //no need to move on, c,u,b,d scalar extensions
        }
        else
        {
            x += count;
        }
    }
    internal static CopyCs InitFill(Aval r)
    {
        switch (r.Type)
        {
            case DT.Zc:
                return new CopyCs { z = zFill, scalext = true };
            case DT.Char:
                return new CopyCs { c = cFill, scalext = true };
            case DT.Ucs:
                return new CopyCs { u = uFill, scalext = true };
            case DT.String:
                return new CopyCs { s = sFill, scalext = true };
            case DT.Bool:
                return new CopyCs { b = bFill, scalext = true };
            case DT.Int:
                return new CopyCs { i = iFill, scalext = true };
            case DT.Double:
                return new CopyCs { d = dFill, scalext = true };
            case DT.Aval:
                // Only the first item decides the fill for the whole nested array.
                var m = r.AvalValues[0]; //check the first item
                if (m.IsSimpleScalar)
                    switch (m.Type)
                    {
                        case DT.Zc:
                            return new CopyCs { a = azFill, scalext = true };
                        case DT.Char:
                            return new CopyCs { a = acFill, scalext = true };
                        case DT.Ucs:
                            return new CopyCs { a = auFill, scalext = true };
                        case DT.String:
                            return new CopyCs { a = asFill, scalext = true };
                        case DT.Bool:
                            return new CopyCs { a = abFill, scalext = true };
                        case DT.Int:
                            return new CopyCs { a = aiFill, scalext = true };
                        case DT.Double:
                            return new CopyCs { a = adFill, scalext = true };
                        default:
                            DomainError.Throw($"CopyCs.InitFill not implemented for: {r.Type}");
                            return null;
                    }
                return FillAval(m);
            default:
                DomainError.Throw($"CopyCs.Fill not implemented for: {r.Type}");
                return null;
        }
    }
    /// <summary>
    /// Used when the first item is not a simple scalar. The fill is a new AvalArray built from
    /// Aval.PrimType of that item, and it is still scalar-extended.
    /// </summary>
    static CopyCs FillAval(Aval first)
       => new CopyCs
       {
           a = AvalArray.New(Aval.PrimType(first)),
           scalext = true,
       };
}
