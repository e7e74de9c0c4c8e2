/*
 * Plain holder of six integer fields; it defines no behavior.
 */
namespace BrideTo.Core;

internal class TakeCs
{
    internal int lead;
    internal int copy;
    internal int copied;
    internal int trail;
    internal int weight;
    internal int zweight;
}
