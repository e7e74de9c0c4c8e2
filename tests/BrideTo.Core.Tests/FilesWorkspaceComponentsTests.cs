/*
 * Calls ⎕CRC and ⎕SIZE directly and checks the random generator's saved state. CRC results are
 * compared with each kind's check value for the digits 123456789. ⎕SIZE is asked about variables
 * that share or copy one vector. Each generator kind is seeded, saved, drawn from and restored,
 * and must repeat its draws.
 */
using AlbeTix.Common;
using BrideTo.Data;

namespace BrideTo.Core.Tests;

/// <summary>⎕CRC, ⎕SIZE and ⎕RL state.</summary>
public class FilesWorkspaceComponentsTests
{
    [Theory]
    [InlineData(null, -873187034)]          // the defaults: CRC-32, 0xCBF43926
    [InlineData(new[] { 0, 1, 0 }, 47933)]  // CRC-16, 0xBB3D
    [InlineData(new[] { 0, 2, 0 }, 8585)]   // CRC-16-CCITT, 0x2189
    public void Crc_GivesTheCheckValueOfEachKind(int[] left, int expected)
    {
        // A null left argument selects the default kind; the result comes back as an int, so a
        // 32-bit value with its top bit set reads negative.
        Aval z = Quad.CRC(null, left == null ? null : new Aval(left), Aval.MakeChars("123456789"));
        Assert.Equal(expected, z.GetInt());
    }

    [Fact]
    public void Crc_RefusesAnUnknownKind()
    {
        Assert.Throws<DomainError>(() => Quad.CRC(null, new Aval(new[] { 0, 4 }), Aval.MakeChars("1")));
    }

    [Fact]
    public void Size_CountsTheElementsAndASharedItemOnce()
    {
        var apl = new Apl((IServiceLocator)null);
        Aval v = new(Enumerable.Range(1, 10).ToArray()), w = new(Enumerable.Range(1, 10).ToArray());
        Aval Pair(Aval x, Aval y)
        {
            var p = new Aval(DT.Aval, 2);
            p.AvalValues[0] = x;
            p.AvalValues[1] = y;
            return p;
        }
        apl.SymTab["a"].SetAval(apl, v);
        apl.SymTab["b"].SetAval(apl, new Aval(Enumerable.Range(1, 1000).ToArray()));
        apl.SymTab["c"].SetAval(apl, Pair(v, v));
        apl.SymTab["d"].SetAval(apl, Pair(v, w));
        int[] z = Quad.SIZE(apl, null, Aval.MakeChars("a b c d")).IntValues;
        // b holds 1000 integers and a holds 10, so at 4 bytes each b is 4×990 bytes larger.
        Assert.Equal(4 * 990, z[1] - z[0]);
        // d holds two distinct 10-element vectors and c the same one twice, so d outweighs c by
        // exactly one such vector, the size of a.
        Assert.Equal(z[0], z[3] - z[2]);
    }

    [Theory]
    [InlineData(PseudorandomNumGen.APLW_MINSTD_RAND0)]
    [InlineData(PseudorandomNumGen.STD_MT19937)]
    [InlineData(PseudorandomNumGen.STD_RANLUX24_BASE)]
    [InlineData(PseudorandomNumGen.STD_MINSTD_RAND)]
    public void RandomState_RestoredRepeatsTheDraws(int genType)
    {
        var gen = new PseudorandomNumGen { GenType = genType };
        gen.SetGenSeed(42u, 3);
        gen.GetGenState(out byte[] state, out int n, out int discard);
        int[] first = [gen.GenInt(1000), gen.GenInt(1000)];
        Assert.True(gen.SetGenState(state, n, discard));
        Assert.Equal(first, new[] { gen.GenInt(1000), gen.GenInt(1000) });
        // Restoring with a count one past the saved one is refused and returns false.
        Assert.False(gen.SetGenState(state, n + 1, discard));
    }
}
