/*
 * Drives the scripting host end to end. Each test gets a host from Host, which starts the engine
 * and runs setup scripts in one session. The test then reads or changes session state through the
 * host's async calls and closes the host. Every call returns a response whose responseCode is 0 on
 * success and whose responseData is cast to the shape expected. Event tests attach to the host's
 * callbacks before wiring an event by variable and event name, so a handler is in place when
 * script code raises the event.
 */
using AlbeTix.Cse.ScriptEngine;
using Microsoft.Extensions.Logging.Abstractions;

namespace AlbeTix.Services.Tests;

public class ScriptHostTests
{
    /// <summary>
    /// Runs the setup scripts in order in the same session, so a later script sees earlier
    /// declarations. Any nonzero code fails the test before the host is returned, which lets
    /// callers rely on their variables existing.
    /// </summary>
    static async Task<ScriptHost2> Host(params string[] scripts)
    {
        var host = new ScriptHost2(NullLogger.Instance);
        await host.InitializeScriptEngine([]);
        foreach (string script in scripts)
            Assert.Equal(0, (await host.Execute(script)).responseCode);
        return host;
    }

    [Fact]
    public async Task SetValueConvertsToTheVariablesTypeOrDeclaresANewOne()
    {
        var host = await Host("int n = 1;");
        // The double 5.0 is stored into the int n, so reading it back yields the int 5. An unknown
        // name such as fresh is declared with the type of the value given.
        Assert.Equal(0, (await host.SetValue("n", 5.0)).responseCode);
        Assert.Equal(5, (await host.GetValue("n")).responseData);
        Assert.Equal(0, (await host.SetValue("fresh", "abc")).responseCode);
        Assert.Equal("abc", (await host.GetValue("fresh")).responseData);
        host.Close();
    }

    [Fact]
    public async Task GetVariablesListsTheNewestDeclarationOfEachSessionVariable()
    {
        // n is declared as int and then again as string. Only the newer string declaration is
        // listed, each entry being the full type name and then the variable name.
        var host = await Host("int n = 1; var s = new System.Text.StringBuilder();", "string n = \"a\";");
        Assert.Equal(new[] { "System.String n", "System.Text.StringBuilder s" }, (string[])(await host.GetVariables("", false)).responseData);
        host.Close();
    }

    [Fact]
    public async Task MembersAndTypesOfTheSessionAreListed()
    {
        var host = await Host("class Pt { public int X { get; set; } public int Sum(int a, int b) => a + b; } var p = new Pt();");
        // Methods are looked up by type name and properties by variable name. Parameters are
        // joined by a comma without a space.
        Assert.Contains("System.Int32 Sum(System.Int32 a,System.Int32 b)", (string[])(await host.GetMethods("Pt")).responseData);
        Assert.Equal(new[] { "System.Int32 X" }, (string[])(await host.GetProperties("p")).responseData);
        // Only the script-declared type Pt is listed, not the variable p.
        Assert.Equal(new[] { "Pt" }, (string[])(await host.GetSessionTypes()).responseData);
        host.Close();
    }

    [Fact]
    public async Task RoutedEventReachesTheHostWithItsArgs()
    {
        var host = await Host("class Args : System.EventArgs { public int Value => 7; } class Src { public event System.EventHandler<Args> Fired; public void Raise() => Fired?.Invoke(this, new Args()); } var s = new Src();");
        object[] got = null;
        // The handler gets the variable name, the event name, a key and a data array whose column
        // here holds the args' property name in row 0 and its value in row 1. The key also indexes
        // the session dictionary _cseEvt, so script code can read the args object itself.
        host.RoutedEventCallback += (obj, evt, key, data) => got = [obj, evt, data[0, 0], data[1, 0], host.GetValue($"((Args)_cseEvt[\"{key}\"]).Value").Result.responseData];
        Assert.Equal(0, (await host.SetRoutedEvent("s", "Fired")).responseCode);
        Assert.Equal(0, (await host.Execute("s.Raise();")).responseCode);
        // The 7 appears twice: once from the data array and once read through _cseEvt.
        Assert.Equal(new object[] { "s", "Fired", "Value", 7, 7 }, got);
        Assert.Equal(new[] { "Fired" }, (string[])(await host.GetRoutedEvents("s")).responseData);
        host.Close();
    }

