/*
 * Checks that session option sections written into one settings root read back, and how two
 * sections come back changed: the session log resumes only when set to log at session start, and
 * user host error maps go ahead of the defaults and hide the defaults they match. Each test writes
 * with a static Set method, reads the returned root with the matching Get method given a fresh
 * defaults object, then compares.
 */
using System.Collections.ObjectModel;
using System.Xml.Linq;
using AlbeTix.Common.Session;
using AlbeTix.EnumLib;
using BrideTo.Data;

namespace AlbeTix.SessionConfigOpts.Tests;

public class SessionConfigOptsTests
{
    // The session writes each option section into one settings root and reads them back from it.
    private static XElement Config() => new XElement("APL64Config");

    [Fact]
    public void SessionOptionsReadBackFromTheSettingsKeepTheirValues()
    {
        // These values, the output line limit and the two recent lists below are what is compared
        // after the round trip.
        AplSessionOptions saved = new AplSessionOptions
        {
            SessHistFmt = AplSessionOptions.SessHistFmts.Grouped,
            MaxNoAplExecStmtsInSessionHistory = 123,
            AplStmtsEditStateOpt = Enums.AplStmtsEditStateOpts.ReadOnlyStDocFns,
            ConfirmExit = false,
        };
        saved.aplOutputBuffering.LineLimit = 7;
        saved.RecentWorkspaceNames.Add(@"C:\ws\one");
        // The read-back looks this entry up by name and finds its floating flag set and 400 as
        // FloatingWidth.
        saved.RecentObjectNames.Add(new AplSessionOptions.RecentObjectNameInfo("foo", true, true, true, 10, 20, 300, 400));

        // Set returns the root it filled, and that root goes straight to Get along with a fresh
        // defaults object.
        AplSessionOptions loaded = AplSessionOptions.GetAplSessionOptions(AplSessionOptions.SetAplSessionOptions(Config(), saved), new AplSessionOptions());

        Assert.Equal(AplSessionOptions.SessHistFmts.Grouped, loaded.SessHistFmt);
        Assert.Equal(123, loaded.MaxNoAplExecStmtsInSessionHistory);
        Assert.Equal(Enums.AplStmtsEditStateOpts.ReadOnlyStDocFns, loaded.AplStmtsEditStateOpt);
        Assert.False(loaded.ConfirmExit);
        Assert.Equal(7, loaded.aplOutputBuffering.LineLimit);
        Assert.Equal(@"C:\ws\one", Assert.Single(loaded.RecentWorkspaceNames));
        AplSessionOptions.RecentObjectNameInfo info = loaded.GetSpecificRecentObjectNameInfo("foo");
        Assert.True(info.IsObjectEditorFloating);
        Assert.Equal(400, info.FloatingWidth);
    }

    [Fact]
    public void SessionLogResumesOnlyWhenSetToLogAtSessionStart()
    {
        // Logging is saved as on while the start flag is off. The loaded copy shows logging off
        // and an empty last log file.
        AplSessionLogOptions saved = new AplSessionLogOptions { AplSessionLogCurrentlyLogging = true, AplSessionLogAtSessionStart = false };

        AplSessionLogOptions loaded = AplSessionLogOptions.GetAplSessionLogOptions(AplSessionLogOptions.SetAplSessionLogOptions(Config(), saved), new AplSessionLogOptions());

        Assert.False(loaded.AplSessionLogCurrentlyLogging);
        Assert.Equal("", loaded.AplSessionLogLastLogFile);
    }

    [Fact]
    public void UserHostErrorMapsComeFirstAndHideTheDefaultsTheyMatchEvenWhenUnused()
    {
        HostErrorMappings mappings = new HostErrorMappings();
        // Same key as two defaults: one user entry in use, one switched off.
        mappings.HostErrorMapColl.Add(new HostErrorMap { HostType = HostTypes.File, HResult = -2147024816, HostErrorNo = 1018, HostMessage = "mine" });
        // Switched off with HostMapUse false, yet it still hides the default with the same key.
        mappings.HostErrorMapColl.Add(new HostErrorMap { HostType = HostTypes.File, HResult = -2147024891, HostErrorNo = 1006, HostMapUse = false });

        ObservableCollection<IHostErrorMap> maps = mappings.GetHostErrorMaps(HostTypes.File);

        Assert.Equal("mine", maps[0].HostMessage);
        // Worked count: the two user entries hide two defaults and only the one in use is added,
        // so the list is the defaults minus two plus one.
        Assert.Equal(mappings.DefaultHostErrorMapColl.Count - 1, maps.Count);
        Assert.DoesNotContain(maps, m => m.HResult == -2147024891 && m.HostErrorNo == 1006);
        // The File entries do not show up for another host type, so Windows gets an empty list.
        Assert.Empty(mappings.GetHostErrorMaps(HostTypes.Windows));
    }
}
