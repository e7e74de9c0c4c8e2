using AlbeTix.Common;
using AlbeTix.Common.Modularity;

namespace BrideTo.Core.Tests;

/// <summary>Lines run through SessToApl as the session drives it, and what its OnOutput event hands over.</summary>
public class SessionTests
{
    /// <summary>The service locator SessToApl makes its colouring interpreter with.</summary>
    private sealed class Services : IServiceLocator
    {
        public TService Resolve<TService>() => default;
        public void Register<TService>(object service) { }
        public void RegisterAsTransient<TService>(object service) { }
        public void RegisterAsSingleton<TService>(object service) { }
        public void RegisterAsTransient<TService>(Type type) { }
        public void RegisterAsSingleton<TService>(Type type) { }
    }

    private static List<string> Run(params string[] lines) => Run(null, lines);

    private static List<string> Run(Action<SessToApl> subscribe, params string[] lines)
    {
        ServiceLocator.SetInstance(new Services());
        var session = new SessToApl(new Apl((IServiceLocator)null));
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
    public void SystemCommand_RunsItsHandler(string line, string expected)
    {
        Assert.Equal([expected], Run(line));
    }

    [Theory]
    [InlineData("x←1÷0", "DOMAIN ERROR\r      x←1÷0")]
    [InlineData("x←", "SYNTAX ERROR\r      x←\r       ∧")]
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

    [Fact]
    public void CallNow_RunsTheNamedFunctionOnTheInterpretersTaskAndGivesItsValue()
    {
        Assert.Equal(7, new Apl((IServiceLocator)null).CallNow("⎕TS", null, null, Who.WSEngine, null, null).Nelm);
    }
}