    [Fact]
    public async Task RemovedEventsNoLongerFire()
    {
        // Fired is wired as a routed event and Counted as a custom one. Both callbacks share one
        // counter, so a call on either path would make it nonzero.
        var host = await Host("class Src { public event System.EventHandler Fired; public event System.Action<int> Counted; public void Raise() { Fired?.Invoke(this, System.EventArgs.Empty); Counted?.Invoke(1); } } var s = new Src();");
        int fired = 0;
        host.RoutedEventCallback += (obj, evt, key, data) => fired++;
        host.CustomEventCallback += (obj, evt, args) => fired++;
        Assert.Equal(0, (await host.SetRoutedEvent("s", "Fired")).responseCode);
        Assert.Equal(0, (await host.SetCustomEvent("s", "Counted")).responseCode);
        Assert.Equal(0, (await host.RemoveRoutedEvent("s", "Fired")).responseCode);
        Assert.Equal(0, (await host.RemoveCustomEvent("s", "Counted")).responseCode);
        Assert.Equal(0, (await host.Execute("s.Raise();")).responseCode);
        // Raise invokes both events, so a count of 0 shows that both removals unhooked their
        // handlers.
        Assert.Equal(0, fired);
        host.Close();
    }

    [Fact]
    public async Task CustomEventWithoutParametersReachesTheHost()
    {
        var host = await Host("class Src { public event System.Action Done; public void Raise() => Done?.Invoke(); } var s = new Src();");
        object[] got = null;
        host.CustomEventCallback += (obj, evt, args) => got = args;
        Assert.Equal(0, (await host.SetCustomEvent("s", "Done")).responseCode);
        Assert.Equal(0, (await host.Execute("s.Raise();")).responseCode);
        // A parameterless event yields an empty args array, not null.
        Assert.Equal(new object[0], got);
        host.Close();
    }

    [Fact]
    public async Task CustomEventWithAMatrixParameterForwardsItsArgs()
    {
        var host = await Host("class Src { public event System.Action<double[,], int> Data; public void Raise() => Data?.Invoke(new double[1, 1] { { 2.5 } }, 3); } var s = new Src();");
        object[] got = null;
        host.CustomEventCallback += (obj, evt, args) => got = args;
        Assert.Equal(0, (await host.SetCustomEvent("s", "Data")).responseCode);
        Assert.Equal(0, (await host.Execute("s.Raise();")).responseCode);
        // The matrix and the int arrive unchanged, compared element by element, including the
        // two-dimensional array.
        Assert.Equal(new object[] { new double[1, 1] { { 2.5 } }, 3 }, got);
        host.Close();
    }

    [Fact]
    public async Task NugetPackageLoadedBeforeCloseIsReferencedAgainInTheNextSession()
    {
        var host = await Host();
        // The package is loaded in the first session, which is then closed. After reinitializing,
        // loading it again must succeed and make its types compile in the new session.
        Assert.Equal(0, host.LoadNugetPackage("Humanizer.Core", "2.14.1").responseCode);
        host.Close();
        await host.InitializeScriptEngine([]);
        Assert.Equal(0, host.LoadNugetPackage("Humanizer.Core", "2.14.1").responseCode);
        Assert.Equal(0, (await host.Execute("var w = Humanizer.ToQuantityExtensions.ToQuantity(\"case\", 2);")).responseCode);
        // ToQuantity puts the count before the word and pluralizes it for 2.
        Assert.Equal("2 cases", (await host.GetValue("w")).responseData);
        host.Close();
    }
}
