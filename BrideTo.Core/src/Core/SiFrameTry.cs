namespace BrideTo.Core;

using BrideTo.Data;
using BrideTo.Data.Extensions;
using System.Runtime.Serialization;

/// <summary>
/// Frame of a :Try; it keeps the ⎕ELX that was in force before the block and puts it back when
/// the frame is popped.
/// </summary>
[Serializable]
[Ser]
internal class SiFrameTry : SiFrame
{
    protected SiFrameTry(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        Elx = info.GetAval("Elx")?.SetShared();
    }

    public override void GetObjectDef(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectDef(info, context);
        info.AddValue("Elx", Elx);
    }

    #region Ser
    internal SiFrameTry(Ser ser)
        : base(ser)
    {
        Elx = ser.GetAval("Elx")?.SetShared();
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
        ser.AddValue("Elx", Elx);
    }
    #endregion

    /// <summary>
    /// The saved value is marked shared, like the pending error of SiFrameFinalError, so ⎕ELX and
    /// the frame can hold it together.
    /// </summary>
    internal SiFrameTry(Aval? elx)
    {
        Elx = elx?.SetShared();
    }

    internal Aval? Elx { get; }

    internal override void OnPop(Apl apl)
    {
        base.OnPop(apl);
        apl.QuadElx = Elx;
    }

    public override string ToString()
    {
        return $"SiFrameTry {Elx}";
    }
}
