using BrideTo.Data;
using AlbeTix.Common;
using AlbeTix.Common.Modularity;

namespace BrideTo.Core.Tests;

/// <summary>Lines run through SessToApl as the session drives it, and what its OnOutput event hands over.</summary>
public class SessionTests
{
    private static List<string> Run(params string[] lines) => Run(null, lines);

    private static List<string> Run(Action<SessToApl> subscribe, params string[] lines) => Run(null, subscribe, lines);

    /// <summary>Runs the lines in a session whose interpreter has the registry services, set up first by subscribe; gives what they show.</summary>
    internal static List<string> Run(IServiceLocator services, Action<SessToApl> subscribe, params string[] lines)
    {
        ServiceLocator.SetInstance(new NoServices());
        var session = new SessToApl(new Apl(services));
        var output = new List<string>();
        session.OnOutput += (task, items) => output.AddRange(items.Select(o => o.Text));
        subscribe?.Invoke(session);
        foreach (string line in lines)
            session.Exec(line);
        return output;
    }

    [Theory]
    [InlineData(")EVLEVEL", "IS 1")]
    [InlineData(")evle", "IS 1")]                 // an abbreviation of four letters or more
    [InlineData(")evl", "INCORRECT COMMAND")]     // a shorter one is refused
    [InlineData(")evlevel2", "INCORRECT COMMAND")]
    [InlineData(")FRISK", "No problems detected")]
    public void SystemCommand_RunsItsHandler(string line, string expected)
    {
        Assert.Equal([expected], Run(line));
    }

    [Theory]
    [InlineData("x←1÷0", "DOMAIN ERROR\r      x←1÷0\r         ∧")]   // the caret under the failing function
    [InlineData("x←", "SYNTAX ERROR\r      x←\r       ∧")]
    [InlineData("x←⎕DEF '⍫z←f',⎕TCNL,'[1] z←1÷0',⎕TCNL,'⍫' ⋄ f", "DOMAIN ERROR\rf[1] ⍫")]   // a locked function's line stays hidden, as in )SI
    public void Error_IsShownWithItsLineAndKeptInQuadDM(string line, string expected)
    {
        List<string> output = Run(line, "⎕←⎕DM");
        Assert.StartsWith(expected, output[0]);
        Assert.Equal(output[0], output[1]);
    }

    [Fact]
    public void QuadOutput_ShowsTheValueOfAQuadFunctionAfterACommand()
    {
        Assert.Equal(["IS 1", "7"], Run(")EVLEVEL", "⎕←⍴⎕TS"));
    }

    [Theory]
    [InlineData("v←1 2", ")EDIT v", "v Variable")]
    [InlineData("v←1 2", ")EDIT w", "w Unknown")]
    public void EditCommand_OpensTheSessionEditorOnTheNamedObject(string define, string line, string expected)
    {
        string opened = null;
        Run(s => s.OnEdit += (name, type, index, modal, spec, caret, stuffing, atCaret) => opened = $"{name} {type}", define, line);
        Assert.Equal(expected, opened);
    }

    /// <summary>A modal ⎕EDIT waits while the host's editor, on its own thread, gets and puts the function.</summary>
    [Fact]
    public void ModalEdit_GetsAndPutsTheFunctionWhileTheInterpreterWaits()
    {
        bool served = false;
        List<string> output = Run(s =>
        {
            s.Apl.DefineFuncEx("z←fn\rz←1\r→0", out _, out _, out _);
            s.OnEdit += (name, type, index, modal, spec, caret, stuffing, atCaret) => served = Task.Run(() =>
            {
                string text = s.GetFn(name, out FnLineInfo[] info);
                s.PutFn(text.Replace("z←1", "z←2"), info, FnDefError.OK, out _, out _, out _, out _);
            }).Wait(5000);
        }, "⎕EDIT 'fn' (0 0) (400 600 0 0 0)", "fn");
        Assert.True(served);
        Assert.Equal(["2"], output);
    }

