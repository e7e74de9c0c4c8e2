namespace BrideTo.Core;

using Data;
public partial class Prim
{
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    static bool TILDEbb(bool right)
    {
        return !right;
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    static bool TILDEib(int right)
    {
        // Num.CheckBool takes the argument as a boolean before negation.
        return !Num.CheckBool(right);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    static bool TILDEdb(double right)
    {
        return !Num.CheckBool(right);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    static Aval TILDEaaA(Aval right, Apl apl)
    {
        return Monadic(apl, MSF.TILDE, right);
    }
}
