using AlbeTix.Common;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;

namespace BrideTo.Core.Tests;

/// <summary>A function halted by ⎕STOP stays suspended; → and the debugger's steps go on from there.</summary>
public class DebugTests
{
    /// <summary>
    /// Runs the lines in a session that handles suspension, after F (called by K) is given a stop
    /// on line 2; a line naming a step takes it through DebugStep. Gives what the lines showed
    /// (each case ends in a line that runs once the resumed function has ended).
    /// </summary>
    private static string Run(params string[] lines) => Run(out _, lines);

    private static string Run(out SessToApl session, params string[] lines)
    {
        ServiceLocator.SetInstance(new NoServices());
        session = new SessToApl(new Apl((IServiceLocator)null) { aplSysState = new PortableAplSysState() });
        var output = new List<string>();
        session.OnOutput += (task, items) => output.AddRange(items.Select(o => o.Text));
        session.OnSuspend += () => ResumeReason.None;
        string[] setup = ["⎕FX 'R←F X' 'R←G←X' 'R←G←X+4' 'R←H←R×2'", "⎕FX 'R←K X' 'R←F X' 'R←R+1'", "2 ⎕STOP 'F'"];
        foreach (string line in setup.Concat(lines))
            if (Enum.TryParse(line, out ExStepFlags step)) session.DebugStep(step);
            else session.Exec(line);
        return string.Join("|", output.Skip(setup.Length));
    }

    [Theory]
    // the stop shows where F stopped and leaves it suspended; → at its line runs on from there
    [InlineData("F[2]|2|14|", "F 3", "⎕LC", "→⎕LC", "⎕LC")]
    // a step over line 2 stops before line 3, line 2 having run
    [InlineData("F[2]|F[3]|7|14|", "F 3", "StepToNextLine", "G", "→⎕LC", "⎕LC")]
    // a step out of F runs it to its end and stops in K before the line after the call
    [InlineData("F[2]|K[2]|2|15|", "K 3", "StepOutOfFunction", "⎕LC", "→⎕LC", "⎕LC")]
    // → at the line a watchpoint stopped in goes on after the assignment: G is not assigned again
    [InlineData("F[2]|F[2]|14|", "⎕WATCHPOINTS←1 2⍴'G' 'G>5'", "F 3", "→⎕LC", "→⎕LC", "⎕LC")]
    // a step after a watchpoint stop on a :For's variable stops before the loop's first line
    [InlineData("L|L[1]|L[2]|2|5|", "⎕FX 'R←L X' ':For G :In X' 'R←G' ':EndFor'", "⎕WATCHPOINTS←1 2⍴'G' '1'", "L 5", "StepToNextLine", "⎕LC", "Run", "⎕LC")]
    public void StoppedFunction_IsSuspendedAndGoesOnByBranchOrStep(string expected, params string[] lines)
    {
        Assert.Equal(expected, Run(lines));
    }

    /// <summary>
    /// A pre-error event stop the session sets (its dialog's flags: enabled, local runs, before the
    /// exit that signals an error) suspends the function at its ⎕ERROR line before the error is
    /// signalled; going on from there signals it. The debugger's run with event stops suppressed
    /// signals it again without stopping; → after that run stops there again.
    /// </summary>
    [Fact]
    public void PreErrorEventStop_SuspendsFunctionBeforeItsError()
    {
        Run(out SessToApl session);
        var output = new List<string>();
        session.OnOutput += (task, items) => output.AddRange(items.Select(o => o.Text));
        session.DebugSetEventStops(0x1 | 0x40 | 0x100);
        foreach (string line in new[] { "⎕FX 'E X' 'X←X+1' '⎕ERROR ''BAD'''", "E 1", "⎕LC", "X", "→⎕LC", "⎕LC",
            "2 ⎕STOP 'E'", "E 1", "RunEventStopsSuppressed", "E 1", "→⎕LC", "⎕LC" })
            if (Enum.TryParse(line, out ExStepFlags step)) session.DebugStep(step);
            else session.Exec(line);
        Assert.Equal("E|E[2]|2|2|BAD\r      E 1\r      ∧|||E[2]|BAD\r      E 1\r      ∧|E[2]|E[2]|2", string.Join("|", output));
    }

    /// <summary>
    /// The debugger's view of the function the stop suspended (SI level 0): its name, the line
    /// and statement it is at, that line's syntax nodes counted from the line's start, and its stop.
    /// </summary>
    [Fact]
    public void StoppedFunction_SiLevelShowsItsCode()
    {
        Run(out SessToApl session, "F 3");
        SiCode code = session.DebugGetSiLevel(0, 0).Code;
        Assert.Equal(("F", 0, 2, "R←G←X+4"), (code.Name, code.StartIndex, code.ExecIndex, code.CurrStmt));
        Assert.Equal(("R←G←X+4", 0), (string.Concat(code.Nodes[2].Select(node => node.Text)), code.Nodes[2][0].Position));
        Assert.True(code.Info[2].IsBreak);
    }
}
