using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// One change made to a function's text in the editor: at Offset, RemovedText was replaced by
/// InsertedText. A function's changes are kept in order in its DceasInfo.
/// </summary>
[Ser]
public class Dceas
{
    /// <summary>The line break of function texts and of the change records.</summary>
    public const string WinNL = "\r\n";

    // In XML, a line break or a space held in element text would not come back as it was written,
    // so the stored texts hold these entities instead.
    private const string NLEntity = "&#10;&#13;";
    private const string SpaceEntity = "&#160;";

    public int Offset { get; set; }

    public string RemovedText { get; set; }

    public string InsertedText { get; set; }

    public Dceas()
    {
    }

    internal Dceas(Ser ser)
    {
        Offset = ser.GetInt32(nameof(Offset));
        RemovedText = ser.GetString(nameof(RemovedText));
        InsertedText = ser.GetString(nameof(InsertedText));
    }

    internal void GetObjectData(Ser ser)
    {
        ser.AddValue(nameof(Offset), Offset);
        ser.AddValue(nameof(RemovedText), RemovedText);
        ser.AddValue(nameof(InsertedText), InsertedText);
    }

    /// <summary>The text as it is stored in XML: line breaks and spaces as entities.</summary>
    public static string ReplaceNewLineAndSpace(string text) => text?.Replace(WinNL, NLEntity).Replace(" ", SpaceEntity);

    public static string RestoreNewLineAndSpace(string text) => text?.Replace(NLEntity, WinNL).Replace(SpaceEntity, " ");
}
