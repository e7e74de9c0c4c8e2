/*
 * Exposes an Aval's Values as a plain object through an extension method.
 */
namespace BrideTo.Core.Extensions;

using System.Runtime.CompilerServices;
using BrideTo.Data;

public static class AvalExtensions
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static object GetObject(this Aval a) => a.Values;
}
