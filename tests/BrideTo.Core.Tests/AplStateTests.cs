/*
 * Drives an interpreter built with no service locator, checking its value stack, state indicator,
 * local names, system variables and error recording. Most tests push values or SI frames by hand
 * and set the current statement. They then call one method and inspect stack depth, reference
 * counts or symbol values. The last theory runs session lines through ControlStructureTests.Run,
 * so it checks locals and system variables end to end.
 */
using AlbeTix.Common;
using BrideTo.Data;

namespace BrideTo.Core.Tests;

/// <summary>The value stack, the state indicator, names and system variables of Apl.</summary>
public class AplStateTests
{
    /// <summary>
    /// The cast picks the constructor overload for a null service locator.
    /// </summary>
    private static Apl NewApl() => new((IServiceLocator)null);

    [Fact]
    public void ValueStack_SlotsHoldOneReferenceAndXCommuteSwaps()
    {
        var apl = NewApl();
        Aval a = new(1), b = new(2);
        apl.Push(a);
        apl.Push(b);
        // XCOMMUTE swaps the top two slots, so a is now on top and b beneath it.
        new Code.XCOMMUTE().Exec(apl);
        Assert.Same(a, apl.Peek());
        Assert.Same(b, apl.PeekRight());
        // PopFree drops a's only reference, taking its count to 0. PopKeep hands b back with its
        // one reference still held, which empties the stack to index -1.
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
        // A frame that lists x as a local hides the global 5, so x has no value inside until it is
        // assigned.
        apl.PushSi(SiType.FNDEF, new CodeBlock(apl) { Locals = [x] }, SiFlags.SFNORM);
        Assert.False(x.HasValue);
        x.SetAval(apl, new Aval(7));
        // A value is left on the stack inside the frame, and the index of -1 after PopSi shows
        // that popping the frame discards it.
        apl.Push(new Aval(8));
        // Scope 1 reaches the definition outside the frame, which still holds 5.
        Assert.Equal(5, apl.SymDefAtScope(x, 1).GetAval(apl).GetInt());
        apl.PopSi();
        Assert.Equal(5, x.GetAval(apl).GetInt());
        Assert.Same(apl.SiRoot, apl.Si);
        Assert.Equal(-1, apl.StackIndex);
    }

    [Fact]
    public void LocalQuadVariable_LeavesTheGlobalValueWhenUncloned()
    {
        var apl = NewApl();
        QDef pp = Quad.Def(Q.PP);
        QDef local = pp.LocalClone();
        local.Set(apl, new Aval(3));
        // A local clone of ⎕PP, set to 3 and then uncloned, gives back the original definition,
        // whose value stays at 10.
        Assert.Same(pp, local.LocalUnclone(apl));
        Assert.Equal(10, pp.Get(apl).GetInt());
    }

    [Theory]
    [InlineData("  abc  ", "abc")]
    [InlineData("a b", null)]
    [InlineData("1a", null)]
    [InlineData("", null)]
    public void ParseName_TakesOneWellFormedName(string text, string expected)
    {
        var apl = NewApl();
        // Surrounding blanks are trimmed. Embedded blanks, a leading digit and empty text give
        // null, and with the Throw flag they raise DomainError instead.
        Assert.Equal(expected, apl.ParseName(text)?.Name);
        if (expected == null)
            Assert.Throws<DomainError>(() => apl.ParseName(text, ParseNameFlags.Throw));
    }

    [Fact]
    public void ParseNames_GivesNullForIllFormedItem()
    {
        var apl = NewApl();
        // Runs of blanks separate the items. The ill-formed 1c keeps its place as null instead of
        // being dropped.
        var syms = apl.ParseNames(Aval.MakeChars(" a  b2 1c"));
        Assert.Equal(new[] { "a", "b2", null }, syms.Select(s => s?.Name));
    }

    [Fact]
    public void QuadCT_RefusesMoreThan1Em10AndKeepsOldValue()
    {
        var apl = NewApl();
        Quad.CT(apl, new Aval(1e-11));
        // 1e-11 is accepted. 1e-9 is over the limit and raises DomainError, and the earlier value
        // stays in force.
        Assert.Throws<DomainError>(() => Quad.CT(apl, new Aval(1e-9)));
        Assert.Equal(1e-11, Quad.CT(apl).GetDouble());
    }

    [Fact]
    public void PutVar_GetVar_RoundTripAndRefuseIllFormedName()
    {
        var apl = NewApl();
        // PutVar returns null on success and something non-null for an ill-formed name, where
        // GetVar throws. Assigning ⎕IO by name reaches the interpreter's QuadIO.
        Assert.Null(apl.PutVar("v", new Aval(3), Who.Session));
        Assert.Equal(3, apl.GetVar("v", Who.Session).GetInt());
        Assert.Null(apl.PutVar("⎕IO", new Aval(0), Who.Session));
        Assert.Equal(0, apl.QuadIO);
        Assert.Equal(0, apl.GetVar("⎕IO", Who.Session).GetInt());
        Assert.NotNull(apl.PutVar("1v", new Aval(3), Who.Session));
        Assert.Throws<DomainError>(() => apl.GetVar("1v", Who.Session));
    }

