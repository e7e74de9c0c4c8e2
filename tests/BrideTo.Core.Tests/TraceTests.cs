using AlbeTix.Common;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;

namespace BrideTo.Core.Tests;

/// <summary>⎕TRACE, ⎕STOP and ⎕WATCHPOINTS on a defined function, run as session lines.</summary>
public class TraceTests
{
    /// <summary>Runs the lines in one session; gives what it showed, one item per line.</summary>
    internal static string Run(params string[] lines)
    {
        ServiceLocator.SetInstance(new NoServices());
        var session = new SessToApl(new Apl((IServiceLocator)null) { aplSysState = new PortableAplSysState() });
        var output = new List<string>();
        session.OnOutput += (task, items) => output.AddRange(items.SelectMany(o => o.Text.Split('\r', '\n')));
        foreach (var line in lines) session.Exec(line);
        return string.Join("|", output);
    }

    [Theory]
    // each traced line shows its name and value; the old setting is the result
    [InlineData("|F[1]|3|F[2]|7|14|1 2", "1 2 ⎕TRACE 'F'", "F 3", "⎕TRACE 'F'")]
    // execution stops before line 2 and shows F[2]; a session that does not suspend cuts F back
    // (no result): G keeps line 1's value and the stop stays set
    [InlineData("|F[2]| 3  2", "2 ⎕STOP 'F'", "F 3", "G (⎕STOP 'F')")]
    [InlineData("|2|14|7 14", "2 ⎕STOP 'F'", "⍬ ⎕STOP 'F'", "F 3", "G H")]
    // a watchpoint stops after the assignment whose test is true; a false test lets the function run
    [InlineData("F[2]|7", "⎕WATCHPOINTS←2 2⍴'G' 'G>50' 'G' 'G>5'", "F 3", "G")]
    [InlineData("14|7 14", "⎕WATCHPOINTS←1 2⍴'G' 'G>50'", "F 3", "G H")]
    [InlineData("14", "⎕WATCHPOINTS←1 2⍴'G' '''a'''", "F 3")]          // a test that is not a number is not 1
    [InlineData("DOMAIN ERROR|      ÷0|      ∧", "⎕WATCHPOINTS←1 2⍴'G' '÷0'", "F 3")]
    public void FunctionLinesAreTracedStoppedAndWatched(string expected, params string[] lines)
    {
        string fx = "⎕FX 'R←F X' 'R←G←X' 'R←G←X+4' 'R←H←R×2'";
        Assert.Equal(expected, Run([fx, .. lines])[2..]);
    }
}
