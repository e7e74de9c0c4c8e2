/*
 * Invokes the CpcJsBridge assembly's entry point in this process with one argument, captures the
 * line it prints, and parses that line as JSON. Blank or malformed input must give Err true, a
 * message and an empty Value array.
 */
using System.Reflection;
using System.Text.Json;

namespace APL64.ClassLibraryServices.Tests;

public class CpcJsBridgeTests
{
    // The bridge's Main with its input as the argument; gives the one line it prints.
    static JsonElement Bridge(string input)
    {
        var output = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(output);
        // The finally puts Console.Out back even if Main throws, so later tests print to the real
        // console.
        try { Assembly.Load("CpcJsBridge").EntryPoint!.Invoke(null, new object[] { new[] { input } }); }
        finally { Console.SetOut(stdout); }
        return JsonDocument.Parse(output.ToString()).RootElement;
    }

    [Theory]
    [InlineData(" ", "No input provided")]
    [InlineData("[1,", "Expected start of a property name or value")]   // the parser's own message
    public void BadInputGivesTheErrorShape(string input, string message)
    {
        var r = Bridge(input);
        Assert.True(r.GetProperty("Err").GetBoolean());
        Assert.StartsWith(message, r.GetProperty("Message").GetString());
        Assert.Equal(0, r.GetProperty("Value").GetArrayLength());
    }
}
