using AlbeTix.Common;
using BrideTo.Data;

namespace BrideTo.Core.Tests;

/// <summary>The parse tables (Parser.Parse) and the code the semantic actions emit for a line.</summary>
public class ParserTests
{
    private static Parser NewParser() => new Apl((IServiceLocator)null).AplParser;

    /// <summary>The rules of the tree, depth first, leaves as their token class.</summary>
    private static string Shape(Parser.Node n) =>
        n.IsTerm ? n.TC.ToString() : $"{n.pn}(" + string.Join(" ", n.xa.Select(Shape)) + ")";

    private static string Parse(Parser p, string line)
    {
        p.Tokenize(new Chars(line));
        p.Parse();
        return Shape(p.parse_stack.Peek());
    }

    [Theory]
    [InlineData("1+2", "PJ0200(PJ1600(PJ1800(PJ2000(V2CON)) PJ3400(V2FN) PJ2000(V2CON)))")]
    [InlineData("-2", "PJ0200(PJ1400(PJ3400(V2FN) PJ2000(V2CON)))")]
    [InlineData("a←(1 2)3", "PJ0200(PJ1000(PJ0500(VID) VGETS PJ1700(PJ2300(VLPAR PJ2000(V2CON) VRPAR) PJ2000(V2CON))))")]
    [InlineData("+/[1]a[2;3]", "PJ0200(PJ1400(PJ3100(PJ2600(PJ3400(V2FN) V2MOPR) PJ2500(VLBR PJ3300(PJ3600(PJ2000(V2CON))) VRBR)) PJ2400(PJ2100(VID) PJ2500(VLBR PJ3500(PJ3600(PJ2000(V2CON)) VSEMI PJ3300(PJ3600(PJ2000(V2CON)))) VRBR))))")]
    [InlineData("→", "PJ0400(VGOTO)")]
    public void Parse_BuildsTheTreeOfTheGrammar(string line, string tree)
    {
        Assert.Equal(tree, Parse(NewParser(), line));
    }

    [Theory]
    [InlineData("1+")]
    [InlineData("(1 2")]
    [InlineData("1 2)")]
    [InlineData("1 :And 0 : 3")]   // a stray ':' in an inline clause
    public void Parse_MalformedLineIsSyntaxError(string line)
    {
        Assert.Throws<SyntaxError>(() => Parse(NewParser(), line));
    }

    /// <summary>Compiles a line and runs its codes up to the end of the statement; gives the value then on top.</summary>
    private static Aval Run(Apl apl, string line)
    {
        Code code = apl.AplParser.ParseAndEmit(new Chars(line));
        for (; code is not (Code.XEOSD or Code.XEOSN); code = code.NextCode)
            code.Exec(apl);
        return apl.Peek();
    }

    [Theory]
    [InlineData("1+2", 3)]
    [InlineData("-2", -2)]
    [InlineData("2×(3-1)", 4)]
    [InlineData("3-⍨1", -2)]
    [InlineData("×⍨5", 25)]
    [InlineData("⎕IO+1", 2)]
    [InlineData("2×∘-3", -6)]
    [InlineData("(-∘1)5", 4)]
    [InlineData("(2∘×)5", 10)]
    public void ParseAndEmit_ScalarLinesRun(string line, int result)
    {
        Assert.Equal(result, Run(new Apl((IServiceLocator)null), line).GetInt());
    }

    [Fact]
    public void ParseAndEmit_AssignmentStoresAndIndexingFetches()
    {
        var apl = new Apl((IServiceLocator)null);
        Run(apl, "a←10 20 30");
        Assert.Equal(20, Run(apl, "a[2]").GetInt());
        Assert.Throws<EvolError>(() => Run(apl, "(b c)←1 2"));
        apl.EvLevel = 0;
        Run(apl, "(b c)←1 2");
        Assert.Equal(1, apl.SymTab["b"].GetAval(apl).GetInt());
    }

    [Theory]
    [InlineData("1 0 2/4 5 6", new[] { 4, 6, 6 })]   // replicate: array operand
    [InlineData("(2 2⍴⍳4)[;2]", new[] { 2, 4 })]     // elided axis
    [InlineData(",[1]2 2⍴⍳4", new[] { 1, 2, 3, 4 })] // axis function on a dyadic call
    [InlineData("⌽[1]-1 2", new[] { -2, -1 })]      // axis function on a monadic call
    public void ParseAndEmit_VectorLinesRun(string line, int[] result)
    {
        Aval z = Run(new Apl((IServiceLocator)null), line);
        Assert.Equal(result, Enumerable.Range(0, z.Nelm).Select(z.PickInt));
    }

