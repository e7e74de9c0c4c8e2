using AlbeTix.Cse.ScriptEngine;
using Microsoft.Extensions.Logging.Abstractions;

namespace AlbeTix.Services.Tests;

public class ScriptHostTests
{
    [Fact]
    public async Task ScriptStateCarriesAcrossSubmissions()
    {
        var host = new ScriptHost2(NullLogger.Instance);
        Assert.Equal(0, (await host.InitializeScriptEngine([])).responseCode);
        Assert.Equal(0, (await host.Execute("var x = 6;")).responseCode);
        Assert.Equal(42, (await host.Execute("x * {0}", false, 7)).responseData);
        host.Close();
    }

    [Fact]
    public async Task CompileErrorIsReportedAndKeepsTheSession()
    {
        var host = new ScriptHost2(NullLogger.Instance);
        Assert.Equal(-1, (await host.Execute("1")).responseCode);
        await host.InitializeScriptEngine([]);
        await host.Execute("int x = 6;");
        var bad = await host.Execute("x = \"six\";");
        Assert.Equal(-1, bad.responseCode);
        Assert.Contains("CS0029", (string)bad.errorData);
        Assert.Equal(6, (await host.GetValue("x")).responseData);
        host.Close();
    }
}
