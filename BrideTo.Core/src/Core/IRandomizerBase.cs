using System;

namespace BrideTo.Core;

/// <summary>
/// The generator behind ⎕RL (PseudorandomNumGen.randBase), whatever its engine: draws, seeding,
/// the count of values to discard, and the state as bytes. GenType is the engine's type code.
/// </summary>
public interface IRandomizerBase : ICloneable
{
    int RollInt(int n);

    double RollDouble(double n, bool isZero = false);

    void SetSeed(uint seed, int discardVal);

    void SetSeed<U>(seed_seq<U> seedSeq, int discardVal);

    void SetDiscard(int discardVal);

    void GetState(out byte[] state, out int n, out int discardVal);

    bool SetState(byte[] state, int n, int discardVal);

    int GenType { get; set; }
}
