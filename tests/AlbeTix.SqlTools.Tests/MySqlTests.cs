using AlbeTix.Common;
using BrideTo.Core;
using BrideTo.Data;

namespace AlbeTix.SqlTools.Tests;

/// <summary>Runs only where BRIDETO_TEST_MYSQL names a server (.ci/run starts one); under CI=true it always runs.</summary>
public sealed class MySqlFactAttribute : FactAttribute
{
    public MySqlFactAttribute()
    {
        if (MySqlTests.ConnectionString is null && Environment.GetEnvironmentVariable("CI") != "true")
            Skip = "BRIDETO_TEST_MYSQL is not set: no MariaDB server to test against";
    }
}

/// <summary>⎕SQLMY through the plug-in SqlTools against the MariaDB server that .ci/run starts on loopback.</summary>
public class MySqlTests
{
    internal static readonly string ConnectionString = Environment.GetEnvironmentVariable("BRIDETO_TEST_MYSQL");
    private readonly Apl apl = new((IServiceLocator)null);
    private readonly SqlTools tools = new(null);

    private Aval My(string left, params object[] right) => tools.SQLMY(apl, Aval.MakeChars(left), SqliteTests.Args(right));

    private string Open()
    {
        Assert.False(ConnectionString is null, "BRIDETO_TEST_MYSQL is not set");
        string name = Guid.NewGuid().ToString("N");
        My("#", "Create", name);
        My(name, "Open", ConnectionString);
        return name;
    }

    [MySqlFact]
    public void ErrorsReportTheServerMessage()
    {
        string db = Open();
        var e = Assert.Throws<AplError>(() => My(db, "Exec", "SELEKT 1"));
        Assert.Contains("SQL syntax", e.Message);
        My(db, "Close");

        My("#", "Create", db);
        var bad = Assert.Throws<DomainError>(() => My(db, "Open", ConnectionString + ";Pwd=wrong"));
        Assert.Contains("Access denied", bad.Message);
        My(db, "Delete");
    }
}
