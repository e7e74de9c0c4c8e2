/*
 * Reflection helpers check that a wrapped distribution's runtime type has a named method or
 * property, and read the type of a method's first parameter. Other helpers turn user-supplied seed
 * and generator names into a seed and a MathNet.Numerics Random generator. GetRandomSeed yields
 * the int that GetRandomSource takes as its seed.
 */
using System.Reflection;
using AlbeTix.Core.Interfaces;
using AlbeTix.Logger;
using BrideTo.Data;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Random;

namespace BrideTo.Core.PDist;

internal partial class PDistObject
{

    private Type Get1stArgType(PDistInstance instance, string methodName)
    {
        // CheckForMethod throws a DomainError first when the runtime type declares no method with
        // this name.
        CheckForMethod(instance, methodName);
        var methodReference = instance.dist.GetType().GetMethod(methodName);
        var args = methodReference.GetParameters();
        // A parameterless method is rejected here, so args[0] below always exists.
        if (args.Length == 0)
            throw new DomainError($"⎕PDist: Distribution Type: {
                instance.pDistName}: {methodName} has no arguments");
        return args[0].ParameterType;
    }

    private void CheckForMethod(PDistInstance instance, string methodName)
    {
        // Only methods declared on the runtime type are looked at.
        var methods = (IEnumerable<MethodInfo>)instance.dist.GetType().DeclaredMethods;
        // String.Equals compares ordinally and case-sensitively, so "Sample" does not match
        // "sample".
        if (!methods.Any(x => x.Name.Equals(methodName)))
            throw new DomainError($"⎕PDist: Distribution Type: {instance.pDistName}: {
                methodName} action not applicable");
    }

    private bool PropertyExists(PDistInstance instance, string propertyName)
    {
        var typer = instance.dist.GetType().GetProperty(propertyName);
        // GetProperty returns null when there is no public property of this name.
        return typer != null;
    }

    private int GetRandomSeed(string rSeedName)
    {
        int seed;
        // The keywords are matched case-insensitively, so "time", "Guid" and "ROBUST" all select a
        // MathNet seed generator.
        switch (rSeedName.ToUpperInvariant())
        {
            case "TIME":
                seed = RandomSeed.Time();
                break;
            case "GUID":
                seed = RandomSeed.Guid();
                break;
            case "ROBUST":
                seed = RandomSeed.Robust();
                break;
            default:
                // Any other text must parse as an Int32. For example, "42" gives seed 42, while
                // "abc" or "3000000000" (overflow) raise a DomainError.
                if (!Int32.TryParse(rSeedName, out seed))
                    throw new DomainError($"⎕PDist: right argument: rSeedName {
                        rSeedName} not recognized");
                break;
        }

        return seed;
    }

    private Random GetRandomSource(string rSrcName, int rSeed, bool threadSafe)
    {
        Random rSrc;
        // The generator name is upper-cased before matching, so "MersenneTwister" and
        // "mersennetwister" are equivalent. The seed and the threadSafe flag go unchanged to each
        // constructor.
        switch (rSrcName.ToUpperInvariant())
        {
            case "SYSTEMRANDOMSOURCE":
                rSrc = new SystemRandomSource(rSeed, threadSafe);
                break;
            case "MERSENNETWISTER":
                rSrc = new MathNet.Numerics.Random.MersenneTwister(rSeed, threadSafe);
                break;
            case "XORSHIFT":
                rSrc = new Xorshift(rSeed, threadSafe);
                break;
            case "MCG31M1":
                rSrc = new Mcg31m1(rSeed, threadSafe);
                break;
            case "MCG59":
                rSrc = new Mcg59(rSeed, threadSafe);
                break;
            case "WH1982":
                rSrc = new WH1982(rSeed, threadSafe);
                break;
            case "WH2006":
                rSrc = new WH2006(rSeed, threadSafe);
                break;
            case "MRG32K3A":
                rSrc = new Mrg32k3a(rSeed, threadSafe);
                break;
            case "PALF":
                rSrc = new Palf(rSeed, threadSafe);
                break;
            case "XOSHIRO256STARSTAR":
                rSrc = new Xoshiro256StarStar(rSeed, threadSafe);
                break;
            // An unrecognized generator name raises a DomainError rather than falling back to a
            // default generator.
            default:
                throw new DomainError($"⎕PDist: right argument: rSrcName {
                    rSrcName} not recognized");
        }

        return rSrc;
    }
}
