using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Ser finds its type table in a class BrideTo.Core.SerCore of the assembly it is given (the
/// interpreter generates it); this one lists the value-layer types so Ser can run on its own.
/// </summary>
internal static class SerCore
{
    public static Dictionary<string, Ser.ReaderDelegate> GetTypenameReaders() => new()
    {
        ["BrideTo.Data.Aval"] = ser => new Aval(ser),
        ["BrideTo.Data.AvalArray"] = ser => new AvalArray(ser),
        ["BrideTo.Data.BoolArray"] = ser => new BoolArray(ser),
        ["System.Byte[]"] = ser => { var v = new byte[ser.ReadInt32()]; ser.Read(v); return v; },
        ["System.Int32[]"] = ser => { var v = new int[ser.ReadInt32()]; ser.Read(v.AsSpan()); return v; },
        ["System.Double[]"] = ser => { var v = new double[ser.ReadInt32()]; ser.Read(v.AsSpan()); return v; },
        ["System.Char[]"] = ser => { var v = new char[ser.ReadInt32()]; ser.Read(v.AsSpan()); return v; },
        ["BrideTo.Data.Aval[]"] = ser => { var v = new Aval[ser.ReadInt32()]; for (int i = 0; i < v.Length; i++) v[i] = (Aval)ser.ReadObject(); return v; },
    };

    public static Dictionary<string, Ser.WriterDelegate> GetTypenameWriters() => new()
    {
        ["BrideTo.Data.Aval"] = (ser, o) => ((Aval)o).GetObjectData(ser),
        ["BrideTo.Data.AvalArray"] = (ser, o) => ((AvalArray)o).GetObjectData(ser),
        ["BrideTo.Data.BoolArray"] = (ser, o) => ((BoolArray)o).GetObjectData(ser),
        ["System.Byte[]"] = (ser, o) => { ser.WriteInt32(((byte[])o).Length); ser.Write(((byte[])o).AsSpan()); },
        ["System.Int32[]"] = (ser, o) => { ser.WriteInt32(((int[])o).Length); ser.Write(((int[])o).AsSpan()); },
        ["System.Double[]"] = (ser, o) => { ser.WriteInt32(((double[])o).Length); ser.Write(((double[])o).AsSpan()); },
        ["System.Char[]"] = (ser, o) => { ser.WriteInt32(((char[])o).Length); ser.Write(((char[])o).AsSpan()); },
        ["BrideTo.Data.Aval[]"] = (ser, o) => { var v = (Aval[])o; ser.WriteInt32(v.Length); foreach (var a in v) ser.WriteObject(a); },
    };
}
