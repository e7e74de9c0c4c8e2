/*
 * Declares an internal class whose only member is an empty public constructor.
 */
namespace BrideTo.Core.State;

internal class Foo
{
    public Foo()
    {
    }
}
