namespace BrideTo.Data;

/// <summary>
/// Reads the bits of a boolean array (a BoolArray, or the values of a Bool Aval) in order, one
/// per GetNextBool call.
/// </summary>
public class BoolReader
{
    private readonly BoolArray _bits;
    private int _index;

    public BoolReader(object values) => _bits = values as BoolArray ?? ((Aval)values).BoolValues;

    public int Length => _bits.Length;

    public bool GetNextBool() => _bits[_index++];
}
