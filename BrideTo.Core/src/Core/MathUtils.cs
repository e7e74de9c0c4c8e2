// Prim.gen.cs and Prim.gen.MINUS.cs import these two classes with `using static`; they use no member
// of either.
namespace MathUtils;

internal static class MathUtils
{
}

internal static class Constants
{
}
