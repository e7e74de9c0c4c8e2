namespace BrideTo.Data;

/// <summary>
/// Sets bits of a boolean array (a BoolArray, or the values of a Bool Aval). It only sets bits,
/// so the array must start as zeros.
/// </summary>
public class BoolWriter
{
    private readonly BoolArray _bits;

    public BoolWriter(object values) => _bits = values as BoolArray ?? ((Aval)values).BoolValues;

    public int Length => _bits.Length;

    public void Set(int index) => _bits.SetBit(index);
}
