/*
 * Computes monadic ~ (not): bools are negated, ints and doubles are negated after Num.CheckBool
 * turns them into a bool, and Aval values go through Prim.Monadic. The private Monadic_TILDE_*
 * loops apply these scalar forms across a whole source array into a result array of the matching
 * element type.
 */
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

    // Monadic ~ over whole arrays.
    private static void Monadic_TILDE_Bool_Bool(Apl apl, object vRight, object vRes)
    {
        var Am = new BoolWriter(vRes);
        var Ar = new BoolReader(vRight);
        // Only true results are written with Set, so the result buffer must arrive with every bit
        // clear. The reader hands out one bool per call, keeping step with z.
        for (int z = 0; z < Am.Length; z++) if (TILDEbb(Ar.GetNextBool())) Am.Set(z);
    }
    private static void Monadic_TILDE_Int_Bool(Apl apl, object vRight, object vRes)
    {
        var Am = new BoolWriter(vRes);
        var Ar = _Int(vRight);
        // The loop count comes from the result, so the source must hold at least Am.Length values.
        for (int z = 0; z < Am.Length; z++) if (TILDEib(Ar[z])) Am.Set(z);
    }
    private static void Monadic_TILDE_Double_Bool(Apl apl, object vRight, object vRes)
    {
        var Am = new BoolWriter(vRes);
        var Ar = _Double(vRight);
        for (int z = 0; z < Am.Length; z++) if (TILDEdb(Ar[z])) Am.Set(z);
    }
    private static void Monadic_TILDE_Aval_Aval(Apl apl, object vRight, object vRes)
    {
        var Am = _Aval(vRes);
        var Ar = _Aval(vRight);
        // Each element is negated by its own Prim.Monadic call through TILDEaaA.
        for (int z = 0; z < Am.Length; z++) Am[z] = TILDEaaA(Ar[z], apl);
    }
}