    [Theory]
    [InlineData("⍴1 2 (3 4)", "3")]                // a multi-number constant gives an item per number
    [InlineData("\"ab\" \"c\"", " ab c")]
    [InlineData("⍎\"2×3\"", "6")]                 // the last statement of ⍎ gives ⍎ its value
    [InlineData("'a' 2", "a 2")]                    // a number is one blank from its neighbour
    [InlineData("(1 2)(3 4)", " 1 2  3 4")]         // numeric vectors two blanks apart
    [InlineData("2 2⍴'ab' 1 2 (3 4)", " ab    1\r  2  3 4")] // a mixed column is right-aligned
    [InlineData("1 2∘.,'ab'", " 1 a  1 b\r 2 a  2 b")]    // a simple mixed item is spaced as numbers are
    [InlineData("(1 2)(3 4)∘.+5 6", " 6 7   7 8\r 8 9  9 10")]  // a wider item in the column keeps the gap
    [InlineData("5 2⍕'abc'", "DOMAIN ERROR\r      5 2⍕'abc'\r         ∧")]   // dyadic ⍕ formats numbers only
    [InlineData("0 ¯19⍕9.5", "  9.50000000000000000E0")]    // E format shows 18 digits at most
    [InlineData("0⍕1E23", " 100000000000000000000000")]   // digits past a double's integers are rounded, not cut
    [InlineData("(⊂⊂⎕UCS 200 201)⍷(⊂⊂⎕UCS 200 202),⊂⊂⎕UCS 200 201", "0 1")]   // Unicode items inside nested items
    [InlineData("(⊂⎕UCS 200 201)⍷(⊂⎕UCS 200 202),⊂⎕UCS 200 201", "0 1")]    // Unicode items
    public void Expression_ShowsItsValue(string line, string expected)
    {
        Assert.Equal([expected], Run(line));
    }

    [Fact]
    public void QuadSysConfigFile_IsEmptyWithNoConfigurationFile()
    {
        Assert.Equal(["0"], Run("⍴⎕SYSCONFIGFILE"));
    }

    [Theory]
    [InlineData("⎕NI 1")]
    [InlineData("'I4 kernel32|GetTickCount' ⎕NA 'GetTickCount'")]   // a native ⎕NA definition
    public void ThirtyTwoBitHelperRequest_GivesTheHelpersAplError(string line)
    {
        Assert.StartsWith("APL32 ERROR: The 32-bit helper's requests are not available", Run(line)[0]);
    }

    /// <summary>A host whose registry holds only its OS information (not Windows).</summary>
    private sealed class LinuxHost : BrideTo.Base.IOsInfo, IServiceLocator
    {
        public bool IsWindows => false;
        public bool IsMacOs => false;
        public bool IsLinux => true;
        public ulong TotalVisibleMemory => 0;
        public ulong GetFreePhysicalMemory() => 0;
        public TService Resolve<TService>() => this is TService service ? service : default;
        public void Register<TService>(object service) { }
        public void RegisterAsTransient<TService>(object service) { }
        public void RegisterAsSingleton<TService>(object service) { }
        public void RegisterAsTransient<TService>(Type type) { }
        public void RegisterAsSingleton<TService>(Type type) { }
    }

    [Fact]
    public void QuadSplash_TakesTheOsInformationFromTheRegistryAtItsFirstUse()
    {
        Assert.Equal(["ok"], Run(new LinuxHost(), null, "⎕SPLASH 1", "'ok'"));
    }

    /// <summary>The host answers ⎕, ⍞ and ⎕ASK with its next line, as examples/Session does; then it has none.</summary>
    [Fact]
    public void Input_IsAnsweredByTheHostUntilItHasNoMoreLines()
    {
        var answers = new Queue<string>(["2+3", "typed"]);
        List<string> output = Run(s => s.OnAsk += (caption, prompt, defaultValue, userNote, select)
            => answers.TryDequeue(out string answer) ? Aval.MakeChars(answer) : null, "x←⎕", "x", "'' ⎕ASK 'p'", "⍞");
        Assert.Equal(["5", "typed"], output.Where(o => o is "5" or "typed"));
        Assert.StartsWith("VALUE ERROR: Quote-Quad Input:No answer", output[^1]);
    }

    /// <summary>⎕ASKEX runs the host's text in work the session did not start too (a ⎕CSE event's), which lets only it run meanwhile.</summary>
    [Fact]
    public void AskexText_RunsInTheWorkOfACseEvent()
    {
        Who meanwhile = Who.None;   // what the waiting ⎕ASKEX lets run while the text runs
        Assert.Equal([" 2+3 5"], Run(s => { s.OnTaskStart += task => { if (task.Next?.Who == Who.Cse) meanwhile = task.Next.WhoCanRunWhileWaiting; };
            s.OnAsk += (caption, prompt, defaultValue, userNote, select) => Aval.MakeChars("2+3"); s.Exec("r←'' ⎕ASKEX ''", Who.Cse); }, "r"));
        Assert.Equal(Who.User, meanwhile);
    }

    [Fact]
    public void SystemCommandAsInput_RunsAndGivesNoValue()
    {
        List<string> output = Run(s => s.OnAsk += (caption, prompt, defaultValue, userNote, select) => Aval.MakeChars(")SI"), "x←⎕");
        Assert.Equal(["[Quad Input]" + Environment.NewLine + "[Imm]  x←⎕", "VALUE ERROR\r      x←⎕\r        ∧"], output);
    }

