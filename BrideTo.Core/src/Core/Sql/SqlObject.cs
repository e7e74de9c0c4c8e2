/*
 * Provides the ⎕SQL system function's dispatcher over a process-wide table of named SqlInstance
 * connections, plus its help text. QdSql receives an already-parsed action name, the left-argument
 * instance name, a flag for whether the call targets the object itself, and the optional right
 * argument. It validates these through SqlSharedMethods helpers, forwards the work to the matching
 * SqlInstance, and wraps any result as an Aval. Instances must be added with Create or New before
 * Open, Exec or record-fetch actions can find them by name, and Close, Delete or Clear remove them
 * again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data.Common;
using System.Linq;
using System.Text;

using BrideTo.Data;

namespace BrideTo.Core.Sql { // SqlObject

/// <summary>
/// Stateless apart from the static instance table, so every SqlObject created sees and changes the
/// same set of connections.
/// </summary>
public class SqlObject {

	/// <summary>
	/// Keyed by the instance name given to Create or New. Close, Delete, Create (on a duplicate)
	/// and Clear call Close on an entry before removing it. Being static, an entry added through
	/// one SqlObject stays visible to all others until removed.
	/// </summary>
	public static Dictionary<string, SqlInstance> dictSqlInstances = [];

	/// <summary>
	/// Nullable, yet it starts as an empty string rather than null.
	/// </summary>
	public string? SqlSelf { get; set; } = string.Empty;

    public SqlObject() {
    }

    // GetSqlDocSummary
    public Aval GetSqlDocSummary() {
        // Each help line pairs a result form on the left with the call form on the right. '#' as
        // left argument marks actions aimed at the object itself, and [instanceName] marks actions
        // aimed at one connection.
        StringBuilder formatFunctionHelp = new();
        formatFunctionHelp.AppendLine("⎕SQL Summary Documentation");
        formatFunctionHelp.AppendLine("                       [instanceName] ⎕SQL 'BeginTransaction'");
        formatFunctionHelp.AppendLine("                       '#'            ⎕SQL 'Clear'");
        formatFunctionHelp.AppendLine("                       [instanceName] ⎕SQL 'Close'");
        formatFunctionHelp.AppendLine("                       [instanceName] ⎕SQL 'CommitTransaction'");
        formatFunctionHelp.AppendLine("char[]                ←insta[instanceName]nceName ⎕SQL 'GetConnectionState'");
        formatFunctionHelp.AppendLine("connString            ←[instanceName] ⎕SQL 'GetConnectionString'");
        formatFunctionHelp.AppendLine("Int32                 ←'#'            ⎕SQL 'Count'");
        formatFunctionHelp.AppendLine("instanceName          ←'#'            ⎕SQL 'Create' instanceName");
		formatFunctionHelp.AppendLine("dateFmt               ←[instanceName] ⎕SQL 'DateFormat'");
        formatFunctionHelp.AppendLine("1 1⍴«DBNull»          ←'#'            ⎕SQL 'DBNull'");
        formatFunctionHelp.AppendLine("decimalSeparator      ←[instanceName] ⎕SQL 'DecimalSeparator'");
        formatFunctionHelp.AppendLine("                       [instanceName] ⎕SQL 'Delete'");
        formatFunctionHelp.AppendLine("Int32(rcdSetId)       ←[instanceName] ⎕SQL 'Exec' cmdText [subValue1] [subValue2] ...");
        formatFunctionHelp.AppendLine("Int32                 ←[instanceName] ⎕SQL 'ExecDelete' cmdText [subValue1] [subValue2] ...");
        formatFunctionHelp.AppendLine("                       [instanceName] ⎕SQL 'ExecInsert' tableName fieldNames data");
        formatFunctionHelp.AppendLine("Int32(rcdSetId)       ←[instanceName] ⎕SQL 'ExecSelect' cmdText [subValue1] [subValue2] ...");
        formatFunctionHelp.AppendLine("matrix of values      ←[instanceName] ⎕SQL 'ExecSelect&Get' cmdText [subValue1] [subValue2] ...");
        formatFunctionHelp.AppendLine("matrix of values      ←[instanceName] ⎕SQL 'ExecStoredProc' cmdText fieldNames dataVector");
        formatFunctionHelp.AppendLine("matrix of values      ←[instanceName] ⎕SQL 'ExecStoredProcCmd' cmdText");
        formatFunctionHelp.AppendLine("matrix of values      ←[instanceName] ⎕SQL 'GetAllRecords Int32(rcdSetId)");
        formatFunctionHelp.AppendLine("vector of values      ←[instanceName] ⎕SQL 'GetRecord Int32(rcdSetId)");
        formatFunctionHelp.AppendLine("matrix of values      ←[instanceName] ⎕SQL 'GetRecords Int32(rcdSetId) Int32(nRcds)");
		formatFunctionHelp.AppendLine("groupSeparator        ←[instanceName] ⎕SQL 'GroupSeparator'");
        formatFunctionHelp.AppendLine("charVec               ←'#'            ⎕SQL '?'");
        formatFunctionHelp.AppendLine("charVec               ←'#'            ⎕SQL 'Help'");
        formatFunctionHelp.AppendLine("vector of char vectors←'#'            ⎕SQL 'Instances'");
        formatFunctionHelp.AppendLine("bool                  ←[instanceName] ⎕SQL 'InTransaction'");
        formatFunctionHelp.AppendLine("charVec               ←[instanceName] ⎕SQL 'New'");
        formatFunctionHelp.AppendLine("                       [instanceName] ⎕SQL 'Open' connString");
        formatFunctionHelp.AppendLine("                       [instanceName] ⎕SQL 'RegionalSettings' dateFormat decimalSeparator numberGroup");
        formatFunctionHelp.AppendLine("                       [instanceName] ⎕SQL 'RollbackTransaction'");
		formatFunctionHelp.AppendLine("charVec               ←[instanceName] ⎕SQL 'Self'");

        // AppendLine ends lines with the platform newline, so line endings are normalised to CRLF.
        // The text then comes out the same on every operating system.
        Aval resultAval = Aval.MakeChars(formatFunctionHelp.ToString().ReplaceLineEndings("\r\n"), true);

        return resultAval;
    }

    // QdSql
    internal Aval QdSql(Apl apl, string instanceName, string sqlAction, bool isSqlObject, Aval? sqlActionArgs) {
		// Every case label is upper case, so sqlAction has to arrive upper-cased to match; any
		// other spelling falls to the default branch. resultAval stays null for actions run only
		// for their effect, such as Open or Close.
		Aval? resultAval = null;
		switch(sqlAction) {
		case "BEGINTRANSACTION":
			// This guard pair recurs through the switch. The first check limits the action to
			// calls made on a named instance rather than the object itself. The second stops the
			// dictionary lookup below from running with a name that was never created.
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			dictSqlInstances[instanceName].BeginTransaction();
			resultAval = null;
			break;
		case "CLEAR":
			// Clear is one of the object-level actions, matching the '#' left argument in the help
			// text, so instanceName is not consulted.
			SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			var sqlInstanceList = dictSqlInstances.Keys;
			// The loop only reads the keys. The table is emptied once afterwards, so the key
			// collection is not changed while it is being enumerated.
			foreach (var sqlInstance in sqlInstanceList) {
				dictSqlInstances[sqlInstance].Close();
			}
			dictSqlInstances.Clear();
			resultAval = null;
			break;
		case "CLOSE":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			// Close runs before Remove so the connection is shut down while it can still be
			// reached through the table.
			dictSqlInstances[instanceName].Close();
			dictSqlInstances.Remove(instanceName);
			resultAval = null;
			break;
		case "COMMITTRANSACTION":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			dictSqlInstances[instanceName].CommitTransaction();
			resultAval = null;
			break;
		// DateFormat, DecimalSeparator and GroupSeparator skip the object-level check. They only
		// need the instance to exist, and they return the strings last stored by RegionalSettings.
		case "DATEFORMAT":
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			resultAval = Aval.MakeChars(dictSqlInstances[instanceName].dateFormat, true);
			break;
		case "DBNULL":
			// Needs neither an instance nor arguments; the value comes from the shared helper.
			resultAval = SqlSharedMethods.GetDBNull();
			break;
		case "DECIMALSEPARATOR":
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			resultAval = Aval.MakeChars(dictSqlInstances[instanceName].decimalSeparator, true);
			break;
		case "GROUPSEPARATOR":
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			resultAval = Aval.MakeChars(dictSqlInstances[instanceName].groupSeparator, true);
			break;
        case "GETCONNECTIONSTATE":
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            resultAval = Aval.MakeChars(dictSqlInstances[instanceName].GetConnectionState(), true);
            break;
        case "GETCONNECTIONSTRING":
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            resultAval = Aval.MakeChars(dictSqlInstances[instanceName].connectionString, true);
            break;
        case "COUNT":
			SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			// Counts entries whether or not they are open. For example, after Create of 'a' and
			// 'b' this yields 2.
			resultAval = new Aval(dictSqlInstances.Count);
			break;
		case "CREATE":
			SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQL);
			// The right argument must have exactly one item, the new instance name. A two-item
			// argument such as 'a' 'b' raises LengthError.
			if (sqlActionArgs!.Shape[0] != 1) {
				throw new LengthError("⎕SQL: Right argument");
			}
			instanceName = sqlActionArgs.Pick(0).GetString();
			// Create replaces a same-named instance: the old connection is closed and dropped
			// first, so Add below cannot hit a duplicate key. New, by contrast, raises DomainError
			// in this case.
			if (dictSqlInstances.ContainsKey(instanceName)) {
				dictSqlInstances[instanceName].Close();
				dictSqlInstances.Remove(instanceName);
			}
			dictSqlInstances.Add(instanceName, new SqlInstance());
			// Echoes the name back as a character value, demoted to the compact char form.
			resultAval = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
			break;
		case "DELETE":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			// Delete and Close take the same steps: close the connection, then drop the name from
			// the table.
			dictSqlInstances[instanceName].Close();
			dictSqlInstances.Remove(instanceName);
			resultAval = null;
			break;
		case "EXEC":
			// Exec, ExecDelete and the two select actions pass the call context to
			// ExecActionsGetCmd. It returns the command text and hands back, through the out
			// array, the substitution values that follow the text in the right argument.
			string execCmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL, out object[] execCmdValues);
			resultAval = new Aval(dictSqlInstances[instanceName].Exec(execCmd, execCmdValues));
			break;
		case "EXECDELETE": case "EXECDELETEQUERY":
			string cmdText = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL, out object[] cmdTextValues);
			// The returned row count becomes a numeric Aval.
			int recordsDeleted = dictSqlInstances[instanceName].ExecuteDeleteQuery(cmdText, cmdTextValues);
			resultAval = new Aval(recordsDeleted);
			break;
		case "EXECINSERT": case "EXECINSERTQUERY":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQL);
			// ExecInsert needs a three-item vector: table name, field-name string and data. A
			// matrix raises RankError, and a vector of any other length raises LengthError.
			if (sqlActionArgs!.Rank != 1) {
				throw new RankError("⎕SQL: Right argument");
			}
			if (sqlActionArgs.Shape[0] != 3) {
				throw new LengthError("⎕SQL: Right argument");
			}
			var tableName = sqlActionArgs.Pick(0).GetString();
			var fieldNames = sqlActionArgs.Pick(1).GetString();
			// The data item is converted to CLR values by the shared helper before the insert
			// runs. It is passed as one object, so its conversion rules live in that helper.
			var data = SqlSharedMethods.GetInsertProcDataFromAval(sqlActionArgs.Pick(2), SqlSharedMethods.SqlTypes.SQL);
			dictSqlInstances[instanceName].ExecuteInsertQuery(tableName, fieldNames, data);
			resultAval = null;
			break;
		case "EXECSELECT": case "EXECSELECTQUERY":
			string cmdText2 = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL, out object[] cmdText2Values);
			// The select leaves its rows in the instance under the returned record-set id.
			// GetRecord, GetRecords and GetAllRecords read them later by that id.
			int recordSetId = dictSqlInstances[instanceName].ExecuteSelectQuery(cmdText2, cmdText2Values);
			resultAval = new Aval(recordSetId);
			break;
		case "EXECSELECT&GET":
			string cmdText3 = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL, out object[] cmdText3Values);
			// ExecSelect&Get joins ExecSelect with GetAllRecords. The record-set id produced here
			// is used at once and never handed back to the caller.
			int recordSetId3 = dictSqlInstances[instanceName].ExecuteSelectQuery(cmdText3, cmdText3Values);
			resultAval = dictSqlInstances[instanceName].GetAllRecords(apl, recordSetId3);
			break;
		case "EXECSTOREDPROC":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQL);
			// ExecStoredProc takes the same three-item layout as ExecInsert: procedure name, field
			// names and data vector.
			if (sqlActionArgs!.Rank != 1) {
				throw new RankError("⎕SQL: Right argument");
			}
			if (sqlActionArgs.Shape[0] != 3) {
				throw new LengthError("⎕SQL: Right argument");
			}
			var spName = sqlActionArgs.Pick(0).GetString();
			var fieldNames4 = sqlActionArgs.Pick(1).GetString();
			var data4 = SqlSharedMethods.GetStoredProcDataFromAval(sqlActionArgs.Pick(2), SqlSharedMethods.SqlTypes.SQL);
			resultAval = dictSqlInstances[instanceName].ExecuteStoredProcedure(spName, fieldNames4, data4);
			// The procedure result is demoted before it is returned, in addition to the final
			// IpDemote below.
			resultAval = Aval.Demote(resultAval);
			break;
		case "EXECSTOREDPROCCMD":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQL);
			// Only the first item of the right argument is read as the command text, so no rank or
			// length check is made here.
			var cmdText5 = sqlActionArgs!.Pick(0).GetString();
			resultAval = dictSqlInstances[instanceName].ExecuteStoredProcedure(cmdText5);
			resultAval = Aval.Demote(resultAval);
			break;
		case "GETALLRECORDS": case "GETALLRCDS":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQL);
			// GetAllRecords and GetRecord read the whole right argument as one integer id.
			// GetRecords instead picks two items from it.
			int recordSetId6 = sqlActionArgs!.GetInt();
			resultAval = dictSqlInstances[instanceName].GetAllRecords(apl, recordSetId6);
			break;
		case "GETRECORD": case "GETRCD":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQL);
			int recordSetId7 = sqlActionArgs!.GetInt();
			resultAval = dictSqlInstances[instanceName].GetRecord(recordSetId7);
			break;
		case "GETRECORDS": case "GETRCDS":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQL);
			int recordSetId8 = sqlActionArgs!.Pick(0).GetInt();
			// The second item limits how many records are fetched from the record set.
			int nRcds = sqlActionArgs.Pick(1).GetInt();
			resultAval = dictSqlInstances[instanceName].GetRecords(apl, recordSetId8, nRcds);
			break;
		case "INSTANCES":
			SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			List<string> sqlInstances = dictSqlInstances.Keys.ToList();
			// Builds a nested vector with one slot per instance name, each filled with that name
			// as a character vector. An empty table yields a zero-length vector.
			resultAval = new Aval(DT.String, new[] { sqlInstances.Count });
            for (int sqlInstanceNdx = 0; sqlInstanceNdx < sqlInstances.Count; sqlInstanceNdx++) {
                resultAval.UnPick(sqlInstanceNdx, Aval.MakeChars(sqlInstances[sqlInstanceNdx], true));
            }
			// Demoting lets the result take a simpler form where one fits.
			resultAval = Aval.Demote(resultAval);
			break;
		case "INTRANSACTION":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			resultAval = new Aval(dictSqlInstances[instanceName].InTransaction);
			break;
		case "NEW":
			SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQL);
			// New needs the same one-item right argument as Create. It refuses to overwrite an
			// existing name, where Create would replace it.
			if (sqlActionArgs!.Shape[0] != 1) {
				throw new LengthError("⎕SQL: Right argument");
			}
			instanceName = sqlActionArgs.Pick(0).GetString();
			if (dictSqlInstances.ContainsKey(instanceName)) {
				throw new DomainError("⎕SQL: SqliteInstance: " + instanceName + " already exists");
			}
				dictSqlInstances.Add(instanceName, new SqlInstance());
				resultAval = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
				break;
		case "OPEN":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQL);
			// Only the first item is used as the connection string. The instance must already
			// exist, so Create or New comes before Open.
			var sqlConnectionString = sqlActionArgs!.Pick(0).GetString();
			dictSqlInstances[instanceName].Open(sqlConnectionString);
			resultAval = null;
			break;
		case "REGIONALSETTINGS":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, SqlSharedMethods.SqlTypes.SQL);
			// Expects exactly three items in this order: date format, decimal separator and group
			// separator.
			if (sqlActionArgs!.Rank != 1) {
				throw new RankError("⎕SQL: Right argument");
			}
			if (sqlActionArgs.Shape[0] != 3) {
				throw new LengthError("⎕SQL: Right argument");
			}
			string dateFormat = sqlActionArgs.Pick(0).GetString();
			string decSep = sqlActionArgs.Pick(1).GetString();
			string groupSep = sqlActionArgs.Pick(2).GetString();
			dictSqlInstances[instanceName].RegionalSettings(dateFormat, decSep, groupSep);
			resultAval = null;
			break;
		case "ROLLBACKTRANSACTION":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
			dictSqlInstances[instanceName].RollbackTransaction();
			resultAval = null;
			break;
		case "SELF":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
			// Returns the caller's instance name only if it is registered, otherwise an empty
			// character vector. It never raises an error for an unknown name.
			resultAval = Aval.MakeChars(dictSqlInstances.ContainsKey(instanceName) ? instanceName : "", true);
			break;
		default:
			// An unknown action gives back a message as the result instead of raising an error.
			resultAval = Aval.MakeChars("⎕SQL action name: " + sqlAction + " not recognized", true);
			break;
		}
		// The null-conditional skips demotion for actions that produced no value, and null is then
		// returned to the caller as it stands.
		resultAval?.IpDemote();
		return resultAval!;
	}
	
} // SqlObject

} // BrideTo.Core.Sql
