/*
 * Routes ⎕SQLite actions to named SqliteInstance objects that are kept in one static dictionary
 * shared by the whole process. QdSqlite matches an upper-case action string and checks whether the
 * call came in '#' form or instance form. It then confirms the instance exists and checks the
 * shape of the right argument before calling the matching SqliteInstance method. Each result is
 * turned into an Aval for the caller. The usual order is New or Create, Open, then Exec or
 * ExecSelect followed by the record getters, and finally Close, Delete or Clear.
 * GetSqliteDocSummary returns the help text that lists this same syntax.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using BrideTo.Core;
using BrideTo.Data;

namespace AlbeTix.SqlTools.Sql;

public class SqliteObject
{
    /// <summary>
    /// Registry of live instances keyed by the name given to New or Create, shared by every
    /// SqliteObject because it is static. An entry stays here until Close, Delete or Clear removes
    /// it, or until Create replaces it. A second New with the same name throws instead of replacing
    /// the entry.
    /// </summary>
    public static Dictionary<string, SqliteInstance> dictSqliteInstances = new Dictionary<string, SqliteInstance>();
    // this class manipulates an instance of SqliteInstance

    public string SqliteSelf { get; set; } = string.Empty;
    private SqliteInstance? sqliteInstance;

    // Constructor -------------------------------------------------
    public SqliteObject() { }

    //  the Sqlite methods-------------------------------------------
    public Aval GetSqliteDocSummary()
    {
        // Builds the help text shown for ⎕SQLite. Each line pairs the result form on the left of
        // the arrow with the left argument: '#' for actions on the registry as a whole,
        // instanceName for actions on one instance.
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
        sb.AppendLine(
            "Int32(#rcds affected) ←instanceName ⎕SQLite 'Exec' cmdText [subValue1] [subValue2] ...");
        sb.AppendLine(
            "Int32                 ←instanceName ⎕SQLite 'ExecDelete' cmdText [subValue1] [subValue2] ...");
        sb.AppendLine("                       instanceName ⎕SQLite 'ExecInsert' tableName fieldNames data");
        sb.AppendLine(
            "Int32(rcdSetId)       ←instanceName ⎕SQLite 'ExecSelect' cmdText [subValue1] [subValue2] ...");
        sb.AppendLine(
            "matrix of values      ←instanceName ⎕SQLite 'ExecSelect&Get' cmdText [subValue1] [subValue2] ...");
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
        sb.AppendLine(
            "                       instanceName ⎕SQLite 'RegionalSettings' dateFormat decimalSeparator numberGroup");
        sb.AppendLine("                       instanceName ⎕SQLite 'RollbackTransaction'");
        sb.AppendLine("charVec               ←instanceName ⎕SQLite 'Self'");
        // The text is built with AppendLine, so line endings are normalised to CRLF to make the
        // returned character value the same on every platform.
        return Aval.MakeChars(sb.ToString().ReplaceLineEndings("\r\n"), true);
    }

    /// <summary>
    /// Dispatches one ⎕SQLite call. sqliteAction is compared with upper-case literals, so it only
    /// matches when it arrives in that case. instanceName is the left argument and sqlActionArgs
    /// the optional right argument. Actions that produce no value return null, and an unknown
    /// action returns a message rather than throwing.
    /// </summary>
    internal Aval QdSqlite(Apl apl, string instanceName, string sqliteAction, bool isSqliteObject,
        Aval? sqlActionArgs)
    {
        Aval result = null;
        switch (sqliteAction)
        {
            // methods executed from ⎕Sqlite
            // arguments dependent on method    
            case "BEGINTRANSACTION":
                // Per-instance actions call ExceptionIfIsSqlObject, while the registry-wide
                // actions (Clear, Count, Create, Instances, New) call ExceptionIfIsNotSqlObject.
                // This split keeps the '#' form and the instance form apart, as in the help text.
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqliteObject.dictSqliteInstances[instanceName].BeginTransaction();
                result = null;
                break;
            case "CLEAR":
                SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                // Each instance is closed before the dictionary is emptied, so no connection is
                // left open after its entry is gone. The loop only reads the keys, and removal
                // happens once afterwards in Clear.
                foreach (string i in SqliteObject.dictSqliteInstances.Keys)
                {
                    SqliteObject.dictSqliteInstances[i].Close();
                }

                SqliteObject.dictSqliteInstances.Clear();
                result = null;
                break;
            case "CLOSE":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                // The instance is closed first and then removed, so the name is no longer valid
                // afterwards and a later call on it fails the existence check.
                SqliteObject.dictSqliteInstances[instanceName].Close();
                SqliteObject.dictSqliteInstances.Remove(instanceName);
                result = null;
                break;
            case "COMMITTRANSACTION":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqliteObject.dictSqliteInstances[instanceName].CommitTransaction();
                result = null;
                break;
            case "DATEFORMAT":
                // DateFormat, DecimalSeparator and GroupSeparator skip the object-form check, so
                // they only require an instance of that name to exist. They return the values last
                // set by RegionalSettings, or whatever SqliteInstance starts with.
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                result = Aval.MakeChars(SqliteObject.dictSqliteInstances[instanceName].dateFormat, true);
                break;
            case "DBNULL":
                // Returns the DBNull marker from SqlSharedMethods, which the help text shows as a
                // 1 1 matrix. No instance is needed.
                result = SqlSharedMethods.GetDBNull();
                break;
            case "DECIMALSEPARATOR":
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                result = Aval.MakeChars(SqliteObject.dictSqliteInstances[instanceName].decimalSeparator, true);
                break;
            case "GETCONNECTIONSTATE":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                result = Aval.MakeChars(SqliteObject.dictSqliteInstances[instanceName].GetConnectionState(), true);
                break;
            case "GETCONNECTIONSTRING":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                result = Aval.MakeChars(SqliteObject.dictSqliteInstances[instanceName].connectionString, true);
                break;
            case "COUNT":
                SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                // Returns the number of registered instances, for example 2 after two New calls
                // and 0 after Clear.
                result = new(SqliteObject.dictSqliteInstances.Count);
                break;
            case "CREATE":
                SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLite);
                // The right argument must hold exactly one item, the new instance name. A count of
                // zero or two gives LengthError.
                if (sqlActionArgs.Shape[0] != 1)
                {
                    throw new LengthError("⎕SQLite: Right argument");
                }

                instanceName = sqlActionArgs.Pick(0).GetString();
                // Unlike New, Create replaces an existing instance of the same name. It closes and
                // removes the old one before adding a fresh SqliteInstance, so any open connection
                // and record sets under that name are lost.
                if (SqliteObject.dictSqliteInstances.ContainsKey(instanceName))
                {
                    SqliteObject.dictSqliteInstances[instanceName].Close();
                    SqliteObject.dictSqliteInstances.Remove(instanceName);
                }

                SqliteObject.dictSqliteInstances.Add(instanceName, new SqliteInstance());

                // Returns the name as a character value so the caller can hold it and use it as
                // the left argument of later calls.
                result = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
                break;
            case "DELETE":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                // After the existence check above this branch always runs, so Delete has the same
                // effect as Close: the instance is closed and its name dropped from the registry.
                if (SqliteObject.dictSqliteInstances.ContainsKey(instanceName))
                {
                    SqliteObject.dictSqliteInstances[instanceName].Close();
                    SqliteObject.dictSqliteInstances.Remove(instanceName);
                }

                result = null;
                break;

            case "EXEC":
                // ExecActionsGetCmd does the argument and existence checks for Exec, ExecDelete
                // and ExecSelect and builds the command text from cmdText, giving any substitution
                // values to bind as its parameters.
                string execCmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqliteObject,
                    sqliteAction, SqlSharedMethods.SqlTypes.SQLite, out object[] execValues);
                // Exec returns an integer count of rows affected, which is wrapped as a numeric
                // Aval.
                result = new Aval(SqliteObject.dictSqliteInstances[instanceName].Exec(execCmd, execValues));
                break;

            case "EXECDELETE":
            case "EXECDELETEQUERY":
                string execDeleteCmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqliteObject,
                    sqliteAction, SqlSharedMethods.SqlTypes.SQLite, out object[] execDeleteValues);
                // ExecDelete and ExecDeleteQuery share this branch. They take the same argument
                // path as Exec and return the integer from ExecuteDeleteQuery.
                result = new Aval(SqliteObject.dictSqliteInstances[instanceName].ExecuteDeleteQuery(execDeleteCmd, execDeleteValues));
                break;
            case "EXECINSERT":
            case "EXECINSERTQUERY":
                // ⎕SQLite.ExecInsert 'TableName' 'msg param_1 param_2 param_3' (data transpose)
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLite);

                // The right argument must be a vector of exactly three items: the table name, a
                // blank-separated string of field names, and the data. A matrix gives RankError
                // and a wrong item count gives LengthError.
                if (sqlActionArgs.Rank != 1)
                {
                    throw new RankError("⎕SQLite: Right argument");
                }

                if (sqlActionArgs.Shape[0] != 3)
                {
                    throw new LengthError("⎕SQLite: Right argument");
                }

                string execInsertTblName = ((Aval)sqlActionArgs.Pick(0)).GetString();
                string execInsertCmd = ((Aval)sqlActionArgs.Pick(1)).GetString();
                // Leading and trailing blanks are trimmed from the field-name string before it
                // reaches ExecuteInsertQuery. Blanks inside it still separate the names.
                execInsertCmd = execInsertCmd.Trim();
                // GetInsertProcDataFromAval turns the third item into a two-dimensional object
                // array, which is the form ExecuteInsertQuery takes for the rows to insert.
                object[,] fromDataMatrix =
                    SqlSharedMethods.GetInsertProcDataFromAval((Aval)sqlActionArgs.Pick(2), SqlSharedMethods.SqlTypes.SQLite);
                SqliteObject.dictSqliteInstances[instanceName].ExecuteInsertQuery(execInsertTblName,
                    execInsertCmd, fromDataMatrix);
                result = null;
                break;

            case "EXECSELECT":
            case "EXECSELECTQUERY":
                string execSelectCmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName,
                    isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite, out object[] execSelectValues);
                // Returns the integer from ExecuteSelectQuery. The help text calls it rcdSetId,
                // and GetAllRecords, GetRecord and GetRecords use it later to read the rows.
                result = new Aval(SqliteObject.dictSqliteInstances[instanceName].ExecuteSelectQuery(execSelectCmd, execSelectValues));
                break;
            case "EXECSELECT&GET":
                string execSelGetCmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName,
                    isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite, out object[] execSelGetValues);
                // Runs the select and reads its whole record set in one call. The integer returned
                // by ExecuteSelectQuery goes straight to GetAllRecords, so the caller never sees
                // the id.
                int execSelGetResult = SqliteObject.dictSqliteInstances[instanceName].ExecuteSelectQuery(execSelGetCmd, execSelGetValues);
                result = SqliteObject.dictSqliteInstances[instanceName].GetAllRecords(apl, execSelGetResult);
                break;
            case "EXECSTOREDPROC":
                // Both stored-procedure actions are rejected with an AplError, so they never reach
                // an instance.
                throw new AplError("Stored procedures are not supported by Sqlite.");
            case "EXECSTOREDPROCCMD":
                throw new AplError("Stored procedures are not supported by Sqlite.");

            case "GETALLRECORDS":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLite);

                // The whole right argument is read as one integer, the value ExecSelect returned.
                int getAllData = sqlActionArgs.GetInt();
                result = SqliteObject.dictSqliteInstances[instanceName].GetAllRecords(apl, getAllData);
                break;
            case "GETRECORD":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs,
                    SqlSharedMethods.SqlTypes.SQLite);

                // The right argument is read as a single integer and passed to GetRecord. The help
                // text names it rcdSetId and describes the result as one vector of values.
                int rtnFirstRcd = (int)((Aval)sqlActionArgs).GetInt();
                result = SqliteObject.dictSqliteInstances[instanceName].GetRecord(rtnFirstRcd);
                break;

            case "GETRECORDS":
            case "GETRCDS":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs,
                    SqlSharedMethods.SqlTypes.SQLite);

                // get rcds from a previously executed ExecSelect
                int startRow = (int)((Aval)sqlActionArgs.Pick(0)).GetInt();
                int howMany = (int)((Aval)sqlActionArgs.Pick(1)).GetInt();
                result = SqliteObject.dictSqliteInstances[instanceName].GetRecords(apl, startRow, howMany);
                break;

            case "GROUPSEPARATOR":
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                result = Aval.MakeChars(SqliteObject.dictSqliteInstances[instanceName].groupSeparator, true);
                break;

            case "INSTANCES":
                SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                // The keys are copied to a list first so they can be indexed while the nested
                // result is filled.
                List<string> instances = Enumerable.ToList(SqliteObject.dictSqliteInstances.Keys);
                // Builds a vector with one item per instance name, each a character vector, in the
                // registry's enumeration order. With no instances this is a length-0 vector.
                result = new Aval(DT.Aval, new int[] { instances.Count });
                for (int i = 0; i < instances.Count; i++)
                {
                    result.UnPick(i, Aval.MakeChars(instances[i], true));
                }

                result = Aval.Demote(result);
                break;

            case "INTRANSACTION":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                // Returns the instance's InTransaction flag as a boolean, which shows whether
                // BeginTransaction has been called without a later Commit or Rollback.
                result = new(SqliteObject.dictSqliteInstances[instanceName].InTransaction);
                break;

            case "NEW":
                SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLite);
                // Same one-item rule as Create, but a name that already exists gives DomainError
                // instead of replacing the instance. The open instance is left untouched.
                if (sqlActionArgs.Shape[0] != 1)
                {
                    throw new LengthError("⎕SQLite: Right argument");
                }

                // create new instance
                instanceName = ((Aval)sqlActionArgs.Pick(0)).GetString();
                if (SqliteObject.dictSqliteInstances.ContainsKey(instanceName))
                {
                    throw new DomainError("⎕SQLite: SqliteInstance: " + instanceName + " already exists");
                }

                SqliteObject.dictSqliteInstances.Add(instanceName, new SqliteInstance());
                result = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
                break;
            case "OPEN":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLite);

                // Only the first item of the right argument is used, as the connection string. It
                // is passed unchanged to SqliteInstance.Open.
                string openString = sqlActionArgs.Pick(0).GetString();
                SqliteObject.dictSqliteInstances[instanceName].Open(openString);
                result = null;
                break;
            case "REGIONALSETTINGS":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQLite);
                // The three items are, in order, the date format, the decimal separator and the
                // group separator. These are the values that DateFormat, DecimalSeparator and
                // GroupSeparator later return.
                if (sqlActionArgs.Rank != 1)
                {
                    throw new RankError("⎕SQLite: Right argument");
                }

                if (sqlActionArgs.Shape[0] != 3)
                {
                    throw new LengthError("⎕SQLite: Right argument");
                }

                string dateFmt = ((Aval)sqlActionArgs.Pick(0)).GetString();
                string decimalSeparator = ((Aval)sqlActionArgs.Pick(1)).GetString();
                string groupSeparator = ((Aval)sqlActionArgs.Pick(2)).GetString();
                SqliteObject.dictSqliteInstances[instanceName].RegionalSettings(dateFmt, decimalSeparator, groupSeparator);
                result = null;
                break;
            case "ROLLBACKTRANSACTION":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction, SqlSharedMethods.SqlTypes.SQLite);
                SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQLite);
                SqliteObject.dictSqliteInstances[instanceName].RollbackTransaction();
                result = null;
                break;

            case "SELF":
                SqlSharedMethods.ExceptionIfIsSqlObject(isSqliteObject, sqliteAction,
                    SqlSharedMethods.SqlTypes.SQLite);
                // Does not check that the instance exists. It returns the name when it is
                // registered and an empty character vector otherwise, so Self can be used to test
                // whether a name is still live.
                result = Aval.MakeChars(SqliteObject.dictSqliteInstances.ContainsKey(instanceName) ? instanceName : "",
                    true);
                break;
            default:
                // An unrecognised action does not raise an error. It returns a message naming the
                // action, and that message becomes the function's result.
                result = Aval.MakeChars("⎕SQLite action name: " + sqliteAction + " not recognized", true);
                break;
        }

        return result;
    }
}