    /// <summary>A ⎕ answer whose evaluation fails shows its error and is asked again, as an empty one is.</summary>
    [Fact]
    public void FailingInput_ShowsItsErrorAndIsAskedAgain()
    {
        var answers = new Queue<string>(["1÷0", "7"]);
        List<string> output = Run(s => s.OnAsk += (caption, prompt, defaultValue, userNote, select)
            => answers.TryDequeue(out string answer) ? Aval.MakeChars(answer) : null, "x←5", "x←⎕", "x");
        Assert.Equal("DOMAIN ERROR\r      1÷0\r       ∧", output[0]);
        Assert.Equal("7", output[^1]);
    }

    [Fact]
    public void ExecuteOfAnAssignment_ShowsNothing()
    {
        Assert.Equal(["5"], Run("⍎\"y←5\"", "y"));
    }

    /// <summary>
    /// Functions defined in the session's interpreter before the lines run. Each ends in →0: the
    /// last statement of a function is compiled with the XHALT of a session line's last statement.
    /// </summary>
    private static List<string> RunWith(string[] fns, params string[] lines)
        => Run(s => { foreach (string fn in fns) s.Apl.DefineFuncEx(fn, out _, out _, out _); }, lines);

    [Theory]
    [InlineData("z←f\rz←1\r→0\rz←2", "f", "1")]
    [InlineData("z←f\rz←1\r→\rz←2", "f", "1")]       // a niladic branch ends the function
    [InlineData("z←f\rz←1\r→4\rz←2\rz←z+10\r→0", "f", "11")]
    [InlineData("z←a f b\rz←a-b\r→0", "f\\1 2 3 4", "1 ¯1 2 ¯2")]
    [InlineData("z←a f b\rz←a-b\r→0", ",f⍀2 3⍴⍳6", "1 2 3 ¯3 ¯3 ¯3")]
    [InlineData("z←a f b\rz←a-b\r→0", "f\\5", "5")]
    public void DefinedFunction_RunsItsBranchesAndScans(string fn, string line, string expected)
    {
        Assert.Equal([expected], RunWith([fn], line));
    }

    [Fact]
    public void ValenceQuadNames_GiveHowTheFunctionWasCalled()
    {
        Assert.Equal(["1 0 2", "0 1 1"], RunWith(["z←l f r\rz←⎕DYADIC ⎕MONADIC ⎕VALENCE\r→0"], "1 f 2", "f 2"));
    }

    [Fact]
    public void ValenceQuadNames_OfAnInnerFunctionCalledByItsCompoundName_GiveADyadicCall()
    {
        Assert.Equal(["2 1 0"], RunWith(["z←outer\r:def z←{l} inner r\rz←⎕VALENCE ⎕DYADIC ⎕MONADIC\r:enddef\rz←0\r→0"], "1 outer.inner 2"));
    }

    [Fact]
    public void QuadCrOfAVariable_IsEmpty_AndQuadVrOfAPlainName_IsItsText()
    {
        Assert.Equal(["0", "    ∇ z←foo\r[1]   z←1\r[2]   →0\r    ∇\r"], RunWith(["z←foo\rz←1\r→0"], "v←1", "⍴⎕CR 'v'", "⎕VR 'foo'"));
    }

    [Fact]
    public void FunctionName_HasItsSizeAndNameClass()
    {
        SessToApl session = null;
        List<string> output = Run(s => { session = s; s.Apl.DefineFuncEx("z←f\rz←1\r→0", out _, out _, out _); }, "0<⎕SIZE 'f'");
        Assert.Equal(["1"], output);
        Assert.Equal(SessionNameClass.AS_FUNCTION, session.GetNameClass("f"));
    }

    [Theory]
    [InlineData(3, new[] { 2, 3 })]         // 1-(2-3), 2-(3-4)
    [InlineData(-2, new[] { 1, 1, 1 })]     // 2-1, 3-2, 4-3
    public void NwiseReduceByAPrimitive_ReducesEachWindowFromTheRight(int n, int[] expected)
    {
        var apl = new Apl((IServiceLocator)null);
        apl.Push(new Aval(new[] { 1, 2, 3, 4 }));
        apl.Push(new Aval(n));
        new Code.XDREDP(Prim.DSF.MINUS).Exec(apl);
        Aval z = apl.Peek();
        Assert.Equal(expected, Enumerable.Range(0, z.Nelm).Select(i => z.Pick(i).GetInt()));
    }

    [Fact]
    public void Crash_ReportsAnInterpreterFailureToTheSession()
    {
        string failure = null;
        Run(s => s.OnShowMessage += (message, fail) => failure = fail ? message : null, ")CRASH");
        Assert.StartsWith("The )CRASH command caused an intentional failure\r\n", failure);
    }

