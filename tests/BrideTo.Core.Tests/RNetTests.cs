/*
 * Tests ⎕RNET by calling Quad.RNET directly on a new interpreter, each call passing a vector whose
 * first item names the action. InitR runs first in each test, and later calls rely on the R
 * symbols that earlier calls set. The attribute skips a test when the R library is missing, unless
 * CI is "true".
 */
using AlbeTix.Common;
using BrideTo.Data;

namespace BrideTo.Core.Tests;

/// <summary>Runs where R is installed (Debian's r-base-core; .ci/run installs it); under CI=true it always runs.</summary>
public sealed class RFactAttribute : FactAttribute
{
    internal const string RHome = "/usr/lib/R";

    public RFactAttribute()
    {
        // Skips only when both hold; under CI=true the test runs and fails if R is absent.
        if (!File.Exists(Path.Combine(RHome, "lib", "libR.so")) && Environment.GetEnvironmentVariable("CI") != "true")
            Skip = "R (r-base-core) is not installed";
    }
}

/// <summary>⎕RNET: values go into R, R computes, and the results come back.</summary>
public class RNetTests
{
    /// <summary>
    /// Strings become character vectors and Aval items are kept as they are; any other object fails
    /// the string cast.
    /// </summary>
    private static Aval V(params object[] items) => new(items.Select(o => o as Aval ?? Aval.MakeChars((string)o)).ToArray());

    [RFact]
    public void RComputesOnValuesSetFromAplAndGivesVectorsAndErrorsBack()
    {
        var apl = new Apl((IServiceLocator)null);
        Quad.RNET(apl, null, V("InitR", RFactAttribute.RHome));
        Quad.RNET(apl, null, V("SetSymbol", "v", new Aval(new[] { 1, 2, 3, 4 })));
        Quad.RNET(apl, null, V("Evaluate", "w <- cumsum(v) * 1.5"));
        // cumsum of 1 2 3 4 is 1 3 6 10, and times 1.5 gives 1.5 4.5 9 15.
        Assert.Equal([1.5, 4.5, 9, 15], Quad.RNET(apl, null, V("GetSymbol", "w")).DoubleValues);

        var table = new Aval(DT.Aval, 3, 3);
        object[] cells = ["", "n", "s", "r1", 1.5, "x", "r2", 2.25, "yz"];
        // Fills the 3×3 table row by row: header row "" n s, then r1 1.5 x and r2 2.25 yz.
        for (int i = 0; i < cells.Length; i++) table.UnPick(i, cells[i] is string s ? Aval.MakeChars(s) : new Aval((double)cells[i]));
        Quad.RNET(apl, null, V("CdfNm", "df", table, new Aval(true), new Aval(true), new Aval(false)));
        // The n column sums 1.5+2.25, giving 3.75.
        Assert.Equal(3.75, Quad.RNET(apl, null, V("GetSymbol", "sum(df$n)")).GetDouble());
        Assert.Equal("r2yz", Quad.RNET(apl, null, V("GetSymbol", "paste0(rownames(df)[2], df$s[2])")).Pick(0).GetString());
        Assert.Equal("ab", Quad.RNET(apl, null, V("GetSymbol", "paste0(\"a\", \"b\")")).Pick(0).GetString());
        Assert.Equal(2, Quad.RNET(apl, null, V("GetSymbol", "list(c('x', 'yz'))")).Pick(0).Nelm);

        // An error raised in R comes back as a DomainError whose message holds R's text.
        var error = Assert.Throws<DomainError>(() => Quad.RNET(apl, null, V("Evaluate", "stop('no such thing')")));
        Assert.Contains("no such thing", error.Message);
    }

    [RFact]
    public void ALogicalColumnWhoseNameRCannotTakeAfterDollarBecomesLogical()
    {
        var apl = new Apl((IServiceLocator)null);
        Quad.RNET(apl, null, V("InitR", RFactAttribute.RHome));
        Quad.RNET(apl, null, V("Cdf", "bf", new Aval(DT.Bool, 2, 1), new Aval(true), new Aval(false), new Aval(false), V("is ok")));
        Assert.Equal("logical", Quad.RNET(apl, null, V("GetSymbol", "class(bf[[1]])")).Pick(0).GetString());
    }
}
