namespace BrideTo.Core;

using BrideTo.Data;
using BrideTo.Data.Extensions;
using System.Runtime.Serialization;

/// <summary>
/// Frame of a :Select; it holds a reference to the selected value, which the :Case tests read,
/// until the frame is popped.
/// </summary>
[Serializable]
[Ser]
internal class SiFrameSelect : SiFrame
{
    protected SiFrameSelect(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        Arg = info.GetAval("Arg").AddRef();
    }

    public override void GetObjectDef(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectDef(info, context);
        info.AddValue("Arg", Arg);
    }

    #region Ser
    internal SiFrameSelect(Ser ser)
        : base(ser)
    {
        Arg = ser.GetAval("Arg").AddRef();
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
        ser.AddValue("Arg", Arg);
    }
    #endregion

    internal SiFrameSelect(Aval arg)
    {
        Arg = arg.AddRef();
    }

    internal Aval Arg { get; }

    internal override void OnPop(Apl apl)
    {
        base.OnPop(apl);
        Arg.ReleaseRef();
    }

    public override string ToString()
    {
        return $"SiFrameSelect {Arg}";
    }
}
