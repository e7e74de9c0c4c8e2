using AlbeTix.Common.Session;
using AlbeTix.Core.Interfaces;
using BrideTo.Data;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace AlbeTix.Cse.Tests;

public class CseToolsTests
{
    // The interpreter's side of ⎕CSE, reduced to what these tests reach.
    class Host : ICseAplHost
    {
        public ILogger Logger => NullLogger.Instance;
        public IAplSysState SysState => null;
        public string NormalizeNewLine(string input, string newLine) => input.Replace("\r\n", "\n").Replace("\n", newLine);
        public Aval ExecuteAndWait(string expression, Func<string> reason, bool wantResult) => null;
        public void CallFunction(string functionName, Aval right, Func<string> reason) { }
        public void RunAllowingCallbacks(Func<string> reason, Action work) => work();
        public Aval SplitCharMatrix(Aval charMatrix) => throw new NotSupportedException();
        public string ValidateAplName(string name) => name;
    }

    static ICseTools Tools()
    {
        ICseTools tools = new CseTools();
        tools.Attach(new Host());
        return tools;
    }

    static Aval Cse(ICseTools tools, string name, params string[] rarg) =>
        tools.Cse(Aval.MakeChars(name), rarg.Length == 1 ? Aval.MakeChars(rarg[0]) : new Aval(rarg.Select(s => Aval.MakeChars(s)).ToArray()));

    [Fact]
    public void AnInstanceRunsCSharpAndGivesItsValueBackAsAnAplArray()
    {
        var tools = Tools();
        Assert.Equal("calc", Cse(tools, "calc", "Init").GetString());
        Assert.Equal(0, Cse(tools, "calc", "Exec", "var x = 6;\nvar y = x * 7;").GetInt());
        Aval y = Cse(tools, "calc", "GetValue", "y");
        Assert.Equal(DT.Int, y.Type);
        Assert.Equal(42, y.GetInt());
        Cse(tools, "calc", "Close");
        Assert.Throws<DomainError>(() => Cse(tools, "calc", "Exec", "1"));
    }

    [Fact]
    public void AFailingScriptGivesItsCodeOrWithReturnOnErrorSignals()
    {
        var tools = Tools();
        Cse(tools, "bad", "Init");
        Assert.Equal(-1, Cse(tools, "bad", "Exec", "int z = \"six\";").GetInt());
        Assert.Contains("CS0029", Cse(tools, "bad", "GetLastError").GetString());
        tools.Cse(Aval.MakeChars("bad"), new Aval(Aval.MakeChars("ReturnOnError"), new Aval(true)));
        Assert.Throws<CseError>(() => Cse(tools, "bad", "Exec", "int z = \"six\";"));
        Cse(tools, "bad", "Close");
    }

    [Fact]
    public void HelpTextAndActionListsComeFromTheEmbeddedHelpStrings()
    {
        var tools = Tools();
        // The text comes back enclosed, as CseInstance.StringToAval makes it.
        Assert.StartsWith("'#' ⎕CSE 'ToBool'", Cse(tools, "#", "?tobool").Pick(0).GetString());
        Aval methods = Cse(tools, "#", "Methods");
        Assert.Contains("reset", Enumerable.Range(0, methods.Nelm).Select(i => methods.Pick(i).GetString()));
        Assert.Throws<CseError>(() => Cse(tools, "#", "Exec"));
    }
}
