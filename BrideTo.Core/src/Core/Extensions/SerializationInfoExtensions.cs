namespace BrideTo.Core;
#nullable enable

using System.Runtime.Serialization;
using BrideTo.Data;

internal static class SerializationInfoExtensions
{
    /// <summary>
    /// The value stored under name by AddValue, read back as an Aval the way Ser.GetAval reads the
    /// own format.
    /// </summary>
    internal static Aval? GetAval(this SerializationInfo info, string name) => (Aval?)info.GetValue(name, typeof(Aval));
}
