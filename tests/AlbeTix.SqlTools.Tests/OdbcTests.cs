using System.Data.Odbc;
using AlbeTix.Common;
using BrideTo.Core;
using BrideTo.Data;

namespace AlbeTix.SqlTools.Tests;

/// <summary>Runs where unixODBC has the SQLite3 driver (.ci/run installs it); under CI=true it always runs.</summary>
public sealed class OdbcSqliteFactAttribute : FactAttribute
{
    private static readonly bool driverPresent = Probe();

    private static bool Probe()
    {
        try { using var c = new OdbcConnection("Driver=SQLite3;Database=:memory:"); c.Open(); return true; }
        catch (Exception) { return false; }
    }

    public OdbcSqliteFactAttribute()
    {
        if (!driverPresent && Environment.GetEnvironmentVariable("CI") != "true")
            Skip = "no SQLite3 ODBC driver (unixodbc + libsqliteodbc) installed";
    }
}

/// <summary>⎕ODBC through the plug-in SqlTools, DSN-less, against a temporary SQLite file.</summary>
public class OdbcTests : IDisposable
{
    private readonly Apl apl = new((IServiceLocator)null);
    private readonly SqlTools tools = new(null);
    private readonly string file = Path.Combine(Path.GetTempPath(), $"sqltools-odbc-{Guid.NewGuid():N}.db");

    public void Dispose() => File.Delete(file);

    private Aval Odbc(string left, params object[] right) => tools.ODBC(apl, Aval.MakeChars(left), SqliteTests.Args(right));

    private string Open()
    {
        string name = Guid.NewGuid().ToString("N");
        Odbc("#", "Create", name);
        Odbc(name, "Open", $"Driver=SQLite3;Database={file}");
        return name;
    }

    [OdbcSqliteFact]
    public void BadStatementReportsTheDriverError()
    {
        string db = Open();
        var e = Assert.Throws<AplError>(() => Odbc(db, "Exec", "SELEKT 1"));
        Assert.Contains("syntax error", e.Message);
        Odbc(db, "Close");
    }
}
