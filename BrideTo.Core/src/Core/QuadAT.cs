/*
 * Reports integer facts about each name in the right argument, looked up at the scope that
 * ParseScope derives from the left argument. Scope kind 1 selects QDat1 with three columns per
 * name, and kind 2 selects QDat2 with seven. The chosen writer fills one output row per name. A
 * single name yields an integer vector, and several names yield an integer matrix.
 */
using System;
using BrideTo.Data;
using aMC = BrideTo.Data.MC;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.AT, "CodeBy: Morgan",
            "Done", null, null, null, null, null, null, null, 9)]
        internal static Aval AT(Apl apl, Aval left, Aval right)
        {
            int rows = 0, cols = 0, rank = 0;

            // A scalar or vector right argument is one name of cols characters and gives a vector
            // result. A matrix gives one name per row and a matrix result.
            switch ( right.Rank )
            {
                case 0:
                    rows = 1;
                    cols = 1;
                    rank = 1;
                    break;
                case 1:
                    rows = 1;
                    cols = right.Shape[0];
                    rank = 1;
                    break;
                case 2:
                    rows = right.Shape[0];
                    cols = right.Shape[1];
                    rank = 2;
                    break;
                default:
                    throw new RankError();
            }

            // if right nelm == 0, we don't care about the contents.
            if ( right.Nelm > 0 && right.Type is not (DT.Zc or DT.Char or DT.String) )
            {
                throw new DomainError();
            }

            var arrayIndices = ParseScope(apl, left, out var scopeType);

            Qdat qdat;
            int outCols=0;
            switch ( scopeType )
            {
                case 1:
                    outCols = 3;
                    qdat = QDat1;
                    break;
                case 2:
                    outCols = 7;
                    qdat = QDat2;
                    break;
                case 3:
                case 4:
                    throw new NonceError();
                default:
                    throw new DomainError();
            }

            Chars names;
            switch ( right.Type )
            {
                case DT.Zc:
                    names = new Chars(right.ZcValues);
                    break;
                case DT.Char:
                    names = new Chars(right.CharValues);
                    break;
                // This arm is reached only by empty arguments that are neither Zc, Char nor
                // String, since Zc and Char match above. The loop then parses an empty character
                // range.
                case not DT.String when right.Nelm == 0:
                    names = ""; // an empty argument of any type names as an empty text
                    break;
                default:
                {
                    // String-typed names are laid out as a character matrix with one row per name,
                    // and rows and cols come from that matrix. A scalar holding one name keeps
                    // rank 1 and so still gives a vector result.
                    var matrix = new CharRepr(right, apl.aplSysState.CharScalarAsCharVectInCmCnCvDefFx).MatrixRepr(null);

                    names = new Chars(matrix.CharValues);
                    rows = matrix.Shape[0];
                    cols = matrix.Shape[1];
                    if (right.Rank > 0 || rows > 1)
                        rank = 2;
                    break;
                }
            }

            var res = rank == 2
                ? new Aval(DT.Int, rows, outCols)
                : new Aval(DT.Int, outCols);
            var vals = res.IntValues;

            int c0 = 0, out0 = 0;
            // Each pass reads characters r×cols up to (r+1)×cols and writes outCols ints starting
            // at out0. With a 2×5 matrix and scope kind 1, row 1 reads characters 5 to 9 and fills
            // output slots 3 to 5.
            for ( var r = 0; r < rows; r++, out0 += outCols )
            {
                var sym = apl.ParseName(names, r * cols + c0, r * cols + cols);
                var def = apl.SymDefAtScope(sym, arrayIndices);
                qdat(vals, out0, def);
            }

            return res;
        }

        /// <summary>
        /// Slot 0 becomes 1 for a variable with a value, or for a function with a value whose code
        /// block is flagged External or is a Fn with a ResName. Slot 1 is the valence: 0 nilad, 1
        /// monad or method, 2 dyad or ambivalent. Variables return before slot 1 is set, and a null
        /// definition leaves all three slots at 0.
        /// </summary>
        public static void QDat1(int[] output, int idx, SymDef def)
        {
            output[idx] = 0; // not var
            output[idx + 1] = 0; // niladic
            output[idx + 2] = 0; // not external object

            if ( def is null )
                return;

            switch ( def.Kind )
            {
                case SymKind.Var:

                    // the only two values that the first column can have
                    if ( def.HasValue )
                    {
                        output[idx] = 1; // var
                    }
                    else
                    {
                        output[idx] = 0; // not var, no value
                    }

                    return;

                case SymKind.Nilad:
                    output[idx + 1] = 0;
                    break;

                case SymKind.Monad:
                case SymKind.Method:
                    output[idx + 1] = 1;
                    break;

                case SymKind.Dyad:
                    output[idx + 1] = 2;
                    break;

                case SymKind.Ambi:
                    output[idx + 1] = 2;
                    break;
            }

            if ( !def.HasValue )
                return;

            var cb = def.GetCodeBlock();
            if ( (cb.Flags & FnFlags.External) != 0 ) // External
                output[idx] = 1;
            else if ( cb.Type == CodeBlockType.Fn )
            {
                if ( cb.ResName is not null ) // EXTERNAL
                    output[idx] = 1;
                else // regular UDFO
                    output[idx] = 0;
            }
        }

        /// <summary>
        /// The seven slots stay zero unless the definition is a function kind that has a value. In
        /// that case StoreTimeStamp writes the code block's timestamp starting at idx.
        /// </summary>
        public static void QDat2(int[] output, int idx, SymDef def)
        {
            // the only combined set of specs which permits the second variant to respond
            if ( def is null || !def.HasValue || (def.Kind is not (SymKind.Ambi or SymKind.Dyad or SymKind.Monad or SymKind.Nilad or SymKind.Method)) )
            {
                for ( var i = 0; i < 7; i++ )
                    output[idx + i] = 0;

                return;
            }

            DateTime ts = def.GetCodeBlock().Timestamp;
            Files.AplTime.StoreTimeStamp(ts, output, idx);
        }
    }
}
