using System.Data.Odbc;
using AlbeTix.Common;
using AlbeTix.Common.Modularity;

namespace BrideTo.Core.Tests;

/// <summary>Runs only where BRIDETO_TEST_MYSQL names a MariaDB server (.ci/run starts one); under CI=true it always runs.</summary>
public sealed class MariaDbFactAttribute : FactAttribute
{
    public MariaDbFactAttribute()
    {
        if (SqlTests.MariaDb is null && Environment.GetEnvironmentVariable("CI") != "true")
            Skip = "BRIDETO_TEST_MYSQL is not set: no MariaDB server to test against";
    }
}

/// <summary>Runs where unixODBC has the SQLite3 driver (.ci/run installs it); under CI=true it always runs.</summary>
public sealed class OdbcDriverFactAttribute : FactAttribute
{
    private static readonly bool driverPresent = Probe();

    private static bool Probe()
    {
        try { using var c = new OdbcConnection("Driver=SQLite3;Database=:memory:"); c.Open(); return true; }
        catch (Exception) { return false; }
    }

    public OdbcDriverFactAttribute()
    {
        if (!driverPresent && Environment.GetEnvironmentVariable("CI") != "true")
            Skip = "no SQLite3 ODBC driver (unixodbc + libsqliteodbc) installed";
    }
}

/// <summary>⎕SQLITE, ⎕SQLMY, ⎕ODBC and ⎕SQL run as session lines; SQLite works on a temporary file.</summary>
public class SqlTests : IDisposable
{
    internal static readonly string MariaDb = Environment.GetEnvironmentVariable("BRIDETO_TEST_MYSQL");

    readonly string _file = Path.Combine(Path.GetTempPath(), $"aplsql-{Guid.NewGuid():N}.db");
    // Instance names are global to the process: each test takes its own.
    readonly string _name = "n" + Guid.NewGuid().ToString("N");

    public void Dispose() => File.Delete(_file);

    /// <summary>Runs the lines, '@' standing for the instance name and '$' for the database file; gives each output.</summary>
    private List<string> Run(params string[] lines)
    {
        ServiceLocator.SetInstance(new NoServices());
        var session = new SessToApl(new Apl((IServiceLocator)null));
        var output = new List<string>();
        session.OnOutput += (task, items) => output.AddRange(items.Select(o => o.Text));
        foreach (string line in lines)
            session.Exec(line.Replace("@", _name).Replace("$", _file));
        return output;
    }

    /// <summary>
    /// A table created, filled through parameters (a quote goes through as a value), one insert rolled back and one
    /// committed, queried back as a matrix with a substituted value, a row found by a substituted value that holds a quote,
    /// a query of no row as a 0-row matrix, then a bad statement and a closed instance.
    /// </summary>
    private void TableRoundTrip(string quad, string connection, string syntaxError)
    {
        List<string> output = Run($"'#' {quad} 'Create' '@'", $"'@' {quad} 'Open' '{connection}'",
            $"x←'@' {quad} 'Exec' 'CREATE TEMPORARY TABLE t (id INT, name VARCHAR(20), price DOUBLE)'",
            $"'@' {quad} 'ExecInsertQuery' 't' 'id,name,price' (2 3⍴1 'pen''s' 1.5 2 'ink' 20.25)",
            $"'@' {quad} 'BeginTransaction'", $"'@' {quad} 'ExecInsertQuery' 't' 'id,name,price' (3 'cap' 3)",
            $"'@' {quad} 'InTransaction'", $"'@' {quad} 'RollbackTransaction'",
            $"'@' {quad} 'BeginTransaction'", $"'@' {quad} 'ExecInsertQuery' 't' 'id,name,price' (4 'box' 4.5)",
            $"'@' {quad} 'CommitTransaction'",
            $"x←'@' {quad} 'ExecSelect&Get' 'SELECT id, name, price FROM t WHERE price > {{0}} ORDER BY id' 1",
            "⍴x", "⍕x[;1]", "∊x[;2]", "x[;3]", $"∊'@' {quad} 'ExecSelect&Get' 'SELECT id FROM t WHERE name = \"{{0}}\"' 'pen''s'",
            $"⍴'@' {quad} 'ExecSelect&Get' 'SELECT id, name FROM t WHERE id > {{0}}' 9",
            $"'@' {quad} 'Exec' 'SELEC bad'", $"'@' {quad} 'Close'", $"'@' {quad} 'Exec' 'SELECT 1'");
        Assert.Equal([_name, "1", "3 3", "1 2 4", "pen'sinkbox", "1.5 20.25 4.5", "1", "0 2"], output[..8]);
        Assert.Contains(syntaxError, output[8]);
        Assert.StartsWith("DOMAIN ERROR", output[9]);
        Assert.Equal(10, output.Count);
    }

