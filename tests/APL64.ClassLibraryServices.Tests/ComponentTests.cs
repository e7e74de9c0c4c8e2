using APL64TalsaliaWsidInfo;
using CpcJs;

namespace APL64.ClassLibraryServices.Tests;

// The two class libraries start an engine from their embedded start-up workspaces and call it
// through EngineFactory and AplEngine.
public class ComponentTests
{
    [Fact]
    public void SqRtsGivesFlagHtmlAndRoots()
    {
        using var c = new CpcJsClass();
        var (err, html, roots) = c.SqRts(new[] { 1.0, 6.25, 9 });
        Assert.False(err);
        Assert.Equal("<ul><li>1 → 1</li><li>6.25 → 2.5</li><li>9 → 3</li></ul>", html);
        Assert.Equal(new[] { 1.0, 2.5, 3 }, roots);
        Assert.Equal("<ul><li>1E10 → 100000</li></ul>", c.SqRts(new[] { 1E10 }).HtmlOutput);   // ⍕ in E form held NULs
    }

    [Fact]
    public void WsidAndOtherInfoGivesSixTexts()
    {
        using var c = new TalsaliaWsidInfo();
        var (wsid, version, owner, serial, licence2, build) = c.WsidAndOtherInfo();
        Assert.EndsWith("APL64TalsaliaWsidInfo", wsid);
        Assert.EndsWith("APL64", version);                  // ⎕SYSVER ends with the product name
        Assert.Equal("", owner);
        Assert.EndsWith("/64", serial);                     // ⎕SYSID
        Assert.Equal("", licence2);
        Assert.Matches(@"^\d+ \d+ \d+ \d+$", build);
    }
}
