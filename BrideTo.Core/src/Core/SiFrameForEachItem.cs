namespace BrideTo.Core;

using BrideTo.Data;
using BrideTo.Data.Extensions;
using System.Runtime.Serialization;

/// <summary>
/// One name of a :ForEach with the values it takes: pass n assigns item n, and a value with one
/// item assigns that item on every pass. It holds a reference to the values until disposed.
/// </summary>
[Serializable]
[Ser]
internal class SiFrameForEachItem : ISerializable, IDisposable
{
    protected SiFrameForEachItem(SerializationInfo info, StreamingContext context)
    {
        Name = (Sym)info.GetValue("Name", typeof(Sym))!;
        Values = info.GetAval("Values").AddRef();
        Nelm = info.GetInt32("Nelm");
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("Name", Name);
        info.AddValue("Values", Values);
        info.AddValue("Nelm", Nelm);
    }

    #region Ser
    internal SiFrameForEachItem(Ser ser)
    {
        Name = (Sym)ser.GetValue("Name", typeof(Sym))!;
        Values = ser.GetAval("Values").AddRef();
        Nelm = ser.GetInt32("Nelm");
    }

    internal void GetObjectData(Ser ser)
    {
        ser.AddValue("Name", Name);
        ser.AddValue("Values", Values);
        ser.AddInt32("Nelm", Nelm);
    }
    #endregion

    internal SiFrameForEachItem(Sym name, Aval values, int nelm)
    {
        Name = name;
        Values = values.AddRef();
        Nelm = nelm;
    }

    internal Sym Name { get; }

    internal Aval Values { get; private set; }

    internal int Nelm { get; }

    internal void Assign(Apl apl, int iter)
    {
        Aval? item = null;
        try
        {
            Values.PickRef(Nelm == 1 ? 0 : iter, ref item);
            Name.SetAval(apl, item);
        }
        finally
        {
            item?.ReleaseRef();
        }
    }

    public void Dispose()
    {
        Values?.ReleaseRef();
        Values = null!;
    }

    public override string ToString()
    {
        return $"{Name}({Values})";
    }
}
