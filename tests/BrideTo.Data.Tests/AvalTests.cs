/*
 * Tests for the data layer's value type Aval and its helpers: a nested value is wrapped to bytes
 * and unwrapped back, nested items are checked for the type they demote to, packed boolean arrays
 * are written, read and scanned through cursors, full-width literals are parsed, and a
 * double-to-boolean copy is refused.
 */
using BrideTo.Data;

namespace BrideTo.Data.Tests;

public class AvalTests
{
    // A nested value: an int vector, a Zc text, a boolean vector and a double scalar.
    static Aval Nested() => new Aval(new[] {
        new Aval(new[] { 1, 2, 3 }), Aval.MakeChars("ab"), new Aval(DT.Bool, new[] { 3 }, new[] { true, false, true }), new Aval(2.5) });

    [Fact]
    public void NestedValueSurvivesWrapRoundTrip()
    {
        var av = Nested();
        var w = new Wrapl();
        var bytes = w.Wrap(av, Wrapl.Mode.std);
        // The length read from the front of the wrapped bytes must equal the whole buffer's
        // length.
        Assert.Equal(bytes.Length, Wrapl.DrGetLeadingLength(bytes));
        Assert.Equal(av.ToString(), w.UnWrap(bytes, Wrapl.Mode.std, true).ToString());
        // Dropping the last four bytes must make unwrapping fail with ConversionError.
        Assert.Throws<ConversionError>(() => w.UnWrap(bytes[..^4], Wrapl.Mode.std, true));
    }

    // Items of a nested vector demote to the simplest type that holds them all.
    [Theory]
    [InlineData(DT.Bool, true, false)]
    [InlineData(DT.Int, true, 2)]
    [InlineData(DT.Double, 1, 2.5)]
    [InlineData(DT.Zc, 'a', 'b')]
    [InlineData(DT.Char, 'a', '⍴')]
    [InlineData(DT.Aval, 1, 'a')]
    public void ScalarItemsDemote(DT expected, object a, object b)
    {
        // A char becomes a one-item character vector picked down to a scalar.
        static Aval Item(object o) => o switch { bool t => Aval.Const(t), int i => new Aval(i), double d => new Aval(d), char c => Aval.MakeChars(c.ToString()).Pick(0), _ => null };
        Assert.Equal(expected, new Aval(new[] { Item(a), Item(b) }).Type);
    }

    [Fact]
    public void BoolWriterPacksMsbFirstAndReaderReadsInOrder()
    {
        var bits = BoolArray.New(12);
        bits.ClearAll();
        var w = new BoolWriter(bits);
        w.Set(0); w.Set(9);
        // Bit 0 lands in the top bit of byte 0 (0x80) and bit 9 in the second bit of byte 1
        // (0x40).
        Assert.Equal(new byte[] { 0x80, 0x40 }, bits.PackedBytes[..2]);
        var r = new BoolReader(bits);
        var read = Enumerable.Range(0, r.Length).Select(_ => r.GetNextBool()).ToArray();
        Assert.Equal(bits.Unpack(), read);
    }

    [Fact]
    public void BoolCursorFillsScansAndKeepsLaterBits()
    {
        var bits = BoolArray.New(20);
        bits.ClearAll();
        bits[19] = true;
        var cs = new BoolCs(bits);
        cs.Fill(1, 11);
        cs.Fill(0, 2, true);
        // Bit 19 lies past the filled run and must stay set.
        Assert.True(bits[19]);
        Assert.Equal(11, bits.Unpack().Count(b => b) - 1);
        cs.ResetArg();
        // From index 0 the bits read as 11 ones, then 8 zeros, then the set bit 19.
        Assert.Equal(11, cs.ScanOnes(20));
        Assert.Equal(8, cs.ScanZeros(20));
        cs.ArgIndex = 4;
        // From index 4, sixteen bits cover indices 4 to 19: ones at 4 to 10 make 7, plus bit 19,
        // giving 8.
        Assert.Equal(8, cs.SumBits(16));
    }

    // Eight hex or 32 binary digits are an int, as the interpreter reads them: 0xFFFFFFFF is ¯1.
    [Fact]
    public void HexAndBinaryLiteralsOfFullWidthAreNegativeInts()
    {
        Assert.Equal(new[] { -1, 5 }, Num.ParseNums("0xFFFFFFFF 5").IntValues);
        Assert.Equal(new[] { int.MinValue, 1 }, Num.ParseNums("0b10000000000000000000000000000000 1").IntValues);
    }

    [Fact]
    public void DoubleToBoolCopyRefusesIntegersOtherThanZeroAndOne()
    {
        var to = new CopyCs(new Aval(DT.Bool, new[] { 2 }, new[] { false, false }));
        var from = new CopyCs(new Aval(new[] { 1.0, 2.0 })) { count = 2 };
        // The 2.0 has no boolean form, so the copy throws DomainError.
        Assert.Throws<DomainError>(() => CopyFns.For(DT.Double, DT.Bool)(from, to));
    }
}
