using System;

namespace BrideTo.Core;

/// <summary>
/// A random engine that Randomizer&lt;T&gt; draws from: Next gives values from 0 to Max; State is
/// the engine's whole state as bytes (⎕RL).
/// </summary>
public interface IRandomNumberGenerator : ICloneable
{
    uint Next();

    void Seed(uint seed);

    void Seed<T>(seed_seq<T> seedSeq);

    uint Max { get; }

    byte[] State { get; set; }
}
