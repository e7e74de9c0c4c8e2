/*
 * Collects generated source text and per-primitive, per-type tables of method names and result
 * types. Line and Out append to the shared code builder. Type translates between a one-letter type
 * code and its name, C# type and DT, in either direction. The dyadic AddNodes gets or creates the
 * GNodes for a primitive and type pair through FindNodes, threads four named nodes into its lists
 * with AddNode, and appends the result letter to dsTails; the monadic AddNodes only appends to
 * msTails. gnodes, dsTails and msTails start as null! and are not allocated by the constructor or
 * by these methods, so they must exist before either AddNodes runs.
 */
namespace BrideTo.Core;

using System.Text;
using BrideTo.Data;

using static BrideTo.Data.DT;
#nullable enable

public partial class Prim
{
    public partial class Gen
    {
        string? dyScalarModel;
        string? monScalarModel;
        void Line(string line)
        {
            code.AppendLine(line);
        }

        void Out(string s)
        {
            code.Append(s);
        }

        /// <summary>
        /// Output buffer shared by Line and Out, pre-sized to one million characters.
        /// </summary>
        StringBuilder code = new StringBuilder(1000000);

        // General method: create a table of method nodes for each primitive/left-type/right-type combination
        GNodes[,,] gnodes = null!;   // [,,] = [DSF,DT,DT]
        /// <summary>
        /// Holds, per dyadic primitive and left/right type, the result-type letters in the order
        /// AddNodes recorded them; results Int then Dbl give "id".
        /// </summary>
        string[,,] dsTails = null!;   // [,,] = [DSF,DT,DT]
        /// <summary>
        /// The same letter strings for monadic primitives, keyed by primitive and right type.
        /// </summary>
        string[,] msTails = null!;  // [,] = [MSF,DT]

        public Gen()
        {
        }

        /// <summary>
        /// Any letter other than the eight listed throws DTError; for example 'd' gives "Double",
        /// "double" and Dbl.
        /// </summary>
        internal static void Type(char c, out string name, out string type, out DT dt)
        {
            switch (c)
            {
            case 'z': name = "Zc"; type = "byte"; dt = DT.Zc; break;
            case 'c': name = "Char"; type = "char"; dt = Char; break;
            case 'u': name = "Ucs"; type = "uint"; dt = DT.Ucs; break;
            case 's': name = "String"; type = "string"; dt = Str; break;
            case 'b': name = "Bool"; type = "bool"; dt = Bool; break;
            case 'i': name = "Int"; type = "int"; dt = Int; break;
            case 'd': name = "Double"; type = "double"; dt = Dbl; break;
            case 'a': name = "Aval"; type = "Aval"; dt = DT.Aval; break;
            default: throw new DTError("");
            }
        }

        /// <summary>
        /// Inverse of the letter form; a DT outside the eight listed throws DTError.
        /// </summary>
        internal static void Type(DT dt, out string name, out string type, out char c)
        {
            switch (dt)
            {
            case DT.Zc: name = "Zc"; type = "byte"; c = 'z'; break;
            case Char: name = "Char"; type = "char"; c = 'c'; break;
            case DT.Ucs: name = "Ucs"; type = "uint"; c = 'u'; break;
            case Str: name = "String"; type = "string"; c = 's'; break;
            case Bool: name = "Bool"; type = "bool"; c = 'b'; break;
            case Int: name = "Int"; type = "int"; c = 'i'; break;
            case Dbl: name = "Double"; type = "double"; c = 'd'; break;
            case DT.Aval: name = "Aval"; type = "Aval"; c = 'a'; break;
            default: throw new DTError("");
            }
        }

        void AddNodes(DSF prim, DT dtLeft, string sLeft, DT dtRight, string sRight, DT dtRes, string sRes)
        {
            // create "Dyadic_Add_DoubleArray_String", etc.
            GNodes gnodes = FindNodes(prim, dtLeft, dtRight);
            // With prim Add, sLeft "Int", sRight "Double" and sRes "Double", this name is
            // Dyadic_Add_Int_Double_Double and the array/array one is
            // Dyadic_Add_IntArray_DoubleArray_Double.
            AddNode(ref gnodes.DyadicPath, dtRes, $"Dyadic_{prim.ToString()}_{sLeft}_{sRight}_{sRes}");
            AddNode(ref gnodes.DyadicArrayArray, dtRes, $"Dyadic_{prim.ToString()}_{sLeft}Array_{sRight}Array_{sRes}");
            AddNode(ref gnodes.DyadicArrayScalar, dtRes, $"Dyadic_{prim.ToString()}_{sLeft}Array_{sRight}Scalar_{sRes}");
            AddNode(ref gnodes.DyadicScalarArray, dtRes, $"Dyadic_{prim.ToString()}_{sLeft}Scalar_{sRight}Array_{sRes}");

            // append the result type's letter to the tail string for this combination
            Type(dtRes, out var _, out var _, out var resT);
            // The first result for a combination starts a one-letter string; later ones are
            // appended to it.
            var s = dsTails[(int)prim, (int)dtLeft, (int)dtRight];
            if (s == null)
                dsTails[(int)prim, (int)dtLeft, (int)dtRight] = new string(resT,1);
            else
                dsTails[(int)prim, (int)dtLeft, (int)dtRight] = s + resT;
        }

        GNodes FindNodes(DSF prim, DT dtLeft, DT dtRight)
        {
            GNodes? nodes = gnodes[(int) prim, (int)dtLeft, (int)dtRight];
            if (nodes == null)
            {
                nodes = new GNodes();
                gnodes[(int)prim, (int)dtLeft, (int)dtRight] = nodes;
            }
            return nodes;
        }

        /// <summary>
        /// Walks the list through ref so a new node can be stored into the null link it reaches; a
        /// node is appended only when its dtRes exceeds that of every node passed, keeping each
        /// list in strictly ascending dtRes order.
        /// </summary>
        void AddNode(ref GNode prev, DT dtRes, string name)
        {
            if (prev == null)
            {
                prev = new GNode(dtRes, name);
                return;
            }
            if (prev.dtRes < dtRes)
            {
                if (prev.next != null)
                {
                    AddNode(ref prev.next, dtRes, name);
                    return;
                }
                prev.next = new GNode(dtRes, name);
                return;
            }
            // An equal or smaller dtRes is reported through Log.Assert and the new node is not
            // linked in.
            GNode node = new GNode(dtRes, name);
            Log.Assert(false, "Gen.AddNode order error: Previous node dtRes not greater than new node: node=(" + node.ToString() + ") prev=(" + prev.ToString() + ")");
        }

        /// <summary>
        /// Monadic primitives get no nodes here, only a result letter in msTails.
        /// </summary>
        void AddNodes(MSF prim, DT dtRight, string sRight, DT dtRes, string sRes)
        {
            Type(dtRes, out var _, out var _, out char resT);
            var s = msTails[(int)prim, (int)dtRight];
            if (s == null)
                msTails[(int)prim, (int)dtRight] = new string(resT,1);
            else
                msTails[(int)prim, (int)dtRight] = s + resT;
        }
    }
}
