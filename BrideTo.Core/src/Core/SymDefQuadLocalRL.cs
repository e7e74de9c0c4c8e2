/*
 * Saves the random generator state of apl.PseudorandomGen when the symbol is localized and
 * restores it afterwards. The constructor clones the generator's randBase, so later draws do not
 * advance the saved copy. GetAval builds the visible value. For one generator case it is a single
 * integer. Otherwise it is a three-item nested Aval holding the type, a word vector of hash,
 * parameters and state, and the increment.
 */
namespace BrideTo.Core;

using System;
using System.Runtime.Serialization;
using BrideTo.Data;

[Serializable]
[Ser]
internal class SymDefQuadLocalRL : SymDef
{
    internal readonly IRandomizerBase Value;

    protected SymDefQuadLocalRL(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        Value = (IRandomizerBase)info.GetValue("Value", typeof(IRandomizerBase))!;
    }

    public override void GetObjectDef(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectDef(info, context);
        info.AddValue("Value", Value);
    }

    #region Ser
    internal SymDefQuadLocalRL(Ser ser)
        : base(ser)
    {
        Value = (IRandomizerBase)ser.GetValue("Value", typeof(IRandomizerBase))!;
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
        ser.AddValue("Value", Value);
    }
    #endregion

    /// <summary>
    /// Only Value is serialized, and UnLocalize reads the type back from Value.GenType, so the type
    /// must be set on the clone here.
    /// </summary>
    internal SymDefQuadLocalRL(Sym owner, PseudorandomNumGen gen)
        : base(owner)
    {
        Value = (IRandomizerBase)gen.randBase.Clone();
        Value.GenType = gen.genType;
    }

    internal override void UnLocalize(Apl apl)
    {
        // The saved object itself is installed, so the restored generator continues from the saved
        // state.
        apl.PseudorandomGen.randBase = Value;
        apl.PseudorandomGen.genType = Value.GenType;
    }

    internal override SymKind Kind => SymKind.Var;

    internal override bool IsVar => true;

    internal override bool IsQuad => true;

    internal override bool IsConst => true;

    internal override bool HasValue => true;

    internal override bool CanErase => false;

    internal override Aval GetAval(Apl apl)
    {
        Value.GetState(out var state, out var idx, out int incr);

        // The default generator with zero increment is shown as one integer taken from the first
        // four state bytes.
        if (Value.GenType == PseudorandomNumGen.APLW_MINSTD_RAND0 && incr == 0)
        {
            return new Aval(BitConverter.ToInt32(state, 0));
        }
        else
        {
            // generator type
            // incr
            // state.length in bytes
            uint[] parms = [(uint)Value.GenType, (uint)incr, (uint)state.Length];

            // The hash input starts with the three parameter words as bytes, followed by the state
            // bytes. apl.HashAlg is replaced only when it is not already an MD5 instance, so one
            // instance is reused across calls.
            byte[] pBA = ArrayConverter.GetByteArrayFromIntArray(parms);
            byte[] hashInput = new byte[pBA.Length + idx];
            Array.Copy(pBA, 0, hashInput, 0, pBA.Length);
            Array.Copy(state, 0, hashInput, pBA.Length, state.Length);

            if (apl.HashAlg is not System.Security.Cryptography.MD5)
            {
                apl.HashAlg = System.Security.Cryptography.MD5.Create();
            }
            var hashOutput = apl.HashAlg.ComputeHash(hashInput);

            // The word vector is laid out as hash words, then the three parms, then the state
            // words. The 7 covers a 16-byte MD5 hash (4 words) plus 3 parms. For example, a
            // 20-byte state gives 7 + 5 = 12 words.
            uint[] ia = new uint[7 + (state.Length / 4)];

            uint[] ha = ArrayConverter.GetIntArrayFromByteArray(hashOutput);
            Array.Copy(ha, 0, ia, 0, ha.Length);
            Array.Copy(parms, 0, ia, ha.Length, parms.Length);
            uint[] sa = ArrayConverter.GetIntArrayFromByteArray(state);
            Array.Copy(sa, 0, ia, ha.Length + parms.Length, sa.Length);

            Aval av = new Aval(DT.Aval, 3);
            AvalArray elms = av.AvalValues!;
            elms[0] = new Aval(Value.GenType);
            elms[1] = new Aval(DT.Ucs, new int[] { ia.Length }, ia);
            elms[2] = new Aval(incr);
            return av;
        }
    }

    public override string ToString()
    {
        return $"{Owner!.Name}{new Aval(Value.GenType)}";
    }
}
