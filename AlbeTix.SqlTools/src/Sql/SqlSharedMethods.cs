/*
 * Converts values between the runtime's array type and .NET data-provider values for four SQL back
 * ends, and holds shared argument checks and record-fetching loops. Going in,
 * GetStoredProcDataFromAval and GetInsertProcDataFromAval walk an array and send each element
 * through GetDataEltFromAval. Coming back, GetRecords and GetAllRecords grow a rank-2 result one
 * row at a time and convert each reader cell with GetAvalFromDataElt. The fetch loops share the
 * caller's readers table and remove the "rs_<id>" entry once the reader is exhausted.
 * ExecActionsGetCmd runs the guard checks in a fixed order before it reads its arguments, then
 * binds the substitution values as @p-numbered parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using BrideTo.Core;
using BrideTo.Data;

namespace AlbeTix.SqlTools.Sql
{
    /// <summary>
    /// Every member is static and keeps no state of its own. The only shared state is the readers
    /// table passed in and the per-back-end instance tables it reads.
    /// </summary>
    public class SqlSharedMethods
    {
        /// <summary>
        /// Chooses which back end's label, and which instance table, the helpers use.
        /// </summary>
        public enum SqlTypes : int
        {
            SQL = 0,
            SQLDB2,
            SQLite,
            SQLMY
        }

        /// <summary>
        /// GetDataEltFromAval tests against this value with ReferenceEquals, so an element maps to
        /// DBNull.Value only if it is the very object returned here.
        /// </summary>
        public static Aval GetDBNull()
        {
            return Aval.Const(MC.MC_DBNULL);
        }

        /// <summary>
        /// The second replacement runs on the result of the first. For example, ('a','b','b','c')
        /// turns "ab" into "bb" and then into "cc".
        /// </summary>
        public static string ReplaceChars(string command, char oldChar1, char newChar1, char oldChar2, char newChar2)
        {
            var tmpCmd = command.Replace(oldChar1, newChar1);
            return tmpCmd.Replace(oldChar2, newChar2);
        }

        /// <summary>
        /// Gives the label that prefixes every error message in this class. A value outside the
        /// enum throws DomainError.
        /// </summary>
        private static string GetSqlText(SqlTypes sqlType)
        {
            return sqlType switch
            {
                SqlTypes.SQL => "\u2395SQL",
                SqlTypes.SQLDB2 => "\u2395SQLDB2",
                SqlTypes.SQLite => "\u2395SQLITE",
                SqlTypes.SQLMY => "\u2395SQLMY",
                _ => throw new DomainError($"SqlType {sqlType} not recognized")
            };
        }

        /// <summary>
        /// The label is fetched before the null check, so an unknown sqlType throws even for a null
        /// aval. A null aval gives null, not DBNull.Value. Text may be a scalar or a vector, while
        /// numbers and booleans must be scalars.
        /// </summary>
        public static object GetDataEltFromAval(Aval aval, string errMsg, SqlTypes sqlType)
        {
            var strSqlType = GetSqlText(sqlType);

            if (aval is null)
            {
                return null;
            }

            switch (aval.Type)
            {
                case DT.Char:
                case DT.Zc:
                    if (aval.Rank > 1)
                        throw new RankError($"{strSqlType}: {errMsg}");
                    return aval.GetString();
                case DT.String:
                    // A rank-2 String value is accepted only when it is the database-null
                    // constant. Any other rank goes straight to GetString.
                    if (aval.Rank == 2)
                    {
                        if (ReferenceEquals(aval, GetDBNull()))
                        {
                            return DBNull.Value;
                        }
                        throw new RankError($"{strSqlType}: {errMsg}");
                    }

                    return aval.GetString();
                case DT.Double:
                    if (aval.Rank > 0)
                        throw new RankError($"{strSqlType}: {errMsg}");
                    return aval.GetDouble();
                case DT.Int:
                    if (aval.Rank > 0)
                        throw new RankError($"{strSqlType}: {errMsg}");
                    return aval.GetInt();
                case DT.Bool:
                    if (aval.Rank > 0)
                        throw new RankError($"{strSqlType}: {errMsg}");
                    return aval.GetBool();
                // Any element type not listed above raises DomainError with the caller's message.
                default:
                    throw new DomainError($"{strSqlType}: {errMsg}");
            }
        }

        /// <summary>
        /// Only a vector is accepted. The result has one slot per item, in the same order, so an
        /// empty vector gives an empty array. Each item's error message carries its index.
        /// </summary>
        public static object[] GetStoredProcDataFromAval(Aval aplData, SqlTypes sqlType)
        {
            var strSqlType = GetSqlText(sqlType);
            if (aplData.Rank != 1)
            {
                throw new RankError($"{strSqlType}: StoredProc: Source data");
            }

            var dataElts = new object[aplData.Shape[0]];

            for (var i = 0; i < aplData.Shape[0]; i++)
            {
                var dataElt = GetDataEltFromAval(aplData.Pick(i), $"{strSqlType}: StoredProc: Source data element# {i}", sqlType);
                dataElts[i] = dataElt;
            }

            return dataElts;
        }

        /// <summary>
        /// Always returns a two-dimensional array. A scalar becomes 1 by 1, a vector of length n
        /// becomes one row of n, and a matrix keeps its shape. Rank 3 or higher raises DomainError.
        /// </summary>
        public static object[,] GetInsertProcDataFromAval(Aval aval, SqlTypes sqlType)
        {
            var strSqlType = GetSqlText(sqlType);
            switch (aval.Rank)
            {
                case 0:
                    var scalarData = GetDataEltFromAval(aval, "Insert APL data", sqlType);
                    return new[,] {{scalarData}};
                case 1:
                    var vecData = new object[1, aval.Shape[0]];
                    for (var i = 0; i < aval.Shape[0]; i++)
                    {
                        var datum = GetDataEltFromAval(aval.Pick(i), "Insert APL data", sqlType);
                        vecData[0, i] = datum;
                    }

                    return vecData;
                case 2:
                {
                    var data = new object[aval.Shape[0], aval.Shape[1]];
                    for (var i = 0; i < aval.Shape[0]; i++)
                    {
                        for (var j = 0; j < aval.Shape[1]; j++)
                        {
                            // Pick takes a row-major flat index. With shape 2 3, the cell i=1, j=2
                            // is at k = 2 + 1*3 = 5.
                            var k = j + i * aval.Shape[1];
                            var datum = GetDataEltFromAval(aval.Pick(k), "Insert APL data", sqlType);
                            data[i, j] = datum;
                        }
                    }

                    return data;
                }
                default:
                    throw new DomainError($"{strSqlType}: APL Source data for Insertion");
            }
        }

        /// <summary>
        /// Throws when the flag is set, meaning an instance-only action was called on the object
        /// itself.
        /// </summary>
        public static void ExceptionIfIsSqlObject(bool isSqlObject, string sqlAction, SqlTypes sqlType)
        {
            var strSqlType = GetSqlText(sqlType);

            if (isSqlObject)
            {
                throw new DomainError($"{strSqlType}: {sqlAction} action applies only to an {strSqlType} instance", true);
            }
        }

        /// <summary>
        /// The reverse guard: it throws when the flag is clear.
        /// </summary>
        public static void ExceptionIfIsNotSqlObject(bool isSqlObject, string sqlAction, SqlTypes sqlType)
        {
            var strSqlType = GetSqlText(sqlType);

            if (!isSqlObject)
            {
                throw new DomainError($"{strSqlType}: {sqlAction} action applies only to the {strSqlType} Object",
                    true);
            }
        }

        /// <summary>
        /// An unrecognised sqlType never reaches the switch, because GetSqlText throws first. Each
        /// case checks only its own back end's static instance table.
        /// </summary>
        public static void ExceptionIfSqlInstanceDoesNotExist(string instanceName, SqlTypes sqlType)
        {
            var strSqlType = GetSqlText(sqlType);
            switch (sqlType)
            {
                case SqlTypes.SQL:
                    if (!SqlObject.dictSqlInstances.ContainsKey(instanceName))
                    {
                        throw new DomainError($"{strSqlType}: Left argument: {strSqlType} instance {instanceName} does not exist");
                    }
                    break;
                case SqlTypes.SQLDB2:
                    if (!SqlDb2Object.dictSqlDb2Instances.ContainsKey(instanceName))
                    {
                        throw new DomainError($"{strSqlType}: Left argument: {strSqlType} instance {instanceName} does not exist");
                    }

                    break;
                case SqlTypes.SQLite:
                    if (!SqliteObject.dictSqliteInstances.ContainsKey(instanceName))
                    {
                        throw new DomainError($"{strSqlType}: Left argument: {strSqlType} instance {instanceName} does not exist");
                    }

                    break;
                case SqlTypes.SQLMY:
                    if (!SqlMyObject.dictSqlMyInstances.ContainsKey(instanceName))
                    {
                        throw new DomainError($"{strSqlType}: Left argument: {strSqlType} instance {instanceName} does not exist");
                    }

                    break;
            }
        }


        /// <summary>
        /// Missing action arguments are reported as a LengthError, not a DomainError.
        /// </summary>
        public static void ExceptionIfSqlActionArgsIsNull(Aval sqlActionArgs, SqlTypes sqlType)
        {
            var strSqlType = GetSqlText(sqlType);

            if (sqlActionArgs is null)
            {
                throw new LengthError($"{strSqlType}: Action arguments not present");
            }
        }

        /// <summary>
        /// Types are matched by exact GetType equality. Long, decimal, short or DateTime values
        /// therefore fall through to the ToString branch at the end; for example, a long 5 becomes
        /// the text "5".
        /// </summary>
        public static Aval GetAvalFromDataElt(object dataElt, string errMsg)
        {
            Aval aplData = null;

            if (dataElt == null)
            {
                aplData = Aval.Const(MC.MC0RHO0);
                return Aval.Demote(aplData);
            }

            var strType = dataElt.GetType();

            if (strType == typeof(DBNull))
            {
                aplData = SqlSharedMethods.GetDBNull();
                return Aval.Demote(aplData);
            }

            if (strType == typeof(int))
            {
                aplData = new Aval((int) dataElt);
                return Aval.Demote(aplData);
            }

            if (strType == typeof(double) || strType == typeof(Single))
            {
                if (Double.IsNaN(Convert.ToDouble(dataElt)))
                {
                    aplData = Aval.Const(MC.MC0RHO0);
                }
                else
                {
                    aplData = new Aval(Convert.ToDouble(dataElt));
                }

                return Aval.Demote(aplData);
            }

            if (strType == typeof(Boolean))
            {
                aplData = new Aval((Boolean) dataElt);
                return Aval.Demote(aplData);
            }

            if (strType == typeof(Char))
            {
                aplData = new Aval((char) dataElt);
                aplData = Aval.DemoteCharToZc(aplData);
                return Aval.Demote(aplData);
            }

            if (strType == typeof(Char[]))
            {
                aplData = new Aval((char[]) dataElt);
                aplData = Aval.DemoteCharToZc(aplData);
                return Aval.Demote(aplData);
            }

            if (strType == typeof(String))
            {
                aplData = Aval.MakeChars((string) dataElt, true);
            }
            else
            {
                aplData = Aval.MakeChars(dataElt.ToString(), true);
            }

            return Aval.Demote(aplData);
        }

        /// <summary>
        /// Returns at most nRcds rows (nRcds of at least 1) as a rows-by-FieldCount array. The
        /// reader stays positioned on the last row returned, and each call begins with Read. With 5
        /// rows and nRcds=2, the calls return rows 1–2, then 3–4, then row 5. The third call closes
        /// the reader and drops its id.
        /// </summary>
        internal static Aval GetRecords(Apl apl, IDataReader myrd, Hashtable readers, int rcdSetId, int nRcds,
            string errorPrefix)
        {
            try
            {
                var tmpKey = "rs_" + rcdSetId;
                var nColumns = myrd.FieldCount;

                // Start with an empty result set of rank 2 (multiple rows X nColumns)
                var resultSet = new Aval(DT.Aval, new []{0, nColumns});
                // An already-exhausted reader yields a 0-by-nColumns result. Its id is removed, so
                // a later lookup of that id fails.
                if (!myrd.Read())
                {
                    // We've read all of the records in the result set - we're done.
                    readers.Remove(tmpKey);
                    myrd.Close();
                    return Aval.Demote(resultSet);
                }

                for (var i = 0; i < nRcds; i++)
                {
                    // dataReader.Read returns false if it can't get any more records.
                    var nRows = resultSet.Shape[0];
                    // Take is asked for one more row than the array now has. The array gains an
                    // empty row, which the inner loop fills.
                    resultSet = Prim.Take(apl, new Aval(new[] {1 + nRows, nColumns}), resultSet, true);
                    for (var j = 0; j < nColumns; j++)
                    {
                        // Each new row is filled with nColumns elements 
                        // The index for the next row, j = 0 is nRows * nColumns
                        var aval = GetAvalFromDataElt(myrd.GetValue(j), $"{errorPrefix}: Non-APL data in Record Id:{rcdSetId} Row#: {nRows} Element# {j}");
                        // Cells are stored row-major. With 3 columns, cell j=1 of row nRows=2 goes
                        // to 1 + 3*2 = 7.
                        resultSet.UnPick(j + nColumns * nRows, aval);
                    }

                    // Stopping here, before another Read, leaves the next row unread. The next
                    // call's leading Read then lands on it, so no row is skipped.
                    if (i == nRcds - 1)
                    {
                        break;
                    }

                    // See if there are more records.
                    if (!myrd.Read())
                    {
                        // We've read all of the records in the result set - we're done.
                        readers.Remove(tmpKey);
                        myrd.Close();
                        break;
                    }
                }

                resultSet = Aval.Demote(resultSet);
                return resultSet;
            }
            catch (Exception exc)
            {
                // Any failure, including a conversion error, is rethrown as AplError. A closed
                // reader is reported as a closed record set rather than with the provider's
                // message.
                if (myrd != null && myrd.IsClosed)
                {
                    throw new AplError($"Record Set Id: {rcdSetId} is closed.");
                }

                throw new AplError(exc.Message);
            }
        }

        /// <summary>
        /// Drains the reader into a rows-by-FieldCount array. A set with no rows gives 0 by
        /// nColumns.
        /// </summary>
        internal static Aval GetAllRecords(Apl apl, IDataReader myrd, Hashtable readers, int rcdSetId, string errorPrefix)
        {
            try
            {
                var tmpKey = $"rs_{rcdSetId}";
                var nColumns = myrd.FieldCount;

                // Start with an empty result set of rank 2 (multiple rows X nColumns)
                var resultSet = new Aval(DT.Aval, new[] { 0, nColumns });
                while (myrd.Read())
                {
                    // Each new row is filled with nColumns elements 
                    // The index for the next row, j = 0 is nRows * nColumns
                    var nRows = resultSet.Shape[0];
                    resultSet = Prim.Take(apl, new Aval(new[] {1 + nRows, nColumns}), resultSet, true);
                    for (var j = 0; j < nColumns; j++)
                    {
                        var aval = GetAvalFromDataElt(myrd.GetValue(j), $"{errorPrefix}: Non-APL data in Record Id:{rcdSetId} Row#: {nRows} Element# {j}");
                        resultSet.UnPick(j + nColumns * nRows, aval);
                    }
                }

                // Removal and closing happen only after the loop completes. If a cell fails to
                // convert, the reader stays registered and open.
                readers.Remove(tmpKey);
                myrd.Close();

                resultSet = Aval.Demote(resultSet);

                return resultSet;
            }
            catch (Exception exc)
            {
                if (myrd != null && myrd.IsClosed)
                {
                    throw new AplError($"Record Set Id: {rcdSetId} is closed.");
                }

                throw new AplError(exc.Message);
            }

        }

        // Execute actions: Update/Insert/Delete returns the command string built from the APL arguments, and in
        // subValues the substitution values to bind as its parameters @p0, @p1...
        public static string ExecActionsGetCmd(Aval sqlActionArgs, string instanceName, bool isSqlObject, string sqlAction, SqlTypes sqlType, out object[] subValues)
        {
            // The guards run in this order, and the null check must precede the Pick below, which
            // would fail on null arguments.
            ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
            ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
            ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlType);

            // Element 0 is the command text, and any further elements are substitution values.
            // With only one element, the text is returned unchanged with an empty subValues.
            String command = sqlActionArgs.Pick(0).GetString();
            subValues = new object[0];
            var retCode = 0;
            string arglog = null;

            if (sqlActionArgs.Shape[0] > 1)
            {
                var arguments = new List<Object>();
                for (var i = 1; i < sqlActionArgs.Shape[0]; i++)
                {
                    // A non-zero retCode raises DomainError. The index i counts from the command,
                    // so the first substitution value is reported as 1.
                    var arg = Aval.AvalToNet(sqlActionArgs.Pick(i), out retCode, out arglog, null, false, false);

                    if (retCode != 0)
                    {
                        var strSqlType = GetSqlText(sqlType);
                        throw new DomainError($"{strSqlType}: Right Arg: Substitution Value: {i}\r\n{arglog}");
                    }

                    var t1 = arg.GetType();

                    // Character data becomes a string, and a boolean becomes lowercase text; for
                    // example, true becomes "true". Other types are passed through unchanged.
                    if (t1 == typeof(char[]))
                    {
                        arguments.Add(new string(arg as char[]));
                    }
                    else if (t1 == typeof(char))
                    {
                        arguments.Add(arg.ToString());
                    }
                    else if (t1 == typeof(bool))
                    {
                        arguments.Add(arg.ToString().ToLower());
                    }
                    else
                    {
                        arguments.Add(arg);
                    }
                }

                // A '{x}' stands for argument x; the arguments of text become the parameters @p0, @p1... (see the
                // interpreter's BindSubValues).
                command = BrideTo.Core.Sql.SqlSharedMethods.BindSubValues(command, arguments, n => "@p" + n, out subValues);
            }

            // The returned command pairs positionally with subValues, and the caller binds them as
            // @p0, @p1 and so on.
            return command;
        }
    }
}
