using System.Numerics;

namespace BrideTo.Data;

/// <summary>
/// Cursor over packed bits (MSB first, as in BoolArray): reads run from ArgIndex and writes from
/// ResIndex. Writes collect in a byte that is stored when it is full; FinishRes stores a partial
/// last byte and keeps the bits after it.
/// </summary>
public class BoolCs
{
    private readonly byte[] _bytes;
    private readonly int _length;
    private int _argIndex;
    private int _resIndex;
    private int _resByte;           // bits written into the byte at _resIndex >> 3

    public BoolCs(BoolArray bits) : this(bits.PackedBytes, bits.Length) { }

    public BoolCs(Aval av) : this(av.BoolValues) { }

    public BoolCs(byte[] bytes, int nelm)
    {
        _bytes = bytes;
        _length = nelm;
    }

    public int ArgIndex
    {
        get => _argIndex;
        set => _argIndex = value;
    }

    /// <summary>Setting the write position stores any pending bits first.</summary>
    public int ResIndex
    {
        get => _resIndex;
        set
        {
            FinishRes();
            _resIndex = value;
            _resByte = _bytes[value >> 3] & ~(0xFF >> (value & 7));
        }
    }

    public void ResetArg() => _argIndex = 0;

    public int GetInt(int index) => (_bytes[index >> 3] >> (7 - (index & 7))) & 1;

    public double GetDouble(int index) => GetInt(index);

    public Aval GetAval(int index) => Aval.Const(GetInt(index) != 0);

    /// <summary>The bit at index as a fill value for <see cref="Fill(int, int, bool)"/>.</summary>
    public int GetFill(int index) => GetInt(index);

    public int GetNextInt() => GetInt(_argIndex++);

    public double GetNextDouble() => GetInt(_argIndex++);

    public Aval GetNextAval() => GetAval(_argIndex++);

    public void SetNext(bool value)
    {
        int bit = _resIndex & 7;
        if (value) _resByte |= 0x80 >> bit;
        _resIndex++;
        if (bit == 7)
        {
            _bytes[(_resIndex - 1) >> 3] = (byte)_resByte;
            _resByte = 0;
        }
    }

    /// <summary>Stores the pending bits of a partly written byte, keeping its later bits.</summary>
    public void FinishRes()
    {
        int bit = _resIndex & 7;
        if (bit != 0)
        {
            int mask = 0xFF >> bit;
            int i = _resIndex >> 3;
            _bytes[i] = (byte)((_resByte & ~mask) | (_bytes[i] & mask));
        }
    }

    /// <summary>Writes n bits of value (0 or 1); finish stores a partial last byte.</summary>
    public void Fill(int value, int n, bool finish = false)
    {
        while (n > 0 && (_resIndex & 7) != 0) { SetNext(value != 0); n--; }
        int nbytes = n >> 3;
        if (nbytes > 0)
        {
            System.Array.Fill(_bytes, value != 0 ? (byte)0xFF : (byte)0, _resIndex >> 3, nbytes);
            _resIndex += nbytes << 3;
            n &= 7;
        }
        while (n-- > 0) SetNext(value != 0);
        if (finish) FinishRes();
    }

    /// <summary>Copies n bits from source at its ArgIndex to ResIndex and stores them.</summary>
    public void Append(BoolCs source, int n)
    {
        while (n-- > 0) SetNext(source.GetNextInt() != 0);
        FinishRes();
    }

    /// <summary>Writes n bits from source, restarting source from 0 after every sourceNelm bits.</summary>
    public void Reshape(BoolCs source, int sourceNelm, int n)
    {
        while (n > 0)
        {
            int k = System.Math.Min(n, sourceNelm);
            source.ResetArg();
            while (k-- > 0) SetNext(source.GetNextInt() != 0);
            n -= System.Math.Min(n, sourceNelm);
        }
        FinishRes();
    }

    /// <summary>Counts the ones in n bits from ArgIndex and moves past them.</summary>
    public int SumBits(int n)
    {
        int sum = 0;
        while (n > 0 && (_argIndex & 7) != 0) { sum += GetNextInt(); n--; }
        for (; n >= 8; n -= 8, _argIndex += 8) sum += BitOperations.PopCount(_bytes[_argIndex >> 3]);
        while (n-- > 0) sum += GetNextInt();
        return sum;
    }

    /// <summary>The number of ones, at most n, from ArgIndex before the first zero; moves past them.</summary>
    public int ScanOnes(int n) => Scan(n, 1);

    /// <summary>The number of zeros, at most n, from ArgIndex before the first one; moves past them.</summary>
    public int ScanZeros(int n) => Scan(n, 0);

    private int Scan(int n, int value)
    {
        int count = 0;
        byte whole = value != 0 ? (byte)0xFF : (byte)0;
        while (count < n)
        {
            if ((_argIndex & 7) == 0 && n - count >= 8 && _bytes[_argIndex >> 3] == whole)
            {
                _argIndex += 8;
                count += 8;
                continue;
            }
            if (GetInt(_argIndex) != value) break;
            _argIndex++;
            count++;
        }
        return count;
    }
}
