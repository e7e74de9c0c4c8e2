// The usings every file of BrideTo.Core takes for granted.
// The ⎕-name ids are the enum BrideTo.Core.Q (Core/Enums.Quad.cs): inside namespace BrideTo.Core that
// type is found before any file-level alias, so the files that alias Q to BrideTo.Data.Parse.QuadName,
// those with `using static BrideTo.Core.Q;` and those with no using for it all bind Q to the same enum.
// A global alias `Q` cannot be used: it would clash with the per-file aliases (CS1537).
global using BrideTo.Data;
global using static System.Runtime.CompilerServices.MethodImplOptions;
// Prim.Dispatch.cs tags its element routines [Prim(Fn = Day.TIMES)]: the dyadic scalar function ids (PrimAttribute.Classify
// also takes Fn from DSF).
global using Day = BrideTo.Core.Prim.DSF;
