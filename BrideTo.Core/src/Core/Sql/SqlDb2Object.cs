/*
 * Maps ⎕SqlDb2 actions onto named SqlDb2Instance objects kept in one static dictionary, and builds
 * a text summary of the action syntax. QdSqlDb2 receives an action name, an instance name, a flag
 * that says whether the call was made on the object itself (the '#' form in the summary) or on an
 * instance, and the right argument. Each branch runs the SqlSharedMethods guards it needs, reads
 * or changes the dictionary entry, and wraps the result as an Aval. New or Create must register a
 * name before per-instance actions on it pass the existence guard. Close, Delete and Clear remove
 * entries, so later actions on those names fail that guard.
 */
namespace BrideTo.Core.Sql;
using BrideTo.Data;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System;

public class SqlDb2Object
{
    public string SqlDb2Self { get; set; } = string.Empty;

    /// <summary>
    /// Static, so every SqlDb2Object in the process shares one registry of instances keyed by name.
    /// It uses the default string comparer, so names are ordinal and case-sensitive: "db" and "DB"
    /// are separate entries.
    /// </summary>
    public static Dictionary<string, SqlDb2Instance> dictSqlDb2Instances = new Dictionary<string, SqlDb2Instance>();

    /// <summary>
    /// Builds a single character value with one line per action. The left column is the result, the
    /// middle column is the left argument ('#' for actions on the object itself), and then come the
    /// action name and its right-argument items.
    /// </summary>
    public Aval GetSqlDb2DocSummary()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("⎕SqlDb2 Summary Documentation");
        sb.AppendLine("                       instanceName ⎕SqlDb2 'BeginTransaction'");
        sb.AppendLine("                       '#'          ⎕SqlDb2 'Clear'");
        sb.AppendLine("                       instanceName ⎕SqlDb2 'Close'");
        sb.AppendLine("                       instanceName ⎕SqlDb2 'CommitTransaction'");
        sb.AppendLine("char[]                ←instanceName ⎕SqlDb2 'GetConnectionState'");
        sb.AppendLine("connString            ←instanceName ⎕SqlDb2 'GetConnectionString'");
        sb.AppendLine("Int32                 ←'#'          ⎕SqlDb2 'Count'");
        sb.AppendLine("instanceName          ←'#'          ⎕SqlDb2 'Create' instanceName");
        sb.AppendLine("dateFmt               ←instanceName ⎕SqlDb2 'DateFormat'");
        sb.AppendLine("1 1⍴«DBNull»          ←'#'          ⎕SQLDb2 'DBNull'");
        sb.AppendLine("decimalSeparator      ←instanceName ⎕SqlDb2 'DecimalSeparator'");
        sb.AppendLine("                       instanceName ⎕SqlDb2 'Delete'");
        sb.AppendLine("Int32(rcdSetId)       ←instanceName ⎕SqlDb2 'Exec' cmdText(Not a query) [subValue1] [subValue2]...");
        sb.AppendLine("Int32                 ←instanceName ⎕SqlDb2 'ExecDeleteQuery' cmdText [subValue1] [subValue2]...");
        sb.AppendLine("                       instanceName ⎕SqlDb2 'ExecInsertQuery' tableName fieldNames data");
        sb.AppendLine("Int32(rcdSetId)       ←instanceName ⎕SqlDb2 'ExecSelectQuery' cmdText [subValue1] [subValue2]...");
        sb.AppendLine("matrix of values      ←instanceName ⎕SqlDb2 'ExecSelect&Get' cmdText [subValue1] [subValue2]...");
        sb.AppendLine("matrix of values      ←instanceName ⎕SqlDb2 'ExecStoredProc' cmdText fieldNames dataVector");
        sb.AppendLine("matrix of values      ←instanceName ⎕SqlDb2 'ExecStoredProcCmd' cmdText");
        sb.AppendLine("matrix of values      ←instanceName ⎕SqlDb2 'GetAllRecords Int32(rcdSetId)");
        sb.AppendLine("vector of values      ←instanceName ⎕SqlDb2 'GetRecord Int32(rcdSetId)");
        sb.AppendLine("matrix of values      ←instanceName ⎕SqlDb2 'GetRecords Int32(rcdSetId) Int32(nRcds)");
        sb.AppendLine("groupSeparator        ←instanceName ⎕SqlDb2 'GroupSeparator'");
        sb.AppendLine("charVec               ←'#'          ⎕SqlDb2 '?'");
        sb.AppendLine("charVec               ←'#'          ⎕SqlDb2 'Help'");
        sb.AppendLine("vector of char vectors←'#'          ⎕SqlDb2 'Instances'");
        sb.AppendLine("bool                  ←instanceName ⎕SqlDb2 'InTransaction'");
        sb.AppendLine("charVec               ←instanceName ⎕SqlDb2 'New'");
        sb.AppendLine("                       instanceName ⎕SqlDb2 'Open' connString");
        sb.AppendLine("                       instanceName ⎕SqlDb2 'RegionalSettings' dateFormat decimalSeparator numberGroup");
        sb.AppendLine("                       instanceName ⎕SqlDb2 'RollbackTransaction'");
        sb.AppendLine("charVec               ←instanceName ⎕SqlDb2 'Self'");

