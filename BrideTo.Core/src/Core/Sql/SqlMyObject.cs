/*
 * Runs the ⎕SQLMY system function by keeping a process-wide table of named connection instances
 * and sending each action word to the matching instance. QdSqlMy takes the action, the left-side
 * instance name, a flag for whether the call was aimed at the object itself ('#') rather than at
 * an instance, and the optional right argument. It runs guard helpers, picks the arguments out of
 * the right argument, looks the instance up in the shared dictionary and turns the instance's
 * result into an Aval. An instance has to be registered with NEW or CREATE before any
 * instance-level action can reach it, and CLOSE, DELETE or CLEAR take it out again.
 * GetSqlMyDocSummary builds the user-facing help text describing the same calling forms.
 */
using BrideTo.Data;

using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrideTo.Core.Sql
{
    public class SqlMyObject
    {
        /// <summary>
        /// Static, so every SqlMyObject shares one registry of instances keyed by name. It uses the
        /// default string comparer, so names are matched ordinally and case-sensitively. For
        /// example, 'db' and 'DB' are two separate entries.
        /// </summary>
        public static Dictionary<string, SqlMyInstance> dictSqlMyInstances = new();

        public string SqlMySelf { get; set; } = string.Empty;

        /// <summary>
        /// Builds the help text as one line per action: the result on the left of ←, then the left
        /// argument ('#' for object-level calls, otherwise an instance name), then the action name
        /// and its right-argument items.
        /// </summary>
        public Aval GetSqlMyDocSummary()
        {
            var sb = new StringBuilder();
            sb.AppendLine("\u2395SQLMY Summary Documentation");
            sb.AppendLine("                       instanceName \u2395SQLMY 'BeginTransaction'");
            sb.AppendLine("                       '#'          \u2395SQLMY 'Clear'");
            sb.AppendLine("                       instanceName \u2395SQLMY 'Close'");
            sb.AppendLine("                       instanceName \u2395SQLMY 'CommitTransaction'");
            sb.AppendLine("char[]                \u2190instanceName \u2395SQLMY 'GetConnectionState'");
            sb.AppendLine("connString            \u2190instanceName \u2395SQLMY 'GetConnectionString'");
            sb.AppendLine("Int32                 \u2190'#'          \u2395SQLMY 'Count'");
            sb.AppendLine("instanceName          \u2190'#'          \u2395SQLMY 'Create' instanceName");
            sb.AppendLine("dateFmt               \u2190instanceName \u2395SQLMY 'DateFormat'");
            sb.AppendLine("1 1\u2374«DBNull»          \u2190'#'          \u2395SQLMY 'DBNull'");
            sb.AppendLine("decimalSeparator      \u2190instanceName \u2395SQLMY 'DecimalSeparator'");
            sb.AppendLine("                       instanceName \u2395SQLMY 'Delete'");
            sb.AppendLine("Int32(rcdSetId)       \u2190instanceName \u2395SQLMY 'Exec' cmdText(not a query) [subValue1] [subValue2]...");
            sb.AppendLine("Int32                 \u2190instanceName \u2395SQLMY 'ExecDeleteQuery' cmdText [subValue1] [subValue2]...");
            sb.AppendLine("                       instanceName \u2395SQLMY 'ExecInsertQuery' tableName fieldNames data");
            sb.AppendLine("Int32(rcdSetId)       \u2190instanceName \u2395SQLMY 'ExecSelectQuery' cmdText [subValue1] [subValue2]...");
            sb.AppendLine("matrix of values      \u2190instanceName \u2395SQLMY 'ExecSelect&Get' cmdText [subValue1] [subValue2]...");
            sb.AppendLine("matrix of values      \u2190instanceName \u2395SQLMY 'ExecStoredProc' cmdText fieldNames dataVector");
            sb.AppendLine("matrix of values      \u2190instanceName \u2395SQLMY 'ExecStoredProcCmd' cmdText");
            sb.AppendLine("matrix of values      \u2190instanceName \u2395SQLMY 'GetAllRecords Int32(rcdSetId)");
            sb.AppendLine("vector of values      \u2190instanceName \u2395SQLMY 'GetRecord Int32(rcdSetId)");
            sb.AppendLine("matrix of values      \u2190instanceName \u2395SQLMY 'GetRecords Int32(rcdSetId) Int32(nRcds)");
            sb.AppendLine("groupSeparator        \u2190instanceName \u2395SQLMY 'GroupSeparator'");
            sb.AppendLine("charVec               \u2190'#'          \u2395SQLMY '?'");
            sb.AppendLine("charVec               \u2190'#'          \u2395SQLMY 'Help'");
            sb.AppendLine("vector of char vectors\u2190'#'          \u2395SQLMY 'Instances'");
            sb.AppendLine("bool                  \u2190instanceName \u2395SQLMY 'InTransaction'");
            sb.AppendLine("charVec               \u2190instanceName \u2395SQLMY 'New'");
            sb.AppendLine("                       instanceName \u2395SQLMY 'Open' connString");
            sb.AppendLine("                       instanceName \u2395SQLMY 'RegionalSettings' dateFormat decimalSeparator numberGroup");
            sb.AppendLine("                       instanceName \u2395SQLMY 'RollbackTransaction'");
            sb.AppendLine("charVec               \u2190instanceName \u2395SQLMY 'Self'");

            // AppendLine ends each line with Environment.NewLine, so ReplaceLineEndings makes the
            // text use CRLF on every platform before it is wrapped as a character Aval.
            var ret = Aval.MakeChars(sb.ToString().ReplaceLineEndings("\r\n"));
            return ret;
        }

        /// <summary>
        /// The switch compares sqlAction ordinally against upper-case literals, so the caller must
        /// pass the action already upper-cased for any case to match. Actions with no result leave
        /// retValue null and return it as null. An unknown action does not throw; it returns an
        /// explanatory character vector instead.
        /// </summary>
        internal Aval QdSqlMy(Apl apl,
                              string instanceName,
                              string sqlAction,
                              bool isSqlObject,
                              Aval? sqlActionArgs)
        {
            Aval? retValue = null;
            // Passed to every shared guard and data-conversion helper so that their errors and
            // conversions apply to this SQL flavour.
            var sqlTypes = SqlSharedMethods.SqlTypes.SQLMY;

            switch (sqlAction)
            {
                // Instance-level actions follow the same pattern: the isSqlObject guard, then the
                // existence guard, then the dictionary indexer. The indexer throws
                // KeyNotFoundException if a name is absent, so the guards are placed first.
                case "BEGINTRANSACTION":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                            sqlAction,
                                                            sqlTypes);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                        sqlTypes);
                    dictSqlMyInstances[instanceName].BeginTransaction();
                    retValue = null;
                    break;

                // Object-level action. Every instance is closed first, and only then is the
                // registry emptied. Removing entries inside the foreach would change the
                // collection while it is being enumerated, and .NET raises
                // InvalidOperationException in that case.
                case "CLEAR":
                    SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject,
                                                               sqlAction,
                                                               sqlTypes);

                    foreach (var key in dictSqlMyInstances.Keys)
                    {
                        dictSqlMyInstances[key].Close();
                    }

                    dictSqlMyInstances.Clear();
                    retValue = null;
                    break;

                // Closes the connection and then removes the entry, so the name is free again for
                // NEW afterwards.
                case "CLOSE":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                            sqlAction,
                                                            sqlTypes);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                        sqlTypes);
                    dictSqlMyInstances[instanceName].Close();
                    dictSqlMyInstances.Remove(instanceName);
                    retValue = null;
                    break;

                case "COMMITTRANSACTION":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                            sqlAction,
                                                            sqlTypes);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                        sqlTypes);
                    dictSqlMyInstances[instanceName].CommitTransaction();
                    retValue = null;
                    break;

                // This case and DECIMALSEPARATOR and GROUPSEPARATOR run only the existence guard,
                // with no isSqlObject guard. They read a setting held on the instance, which
                // REGIONALSETTINGS changes.
                case "DATEFORMAT":
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                        sqlTypes);
                    retValue = Aval.MakeChars(dictSqlMyInstances[instanceName].dateFormat);
                    break;

                // Needs neither an instance nor arguments; it just returns the shared DBNull
                // marker value from the helper.
                case "DBNULL":
                    retValue = SqlSharedMethods.GetDBNull();
                    break;

                case "DECIMALSEPARATOR":
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                        sqlTypes);
                    retValue = Aval.MakeChars(dictSqlMyInstances[instanceName].decimalSeparator);
                    break;

                case "GETCONNECTIONSTATE":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                            sqlAction,
                                                            sqlTypes);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                        sqlTypes);
                    retValue = Aval.MakeChars(dictSqlMyInstances[instanceName].GetConnectionState());
                    break;

                // Returns the connection string stored on the instance, not a live query of the
                // connection.
                case "GETCONNECTIONSTRING":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                            sqlAction,
                                                            sqlTypes);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                        sqlTypes);
                    retValue = Aval.MakeChars(dictSqlMyInstances[instanceName].connectionString);
                    break;

                // Object-level: the number of registered instances. For example, after NEW 'a' and
                // NEW 'b' it returns 2, and after CLEAR it returns 0.
                case "COUNT":
                    SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject,
                                                               sqlAction,
                                                               sqlTypes);
                    retValue = new Aval(dictSqlMyInstances.Count);
                    break;

                // The instance name comes from the right argument, not the left, so the parameter
                // is overwritten. The right argument must have a first axis of length 1.
                case "CREATE":
                    {
                        SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject,
                                                                   sqlAction,
                                                                   sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlTypes);

                        if (sqlActionArgs!.Shape[0] != 1)
                            throw new LengthError("⎕SQLMY: Right argument");

                        instanceName = sqlActionArgs.Pick(0).GetString();

                        // Unlike NEW, an existing instance with this name is closed and replaced
                        // rather than rejected. That keeps the following Add from throwing
                        // ArgumentException on a duplicate key.
                        if (dictSqlMyInstances.ContainsKey(instanceName))
                        {
                            dictSqlMyInstances[instanceName].Close();
                            dictSqlMyInstances.Remove(instanceName);
                        }

                        dictSqlMyInstances.Add(instanceName, new SqlMyInstance());
                        // Returns the name so the caller can assign it and use it as the left
                        // argument of later calls.
                        retValue = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
                        break;
                    }

                // Does the same as CLOSE: closes the connection and drops the registry entry.
                case "DELETE":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                            sqlAction,
                                                            sqlTypes);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                        sqlTypes);
                    dictSqlMyInstances[instanceName].Close();
                    dictSqlMyInstances.Remove(instanceName);
                    retValue = null;
                    break;

                // ExecActionsGetCmd does the argument handling shared by EXEC, EXECDELETEQUERY,
                // EXECSELECTQUERY and EXECSELECT&GET. It returns the command text and, through the
                // out parameter, the substitution values that follow it.
                case "EXEC":
                    {
                        var cmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs,
                                                                          instanceName,
                                                                          isSqlObject,
                                                                          sqlAction,
                                                                          sqlTypes,
                                                                          out object[] subValues);
                        // The integer from Exec is wrapped as a scalar Aval; the help text lists
                        // it as a record-set id.
                        retValue = new Aval(dictSqlMyInstances[instanceName].Exec(cmd, subValues));
                        break;
                    }

                // EXECDELQUERY is a short alias that reaches the same code.
                case "EXECDELETEQUERY":
                case "EXECDELQUERY":
                    {
                        var cmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs,
                                                                          instanceName,
                                                                          isSqlObject,
                                                                          sqlAction,
                                                                          sqlTypes,
                                                                          out object[] subValues);
                        retValue = new Aval(dictSqlMyInstances[instanceName].ExecuteDeleteQuery(cmd, subValues));
                        break;
                    }

                // The right argument must be a vector, because rank is checked before length. A
                // matrix therefore reports RANK ERROR even if its first axis has length 3.
                case "EXECINSERTQUERY":
                case "EXECINSQUERY":
                    {
                        SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                                       sqlAction,
                                                                       sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlTypes);

                        if (sqlActionArgs!.Rank != 1)
                            throw new RankError("⎕SQLMY: Right argument");

                        // Exactly three items are expected: table name, field names and data, in
                        // that order.
                        if (sqlActionArgs.Shape[0] != 3)
                            throw new LengthError("⎕SQLMY: Right argument");

                        var tableName = sqlActionArgs.Pick(0).GetString();
                        var fieldNames = sqlActionArgs.Pick(1).GetString();
                        // The third item goes through the insert-specific converter before it
                        // reaches the instance.
                        var data = SqlSharedMethods.GetInsertProcDataFromAval(sqlActionArgs.Pick(2), sqlTypes);
                        dictSqlMyInstances[instanceName].ExecuteInsertQuery(tableName,
                                                                                    fieldNames,
                                                                                    data);
                        retValue = null;
                        break;
                    }

                // Returns only the record-set id. Rows are fetched later with GETRECORD,
                // GETRECORDS or GETALLRECORDS using that id.
                case "EXECSELECTQUERY":
                case "EXECSELQUERY":
                    {
                        var cmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs,
                                                                          instanceName,
                                                                          isSqlObject,
                                                                          sqlAction,
                                                                          sqlTypes,
                                                                          out object[] subValues);
                        var rcdSetId = dictSqlMyInstances[instanceName].ExecuteSelectQuery(cmd, subValues);
                        retValue = new Aval(rcdSetId);
                        break;
                    }

                // Runs the query and at once fetches every row of the new record set, so the
                // caller gets a matrix of values and never sees the id.
                case "EXECSELECT&GET":
                    {
                        var cmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs,
                                                                          instanceName,
                                                                          isSqlObject,
                                                                          sqlAction,
                                                                          sqlTypes,
                                                                          out object[] subValues);
                        var rcdSetId = dictSqlMyInstances[instanceName].ExecuteSelectQuery(cmd, subValues);
                        retValue = dictSqlMyInstances[instanceName].GetAllRecords(apl, rcdSetId);
                        break;
                    }

                // Same rank-then-length checks as the insert action, here for command text, field
                // names and a data vector. The data is converted with the stored-procedure helper
                // instead.
                case "EXECSTOREDPROC":
                    {
                        SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                                      sqlAction,
                                                                      sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlTypes);

                        if (sqlActionArgs!.Rank != 1)
                            throw new RankError("⎕SQLMY: Right argument");

                        if (sqlActionArgs.Shape[0] != 3)
                            throw new LengthError("⎕SQLMY: Right argument");

                        var cmd = sqlActionArgs.Pick(0).GetString();
                        var fieldNames = sqlActionArgs.Pick(1).GetString();
                        var data = SqlSharedMethods.GetStoredProcDataFromAval(sqlActionArgs.Pick(2), sqlTypes);
                        retValue = dictSqlMyInstances[instanceName].ExecuteStoredProcedure(cmd, fieldNames, data);
                        // The procedure result is passed through Aval.Demote before it is
                        // returned.
                        retValue = Aval.Demote(retValue);
                        break;
                    }

                // Only the first item of the right argument is read as the command text, and no
                // shape check is made. Any further items are not used.
                case "EXECSTOREDPROCCMD":
                    {
                        SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                                      sqlAction,
                                                                      sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlTypes);

                        var cmd = sqlActionArgs!.Pick(0).GetString();
                        retValue = dictSqlMyInstances[instanceName].ExecuteStoredProcedure(cmd);
                        retValue = Aval.Demote(retValue);
                        break;
                    }

                // The whole right argument is read as a single integer record-set id.
                case "GETALLRECORDS":
                    {
                        SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                                  sqlAction,
                                                                  sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                              sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlTypes);

                        var rcdSetId = sqlActionArgs!.GetInt();
                        retValue = dictSqlMyInstances[instanceName].GetAllRecords(apl, rcdSetId);
                        break;
                    }

                // Unlike GETALLRECORDS and GETRECORDS, this does not pass apl to the instance; the
                // help text describes the result as one vector of values.
                case "GETRECORD":
                    {
                        SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                                  sqlAction,
                                                                  sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                              sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlTypes);

                        var rcdSetId = sqlActionArgs!.GetInt();
                        retValue = dictSqlMyInstances[instanceName].GetRecord(rcdSetId);
                        break;
                    }

                // The right argument holds two items, the record-set id and the row count. For
                // example, 7 10 becomes GetRecords(apl, 7, 10).
                case "GETRECORDS":
                case "GETRCDS":
                    {
                        SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                                  sqlAction,
                                                                  sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                              sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlTypes);

                        var rcdSetId = sqlActionArgs!.Pick(0).GetInt();
                        var nRcds = sqlActionArgs.Pick(1).GetInt();
                        retValue = dictSqlMyInstances[instanceName].GetRecords(apl, rcdSetId, nRcds);
                        break;
                    }

                case "GROUPSEPARATOR":
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                          sqlTypes);
                    retValue = Aval.MakeChars(dictSqlMyInstances[instanceName].groupSeparator);
                    break;

                // Builds a vector with one character-vector item per registered name, in the
                // dictionary's enumeration order. With no instances registered it has length 0.
                case "INSTANCES":
                    {
                        SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject,
                                                                 sqlAction,
                                                                 sqlTypes);
                        var teKeys = dictSqlMyInstances.Keys.ToList();
                        // Allocated with length Count, then filled item by item through UnPick.
                        retValue = new Aval(DT.Char, [teKeys.Count]);

                        for (var i = 0; i < teKeys.Count; ++i)
                        {
                            retValue.UnPick(i, Aval.MakeChars(teKeys[i]));
                        }
                        // The filled vector is passed through Aval.Demote before it is returned.
                        retValue = Aval.Demote(retValue);
                        break;
                    }

                case "INTRANSACTION":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                            sqlAction,
                                                            sqlTypes);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                        sqlTypes);
                    retValue = new Aval(dictSqlMyInstances[instanceName].InTransaction);
                    break;

                // Same argument rules as CREATE, but a duplicate name is an error here and the
                // existing instance is left untouched.
                case "NEW":
                    {
                        // note: instance name passed on right side
                        SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject,
                                                                   sqlAction,
                                                                   sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlTypes);

                        if (sqlActionArgs!.Shape[0] != 1)
                            throw new LengthError("⎕SQLMY: Right argument");
                        
                        instanceName = sqlActionArgs.Pick(0).GetString();

                        // Checked before Add because Dictionary.Add would otherwise throw
                        // ArgumentException on a duplicate key.
                        if (dictSqlMyInstances.ContainsKey(instanceName))
                            throw new DomainError("⎕SQLMY: SqliteInstance: " + instanceName + " already exists");

                        dictSqlMyInstances.Add(instanceName, new SqlMyInstance());
                        retValue = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
                        break;
                    }

                // The first item of the right argument is taken as the connection string, and any
                // other items are not read.
                case "OPEN":
                    {
                        SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                                sqlAction,
                                                                sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                            sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlTypes);

                        var connString = sqlActionArgs!.Pick(0).GetString();
                        dictSqlMyInstances[instanceName].Open(connString);
                        retValue = null;
                        break;
                    }

                // Expects a 3-item vector: date format, decimal separator and number-group
                // separator, in that order. These are the values that DATEFORMAT, DECIMALSEPARATOR
                // and GROUPSEPARATOR read back.
                case "REGIONALSETTINGS":
                    {
                        SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                                sqlAction,
                                                                sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                            sqlTypes);
                        SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlTypes);

                        if (sqlActionArgs!.Rank != 1)
                            throw new RankError("⎕SQLMY: Right argument");

                        if (sqlActionArgs.Shape[0] != 3)
                            throw new LengthError("⎕SQLMY: Right argument");

                        var dateFmt = sqlActionArgs.Pick(0).GetString();
                        var decimalSeparator = sqlActionArgs.Pick(1).GetString();
                        var numberGroup = sqlActionArgs.Pick(2).GetString();
                        dictSqlMyInstances[instanceName].RegionalSettings(dateFmt, decimalSeparator, numberGroup);
                        retValue = null;
                        break;
                    }

                case "ROLLBACKTRANSACTION":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                            sqlAction,
                                                            sqlTypes);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName,
                                                                        sqlTypes);
                    dictSqlMyInstances[instanceName].RollbackTransaction();
                    retValue = null;
                    break;

                // No existence guard: the result is the name when it is registered and an empty
                // character vector otherwise. This lets a caller test whether a name is live
                // without triggering an error.
                case "SELF":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject,
                                                            sqlAction,
                                                            sqlTypes );
                    retValue = Aval.MakeChars( dictSqlMyInstances.ContainsKey( instanceName ) ? instanceName : "" );
                    break;

                // Returns a message instead of raising an error, so a mistyped action reaches the
                // caller as a character result.
                default:
                    retValue = Aval.MakeChars("⎕SQLMY action name: " + sqlAction + " not recognized");
                    break;
            }

            return retValue;
        }
    }
}
