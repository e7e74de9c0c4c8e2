using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;

namespace BrideTo.Data;

/// <summary>
/// The items of a nested array. Each stored item holds one reference (AddRef), which Free
/// releases; an empty nested array holds one item, its prototype.
/// </summary>
[Serializable]
public class AvalArray : ISerializable, IEnumerable<Aval>
{
    [XmlIgnore] private Aval[]? _values;

    AvalArray() { }

    private AvalArray(Aval[] values)
    {
        for (int i = 0; i < values.Length; i++)
            values[i]?.AddRef();
        _values = values;
    }

    protected AvalArray(SerializationInfo info, StreamingContext context)
        : this((Aval[])info.GetValue("V", typeof(Aval[]))!) { }

    public void GetObjectData(SerializationInfo info, StreamingContext context) => info.AddValue("V", _values);

    internal AvalArray(Ser ser) : this(ser.GetValue<Aval[]>("V")) { }

    internal void GetObjectData(Ser ser) => ser.AddValue("V", _values);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static AvalArray New(int nelm) => new AvalArray { _values = Aval.New<Aval>(Math.Max(nelm, 1)) };   // an empty array keeps a slot for its prototype

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static AvalArray New(Aval item) => new AvalArray(new Aval[] { item });

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static AvalArray New(Aval[] items) => new AvalArray(items);

    /// <summary>The raw items, read and written without reference counting.</summary>
    [XmlIgnore]
    public Aval[] UnsafeValues => _values!;

    [XmlIgnore]
    public int Length => _values!.Length;

    /// <summary>Storing an item references it and releases the item it replaces.</summary>
    public Aval this[int index]
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        get => _values![index];
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        set => Aval.Replace(ref _values![index], value);
    }

    /// <summary>A new array of the same items, each referenced once more.</summary>
    public object Clone() => new AvalArray((Aval[])_values!.Clone());

    /// <summary>
    /// Reallocates room for nelm items, keeping those that fit and releasing the ones dropped;
    /// new slots are null.
    /// </summary>
    internal void Resize(int nelm)
    {
        var values = Aval.New<Aval>(nelm);
        int keep = Math.Min(_values!.Length, nelm);
        Array.Copy(_values, values, keep);
        Array.Clear(_values, 0, keep);
        Aval.Free(_values);
        _values = values;
    }

    public void Free()
    {
        var values = _values;
        if (values != null)
        {
            _values = null;
            Aval.Free(values);
        }
    }

    public void FreeLocked(long key)
    {
        var values = _values;
        if (values != null)
        {
            _values = null;
            Aval.FreeLocked(values, key);
        }
    }

    public IEnumerator<Aval> GetEnumerator() => ((IEnumerable<Aval>)_values!).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// Collects one item during XML deserialization; the items are stored when XmlFinish runs.
    /// </summary>
    public void Add(Aval item)
    {
        var cache = XmlCache.Value ?? throw new SerializationException("Use Aval.FromXml() to deserialize XML streams containing Aval objects");
        if (!cache.TryGetValue(this, out var items))
            cache.Add(this, items = new List<Aval>());
        items.Add(item);
    }

    internal static void XmlInit() => XmlCache.Value = new Dictionary<AvalArray, List<Aval>>();

    internal static void XmlFinish()
    {
        var cache = XmlCache.Value ?? throw new SerializationException("Use Aval.FromXml() to deserialize XML streams containing Aval objects");
        foreach (var kvp in cache)
            kvp.Key._values = new AvalArray(kvp.Value.ToArray())._values;
        XmlReset();
    }

    internal static void XmlReset() => XmlCache.Value = null;

    /// <summary>Per-thread items of the arrays being read from XML, between XmlInit and XmlFinish.</summary>
    static readonly ThreadLocal<Dictionary<AvalArray, List<Aval>>?> XmlCache = new(() => null);
}
