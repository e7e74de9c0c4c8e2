/*
 * Converts values between the interpreter and an R engine through R.NET for ⎕RNET, rounds doubles
 * for ⎕ROUND, and finds the rows of one array among the rows of another for ⎕ROWFIND. R results
 * pass through GetCsValue, which turns a SymbolicExpression into CLR arrays, and GetAplValue then
 * builds an Aval from those arrays. The reverse path, GetSymbolicExpressionFromAval, builds R
 * objects on the instance's rEngine by element type and rank. ROWFIND checks valence and nesting,
 * then dispatches on the pair of argument types to a Zc, character, string, boolean, integer or
 * double search. The *_Optimized variants handle common rank pairs themselves and pass the rest to
 * the general routines, using the row helpers, which read the row-major ravel at offset row ×
 * columns, and the match helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrideTo.Data;
using RDotNet;
using DataException = BrideTo.Data;

namespace BrideTo.Core {
    internal partial class Quad {
        /// <summary>
        /// Get CLR Values from a R SymbolicExpression.
        /// </summary>
        /// <param name="sExpr"></param>
        /// <returns></returns>
        static private object GetCsValue(SymbolicExpression sExpr) {

            // Every branch below either assigns retv or throws, so the null-forgiving start value
            // is never returned.
            object retv = null!;
            // Collects the converted elements for the list branch; the other branches leave it
            // empty.
            var list = new List<object>();
            // The data-frame test comes before the list test, and the matrix test before the
            // vector test, so the more specific shape decides which conversion runs.
            if (sExpr.IsDataFrame()) {

                // length/ncols returns the number of columns
                //1
                var df = sExpr.AsDataFrame();
                var cnames = df.ColumnNames;
                var rnames = df.RowNames;
                var nrows = df.RowCount;
                var ncols = df.ColumnCount;
                //2
                var array = Array.CreateInstance(typeof(object), ncols + 1, nrows + 1);
                // The result puts columns on the first axis and rows on the second, each with one
                // extra slot for names. A frame of 2 columns and 3 rows gives a 3×4 array: [0,0]
                // is a blank char, [1..2,0] hold the column names, [0,1..3] the row names, and
                // [1+c,1+r] the cell of column c, row r.
                array.SetValue(' ', 0, 0);
                //3
                for (var i = 0; i < cnames.Length; i++) {
                    var cname = cnames[i];
                    // A null column name becomes an empty char vector, so every header cell holds
                    // a char[].
                    var name = cname == null ? "".ToCharArray() : cname.ToCharArray();

                    array.SetValue(name, i + 1, 0);
                }
                //4
                for (var i = 0; i < rnames.Length; i++) {
                    var rname = rnames[i];
                    // Row names go along index [0, i+1], mirroring the column names on [i+1, 0],
                    // with the same null-to-empty rule.
                    var name = rname == null ? "".ToCharArray() : rname.ToCharArray();

                    array.SetValue(name, 0, i + 1);
                }

                // Each column is copied according to its R storage type. Any other storage type
                // stops the whole conversion with a DOMAIN ERROR that names the zero-based column
                // number.
                for (var iCol = 0; iCol < ncols; iCol++) {
                    var col = df[iCol];
                    switch (col.Type) {
                        case RDotNet.Internals.SymbolicExpressionType.LogicalVector:
                            var logicals = col.AsLogical().ToArray();
                            for (var i = 0; i < nrows; i++) {
                                // Cells land at [1 + column, 1 + row], past the name slots.
                                array.SetValue(logicals[i], 1 + iCol, 1 + i);
                            }
                            break;
                        case RDotNet.Internals.SymbolicExpressionType.IntegerVector:
                            var ints = col.AsInteger().ToArray();
                            for (var i = 0; i < nrows; i++) {
                                array.SetValue(ints[i], 1 + iCol, 1 + i);
                            }
                            break;
                        case RDotNet.Internals.SymbolicExpressionType.NumericVector:
                            var dbls = col.AsNumeric().ToArray();
                            for (var i = 0; i < nrows; i++) {
                                array.SetValue(dbls[i], 1 + iCol, 1 + i);
                            }
                            break;
                        case RDotNet.Internals.SymbolicExpressionType.CharacterVector:
                            var strs = col.AsCharacter().ToArray();
                            for (var i = 0; i < nrows; i++) {
                                // Missing strings become empty char vectors, matching the
                                // treatment of names.
                                array.SetValue((strs[i] ?? "").ToCharArray(), 1 + iCol, 1 + i);
                            }
                            break;
                        default:
                            throw new DataException.DomainError($"⎕RNET: Dataframe: R-column# {iCol} has no representation in APL64");
                    }
                }
                retv = array;

            } else if (sExpr.IsList()) {

                //We expect only a vector of expr's, no list of lists
                //Results into a Vector of SymbolicExpressions
                var dict = sExpr.AsList();

                // Each list element becomes one entry of the result vector, converted by its own
                // type, and the element order is kept.
                for (var i = 0; i < dict.Length; i++) {
                    switch (dict[i].Type) {
                        // A nested list is converted item by item through GetCsValue itself, so
                        // its items may be frames, matrices or vectors. An item of any other kind
                        // raises the same DOMAIN ERROR.
                        case RDotNet.Internals.SymbolicExpressionType.List:
                            var propList = dict[i].AsList();
                            var iList = new List<object>();
                            for (int j = 0; j < propList.Length; j++) {
                                var item = GetCsValue(propList[j]);
                                iList.Add(item);
                            }

                            // The converted items of one nested list are stored together as a
                            // single object[] entry.
                            list.Add(iList.ToArray());
                            break;

                        case RDotNet.Internals.SymbolicExpressionType.LogicalVector:
                            var logicals = dict[i].AsLogical().ToArray();
                            // Vector elements keep their CLR array type (bool[], int[] or
                            // double[]) and each is stored as one entry of the result.
                            list.Add(logicals);
                            break;
                        case RDotNet.Internals.SymbolicExpressionType.IntegerVector:
                            var ints = dict[i].AsInteger().ToArray();
                            list.Add(ints);
                            break;
                        case RDotNet.Internals.SymbolicExpressionType.NumericVector:
                            var doubles = dict[i].AsNumeric().ToArray();
                            list.Add(doubles);
                            break;
                        case RDotNet.Internals.SymbolicExpressionType.CharacterVector:
                            // A character element with one string becomes that text, and any other
                            // length becomes a vector of strings.
                            var strings1 = dict[i].AsCharacter().ToArray();
                            // A missing string is read as empty in both forms.
                            list.Add(strings1.Length == 1 ? (object)(strings1[0] ?? "").ToCharArray() : strings1.Select(s => (s ?? "").ToCharArray()).ToArray());
                            break;
                        default:
                            throw new DataException.DomainError("⎕RNET: Result has no representation in APL64"); 
                    }
                }
                // The result is an object[] with one entry per list element.
                retv = list.ToArray();

            } else if (sExpr.IsMatrix()) {
                // The matrix is dispatched on the element type of its storage, and the row and
                // column counts come from the matrix accessor.
                switch (sExpr.Type) {
                    case RDotNet.Internals.SymbolicExpressionType.LogicalVector:
                        var logMat = sExpr.AsLogicalMatrix();
                        retv = new bool[logMat.RowCount, logMat.ColumnCount];
                        // CopyTo fills the whole rows×columns destination, starting at offset 0 in
                        // both source and destination.
                        logMat.CopyTo(retv as bool[,], logMat.RowCount, logMat.ColumnCount, 0,0,0,0);
                        break;
                    case RDotNet.Internals.SymbolicExpressionType.IntegerVector:
                        var intMat = sExpr.AsIntegerMatrix();
                        retv = new int[intMat.RowCount,intMat.ColumnCount];
                        intMat.CopyTo(retv as int[,], intMat.RowCount, intMat.ColumnCount, 0, 0, 0, 0);
                        break;
                    case RDotNet.Internals.SymbolicExpressionType.NumericVector:
                        var intDoubles = sExpr.AsNumericMatrix();
                        retv = new double[intDoubles.RowCount,intDoubles.ColumnCount];
                        intDoubles.CopyTo(retv as double[,], intDoubles.RowCount, intDoubles.ColumnCount, 0, 0, 0, 0);
                        break;
                    case RDotNet.Internals.SymbolicExpressionType.CharacterVector:
                        var strMat =sExpr.AsCharacterMatrix();
                        // Character matrices become an object array holding one char vector per
                        // cell, because strings of different lengths cannot share one char matrix.
                        var apl64Array = Array.CreateInstance(typeof(object), strMat.RowCount, strMat.ColumnCount);
                        for (var iRow = 0; iRow < strMat.RowCount; iRow++) {
                            for (var iCol= 0; iCol < strMat.ColumnCount; iCol++) {
                                apl64Array.SetValue((strMat[iRow,iCol] ?? "").ToCharArray(), iRow, iCol);
                            }
                        }
                        retv = apl64Array;
                        break;
                    default:
                        throw new DataException.DomainError("⎕RNET: Result has no representation in APL64"); 
                }

            } else if (sExpr.IsVector()) {
                // Plain vectors map straight to CLR arrays of the same element type.
                switch (sExpr.Type) {
                    case RDotNet.Internals.SymbolicExpressionType.LogicalVector:
                        retv = sExpr.AsLogical().ToArray();
                        break;
                    case RDotNet.Internals.SymbolicExpressionType.IntegerVector:
                        retv = sExpr.AsInteger().ToArray();
                        break;
                    case RDotNet.Internals.SymbolicExpressionType.NumericVector:
                        retv = sExpr.AsNumeric().ToArray();
                        break;
                    case RDotNet.Internals.SymbolicExpressionType.CharacterVector:
                        var chars = sExpr.AsCharacter();

                        //or as a array of char arrays
                        var iList = new List<char[]>();

                        foreach (var item in chars) {
                            iList.Add((item ?? "").ToCharArray());
                        }
                        retv = iList.ToArray();
                        break;
                    default:
                        throw new DataException.DomainError("⎕RNET: Result has no representation in APL64");
                }

            } else {
                throw new DataException.DomainError("⎕RNET: Result has no representation in APL");
            }
            return retv;
        }

        /// <summary>
        /// Converts an R result into an interpreter value.
        /// </summary>
        private static Aval GetAplValue(SymbolicExpression sExpr) {

            // The conversion has two stages: GetCsValue produces CLR arrays, and Aval.NetToAval
            // builds the interpreter value from them.
            var csValue = GetCsValue(sExpr);
            Aval res = Aval.NetToAval(csValue, out int rc, out string err);
            // A return code of 1 marks a failed conversion; its message is passed on inside a
            // DOMAIN ERROR tagged ⎕RNET.
            if (rc == 1) {
                throw new DataException.DomainError($"⎕RNET: {err}");
            }
            return res;
        }

        /// <summary>
        /// Get SymbolicExpressions from Avar.
        /// </summary>
        /// <param name="aval"></param>
        /// <returns></returns>
        static private SymbolicExpression GetSymbolicExpressionFromAval(Apl apl, Aval aval) {
            SymbolicExpression ret; 
            // All R objects are created on the R engine held by this interpreter instance.
            var engine = apl.rEngine;
            
            // The type switch runs on the value returned by Prim.EnString, not on the argument as
            // given.
            aval = Prim.EnString(apl, aval);

            // For each element type, rank 0 maps to an R scalar, rank 1 to an R vector and rank 2
            // to an R matrix. Higher ranks raise DOMAIN ERROR.
            switch (aval.Type) { 
                    case DT.String:
                        switch (aval.Rank) {
                            case 0:
                        
                                ret = engine.CreateCharacter(aval.StringValues[0]);
                                break;
                            case 1:
                                ret = engine.CreateCharacterVector(aval.StringValues);
                                break;
                            case 2:
                                // Fill2dMatFromAval is given the flat values and the shape, and
                                // its result is cast to the two-dimensional CLR array that the R
                                // matrix factory takes.
                                var charMat = Aval.Fill2dMatFromAval(aval.StringValues, aval.Shape);
                                ret = engine.CreateCharacterMatrix(charMat as string[,]);
                                break;
                            default:
                                throw new DataException.DomainError($"⎕RNET: Values: String: Rank {aval.Rank} > 2");
                        }
                        break;
                    case DT.Int:
                        switch (aval.Rank) {
                            case 0:
                                ret = engine.CreateInteger(aval.IntValues[0]);
                                break;
                            case 1:
                                ret = engine.CreateIntegerVector(aval.IntValues);
                                break;
                            case 2:
                                var intMat = Aval.Fill2dMatFromAval(aval.IntValues, aval.Shape);
                                ret = engine.CreateIntegerMatrix(intMat as int[,]);
                                break;
                            default:
                                throw new DataException.DomainError($"⎕RNET: Values: Integer: Rank {aval.Rank} > 2");
                        }
                        break;
                    case DT.Double:
                        switch (aval.Rank) {
                            case 0:
                                ret = engine.CreateNumeric(aval.DoubleValues[0]);
                                break;
                            case 1:
                                ret = engine.CreateNumericVector(aval.DoubleValues);
                                break;
                            case 2:
                                var doubleMat = Aval.Fill2dMatFromAval(aval.DoubleValues, aval.Shape);
                                ret = engine.CreateNumericMatrix(doubleMat as double[,]);                            
                                break;
                            default:
                                throw new DataException.DomainError($"⎕RNET: Values: Double: Rank {aval.Rank} > 2");
                        }
                        break;
                    case DT.Bool:
                        switch (aval.Rank) {
                            case 0:
                                ret = engine.CreateLogical(aval.AsBool()[0]);
                                break;
                            case 1:
                                ret = engine.CreateLogicalVector(aval.AsBool());
                                break;
                            case 2:
                                // Booleans are read through AsBool and copied to an array before
                                // the matrix is built.
                                var bitMat = Aval.Fill2dMatFromAval(aval.AsBool().ToArray(), aval.Shape);
                                ret = engine.CreateLogicalMatrix(bitMat as bool[,]);
                                break;
                            default:
                                throw new DataException.DomainError($"⎕RNET: Values: Double: Rank {aval.Rank} > 2");
                        }
                        break;
                    // Nested values are converted recursively. A scalar enclosure is unwrapped,
                    // and a vector becomes an R generic vector whose items are the converted
                    // elements. Nested arrays of rank 2 or more are refused.
                    case DT.Aval:
                        switch (aval.Rank) {
                            case 0:
                                ret = GetSymbolicExpressionFromAval(apl, aval.AvalValues[0]);
                                break;
                            case 1:
                                // The GenericVector is sized to the element count and then filled
                                // slot by slot, so its order matches the APL vector.
                                var nested = new GenericVector(engine, aval.AvalValues.Length);
                                for (int i = 0; i < aval.AvalValues.Length; i++) {
                                    nested[i] = GetSymbolicExpressionFromAval(apl, aval.AvalValues[i]);
                                }
                                ret = nested as SymbolicExpression;
                                break;
                            default:
                                throw new DataException.DomainError($"⎕RNET: Values: Rank {aval.Rank} > 1");
                        }
                        break;
                    default:
                        throw new DataException.DomainError($"⎕RNET: Datatype {aval.Type} not supported"); 
            }
            return ret;
        }

        /// <summary>
        /// Round
        /// </summary>
        /// <param name="apl"></param>
        /// <param name="avLeft"></param>
        /// <param name="avRight"></param>
        /// <returns></returns>
        [DevStatus(Q.ROUND,
            "CodeBy: Sam")]
        internal static Aval ROUND(Apl apl, Aval avLeft, Aval avRight) {
            // These are the defaults when there is no left argument: 2 decimal digits and option
            // 1, which as a MidpointRounding is AwayFromZero.
            var roundDigits = 2;
            var roundOption = 1;
            // The left argument is a scalar digit count, a one-item vector holding it, or a
            // two-item vector of digits and rounding option. Longer vectors give LENGTH ERROR and
            // higher ranks give RANK ERROR.
            if (avLeft is not null) {
                switch (avLeft.Rank) {
                    case 0:
                        roundDigits = avLeft.GetInt();
                        // Math.Round accepts at most 15 fractional digits, so the range 0 to 15 is
                        // enforced before any rounding.
                        if (roundDigits < 0 || roundDigits > 15)
                            throw new DataException.DomainError($"⎕Round: 0 < #digits < 16");
                        break;
                    case 1:
                        switch (avLeft.Shape[0]) {
                            case 1:
                                roundDigits = avLeft.Pick(0).GetInt();
                                break;
                            case 2:
                                roundDigits = avLeft.Pick(0).GetInt();
                                roundOption = avLeft.Pick(1).GetInt();
                                // The option is cast straight to MidpointRounding, whose members 0
                                // to 4 are ToEven, AwayFromZero, ToZero, ToNegativeInfinity and
                                // ToPositiveInfinity. For example, 2.5 rounded to 0 digits gives 3
                                // under option 1 and 2 under option 0.
                                if (roundOption < 0 || roundOption > 4)
                                    throw new DataException.DomainError($"⎕Round: 0 < roundOption < 5");
                                break;
                            default:
                                throw new DataException.LengthError("");
                        }
                        if (roundDigits < 0 || roundDigits > 15)
                            throw new DataException.DomainError($"⎕Round: 0 < #digits < 16");
                        break;
                    default:
                        throw new DataException.RankError("");
                }
            }
            // Only double arrays are rounded; a right argument of any other type is returned
            // unchanged.
            switch (avRight.Type) {
                case DT.Double:
                    // The result has the right argument's shape and is filled element by element
                    // over the ravel.
                    var res = new Aval(DT.Double, avRight.Shape);
                    for (int i = 0; i < avRight.DoubleValues.Length; i++) {
                        res.DoubleValues[i] = Math.Round(avRight.DoubleValues[i], roundDigits, (MidpointRounding)roundOption);
                    }
                    res.IpDemote();
                    return res;

                default:
                    return avRight;
            }
        }

        /// <summary>
        /// Find the first occurance of the left argument rows in the right argument rows
        /// </summary>
        /// <param name="apl">Current workspace</param>
        /// <param name="avLeft">Left argument</param>
        /// <param name="avRight">Right argument</param>
        /// <returns>Aval</returns>
        [DevStatus(Q.ROWFIND,
            "CodeBy: Sam",
            "Done")]
        internal static Aval ROWFIND(Apl apl, Aval avLeft, Aval avRight) {
            // A missing left argument gives VALENCE ERROR, and a nested argument gives DOMAIN
            // ERROR. Otherwise the type pair picks the search, tested in this order: both Zc; both
            // character or Zc in any mix; both strings; both boolean; integer and boolean mixes;
            // then any mix of double, integer and boolean, compared as doubles. Two booleans must
            // reach ROWFINDBOOL before the wider integer test catches them. Any other pair, such
            // as character against number, gives DOMAIN ERROR.
            return avLeft is null
              ? throw new DataException.ValenceError("") // valence
              : !avLeft.IsSimple || !avRight.IsSimple
              ? throw new DataException.DomainError("")
              : avLeft.Type is DT.Zc && avRight.Type is DT.Zc ? ROWFINDZC_Optimized(apl, avLeft, avRight) : avLeft.IsCharOrZc() && avRight.IsCharOrZc() ? ROWFINDCHAR_Optimized(apl, avLeft, avRight) : avLeft.Type is DT.String && avRight.Type is DT.String ? ROWFINDSTRING_Optimized(apl, avLeft, avRight) : avLeft.Type is DT.Bool && avRight.Type is DT.Bool ? ROWFINDBOOL(apl, avLeft, avRight) : (avLeft.Type is DT.Int || avLeft.Type is DT.Bool) && (avRight.Type is DT.Int || avRight.Type is DT.Bool) ? ROWFINDINT(apl, avLeft, avRight) : (avLeft.Type is DT.Double || avLeft.Type is DT.Int || avLeft.Type is DT.Bool) && (avRight.Type is DT.Double || avRight.Type is DT.Int || avRight.Type is DT.Bool) ? ROWFINDDOUBLE(apl, avLeft, avRight) : throw new DataException.DomainError("");
        }

        /// <summary>
        /// Get a String from a 2-dim CHARMAT or 2-dim ZCURPOSMAT
        /// </summary>
        /// <param name="aval"></param>
        /// <param name="rowN"></param>
        /// <returns></returns>
        private static string GetCharMatRow(Aval aval, int rowN) {
            // Rows are read from the row-major ravel at offset rowN × columns; for a 3×4 matrix,
            // row 2 is elements 8 to 11. Zc data is turned into chars through Chars.ToChar, so
            // both storage kinds yield strings that can be compared with each other.
            var s = aval.Shape;
            var cols = s[1];
            if (aval.Type == DT.Zc) {
                var matV = aval.ZcValues;
                var rowZV = new byte[cols];
                Array.Copy(matV, rowN * cols, rowZV, 0, cols);
                return new string(Chars.ToChar(rowZV));
            } else {
                var matV = aval.CharValues;
                var rowZV = new char[cols];
                Array.Copy(matV, rowN * cols, rowZV, 0, cols);
                return new string(rowZV);
            }
        }

        private static string[] GetStringMatRow(Aval aval, int rowN) {
            var s = aval.Shape;
            var cols = s[1];
            var matV = aval.StringValues;
            // The row is copied into a new array of the row width.
            var rowZV = new string[cols];
            Array.Copy(matV, rowN * cols, rowZV, 0, cols);
            return rowZV.ToArray();
        }

        private static bool StringVecMatch(string[] sL, string[] sR) {
            // Rows of different widths never match; otherwise every element must be equal under
            // ordinal comparison, so case and culture are not folded.
            if (sL.Length != sR.Length)
                return false;
            for (int i = 0; i < sL.Length; i++) {
                if (!sL[i].Equals(sR[i], StringComparison.Ordinal))
                    return false;
            }
            return true;
        }

        private static int[] GetIntVecFromBoolOrIntVec(Aval aval) {
            // The boolean-to-integer widening is left to Aval.AsInt.
            return aval.AsInt();
        }

        private static int[] GetIntMatRow(Aval aval, int rowN) {
            var intVec = new List<int>();
            // Integer rows are read directly. Any other type is read through Pick and GetBool as 1
            // or 0, so a boolean row 1 0 1 becomes the ints 1 0 1.
            for (int i = 0; i < aval.Shape[1]; i++) {
                if (aval.Type == DT.Int)
                    intVec.Add(aval.IntValues[i + rowN * aval.Shape[1]]);
                else
                    intVec.Add(aval.Pick(i + rowN * aval.Shape[1]).GetBool() ? 1 : 0);
            }
            return intVec.ToArray();
        }

        private static bool IntVecMatch(int[] sL, int[] sR) {
            if (sL.Length != sR.Length)
                return false;
            // Lengths are compared first, so rows of different widths are rejected without a scan.
            return sL.SequenceEqual(sR);
        }

        private static BoolArray GetBoolMatRow(Aval aval, int rowN) {
            // Copies one row of a boolean matrix, starting at offset rowN × columns, into a new
            // BoolArray of the row width.
            var boolVec = new BoolArray(aval.Shape[1]);
            for (int i = 0; i < aval.Shape[1]; i++) {
                boolVec[i] = aval.BoolValues[i + rowN * aval.Shape[1]];
            }
            return boolVec;
        }

        private static bool BoolVecMatch(BoolArray sL, BoolArray sR) {
            // Rows of unequal width fail at once; rows of equal width are compared element by
            // element, so two empty rows match.
            if (sL.Length != sR.Length)
                return false;
            for (int i = 0; i < sL.Length; i++) {
                if (sL[i] != sR[i])
                    return false;
            }
            return true;
        }

        private static Aval GetDoubleVecFromBoolOrIntOrDoubleVec(Aval aval) {
            // Widens a boolean, integer or double vector into a double Aval of length Shape[0].
            // Booleans become 1 or 0, and any other type gives DOMAIN ERROR.
            var doubleValues = new double[aval.Shape[0]];
            var res = new Aval(new double[aval.Shape[0]]);
            switch (aval.Type) {
                case DT.Bool:
                    for (int i = 0; i < doubleValues.Length; i++) {
                        doubleValues[i] = aval.Pick(i).GetBool() ? 1 : 0;
                    }
                    res.DoubleValues = doubleValues;
                    break;
                case DT.Int:
                    for (int i = 0; i < doubleValues.Length; i++) {
                        doubleValues[i] = aval.Pick(i).GetInt();
                    }
                    res.DoubleValues = doubleValues;
                    break;
                case DT.Double:
                    res.DoubleValues = aval.DoubleValues;
                    break;
                default:
                    throw new DataException.DomainError("");
            }
            return res;
        }

        private static Aval GetDoubleMatRow(Aval aval, int rowN) {
            var doubleVec = new List<double>();
            Aval doubleArr;
            // Builds one row as doubles from offset rowN × columns, widening integers and reading
            // booleans as 1 or 0.
            for (int i = 0; i < aval.Shape[1]; i++) {
                switch (aval.Type) {
                    case DT.Double:
                        doubleVec.Add(aval.DoubleValues[i + rowN * aval.Shape[1]]);
                        break;
                    case DT.Int:
                        doubleVec.Add(aval.IntValues[i + rowN * aval.Shape[1]]);
                        break;
                    case DT.Bool:
                        doubleVec.Add(aval.Pick(i + rowN * aval.Shape[1]).GetBool() ? 1 : 0);
                        break;
                }
            }
            // The collected values are set as the DoubleValues of a new double Aval whose length
            // is the row width.
            doubleArr = new Aval(new double[aval.Shape[1]]);
            doubleArr.DoubleValues = doubleVec.ToArray();
            return doubleArr;
        }

        private static bool DoubleVecMatch(Apl apl, Aval sL, Aval sR) {
            // Elements are compared pairwise over sL's element count with the interpreter's Match
            // primitive, so equality follows Match's rules.
            for (int i = 0; i < sL.Nelm; i++) {
                if (!Prim.Match(apl, sL.Pick(i), sR.Pick(i)).GetBool())
                    return false;
            }
            return true;
        }
        /// <summary>
        /// A span version, no allocations or GC.
        /// </summary>
        /// <param name="srcBv">byte span to strip end-ActualSpans </param>
        /// <returns></returns>

        private static Span<byte> TrimEndByteVectorSpan(Span<byte> srcBv, byte byteToTrim = 0x20) {
            // Empty and one-element spans are returned unchanged, so a lone trim byte stays as it
            // is.
            if ((srcBv.Length == 0) || srcBv.Length == 1)
                return srcBv;
            // use a loop to avoid accidental bounds violations or off by one errors
            var strIndx = -1;
            var lastIndx = srcBv.Length - 1;
            // Scans back from the end for the last byte that differs from byteToTrim; strIndx
            // stays -1 if there is none.
            for (var i = lastIndx; i >= 0; i--) {
                // search from the back
                if (srcBv[i] != byteToTrim) {
                    // nonspace
                    strIndx = i;
                    break;
                }
            }

            // The whole string?
            if (strIndx == -1) {
                // A span made entirely of trim bytes becomes a single trim byte rather than an
                // empty span, so an all-trim row of any width compares equal to a one-byte trim
                // value.
                return new Span<byte>(new byte[] { byteToTrim });
            }

            strIndx++; // so in range length characters of post-trim array starts at zero
            // The result is a slice of the same memory. For example, bytes b,b,t,t, where t is the
            // trim byte, give a slice of length 2.
            var resultSpan = srcBv.Slice(0, strIndx);
            return resultSpan;

        }

        private static bool ByteScalarOrVectorCompareSpan(Span<byte> lV, Span<byte> rV) {
            var retVal = false;
            // An empty span counts as equal to a span that equals _byteArray32, tested both ways
            // round; otherwise the two spans must be equal byte for byte.
            if ((lV.Length == 0) && rV.SequenceEqual(_byteArray32))
                return true;
            if ((rV.Length == 0) && lV.SequenceEqual(_byteArray32))
                return true;
            retVal = lV.SequenceEqual(rV);
            return retVal;
        }

        private static Aval ROWFINDZC_Optimized(Apl apl, Aval avLeft, Aval avRight) {
            // Rank 2 Left, Rank 0/1 Right
            if (avLeft.Rank == 2 && (avRight.Rank == 0 || avRight.Rank == 1)) {
                int lRows = avLeft.Shape[0];
                int lCols = avLeft.Shape[1];
                
                // Use Span for vectorized operations
                Span<byte> leftData = avLeft.ZcValues.AsSpan();
                Span<byte> rightVec = avRight.ZcValues.AsSpan();
                
                // Optimization: Right argument is typically a simple char vector in this scalar/vector overload
                // Pre-process Right Argument: Trim ONCE
                Span<byte> rightTrimmed = TrimEndByteVectorSpan(rightVec);
                
                // If right string is longer than rows width, it can't match any row
                if (lCols < rightTrimmed.Length) return new Aval(0);
                
                // If exactly same length, we can use SequenceEqual (fastest vectorized compare)
                if (lCols == rightTrimmed.Length) {
                     // When the trimmed right argument has exactly the row width, rows are
                     // compared untrimmed. A row equal to it ends in the same non-trim byte, so
                     // trimming the row would change nothing.
                     for (int r = 0; r < lRows; r++) {
                        Span<byte> row = leftData.Slice(r * lCols, lCols);
                        // SequenceEqual is highly optimized (SIMD)
                        if (row.SequenceEqual(rightTrimmed)) return new Aval(r + 1);
                     }
                     return new Aval(0);
                }

                // Fallback for mixed lengths
                for (int r = 0; r < lRows; r++) {
                    // Otherwise each row is trimmed before the compare, so trailing trim bytes are
                    // ignored on both sides. With rows 5 wide and a right argument trimmed to 3, a
                    // row matches when its first 3 bytes equal the right argument and its last 2
                    // are trim bytes.
                    Span<byte> row = leftData.Slice(r * lCols, lCols);
                    Span<byte> rowTrim = TrimEndByteVectorSpan(row);
                     // Compare
                     if (rowTrim.SequenceEqual(rightTrimmed)) return new Aval(r + 1);
                }
                return new Aval(0);
            }

            // Rank 2 Left, Rank 2 Right - Optimized Span comparison
            if (avLeft.Rank == 2 && avRight.Rank == 2 && avRight.Shape[1] > 0) {
                // When both arguments are rank 2 and the right has a non-zero width, each right
                // row is looked up among the left rows.
                var lRows = avLeft.Shape[0];
                var lCols = avLeft.Shape[1];
                var rRows = avRight.Shape[0];
                var rCols = avRight.Shape[1];
                // The result holds one int per right row, starting at 0, and that 0 remains for
                // any row with no match.
                var res = new Aval(new int[rRows]);
                
                // Get entire data as spans for vectorization
                var leftData = avLeft.ZcValues.AsSpan();
                var rightData = avRight.ZcValues.AsSpan();
                
                for (int r = 0; r < rRows; r++) {
                     Span<byte> rightRow = rightData.Slice(r * rCols, rCols);
                     // OPTIMIZATION: Extract trimmed right vector ONCE before the inner loop
                     Span<byte> rightTrimmed = TrimEndByteVectorSpan(rightRow);
                     
                    // The first matching left row wins: its 1-based index is stored and the inner
                    // loop stops, so later duplicates are never reported. The left rows are
                    // trimmed again for every right row.
                    for (int l = 0; l < lRows; l++) {
                          Span<byte> leftRow = leftData.Slice(l * lCols, lCols);
                          // OPTIMIZATION: Extract trimmed left vector ONCE before the compare
                          Span<byte> leftTrimmed = TrimEndByteVectorSpan(leftRow);
                          
                          // vectorized span compare (no allocations, no per-char loops!)
                          // Comparison logic guarantees trimmed vectors are correct
                          if (leftTrimmed.SequenceEqual(rightTrimmed)) {
                              res.UnPickInt(r, l + 1);
                              break;
                          }
                    } 
              } 
             return res;
            }

            // Other rank combinations, and a right matrix with no columns, go to the general
            // ROWFINDZC routine.
            return ROWFINDZC(apl, avLeft, avRight);
        }

        private static Aval ROWFINDCHAR_Optimized(Apl apl, Aval avLeft, Aval avRight) {
            // Rank 2 Left, Rank 0/1 Right
            if (avLeft.Rank == 2 && (avRight.Rank == 0 || avRight.Rank == 1)) {
                int lRows = avLeft.Shape[0];
                int lCols = avLeft.Shape[1];

                // Pre-process Right Argument: ToString + TrimEnd ONCE
                string rightStr = avRight.GetString().TrimEnd(' ');
                // The right text is taken with GetString and stripped of trailing blanks once,
                // before the row loop.
                int rLen = rightStr.Length;

                // If right string is longer than rows width, no match possible
                if (rLen > lCols) return new Aval(0);

                // Pad right string once if needed
                if (rLen < lCols) {
                    // Padding with blanks to the matrix width lets each full-width row be compared
                    // directly. With 5 columns, 'ab  ' trims to 'ab', pads to 'ab   ', and matches
                    // the row 'ab   '.
                    rightStr = rightStr.PadRight(lCols);
                }

                // Vectorized comparison
                // We wrap in ReadOnlySpan for zero-allocation slice access
                ReadOnlySpan<char> rightSpan = rightStr.AsSpan();

                for (int r = 0; r < lRows; r++) {
                    // GetCharMatRow builds a new string for each row and converts Zc rows to
                    // chars, so a char right argument can be found in a Zc matrix and the other
                    // way round.
                    string row = GetCharMatRow(avLeft, r);
                    // Use SequenceEqual for fast SIMD comparison
                    if (rLen == lCols) {
                        if (row.AsSpan().SequenceEqual(rightSpan)) return new Aval(1 + r);
                    } else {
                        // Mixed lengths (right padded to matrix width, rows are full width)
                        // If rLen < lCols, then rightStr has been padded.
                        // We can just compare the full strings if they are the same effective length.
                        // But careful: left row is lCols. Right is lCols.
                        if (row.AsSpan().SequenceEqual(rightSpan)) return new Aval(1 + r);
                    }
                }
                return new Aval(0);
            }
            
            // Rank 2 Left, Rank 2 Right - Optimized cache and trim
            if (avLeft.Rank == 2 && avRight.Rank == 2) {
                // For two matrices, both sides are stripped of trailing blanks, so rows of
                // different widths can still match. Each result item is the 1-based index of the
                // first matching left row, or 0.
                var lRows = avLeft.Shape[0];
                var lCols = avLeft.Shape[1];
                var rRows = avRight.Shape[0];
                var rCols = avRight.Shape[1];
                var res = new Aval(new int[rRows]);
                for (int r = 0; r < rRows; r++) {
                    // OPTIMIZATION: Hoist the right row trim outside the left loop
                    string rightRow = GetCharMatRow(avRight, r).TrimEnd(' ');
                    for (int l = 0; l < lRows; l++) {
                        string leftRow = GetCharMatRow(avLeft, l).TrimEnd(' ');
                         // The length test lets rows of unequal length fail before the element
                         // compare.
                         if (leftRow.Length == rightRow.Length && leftRow.AsSpan().SequenceEqual(rightRow.AsSpan())) {
                            res.UnPickInt(r, 1 + l);
                            break;
                        }
                    }
                }
                return res;
            }

            // Other rank pairs fall through to ROWFINDCHAR.
            return ROWFINDCHAR(apl, avLeft, avRight);
        }

        private static Aval ROWFINDSTRING_Optimized(Apl apl, Aval avLeft, Aval avRight) {
            // Rank 2 Left, Rank 2 Right - Cache left rows
            if (avLeft.Rank == 2 && avRight.Rank == 2) {
                // Only the matrix-against-matrix case is handled here; the left rows are extracted
                // once into leftCache and reused for every right row.
                var lRows = avLeft.Shape[0];
                var rRows = avRight.Shape[0];
                var res = new Aval(new int[rRows]);
                
                // OPTIMIZATION: Cache left rows to prevent repeated bounds checking / extraction
                string[][] leftCache = new string[lRows][];
                for(int i=0; i<lRows; i++) leftCache[i] = GetStringMatRow(avLeft, i);

                for (int r = 0; r < rRows; r++) {
                    string[] rightRow = GetStringMatRow(avRight, r);
                    for (int l = 0; l < lRows; l++) {
                        // Rows are string vectors compared by StringVecMatch, so the left and
                        // right widths must agree for any match, and no trimming applies.
                        if (StringVecMatch(leftCache[l], rightRow)) {
                            res.UnPickInt(r, 1 + l);
                            break;
                        }
                    }
                }
                return res;
            }

            // Every other rank pair goes to ROWFINDSTRING.
            return ROWFINDSTRING(apl, avLeft, avRight);
        }
    }
}
