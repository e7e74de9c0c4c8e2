using BrideTo.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace BrideTo.Core.Sql
{
    public class SqlSharedMethods
    {
        public enum SqlTypes
        {
            SQL,
            SQLDB2,
            SQLite,
            SQLMY
        }

        public static Aval GetDBNull()
        {
            return Aval.Const(MC.MC_DBNULL);
        }

        public static string ReplaceChars(string command, char oldChar1, char newChar1, char oldChar2, char newChar2)
        {
            string str2 = command.Replace(oldChar1, newChar1);
            str2 = str2.Replace(oldChar2, newChar2);
            return str2;
        }

        private static string GetSqlText(SqlTypes sqlType)
        {
            switch (sqlType)
            {
                case SqlTypes.SQL:
                    return "⎕SQL";

                case SqlTypes.SQLDB2:
                    return "⎕SQLDB2";

                case SqlTypes.SQLite:
                    return "⎕SQLITE";

                case SqlTypes.SQLMY:
                    return "⎕SQLMY";
            }
            throw new DomainError($"SqlType {sqlType} not recognized");
        }

        public static object GetDataEltFromAval(Aval aval, string errMsg, SqlTypes sqlType)
        {
            string str = GetSqlText(sqlType);
            object dataElt = null;
            if (aval != null)
            {
                switch (aval.Type)
                {
                    case DT.Zc:
                    case DT.Char:
                        if (aval.Rank > 1) throw new RankError(str + ": " + errMsg);
                        dataElt = aval.GetString();
                        break;

                    case DT.String:
                        if (aval.Rank != 2)
                        {
                            dataElt = aval.GetString();
                        }
                        else if (ReferenceEquals(aval, GetDBNull()))
                        {
                            dataElt = DBNull.Value;
                        }
                        else
                        {
                            throw new RankError(str + ": " + errMsg);
                        }
                        break;

                    case DT.Double:
                        if (aval.Rank > 0) throw new RankError(str + ": " + errMsg);
                        dataElt = aval.GetDouble();
                        break;

                    case DT.Int:
                        if (aval.Rank > 0) throw new RankError(str + ": " + errMsg);
                        dataElt = aval.GetInt();
                        break;

                    case DT.Bool:
                        if (aval.Rank > 0) throw new RankError(str + ": " + errMsg);
                        dataElt = aval.GetBool();
                        break;

                    default:
                        throw new DomainError(str + ": " + errMsg);
                }
            }
            return dataElt;
        }

        public static object[] GetStoredProcDataFromAval(Aval aplData, SqlTypes sqlType)
        {
            string str = GetSqlText(sqlType);
            if (aplData.Rank != 1) throw new RankError(str + ": StoredProc: Source data");
            object[] objArray = new object[aplData.Shape[0]];
            for (int i = 0; i < aplData.Shape[0]; i++)
            {
                object obj2 = GetDataEltFromAval(aplData.Pick(i), $"{str}: StoredProc: Source data element# {i}", sqlType);
                objArray[i] = obj2;
            }
            return objArray;
        }

        public static object[,] GetInsertProcDataFromAval(Aval aval, SqlTypes sqlType)
        {
            string str = GetSqlText(sqlType);
            int rank = aval.Rank;
            if (rank == 0)
            {
                object obj2 = GetDataEltFromAval(aval, "Insert APL data", sqlType);
                return new object[,] { { obj2 } };
            }
            if (rank == 1)
            {
                object[,] objArray2 = new object[1, aval.Shape[0]];
                for (int i = 0; i < aval.Shape[0]; i++)
                {
                    object obj3 = GetDataEltFromAval(aval.Pick(i), "Insert APL data", sqlType);
                    objArray2[0, i] = obj3;
                }
                return objArray2;
            }
            if (rank != 2) throw new DomainError(str + ": APL Source data for Insertion");
            object[,] objArray = new object[aval.Shape[0], aval.Shape[1]];
            for (int j = 0; j < aval.Shape[0]; j++)
            {
                for (int k = 0; k < aval.Shape[1]; k++)
                {
                    int index = k + (j * aval.Shape[1]);
                    object dataElt = GetDataEltFromAval(aval.Pick(index), "Insert APL data", sqlType);
                    objArray[j, k] = dataElt;
                }
            }
            return objArray;
        }

        public static void ExceptionIfIsSqlObject(bool isSqlObject, string sqlAction, SqlTypes sqlType)
        {
            string sqlText = GetSqlText(sqlType);
            if (isSqlObject) throw new DomainError($"{sqlText}: {sqlAction} action applies only to an {sqlText} instance", true);
        }

        public static void ExceptionIfIsNotSqlObject(bool isSqlObject, string sqlAction, SqlTypes sqlType)
        {
            string sqlText = GetSqlText(sqlType);
            if (!isSqlObject) throw new DomainError($"{sqlText}: {sqlAction} action applies only to the {sqlText} Object", true);
        }

        public static void ExceptionIfSqlInstanceDoesNotExist(string instanceName, SqlTypes sqlType)
        {
            string sqlText = GetSqlText(sqlType);
            switch (sqlType)
            {
                case SqlTypes.SQL:
                    if (!SqlObject.dictSqlInstances.ContainsKey(instanceName)) throw new DomainError($"{sqlText}: Left argument: {sqlText} instance {instanceName} does not exist");
                    return;

                case SqlTypes.SQLDB2:
                    if (!SqlDb2Object.dictSqlDb2Instances.ContainsKey(instanceName)) throw new DomainError($"{sqlText}: Left argument: {sqlText} instance {instanceName} does not exist");
                    return;

                case SqlTypes.SQLite:
                    if (!SqliteObject.dictSqliteInstances.ContainsKey(instanceName)) throw new DomainError($"{sqlText}: Left argument: {sqlText} instance {instanceName} does not exist");
                    return;

                case SqlTypes.SQLMY:
                    if (!SqlMyObject.dictSqlMyInstances.ContainsKey(instanceName)) throw new DomainError($"{sqlText}: Left argument: {sqlText} instance {instanceName} does not exist");
                    return;
            }
        }

        public static void ExceptionIfSqlActionArgsIsNull(Aval sqlActionArgs, SqlTypes sqlType)
        {
            var txt = GetSqlText(sqlType);
            if (sqlActionArgs == null)
            {
                throw new LengthError($"{txt}: Action arguments not present");
            }
        }

        public static Aval GetAvalFromDataElt(object dataElt, string errMsg)
        {
            Aval result = null;
            if (dataElt == null)
            {
                result = Aval.FALSE;
            }
            else
            {
                Type type = dataElt.GetType();
                if (type == typeof(DBNull))
                {
                    result = Aval.Const(MC.MC_DBNULL);
                }
                else if (type == typeof(int))
                {
                    result = new Aval((int)dataElt);
                }
                else if ((type == typeof(double)) || (type == typeof(float)))
                {
                    double number = Convert.ToDouble(dataElt);
                    if (double.IsNaN(number))
                    {
                        result = Aval.FALSE;
                    }
                    else
                    {
                        result = new Aval(number);
                    }
                }
                else if (type == typeof(bool))
                {
                    result = new Aval((bool)dataElt);
                }
                else if (type == typeof(char))
                {
                    result = new Aval((char)dataElt);
                    result = Aval.DemoteCharToZc(result);
                }
                else if (type == typeof(char[]))
                {
                    result = new Aval((char[])dataElt);
                    result = Aval.DemoteCharToZc(result);
                }
                else if (type == typeof(string))
                {
                    result = Aval.MakeChars((string)dataElt, true);
                }
                else
                {
                    result = Aval.MakeChars(dataElt.ToString(), true);
                }
            }
            // Sql null shows as DbNull.
            return Aval.Demote(result);
        }

        // Returns records in an APL multidimensional array where the #cols is the number of fields in the row,
        // and the #rows corresponds to the number of records retrieved.
        internal static Aval GetRecords(Apl apl, IDataReader myrd, Hashtable readers, int rcdSetId, int nRcds, string errorPrefix)
        {
            // Expects to be called after a StartReturnCalls has set up the read
            // data elements are HString, (Float) ,Int, Boolean, or null. Null shows as DbNull.

            try
            {
                string rdrTag = "rs_" + rcdSetId;
                int rcdLength = myrd.FieldCount;
                // Create a 2D array with initial dim 0 x fieldCount as the shape.
                Aval result = new Aval(DT.Aval, new int[] { 0, rcdLength });
                // The null string is its prototype, so a result with no row keeps its shape.
                result.SetProto(Aval.MakeEmpty(new int[1], Aval.ProtoZc));

                if (!myrd.Read())
                {
                    // End of records, remove the key from the reader hashtable, and close the reader.
                    readers.Remove(rdrTag);
                    myrd.Close();
                    return Aval.Demote(result);
                }

                for (int rowX = 0; rowX < nRcds; rowX++)
                {
                    // Add a row to each field record
                    int startRowLength = result.Shape[0];
                    result = Prim.Take(apl, new Aval(new int[] { 1 + startRowLength, rcdLength }), result, true);
                    // Data is in row 'startRowLength of result.

                    // Get each element of the row.
                    for (int fldX = 0; fldX < rcdLength; fldX++)
                    {
                        object val = myrd.GetValue(fldX);
                        // result.UnPick doesn't care about the DT element,
                        // so we don't need to worry that we might be assigning
                        // a float to an aval that has had a scalar string (char)
                        // assigned to it.
                        // The assignment replaces the element with proper DT.
                        Aval eltVal = GetAvalFromDataElt(val,
                            $"{errorPrefix}: Non-APL data in Record Id:{rcdSetId} Row#: {startRowLength} Element# {fldX}");
                        result.UnPick(fldX + (rcdLength * startRowLength), eltVal);
                    }
                    // The last row of a page reads none ahead: the next call's first Read() moves to the row after it.
                    if ((rowX + 1 < nRcds) && !myrd.Read())
                    {
                        // End of records, remove the key from the reader hashtable, and close the reader.
                        readers.Remove(rdrTag);
                        myrd.Close();
                        break;
                    }
                }

                result = Aval.Demote(result);
                return result;
            }
            catch (Exception E)
            {
                // We need to know if the user closed the SqlMy instance, which has the effect of closing readers
                // This only applies to the ⎕SQLMY library.
                if ((myrd != null) && myrd.IsClosed)
                {
                    throw new AplError($"Record Set Id: {rcdSetId} is closed.");
                }
                // Otherwise something is wrong.
                throw new AplError(E.Message);
            }
        }

        // Returns all records in an APL multidimensional array where the #cols is the number of fields in the row,
        // and the #rows corresponds to the number of records retrieved.
        internal static Aval GetAllRecords(Apl apl, IDataReader myrd, Hashtable readers, int rcdSetId, string errorPrefix)
        {
            // Expects to be called after a StartReturnCalls has set up the read
            // data elements are HString, (Float) ,Int, Boolean, or null. Null shows as DbNull.

            try
            {
                string rdrTag = "rs_" + rcdSetId;
                int rcdLength = myrd.FieldCount;
                // Create a 2D array with initial dim 0 x fieldCount as the shape.
                Aval result = new Aval(DT.Aval, new int[] { 0, rcdLength });
                // The null string is its prototype, so a result with no row keeps its shape.
                result.SetProto(Aval.MakeEmpty(new int[1], Aval.ProtoZc));

                while (myrd.Read())
                {
                    // Add a row to each field record
                    int startRowLength = result.Shape[0];
                    result = Prim.Take(apl, new Aval(new int[] { 1 + startRowLength, rcdLength }), result, true);
                    // Data is in row 'startRowLength of result.

                    // Get each element of the row.
                    for (int fldX = 0; fldX < rcdLength; fldX++)
                    {
                        object val = myrd.GetValue(fldX);
                        // result.UnPick doesn't care about the DT element,
                        // so we don't need to worry that we might be assigning
                        // a float to an aval that has had a scalar string (char)
                        // assigned to it.
                        // The assignment replaces the element with proper DT.
                        Aval eltVal = GetAvalFromDataElt(val, 
                            $"{errorPrefix}: Non-APL data in Record Id:{rcdSetId} Row#: {startRowLength} Element# {fldX}");
                        result.UnPick(fldX + (rcdLength * startRowLength), eltVal);
                    }
                }

                // End of records, remove the key from the reader hashtable, and close the reader.
                readers.Remove(rdrTag);
                myrd.Close();
                result = Aval.Demote(result);
                return result;
            }
            catch (Exception E)
            {
                // We need to know if the user closed the SqlMy instance.
                // The effect of closing a SqlMy connections it closes any record sets.
                // This only applies to the ⎕SQLMY library.
                if ((myrd != null) && myrd.IsClosed)
                {
                    throw new AplError($"Record Set Id: {rcdSetId} is closed.");
                }
                // Otherwise something is wrong.
                throw new AplError(E.Message);
            }
        }

        //  Makes the substitutions of an Exec action's command: a '{x}' stands for value x. Text values are not pasted
        //  into the command: each bare '{x}' of text and each quoted text holding '{x}'s becomes a parameter, marked
        //  marker(n) for the n-th, bound to the value, or to the quoted text with the values formatted into it by the
        //  .Net formatting. Numbers are formatted in; comments are left as they are. The values to bind come back in
        //  subValues.
        public static string BindSubValues(string command, List<object> values, Func<int, string> marker, out object[] subValues)
        {
            var bound = new List<object>();
            command = Regex.Replace(command, @"--[^\r\n]*|/\*[\s\S]*?\*/|(?:(?<!\w)[Nn])?['""](?:[^'""]|['""]{2})*['""]|\{\{|\}\}|\{(\d+)[^{}]*\}", m =>
            {
                if (m.Groups[1].Success && !(values[int.Parse(m.Groups[1].Value)] is string))
                    return string.Format(m.Value, values.ToArray());
                else if (m.Groups[1].Success)
                    bound.Add(values[int.Parse(m.Groups[1].Value)]);
                else if (m.Value.StartsWith("--") || m.Value.StartsWith("/*"))
                    return m.Value;
                else if (m.Value[0] == '{' || m.Value[0] == '}')
                    return m.Value.Substring(1);
                else if (!Regex.IsMatch(m.Value, @"\{\d+[^{}]*\}"))
                    return string.Format(m.Value, values.ToArray());
                else
                    bound.Add(string.Format(ReplaceChars(m.Value.TrimStart('N', 'n')[1..^1], '"', '\'', 'ý', '-').Replace("''", "'"), values.ToArray()));
                return marker(bound.Count - 1);
            });
            subValues = bound.ToArray();
            return command;
        }

        #region Exec Action Support
        //  Common preamble processing of Exec action.
        //  Action Cmd may need to be formatted with an APL Kind of 'Chars'.
        //  This is done under circumstances where the caller may need to find the proper RcdSet.
        //  The substitution values come back in subValues, to be bound as the command's parameters @p0, @p1...
        public static string ExecActionsGetCmd(Aval sqlActionArgs, string instanceName, bool isSqlObject, string sqlAction, SqlTypes sqlType, out object[] subValues)
        {
            ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
            ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
            ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlType);
            string cmd = sqlActionArgs.Pick(0).GetString();
            subValues = new object[0];

            if (sqlActionArgs.Shape[0] > 1)
            {
                List<object> sqlSubValues = new List<object>();
                for (int elX = 1; elX < sqlActionArgs.Shape[0]; elX++)
                {
                    int decomposable = 0;
                    string decomposableMsg = null;
                    object elt = Aval.AvalToNet(sqlActionArgs.Pick(elX), out decomposable,
                        out decomposableMsg, null, false, false);

                    if (decomposable != 0)
                    {
                        string txt = GetSqlText(sqlType);
                        throw new DomainError($"{txt}: Right Arg: Substitution Value: {elX}\r\n{decomposableMsg}");
                    }

                    Type sqlSubType = elt.GetType();
                    if (sqlSubType == typeof(char[]))
                    {
                        // User passed a vector of chars.
                        // Convert the vector to a string.
                        sqlSubValues.Add(new string((char[])elt));
                    }
                    else if (sqlSubType == typeof(char))
                    {
                        // User passed a char scalar, we must respect that and pass it as a string.
                        sqlSubValues.Add(elt.ToString());
                    }
                    else if (sqlSubType == typeof(Boolean))
                    {
                        // When substituting a single ZC/C1
                        // Usually ones and zeros will work,
                        // But chance exists that a string will be expected.
                        sqlSubValues.Add(elt.ToString().ToLower());
                    }
                    else
                    {
                        sqlSubValues.Add(elt);
                    }
                }
                // We need to reset the ExecCmd on the basis of the action args.
                // A '{x}' format specifier stands for sqlActionArgs x (avals numbered left to right); the values of text
                // become the parameters @p0, @p1... (see BindSubValues).
                cmd = BindSubValues(cmd, sqlSubValues, n => "@p" + n, out subValues);
            }

            return cmd;
        }
        #endregion
    }
}
