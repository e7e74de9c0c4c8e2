/*
 * Declares a single JS call that takes an engine object plus left and right values.
 */
using BrideTo.Data;

namespace AlbeTix.Core.Interfaces
{
    public interface IJsTools
    {
        Aval JS(object apl, Aval left, Aval right);
    }
}
