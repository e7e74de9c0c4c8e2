using BrideTo.Data;

namespace BrideTo.Data.Tests;

public class AplEngineTests
{
    // Hands back the argument it gets.
    sealed class EchoCaller : IAplCaller
    {
        public Aval CallMethod(string name, Aval arg) => arg;
        public void Shutdown() { }
    }

    [Fact]
    public void ValuesRoundTripThroughCallMethod()
    {
        var e = new AplEngine(new EchoCaller());

        e.ToCs(e.CallMethod("F", e.FromCs(3)), out double d);          // an Int goes into a double
        Assert.Equal(3.0, d);

        var mat = e.CallMethod("F", e.FromCs(new[,] { { 1, 2, 3 }, { 4, 5, 6 } }));
        Assert.Equal(new[] { 2, 3 }, mat.Shape);
        e.ToCs(mat, out int[,] m);
        Assert.Equal(new[,] { { 1, 2, 3 }, { 4, 5, 6 } }, m);

        var jag = e.CallMethod("F", e.FromCs(new[] { new[] { "ab", "c" }, new string[0] }));   // an empty row holds its prototype
        Assert.Equal("ab", jag[0][0].GetString());                      // a string is a character vector
        Assert.Equal(1, jag[0][1].Rank);
        e.ToCs(jag, out string[][] j);
        Assert.Equal(new[] { new[] { "ab", "c" }, new string[0] }, j);

        // several arguments go in a nested vector filled through the indexer, as generated wrappers do
        var args = e.NewAval(2);
        args[0] = e.FromCs(true);
        args[1] = e.FromCs((object)"xyz");
        var ret = e.CallMethod("F", args);
        e.ToCs(ret[0], out bool b);
        e.ToCs(ret[1], out object o);
        Assert.True(b);
        Assert.Equal("xyz", o);
    }

    [Fact]
    public void WrongTypeOrRankIsRefused()
    {
        var e = new AplEngine(null);
        var text = Assert.Throws<AplError>(() => e.ToCs(e.FromCs("abc"), out double[] _));
        Assert.Contains("Double[]", text.Message);
        Assert.Throws<AplError>(() => e.ToCs(e.FromCs(2.5), out int _));
        Assert.Throws<AplError>(() => e.ToCs(e.FromCs(new[] { 1, 2 }), out int[,] _));
    }
}
