/*
 * Adds extension shortcuts that read what AplSer.Get returns for a StreamingContext: the AplSer
 * itself, its Apl cast to Apl, and its SerVersion. Each call repeats the lookup.
 */
namespace BrideTo.Core.Extensions;

using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using BrideTo.Data;

public static class StreamingContextExtensions
{
    /// <summary>
    /// The cast throws InvalidCastException when the stored value is not an Apl.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static Apl Apl(this StreamingContext context) => (Apl)BrideTo.Data.AplSer.Get(context).Apl;
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static AplSer AplSer(this StreamingContext context) => BrideTo.Data.AplSer.Get(context);
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static SerVersion SerVersion(this StreamingContext context) => BrideTo.Data.AplSer.Get(context).SerVersion;
}
