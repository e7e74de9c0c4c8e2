using AlbeTix.Common;
using BrideTo.Core;
using BrideTo.Data;

namespace AlbeTix.SqlTools.Tests;

/// <summary>⎕SQLITE through the plug-in SqlTools against a temporary database file.</summary>
public class SqliteTests : IDisposable
{
    private readonly Apl apl = new((IServiceLocator)null);
    private readonly SqlTools tools = new(null);
    private readonly string file = Path.Combine(Path.GetTempPath(), $"sqltools-{Guid.NewGuid():N}.db");

    public void Dispose() => File.Delete(file);

    // A nested vector: the action, then its arguments (text, numbers or arrays as given).
    internal static Aval Args(params object[] items)
    {
        var v = new Aval(DT.Aval, new[] { items.Length });
        for (int i = 0; i < items.Length; i++)
            v.UnPick(i, items[i] switch { string s => Aval.MakeChars(s), int n => new Aval(n), double d => new Aval(d), _ => (Aval)items[i] });
        return v;
    }

    private Aval Sqlite(string left, params object[] right) => tools.SQLITE(apl, Aval.MakeChars(left), Args(right));

    private string Open()
    {
        string name = Guid.NewGuid().ToString("N");
        Assert.Equal(name, Sqlite("#", "Create", name).GetString());
        Sqlite(name, "Open", $"Data Source={file}");
        return name;
    }

    [Fact]
    public void TableFilledWithParametersComesBackAsMatrix()
    {
        string db = Open();
        Sqlite(db, "Exec", "CREATE TABLE item (id INTEGER, name TEXT, price REAL)");
        var data = new Aval(DT.Aval, new[] { 2, 3 });
        object[] cells = { 1, "pen's", 1.5, 2, "ink", 20.25 };   // a quote goes through as a parameter value
        for (int i = 0; i < cells.Length; i++)
            data.UnPick(i, Args(cells[i]).Pick(0));
        Sqlite(db, "ExecInsert", "item", "id,name,price", data);

        var rows = Sqlite(db, "ExecSelect&Get", "SELECT id, name, price FROM item ORDER BY id");
        Assert.Equal(new[] { 2, 3 }, rows.Shape);
        Assert.Equal("2", rows.Pick(3).GetString());
        Assert.Equal("pen's", rows.Pick(1).GetString());
        Assert.Equal(20.25, rows.Pick(5).GetDouble());

        Sqlite(db, "Close");
        Assert.Throws<DomainError>(() => Sqlite(db, "GetConnectionState"));
    }

    [Fact]
    public void BadStatementReportsTheProviderError()
    {
        string db = Open();
        var e = Assert.Throws<AplError>(() => Sqlite(db, "Exec", "SELEKT 1"));
        Assert.Contains("syntax error", e.Message);
        Sqlite(db, "Close");
    }
}
