/*
 * Checks that an editor autosave record keeps its function text and edit list through its XML
 * form, and that autosave options written into a config element read back without their record
 * list. Each test pushes an object through the static write and read pair, then compares fields.
 */
using System.Xml.Linq;
using AlbeTix.Autosave;
using BrideTo.Core;

namespace AlbeTix.Autosave.Tests;

public class AutosaveTests
{
    [Fact]
    public void RecordRoundTripsThroughXmlAndLeavesTheLiveRecordAlone()
    {
        // CR LF breaks and a double space inside the line. Exact string compares below fail if any
        // whitespace is changed on the way.
        const string text = "∇ R←F X\r\n  R←X  + 1\r\n∇";
        var rec = new EditorAutosavedRecord
        {
            ObjectName = "F", RecordType = EditorAutosavedRecord.AutosavedRecordTypes.Fn, RecordGuid = Guid.NewGuid(), FnText = text,
            dceasInfo = new DceasInfo { FnName = "F", listDceas = [new Dceas { Offset = 3, RemovedText = "a b\r\n", InsertedText = " c\r\nd " }] },
        };

        // The record is turned to XML and straight back. The original is checked afterwards as
        // well as the copy.
        var back = EditorAutosavedRecord.DeSerializeFromXML(EditorAutosavedRecord.SerializeToXML(rec));

        Assert.Equal(text, rec.FnText);                                 // escaping works on a copy
        Assert.Equal(" c\r\nd ", rec.dceasInfo.listDceas[0].InsertedText);
        Assert.Equal(text, back.FnText);                                // line breaks and spaces come back
        Assert.Equal(EditorAutosavedRecord.AutosavedRecordTypes.Fn, back.RecordType);
        Assert.Equal(rec.RecordGuid, back.RecordGuid);
        // Assert.Single also fails if the edit list came back with more or fewer entries than the
        // one stored.
        var d = Assert.Single(back.dceasInfo.listDceas);
        Assert.Equal((3, "a b\r\n", " c\r\nd "), (d.Offset, d.RemovedText, d.InsertedText));
    }

    [Fact]
    public void OptionsStoredInAConfigElementReadBackWithoutTheirRecords()
    {
        var defaults = new EditorAutosaveOptions();
        Assert.Same(defaults, EditorAutosaveOptions.GetEditorAutosaveOptions(new XElement("Config"), defaults));   // nothing stored: defaults kept

        // Every option is given an explicit value here, and the tuple compare below checks all
        // four.
        var opts = new EditorAutosaveOptions { Frequency = 2, Location = "C:\\auto save", SaveVars = true, DeleteWhenOlderThanNDays = 7 };
        // A record is added so the read-back can show that records are left out.
        opts.editorAutosavedRecords.Add(new EditorAutosavedRecord { ObjectName = "V" });
        var root = EditorAutosaveOptions.SetEditorAutosaveOptions(new XElement("Config"), opts);

        var back = EditorAutosaveOptions.GetEditorAutosaveOptions(root, defaults);
        Assert.NotSame(defaults, back);
        Assert.Equal((2, "C:\\auto save", true, 7), (back.Frequency, back.Location, back.SaveVars, back.DeleteWhenOlderThanNDays));
        Assert.Empty(back.editorAutosavedRecords);                      // records are not part of the options XML
    }
}
