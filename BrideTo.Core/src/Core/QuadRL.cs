/*
 * Reads and sets the interpreter's pseudorandom generator through apl.PseudorandomGen. Reading
 * returns the bare seed when the generator type is 0 and nothing is discarded, and otherwise a
 * three-item nested value of type, hashed state vector and discard count. Setting accepts a
 * singleton seed, a simple vector of type, seed and optional discard, or a nested vector whose
 * seed item is a scalar, a vector, or a hashed state vector whose MD5 hash is checked before the
 * state is restored. The validation helpers and CompactBool serve the setter, and both directions
 * share the MD5 instance kept on apl.HashAlg.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.RL, "CodeBy: Robin", "Done")]
        internal static Aval RL(Apl apl)    // random link
        {
            byte[]      genseedBytes;
            int         genDiscard;
            Aval        genResult;

            // Only the state bytes and the discard count are used; the second output is ignored.
            apl.PseudorandomGen.GetGenState(out genseedBytes, out _, out genDiscard);

            // can return PM MLCG seed value since no discard is done
            if (apl.PseudorandomGen.GenType == 0 && genDiscard == 0)
            {
                // The first four state bytes are read as an Int32 in the machine's byte order.
                genResult = new Aval(BitConverter.ToInt32(genseedBytes, 0));
            }
            else    // return MD5 state save value for PM-MT, MT, CMRG
            {
                uint[]  saveValue1,
                        saveValueFinal;
                byte[]  saveValue2;

                // The 12-byte header holds type, discard and state length, each cast to uint, so a
                // type of -3 is stored as 4294967293.
                saveValue1 =
                [
                    (uint)apl.PseudorandomGen.GenType, // RNG method
                    (uint)genDiscard, // discard
                    (uint)genseedBytes.Length // state length in bytes
                ];

                // Header bytes come first and state bytes follow, so one hash covers both; the Ucs
                // branch of the setter hashes exactly the bytes after the stored hash, which have
                // this same layout.
                saveValue2 = ArrayConverter.GetByteArrayFromIntArray(saveValue1);

                byte[] saveValueFinalBytes = new byte[saveValue2.Length + genseedBytes.Length];

                Array.Copy(saveValue2, 0, saveValueFinalBytes, 0, saveValue2.Length);
                Array.Copy(genseedBytes, 0, saveValueFinalBytes, saveValue2.Length, genseedBytes.Length);

                // The hasher lives on apl and is replaced only when it is not already MD5, so the
                // getter and setter reuse one instance.
                if (apl.HashAlg is not MD5)
                {
                    apl.HashAlg = MD5.Create();
                }

                // MD5 yields 16 bytes, which become four uints; with the three header uints that
                // gives the 7 in the length below, so an 8-byte state makes 4 + 3 + 2 = 9 items.
                byte[] hash = apl.HashAlg.ComputeHash(saveValueFinalBytes);

                // state descriptor is md5 hash followed by method/discard/nbytes, then state 
                saveValueFinal = Aval.New<uint>(7 + (genseedBytes.Length / 4));

                uint[]  hashAlg = ArrayConverter.GetIntArrayFromByteArray(hash);

                Array.Copy(hashAlg, 0, saveValueFinal, 0, hashAlg.Length);
                Array.Copy(saveValue1, 0, saveValueFinal, hashAlg.Length, saveValue1.Length);

                uint[]  gState = ArrayConverter.GetIntArrayFromByteArray(genseedBytes);

                // State words start at offset 7, right after the four hash words and three header
                // words.
                Array.Copy(gState, 0, saveValueFinal, hashAlg.Length + saveValue1.Length, gState.Length);

                // The nested result is type, then the hash-header-state vector, then discard; the
                // setter's nested form reads these items in the same order.
                genResult = new Aval(DT.Aval, 3);
                AvalArray genResultItems = genResult.AvalValues!;
                genResultItems[0] = new Aval(apl.PseudorandomGen.GenType);
                genResultItems[1] = new Aval(saveValueFinal);
                genResultItems[2] = new Aval(genDiscard);
            }
            return genResult;
        }

        /// <summary>
        /// Rank above 1 is a rank error. A scalar or a one-item vector is a seed for generator type
        /// 0, and any other vector must have two or three items.
        /// </summary>
        internal static void RL(Apl apl, Aval av)
        {
            DT  arrType = av.Type;
            int nelm    = av.Nelm;
            int rank    = av.Rank;
            int gen     = 0,
                discard = 0,
                seed    = -1;

            if (rank > 1)
                throw new RankError("");

            // In the singleton case the seed must lie in 1 through 2147483646, and generator type
            // 0 is selected with no discard argument.
            if (rank == 0 || ((rank == 1) && nelm == 1))
            {
                seed = Num.getis(av);
                if (!IsValidMLCGSeed(seed))
                    throw new DomainError("");
                apl.PseudorandomGen.GenType = 0;
                apl.PseudorandomGen.SetGenSeed((uint)seed);
            }
            else
            {
                // One item was handled above, so an empty vector is the only length that fails low
                // here, and only two or three items reach the switch.
                if (nelm is < 1 or > 3)
                    throw new LengthError("");

                if (arrType != DT.Aval)
                {
                    switch (arrType)
                    {
                        // The items are type, seed and optional discard; a Boolean type item is 0
                        // or 1, so only 0 passes IsValidRNGAlg, and a zero seed is refused.
                        case DT.Bool:
                        {
                            BoolArray bA = av.BoolValues;
                            gen = bA.GetInt(0);
                            seed = bA.GetInt(1);
                            if (!IsValidRNGAlg(gen) || seed == 0)
                                throw new DomainError("");
                            discard = nelm == 3 ? bA.GetInt(2) : 0;
                            apl.PseudorandomGen.GenType = gen;
                            apl.PseudorandomGen.SetGenSeed((uint)seed, discard);
                            break;
                        }

                        case DT.Int:
                        {
                            int[] iA = av.IntValues;
                            if (!IsValidRNGAlg(iA[0]))
                                throw new DomainError("");
                            // The seed range is checked only for types 0 and -3; other types take
                            // any int, and the uint cast turns -1 into 4294967295.
                            if ((iA[0] == 0 || iA[0] == -3) && !IsValidMLCGSeed(iA[1]))
                                throw new DomainError("");
                            if (nelm == 3)
                            {
                                if (!IsValidDiscardVal(iA[2], apl.aplSysState.MaxDiscard))
                                    throw new DomainError("");
                                discard = iA[2];
                            }
                            apl.PseudorandomGen.GenType = iA[0];
                            apl.PseudorandomGen.SetGenSeed((uint)iA[1], discard);
                            break;
                        }

                        case DT.Double:
                        {
                            double[] dA = av.DoubleValues;
                            // The type must be near an integer; a discard, when present, must be
                            // integral and lie in 0 through MaxDiscard.
                            if (!Num.isnearint(dA[0], out gen) || !IsValidRNGAlg(gen))
                                throw new DomainError("");
                            long lvl = 0;
                            if (nelm == 3 && (Num.integralfloat(dA[2], out lvl) == 0 || !IsValidDiscardVal(lvl, apl.aplSysState.MaxDiscard)))
                                throw new DomainError("");
                            discard = (int)lvl;
                            // Type 0 needs an integral seed in the MLCG range; other types take an
                            // integral seed as a uint, while a fractional one such as 7.9 is
                            // truncated to 7 and passed as a one-element uint array instead.
                            if (gen == 0)
                            {
                                if (!Num.isnearint(dA[1], out seed) || !IsValidMLCGSeed(seed))
                                    throw new DomainError("");
                                apl.PseudorandomGen.GenType = gen;
                                apl.PseudorandomGen.SetGenSeed((uint)seed, discard);
                            }
                            else
                            {
                                apl.PseudorandomGen.GenType = gen;
                                if (Num.isnearint(dA[1], out seed))
                                {
                                    apl.PseudorandomGen.SetGenSeed((uint)seed, discard);
                                }
                                else
                                {
                                    uint[] uSeed = [(uint)dA[1]];
                                    apl.PseudorandomGen.SetGenSeed(uSeed, discard);
                                }
                            }
                            break;
                        }

                        default:
                            throw new DomainError("");
                    }
                }
                else
                {
                    // In the nested form item 0 is the type, item 1 the seed or saved state, and
                    // item 2 an optional discard.
                    Aval avRAStat = av.AvalValues![0];
                    arrType = avRAStat.Type;

                    if (arrType == DT.Bool)
                    {
                        // A Boolean type gives 0 or 1, so only 0 survives the check.
                        gen = avRAStat.GetBool() ? 1 : 0;
                        if (!IsValidRNGAlg(gen))
                            throw new DomainError("");
                    }
                    else if (arrType == DT.Int)
                    {
                        gen = avRAStat.GetInt();
                        if (!IsValidRNGAlg(gen))
                            throw new DomainError("");
                    }
                    else if (arrType == DT.Double)
                    {
                        if (!Num.isnearint(avRAStat.GetDouble(), out gen) || !IsValidRNGAlg(gen))
                            throw new DomainError("");
                    }
                    else
                    {
                        throw new DomainError("");
                    }

                    // The discard is read before the seed so that every seed branch below can pass
                    // it on; with no third item it stays 0.
                    if (nelm > 2)
                    {
                        Aval avDiscard = av.AvalValues[2];

                        switch (avDiscard.Type)
                        {
                            case DT.Bool:
                                discard = avDiscard.GetBool() ? 1 : 0;
                                break;

                            case DT.Int:
                                discard = avDiscard.GetInt();
                                if (!IsValidDiscardVal(discard, apl.aplSysState.MaxDiscard))
                                    throw new DomainError("");
                                break;

                            case DT.Double:
                                long lDvin = 0;
                                if (Num.integralfloat(avDiscard.GetDouble(), out lDvin) == 0 || !IsValidDiscardVal(lDvin, apl.aplSysState.MaxDiscard))
                                    throw new DomainError("");
                                discard = (int)lDvin;
                                break;

                            default:
                                throw new DomainError("");
                        }
                    }

                    Aval avSeed = av.AvalValues[1];
                    arrType = avSeed.Type;

                    // A Zc scalar becomes a one-byte state, while Bool, Int and Double scalars
                    // follow the simple-vector rules, with the seed range checked only for type 0.
                    if (avSeed.Rank == 0 )
                    {
                        if (arrType == DT.Zc)
                        {
                            byte ZC8seed = avSeed.GetZc();
                            byte[] uSeed = [ZC8seed];
                            apl.PseudorandomGen.GenType = gen;
                            apl.PseudorandomGen.SetGenSeed(uSeed, discard);
                        }
                        else if (arrType == DT.Bool)
                        {
                            uint boolSeed = (uint)(avSeed.GetBool() ? 1 : 0);
                            // A Boolean 0 is outside the MLCG seed range, so it is refused for
                            // type 0; a 1 is accepted.
                            if (gen == 0 && boolSeed == 0)
                                throw new DomainError("");
                            apl.PseudorandomGen.GenType = gen;
                            apl.PseudorandomGen.SetGenSeed(boolSeed, discard);
                        }
                        else if (arrType == DT.Int)
                        {
                            seed = avSeed.GetInt();
                            if (gen == 0)
                            {
                                if (!IsValidMLCGSeed(seed))
                                    throw new DomainError("");
                            }
                            apl.PseudorandomGen.GenType = gen;
                            apl.PseudorandomGen.SetGenSeed((uint)seed, discard);
                        }
                        else if (arrType == DT.Double)
                        {
                            double dSeed = avSeed.GetDouble();
                            if (gen == 0)
                            {
                                if (!Num.isnearint(dSeed, out seed) || !IsValidMLCGSeed(seed))
                                    throw new DomainError("");
                                apl.PseudorandomGen.GenType = gen;
                                apl.PseudorandomGen.SetGenSeed((uint)seed, discard);
                            }
                            else
                            {
                                apl.PseudorandomGen.GenType = gen;
                                if (Num.isnearint(dSeed, out seed))
                                {
                                    apl.PseudorandomGen.SetGenSeed((uint)seed, discard);
                                }
                                else
                                {
                                    uint[] uSeed = [(uint)dSeed];
                                    apl.PseudorandomGen.SetGenSeed(uSeed, discard);
                                }
                            }
                         }
                        else
                        {
                            // Scalar seeds of any other type raise a nonce error.
                            throw new NonceError("");
                        }
                    }
                    else if (avSeed.Rank == 1)
                    {
                        // reset the discard amount only
                        if (avSeed.Nelm == 0)
                        {
                            // An empty seed vector keeps the current state and applies only the
                            // type and the discard count.
                            apl.PseudorandomGen.GenType = gen;
                            apl.PseudorandomGen.SetGenDiscard(discard);
                        }
                        else
                        {

                            switch (avSeed.Type)
                            {
                                case DT.Zc:
                                    apl.PseudorandomGen.GenType = gen;
                                    // Zc items go through an identity mapping, so the bytes reach
                                    // the byte-array overload unchanged.
                                    apl.PseudorandomGen.SetGenSeed(Array.ConvertAll(avSeed.ZcValues, s => s), discard);
                                    break;

                                case DT.Bool:
                                    // Bits are packed into bytes, then each byte is sign-extended
                                    // through sbyte, so 0x80 becomes 0xFFFFFF80 while 0x7F stays
                                    // 0x7F.
                                    byte[] compactedBytes = CompactBool(avSeed.BoolValues);
                                    apl.PseudorandomGen.GenType = gen;
                                    apl.PseudorandomGen.SetGenSeed(Array.ConvertAll(compactedBytes, s => (unchecked((uint)(sbyte)s))), discard);
                                    break;

                                case DT.Int:
                                    apl.PseudorandomGen.GenType = gen;
                                    apl.PseudorandomGen.SetGenSeed(Array.ConvertAll(avSeed.IntValues, s => (uint)s), discard);
                                    break;

                                case DT.Double:
                                    apl.PseudorandomGen.GenType = gen;
                                    // Each double is truncated toward zero by the uint cast, so
                                    // 3.9 becomes 3.
                                    apl.PseudorandomGen.SetGenSeed(Array.ConvertAll(avSeed.DoubleValues, s => (uint)s), discard);
                                    break;

                                case DT.Ucs:
                                    // This is the layout the niladic RL builds: bytes 0 to 15 are
                                    // the MD5 hash, uints 4 to 6 are the header, and the bytes
                                    // from 28 on are the generator state.
                                    byte[] uSaveValueBytes = ArrayConverter.GetByteArrayFromIntArray(avSeed.UcsValues);
                                    byte[] sStoredStateHashBytes = new byte[16];
                                    // first 16 bytes are the hash of the remaining values
                                    Array.Copy(uSaveValueBytes, 0, sStoredStateHashBytes, 0, 16);
                                    // the next ucs pair gives the generator type and its full discard count
                                    gen = (int)avSeed.UcsValues[4];
                                    discard = (int)avSeed.UcsValues[5];
                                    // the last Ucs is the length of the state record in bytes
                                    int genstateLength = (int)avSeed.UcsValues[6];
                                    // next verify the md5 hash
                                    byte[] remainingBytes = new byte[uSaveValueBytes.Length - 16];
                                    Array.Copy(uSaveValueBytes, 16, remainingBytes, 0, uSaveValueBytes.Length - 16);

                                    if (apl.HashAlg is not MD5)
                                    {
                                        apl.HashAlg = MD5.Create();
                                    }

                                    byte[] hash = apl.HashAlg.ComputeHash(remainingBytes);

                                    // Any change to the header or state bytes alters the MD5 and
                                    // gives a domain error, so a saved vector can only be restored
                                    // exactly as it was returned.
                                    if (!hash.SequenceEqual(sStoredStateHashBytes))
                                        throw new DomainError("");

                                    // The offset 28 is the 16 hash bytes plus the 12 header bytes,
                                    // so a 36-byte vector leaves an 8-byte state.
                                    byte[] newGenState = new byte[uSaveValueBytes.Length - 28];
                                    // finally we have the seed value for non MLCG rng
                                    Array.Copy(uSaveValueBytes, 28, newGenState, 0, uSaveValueBytes.Length - 28);

                                    apl.PseudorandomGen.GenType = gen;
                                    // The state length passed is the number of bytes actually
                                    // present after the header.
                                    apl.PseudorandomGen.SetGenState(newGenState, newGenState.Length, discard);
                                    break;

                                default:
                                    throw new DomainError("");
                            }       // switch (avSeed.Type)
                        }
                    }               // else if (rank == 1)
                    else
                    {
                        // A seed item of rank 2 or more is a rank error.
                        throw new RankError("");
                    }
                }                   // else (arrType == DT.Aval)
            }                       // else
        }

        /// <summary>
        /// Builds the symbol entry for RL by wrapping the quad definition in a SymDefQuadVar inside
        /// a SymQuadRL.
        /// </summary>
        internal static SymQuad RL(string name, QDef qdef)
        {
            return new SymQuadRL(name, new SymDefQuadVar(qdef));
        }

        internal static bool IsValidMLCGSeed(int seed)
        {
            // The range is inclusive, so 1 and 2147483646 pass while 0 and 2147483647 fail.
            return seed >= 1 && seed <= 2147483646;
        }

        internal static bool IsValidRNGAlg(int liAlg)
        {
            // Only -3, -2, -1 and 0 are accepted.
            return liAlg is >= (-3) and <= 0;
        }

        internal static bool IsValidDiscardVal(long i64Discard, uint MaxDiscard)
        {
            // Discard values arrive as long, so a double above int range is rejected here before
            // callers cast it to int.
            return i64Discard >= 0 && i64Discard <= MaxDiscard;
        }

        /// <summary>
        /// Packs a BoolArray into just the bytes that hold its bits; for example, 11 bools give one
        /// whole byte plus a partial byte with 3 bits, so 2 bytes are returned.
        /// </summary>
        internal static byte[] CompactBool(BoolArray bools)
        {
            int intLength       = bools.Length;             // number of bools in the array
            int wholeBytes      = intLength >> 3;           // each byte contains 8 bools
            int remainderBools  = intLength & 7;            // the number of bools in the partial byte
            bool hasRemainder   = remainderBools > 0;       // is there a partial byte

            byte[] compactedBools = new byte[wholeBytes + (hasRemainder ? 1 : 0)];

            // Only as many bytes of the packed storage as hold every bool are copied.
            Buffer.BlockCopy(bools.PackedBytes, 0, compactedBools, 0, compactedBools.Length);

            // if the array does not contain a whole multiple of 8 bools
            // we clear any unused bits in the last byte
            // to avoid using them in the hash computation
            // that is used when a saved seed is reloaded
            if (hasRemainder)
            {
                // For 3 leftover bits, 0xFF00 >> 3 is 0x1FE0, which casts to the byte 0xE0 and
                // keeps only the top three bits of the last byte.
                compactedBools![wholeBytes] &= (byte)(0xFF00 >> remainderBools);
            }

            return compactedBools!;
        }
    }
}
