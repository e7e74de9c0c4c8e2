/*
 * Declares an empty public class with no fields, methods or state.
 */
namespace BrideTo.Core
{
    public class SynCache
    {
    }
}
