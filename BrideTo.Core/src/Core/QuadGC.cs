/*
 * Implements ⎕GC. A numeric argument forces a garbage collection and reports memory figures. Text,
 * or a vector whose first item is the action name, runs a named action: help, latency, startnogc
 * or endnogc. Items after the name become an optional arg: one item is taken as is, and several
 * are packed into a nested vector. Each action branch then checks arg as it needs.
 */
using BrideTo.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.GC, "CodeBy: Chris", "Done", "Need to do documentation", dateOfCode: 14)]
        internal static Aval GC(Apl apl, Aval left, Aval right)
        {
            // Monadic only; the assertion is checked in debug builds alone, so otherwise a left
            // argument is ignored.
            Debug.Assert(left == null);

            //Range check right arg
            string action;
            Aval arg = null;
            if (right.IsNum())
            {
                int intRight = right.GetInt();
                // Slot 1 first holds total managed memory before collecting; GetTotalMemory(true)
                // lets a collection finish before it measures.
                double[] fullInfo = new double[] { 0, System.GC.GetTotalMemory(true) };
                // The collection below also compacts the large object heap, once.
                System.Runtime.GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
                // A negative number runs a full collection and leaves the Aval value pool
                // untouched.
                if (intRight < 0)
                {
                    //only type && NO value pool cleaning.
                    System.GC.Collect();
                }
                else
                {
                    //value pool && garbage. 
                    Aval.PurgePool();
                    // A non-negative number purges the value pool first, then forces a collection
                    // of generation n capped at MaxGeneration, so 5 becomes 2 when MaxGeneration
                    // is 2.
                    System.GC.Collect(Math.Min(intRight, System.GC.MaxGeneration), GCCollectionMode.Forced);
                }
                fullInfo[0] = System.GC.GetTotalMemory(true);
                // The result is (bytes after, bytes reclaimed): 10,000,000 before and 7,000,000
                // after gives 7000000 3000000. The second value is negative if memory grew in
                // between.
                fullInfo[1] -= fullInfo[0];

                return new Aval(fullInfo);
            }
            else
            {
                // A simple character argument is the whole action, with no arg.
                if (right.IsChars())
                {
                    action = right.GetString();
                }
                else if (right.Nelm > 0)
                {
                    // For a non-empty, non-character argument the first item names the action, so
                    // ('Latency' 2) gives action Latency and arg 2.
                    action = right.PickString(0);
                    switch (right.Type)
                    {
                        case DT.Aval:
                            if (right.Rank > 1) throw new RankError("");
                            // Items after the first become arg: exactly one is taken as is, while
                            // two or more are packed into a nested vector.
                            if (right.Nelm > 1)
                            {
                                if (right.Nelm == 2)
                                {
                                    arg = right.Pick(1);
                                }
                                else
                                {
                                    List<Aval> args = new List<Aval>();
                                    for (int i = 1; i < right.Nelm; i++)
                                    {
                                        args.Add(right.Pick(i));
                                    }
                                    arg = new Aval(args.ToArray());
                                }
                            }
                            break;
                        case DT.Char:
                            if (right.Rank > 1) throw new RankError("");
                            if (right.Nelm > 1)
                            {
                                if (right.Nelm == 2)
                                {
                                    // In the character case a single extra item is read as a
                                    // string and remade as a character vector.
                                    arg = Aval.MakeChars(right.PickString(1));
                                }
                                else
                                {
                                    List<Aval> args = new List<Aval>();
                                    for (int i = 1; i < right.Nelm; i++)
                                    {
                                        args.Add(right.Pick(i));
                                    }
                                    arg = new Aval(args.ToArray());
                                }
                            }
                            break;
                        default:
                            throw new DomainError("");
                    }
                }
                else
                {
                    // An empty non-character argument raises LengthError.
                    throw new LengthError("");
                }

                // Actions are compared in lower case, so 'LATENCY' and 'latency' reach the same
                // branch.
                switch (action.ToLower())
                {
                    case "help":
                    case "?":
                        {
                            // Help rejects any trailing argument.
                            if (arg != null)
                            {
                                throw new ArgumentError("⎕GC '" + action.ToLower() + "' does not accept an argument");
                            }

                            return new Aval(Aval.MakeCharMat(new string[] {
                    "⎕GC '?' or 'help'   ⍝ help information",
                    "⎕GC n               ⍝ Perform garbage collection:",
                    "                    ⍝ n >=0: Reset value pool and perform generation n GC",
                    "                    ⍝ n < 0: Perform GC without resetting value pool",
                    "                    ⍝ Returns:",
                    "                    ⍝ [1] total number of bytes after garbage collection",
                    "                    ⍝ [2] number of bytes reclaimed",
                    "⎕GC 'Latency' [int] ⍝ get/set GC latency mode:",
                    "                    ⍝ 0=Batch",
                    "                    ⍝ 1=Interactive (default)",
                    "                    ⍝ 2=LowLatency",
                    "                    ⍝ 3=SustainedLowLatency",
                    "                    ⍝ 4=NoGC (read only)",
                    "⎕GC 'StartNoGC'     ⍝ Start No GC Region (not yet implemented)",
                    "⎕GC 'EndNoGC'       ⍝ End No GC Region (not yet implemented)"
                }));
                        }
                    case "latency":
                        {
                            // With no argument, the current latency mode is returned as its
                            // integer value.
                            if (arg == null)
                            {
                                return new Aval((int)GCSettings.LatencyMode);
                            }

                            // The integer is cast to GCLatencyMode. Values 0 to 3 are applied, 4
                            // (NoGCRegion) is refused with ArgumentError, and any other value
                            // raises DomainError.
                            GCLatencyMode newMode = (GCLatencyMode)arg.GetInt();
                            switch (newMode)
                            {
                                case GCLatencyMode.Batch:
                                case GCLatencyMode.Interactive:
                                case GCLatencyMode.LowLatency:
                                case GCLatencyMode.SustainedLowLatency:
                                    GCSettings.LatencyMode = newMode;
                                    break;
                                case GCLatencyMode.NoGCRegion:
                                    throw new ArgumentError("⎕GC 'Latency' 4 cannot be set directly; use StartNoGC/EndNoGC");
                                default:
                                    throw new DomainError("");
                            }
                        }
                        // Setting the latency returns null, so the call yields no result value.
                        return null;
                    case "startnogc":
                        // Both no-GC region actions always raise NonceError.
                        throw new NonceError("⎕GC 'StartNoGC' not yet implemented");
                    case "endnogc":
                        throw new NonceError("⎕GC 'EndNoGC' not yet implemented");
                    default:
                        throw new ArgumentError("⎕GC '" + action + "' is not a recognized action");
                }
            }
        }        
    }
}
