/*
 * Handles the ⎕SQLMY system function by mapping an upper-case action name to work on named
 * SqlMyInstance objects held in one static registry. QdSqlMy is the single entry point: each case
 * first calls SqlSharedMethods guards that check whether the call targets the class object or a
 * named instance, whether that instance exists and whether a right argument was given, then
 * forwards to the instance and wraps its result as an Aval. An instance has to be registered by
 * Create or New before Open, BeginTransaction or any query can use it. Select-style actions return
 * a record set id that GetRecord, GetRecords and GetAllRecords later take. Close, Delete and Clear
 * close connections before dropping registry entries.
 */
using System;
using System.Collections.Generic;
using BrideTo.Core;
using BrideTo.Data;

namespace AlbeTix.SqlTools.Sql {
public class SqlMyObject {
#region SqlMyGenic-Supportive-Local-Objects
	/// <summary>
	/// Static, so every SqlMyObject and every call shares one set of instances for the life of the
	/// process. Keys are the names the caller chose; a name stays valid until Close, Delete, Clear
	/// or a later Create with the same name replaces it.
	/// </summary>
	public static Dictionary<string, SqlMyInstance> dictSqlMyInstances = [];
	public string SqlMySelf { get; set; } = String.Empty;

	/// <summary>
	/// Builds the text returned by the Help and '?' actions. Each line shows the result, the left
	/// argument, the action name and its right arguments. ReplaceLineEndings turns every line break
	/// into CRLF, whatever the platform's AppendLine produced.
	/// </summary>
	public Aval GetSqlMyDocSummary() {
		System.Text.StringBuilder helpText = new();
		helpText.AppendLine("⎕SQLMY Summary Documentation");
		helpText.AppendLine("                       instanceName ⎕SQLMY 'BeginTransaction'");
		helpText.AppendLine("                       '#'          ⎕SQLMY 'Clear'");
		helpText.AppendLine("                       instanceName ⎕SQLMY 'Close'");
		helpText.AppendLine("                       instanceName ⎕SQLMY 'CommitTransaction'");
		helpText.AppendLine("char[]                ←instanceName ⎕SQLMY 'GetConnectionState'");
		helpText.AppendLine("connString            ←instanceName ⎕SQLMY 'GetConnectionString'");
		helpText.AppendLine("Int32                 ←'#'          ⎕SQLMY 'Count'");
		helpText.AppendLine("instanceName          ←'#'          ⎕SQLMY 'Create' instanceName");
		helpText.AppendLine("dateFmt               ←instanceName ⎕SQLMY 'DateFormat'");
		helpText.AppendLine("1 1⍴«DBNull»          ←'#'          ⎕SQLMY 'DBNull'");
		helpText.AppendLine("decimalSeparator      ←instanceName ⎕SQLMY 'DecimalSeparator'");
		helpText.AppendLine("                       instanceName ⎕SQLMY 'Delete'");
		helpText.AppendLine("Int32(rcdSetId)       ←instanceName ⎕SQLMY 'Exec' cmdText(not a query) [subValue1] [subValue2]...");
		helpText.AppendLine("Int32                 ←instanceName ⎕SQLMY 'ExecDeleteQuery' cmdText [subValue1] [subValue2]...");
		helpText.AppendLine("                       instanceName ⎕SQLMY 'ExecInsertQuery' tableName fieldNames data");
		helpText.AppendLine("Int32(rcdSetId)       ←instanceName ⎕SQLMY 'ExecSelectQuery' cmdText [subValue1] [subValue2]...");
		helpText.AppendLine("matrix of values      ←instanceName ⎕SQLMY 'ExecSelect&Get' cmdText [subValue1] [subValue2]...");
		helpText.AppendLine("matrix of values      ←instanceName ⎕SQLMY 'ExecStoredProc' cmdText fieldNames dataVector");
		helpText.AppendLine("matrix of values      ←instanceName ⎕SQLMY 'ExecStoredProcCmd' cmdText");
		helpText.AppendLine("matrix of values      ←instanceName ⎕SQLMY 'GetAllRecords Int32(rcdSetId)");
		helpText.AppendLine("vector of values      ←instanceName ⎕SQLMY 'GetRecord Int32(rcdSetId)");
		helpText.AppendLine("matrix of values      ←instanceName ⎕SQLMY 'GetRecords Int32(rcdSetId) Int32(nRcds)");
		helpText.AppendLine("groupSeparator        ←instanceName ⎕SQLMY 'GroupSeparator'");
		helpText.AppendLine("charVec               ←'#'          ⎕SQLMY '?'");
		helpText.AppendLine("charVec               ←'#'          ⎕SQLMY 'Help'");
		helpText.AppendLine("vector of char vectors←'#'          ⎕SQLMY 'Instances'");
		helpText.AppendLine("bool                  ←instanceName ⎕SQLMY 'InTransaction'");
		helpText.AppendLine("charVec               ←instanceName ⎕SQLMY 'New'");
		helpText.AppendLine("                       instanceName ⎕SQLMY 'Open' connString");
		helpText.AppendLine("                       instanceName ⎕SQLMY 'RegionalSettings' dateFormat decimalSeparator numberGroup");
		helpText.AppendLine("                       instanceName ⎕SQLMY 'RollbackTransaction'");
		helpText.AppendLine("charVec               ←instanceName ⎕SQLMY 'Self'");
		return Aval.MakeChars(helpText.ToString().ReplaceLineEndings("\r\n"), true);
	}
	/// <summary>
	/// Returns null for actions that yield no value, such as Open, Close or the transaction calls.
	/// sqlAction is compared to upper-case literals exactly, so any other spelling falls through to
	/// the default message. instanceName is the left argument; isSqlObject marks a call on the
	/// class object, the form the help shows with '#'.
	/// </summary>
	internal Aval QdSqlMy(Apl apl, string instanceName, string sqlAction, bool isSqlObject, Aval sqlActionArgs) {
		Aval? rc = null;
		// Passed to every guard so that its error text names this SQL flavour.
		SqlSharedMethods.SqlTypes sqlType = SqlSharedMethods.SqlTypes.SQLMY;

		switch (sqlAction) {
		case "BEGINTRANSACTION":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			dictSqlMyInstances[instanceName].BeginTransaction();
			rc = null;
			break;
		case "CLEAR":
			SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, sqlType);
			// Closing happens inside the loop and removal only afterwards through Clear. Removing
			// keys while enumerating Keys would make the enumerator throw.
			foreach (string key in dictSqlMyInstances.Keys) {
				dictSqlMyInstances[key].Close();
			}
			dictSqlMyInstances.Clear();
			rc = null;
			break;
		case "CLOSE":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			dictSqlMyInstances[instanceName].Close();
			// Close also drops the entry, exactly as Delete does. Any later action on the same
			// name fails the existence check until Create or New registers it again.
			dictSqlMyInstances.Remove(instanceName);
			rc = null;
			break;
		case "COMMITTRANSACTION":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			dictSqlMyInstances[instanceName].CommitTransaction();
			rc = null;
			break;
		case "DATEFORMAT":
			// No isSqlObject guard here, so this case depends only on the named instance being
			// registered. DECIMALSEPARATOR and GROUPSEPARATOR work the same way.
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			rc = Aval.MakeChars(dictSqlMyInstances[instanceName].dateFormat, true);
			break;
		case "DBNULL":
			// No guards at all: the DBNull marker needs no instance.
			rc = SqlSharedMethods.GetDBNull();
			break;
		case "DECIMALSEPARATOR":
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			rc = Aval.MakeChars(dictSqlMyInstances[instanceName].decimalSeparator, true);
			break;
		case "GETCONNECTIONSTATE":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			rc = Aval.MakeChars(dictSqlMyInstances[instanceName].GetConnectionState(), true);
			break;
		case "GETCONNECTIONSTRING":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			rc = Aval.MakeChars(dictSqlMyInstances[instanceName].connectionString, true);
			break;
		case "COUNT":
			SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, sqlType);
			rc = new Aval(dictSqlMyInstances.Count);
			break;
		case "CREATE":
			SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlType);
			// The right argument must hold exactly one item, the new instance name. Anything
			// longer or empty raises LengthError before the registry changes.
			if (sqlActionArgs.Shape[0] != 1) { throw new LengthError("⎕SQLMY: Right argument"); }
			instanceName = sqlActionArgs.Pick(0).GetString();
			// Create replaces an existing entry, closing its connection first. New raises
			// DomainError in the same situation.
			if (dictSqlMyInstances.ContainsKey(instanceName)) {
				dictSqlMyInstances[instanceName].Close();
				dictSqlMyInstances.Remove(instanceName);
			}
			dictSqlMyInstances.Add(instanceName, new SqlMyInstance());
			// Returns the registered name as a character value, so the caller can keep it as the
			// left argument of later calls.
			rc = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
			break;
		case "DELETE":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			dictSqlMyInstances[instanceName].Close();
			dictSqlMyInstances.Remove(instanceName);
			rc = null;
			break;
		case "EXEC":
			// No guard calls run before this. ExecActionsGetCmd gets the flags and arguments and
			// splits out the command text and substitution values. If it returns without rejecting
			// a missing name, the dictionary indexer on the next line throws KeyNotFoundException.
			// The help gives the result as a record set id.
			string? ExecCmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlObject, sqlAction, sqlType, out object[] ExecCmdValues);
			rc = new Aval(dictSqlMyInstances[instanceName].Exec(ExecCmd, ExecCmdValues));
			break;
		// The short spelling is an alias. EXECINSQUERY and EXECSELQUERY below follow the same
		// pattern.
		case "EXECDELETEQUERY" or "EXECDELQUERY":
			string? ExecDelQueryCmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlObject, sqlAction, sqlType, out object[] ExecDelQueryCmdValues);
			rc = new Aval(dictSqlMyInstances[instanceName].ExecuteDeleteQuery(ExecDelQueryCmd, ExecDelQueryCmdValues));
			break;
		case "EXECINSERTQUERY" or "EXECINSQUERY":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlType);
			// Needs a 3-item vector: table name, field names as one string, and the data, which
			// GetInsertProcDataFromAval turns into a 2-D object array.
			if (sqlActionArgs.Rank != 1) { throw new RankError("⎕SQLMY: Right argument"); }
			if (sqlActionArgs.Shape[0] != 3) { throw new LengthError("⎕SQLMY: Right argument"); }
			string InsertQueryTableName = sqlActionArgs.Pick(0).GetString();
			string InsertQueryFieldNames = sqlActionArgs.Pick(1).GetString();
			object[,] InsertQueryData = SqlSharedMethods.GetInsertProcDataFromAval(sqlActionArgs.Pick(2), sqlType);
			dictSqlMyInstances[instanceName].ExecuteInsertQuery(
				InsertQueryTableName, InsertQueryFieldNames, InsertQueryData);
			rc = null;
			break;
		case "EXECSELECTQUERY" or "EXECSELQUERY":
			string? ExecSelQueryCmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlObject, sqlAction, sqlType, out object[] ExecSelQueryCmdValues);
			rc = new Aval(dictSqlMyInstances[instanceName].ExecuteSelectQuery(ExecSelQueryCmd, ExecSelQueryCmdValues));
			break;
		// Runs the select and at once fetches every record of the new set. It saves the caller a
		// separate GetAllRecords call with the returned id.
		case "EXECSELECT&GET":
			string? SelExecRcdCmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs, instanceName, isSqlObject, sqlAction, sqlType, out object[] SelExecRcdCmdValues);
			int ExecSelQueryRcdSetId = dictSqlMyInstances[instanceName].ExecuteSelectQuery(SelExecRcdCmd, SelExecRcdCmdValues);
			rc = dictSqlMyInstances[instanceName].GetAllRecords(apl, ExecSelQueryRcdSetId);
			break;
		case "EXECSTOREDPROC":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlType);
			if (sqlActionArgs.Rank != 1) { throw new RankError("⎕SQLMY: Right argument"); }
			// Needs the procedure name, its argument names as one string and a data vector, in
			// that order. The vector becomes an object array for the call.
			if (sqlActionArgs.Shape[0] != 3) { throw new LengthError("⎕SQLMY: Right argument"); }
			string ProcName = sqlActionArgs.Pick(0).GetString();
			string ProcArgsAsString = sqlActionArgs.Pick(1).GetString();
			object[] ProcDataVector = SqlSharedMethods.GetStoredProcDataFromAval(sqlActionArgs.Pick(2), sqlType);
			rc = dictSqlMyInstances[instanceName].ExecuteStoredProcedure(ProcName, ProcArgsAsString, ProcDataVector);
			// Demote reduces the returned Aval to a simpler representation where Aval allows one.
			rc = Aval.Demote(rc);
			break;
		case "EXECSTOREDPROCCMD":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlType);
			// This case has no rank or length check; only the first item of the right argument is
			// read, as the command text.
			string ProcCmdType = sqlActionArgs.Pick(0).GetString();
			rc = dictSqlMyInstances[instanceName].ExecuteStoredProcedure(ProcCmdType);
			rc = Aval.Demote(rc);
			break;
		case "GETALLRECORDS":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlType);
			// The whole right argument is read as one integer, the record set id from an earlier
			// select.
			int rcdSetIdGA = sqlActionArgs.GetInt();
			rc = dictSqlMyInstances[instanceName].GetAllRecords(apl, rcdSetIdGA);
			break;
		case "GETRECORD":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlType);
			int recordIdGR = sqlActionArgs.GetInt();
			// The integer goes to GetRecord as the record set id, and the result is one record as
			// a vector.
			rc = dictSqlMyInstances[instanceName].GetRecord(recordIdGR);
			break;
		case "GETRECORDS" or "GETRCDS":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlType);
			// Reuses rcdSetIdGA from the GETALLRECORDS section, since all switch sections share
			// one scope. It is assigned here before use. Right argument 5 10, for example, asks
			// for up to 10 records from set 5.
			rcdSetIdGA = sqlActionArgs.Pick(0).GetInt();
			int nRcds = sqlActionArgs.Pick(1).GetInt();
			rc = dictSqlMyInstances[instanceName].GetRecords(apl, rcdSetIdGA, nRcds);
			break;
		case "GROUPSEPARATOR":
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			rc = Aval.MakeChars(dictSqlMyInstances[instanceName].groupSeparator, true);
			break;
		case "INSTANCES":
			SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, sqlType);
			// Takes a snapshot of the names in the dictionary's enumeration order before building
			// the result.
			List<string> instances = [.. dictSqlMyInstances.Keys];
			// Makes a char Aval with one slot per instance, then UnPick stores each name as a
			// nested char vector. With instances a and bc the result is a 2-item vector of the
			// vectors 'a' and 'bc'.
			rc = new Aval(DT.Char, [instances.Count]);
			for (int i = 0; i < instances.Count; i++) {
				rc.UnPick(i, Aval.MakeChars(instances[i], true));
			}
			rc = Aval.Demote(rc);
			break;
		case "INTRANSACTION":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			rc = new Aval(dictSqlMyInstances[instanceName].InTransaction);
			break;
		case "NEW":
			SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlType);
			if (sqlActionArgs.Shape[0] != 1) { throw new LengthError("⎕SQLMY: Right argument"); }
			instanceName = sqlActionArgs.Pick(0).GetString();
			// New never overwrites: a duplicate name raises DomainError and the existing
			// connection is left untouched.
			if (dictSqlMyInstances.ContainsKey(instanceName))
				{ throw new DomainError("⎕SQLMY: SqliteInstance: " + instanceName + " already exists"); }
			dictSqlMyInstances.Add(instanceName, new SqlMyInstance());
			rc = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
			break;
		case "OPEN":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlType);
			// Only the first item is used as the connection string; further items are ignored.
			string connectionString = sqlActionArgs.Pick(0).GetString();
			dictSqlMyInstances[instanceName].Open(connectionString);
			rc = null;
			break;
		case "REGIONALSETTINGS":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs, sqlType);
			// Needs three strings in this order: date format, decimal separator and group
			// separator. The instance keeps them, and DATEFORMAT, DECIMALSEPARATOR and
			// GROUPSEPARATOR return them.
			if (sqlActionArgs.Rank != 1) { throw new RankError("⎕SQLMY: Right argument"); }
			if (sqlActionArgs.Shape[0] != 3) { throw new LengthError("⎕SQLMY: Right argument"); }
			string dateFormat = sqlActionArgs.Pick(0).GetString();
			string decimalSeparator = sqlActionArgs.Pick(1).GetString();
			string groupSeparator = sqlActionArgs.Pick(2).GetString();
			dictSqlMyInstances[instanceName].RegionalSettings(dateFormat, decimalSeparator, groupSeparator);
			rc = null;
			break;
		case "ROLLBACKTRANSACTION":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, sqlType);
			dictSqlMyInstances[instanceName].RollbackTransaction();
			rc = null;
			break;
		case "SELF":
			SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, sqlType);
			// Gives an empty char vector instead of an error when the name is not registered. That
			// lets a caller test whether an instance exists.
			string SelfName = dictSqlMyInstances.ContainsKey(instanceName) ? instanceName : "";
			rc = Aval.MakeChars(SelfName, true);
			break;
		default:
			// An unknown action does not throw. The caller gets this message back as an ordinary
			// char result.
			rc = Aval.MakeChars("⎕SQLMY action name: " + sqlAction + " not recognized", true);
			break;
		}
		return rc;
	}
#endregion
}

}
