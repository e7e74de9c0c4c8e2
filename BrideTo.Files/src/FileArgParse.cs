/*
 * Turns the numeric argument of a file function into a FileArgs record by matching its elements,
 * by position, with the list of AplFileValue kinds the caller passes. ParseFileArgs takes a flat
 * scalar or vector of Booleans, integers or floats. ParseFileArgsEx also takes a nested vector
 * whose component element may itself be a vector, and that vector's numbers end up in Comps. Both
 * turn each element into a 64-bit value, range-check it for its kind and store it in the matching
 * field, throwing an APL error at the first bad element. GetInts, GetTnPn and GetLockParams read
 * the short tie-number and lock arguments.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Files
{
    public class FileArgParse
    {
        /// <summary>
        /// Kinds of argument element a caller can ask for; the position of a kind in fileVals
        /// decides which element fills which FileArgs field, and APL_FILE_novalue is not counted as
        /// a field.
        /// </summary>
        public enum AplFileValue
        {
            APL_FILE_novalue = 0,
            APL_FILE_tieno = 1,
            APL_FILE_comp = 2,
            APL_FILE_pass = 3,
            APL_FILE_convert = 4,
            APL_FILE_length = 5,
            APL_FILE_start = 6,
            APL_FILE_bigcomp = 7,
            APL_FILE_size32a = 8,
            APL_FILE_compcount = 9,
            APL_FILE_dirsize = 10,
            APL_FILE_mode = 11,
            APL_FILE_flags = 12
        }

        /// <summary>
        /// Result of a parse: ArgCount is the number of elements given and FieldCount the number of
        /// kinds requested; fields whose kind was not requested, or whose element was left out,
        /// stay zero or null.
        /// </summary>
        public struct FileArgs
        {
            public int Error;
            public int ArgCount;
            public int FieldCount;
            public int TieNo;
            public uint Comp;
            public int Pass;
            public int Convert;
            public int Length;
            public long Start;
            public int Size32A;
            public long CompCount;
            public uint DirSize;
            public int Mode;
            public uint Flags;
            /// <summary>
            /// Filled only by ParseFileArgsEx, when the component element is a vector, with one
            /// entry per number of that vector.
            /// </summary>
            public uint[] Comps;
        }


        /**************************************
         * Main parse function
         **************************************/
        public static void ParseFileArgs(Aval arg, out FileArgs fa,
            params AplFileValue[] fileVals)
        {
            double[] da = null;
            int[] ia = null;
            int i;
            int x, count, space;
            long val = 0;
            int exitVal = 0;


            // Error is -1 here and is set to 0 only at the very end, after every element has
            // passed its checks.
            fa = new FileArgs();
            fa.Error = -1;
            fa.ArgCount = 0;
            fa.FieldCount = 0;
            fa.TieNo = 0;
            fa.Comp = 0;
            fa.Pass = 0;
            fa.Convert = 0;
            fa.Start = 0;
            fa.Length = 0;
            fa.Size32A = 0;
            fa.CompCount = 0;
            fa.Flags = 0;
            fa.Comps = null;

            // Booleans are read through AsInt before the type test; the later branch that fills ia
            // or da leaves this array in place for Bool.
            if (arg.Type == DT.Bool)
                ia = arg.AsInt();
            // Only Boolean, integer and float arguments are accepted; any other type gives DOMAIN
            // ERROR.
            switch (arg.Type)
            {
                case DT.Int:
                case DT.Bool:
                case DT.Double:
                    break;
                default:
                    throw new DomainError("");
            }

            x = arg.Nelm;

            // A scalar or vector is accepted; a matrix or anything of higher rank gives RANK
            // ERROR.
            if (arg.Rank > 1)
                throw new RankError();

            count = 0;

            // Counts the requested kinds, looking only at the first four entries of fileVals; for
            // tieno, comp, novalue the count is 2.
            i = fileVals.Length;
            if (i > 0 && fileVals[0] != AplFileValue.APL_FILE_novalue) count++;
            if (i > 1 && fileVals[1] != AplFileValue.APL_FILE_novalue) count++;
            if (i > 2 && fileVals[2] != AplFileValue.APL_FILE_novalue) count++;
            if (i > 3 && fileVals[3] != AplFileValue.APL_FILE_novalue) count++;


            // More elements than requested kinds is a LENGTH ERROR, but fewer are allowed: 1 alone
            // against tieno and comp sets only TieNo and leaves Comp at 0.
            if (count < x)
                throw new LengthError();

            fa.ArgCount = x;
            fa.FieldCount = count;

            // Integers are read directly and floats as doubles; for Bool, ia already holds the
            // converted values.
            if (arg.Type == DT.Int)
                ia = arg.IntValues;
            else if (arg.Type != DT.Bool)
                da = arg.DoubleValues;

            i = 0;
            // Walks the x elements in order, the element at i filling the kind named at
            // fileVals[i].
            space = x;
            while (space-- > 0)
            {
                switch (arg.Type)
                {
                    case DT.Int:
                    case DT.Bool:
                        // Integer and Boolean elements are taken as they are, with no whole-number
                        // test.
                        val = ia[i];
                        break;

                    // A float is accepted only if it converts to a whole number, and the test
                    // depends on the kind: comp, start and dirsize need Num.integralfloat to
                    // report 1, compcount needs it to report 0, and every other kind must pass
                    // Num.isnearint into a 32-bit value.
                    case DT.Double:

                        switch (fileVals[i])
                        {
                            case AplFileValue.APL_FILE_comp:
                            case AplFileValue.APL_FILE_start:
                            case AplFileValue.APL_FILE_dirsize:
                                if (Num.integralfloat(da[i], out val) != 1)
                                    throw new DomainError();
                                break;
                            case AplFileValue.APL_FILE_compcount:
                                if (Num.integralfloat(da[i], out val) != 0)
                                    throw new DomainError();
                                break;
                            default:
                                if (Num.isnearint(da[i], out exitVal) == false)
                                    throw new DomainError();
                                val = (long)exitVal;
                                break;
                        }
                        break;

                    default:
                        throw new DomainError();
                }

                // Splits the 64-bit value into a signed upper half and an unsigned lower half for
                // the range checks below; for -3, hi is -1 and lo is 0xFFFFFFFD.
                int hi = (int)(val >> 32);
                uint lo = (uint)(val & 0xffffffff);

                switch (fileVals[i])
                {
                    // Tie numbers accept an upper half of 0 or -1 and read the lower half as a
                    // signed int, so -3 yields TieNo -3.
                    case AplFileValue.APL_FILE_tieno:
                        if (hi != 0 && hi != -1)
                            throw new DomainError();

                        fa.TieNo = (int)lo;
                        break;

                    // A component number must fit an unsigned 32-bit value; any negative number
                    // has hi -1 and is rejected.
                    case AplFileValue.APL_FILE_comp:
                        if (hi != 0)
                            throw new DomainError();

                        fa.Comp = (uint)lo;
                        break;

                    case AplFileValue.APL_FILE_pass:
                        if (hi != 0 && hi != -1)
                            throw new DomainError();

                        fa.Pass = (int)lo;
                        break;

                    case AplFileValue.APL_FILE_convert:
                        if (hi != 0)
                            throw new DomainError();

                        fa.Convert = (int)lo;
                        break;

                    case AplFileValue.APL_FILE_length:
                        if (hi != 0)
                            throw new DomainError();

                        fa.Length = (int)lo;
                        break;

                    // Start is kept as the full 64-bit value and only has to be non-negative.
                    case AplFileValue.APL_FILE_start:
                        if (val < 0)
                            throw new DomainError();

                        fa.Start = (long)val;
                        break;

                    // The component count takes the 64-bit value with no range check at all.
                    case AplFileValue.APL_FILE_compcount:
                        fa.CompCount = (long)val;
                        break;

                    // Throws only when the upper half is nonzero and the lower half is also above
                    // Int32.MaxValue; otherwise the lower half is cast to int.
                    case AplFileValue.APL_FILE_size32a:
                        if (hi != 0 && lo > Int32.MaxValue)
                            throw new DomainError();

                        fa.Size32A = (int)lo;
                        break;

                    case AplFileValue.APL_FILE_dirsize:
                        if (hi != 0)
                            throw new DomainError();

                        fa.DirSize = (uint)lo;
                        break;

                    case AplFileValue.APL_FILE_mode:
                        if (hi != 0)
                            throw new DomainError();

                        fa.Mode = (int)lo;
                        break;

                    case AplFileValue.APL_FILE_flags:
                        if (hi != 0)
                            throw new DomainError();

                        fa.Flags = (uint)lo;
                        break;

                    // A kind with no case here, including APL_FILE_novalue and APL_FILE_bigcomp,
                    // gives NONCE ERROR.
                    default:
                        throw new NonceError();
                }

                i++;
            }

            fa.Error = 0;
        }

        /********************************************
        * Parse file args, returns comps in comps (if 
        * passed. Comp is the first comp or an array
        * of how many comps
        ********************************************/
        public static void ParseFileArgsEx(Aval arg, out FileArgs fa,
            params AplFileValue[] fileVals)
        {
            double[] da = null;
            int[] ia = null;
            int i, j;
            int x, count, space;
            long val = 0;
            int exitVal = 0;
            // Gathers every number taken from the argument, in order: one for each simple element
            // and one for each number of a component vector. j walks this list while i walks the
            // argument elements and fileVals, so the two drift apart after a vector.
            System.Collections.Generic.List<long> values = new System.Collections.Generic.List<long>();

            fa = new FileArgs();
            fa.Error = -1;
            fa.ArgCount = 0;
            fa.FieldCount = 0;
            fa.TieNo = 0;
            fa.Comp = 0;
            fa.Pass = 0;
            fa.Convert = 0;
            fa.Start = 0;
            fa.Length = 0;
            fa.Size32A = 0;
            fa.CompCount = 0;
            fa.Flags = 0;
            fa.Comps = null;

            if (arg.Type == DT.Bool)
                ia = arg.AsInt();
            // Besides flat numeric vectors, a nested argument is accepted here; its elements are
            // checked one by one in the loop.
            switch (arg.Type)
            {
                case DT.Int:
                case DT.Bool:
                case DT.Double:
                case DT.Aval:
                    break;
                default:
                    throw new DomainError("");
            }

            x = arg.Nelm;

            if (arg.Rank > 1)
                throw new RankError();

            count = 0;

            i = fileVals.Length;
            if (i > 0 && fileVals[0] != AplFileValue.APL_FILE_novalue) count++;
            if (i > 1 && fileVals[1] != AplFileValue.APL_FILE_novalue) count++;
            if (i > 2 && fileVals[2] != AplFileValue.APL_FILE_novalue) count++;
            if (i > 3 && fileVals[3] != AplFileValue.APL_FILE_novalue) count++;


            if (count < x)
                throw new LengthError();

            fa.ArgCount = x;
            fa.FieldCount = count;

            i = 0;
            // For a nested argument neither ia nor da is set; its elements are read through
            // AvalValues instead.
            if (arg.Type == DT.Int)
                ia = arg.IntValues;
            else if (arg.Type == DT.Double)
                da = arg.DoubleValues;

            i = j = 0;

            space = x;

            while (space-- > 0)
            {
                switch (arg.Type)
                {
                    case DT.Int:
                    case DT.Bool:
                        values.Add(ia[i]);
                        break;

                    case DT.Double:

                        switch (fileVals[i])
                        {
                            case AplFileValue.APL_FILE_comp:
                            case AplFileValue.APL_FILE_start:
                            case AplFileValue.APL_FILE_dirsize:
                                if (Num.integralfloat(da[i], out val) != 1)
                                    throw new DomainError();
                                values.Add(val);
                                break;

                            case AplFileValue.APL_FILE_compcount:
                                if (Num.integralfloat(da[i], out val) != 0)
                                    throw new DomainError();
                                values.Add((long)val);
                                break;

                            default:
                                if (Num.isnearint(da[i], out exitVal) == false)
                                    throw new DomainError();
                                values.Add((long)exitVal);
                                break;
                        }
                        break;

                    // In a nested argument only tie-number and component elements may appear, each
                    // Boolean, integer or float; any other kind or element type gives DOMAIN
                    // ERROR.
                    case DT.Aval:
                        switch (arg.AvalValues[i].Type)
                        {
                            case DT.Bool:
                                switch (fileVals[i])
                                {
                                    // A tie number must be a scalar; a Boolean scalar counts as 0
                                    // or 1.
                                    case AplFileValue.APL_FILE_tieno:
                                        if (arg.AvalValues[i].Rank > 0)
                                            throw new DomainError();
                                        values.Add(arg.AvalValues[i].GetBool() ? 1 : 0);
                                        break;

                                    // A component may be a scalar, which adds one number, or a
                                    // nonempty vector, which adds all its numbers and sizes Comps
                                    // to match. An empty vector gives LENGTH ERROR and a matrix
                                    // RANK ERROR.
                                    case AplFileValue.APL_FILE_comp:
                                        if (arg.AvalValues[i].Rank == 0)
                                            values.Add(arg.AvalValues[i].GetBool() ? 1 : 0);
                                        else if (arg.AvalValues[i].Rank == 1)
                                        {
                                            if (arg.AvalValues[i].Nelm == 0)
                                                throw new LengthError();
                                            fa.Comps = new uint[arg.AvalValues[i].Nelm];
                                            for (int k = 0; k < arg.AvalValues[i].Nelm; k++)
                                                values.Add(arg.AvalValues[i].BoolValues[k] ? 1 : 0);
                                        }
                                        else
                                            throw new RankError();

                                        break;

                                    default:
                                        throw new DomainError();
                                }
                                break;

                            case DT.Int:
                                switch (fileVals[i])
                                {
                                    case AplFileValue.APL_FILE_tieno:
                                        if (arg.AvalValues[i].Rank > 0)
                                            throw new DomainError();
                                        values.Add(arg.AvalValues[i].GetInt());
                                        break;

                                    case AplFileValue.APL_FILE_comp:
                                        if (arg.AvalValues[i].Rank == 0)
                                            values.Add(arg.AvalValues[i].GetInt());
                                        else if (arg.AvalValues[i].Rank == 1)
                                        {
                                            if (arg.AvalValues[i].Nelm == 0)
                                                throw new LengthError();
                                            fa.Comps = new uint[arg.AvalValues[i].Nelm];
                                            for (int k = 0; k < arg.AvalValues[i].Nelm; k++)
                                                values.Add(arg.AvalValues[i].IntValues[k]);
                                        }
                                        else
                                            throw new RankError();

                                        break;

                                    default:
                                        throw new DomainError();
                                }
                                break;

                            // Float elements, whether a tie number, a scalar component or each
                            // number of a component vector, must make Num.integralfloat report 1.
                            case DT.Double:
                                switch (fileVals[i])
                                {
                                    case AplFileValue.APL_FILE_tieno:
                                        if (arg.AvalValues[i].Rank > 0 ||
                                            Num.integralfloat(arg.AvalValues[i].GetDouble(), out val) != 1)
                                            throw new DomainError();
                                        values.Add(val);
                                        break;

                                    case AplFileValue.APL_FILE_comp:
                                        if (arg.AvalValues[i].Rank == 0)
                                        {
                                            if (Num.integralfloat(arg.AvalValues[i].GetDouble(), out val) != 1)
                                                throw new DomainError();
                                            values.Add(val);
                                        }
                                        else if (arg.AvalValues[i].Rank == 1)
                                        {
                                            if (arg.AvalValues[i].Nelm == 0)
                                                throw new LengthError();
                                            fa.Comps = new uint[arg.AvalValues[i].Nelm];
                                            for (int k = 0; k < arg.AvalValues[i].Nelm; k++)
                                            {
                                                if (Num.integralfloat(arg.AvalValues[i].DoubleValues[k],
                                                        out val) != 1)
                                                    throw new DomainError();
                                                values.Add(val);
                                            }
                                        }
                                        else
                                            throw new RankError();

                                        break;

                                    default:
                                        throw new DomainError();
                                }
                                break;

                            default:
                                throw new DomainError();
                        }
                        break;

                    default:
                        throw new DomainError();
                }

                // For a simple element values[j] is the number just added; for a component vector
                // it is the vector's first number.
                int hi = (int)(values[j] >> 32);
                uint lo = (uint)(values[j] & 0xffffffff);

                switch (fileVals[i])
                {
                    case AplFileValue.APL_FILE_tieno:
                        if (hi != 0 && hi != -1)
                            throw new DomainError();

                        fa.TieNo = (int)lo;
                        break;

                    case AplFileValue.APL_FILE_comp:
                        // In a flat argument, and for a scalar component in a nested one, the
                        // component goes to Comp; a component vector fills Comps instead and
                        // leaves Comp at 0.
                        if (arg.Type != DT.Aval)
                        {
                            if (hi != 0)
                                throw new DomainError();

                            fa.Comp = (uint)lo;
                        }
                        else
                        {
                            if (arg.AvalValues[i].Rank == 0) // Numeric scalar
                            {
                                if (hi != 0)
                                    throw new DomainError();
                                fa.Comp = (uint)lo;
                            }
                            else
                            {
                                // Reads every number from j to the end of values, which at this
                                // point holds exactly the numbers of the component vector.
                                int first = j;
                                while (j < (int)values.Count)
                                {
                                    hi = (int)(values[j] >> 32);
                                    lo = (uint)(values[j] & 0xffffffff);

                                    if (hi != 0)
                                        throw new DomainError();

                                    // Comps is indexed from the first number of the vector;
                                    // for tie 1 and components 5 6, values is 1 5 6 and Comps
                                    // becomes 5 6.
                                    fa.Comps[j - first] = lo;
                                    j++;
                                }
                                // Without this step back, the next element's number would be read
                                // from one position past where it was added.
                                j--;
                            }
                        }
                        break;

                    case AplFileValue.APL_FILE_pass:
                        if (hi != 0 && hi != -1)
                            throw new DomainError();

                        fa.Pass = (int)lo;
                        break;

                    case AplFileValue.APL_FILE_convert:
                        if (hi != 0)
                            throw new DomainError();

                        fa.Convert = (int)lo;
                        break;

                    case AplFileValue.APL_FILE_length:
                        if (hi != 0)
                            throw new DomainError();

                        fa.Length = (int)lo;
                        break;

                    // Start is checked and stored from the full 64-bit value rather than from hi
                    // and lo.
                    case AplFileValue.APL_FILE_start:
                        if (values[j] < 0)
                            throw new DomainError();

                        fa.Start = values[j];
                        break;

                    case AplFileValue.APL_FILE_compcount:
                        fa.CompCount = values[j];
                        break;

                    case AplFileValue.APL_FILE_size32a:
                        if (hi != 0 && lo > Int32.MaxValue)
                            throw new DomainError();

                        fa.Size32A = (int)lo;
                        break;

                    case AplFileValue.APL_FILE_dirsize:
                        if (hi != 0)
                            throw new DomainError();

                        fa.DirSize = lo;
                        break;

                    // Unlike ParseFileArgs there is no mode case here, so asking for APL_FILE_mode
                    // reaches NONCE ERROR.
                    case AplFileValue.APL_FILE_flags:
                        if (hi != 0)
                            throw new DomainError();

                        fa.Flags = lo;
                        break;

                    default:
                        throw new NonceError();
                }

                // After a component vector j is on its last number, so the step below moves it to
                // the next element's first number.
                i++;
                j++;
            }

            fa.Error = 0;
        }
        
        
        /// <summary>
        /// Reads a scalar or vector of one to three integers. Null gives VALUE ERROR, a matrix
        /// gives RANK ERROR, and a null result from AsInt or a length outside 1..3 gives LENGTH
        /// ERROR.
        /// </summary>
        internal static int[] GetInts(Aval av)
        {
            if (av == null)
                throw new ValueError("");
            if (av.Rank > 1)
                throw new RankError();

            int[] ria = av.AsInt();

            if (ria == null)
                throw new LengthError();

            int iaLen = av.Nelm;
            if (iaLen < 1 || iaLen > 3)
                throw new LengthError();

            return ria;
        }

        /// <summary>
        /// Takes the tie number from the first integer and the pass number from the second, or 0
        /// when there is none; a third integer passes GetInts but is ignored. For 3 7, tn is 3 and
        /// pn is 7, and a tie number of 0 or less gives DOMAIN ERROR.
        /// </summary>
        internal static void GetTnPn(Aval avRight, out int tn, out int pn)
        {
            int[] ria = GetInts(avRight);
            tn = ria[0];
            pn = ria.Length >= 2 ? ria[1] : 0;
            if (tn <= 0)
                throw new DomainError();
        }


        /*************************************
        * Get () params from lock functions.
        * LockOffset LockLen {Comp}
        ************************************/
        internal static void GetLockParams(Aval av, bool xf, out int tn, out bool op, out long pos, out long len, out int pn)
        {
            // Reads the tie number, a Boolean flag, the position and the length from the first
            // four elements, and a pass number only when there are exactly five. Without xf the
            // argument must have exactly four elements; with xf it needs at least four, and
            // elements past the fifth are not read. A negative position or length gives DOMAIN
            // ERROR, checked after all the outputs are set.
            if (av == null)
                throw new ValueError("");
            if (av.Rank > 1)
                throw new RankError();
            int iaLen = av.Nelm;
            if (iaLen < 4 || (!xf && iaLen > 4))
                throw new LengthError();
            tn = av.PickInt(0);
            op = av.PickBool(1);
            pos = av.PickLong(2);
            len = av.PickLong(3);
            pn = (iaLen == 5) ? av.PickInt(4) : 0;
            if (pos < 0 || len < 0)
                throw new DomainError();
        }
    }
}
