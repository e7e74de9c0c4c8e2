using System;

namespace BrideTo.Data;

/// <summary>
/// The host side of an embedded workspace: calls its functions by name through an IAplCaller and
/// converts arguments and results between .NET values and APL arrays. A string is a character
/// vector, a char a character scalar, an array of any rank or a jagged array an APL array of the
/// same shape or a nested vector. The conversions need no caller.
/// </summary>
public sealed class AplEngine : IDisposable
{
    private IAplCaller _caller;

    public AplEngine(IAplCaller caller)
    {
        _caller = caller;
    }

    /// <summary>Calls the workspace function name; arg is null for a niladic function.</summary>
    public Aval CallMethod(string name, Aval arg) => _caller.CallMethod(name, arg);

    /// <summary>A nested vector of count items, to be filled through its indexer.</summary>
    public Aval NewAval(int count) => new Aval(DT.Aval, count);

    public Aval FromCs(object value)
    {
        // Null stands for an empty text, as in NetToAval.
        if (value == null)
            return Aval.MakeEmpty(new int[1], Aval.ProtoZc);
        if (value is string s)
            return Aval.MakeChars(s);
        if (value is Array array && !array.GetType().GetElementType()!.IsValueType)
        {   // strings, objects and jagged rows are converted one by one, so a string stays a character vector
            int[] shape = Aval.AvalNetArrayConv.GetShape(array);
            if (array.Length == 0)
                return Aval.MakeEmpty(shape, FromCs(null));
            var av = new Aval(DT.Aval, shape);
            var conv = new Aval.AvalNetArrayConv(shape, Aval.AvalNetArrayConv.IoOpts.zero, Aval.AvalNetArrayConv.MajorOrders.row);
            for (int k = 0; k < conv.shapeProduct; k++)
                av.AvalValues[k] = FromCs(array.GetValue(conv.IndicesFromIndex(k)));
            av.IpDemote();
            return av;
        }
        Aval res = Aval.NetToAval(value, out int errCode, out string errMsg);
        if (errCode != 0)
            throw new DomainError(errMsg);
        return res;
    }

    /// <summary>
    /// Converts value to T: bool, int, double, char, string or object, a rectangular array of them
    /// of any rank or a jagged array. Numbers follow APL's rules (an integral Double fits an int,
    /// a Bool or Int a double); anything else throws.
    /// </summary>
    public void ToCs<T>(Aval value, out T result)
    {
        try
        {
            result = (T)ToNet(value, typeof(T));
        }
        catch (AplError e)
        {
            throw new AplError($"{e.Message}: an APL array of rank {value.Rank} can't be converted to {typeof(T).Name}", e);
        }
    }

    private static object ToNet(Aval av, Type type)
    {
        if (type == typeof(bool)) return av.GetBool();
        if (type == typeof(int)) return av.GetInt();
        if (type == typeof(double)) return av.GetDouble();
        if (type == typeof(char)) return av.GetChar();
        if (type == typeof(string)) return av.GetString();
        Type itemType;
        if (type == typeof(object))
        {   // a character vector is a string, an enclosed item its content, other simple arrays as AvalToNet makes them
            if (av.Rank == 1 && (av.Type == DT.Zc || av.Type == DT.Char || av.Type == DT.Ucs))
                return av.GetString();
            if (av.Type == DT.Aval && av.Rank == 0)
                return ToNet(av.Pick(0), type);
            if (av.Type != DT.Aval)
            {
                object obj = Aval.AvalToNet(av, out int errCode, out string errMsg);
                if (errCode != 0)
                    throw new DomainError(errMsg);
                return obj;
            }
            itemType = typeof(object);
        }
        else if (type.IsArray)
        {
            if (av.Rank != type.GetArrayRank())
                throw new RankError("");
            itemType = type.GetElementType()!;
        }
        else
            throw new DomainError("");
        Array res = Array.CreateInstance(itemType, av.Shape);
        var conv = new Aval.AvalNetArrayConv(av.Shape, Aval.AvalNetArrayConv.IoOpts.zero, Aval.AvalNetArrayConv.MajorOrders.row);
        for (int k = 0; k < conv.shapeProduct; k++)
            res.SetValue(ToNet(av.Pick(k), itemType), conv.IndicesFromIndex(k));
        return res;
    }

    public void Dispose()
    {
        _caller?.Shutdown();
        _caller = null;
    }
}
