/*
 * Drives ⎕PROFILE through TraceTests.Run. In every test here, that method returns the session
 * output of all the lines joined by '|'. The first test profiles a call to a defined function,
 * saves the profile to a temp JSON file, clears it, loads it back and compares. It then checks the
 * messages and the saved counts. The other tests check the indented text rows and the CR LF line
 * ends.
 */
using Newtonsoft.Json.Linq;

namespace BrideTo.Core.Tests;

/// <summary>⎕PROFILE: what a function's run costs, per instruction, read back, saved and loaded.</summary>
public class ProfileTests
{
    [Fact]
    public void RunIsProfiledPerInstructionAndSavedAndLoaded()
    {
        // A fresh GUID name keeps runs from sharing a file, and the finally block deletes it.
        string file = Path.Combine(Path.GetTempPath(), $"profile-{Guid.NewGuid():N}.json");
        string output = TraceTests.Run("⎕FX 'R←F X' 'R←X+1'", "⎕PROFILE 'On'", "y←F 3", "⎕PROFILE 'Off'",
            "p←⎕PROFILE 'Get' 'Json'", "⍴p", $"⎕PROFILE 'Save' '{file}'", "⎕PROFILE 'Clear'", $"⎕PROFILE 'Load' '{file}'",
            "p≡⎕PROFILE 'Get' 'Json'", "⎕PROFILE 'On'", $"⎕PROFILE 'Save' '{file}' 'Xml'");
        try
        {
            string[] lines = output.Split('|');
            Assert.Equal("WAS: OFF NOW: ON", lines[1]);
            Assert.Equal(file, lines[4]);
            // Items 5 to 8 answer Clear, Load, the ≡ check of the reloaded profile, and the
            // refused On that follows a Load.
            Assert.Equal(["Profile cleared", $"Profile loaded {file}", "1", "⎕PROFILE ERROR: You must CLEAR loaded profile before it can be enabled"], lines[5..9]);
            // Saving as 'Xml' to a .json name is refused.
            Assert.Contains("|⎕PROFILE ERROR: Filename extension does not match format option|", output);
            var profile = JObject.Parse(File.ReadAllText(file));
            var call = profile["Items"].Single(i => (string)i["Name"] == "XAUM");
            Assert.Equal(1, (int)call["Count"]);
            // The whole run's ticks must be at least those of any one item in it.
            Assert.True((long)profile["Ticks"] >= (long)call["Ticks"]);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void RowsTakeInTheRowsBelowThemAndTypesShowTheirOwnNames()
    {
        string output = TraceTests.Run("⎕PROFILE 'On'", "y←+/1 2 3", "⎕PROFILE 'Off'", "⎕PROFILE 'Get' 'Text'");
        // Each row's children are indented two more spaces: the reduce under XREDPFN, then the
        // Int[3] argument under the reduce.
        Assert.Matches(@"\|  XREDPFN +1 .*\|    \+/ \(Monadic\) +1 .*\|      Int\[3\] +1 ", output);
    }

    [Fact]
    public void TextEndsEachLineWithCrLf()
    {
        // The count of LFs equals the count of CRs followed by an LF, so every LF has a CR before
        // it. There must be more than three lines.
        string output = TraceTests.Run("⎕FX 'R←F X' 'R←X+1'", "⎕PROFILE 'On'", "y←F 3", "⎕PROFILE 'Off'",
            "x←⎕UCS ⎕PROFILE 'Get' 'Text'", "(+/x=10)=+/(¯1↓x=13)×1↓x=10", "3<+/x=10");
        Assert.EndsWith("|1|1", output);
    }
}
