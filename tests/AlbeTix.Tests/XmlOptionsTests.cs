using AlbeTix.CseOptions;

namespace AlbeTix.Tests;

public class XmlOptionsTests
{
    [Fact]
    public void CseInstanceOptionsRoundTripThroughXml()
    {
        var o = new CseInstanceOptions { CsePortNum = 4711, Transpose = true, UseReplStr = true };
        var back = CseInstanceOptions.DeSerializeFromXML(CseInstanceOptions.SerializeToXML(o));
        Assert.Equal(4711, back.CsePortNum);
        Assert.True(back.Transpose);
        Assert.True(back.UseReplStr);
    }
}