    [Fact]
    public void Sqlite_TableFilledWithParameters_IsQueriedBackAsAnArray() =>
        TableRoundTrip("⎕SQLITE", "Data Source=$", "near \"SELEC\": syntax error");

    [MariaDbFact]
    public void MariaDb_TableFilledWithParameters_IsQueriedBackAsAnArray() =>
        TableRoundTrip("⎕SQLMY", MariaDb, "error in your SQL syntax");

    [OdbcDriverFact]
    public void Odbc_TableFilledWithParameters_IsQueriedBackAsAnArray() =>
        TableRoundTrip("⎕ODBC", "Driver=SQLite3;Database=$", "[SQLite]near \"SELEC\": syntax error");

    [Fact]
    public void Sqlite_HelpTextShowsOneEntryALine()
    {
        // Help text built with this system's line ends shows each entry on its own line, not shifted right by the one before.
        string[] lines = Run("⎕SQLITE '?'")[0].Split('\r');
        Assert.True(lines.Length > 10);
        Assert.All(lines, l => Assert.True(l.Length - l.TrimStart().Length < 30, l));
    }

    [Fact]
    public void Sqlite_ResultSetIsPagedByItsIdUntilItIsUsedUp()
    {
        List<string> output = Run("'#' ⎕SQLITE 'Create' '@'", "'@' ⎕SQLITE 'Open' 'Data Source=$'",
            "x←'@' ⎕SQLITE 'Exec' 'CREATE TABLE t (id INT, name TEXT)'", "'@' ⎕SQLITE 'ExecInsert' 't' '' (3 2⍴1 'a' 2 'b' 3 'c')",
            "r←'@' ⎕SQLITE 'ExecSelect' 'SELECT name FROM t ORDER BY id'", "∊'@' ⎕SQLITE 'GetRecord' r",
            "∊'@' ⎕SQLITE 'GetRecords' r 1", "∊'@' ⎕SQLITE 'GetRecords' r 5", "'@' ⎕SQLITE 'GetRecord' r", "'@' ⎕SQLITE 'Close'");
        Assert.Equal([_name, "a", "b", "c"], output[..4]);
        Assert.StartsWith("DOMAIN ERROR: Invalid Record Set Id: ", output[4]);
    }

    [MariaDbFact]
    public void MariaDb_StoredProcedureGivesItsOutputParameters()
    {
        List<string> output = Run("'#' ⎕SQLMY 'Create' '@'", $"'@' ⎕SQLMY 'Open' '{MariaDb}'",
            "x←'@' ⎕SQLMY 'Exec' 'DROP PROCEDURE IF EXISTS addone'",
            "x←'@' ⎕SQLMY 'Exec' 'CREATE PROCEDURE addone(IN a INT, OUT b INT) BEGIN SET b = a + 1; END'",
            "'@' ⎕SQLMY 'ExecStoredProc' 'addone' 'a,b' (,41)",
            "x←'@' ⎕SQLMY 'Exec' 'DROP PROCEDURE IF EXISTS join2'",
            "x←'@' ⎕SQLMY 'Exec' 'CREATE PROCEDURE join2(INOUT v INT, IN k INT) BEGIN SET v = v * 10 + k; END'",
            "'@' ⎕SQLMY 'ExecStoredProc' 'join2' 'v,k' (2 7)", "'@' ⎕SQLMY 'Close'");
        Assert.Equal([_name, " b 42", " v 27"], output);
    }