    [Fact]
    public void SetError_FillsQuadDmAndAbend()
    {
        var apl = NewApl();
        apl.RecordException(new DomainError());
        Assert.Equal(E.DOMAIN_ERROR, apl.Abend);
        // SetError overwrites both the code recorded from the exception and ⎕DM.
        apl.SetError(E.ERROR, "MY ERROR");
        Assert.Equal(E.ERROR, apl.Abend);
        Assert.Equal("MY ERROR", Quad.DM(apl).GetString());
        apl.DefineFuncEx("f\r⎕ERROR 'MY ERROR'", out _, out _, out _);
        CodeBlock b = apl.SymTab["f"].GetCodeBlock();
        // A frame for f is pushed and the current code points at statement 1, so SetError has a
        // location to report.
        apl.PushSi(SiType.FNDEF, b, SiFlags.SFNORM);
        apl.CurrCode = b.Stmts[1];
        apl.SetError(E.ERROR, "MY ERROR");
        // Inside a function frame, ⎕DM gets a second line, after a carriage return, naming the
        // function, the statement number and its text.
        Assert.StartsWith("MY ERROR\rf[1] ⎕ERROR 'MY ERROR'", Quad.DM(apl).GetString());
    }

    [Fact]
    public void SwapLocalDefs_ShowsTheGlobalsAndSwapsBack()
    {
        var apl = NewApl();
        Sym x = apl.SymTab["x"], io = Parser.LookupQname("IO").sym;
        x.SetAval(apl, new Aval(5));
        apl.PushSi(SiType.FNDEF, new CodeBlock(apl) { Locals = [x, io] }, SiFlags.SFNORM);
        x.SetAval(apl, new Aval(7));
        apl.QuadIO = 0;
        // Both x and ⎕IO are locals. SwapLocalDefs(false) puts the outer 5 and origin 1 back in
        // view, and true brings back the local 7 and 0 until PopSi restores the outer values for
        // good.
        apl.Si.SwapLocalDefs(false);
        Assert.Equal((5, 1), (x.GetAval(apl).GetInt(), apl.QuadIO));
        apl.Si.SwapLocalDefs(true);
        Assert.Equal((7, 0), (x.GetAval(apl).GetInt(), apl.QuadIO));
        apl.PopSi();
        Assert.Equal((5, 1), (x.GetAval(apl).GetInt(), apl.QuadIO));
    }

    [Fact]
    public void BranchOutOfTry_RunsFinallyFirstAndGoesOnAtItsEnd()
    {
        var apl = NewApl();
        apl.DefineFuncEx("f\r:Try\r →0\r:Finally\r x←1\r:EndTry", out _, out _, out _);
        CodeBlock b = apl.SymTab["f"].GetCodeBlock();
        // An XCSFINAL code is attached at statement 3, where :Finally stands, so the branch inside
        // :Try has somewhere to go first.
        b.AttachCode(3, new Code.XCSFINAL(), false, false);
        apl.PushSi(SiType.FNDEF, b, SiFlags.SFNORM);
        apl.CurrCode = b.Stmts[2];
        // The branch to 0 from inside :Try does not leave at once. It installs a SiFrameFinalGoto
        // frame and moves to the :Finally code.
        apl.BranchToLine(new Aval(0));
        Assert.IsType<SiFrameFinalGoto>(apl.Si.SiFrame);
        Assert.Equal(X.XCSFINAL, apl.CurrCode.X);
        apl.CurrCode = b.Stmts[5];
        // At the end of the :Finally, the pending branch is taken: the frame is cleared and the
        // current statement is the block's head statement.
        new Code.XCSFINALEND().Exec(apl);
        Assert.Null(apl.Si.SiFrame);
        Assert.Equal(b.HeadStmt, apl.CurrCode.StmtIndex);
    }

    [Fact]
    public void FnDef_OfPendentFunction_RefusedWhereItsStatementIsGoneElseTheFrameMoves()
    {
        var apl = NewApl();
        apl.DefineFuncEx("f\r1\r2", out _, out _, out _);
        CodeBlock old = apl.SymTab["f"].GetCodeBlock();
        apl.PushSi(SiType.FNDEF, old, SiFlags.SFNORM);
        apl.CurrCode = old.Stmts[2];
        // f is pendent at statement 2. A definition with only one statement fails with SIDAM and
        // leaves the frame on the old block, while the two-statement definition succeeds and moves
        // the frame to the new block.
        Assert.Equal(FnDefError.SIDAM, apl.FnDef(new Chars("f\r1"), (FnStmtFlags[])null, FnDefError.OK, out _, out _, out _, out _));
        Assert.Same(old, apl.Si.Block);
        apl.FnDef(new Chars("f\r3\r4"), (FnStmtFlags[])null, FnDefError.OK, out _, out _, out _, out _);
        Assert.Same(apl.SymTab["f"].GetCodeBlock(), apl.Si.Block);
        Assert.NotSame(old, apl.Si.Block);
    }

    [Theory]
    [InlineData(new[] { "⎕IO←0", "⍳3" }, new[] { "0 1 2" })]
    [InlineData(new[] { "1=1+1E¯14", "⎕CT←0", "1=1+1E¯14" }, new[] { "1", "0" })]
    [InlineData(new[] { "x←5", "f 1", "x" }, new[] { "2", "5" })]     // f's local x is gone after it
    public void Session_SystemVariablesAndLocalsTakeEffect(string[] lines, string[] expected)
    {
        // Each case defines f, which has a local x. In the third case the global x is still 5
        // after the call.
        Assert.Equal(expected, ControlStructureTests.Run(["r←f y;x\rx←y×2\rr←x"], lines));
    }
}