    [Theory]
    [InlineData("+/[1]x", "XFV XFC XREDPA XEOSD")]
    [InlineData("x∘.×x", "XFV XFV XJDPFN XEOSD")]
    [InlineData("x+.×x", "XFV XFV XPFNDOTPFN XEOSD")]
    public void ParseAndEmit_OperatorsOfPrimitivesEmitTheirCodes(string line, string xcodes)
    {
        var apl = new Apl((IServiceLocator)null);
        apl.SymTab["x"].SetAval(apl, new Aval(2));
        Code code = apl.AplParser.ParseAndEmit(new Chars(line));
        var xs = new List<X>();
        for (; code != null; code = code.NextCode) xs.Add(code.X);
        Assert.Equal(xcodes, string.Join(" ", xs));
    }

    [Theory]
    [InlineData("z←-¨1 2 3", new[] { -1, -2, -3 })]
    [InlineData("z←1 2×¨3 4", new[] { 3, 8 })]
    public void Interpret_EachLoopsOverTheItems(string line, int[] result)
    {
        var apl = new Apl((IServiceLocator)null);
        apl.CurrCode = apl.AplParser.ParseAndEmit(new Chars(line), true).Leader;
        apl.Interpret(Who.None);
        Assert.Null(apl.AbendException);
        Aval z = apl.SymTab["z"].GetAval(apl);
        Assert.Equal(result, Enumerable.Range(0, z.Nelm).Select(z.PickInt));
    }

    [Fact]
    public void Interpret_ReduceOfANonScalarFunctionLoops()
    {
        var apl = new Apl((IServiceLocator)null);
        apl.CurrCode = apl.AplParser.ParseAndEmit(new Chars("z←,/⍳3"), true).Leader;
        apl.Interpret(Who.None);
        Assert.Null(apl.AbendException);
        Aval z = apl.SymTab["z"].GetAval(apl);
        Assert.Equal(1, z.Nelm);
        Assert.Equal([1, 2, 3], Enumerable.Range(0, 3).Select(z.Pick(0).PickInt));
    }

    [Theory]
    [InlineData(new[] { "1+2 ⍝ a comment" }, new[] { "3" })]
    [InlineData(new[] { "1+2 ⋄ 3×4" }, new[] { "3", "12" })]
    [InlineData(new[] { "a←1 2 3", "a[2]←9", "a" }, new[] { "1 9 3" })]          // indexed assignment
    [InlineData(new[] { "a←(1 2)(3 4)", "a[1 2]←5 6", "a≡5 6" }, new[] { "1" })]  // a nested array given only simple items becomes simple
    [InlineData(new[] { "a←1 2 3", "a+←1", "a[1]×←10", "a" }, new[] { "20 3 4" })] // modified, modified indexed
    [InlineData(new[] { "x←1 2 3 4 5", "((x>3)/x)←0", "(2↑x)←9", "x" }, new[] { "9 9 3 0 0" })]  // selective assignment
    [InlineData(new[] { "x←1 2 3 4 5", "(1 0 1 0 1/x)←9", "x" }, new[] { "9 2 9 4 9" })]     // one new item for a compression
    [InlineData(new[] { "z←1 (2 3) 4", "((2 1)⊃z)←9", "z" }, new[] { " 1  9 3  4" })]
    [InlineData(new[] { "v←1 2 3", "(⍬⊃v)←'ab'", "v" }, new[] { "ab" })]                      // an empty path picks the whole value
    [InlineData(new[] { "a←⍳5", "(a[2 4])←10 20", "b←2 3⍴⍳6", "(b[1;])←7", "a", ",b" }, new[] { "1 10 3 20 5", "7 7 7 4 5 6" })]
    [InlineData(new[] { "c←(1 2)(3 (4 5))", "(∊c)←10×⍳5", "c" }, new[] { " 10 20   30  40 50" })]
    [InlineData(new[] { "m←(1 2)3(4 5)", "(⊃m[2 3])←2 2⍴7 8 9 10", "m" }, new[] { " 1 2  7  9 10" })]    // mix: into the items, not the fill
    [InlineData(new[] { "e←''(1 2)", "(∊e)←3 4", "(e[⍳0])←⍳0", "⍴¨e" }, new[] { " 0  2" })]    // an empty selection changes nothing
    [InlineData(new[] { ",1⌽[1]2 2⍴⍳4" }, new[] { "3 4 1 2" })]                // the items before f[axis] are its left argument
    [InlineData(new[] { "2|5" }, new[] { "1" })]                                    // the keyboard's | is residue
    [InlineData(new[] { "2,/1 2 3", "¯2,/1 2 3", "⍴4,/1 2 3" }, new[] { " 1 2  2 3", " 2 1  3 2", "0" })] // n-wise reduce by any function
    [InlineData(new[] { "⍴2,/0 3⍴0" }, new[] { "0 2" })]                          // n-wise reduce of an empty frame
    [InlineData(new[] { "''⍴¨''", "1 2,¨3 4" }, new[] { "DOMAIN ERROR\r      ''⍴¨''\r        ∧", " 1 3  2 4" })] // a failed empty each leaves no fill state
    public void Session_LineShowsItsValue(string[] lines, string[] expected)
    {
        Assert.Equal(expected, ControlStructureTests.Run([], lines));
    }
}
