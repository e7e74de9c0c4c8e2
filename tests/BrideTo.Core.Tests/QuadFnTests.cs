using AlbeTix.Common;
using AlbeTix.Common.Fakes;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;

namespace BrideTo.Core.Tests;

/// <summary>The ⎕ functions that take arguments, reached by name through SessToApl, by the valence their handler serves.</summary>
public class QuadFnTests
{
    /// <summary>Runs the line; gives x as numbers, or the first line of the session output when there is one.</summary>
    private static string Run(string line)
    {
        ServiceLocator.SetInstance(new NoServices());
        var session = new SessToApl(new Apl((IServiceLocator)null));
        var output = new List<string>();
        session.OnOutput += (task, items) => output.AddRange(items.Select(o => o.Text));
        session.Exec(line);
        return output.Count > 0 ? output[0].Split('\r')[0] : string.Join(" ", session.GetVar("x").AsInt());
    }

    [Theory]
    [InlineData("x←⎕UCS 'AB'", "65 66")]              // monadic use of a handler serving both valences
    [InlineData("x←⎕UCS ⎕UCS 65 9075", "65 9075")]     // code points to 4-byte text and back
    [InlineData("x←⎕UCS 'UCS-4BE' ⎕UCS ('X-AV-UCS' 'UCS-4BE') ⎕UCS 'a⍳'", "97 9075")]   // bytes back to the code points they hold
    [InlineData("x←⎕UCS ⍬ ⎕UCS 'ab'", "97 98")]        // one-byte text is one code point a character
    [InlineData("x←⎕UCS 'UTF-16' ⎕UCS ('X-AV-UCS' 'UTF-16BE') ⎕UCS (⎕UCS 65279),'a⍳'", "97 9075")]   // a mark in the other byte order
    [InlineData("x←⎕UCS 'UTF-32' ⎕UCS ('X-AV-UCS' 'UTF-32BE') ⎕UCS (⎕UCS 65279),'a⍳'", "97 9075")]
    [InlineData("x←⍴'UTF-32' ⎕UCS ''", "0")]
    [InlineData("x←⎕UCS 8 1 ⎕UTF 'a'", "239 187 191 97")]  // the byte order mark asked for
    [InlineData("x←'abcb' ⎕SS 'b'", "0 1 0 1")]       // dyadic only
    [InlineData("x←⎕SSLEN '/ab/c/'", "2 1 0")]        // monadic only
    [InlineData("x←⍴2 ⎕REPL[1] 'ab'", "4")]           // axis form
    [InlineData("x←⎕SS 'b'", "VALENCE ERROR")]
    [InlineData("x←'a' ⎕SSLEN 'abc'", "VALENCE ERROR")]
    [InlineData("x←⎕REPL[1] 'ab'", "VALENCE ERROR")]
    [InlineData("⎕FAPPEND 1", "VALENCE ERROR")]           // the file functions that need a left argument
    [InlineData("⎕NERASE ¯1", "VALENCE ERROR")]
    [InlineData("⎕RJUST 'ab  '", "  ab")]            // the names installed later: ⎕RJUST monadic only,
    [InlineData("x←⍴⎕WP", "0 2")]                     // ⎕WP, ⎕WATCHPOINTS' value,
    [InlineData("⎕XSO←'abc' ⋄ x←⍴⎕XSO", "3")]         // ⎕XSO set and read
    [InlineData("1 ⎕EDITEVENTS 'EditEnded' 'fn' ⋄ x←⍴⎕EDITINFO 'GetSubs'", "1 3")]  // nested and one-byte char arguments
    [InlineData("x←⍴⎕EDITINFO 'GetSubs' 'EditEnded'", "0 3")]
    [InlineData("⎕EMBRCS 'SRTF' 'r' 'f' 0 ⋄ x←⍴⎕EMBRCS '?'", "4 62")]
    [InlineData("x←(⍴⎕NFE 'Properties'),⎕NFE 'Exists' '.' 1", "5 1")]
    [InlineData("x←⍴⎕CWSUB", "VALUE ERROR")]            // a niladic one that gives no value
    [InlineData("x←⍴↑2⊃⎕EVAL '1 (0⍴(2 3)(4 5)) 4'", "2")]  // an empty nested group keeps its first item as prototype
    [InlineData("x←(⍴⍬ ⎕SSCOMPRESS ''),⍴1 ⎕SSDROP ''", "0 0")]  // an empty text has no fields to keep or drop
    [InlineData("x←⍴3 ⎕SSTAKE ''", "0")]                // nor fields to take
    [InlineData("V←'' ⋄ 'V[1]' ⎕SSASSIGN '/x'", "INDEX ERROR")]  // nor an item 1 to replace
    [InlineData("'Q[1]' ⎕SSASSIGN '/x'", "VALUE ERROR")]  // a name with no value
    [InlineData("x←⍴'' ⎕DEB 'a  b'", "4")]            // an empty left argument names no char to squeeze
    [InlineData("x←⍴⎕DEB 2 4⍴'  ab  cd'", "2 2")]     // every leading blank column goes, as in a vector
    [InlineData("x←⍴162 ⎕DR 164 ⎕DR 2 3⍴'ab⍳def'", "6")]  // every row of a matrix goes into the string
    [InlineData("x←⎕UCS 82 ⎕DR 164 ⎕DR 'ABCD'", "65 66 67 68")]  // a string back to its bytes
    [InlineData("x←2 ⎕AT '1x'", "0 0 0 0 0 0 0")]      // no name: seven zeros
    [InlineData("x←1 ⎕AT ⍬", "0 0 0")]                 // an empty numeric argument names nothing, as ''
    [InlineData("⎕EDITINFO 'SetFnText' 'id'", "DOMAIN ERROR: ⎕EDITINFO: Left argument")]
    [InlineData("x←('abcdefghij' 0) ⎕FL 'a'", "0 0")]     // a displacement below ⎕IO leaves nothing to search
    [InlineData("x←('abcdefghij' 0 0) ⎕FF 'a'", "0 0")]
    [InlineData("x←⎕UCS '//x/a/b' ⎕TEXTREPL 'abc' 1", "98 98 99")]  // chained, an empty search string replaces nothing
    [InlineData("x←⎕UCS (⊂'UTF-8') ⎕UCS 'AB'", "65 66")]  // an encoding name enclosed
    [InlineData("x←'abc' ⎕STRING 'Contains' 'b'", "1")]  // one-byte text, as two-byte and «» text
    [InlineData("x←'abcb' ⎕STRING 'IndexOf' 'b'", "2")]
    [InlineData("x←⍴'a,,b' ⎕STRING 'Split' ',' ¯1", "3")]
    [InlineData("x←⎕UCS 'abc' ⎕STRING 'Replace' 'b' 'x'", "97 120 99")]
    [InlineData("x←⎕UCS ('ab' 'cd') ⎕STRING 'Join' ','", "97 98 44 99 100")]
    [InlineData("x←⎕UCS ' -ab- ' ⎕STRING 'Trim' ' -'", "97 98")]
    public void QuadFunction_RunsInTheValencesItsHandlerServes(string line, string expected)
    {
        Assert.Equal(expected, Run(line));
    }

