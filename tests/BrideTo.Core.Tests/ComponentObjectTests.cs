/*
 * Drives component objects through the ⎕ entry points of an interpreter built with no service
 * locator, checking results and the exception type each misuse raises. The left argument names an
 * instance, or # for the object's own actions. The right argument is a vector built by V, whose
 * first item is the action name. Objects named in one call stay available to later calls on the
 * same interpreter, so each test creates, uses and deletes them in order. The ⎕WSE and ⎕LOG tests
 * supply their own implementations of the service interfaces.
 */
using System.Reflection;
using AlbeTix.Common;
using AlbeTix.Core.Interfaces;
using AlbeTix.Logger;
using BrideTo.Data;
using Microsoft.Extensions.Logging;

namespace BrideTo.Core.Tests;

/// <summary>The component objects driven through their ⎕ functions: ⎕XML, ⎕PDIST, ⎕MATHNET, ⎕SKD, ⎕LOG and ⎕WSE.</summary>
public class ComponentObjectTests
{
    private static Apl NewApl() => new((IServiceLocator)null);

    private static Aval S(string s) => Aval.MakeChars(s);

    /// <summary>
    /// Turns each argument into an item: strings become character vectors, and ints, doubles and
    /// bools become scalars. Anything else must already be an Aval, or the cast throws.
    /// </summary>
    private static Aval V(params object[] items) => new(items.Select(o => o switch
    {
        string s => Aval.MakeChars(s),
        int i => new Aval(i),
        double d => new Aval(d),
        bool b => new Aval(b),
        _ => (Aval)o,
    }).ToArray());