    [MariaDbFact]
    public void MariaDb_InsertedDateTimeKeepsItsTimeOfDay()
    {
        List<string> output = Run("'#' ⎕SQLMY 'Create' '@'", $"'@' ⎕SQLMY 'Open' '{MariaDb}'",
            "x←'@' ⎕SQLMY 'Exec' 'CREATE TEMPORARY TABLE d (at DATETIME)'",
            "'@' ⎕SQLMY 'ExecInsertQuery' 'd' 'at' (,⊂'2020-01-02 13:45:00')",
            "∊'@' ⎕SQLMY 'ExecSelect&Get' 'SELECT DATE_FORMAT(at, ''%Y-%m-%d %H:%i'') FROM d'", "'@' ⎕SQLMY 'Close'");
        Assert.Equal([_name, "2020-01-02 13:45"], output);
    }

    [MariaDbFact]
    public void MariaDb_InsertFillsFloatBoolAndTimeColumns()
    {
        List<string> output = Run("'#' ⎕SQLMY 'Create' '@'", $"'@' ⎕SQLMY 'Open' '{MariaDb}'",
            "x←'@' ⎕SQLMY 'Exec' 'CREATE TEMPORARY TABLE f (r FLOAT, b TINYINT(1), t TIME)'",
            "'@' ⎕SQLMY 'ExecInsertQuery' 'f' 'r,b,t' (1 3⍴2.5 1 '13:45:00')",
            "⍕'@' ⎕SQLMY 'ExecSelect&Get' 'SELECT r, b, TIME_FORMAT(t, ''%H:%i'') FROM f'", "'@' ⎕SQLMY 'Close'");
        Assert.Equal([_name, " 2.5 1 13:45"], output);
    }

    [Theory]
    [InlineData("No connection exists", "'@' ⎕SQLITE 'Exec' 'SELECT 1'")]
    [InlineData("DOMAIN ERROR: Check connection string: unable to open database file", "'@' ⎕SQLITE 'Open' 'Data Source=/none/x.db'")]
    [InlineData("DOMAIN ERROR: ⎕SQLITE: COUNT action applies only to the ⎕SQLITE Object", "'@' ⎕SQLITE 'Count'")]
    [InlineData("DOMAIN ERROR: ⎕SQLite: SqliteInstance: @ already exists", "'#' ⎕SQLITE 'New' '@'")]
    [InlineData("VALENCE ERROR: No ⎕SQLITE left argument and ⎕SqliteSelf is empty", "⎕SQLITE 'GetConnectionState'")]
    [InlineData("Open", "'@' ⎕SQLITE 'Open' 'Data Source=$'", "⎕SQLITESELF←'@'", "⎕SQLITE 'GetConnectionState'")]
    [InlineData("Stored procedures are not supported by Sqlite.", "'@' ⎕SQLITE 'ExecStoredProc' 'p' 'a' 1")]
    [InlineData("RANK ERROR: ⎕SQLITE: Insert APL data", "'@' ⎕SQLITE 'Open' 'Data Source=$'", "'@' ⎕SQLITE 'ExecInsert' 't' 'id' (1 1⍴⊂1 2)")]
    [InlineData("⎕SQLite action name: FOO not recognized", "'@' ⎕SQLITE 'Foo'")]
    // ⎕SQL (SQL Server) reads the connection string without a server
    [InlineData("DOMAIN ERROR: Check connection string: Format of the initialization string", "'#' ⎕SQL 'Create' '@'", "'@' ⎕SQL 'Open' 'nonsense'")]
    public void Sql_ReportsAWrongCallOrAFailingConnection(string expected, params string[] lines)
    {
        List<string> output = Run(["'#' ⎕SQLITE 'Create' '@'", .. lines, "'@' ⎕SQLITE 'Delete'"]);
        Assert.StartsWith(expected.Replace("@", _name), output[^1]);
    }
}
