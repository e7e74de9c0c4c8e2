/*
 * Checks three separate paths, each on a fresh interpreter. The parser refuses an unknown ⎕-name.
 * A dyadic plus with an axis is run straight from stack pushes. ⎕RJUST and ⎕FIND are called
 * directly on text built at either char width.
 */
using AlbeTix.Common;
using BrideTo.Data;

namespace BrideTo.Core.Tests;

/// <summary>Lexing of ⎕-names, a scalar function with axis, and the text types ⎕RJUST and ⎕FIND read.</summary>
public class NamesAxisAndTextTests
{
    /// <summary>
    /// The interpreter is built with a null service locator, so anything these calls reach must not
    /// need a resolved service.
    /// </summary>
    private static Apl NewApl() => new((IServiceLocator)null);

    [Fact]
    public void Tokenize_RefusesAnUnknownSystemName()
    {
        Assert.Throws<SyntaxError>(() => new Parser(NewApl()).Tokenize(new Chars("⎕NOSUCHNAME", 0, -1)));
    }

    [Fact]
    public void PlusWithAxis_ExtendsTheVectorAlongTheFirstAxis()
    {
        var apl = NewApl();
        // The argument order of XASPDA is set by the push order: the 2×3 matrix first, then the
        // vector 10 20, then the axis value on top.
        apl.Push(new Aval(DT.Int, [2, 3], new[] { 1, 2, 3, 4, 5, 6 }));
        apl.Push(new Aval(new[] { 10, 20 }));
        apl.Push(new Aval(new[] { 1 }));
        // With axis 1, each vector item pairs with a row: 1 2 3 plus 10 gives 11 12 13, and 4 5 6
        // plus 20 gives 24 25 26.
        new Code.XASPDA(Prim.DSF.PLUS).Exec(apl);
        Assert.Equal(new[] { 11, 12, 13, 24, 25, 26 }, apl.Peek().AsInt());
    }

    [Theory]
    [InlineData(true)]   // 1-byte chars
    [InlineData(false)]  // 2-byte chars
    public void RjustAndFind_ReadBothCharWidths(bool oneByte)
    {
        // The same expected results are checked at both widths, so one-byte and two-byte text must
        // read alike.
        Assert.Equal("  ab", Quad.RJUST(NewApl(), null, Aval.MakeChars("ab  ", oneByte)).GetString());
        Assert.Equal(new[] { 2, 4 }, Quad.Find(NewApl(), Aval.MakeChars("abcabc", oneByte), Aval.MakeChars("bc", oneByte), false).AsInt());
    }
}
