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

    private static Aval Rows(params object[] cells)
    {
        var data = new Aval(DT.Aval, new[] { cells.Length / 3, 3 });
        for (int i = 0; i < cells.Length; i++)
            data.UnPick(i, SqliteTests.Args(cells[i]).Pick(0));
        return data;
    }

    [MySqlFact]
    public void TableFilledWithParametersComesBackAsMatrixAndRollbackUndoes()
    {
        string db = Open();
        My(db, "Exec", "CREATE TEMPORARY TABLE item (id INT, name VARCHAR(20), price DOUBLE)");
        My(db, "ExecInsertQuery", "item", "id,name,price", Rows(1, "pen's", 1.5, 2, "ink", 20.25));

        My(db, "BeginTransaction");
        My(db, "ExecInsertQuery", "item", "id,name,price", Rows(3, "cap", 3.0));
        Assert.Equal(1, My(db, "InTransaction").GetInt());
        My(db, "RollbackTransaction");

        var rows = My(db, "ExecSelect&Get", "SELECT id, name, price FROM item ORDER BY id");
        Assert.Equal(new[] { 2, 3 }, rows.Shape);
        Assert.Equal(2, rows.Pick(3).GetInt());
        Assert.Equal("pen's", rows.Pick(1).GetString());
        Assert.Equal(20.25, rows.Pick(5).GetDouble());

        My(db, "Close");
        Assert.Throws<DomainError>(() => My(db, "GetConnectionState"));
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
