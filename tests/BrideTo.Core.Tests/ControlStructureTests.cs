using BrideTo.Data;
using AlbeTix.Common;
using AlbeTix.Common.Modularity;

namespace BrideTo.Core.Tests;

/// <summary>Defined functions (headers, locals, labels, branches, control structures) and control structures on a session line, run through SessToApl.</summary>
public class ControlStructureTests
{
    /// <summary>Defines the functions (lines split by '\r'), runs the lines as the session does and gives what it shows.</summary>
    internal static List<string> Run(string[] fns, params string[] lines)
    {
        ServiceLocator.SetInstance(new NoServices());
        var session = new SessToApl(new Apl((IServiceLocator)null));
        var output = new List<string>();
        session.OnOutput += (task, items) => output.AddRange(items.Select(o => o.Text));
        foreach (string fn in fns)
            session.Apl.DefineFuncEx(fn, out _, out _, out _);
        foreach (string line in lines)
            session.Exec(line);
        return output;
    }

    [Theory]
    [InlineData("z←f a\r:If a>2\rz←1\r:Else\rz←0\r:EndIf", "x←f 3", "1")]
    [InlineData("z←f a\r:If a>2\rz←1\r:Else\rz←0\r:EndIf", "x←f 1", "0")]
    [InlineData("z←f a\r:If a=1\rz←10\r:ElseIf a=2\rz←20\r:Else\rz←30\r:EndIf", "x←f 2", "20")]
    [InlineData("z←f a;i\rz←0\r:For i :In ⍳a\rz←z+i\r:EndFor", "x←f 4", "10")]
    [InlineData("z←f a\rz←0\r:While a>0\rz←z+a\ra←a-1\r:EndWhile", "x←f 3", "6")]
    [InlineData("z←f a\rz←0\r:Repeat\rz←z+1\r:Until z≥a", "x←f 3", "3")]
    [InlineData("z←f a\r:Select a\r:Case 1\rz←10\r:Case 2\rz←20\r:Else\rz←0\r:EndSelect", "x←f 2", "20")]
    [InlineData("z←f a\r:Try\rz←1÷a\r:Catch 1\rz←99\r:EndTry", "x←f 0", "99")]
    [InlineData("z←f a\r:Try\rz←1÷a\r:Catch 1\rz←99\r:EndTry", "x←f 4", "0.25")]
    [InlineData("z←f a\rz←1\r:If a\rz←2\r:Return\r:EndIf\rz←3", "x←f 1", "2")]
    [InlineData("z←f a;i\rz←0\r:For i :In ⍳10\r:If i>a\r:Leave\r:EndIf\rz←z+i\r:EndFor", "x←f 3", "6")]   // :Leave is compiled in a :For
    [InlineData("z←f a;i\rz←0\r:For i :In ⍳a\r:If 2|i\r:Continue\r:EndIf\rz←z+i\r:EndFor", "x←f 5", "6")]
    [InlineData("z←f a\r→L\rz←1\r→0\rL:z←a×2", "x←f 4", "8")]                                          // a label
    [InlineData("z←f a\rz←a\r→(a>2)/L\rz←0\rL:", "x←f 1", "0")]                                         // a label alone on the last line
    [InlineData("z←f a;i\rz←⍬\r:For i :In ⍳a\rz,←10×i\r:EndFor", "x←f 3", "10 20 30")]                  // ,← appends integers in place
    [InlineData("z←f a\rz←'x'\r:Try\r:Return\r:Finally\rz←'f'\r:EndTry", "x←f 0", "f")]                   // a jump first in a :Try runs its :Finally
    [InlineData("z←f a\rz←''\r:While 1\r:Try\r:Leave\r:Finally\rz,←'f'\r:EndTry\r:EndWhile\rz,←'e'", "x←f 0", "fe")]
    [InlineData("z←f a\r:Try\r:Try\rz←1÷a\r:Catch 'LENGTH ERROR'\r:EndTry\r:Catch\rz←⎕DM\r:EndTry", "x←f 0", "DOMAIN ERROR\rf[3] z←1÷a\r        ∧")]   // ⎕DM where the error was
    [InlineData("z←f a\r:Try\rz←''⍴¨''\r:Catch\rz←a,¨3 4\r:EndTry", "x←f 1 2", " 1 3  2 4")]   // a caught empty each leaves no fill state
    [InlineData("z←f a\r:Try\rz←1 ⋄ z←z÷a\r:Catch\rz←⎕DM\r:EndTry", "x←f 0", "DOMAIN ERROR\rf[2]  z←z÷a\r         ∧")]   // a statement after ⋄: its line's number
    public void ControlStructure_InAFunction_GivesItsResult(string fn, string line, string expected)
    {
        Assert.Equal([expected], Run([fn], line, "x"));
    }