    /// <summary>
    /// Reparses the returned text and prints the root without formatting, so comparisons ignore
    /// insignificant whitespace and any XML declaration.
    /// </summary>
    private static string Text(Aval xml) => System.Xml.Linq.XDocument.Parse(xml.GetString()).Root.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);

    [Fact]
    public void Xml_ParsedDocumentIsQueriedChangedAndWrittenBack()
    {
        var apl = NewApl();
        // A left name stores the action's result under that name for later actions: doc, then its
        // root, the b element and b's x attribute.
        Quad.XML(apl, S("doc"), V("DocParse", "<a><b x=\"1\">t</b></a>", false));
        Quad.XML(apl, S("root"), V("GetDocRoot", "doc"));
        Quad.XML(apl, S("b"), V("EltGet", "root", "b"));
        Quad.XML(apl, S("att"), V("EltGetAtt", "b", "x"));
        // With no left name the result is returned. Here it is the attribute's name and its value,
        // which comes back as the number 1.
        Aval nv = Quad.XML(apl, null, V("AttGetVal", "att"));
        Assert.Equal("x", nv.Pick(0).GetString());
        Assert.Equal(1, nv.Pick(1).GetInt());
        Quad.XML(apl, S("c"), V("EltCreate", "c"));
        Quad.XML(apl, S("y"), V("AttCreate", "y", 2.5));
        Quad.XML(apl, null, V("EltAdd", "c", "y"));
        // Adding c under root changes doc itself, as its later text shows.
        Quad.XML(apl, null, V("EltAdd", "root", "c"));
        Quad.XML(apl, S("found"), V("XPathSelectElt", "root", "c"));
        Assert.Equal("<c y=\"2.5\" />", Text(Quad.XML(apl, null, V("GetXmlText", "found"))));
        Assert.Equal("<a><b x=\"1\">t</b><c y=\"2.5\" /></a>", Text(Quad.XML(apl, null, V("GetXmlText", "doc"))));
        // Removes b from root, so the saved and reloaded doc2 holds only c.
        Quad.XML(apl, null, V("EltRemove", "root", "b", ""));
        // A unique temporary file, deleted right after it is loaded.
        string path = Path.Combine(Path.GetTempPath(), $"xml-{Guid.NewGuid():N}.xml");
        Quad.XML(apl, null, V("DocSave", "doc", path, true, false));
        Quad.XML(apl, S("doc2"), V("DocLoad", path, false));
        File.Delete(path);
        Assert.Equal("<a><c y=\"2.5\" /></a>", Text(Quad.XML(apl, null, V("GetXmlText", "doc2"))));
    }

    [Fact]
    public void Xml_JsonConvertsBothWays()
    {
        var apl = NewApl();
        string json = Quad.XML(apl, null, V("XmlToJson", "<a><b>1</b></a>")).GetString();
        // The element text 1 becomes a JSON string, not a number, and converting back gives the
        // original XML text.
        Assert.Equal("{\"a\":{\"b\":\"1\"}}", json);
        Assert.Equal("<a><b>1</b></a>", Quad.XML(apl, null, V("JsonToXml", json)).GetString());
    }

    [Fact]
    public void Xml_ErrorsForUnknownActionMissingKeyAndBadText()
    {
        var apl = NewApl();
        // An unknown action is a DomainError and an unknown key a ValueError. Malformed XML is an
        // ArgumentError, and DocParse missing its last argument is a LengthError.
        Assert.Throws<DomainError>(() => Quad.XML(apl, null, V("NoSuchAction", "x")));
        Assert.Throws<ValueError>(() => Quad.XML(apl, null, V("GetXmlText", "nothere")));
        Assert.Throws<ArgumentError>(() => Quad.XML(apl, S("d"), V("DocParse", "<a>", false)));
        Assert.Throws<LengthError>(() => Quad.XML(apl, S("d"), V("DocParse", "<a/>")));
    }

    [Fact]
    public void PDist_InstanceGivesDensityCumDistAndSeededSamples()
    {
        var apl = NewApl();
        // New, under #, creates n1 from a random source name, seed text, distribution name and
        // parameters, and returns the instance name.
        Assert.Equal("n1", Quad.PDIST(apl, S("#"), V("New", "n1", "MersenneTwister", "42", "Normal", 0.0, 1.0)).GetString());
        // For a standard normal, the cumulative distribution at 0 is 0.5 and the density at 0 is
        // 1/√(2π), both checked to 12 places.
        Assert.Equal(0.5, Quad.PDIST(apl, S("n1"), V("CumDist", 0.0)).GetDouble(), 12);
        Assert.Throws<LengthError>(() => Quad.PDIST(apl, S("n1"), S("CumDist")));   // no argument
        Assert.Equal(1 / Math.Sqrt(2 * Math.PI), Quad.PDIST(apl, S("n1"), V("Density", 0.0)).GetDouble(), 12);
        double[] a = Quad.PDIST(apl, S("n1"), V("Samples", 3)).AsDouble();
        // Create with the same name, source and seed replaces n1, so it repeats the first three
        // samples and the count stays at 1.
        Quad.PDIST(apl, S("#"), V("Create", "n1", "MersenneTwister", "42", "Normal", 0.0, 1.0));
        Assert.Equal(a, Quad.PDIST(apl, S("n1"), V("Samples", 3)).AsDouble());
        Assert.Equal(1, Quad.PDIST(apl, S("#"), S("Count")).GetInt());
        Quad.PDIST(apl, S("#"), V("Delete", "n1"));
        Assert.Equal(0, Quad.PDIST(apl, S("#"), S("Count")).GetInt());
    }

    [Fact]
    public void PDist_DirichletDensityTakesVectorWhoseSumRoundsBelowOne()
    {
        var apl = NewApl();
        // Dirichlet takes all its parameters as one vector.
        Quad.PDIST(apl, S("#"), V("New", "d1", "MersenneTwister", "42", "Dirichlet", new Aval(new[] { 2.0, 3, 4 })));
        var xs = new Aval(new[] { 0.7, 0.2, 0.1 });   // adds to 0.9999999999999999
        // 0.7 0.2 0.1 sums to just under 1 in floating point, yet the density must still be
        // positive and its log finite.
        Assert.True(Quad.PDIST(apl, S("d1"), V("Density", xs)).GetDouble() > 0);
        Assert.True(double.IsFinite(Quad.PDIST(apl, S("d1"), V("DensityLn", xs)).GetDouble()));
    }

    [Fact]
    public void PDist_ErrorsForUnknownActionInstanceAndParameters()
    {
        var apl = NewApl();
        Assert.Throws<DomainError>(() => Quad.PDIST(apl, S("#"), S("Bogus")));
        Assert.Throws<DomainError>(() => Quad.PDIST(apl, S("nobody"), V("CumDist", 0.0)));
        // A negative second Normal parameter and an unknown random source are both refused with
        // DomainError, like an unknown action or instance.
        Assert.Throws<DomainError>(() => Quad.PDIST(apl, S("#"), V("New", "bad", "MersenneTwister", "42", "Normal", 0.0, -1.0)));
        Assert.Throws<DomainError>(() => Quad.PDIST(apl, S("#"), V("New", "bad", "NoSource", "42", "Normal", 0.0, 1.0)));
    }

    [Fact]
    public void MathNet_InverseDeterminantAndSolve()
    {
        var apl = NewApl();
        var m = new Aval(DT.Double, [2, 2], new[] { 4.0, 7, 2, 6 });
        // The matrix 4 7 / 2 6 has determinant 4×6−7×2 = 10 and inverse 0.6 −0.7 / −0.2 0.4.
        // Results are rounded to 9 places before comparing.
        Assert.Equal(10, Quad.MATHNET(apl, null, V("Determinant", m)).GetDouble(), 9);
        Aval inv = Quad.MATHNET(apl, null, V("Inverse", m));
        Assert.Equal(new[] { 2, 2 }, inv.Shape);
        Assert.Equal(new[] { 0.6, -0.7, -0.2, 0.4 }, inv.AsDouble().Select(x => Math.Round(x, 9)));
        // Solve takes the matrix and the right side as one nested pair; 1 2 gives 0.6−1.4 = −0.8
        // and −0.2+0.8 = 0.6.
        Aval x = Quad.MATHNET(apl, null, V("Solve", V(m, new Aval(new[] { 1.0, 2 }))));
        Assert.Equal(new[] { -0.8, 0.6 }, x.AsDouble().Select(v => Math.Round(v, 9)));
    }

    [Fact]
    public void MathNet_ErrorsForSingularUnknownAndNonSquare()
    {
        var apl = NewApl();
        // 1 2 / 2 4 is singular, since 1×4−2×2 = 0, so Inverse raises DomainError. A determinant
        // of a vector raises LengthError.
        Assert.Throws<DomainError>(() => Quad.MATHNET(apl, null, V("Inverse", new Aval(DT.Double, [2, 2], new[] { 1.0, 2, 2, 4 }))));
        Assert.Throws<DomainError>(() => Quad.MATHNET(apl, null, V("SVD", new Aval(1.0))));
        Assert.Throws<LengthError>(() => Quad.MATHNET(apl, null, V("Determinant", new Aval(new[] { 1.0, 2 }))));
    }

    [Fact]
    public void Skd_InstanceStoresLooksUpAndRemovesValues()
    {
        var apl = NewApl();
        Quad.SKD(apl, S("d1"), S("Create"));
        // An empty instance's ToArray is still a two-column matrix, with zero rows.
        Assert.Equal([0, 2], Quad.SKD(apl, S("d1"), S("ToArray")).Shape);   // an empty instance is 0 by 2
        Quad.SKD(apl, S("d1"), V("Add", "k", new Aval(new[] { 1, 2 })));
        // TryAdd gives 1 for a new key and 0 for one already present, so only two entries exist
        // afterward.
        Assert.Equal(1, Quad.SKD(apl, S("d1"), V("TryAdd", "j", 3)).GetInt());
        Assert.Equal(0, Quad.SKD(apl, S("d1"), V("TryAdd", "j", 4)).GetInt());
        Assert.Equal(2, Quad.SKD(apl, S("d1"), S("Count")).GetInt());
        Assert.Equal(1, Quad.SKD(apl, S("d1"), V("ContainsKey", "k")).GetInt());
        // Item 1 of the returned entry is its value, here k's 1 2.
        Assert.Equal(new[] { 1, 2 }, Quad.SKD(apl, S("d1"), V("ElementAt", 1)).Pick(1).IntValues);
        Quad.SKD(apl, S("d1"), V("Remove", "k"));
        Assert.Equal(0, Quad.SKD(apl, S("d1"), V("ContainsKey", "k")).GetInt());
        // SKDSELF makes d1 the default, so calls with no left argument act on it. After the Remove
        // it holds only j.
        Quad.SKDSELF(apl, S("d1"));
        Assert.Equal(1, Quad.SKD(apl, null, S("Count")).GetInt());
        Assert.Contains("TryGetValues", Quad.SKD(apl, null, S("Actions")).AvalValues.Select(x => x.GetString()));
        Assert.Equal(1, Quad.SKD(apl, S("d1"), S("Delete")).GetInt());
    }

    [Fact]
    public void Skd_ErrorsForUnknownActionInstanceAndDuplicateKey()
    {
        var apl = NewApl();
        Assert.Throws<DomainError>(() => Quad.SKD(apl, S("#"), S("Bogus")));
        Assert.Throws<DomainError>(() => Quad.SKD(apl, S("nobody"), S("Count")));
        Quad.SKD(apl, S("d2"), S("Create"));
        Quad.SKD(apl, S("d2"), V("Add", "k", 1));
        Assert.Throws<DomainError>(() => Quad.SKD(apl, S("d2"), V("Add", "k", 2)));
        Assert.Throws<LengthError>(() => Quad.SKD(apl, S("d2"), S("Remove")));   // an action without its key
        // In a fresh interpreter no default instance is set, so a call with no left argument
        // raises ValenceError.
        Assert.Throws<ValenceError>(() => Quad.SKD(apl, null, S("Count")));
    }

    /// <summary>A ⎕WSE manager that holds no instances.</summary>
    public class NoInstances : DispatchProxy
    {
        /// <summary>
        /// Answers GetInstances with an empty string array and every other interface call with
        /// null.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args) => method.Name == nameof(IWseManager.GetInstances) ? Array.Empty<string>() : null;
    }

    [Fact]
    public void Wse_InstancesWithNoneIsAnEmptyListOfNames()
    {
        var apl = NewApl();
        Aval r = new WSE.WseObject(DispatchProxy.Create<IWseManager, NoInstances>(), apl).QuadWSE("", S("#"), S("Instances"));
        Assert.Equal([0], r.Shape);
        // Even with no instances, the result is an empty vector that is nested.
        Assert.True(r.IsNested);                                         // its prototype is an empty name
    }

    /// <summary>
    /// Acts as both the logger service and the logger. LogOpen records the path it builds from the
    /// folder, application name and file name, and Log keeps each formatted message in Lines.
    /// </summary>
    private sealed class TestLog : ILoggerService, ILogger
    {
        public List<string> Lines = [];
        public string Opened;

        public ILogger LogOpen(string applicationName, string logFilePath, string logFilename, out string outLogFilename)
        {
            Opened = outLogFilename = Path.Combine(logFilePath, applicationName, logFilename);
            return this;
        }

        public ILogger CreateEventLogger(string applicationName, int catID) => this;
        public IDisposable BeginScope<TState>(TState state) => null;
        public bool IsEnabled(LogLevel logLevel) => true;
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) => Lines.Add(formatter(state, exception));
    }

    [Fact]
    public void Log_WritesRowsReportsFileAndConfigures()
    {
        var apl = NewApl();
        var log = new TestLog();
        apl.LoggerService = log;
        // A 2-by-3 character matrix logged with no left argument gives one message. It ends with
        // the rows, blanks trimmed, separated by carriage returns.
        Assert.Null(Quad.LOG(apl, null, new Aval(DT.Char, [2, 3], "ab cd ".ToCharArray())));
        Assert.EndsWith("###\rab\rcd", Assert.Single(log.Lines));
        // A ? left argument returns the name of the opened log file.
        Assert.Equal(log.Opened, Quad.LOG(apl, S("?"), S("")).GetString());
        // Setting a config property returns its previous value, and the next call reads back
        // x.log.
        Assert.Equal(".Log\\Debug\\Debug-*.log", Quad.LOG(apl, S("config"), V("LogFileName", "x.log")).GetString());
        Assert.Equal("x.log", Quad.LOG(apl, S("Config"), S("LogFileName")).GetString());
        // A nested left argument whose first item is an Append option vector reopens the log under
        // x.log and returns that file's name.
        string file = Quad.LOG(apl, V(V("Append", 1, 0), Aval.Const(MC.MCZERO)), S("e")).GetString();
        Assert.EndsWith("x.log", log.Opened);
        Assert.Equal(log.Opened, file);
        Assert.EndsWith("###\re", log.Lines[^1]);
        // Both an unknown config property and an unknown left keyword raise DomainError.
        Assert.Throws<DomainError>(() => Quad.LOG(apl, S("config"), S("NoSuchProp")));
        Assert.Throws<DomainError>(() => Quad.LOG(apl, S("bogus"), S("x")));
    }
}
