using AlbeTix.Common;
using BrideTo.Data;

namespace BrideTo.Core.Tests;

/// <summary>The value stack, the state indicator, names and system variables of Apl.</summary>
public class AplStateTests
{
    private static Apl NewApl() => new((IServiceLocator)null);

    [Fact]
    public void ValueStack_SlotsHoldOneReferenceAndXCommuteSwaps()
    {
        var apl = NewApl();
        Aval a = new(1), b = new(2);
        apl.Push(a);
        apl.Push(b);
        new Code.XCOMMUTE().Exec(apl);
        Assert.Same(a, apl.Peek());
        Assert.Same(b, apl.PeekRight());
        apl.PopFree();
        Assert.Equal(0, a.RefCount);
        Assert.Same(b, apl.PopKeep());
        Assert.Equal(1, b.RefCount);
        Assert.Equal(-1, apl.StackIndex);
    }

    [Fact]
    public void PushSi_LocalizesNameAndPopSiRestoresIt()
    {
        var apl = NewApl();
        Sym x = apl.SymTab["x"];
        x.SetAval(apl, new Aval(5));
        apl.PushSi(SiType.FNDEF, new CodeBlock(apl) { Locals = [x] }, SiFlags.SFNORM);
        Assert.False(x.HasValue);
        x.SetAval(apl, new Aval(7));
        apl.Push(new Aval(8));
        Assert.Equal(5, apl.SymDefAtScope(x, 1).GetAval(apl).GetInt());
        apl.PopSi();
        Assert.Equal(5, x.GetAval(apl).GetInt());
        Assert.Same(apl.SiRoot, apl.Si);
        Assert.Equal(-1, apl.StackIndex);
    }

    [Theory]
    [InlineData("  abc  ", "abc")]
    [InlineData("a b", null)]
    [InlineData("1a", null)]
    [InlineData("", null)]
    public void ParseName_TakesOneWellFormedName(string text, string expected)
    {
        var apl = NewApl();
        Assert.Equal(expected, apl.ParseName(text)?.Name);
        if (expected == null)
            Assert.Throws<DomainError>(() => apl.ParseName(text, ParseNameFlags.Throw));
    }

    [Fact]
    public void ParseNames_GivesNullForIllFormedItem()
    {
        var apl = NewApl();
        var syms = apl.ParseNames(Aval.MakeChars(" a  b2 1c"));
        Assert.Equal(new[] { "a", "b2", null }, syms.Select(s => s?.Name));
    }

    [Fact]
    public void QuadCT_RefusesMoreThan1Em10AndKeepsOldValue()
    {
        var apl = NewApl();
        Quad.CT(apl, new Aval(1e-11));
        Assert.Throws<DomainError>(() => Quad.CT(apl, new Aval(1e-9)));
        Assert.Equal(1e-11, Quad.CT(apl).GetDouble());
    }
}
