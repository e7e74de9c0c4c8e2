using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// The editing history of one function (⎕FNEDHIST, ⎕VR's XML and JSON forms, ⎕DEF of those forms):
/// its changes in order (listDceas), its text as lines (VrFnText) or as one text (currFnText), and
/// when it was last fixed. It is saved with the function's code block and written as XML.
/// </summary>
[Ser]
public class DceasInfo
{
    public string FnName { get; set; }

    public DateTime LastFixDate { get; set; }

    public List<Dceas> listDceas { get; set; } = new List<Dceas>();

    public string[] VrFnText { get; set; }

    public string currFnText { get; set; }

    private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(DceasInfo));

    public DceasInfo()
    {
    }

    internal DceasInfo(Ser ser)
    {
        FnName = ser.GetString(nameof(FnName));
        LastFixDate = (DateTime)ser.GetValue(nameof(LastFixDate), typeof(DateTime));
        VrFnText = (string[])ser.GetValue(nameof(VrFnText), typeof(string[]));
        currFnText = ser.GetString(nameof(currFnText));
        int count = ser.GetInt32("Count");
        listDceas = new List<Dceas>(count);
        while (count-- > 0) listDceas.Add((Dceas)ser.GetValue(nameof(Dceas), typeof(Dceas)));
    }

    internal void GetObjectData(Ser ser)
    {
        ser.AddValue(nameof(FnName), FnName);
        ser.AddValue(nameof(LastFixDate), (object)LastFixDate);
        ser.AddValue(nameof(VrFnText), (object)VrFnText);
        ser.AddValue(nameof(currFnText), currFnText);
        // The changes are written one by one after their count.
        ser.AddValue("Count", listDceas.Count);
        foreach (Dceas d in listDceas) ser.AddValue(nameof(Dceas), (object)d);
    }

    public DceasInfo Clone() => new DceasInfo
    {
        FnName = FnName,
        LastFixDate = LastFixDate,
        listDceas = listDceas?.Select(d => new Dceas { Offset = d.Offset, RemovedText = d.RemovedText, InsertedText = d.InsertedText }).ToList(),
        VrFnText = CloneVrFnText(VrFnText),
        currFnText = currFnText,
    };

    internal static string[] CloneVrFnText(string[] lines) => (string[])lines?.Clone();

    /// <summary>
    /// Writes a copy whose texts hold their line breaks and spaces as entities
    /// (Dceas.ReplaceNewLineAndSpace), so that they read back unchanged.
    /// </summary>
    public static string SerializeToXML(DceasInfo info)
    {
        DceasInfo copy = info.Clone();
        foreach (Dceas d in copy.listDceas ?? [])
        {
            d.RemovedText = Dceas.ReplaceNewLineAndSpace(d.RemovedText);
            d.InsertedText = Dceas.ReplaceNewLineAndSpace(d.InsertedText);
        }
        copy.VrFnText = copy.VrFnText?.Select(Dceas.ReplaceNewLineAndSpace).ToArray();
        copy.currFnText = Dceas.ReplaceNewLineAndSpace(copy.currFnText);
        using var writer = new StringWriter();
        Serializer.Serialize(writer, copy);
        return writer.ToString();
    }

    /// <summary>Reads what SerializeToXML wrote, with the texts restored.</summary>
    public static DceasInfo DeSerializeFromXML(string xml)
    {
        using var reader = new StringReader(xml);
        var info = (DceasInfo)Serializer.Deserialize(reader);
        foreach (Dceas d in info.listDceas ?? [])
        {
            d.RemovedText = Dceas.RestoreNewLineAndSpace(d.RemovedText);
            d.InsertedText = Dceas.RestoreNewLineAndSpace(d.InsertedText);
        }
        info.VrFnText = info.VrFnText?.Select(Dceas.RestoreNewLineAndSpace).ToArray();
        info.currFnText = Dceas.RestoreNewLineAndSpace(info.currFnText);
        return info;
    }
}
