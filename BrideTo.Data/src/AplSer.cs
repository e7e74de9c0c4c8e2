using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BrideTo.Data;

/// <summary>
/// The state of one workspace load through ISerializable: it travels as the Context of the
/// StreamingContext, carries the interpreter being loaded into, collects fixups to run once all
/// objects exist, and records whether any value was damaged.
/// </summary>
public class AplSer
{
    internal AplSer(object apl, SerVersion serVersion)
    {
        Apl = apl;
        SerVersion = serVersion;
    }

    public object Apl { get; }

    internal SerVersion SerVersion { get; }

    public bool HasErrors { get; set; }

    private readonly List<(IAplSer obj, object data)> _fixups = new();

    public static AplSer Get(StreamingContext context) =>
        context.Context as AplSer ?? throw new SerializationException("StreamingContext carries no AplSer");

    internal static void AddFixup(StreamingContext context, IAplSer obj, object data = null) => Get(context).AddFixup(obj, data);

    internal void AddFixup(IAplSer obj, object data = null) => _fixups.Add((obj, data));
}
