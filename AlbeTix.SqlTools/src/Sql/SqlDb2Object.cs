/*
 * Routes each ⎕SqlDb2 action from the APL interpreter to a named SqlDb2Instance held in one static
 * dictionary, and turns results back into Aval values or null. Actions fall into two groups. The
 * object-level group (Clear, Count, Create, Instances, New) works on the dictionary itself and is
 * rejected unless isSqlDb2Object is set. Most instance-level actions are rejected when it is set
 * and need an existing key in the dictionary. A normal sequence is Create or New, then Open, then
 * an Exec action, then the record getters. The record getters take the Int32 record-set id that
 * ExecSelectQuery returned.
 */
using BrideTo.Core;
using BrideTo.Data;
using IBM.Data.Db2;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace AlbeTix.SqlTools.Sql
{
    public class SqlDb2Object
    {
        public string SqlDb2Self { get; set; } = string.Empty;
        /// <summary>
        /// Keyed by instance name and shared by every SqlDb2Object, so an instance made through one
        /// object can be seen through any other. It uses the default comparer, so names differing
        /// only in case are separate instances.
        /// </summary>
        public static Dictionary<string, SqlDb2Instance> dictSqlDb2Instances = new Dictionary<string, SqlDb2Instance>();

        /// <summary>
        /// Builds fixed help text with one line per call form. Columns show the result, the left
        /// argument ('#' for object-level calls) and the action with its right arguments.
        /// AppendLine uses Environment.NewLine, so ReplaceLineEndings makes the text CRLF on every
        /// platform.
        /// </summary>
        public Aval GetSqlDb2DocSummary()
        {
            StringBuilder fnDoc = new StringBuilder();

            fnDoc.AppendLine("⎕SqlDb2 Summary Documentation");
            fnDoc.AppendLine("                       instanceName ⎕SqlDb2 'BeginTransaction'");
            fnDoc.AppendLine("                       '#'          ⎕SqlDb2 'Clear'");
            fnDoc.AppendLine("                       instanceName ⎕SqlDb2 'Close'");
            fnDoc.AppendLine("                       instanceName ⎕SqlDb2 'CommitTransaction'");
            fnDoc.AppendLine("char[]                ←instanceName ⎕SqlDb2 'GetConnectionState'");
            fnDoc.AppendLine("connString            ←instanceName ⎕SqlDb2 'GetConnectionString'");
            fnDoc.AppendLine("Int32                 ←'#'          ⎕SqlDb2 'Count'");
            fnDoc.AppendLine("instanceName          ←'#'          ⎕SqlDb2 'Create' instanceName");
            fnDoc.AppendLine("dateFmt               ←instanceName ⎕SqlDb2 'DateFormat'");
            fnDoc.AppendLine("1 1⍴«DBNull»          ←'#'          ⎕SQLDb2 'DBNull'");
            fnDoc.AppendLine("decimalSeparator      ←instanceName ⎕SqlDb2 'DecimalSeparator'");
            fnDoc.AppendLine("                       instanceName ⎕SqlDb2 'Delete'");
            fnDoc.AppendLine("Int32(rcdSetId)       ←instanceName ⎕SqlDb2 'Exec' cmdText(Not a query) [subValue1] [subValue2]...");
            fnDoc.AppendLine("Int32                 ←instanceName ⎕SqlDb2 'ExecDeleteQuery' cmdText [subValue1] [subValue2]...");
            fnDoc.AppendLine("                       instanceName ⎕SqlDb2 'ExecInsertQuery' tableName fieldNames data");
            fnDoc.AppendLine("Int32(rcdSetId)       ←instanceName ⎕SqlDb2 'ExecSelectQuery' cmdText [subValue1] [subValue2]...");
            fnDoc.AppendLine("matrix of values      ←instanceName ⎕SqlDb2 'ExecSelect&Get' cmdText [subValue1] [subValue2]...");
            fnDoc.AppendLine("matrix of values      ←instanceName ⎕SqlDb2 'ExecStoredProc' cmdText fieldNames dataVector");
            fnDoc.AppendLine("matrix of values      ←instanceName ⎕SqlDb2 'ExecStoredProcCmd' cmdText");
            fnDoc.AppendLine("matrix of values      ←instanceName ⎕SqlDb2 'GetAllRecords Int32(rcdSetId)");
            fnDoc.AppendLine("vector of values      ←instanceName ⎕SqlDb2 'GetRecord Int32(rcdSetId)");
            fnDoc.AppendLine("matrix of values      ←instanceName ⎕SqlDb2 'GetRecords Int32(rcdSetId) Int32(nRcds)");
            fnDoc.AppendLine("groupSeparator        ←instanceName ⎕SqlDb2 'GroupSeparator'");
            fnDoc.AppendLine("charVec               ←'#'          ⎕SqlDb2 '?'");
            fnDoc.AppendLine("charVec               ←'#'          ⎕SqlDb2 'Help'");
            fnDoc.AppendLine("vector of char vectors←'#'          ⎕SqlDb2 'Instances'");
            fnDoc.AppendLine("bool                  ←instanceName ⎕SqlDb2 'InTransaction'");
            fnDoc.AppendLine("charVec               ←instanceName ⎕SqlDb2 'New'");
            fnDoc.AppendLine("                       instanceName ⎕SqlDb2 'Open' connString");
            fnDoc.AppendLine("                       instanceName ⎕SqlDb2 'RegionalSettings' dateFormat decimalSeparator numberGroup");
            fnDoc.AppendLine("                       instanceName ⎕SqlDb2 'RollbackTransaction'");
            fnDoc.AppendLine("charVec               ←instanceName ⎕SqlDb2 'Self'");

            return Aval.MakeChars(fnDoc.ToString().ReplaceLineEndings("\r\n"), true);
        }

        /// <summary>
        /// The switch compares sqlDb2Action with uppercase literals, so only an exact uppercase
        /// name matches. Any other spelling goes to the default branch. Actions with nothing to
        /// return leave res null.
        /// </summary>
        internal Aval QdSqlDb2(Apl apl, string instanceName, string sqlDb2Action, bool isSqlDb2Object, Aval sqlActionArgs)
        {
            Aval res = null;

            switch (sqlDb2Action)
            {
                case "BEGINTRANSACTION":
                    // These two checks stand in front of the dictionary indexer below. Without
                    // them a wrong call form or unknown name would surface as a
                    // KeyNotFoundException instead of an APL error. The same pair guards most
                    // instance-level actions.
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    dictSqlDb2Instances[instanceName].BeginTransaction();
                    res = null;
                    break;

                case "CLEAR":
                    SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    // Only Close is called inside the loop, and the dictionary is emptied after
                    // it, because changing the dictionary during foreach would break the Keys
                    // enumerator. If any Close throws, the later instances stay open and the
                    // dictionary is not cleared.
                    foreach (string key in dictSqlDb2Instances.Keys)
                    {
                        dictSqlDb2Instances[key].Close();
                    }
                    dictSqlDb2Instances.Clear();
                    res = null;
                    break;

                case "CLOSE":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    dictSqlDb2Instances[instanceName].Close();
                    // The closed instance is also dropped from the dictionary, so its name cannot
                    // be used again until Create or New registers it anew.
                    dictSqlDb2Instances.Remove(instanceName);
                    res = null;
                    break;

                case "COMMITTRANSACTION":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    dictSqlDb2Instances[instanceName].CommitTransaction();
                    res = null;
                    break;

                case "GETCONNECTIONSTATE":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    // The state text comes from the instance and is returned as characters.
                    res = Aval.MakeChars(dictSqlDb2Instances[instanceName].GetConnectionState(), true);
                    break;

                case "GETCONNECTIONSTRING":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    // Returns the connectionString field of the instance, which Open is given.
                    res = Aval.MakeChars(dictSqlDb2Instances[instanceName].connectionString, true);
                    break;

                case "COUNT":
                    SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    // Counts registered instances, whether or not they are open.
                    res = new Aval(dictSqlDb2Instances.Count);
                    break;

                case "CREATE":
                    SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);
                    // Shape[0] is read without a rank check. It must be 1, meaning exactly one
                    // item, the new name. For example, a one-item argument naming "db1" gives
                    // instanceName "db1".
                    if (sqlActionArgs.Shape[0] != 1) { throw new LengthError("⎕SqlDb2: Right argument", Array.Empty<object>()); }
                    instanceName = sqlActionArgs.Pick(0).GetString();
                    // Create replaces an existing instance of the same name after closing it,
                    // whereas New throws a DomainError for a duplicate.
                    if (dictSqlDb2Instances.ContainsKey(instanceName))
                    {
                        dictSqlDb2Instances[instanceName].Close();
                        dictSqlDb2Instances.Remove(instanceName);
                    }
                    dictSqlDb2Instances.Add(instanceName, new SqlDb2Instance());
                    // The new name is handed back as characters so the caller can use it as the
                    // left argument of later calls.
                    res = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
                    break;

                case "DATEFORMAT":
                    // DateFormat, DecimalSeparator and GroupSeparator skip the call-form check.
                    // They answer for any existing instance name whichever form is used.
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    res = Aval.MakeChars(dictSqlDb2Instances[instanceName].dateFormat, true);
                    break;

                // Needs no instance and no arguments, and runs no checks.
                case "DBNULL": res = SqlSharedMethods.GetDBNull(); break;

                case "DECIMALSEPARATOR":
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    res = Aval.MakeChars(dictSqlDb2Instances[instanceName].decimalSeparator, true);
                    break;

                case "DELETE":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    // By this point the existence check has already passed, so Delete ends the
                    // same way as Close: the instance is closed and unregistered.
                    if (dictSqlDb2Instances.ContainsKey(instanceName))
                    {
                        dictSqlDb2Instances[instanceName].Close();
                        dictSqlDb2Instances.Remove(instanceName);
                    }
                    res = null;
                    break;

                case "EXEC":
                    {
                        // ExecActionsGetCmd validates the call and builds the command text from
                        // cmdText, giving any substitution values to bind as its parameters. The dictionary lookup that follows
                        // depends on that validation having passed.
                        string cmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2, out object[] subValues);
                        // Whatever Exec returns for the command is wrapped as an APL value. The
                        // help text gives it as an Int32 record-set id.
                        res = new Aval(dictSqlDb2Instances[instanceName].Exec(cmd, subValues));
                        break;
                    }

                // "EXECDELETE" is accepted as a short form of "EXECDELETEQUERY". The result is
                // wrapped as an Int32 per the help text.
                case "EXECDELETE":
                case "EXECDELETEQUERY":
                    {
                        string cmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2, out object[] subValues);
                        res = new Aval(dictSqlDb2Instances[instanceName].ExecuteDeleteQuery(cmd, subValues));
                        break;
                    }

                case "EXECINSERT":
                case "EXECINSERTQUERY":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);
                    // Rank is checked before Shape[0] so that the length test applies to a vector.
                    // Exactly three items are required: table name, field-name string and data.
                    // For example, a 2-item vector fails the length test and a matrix fails the
                    // rank test.
                    if (sqlActionArgs.Rank != 1) { throw new RankError("⎕SqlDb2: Right argument", Array.Empty<object>()); }
                    if (sqlActionArgs.Shape[0] != 3) { throw new LengthError("⎕SqlDb2: Right argument", Array.Empty<object>()); }
                    string tblName = sqlActionArgs.Pick(0).GetString();
                    string fldNames = sqlActionArgs.Pick(1).GetString();
                    // The data item is turned into a two-dimensional object array, one row per
                    // record, before the instance builds the insert.
                    object[,] data = SqlSharedMethods.GetInsertProcDataFromAval(sqlActionArgs.Pick(2), SqlSharedMethods.SqlTypes.SQLDB2);
                    dictSqlDb2Instances[instanceName].ExecuteInsertQuery(tblName, fldNames, data);
                    res = null;
                    break;

                case "EXECSELECT":
                case "EXECSELECTQUERY":
                    {
                        string cmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2, out object[] subValues);
                        // The returned id names the record set that GetRecord, GetRecords and
                        // GetAllRecords read from later.
                        res = new Aval(dictSqlDb2Instances[instanceName].ExecuteSelectQuery(cmd, subValues));
                        break;
                    }

                case "EXECSELECT&GET":
                    {
                        string cmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2, out object[] subValues);
                        // Runs the select and at once fetches every record of the new set, so the
                        // caller never sees the record-set id.
                        int rcdSetId = dictSqlDb2Instances[instanceName].ExecuteSelectQuery(cmd, subValues);
                        res = dictSqlDb2Instances[instanceName].GetAllRecords(apl, rcdSetId);
                        break;
                    }

                case "EXECSTOREDPROC":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);
                    // Takes the same three-item vector layout as the insert action. Here the third
                    // item becomes a flat object array of parameter values, not a matrix.
                    if (sqlActionArgs.Rank != 1) { throw new RankError("⎕SqlDb2: Right argument", Array.Empty<object>()); }
                    if (sqlActionArgs.Shape[0] != 3) { throw new LengthError("⎕SqlDb2: Right argument", Array.Empty<object>()); }
                    string aprocName = sqlActionArgs.Pick(0).GetString();
                    string aprocFldNames = sqlActionArgs.Pick(1).GetString();
                    object[] sprocData = SqlSharedMethods.GetStoredProcDataFromAval(sqlActionArgs.Pick(2), SqlSharedMethods.SqlTypes.SQLDB2);
                    res = dictSqlDb2Instances[instanceName].ExecuteStoredProcedure(aprocName, aprocFldNames, sprocData);
                    // The instance's result matrix is passed through Aval.Demote before it is
                    // returned.
                    res = Aval.Demote(res);
                    break;

                case "EXECSTOREDPROCCMD":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQL);
                    // Only the first item is read, as the full command text. No rank or length
                    // check is made on the argument.
                    string procCmd = sqlActionArgs.Pick(0).GetString();
                    res = dictSqlDb2Instances[instanceName].ExecuteStoredProcedure(procCmd);
                    res = Aval.Demote(res);
                    break;

                case "GETALLRECORDS":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);
                    // The whole right argument is read as one integer, the record-set id from an
                    // earlier select.
                    int rcdSetAllRecordsId = sqlActionArgs.GetInt();
                    res = dictSqlDb2Instances[instanceName].GetAllRecords(apl, rcdSetAllRecordsId);
                    break;

                case "GETRECORD":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);
                    int rcdSetRecordId = sqlActionArgs.GetInt();
                    // Unlike the other record getters, GetRecord is not given the apl interpreter.
                    res = dictSqlDb2Instances[instanceName].GetRecord(rcdSetRecordId);
                    break;

                case "GETRECORDS":
                case "GETRCDS":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);
                    // The first item is the record-set id and the second is how many records to
                    // fetch. For example, arguments 3 and 100 give rcdSetRcdsId 3 and nRecords
                    // 100.
                    int rcdSetRcdsId = sqlActionArgs.Pick(0).GetInt();
                    int nRecords = sqlActionArgs.Pick(1).GetInt();
                    res = dictSqlDb2Instances[instanceName].GetRecords(apl, rcdSetRcdsId, nRecords);
                    break;

                case "GROUPSEPARATOR":
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    res = Aval.MakeChars(dictSqlDb2Instances[instanceName].groupSeparator, true);
                    break;

                case "INSTANCES":
                    SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    // The keys are copied to a list so they can be indexed by position while the
                    // result is filled.
                    List<string> lstOfInstanceNames = dictSqlDb2Instances.Keys.ToList();
                    // A Char vector with one slot per name is created, and each name is stored in
                    // its slot as a nested character item. With no instances the result has length
                    // 0.
                    res = new Aval(DT.Char, new int[] { lstOfInstanceNames.Count });
                    for (int i = 0; i < lstOfInstanceNames.Count; i++)
                    {
                        res.UnPick(i, Aval.MakeChars(lstOfInstanceNames[i], true));
                    }
                    // The nested vector is passed through Aval.Demote before it is returned.
                    res = Aval.Demote(res);
                    break;

                case "INTRANSACTION":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    // Reports the instance's InTransaction flag as an APL Boolean.
                    res = new Aval(dictSqlDb2Instances[instanceName].InTransaction);
                    break;

                case "NEW":
                    SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);
                    // Same argument rule as Create, one item giving the name, but an existing name
                    // raises a DomainError instead of being replaced.
                    if (sqlActionArgs.Shape[0] != 1) { throw new LengthError("⎕SQLDB2: Right argument", Array.Empty<object>()); }
                    instanceName = sqlActionArgs.Pick(0).GetString();
                    if (dictSqlDb2Instances.ContainsKey(instanceName))
                    {
                        throw new DomainError("⎕SQLDB2: SqlDb2Instance: " + instanceName + " already exists", Array.Empty<object>());
                    }
                    dictSqlDb2Instances.Add(instanceName, new SqlDb2Instance());
                    res = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
                    break;

                case "OPEN":
                    {
                        SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                        SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                        SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);
                        // The instance must already be registered by Create or New. Only the first
                        // item is read, as the connection string.
                        string connString = sqlActionArgs.Pick(0).GetString();
                        dictSqlDb2Instances[instanceName].Open(connString);
                        res = null;
                        break;
                    }

                case "REGIONALSETTINGS":
                    {
                        SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                        SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                        SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);
                        // Three string items are required in this order: date format, decimal
                        // separator, group separator. For example, ',' as the second item and '.'
                        // as the third set a comma decimal separator with dot grouping.
                        if (sqlActionArgs.Rank != 1) { throw new RankError("⎕SqlDb2: Right argument", Array.Empty<object>()); }
                        if (sqlActionArgs.Shape[0] != 3) { throw new LengthError("⎕SqlDb2: Right argument", Array.Empty<object>()); }
                        string dtFmt = sqlActionArgs.Pick(0).GetString();
                        string decSep = sqlActionArgs.Pick(1).GetString();
                        string grpSep = sqlActionArgs.Pick(2).GetString();
                        dictSqlDb2Instances[instanceName].RegionalSettings(dtFmt, decSep, grpSep);
                        res = null;
                        break;
                    }

                case "ROLLBACKTRANSACTION":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    dictSqlDb2Instances[instanceName].RollbackTransaction();
                    res = null;
                    break;

                case "SELF":
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    // Raises no error for an unknown name. It returns the name when registered and
                    // an empty character vector otherwise.
                    res = Aval.MakeChars(dictSqlDb2Instances.ContainsKey(instanceName) ? instanceName : "", true);
                    break;

                default:
                    // An unrecognised action does not throw. It returns this message as its
                    // result, so callers must check the text to detect it.
                    res = Aval.MakeChars("⎕SqlDb2 action name: " + sqlDb2Action + " not recognized", true);
                    break;
            }
            return res;
        }
    }
}
