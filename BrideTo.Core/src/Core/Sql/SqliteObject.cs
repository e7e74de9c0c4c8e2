/*
 * Exposes SQLite database access to APL code through the ⎕SQLite system function. QdSqlite takes
 * an action name and dispatches it through one switch to a SqliteInstance kept in the static
 * dictSqliteInstances, keyed by instance name, so instances outlive a single call and are shared
 * by every SqliteObject. New or Create must register a name before Open, the Exec actions or the
 * record fetches can find it. ExecSelect returns a record-set id that GetRecord, GetRecords and
 * GetAllRecords later take on the same instance. Arguments and results travel as Aval values, and
 * GetSqliteDocSummary supplies the syntax summary text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core.Sql;
/// <summary>
/// The dispatch reads only the static instance table, so two SqliteObject objects see and change
/// the same set of instances.
/// </summary>
public class SqliteObject
{
    /// <summary>
    /// Builds the syntax summary as one character vector, one line per action. Each line shows the
    /// result on the left of ←, then '#' or instanceName as the left argument, then the action and
    /// its right argument.
    /// </summary>
    public Aval GetSqliteDocSummary()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("⎕SQLite Summary Documentation");
        sb.AppendLine("                       instanceName ⎕SQLite 'BeginTransaction'");
        sb.AppendLine("                       '#'          ⎕SQLite 'Clear'");
        sb.AppendLine("                       instanceName ⎕SQLite 'Close'");
        sb.AppendLine("                       instanceName ⎕SQLite 'CommitTransaction'");
        sb.AppendLine("Int32                 ←'#'          ⎕SQLite 'Count'");
        sb.AppendLine("instanceName          ←'#'          ⎕SQLite 'Create' instanceName");
        sb.AppendLine("dateFmt               ←instanceName ⎕SQLite 'DateFormat'");
        sb.AppendLine("1 1⍴«DBNull»          ←'#'          ⎕SQLite 'DBNull'");
        sb.AppendLine("decimalSeparator      ←instanceName ⎕SQLite 'DecimalSeparator'");
        sb.AppendLine("                       instanceName ⎕SQLite 'Delete'");
        sb.AppendLine("Int32(#rcds affected) ←instanceName ⎕SQLite 'Exec' cmdText [subValue1] [subValue2] ...");
        sb.AppendLine("Int32                 ←instanceName ⎕SQLite 'ExecDelete' cmdText [subValue1] [subValue2] ...");
        sb.AppendLine("                       instanceName ⎕SQLite 'ExecInsert' tableName fieldNames data");
        sb.AppendLine("Int32(rcdSetId)       ←instanceName ⎕SQLite 'ExecSelect' cmdText [subValue1] [subValue2] ...");
        sb.AppendLine("matrix of values      ←instanceName ⎕SQLite 'ExecSelect&Get' cmdText [subValue1] [subValue2] ...");
        sb.AppendLine("matrix of values      ←instanceName ⎕SQLite 'GetAllRecords Int32(rcdSetId)");
        sb.AppendLine("char[]                ←instanceName ⎕SQLite 'GetConnectionState'");
        sb.AppendLine("connString            ←instanceName ⎕SQLite 'GetConnectionString'");
        sb.AppendLine("vector of values      ←instanceName ⎕SQLite 'GetRecord Int32(rcdSetId)");
        sb.AppendLine("matrix of values      ←instanceName ⎕SQLite 'GetRecords Int32(rcdSetId) Int32(nRcds)");
        sb.AppendLine("groupSeparator        ←instanceName ⎕SQLite 'GroupSeparator'");
        sb.AppendLine("charVec               ←'#'          ⎕SQLite '?'");
        sb.AppendLine("charVec               ←'#'          ⎕SQLite 'Help'");
        sb.AppendLine("vector of char vectors←'#'          ⎕SQLite 'Instances'");
        sb.AppendLine("bool                  ←instanceName ⎕SQLite 'InTransaction'");
        sb.AppendLine("charVec               ←instanceName ⎕SQLite 'New'");
        sb.AppendLine("                       instanceName ⎕SQLite 'Open' connString");
        sb.AppendLine("                       instanceName ⎕SQLite 'RegionalSettings' dateFormat decimalSeparator numberGroup");
        sb.AppendLine("                       instanceName ⎕SQLite 'RollbackTransaction'");
        sb.AppendLine("charVec               ←instanceName ⎕SQLite 'Self'");
        // AppendLine ends each line with Environment.NewLine, which is \n on Linux and macOS.
        // ReplaceLineEndings rewrites every line ending to \r\n, so the text is the same on every
        // platform before it becomes a character Aval.
        Aval a = Aval.MakeChars(sb.ToString().ReplaceLineEndings("\r\n"));
        return a;
    }

    /// <summary>
    /// ⎕Sql summary : ⎕Sql symbol = package of functions that manage sqlite servers/dbs.  Supports transaction architecture.
    /// </summary>
    /// <param name="isSqliteObject">determines whether this call was made by higher level ⎕Sql or by an instance=instanceName</param>
    /// <param name="sqliteAction">e.g. 'new', 'close', etc.</param>
    /// <param name="sqlActionArgs">used by functions running query: e.g. ⎕Sql["cmdExec", sqlActionArgs] where sqlActionArgs[0] = qry (string), sqlActionArgs[1] = optional inputParams (hashtable)</param>
    /// <returns></returns>
    internal Aval QdSqlite(Apl apl, string instanceName, string sqliteAction, bool isSqliteObject, Aval sqlActionArgs)
    {
        // Actions with no result leave this null. Every other case sets it before break, and the
        // two stored-procedure cases throw instead of returning.
        Aval theReturnValue = null;

        // Case labels are exact uppercase strings compared ordinally, so 'ExecSelect' written in
        // mixed case matches nothing here and falls to default. Some actions carry two labels,
        // such as EXECDELETE and EXECDELETEQUERY, that run the same code.
        switch (sqliteAction)
        {
            // BEGIN TRANSACTION                                                 Syntax: instanceName ⎕Sqlite 'BeginTransaction'
            case "BEGINTRANSACTION":
                // The guards come before any dictionary access. The indexer would otherwise throw
                // KeyNotFoundException for an unknown name, so here an unknown name is reported by
                // the shared existence check.
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                // The transaction belongs to this SqliteInstance, so CommitTransaction or
                // RollbackTransaction must name the same instance to end it.
                dictSqliteInstances[instanceName].BeginTransaction();
                theReturnValue = null;
                break;

            // CLOSE ALL INSTANCES                                               Syntax: # ⎕Sqlite 'Clear'
            // This is a cleanup facility that also means you could inadvertantly close instances out from under someone else.
            case "CLEAR":
                SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                // Each instance is closed while its keys are enumerated, and the dictionary is
                // emptied only after the loop. Removing entries inside the foreach would
                // invalidate the enumerator and throw InvalidOperationException.
                foreach (string i in dictSqliteInstances.Keys)
                {
                    dictSqliteInstances[i].Close();
                }

                dictSqliteInstances.Clear();
                theReturnValue = null;
                break;

            // CLOSE INSTANCENAME                                                Syntax: instanceName ⎕Sqlite 'Close'
            case "CLOSE":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                // Close runs before Remove, while the instance is still reachable through the
                // table. Afterwards the name is free for a later New.
                dictSqliteInstances[instanceName].Close();
                dictSqliteInstances.Remove(instanceName);
                theReturnValue = null;
                break;

            // COMMIT TRANSACTION                                                Syntax: instanceName ⎕Sqlite 'CommitTransaction'
            case "COMMITTRANSACTION":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                dictSqliteInstances[instanceName].CommitTransaction();
                theReturnValue = null;
                break;

            // DATE FORMAT                                                        Syntax: instanceName ⎕Sqlite 'DateFormat'
            case "DATEFORMAT":
                // DATEFORMAT, DECIMALSEPARATOR and GROUPSEPARATOR check only that the instance
                // exists and skip the isSqliteObject guard. They therefore answer whichever way
                // isSqliteObject is set.
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                theReturnValue = Aval.MakeChars(dictSqliteInstances[instanceName].dateFormat);
                break;

            // DBNULL IDENTIFIER                                                  Syntax: # ⎕Sqlite 'DBNull'
            case "DBNULL":
                // Needs no instance and no guard; the value comes straight from SqlSharedMethods.
                theReturnValue = SqlSharedMethods.GetDBNull();
                break;

            // DECIMAL SEPARATOR IDENTIFIER                                       Syntax: instanceName ⎕Sqlite 'DecimalSeparator'
            case "DECIMALSEPARATOR":
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                theReturnValue = Aval.MakeChars(dictSqliteInstances[instanceName].decimalSeparator);
                break;

            // GET CONNECTION STATE                                              Syntax: instanceName ⎕Sqlite 'GetConnectionState'
            case "GETCONNECTIONSTATE":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                // The connection state is returned as a character vector, the char[] result shown
                // in the summary.
                theReturnValue = Aval.MakeChars(dictSqliteInstances[instanceName].GetConnectionState());
                break;

            // GET CONNECTION STRING                                              Syntax: instanceName ⎕Sqlite 'GetConnectionString'
            case "GETCONNECTIONSTRING":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                theReturnValue = Aval.MakeChars(dictSqliteInstances[instanceName].connectionString);
                break;

            // HOW MANY                                                           Syntax: # ⎕Sqlite 'Count'
            case "COUNT":
                SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                // Counts the registered names, whether or not each instance has been opened.
                theReturnValue = new Aval(dictSqliteInstances.Count);
                break;

            // CREATE INSTANCE                                                    Syntax: # ⎕Sqlite 'Create' instanceName
            case "CREATE":
                SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLite);
                // The right argument must have exactly one item along its first axis, and that
                // item supplies the instance name. A two-item argument raises LengthError.
                if (sqlActionArgs.Shape[0] != 1)
                    throw new LengthError("⎕SQLite: Right argument");
                instanceName = sqlActionArgs.Pick(0).GetString();
                // CREATE replaces without complaint. An existing instance of the same name is
                // closed and dropped first, so the Add below cannot hit a duplicate key.
                if (dictSqliteInstances.ContainsKey(instanceName))
                {
                    dictSqliteInstances[instanceName].Close();
                    dictSqliteInstances.Remove(instanceName);
                }
                // The instance is registered without a connection; Open supplies the connection
                // string later.
                dictSqliteInstances.Add(instanceName, new SqliteInstance());
                theReturnValue = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
                break;

            // DELETE INSTANCE                                                    Syntax: instanceName ⎕Sqlite 'Delete'
            case "DELETE":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                if (dictSqliteInstances.ContainsKey(instanceName))
                {
                    dictSqliteInstances[instanceName].Close();
                    dictSqliteInstances.Remove(instanceName);
                }
                theReturnValue = null;
                break;

            // EXEC A QUERY or FUNCTION                                           Syntax: Int32(#rcds affected) ←instanceName ⎕Sqlite 'Exec' cmdText [subValue1] [subValue2] ...
            case "EXEC":
                // Form, existence and argument checks for Exec, ExecDelete, ExecSelect and
                // ExecSelect&Get are left to ExecActionsGetCmd, which also builds the command text
                // from cmdText and gives the sub-values to bind as its parameters. This case runs no
                // checks of its own before indexing the dictionary.
                string sqlExecQueryStr = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite, out object[] sqlExecQueryValues);
                // The instance's Exec result, the number of records affected, is wrapped as an
                // integer Aval.
                theReturnValue = new Aval(dictSqliteInstances[instanceName].Exec(sqlExecQueryStr, sqlExecQueryValues));
                break;

            // EXEC A DELETE QUERY                                               Syntax: Int32(#rcds affected) ←instanceName ⎕Sqlite 'ExecDelete' cmdText [subValue1] [subValue2] ...
            case "EXECDELETEQUERY":
            case "EXECDELETE":
                // Same argument handling as EXEC through ExecActionsGetCmd; only the instance
                // method that runs the command differs.
                string sqlDeleteQueryStr = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite, out object[] sqlDeleteQueryValues);
                int nRowsDeleted = dictSqliteInstances[instanceName].ExecuteDeleteQuery(sqlDeleteQueryStr, sqlDeleteQueryValues);
                theReturnValue = new Aval(nRowsDeleted);
                break;

            // EXEC AN INSERT QUERY                                              Syntax: ⎕Sqlite 'ExecInsert' tableName fieldNames data
            case "EXECINSERTQUERY":
            case "EXECINSERT":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLite);
                // The right argument must be a three-item vector of table name, field-name list
                // and data. Any other rank raises RankError, and any other item count raises
                // LengthError.
                if (sqlActionArgs.Rank != 1)
                    throw new RankError("⎕SQLite: Right argument");
                if (sqlActionArgs.Shape[0] != 3)
                    throw new LengthError("⎕SQLite: Right argument");
                string tableName = sqlActionArgs.Pick(0).GetString();
                string fields = sqlActionArgs.Pick(1).GetString();
                // Leading and trailing blanks are trimmed from the field list, so ' id,name '
                // becomes 'id,name'; spaces between the names are kept.
                fields = fields.Trim();
                Aval a = sqlActionArgs.Pick(2);
                // The data item is converted to a two-dimensional object array before the instance
                // runs the insert. No count or id is returned.
                object[,] data = SqlSharedMethods.GetInsertProcDataFromAval(a, SqlSharedMethods.SqlTypes.SQLite);
                dictSqliteInstances[instanceName].ExecuteInsertQuery(tableName, fields, data);
                theReturnValue = null;
                break;

            // EXEC SELECT QUERY                                                  Syntax: Int32(rcdSetId) ←instanceName ⎕Sqlite 'ExecSelect' cmdText [subValue1] [subValue2] ...
            case "EXECSELECTQUERY":
            case "EXECSELECT":
                string sqlSelectQueryStr = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite, out object[] sqlSelectQueryValues);
                // rcdsId is declared here but also used by later cases, because all sections of a
                // switch share one scope. Each later case assigns it before reading it, which
                // satisfies definite assignment.
                int rcdsId = dictSqliteInstances[instanceName].ExecuteSelectQuery(sqlSelectQueryStr, sqlSelectQueryValues);
                // Only the id is returned. The rows stay with the instance until GetRecord,
                // GetRecords or GetAllRecords is called with this id.
                theReturnValue = new Aval(rcdsId);
                break;

            // EXEC SELECT QUERY AND THEN DISPLAY RECORDS, BECAUSE THAT IS WHAT HAPPENS IN ALMOST ALL INSTANCES
                // Syntax: matrix of values ←instanceName ⎕Sqlite 'ExecSelect&Get' cmdText [subValue1] [subValue2] ...
            case "EXECSELECT&GET":
                string sqlSelectGetQueryStr = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite, out object[] sqlSelectGetQueryValues);
                // Runs the select and then fetches every row in the same call. The record-set id
                // stays inside this case and is never handed to the caller.
                rcdsId = dictSqliteInstances[instanceName].ExecuteSelectQuery(sqlSelectGetQueryStr, sqlSelectGetQueryValues);
                theReturnValue = dictSqliteInstances[instanceName].GetAllRecords(apl, rcdsId);
                break;

            // EXEC SQL STORED PROC                                               Not supported by Sqlite
            case "EXECSTOREDPROC":
                throw new AplError("Stored procedures are not supported by Sqlite.");

            // EXEC SQL STORED PROC FOR CALLBACKS                                Not supported by Sqlite
            case "EXECSTOREDPROCCMD":
                throw new AplError("Stored procedures are not supported by Sqlite.");

            // GET ALL RECORDS IN A RESULT SET                                      Syntax: Matrix of Values ←instanceName ⎕Sqlite 'GetAllRecords' Int32(rcdSetId)
            case "GETALLRECORDS":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLite);
                // The whole right argument is read as one integer, the id that an earlier
                // ExecSelect on this instance returned.
                rcdsId = sqlActionArgs.GetInt();
                theReturnValue = dictSqliteInstances[instanceName].GetAllRecords(apl, rcdsId);
                break;

            // GET A SINGLE RECORD IN A RESULT SET                                  Syntax: Vector of Values ←instanceName ⎕Sqlite 'GetRecord' Int32(rcdSetId)
            case "GETRECORD":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLite);
                rcdsId = sqlActionArgs.GetInt();
                // Unlike GetAllRecords and GetRecords, this fetch is not passed the apl context.
                theReturnValue = dictSqliteInstances[instanceName].GetRecord(rcdsId);
                break;

            // GET N RECORDS IN A RESULT SET STARTING W RECORD K                    Syntax: Matrix of Values ←instanceName ⎕Sqlite 'GetRecords' Int32(rcdSetId) Int32(nRcds)
            case "GETRECORDS":
            case "GETRCDS":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLite);
                // {rcdsId, nRcds }  ← right arg
                rcdsId = sqlActionArgs.Pick(0).GetInt();
                // For example, a right argument of 3 10 asks record set 3 for 10 records.
                int nRcds = sqlActionArgs.Pick(1).GetInt();
                theReturnValue = dictSqliteInstances[instanceName].GetRecords(apl, rcdsId, nRcds);
                break;

            // GROUPSEPARATOR                                                       Syntax: groupSeparator ←instanceName ⎕Sqlite 'GroupSeparator'
            case "GROUPSEPARATOR":
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                // Returns the instance's groupSeparator field as a character vector.
                theReturnValue = Aval.MakeChars(dictSqliteInstances[instanceName].groupSeparator);
                break;

            // INSTANCES                                                          Syntax: # ⎕Sqlite 'Instances'
            case "INSTANCES":
                // List all the Instances, themselves: e.g. ⎕Sql 'Instances'
                SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                // Copies the keys into a list so they can be indexed by position. Their order
                // follows Dictionary enumeration, which the type does not guarantee.
                List<string> instances = new List<string>(dictSqliteInstances.Keys);
                // make the return values for the instances
                theReturnValue = new(DT.Char, new int[] { instances.Count });
                for (int i = 0; i < instances.Count; i++)
                {
                    // Each slot gets its name as a separate character vector, so the result is a
                    // vector of character vectors.
                    theReturnValue.UnPick(i, Aval.MakeChars(instances[i]));
                }

                theReturnValue = Aval.Demote(theReturnValue);
                break;

            // IN TRANSACTION                                                           Syntax: Bool ←instanceName ⎕Sqlite 'InTransaction'
            case "INTRANSACTION":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                // Reports the instance's InTransaction flag as a boolean Aval.
                theReturnValue = new Aval(dictSqliteInstances[instanceName].InTransaction);
                break;

            // MAKE A NEW INSTANCE                                               Syntax: charVec ←instanceName ⎕Sqlite 'New'
            case "NEW":
                SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLite);
                if (sqlActionArgs.Shape[0] != 1)
                    throw new LengthError("⎕SQLite: Right argument");
                instanceName = sqlActionArgs.Pick(0).GetString();
                // NEW refuses to overwrite. A duplicate name raises DomainError and leaves the
                // existing instance open and registered, whereas CREATE closes and replaces it.
                if (dictSqliteInstances.ContainsKey(instanceName))
                    throw new DomainError("⎕SQLite: SqliteInstance: " + instanceName + " already exists");
                dictSqliteInstances.Add(instanceName, new SqliteInstance());
                theReturnValue = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
                break;

            // OPEN DATABASE                                                     Syntax: instanceName ⎕Sqlite 'Open' connString
            case "OPEN":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLite);
                // Only the first item of the right argument is read, as the connection string.
                string connectionString = sqlActionArgs.Pick(0).GetString();
                // Opening acts on the already registered instance, so New or Create must have run
                // for this name beforehand.
                dictSqliteInstances[instanceName].Open(connectionString);
                theReturnValue = null;
                break;

            // REGIONAL SETTINGS                                                 Syntax: instanceName ⎕Sqlite 'RegionalSettings' dateFormat decimalSeparator numberGroup
            case "REGIONALSETTINGS":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLite);
                if (sqlActionArgs.Rank != 1)
                    throw new RankError("⎕SQLite: Right argument");
                if (sqlActionArgs.Shape[0] != 3)
                    throw new LengthError("⎕SQLite: Right argument");
                // The three items are read in order as date format, decimal separator and group
                // separator, each as a string.
                string dateF = sqlActionArgs.Pick(0).GetString();
                string decSep = sqlActionArgs.Pick(1).GetString();
                string grpSep = sqlActionArgs.Pick(2).GetString();
                // The values go only to the named instance; other entries in the table are not
                // touched here.
                dictSqliteInstances[instanceName].RegionalSettings(dateF, decSep, grpSep);
                theReturnValue = null;
                break;

            // ROLLBACK TRANSACTION                                                 Syntax: instanceName ⎕Sqlite 'RollbackTransaction'
            case "ROLLBACKTRANSACTION":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                dictSqliteInstances[instanceName].RollbackTransaction();
                theReturnValue = null;
                break;

            // SELF                                                               Syntax: symbol ←instanceName ⎕Sqlite 'Self'
            case "SELF":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                // An unknown name does not throw; an empty character vector comes back instead.
                // This lets the action test whether a name is registered.
                theReturnValue = Aval.MakeChars(dictSqliteInstances.ContainsKey(instanceName) ? instanceName : "");
                break;

            // An unrecognised action raises no error; the message comes back as an ordinary
            // character result.
            default:
                // neither, we are dead, give up
                theReturnValue = Aval.MakeChars("⎕SQLite action name: " + sqliteAction + " not recognized");
                break;
        }

        return theReturnValue;
    }

    SqliteInstance sqliteInstance;
    public string SqliteSelf { get; set; } = string.Empty;
    /// <summary>
    /// Static, so every SqliteObject shares one table of instances for the life of the process.
    /// Keys use the default string comparer, which is ordinal and case-sensitive, so 'db' and 'DB'
    /// name two separate instances.
    /// </summary>
    public static Dictionary<string, SqliteInstance> dictSqliteInstances = new Dictionary<string, SqliteInstance>();

}