    [Theory]
    [InlineData(":If 0 ⋄ 'yes' ⋄ :Else ⋄ 'no' ⋄ :EndIf", new[] { "no" })]
    [InlineData(":For i :In ⍳3 ⋄ i ⋄ :Leave ⋄ :EndFor", new[] { "1" })]
    [InlineData(":Select 2 ⋄ :Case 1 ⋄ 'a' ⋄ :Case 2 ⋄ 'b' ⋄ :EndSelect", new[] { "b" })]
    [InlineData(":Try ⋄ 1÷0 ⋄ :Catch 'DOMAIN ERROR' ⋄ 'caught' ⋄ :EndTry", new[] { "caught" })]
    public void ControlStructure_OnASessionLine_Runs(string line, string[] expected)
    {
        Assert.Equal(expected, Run([], line));
    }

    [Theory]
    [InlineData(new string[0], ":If 1", "OUTER SYNTAX ERROR: LINE [2] :IF statement at line [1] needs an :END")]
    [InlineData(new[] { "f\r:Trap 11\r1\r:EndTrap" }, "f", "OUTER SYNTAX ERROR: LINE [1] Unrecognized keyword")]
    [InlineData(new string[0], ":GoTo L", "OUTER SYNTAX ERROR: LINE [1] :GOTO argument not defined as a label in this function")]   // no labels on a session line
    public void MalformedControlStructure_IsAnOuterSyntaxError(string[] fns, string line, string expected)
    {
        Assert.Equal([expected], Run(fns, line).Select(o => o.Split('\r')[0]));
    }

    [Fact]
    public void ForWithSeveralNamesOutsideParentheses_IsASyntaxError()
    {
        Assert.Equal(["SYNTAX ERROR", "3"], Run([], ":For a b :In ⊂1 2 ⋄ a ⋄ :EndFor", ":For (a b) :In ⊂1 2 ⋄ a+b ⋄ :EndFor").Select(o => o.Split('\r')[0]));
    }

    [Fact]
    public void QuadFx_TakesAnEmptyLineBetweenLinesWithOtherCharacters()
    {
        Assert.Equal("f|6", TraceTests.Run("⎕FX 'R←f X' '' 'R←X×2'", "f 3"));
    }

    [Fact]
    public void QuadFx_TimestampOutOfRange_IsADomainError()
    {
        Assert.StartsWith("DOMAIN ERROR|", TraceTests.Run("2020 1 1 0 0 0 1000 ⎕FX 'R←f X' 'R←X'"));   // milliseconds past 999
    }

    [Theory]
    [InlineData("g", new[] { "caught" })]        // the caller's :Try catches the error f signals
    [InlineData("h", new[] { "fin", "boo" })]    // :Finally runs, then the error goes on
    public void QuadError_IsCaughtOrRunsFinally(string line, string[] expected)
    {
        string[] fns = ["f\r⎕ERROR 'boo'", "g\r:Try\rf\r:Catch\r'caught'\r:EndTry", "h\r:Try\r⎕ERROR 'boo'\r:Finally\r'fin'\r:EndTry"];
        Assert.Equal(expected, Run(fns, line).Select(o => o.Split('\r')[0]));
    }

    [Theory]
    [InlineData("DOMAIN ERROR", "99")]                                     // the pattern matches the error's first line
    [InlineData("LENGTH ERROR", "DOMAIN ERROR\rf[2] z←1÷a\r        ∧")]   // unmatched, the error shows its line and caret
    public void CatchPattern_MatchesTheErrorsFirstLine(string pattern, string expected)
    {
        Assert.Equal(expected, Run([$"z←f a\r:Try\rz←1÷a\r:Catch '{pattern}'\rz←99\r:EndTry"], "x←f 0", "x")[0]);
    }

    [Fact]
    public void TryAll_GoesOnAfterEndTryAllOnAnError()
    {
        // Run on a task: the error used to send the function back to :TryAll for ever.
        var run = Task.Run(() => Run(["z←f a;i\rz←⍬\r:For i :In a\r:TryAll\rz,←÷i\r:EndTryAll\rz,←9\r:EndFor"], "x←f 1 0 2", "x"));
        Assert.True(run.Wait(10000));
        Assert.Equal(["1 9 9 0.5 9"], run.Result);
    }

    [Fact]
    public void MonitoredFunction_CountsTheRunsOfItsLines()
    {
        string[] fns = ["z←f n;i\rz←0\r:For i :In ⍳n\rz←z+i\r:EndFor"];
        Assert.Equal(["1", "6", "3", "2 2 2 5 5"], Run(fns, "1 ⎕MF 'f'", "f 3", "f 2", "(⎕MF 'f')[;3]"));   // row 0: the calls
    }

    [Fact]
    public void CheckCommand_ReflowsTheTestBlocksOfDefinedFunctions()
    {
        string[] fns = ["z←f\r:IfTest 1\rz←1\r:Else\rz←2\r:EndIfTest", "z←g\r:IfTest 0\rz←1\r:Else\rz←2\r:EndIfTest"];
        Assert.Equal(["2", "WAS OFF", "NOW ON", "1", "2"], Run(fns, "f", ")CHECK ON", "f", "g"));
    }
}