    [Fact]
    public void WordRepl_EmptyFromWordReplacesNothing()
    {
        // Run on a task: an empty from-word used to be found at the same place for ever.
        var run = Task.Run(() => Run("x←⎕UCS '//x' ⎕WORDREPL 'cat'"));
        Assert.True(run.Wait(10000));
        Assert.Equal("99 97 116", run.Result);
    }

    [Fact]
    public void SsTake_TakesWholeFieldsFromTheFront()
    {
        Assert.Equal("/ab/cd", Run("2 ⎕SSTAKE '/ab/cd/e'"));
    }

    [Fact]
    public void IdList_ClassOneListsTheVariables()
    {
        Assert.Equal("X", Run("X←1 ⋄ ⎕IDLIST 1"));
    }

    /// <summary>⎕AT gives a row for each name of a string vector; ⎕DEFL records a deleted line at its own offset.</summary>
    [Fact]
    public void AtAndDefl_TakeEachNameAndLineTheyAreGiven()
    {
        Assert.Equal("2 3|12", TraceTests.Run("y←⎕FX 'r←g a' 'r←1' 'r←22'", "⍴1 ⎕AT «abcd» «f»", "y←⎕DEFL 'g[~2]'", "⊃(⎕FNEDHIST 'g')[2;1]"));
    }

    [Fact]
    public void Xml_DocumentTextEndsItsLinesWithCrLf()
    {
        string output = TraceTests.Run("'d' ⎕XML 'DocParse' '<a><b>t</b></a>' 0", "x←⎕UCS ⎕XML 'GetXmlText' 'd'", "(+/x=13),(+/x=10)");
        Assert.Equal("3 3", output);
    }

    /// <summary>Every handler of an edit event reads the name of the object the event is for.</summary>
    [Fact]
    public void EditEvents_EachHandlerReadsTheObjectName()
    {
        ServiceLocator.SetInstance(new NoServices());
        var session = new SessToApl(new Apl((IServiceLocator)null));
        session.Exec("1 ⎕EDITEVENTS 'EditSaved' 'A←⎕EDITINFO ''GetObjName''' 'S'");
        session.Exec("1 ⎕EDITEVENTS 'EditSaved' 'B←⎕EDITINFO ''GetObjName''' 'S'");
        session.Apl.editEventsObject.RunEditSavedEventHandlers("fn");
        Assert.Equal("fn fn", session.GetVar("A").GetString() + " " + session.GetVar("B").GetString());
    }

    /// <summary>A host's ⎕PF services: one list of definitions, a new definition each time one is asked for.</summary>
    private sealed class PfServices : NoServices
    {
        readonly IPfDefns _defns = new PfDefns { pfDefnsList = [] };
        public override TService Resolve<TService>() => _defns is TService d ? d : typeof(TService) == typeof(IPfDefn) ? (TService)(object)new FakePfDefn() : default;
    }

    /// <summary>⎕PF adds a new definition per key to the host's list, replaces a key's definition, lists and deletes.</summary>
    [Fact]
    public void QuadPF_DefinesReplacesListsAndDeletesKeys()
    {
        var services = new PfServices();
        ServiceLocator.SetInstance(services);
        var session = new SessToApl(new Apl(services));
        var output = new List<string>();
        session.OnOutput += (task, items) => output.AddRange(items.Select(o => o.Text));
        foreach (string line in new[] { "⎕PF 1 'ab' 1", "⎕PF 2 'c' 0", "⎕PF 1 'd' 0", "⎕PF 0", "⎕PF ¯2", "⎕PF 0" })
            session.Exec(line);
        Assert.Equal(["2 c 0\r1 d 0", "1 d 0"], output.Where(o => o.Trim().Length > 0));
    }
}