    /// <summary>
    /// A session that handles suspension: f stops at its first line, and the lines after it run
    /// on top of it. Gives what they show.
    /// </summary>
    private static List<string> RunSuspending(params string[] lines)
    {
        List<string> output = Run(s =>
        {
            s.OnSuspend += () => ResumeReason.None;
            s.Apl.DefineFuncEx("z←f x\rz←1÷x\rz←z+1\r→0", out _, out _, out _);
        }, ["f 0", .. lines, "'end'"]);
        Assert.StartsWith("DOMAIN ERROR\rf[1] z←1÷x", output[0]);
        return output[1..];
    }

    [Theory]
    [InlineData(new[] { "x←1", "→1", ")SI" }, new[] { "2" })]                       // resumed at a line, it ends
    [InlineData(new[] { "z←5", "→2" }, new[] { "6" })]                              // the session set its local z
    [InlineData(new[] { "f 0", ")RESET", ")SI" }, new string[0])]                  // all levels cut back
    [InlineData(new[] { "f 0", ")RESET 1", "→", ")SI" }, new string[0])]           // one level, then the other
    public void SuspendedFunction_ResumesAtALineOrIsCutBack(string[] lines, string[] expected)
    {
        Assert.Equal([.. expected, "end"], RunSuspending(lines).Where(o => !o.StartsWith("DOMAIN ERROR")));
    }

    [Fact]
    public void SinlCommand_WrapsTheLocalNamesToQuadPW()
    {
        string nl = Environment.NewLine;
        List<string> output = Run(s =>
        {
            s.OnSuspend += () => ResumeReason.None;
            s.Apl.DefineFuncEx("z←g;aaaaaaaa;bbbbbbbb;cccccccc;dddddddd\rz←1÷0", out _, out _, out _);
        }, "g", "⎕PW←30", ")SINL");
        Assert.Equal($"g[1]  aaaaaaaa  bbbbbbbb{nl}      cccccccc  dddddddd  z", output[1]);
    }

    [Fact]
    public void QuadErrorOnTheSessionLine_IsTheLinesErrorAndLeavesTheSuspendedFunction()
    {
        // ⎕ELX, set once f is suspended, is not run for it.
        Assert.Equal(["XYZ\r      ⎕ERROR 'XYZ'\r      ∧", "f[1]   z←1÷x" + Environment.NewLine + "[Imm]  f 0", "end"],
            RunSuspending("⎕ELX←'''elx'''", "⎕ERROR 'XYZ'", ")SI"));
    }

    /// <summary>
    /// An error in a function runs ⎕ELX: a branch there goes on in the function, without one the
    /// function is suspended, ⎕ELX shown instead of the error. A local ⎕SA←'EXIT' leaves the
    /// functions instead of suspending them. Gives the first line of each output.
    /// </summary>
    [Theory]
    [InlineData(new[] { "6", "end" }, "⎕ELX←'z←5 ⋄ →2'", "f 0")]
    [InlineData(new[] { "caught", "f[1]   z←1÷x|[Imm]  f 0", "end" }, "⎕ELX←'''caught'''", "f 0")]
    [InlineData(new[] { "DOMAIN ERROR", "end" }, "g")]
    public void ErrorInAFunction_RunsQuadELXOrAppliesQuadSA(string[] expected, params string[] lines)
    {
        List<string> output = Run(s =>
        {
            s.OnSuspend += () => ResumeReason.None;
            s.Apl.DefineFuncEx("z←f x\rz←1÷x\rz←z+1\r→0", out _, out _, out _);
            s.Apl.DefineFuncEx("g;⎕SA\r⎕SA←'EXIT'\rf 0\r→0", out _, out _, out _);
        }, [.. lines, ")SI", "'end'"]);
        Assert.Equal(expected, output.Select(o => o.Split('\r')[0].Replace(Environment.NewLine, "|")));
    }

    [Fact]
    public void CallRes_And_ExecRes_GiveTheValueInsteadOfShowingIt()
    {
        var apl = new Apl((IServiceLocator)null);
        apl.DefineFuncEx("z←a f b\rz←a-b\r→0", out _, out _, out _);
        Assert.Equal(3, apl.CallRes("f", new Aval(5), new Aval(2), Who.WSEngine, null).GetInt());
        Assert.Equal(3, apl.ExecRes("1+2", Who.WSEngine, null).GetInt());
    }

    [Fact]
    public void CallNow_RunsTheNamedFunctionOnTheInterpretersTaskAndGivesItsValue()
    {
        Assert.Equal(7, new Apl((IServiceLocator)null).CallNow("⎕TS", null, null, Who.WSEngine, null, null).Nelm);
    }
}