        // AppendLine ends each line with the platform newline, so ReplaceLineEndings rewrites
        // every break as CRLF. This keeps the text the same on every operating system.
        Aval aVal = Aval.MakeChars(sb.ToString().ReplaceLineEndings("\r\n"), true);

        return aVal;
    }

    /// <summary>
    /// Dispatches on sqlDb2Action and returns the action's result. It returns null for actions that
    /// only cause an effect, and a message value for unknown actions. Guards throw before any
    /// dictionary access, so a failed check leaves the registry unchanged.
    /// </summary>
    internal Aval QdSqlDb2(Apl apl, string instanceName, string sqlDb2Action, bool isSqlDb2Object, Aval sqlActionArgs)
    {
        Aval aVal = null;

        // Every case label is upper case, so an action reaches its branch only when sqlDb2Action
        // arrives in that form; any other spelling falls to default.
        switch (sqlDb2Action)
        {
            case "BEGINTRANSACTION":
                {
                    // This pair of guards recurs in most per-instance branches. One rejects a call
                    // made on the object form, and the other throws when instanceName has no
                    // entry, so the indexer below cannot raise KeyNotFoundException.
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);

                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);

                    dictSqlDb2Instances[instanceName].BeginTransaction();
                    aVal = null;
                    break;
                }
            case "CLEAR":
                {
                    SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);

                    // Every registered instance is closed before any entry is dropped. Clear runs
                    // only after the loop, because removing keys while enumerating Keys would
                    // throw InvalidOperationException.
                    foreach (string instance in dictSqlDb2Instances.Keys)
                    {
                        dictSqlDb2Instances[instance].Close();
                    }
                    dictSqlDb2Instances.Clear();
                    aVal = null;
                    break;
                }
            case "CLOSE":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);

                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);

                    // Close comes before Remove because the instance can no longer be reached once
                    // its entry is gone.
                    dictSqlDb2Instances[instanceName].Close();
                    dictSqlDb2Instances.Remove(instanceName);
                    aVal = null;
                    break;
                }
            case "COMMITTRANSACTION":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);

                    dictSqlDb2Instances[instanceName].CommitTransaction();
                    aVal = null;
                    break;
                }
            case "GETCONNECTIONSTATE":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);

                    // The connection state comes back from the instance as text and is returned as
                    // a character value.
                    aVal = Aval.MakeChars(dictSqlDb2Instances[instanceName].GetConnectionState(), true);
                    break;
                }
            case "GETCONNECTIONSTRING":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);

                    aVal = Aval.MakeChars(dictSqlDb2Instances[instanceName].connectionString, true);
                    break;
                }
            case "COUNT":
                {
                    SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);

                    // This reports the number of registered names, closed or not. It is zero right
                    // after Clear.
                    aVal = new Aval(dictSqlDb2Instances.Count);
                    break;
                }
            case "CREATE":
                {
                    SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);

                    // The right argument must have exactly one item along its first axis, and that
                    // item is the name; for example, a two-item argument gives Shape[0] = 2 and a
                    // LengthError.
                    if (sqlActionArgs.Shape[0] != 1)
                        throw new LengthError("⎕SqlDb2: Right argument");

                    instanceName = sqlActionArgs.Pick(0).GetString();

                    // Create replaces an existing name: the old instance is closed and removed,
                    // and a fresh one takes its place. New instead throws for a duplicate.
                    if (dictSqlDb2Instances.ContainsKey(instanceName))
                    {
                        dictSqlDb2Instances[instanceName].Close();
                        dictSqlDb2Instances.Remove(instanceName);
                    }

                    dictSqlDb2Instances.Add(instanceName, new SqlDb2Instance());
                    // The registered name is returned as characters, so the caller can keep it as
                    // the left argument for later actions.
                    aVal = new Aval(instanceName).ConvertToChar().DemoteCharToZc();

                    break;
                }
            case "DATEFORMAT":
                {
                    // Unlike most per-instance branches, no marker guard runs here; only the
                    // name's existence is checked. The same holds for DecimalSeparator and
                    // GroupSeparator.
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);

                    aVal = Aval.MakeChars(dictSqlDb2Instances[instanceName].dateFormat, true);

                    break;
                }
            case "DBNULL":
                {
                    // No guard of any kind runs, so this branch behaves the same whatever instance
                    // name or flag is given.
                    aVal = SqlSharedMethods.GetDBNull();
                    break;
                }
            case "DECIMALSEPARATOR":
                {
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);

                    aVal = Aval.MakeChars(dictSqlDb2Instances[instanceName].decimalSeparator, true);

                    break;
                }
            case "DELETE":
                {
                    // After the guards pass, this branch closes and removes the entry in the same
                    // way Close does.
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);

                    if (dictSqlDb2Instances.ContainsKey(instanceName))
                    {
                        dictSqlDb2Instances[instanceName].Close();
                        dictSqlDb2Instances.Remove(instanceName);
                    }
                    aVal = null;

                    break;
                }
            case "EXEC":
                {
                    // ExecActionsGetCmd takes the marker, instance and argument checks and builds
                    // the command text from cmdText, giving any substitution values to bind as its
                    // parameters, so no separate guard appears here.
                    string cmdString = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlDb2Object,
                                        sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2, out object[] subValues);

                    // The value Exec returns is wrapped in a new Aval and handed back to the
                    // caller.
                    aVal = new Aval(dictSqlDb2Instances[instanceName].Exec(cmdString, subValues));
                    break;
                }
            case "EXECDELETEQUERY":
            // ExecDelete is an alias sharing this branch; command building and guards match Exec.
            case "EXECDELETE":
                {
                    string cmdString = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlDb2Object,
                                        sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2, out object[] subValues);

                    aVal = new Aval(dictSqlDb2Instances[instanceName].ExecuteDeleteQuery(cmdString, subValues));
                    break;
                }
            case "EXECINSERTQUERY":
            case "EXECINSERT":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);

                    // The rank check runs before the length check, so a matrix argument raises
                    // RankError even when it has three rows.
                    if (sqlActionArgs.Rank != 1)
                        throw new RankError("⎕SqlDb2: Right argument");

                    // Exactly three items are needed: table name, field names and data. For
                    // example, a two-item vector raises LengthError.
                    if (sqlActionArgs.Shape[0] != 3)
                        throw new LengthError("⎕SqlDb2: Right argument");

                    string tableName = sqlActionArgs.Pick(0).GetString();
                    string fieldNames = sqlActionArgs.Pick(1).GetString();
                    // The insert data is turned into a two-dimensional object array. The
                    // stored-procedure branch, by contrast, builds a flat array.
                    object[,] data = SqlSharedMethods.GetInsertProcDataFromAval(sqlActionArgs.Pick(2), SqlSharedMethods.SqlTypes.SQLDB2);

                    dictSqlDb2Instances[instanceName].ExecuteInsertQuery(tableName, fieldNames, data);
                    aVal = null;
                    break;
                }
            case "EXECSELECTQUERY":
            case "EXECSELECT":
                {
                    string cmdString = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlDb2Object,
                                        sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2, out object[] subValues);

                    // The returned id identifies the pending record set. Pass it to GetRecord,
                    // GetRecords or GetAllRecords to read rows.
                    int id = dictSqlDb2Instances[instanceName].ExecuteSelectQuery(cmdString, subValues);
                    aVal = new Aval(id);
                    break;
                }
            case "EXECSELECT&GET":
                {
                    string cmdString = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlDb2Object,
                                        sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2, out object[] subValues);
                    int id = dictSqlDb2Instances[instanceName].ExecuteSelectQuery(cmdString, subValues);

                    // This runs the select and then reads every record of the same id in one call.
                    // The caller never sees the id.
                    aVal = dictSqlDb2Instances[instanceName].GetAllRecords(apl, id);
                    break;
                }
            case "EXECSTOREDPROC":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);

                    // The right argument has the same layout as for inserts: a rank-1 vector of
                    // exactly three items, with command text, field names and a data vector.
                    if (sqlActionArgs.Rank != 1)
                        throw new RankError("⎕SqlDb2: Right argument");

                    if (sqlActionArgs.Shape[0] != 3)
                        throw new LengthError("⎕SqlDb2: Right argument");

                    string cmdText = sqlActionArgs.Pick(0).GetString();
                    string fieldNames = sqlActionArgs.Pick(1).GetString();
                    // The data item is converted into a one-dimensional object array, one entry
                    // per value supplied to the procedure.
                    object[] spData = SqlSharedMethods.GetStoredProcDataFromAval(sqlActionArgs.Pick(2), SqlSharedMethods.SqlTypes.SQLDB2);

                    aVal = dictSqlDb2Instances[instanceName].ExecuteStoredProcedure(cmdText, fieldNames, spData);
                    // Demote is applied to the procedure's result before it is returned.
                    aVal = Aval.Demote(aVal);
                    break;
                }
            case "EXECSTOREDPROCCMD":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQL);

                    // Only the first item is read as the command text. There is no rank or length
                    // check, so any further items are ignored.
                    string cmdText = sqlActionArgs.Pick(0).GetString();

                    aVal = dictSqlDb2Instances[instanceName].ExecuteStoredProcedure(cmdText);
                    aVal = Aval.Demote(aVal);
                    break;
                }
            case "GETALLRECORDS":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);

                    // GetInt reads the whole right argument, so the argument is expected to be a
                    // single record-set id.
                    int rcdSetId = sqlActionArgs.GetInt();

                    aVal = dictSqlDb2Instances[instanceName].GetAllRecords(apl, rcdSetId);

                    break;
                }
            case "GETRECORD":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);

                    int rcdSetId = sqlActionArgs.GetInt();
                    aVal = dictSqlDb2Instances[instanceName].GetRecord(rcdSetId);

                    break;
                }
            case "GETRECORDS":
            case "GETRCDS":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);

                    // The first item is the record-set id and the second is how many records to
                    // fetch. Shape is not checked, so an argument with fewer than two items fails
                    // inside Pick.
                    int rcdSetId = sqlActionArgs.Pick(0).GetInt();
                    int nRcds = sqlActionArgs.Pick(1).GetInt();

                    aVal = dictSqlDb2Instances[instanceName].GetRecords(apl, rcdSetId, nRcds);

                    break;
                }
            case "GROUPSEPARATOR":
                {
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);

                    aVal = Aval.MakeChars(dictSqlDb2Instances[instanceName].groupSeparator, true);

                    break;
                }
            case "INSTANCES":
                {
                    SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);

                    // The key list is a snapshot, so each name is indexed by position below. The
                    // order is the order in which the dictionary enumerates its keys.
                    List<string> instanceNameKeys = dictSqlDb2Instances.Keys.ToList<string>();

                    // The result is allocated with one slot per name, so with no instances
                    // registered it has length zero.
                    aVal = new Aval(DT.Zc, new int[] { instanceNameKeys.Count() });
                    for (int i = 0; i < instanceNameKeys.Count(); i++)
                    {
                        // Each slot gets its name as a character value, which nests the names
                        // inside the outer vector.
                        aVal.UnPick(i, Aval.MakeChars(instanceNameKeys[i], true));
                    }

                    // Demote is applied to the filled vector before it is returned.
                    aVal = Aval.Demote(aVal);
                    break;
                }
            case "INTRANSACTION":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);

                    // The instance's InTransaction value is wrapped in an Aval to form the result.
                    aVal = new Aval(dictSqlDb2Instances[instanceName].InTransaction);
                    break;
                }
            case "NEW":
                {
                    SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);

                    if (sqlActionArgs.Shape[0] != 1)
                        throw new LengthError("⎕SQLDB2: Right argument");

                    instanceName = sqlActionArgs.Pick(0).GetString();

                    // Unlike Create, New refuses a name that is already registered. For example,
                    // calling New for "db" twice raises DomainError on the second call and keeps
                    // the first instance.
                    if (dictSqlDb2Instances.ContainsKey(instanceName))
                        throw new DomainError("⎕SQLDB2: SqlDb2Instance: " + instanceName + " already exists");

                    dictSqlDb2Instances.Add(instanceName, new SqlDb2Instance());
                    aVal = new Aval(instanceName).ConvertToChar().DemoteCharToZc();

                    break;
                }
            case "OPEN":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);

                    // The first item of the right argument is read as the connection string. Any
                    // further items are ignored.
                    string connString = sqlActionArgs.Pick(0).GetString();
                    dictSqlDb2Instances[instanceName].Open(connString);
                    aVal = null;
                    break;
                }
            case "REGIONALSETTINGS":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLDB2);

                    // The argument must be a vector of exactly three items: date format, decimal
                    // separator and group separator. The three items are stored together in one
                    // call.
                    if (sqlActionArgs.Rank != 1)
                        throw new RankError("⎕SqlDb2: Right argument");

                    if (sqlActionArgs.Shape[0] != 3)
                        throw new LengthError("⎕SqlDb2: Right argument");

                    string dateFormat = sqlActionArgs.Pick(0).GetString();
                    string decimalSeparator = sqlActionArgs.Pick(1).GetString();
                    string groupSeparator = sqlActionArgs.Pick(2).GetString();

                    dictSqlDb2Instances[instanceName].RegionalSettings(dateFormat, decimalSeparator, groupSeparator);
                    aVal = null;
                    break;
                }
            case "ROLLBACKTRANSACTION":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);
                    SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLDB2);

                    // Rollback goes through the same guards as Begin and Commit, so it reaches the
                    // instance only when the name is registered.
                    dictSqlDb2Instances[instanceName].RollbackTransaction();
                    aVal = null;
                    break;
                }
            case "SELF":
                {
                    SqlSharedMethods.ExceptionIfIsSqlObject(isSqlDb2Object, sqlDb2Action, SqlSharedMethods.SqlTypes.SQLDB2);

                    // No existence guard runs here, so an unregistered name does not throw; it
                    // yields an empty character vector instead.
                    aVal = Aval.MakeChars((dictSqlDb2Instances.ContainsKey(instanceName)) ? instanceName : "", true);
                    break;
                }
            default:
                {
                    // An unknown action does not throw. It returns a message that embeds
                    // sqlDb2Action exactly as received.
                    aVal = Aval.MakeChars("⎕SqlDb2 action name: " + sqlDb2Action + " not recognized", true);
                    break;
                }
        }

        // The result is null for effect-only actions such as Open, Close or BeginTransaction.
        return aVal;
    }
}
