/*
 * Routes APL ⎕SQL calls to named SqlInstance objects that live in one static dictionary, so every
 * SqlObject sees the same set of instances. QdSql is the single entry point: it matches the action
 * name, runs the guard checks from SqlSharedMethods, unpacks the right argument, and then either
 * changes the dictionary (create, new, close, delete, clear) or forwards the work to the chosen
 * SqlInstance. An instance must be made with Create or New before Open, transactions, queries or
 * record fetches will pass the existence check. GetSqlDocSummary returns the help text that lists
 * these actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AlbeTix;
using BrideTo;
using BrideTo.Core;
using BrideTo.Data;

using System.Text;
using AlbeTix.SqlTools;

namespace AlbeTix.SqlTools.Sql
{
  public class SqlObject
  {
    /// <summary>
    /// Registry of live instances, keyed by the name given to Create or New and compared with the
    /// default, case-sensitive string comparer. Because it is static, instances made through one
    /// SqlObject can be reached through any other.
    /// </summary>
    public static Dictionary<string, SqlInstance> dictSqlInstances = new Dictionary<string, SqlInstance>();

    public SqlObject()
    {
    }

    public string SqlSelf { get; set; } = string.Empty;

    /// <summary>
    /// Builds the ⎕SQL help screen as one APL character value. Rows marked '#' are the actions that
    /// QdSql guards with ExceptionIfIsNotSqlObject; rows marked [instanceName] are the ones tied to
    /// an instance.
    /// </summary>
    public Aval GetSqlDocSummary()
    {
      StringBuilder sb = new StringBuilder();

      sb.AppendLine("⎕SQL Summary Documentation");

      sb.AppendLine("                       [instanceName] ⎕SQL 'BeginTransaction'");
      sb.AppendLine("                       '#'            ⎕SQL 'Clear'");
      sb.AppendLine("                       [instanceName] ⎕SQL 'Close'");
      sb.AppendLine("                       [instanceName] ⎕SQL 'CommitTransaction'");
      sb.AppendLine("char[]                ←insta[instanceName]nceName ⎕SQL 'GetConnectionState'");
      sb.AppendLine("connString            ←[instanceName] ⎕SQL 'GetConnectionString'");
      sb.AppendLine("Int32                 ←'#'            ⎕SQL 'Count'");
      sb.AppendLine("instanceName          ←'#'            ⎕SQL 'Create' instanceName");
      sb.AppendLine("dateFmt               ←[instanceName] ⎕SQL 'DateFormat'");
      sb.AppendLine("1 1⍴«DBNull»          ←'#'            ⎕SQL 'DBNull'");
      sb.AppendLine("decimalSeparator      ←[instanceName] ⎕SQL 'DecimalSeparator'");
      sb.AppendLine("                       [instanceName] ⎕SQL 'Delete'");
      sb.AppendLine("Int32(rcdSetId)       ←[instanceName] ⎕SQL 'Exec' cmdText [subValue1] [subValue2] ...");
      sb.AppendLine("Int32                 ←[instanceName] ⎕SQL 'ExecDelete' cmdText [subValue1] [subValue2] ...");
      sb.AppendLine("                       [instanceName] ⎕SQL 'ExecInsert' tableName fieldNames data");
      sb.AppendLine("Int32(rcdSetId)       ←[instanceName] ⎕SQL 'ExecSelect' cmdText [subValue1] [subValue2] ...");
      sb.AppendLine("matrix of values      ←[instanceName] ⎕SQL 'ExecSelect&Get' cmdText [subValue1] [subValue2] ...");
      sb.AppendLine("matrix of values      ←[instanceName] ⎕SQL 'ExecStoredProc' cmdText fieldNames dataVector");
      sb.AppendLine("matrix of values      ←[instanceName] ⎕SQL 'ExecStoredProcCmd' cmdText");
      sb.AppendLine("matrix of values      ←[instanceName] ⎕SQL 'GetAllRecords Int32(rcdSetId)");
      sb.AppendLine("vector of values      ←[instanceName] ⎕SQL 'GetRecord Int32(rcdSetId)");
      sb.AppendLine("matrix of values      ←[instanceName] ⎕SQL 'GetRecords Int32(rcdSetId) Int32(nRcds)");
      sb.AppendLine("groupSeparator        ←[instanceName] ⎕SQL 'GroupSeparator'");
      sb.AppendLine("charVec               ←'#'            ⎕SQL '?'");
      sb.AppendLine("charVec               ←'#'            ⎕SQL 'Help'");
      sb.AppendLine("vector of char vectors←'#'            ⎕SQL 'Instances'");
      sb.AppendLine("bool                  ←[instanceName] ⎕SQL 'InTransaction'");
      sb.AppendLine("charVec               ←[instanceName] ⎕SQL 'New'");
      sb.AppendLine("                       [instanceName] ⎕SQL 'Open' connString");
      sb.AppendLine("                       [instanceName] ⎕SQL 'RegionalSettings' dateFormat decimalSeparator numberGroup");
      sb.AppendLine("                       [instanceName] ⎕SQL 'RollbackTransaction'");
      sb.AppendLine("charVec               ←[instanceName] ⎕SQL 'Self'");

      // AppendLine ends each row with the platform newline, so the text is normalised to CRLF here
      // and looks the same on every host.
      return Aval.MakeChars(sb.ToString().ReplaceLineEndings("\r\n"), true);
    }

    /// <summary>
    /// Runs one ⎕SQL action and returns its APL result, or null for actions that only have side
    /// effects. The cases match only the upper-case spellings, and several accept a short alias
    /// such as GETRCD. isSqlObject tells apart calls made on the '#' object from calls made on an
    /// instance, and each case checks it against the shape it expects. instanceName is the left
    /// argument, except in CREATE and NEW, which take the name from sqlActionArgs instead.
    /// </summary>
    internal Aval QdSql(Apl apl, string instanceName, 
                        string sqlAction, 
                        bool isSqlObject,
                        Aval? sqlActionArgs)
    {
      Aval ? aplArray = null;
      switch (sqlAction)
      {
        case "BEGINTRANSACTION":
          {
            // Checks on the instance come before the dictionary lookup, so an unknown name fails
            // in SqlSharedMethods and not with a KeyNotFoundException from the indexer.
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            dictSqlInstances[instanceName].BeginTransaction();
            aplArray = null;
            break;
          }

        case "CLEAR":
          {
            SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            // Closes every instance before the dictionary is emptied, so no connection is left
            // open with nothing holding a reference to it.
            foreach (string key in dictSqlInstances.Keys)
            {
              dictSqlInstances[key].Close();
            }
            dictSqlInstances.Clear();
            aplArray = null;
            break;
          }

        case "CLOSE":
          {
            // CLOSE and DELETE take exactly the same steps: the instance is closed and its name is
            // freed. After either one, the name has to be made again before it can be used.
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            dictSqlInstances[instanceName].Close();
            dictSqlInstances.Remove(instanceName);
            aplArray = null;
            break;
          }

        case "COMMITTRANSACTION":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            dictSqlInstances[instanceName].CommitTransaction();
            aplArray = null;
            break;
          }

        case "DATEFORMAT":
          {
            // The three regional-setting getters check only that the instance exists and skip the
            // isSqlObject check that most other instance actions make.
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            aplArray = Aval.MakeChars(dictSqlInstances[instanceName].dateFormat, true); 
            break;
          }

        case "DBNULL":
          {
            // Needs no instance and no arguments. The help text describes the result as a 1 1
            // matrix holding DBNull.
            aplArray = SqlSharedMethods.GetDBNull();
            break;
          }

        case "DECIMALSEPARATOR":
          {
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            aplArray = Aval.MakeChars(dictSqlInstances[instanceName].decimalSeparator, true); 
            break;
          }

        case "GROUPSEPARATOR":
          {
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            aplArray = Aval.MakeChars(dictSqlInstances[instanceName].groupSeparator, true); 
            break;
          }

        case "GETCONNECTIONSTATE":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            aplArray = Aval.MakeChars(dictSqlInstances[instanceName].GetConnectionState(), true); 
            break;
          }

        case "GETCONNECTIONSTRING":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            aplArray = Aval.MakeChars(dictSqlInstances[instanceName].connectionString, true); 
            break;
          }

        case "COUNT":
          {
            SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            // Counts registered instances whether or not they are open, because Create and New add
            // entries before any connection exists.
            aplArray = new Aval(dictSqlInstances.Count);
            break;
          }

        case "CREATE":
          {
            SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs!, SqlSharedMethods.SqlTypes.SQL);
            // The right argument must hold exactly one item, and that item is the new instance
            // name.
            if (sqlActionArgs!.Shape[0] != 1)
            {
              throw new LengthError("⎕SQL: Right argument");
            }
            instanceName = sqlActionArgs.Pick(0).GetString();
            // Unlike NEW, CREATE replaces an existing instance of the same name. The old one is
            // closed first, so re-running a script that creates 'db1' drops its previous
            // connection and any open work with it.
            if (dictSqlInstances.ContainsKey(instanceName))
            {
              dictSqlInstances[instanceName].Close();
              dictSqlInstances.Remove(instanceName);
            }
            dictSqlInstances.Add(instanceName, new SqlInstance());

            // The name is sent back as character data so the caller can keep it and use it as the
            // left argument of later calls.
            aplArray = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
            break;
          }

        case "DELETE":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            dictSqlInstances[instanceName].Close();
            dictSqlInstances.Remove(instanceName);
            aplArray = null;
            break;
          }

        case "EXEC":
          {
            // ExecActionsGetCmd handles the checks and splits the right argument into the command
            // text and the substitution values that Exec receives. Its result is wrapped as an APL
            // integer, which the help text calls a record-set id.
            string cmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs!, instanceName, isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL, out object[] subValues);
            aplArray = new Aval(dictSqlInstances[instanceName].Exec(cmd, subValues));
            break;
          }

        case "EXECDELETE":
        case "EXECDELETEQUERY":
          {
            string cmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs!, instanceName, isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL, out object[] subValues);
            // Runs the delete statement and returns its integer result. The help text lists this
            // result only as Int32.
            aplArray = new Aval(dictSqlInstances[instanceName].ExecuteDeleteQuery(cmd, subValues));
            break;
          }

        case "EXECINSERT":
        case "EXECINSERTQUERY":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs!, SqlSharedMethods.SqlTypes.SQL);
            // The right argument must be a three-item vector: table name, then the column text
            // passed through unchanged, then the data. A rank-2 argument fails here with a
            // RankError before the length is checked.
            if (sqlActionArgs!.Rank != 1)
            {
              throw new RankError("⎕SQL: Right argument");
            }

            if (sqlActionArgs!.Shape[0] != 3)
            {
              throw new LengthError("⎕SQL: Right argument");
            }

            string tableName = sqlActionArgs!.Pick(0).GetString();

            string colNamesAndTypes = sqlActionArgs!.Pick(1).GetString();

            // Turns the APL data into a row-by-column object grid for ExecuteInsertQuery. Nothing
            // is returned to APL afterwards.
            object[,] rcds = SqlSharedMethods.GetInsertProcDataFromAval(sqlActionArgs!.Pick(2), SqlSharedMethods.SqlTypes.SQL);

            dictSqlInstances[instanceName].ExecuteInsertQuery(tableName, colNamesAndTypes, rcds);
            aplArray = null;
            break;
          }

        case "EXECSELECT":
        case "EXECSELECTQUERY":
          {
            string cmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs!, instanceName, isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL, out object[] subValues);
            // Returns only the record-set id. The rows are read later with GetRecord, GetRecords
            // or GetAllRecords, passing that id.
            aplArray = new Aval(dictSqlInstances[instanceName].ExecuteSelectQuery(cmd, subValues));
            break;
          }

        case "EXECSELECT&GET":
          {
            string cmd = SqlSharedMethods.ExecActionsGetCmd(sqlActionArgs!, instanceName, isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL, out object[] subValues);

            // Joins the two steps of ExecSelect and GetAllRecords into one call, so the id never
            // reaches the caller and the whole result matrix comes back at once.
            int rcdSetId = dictSqlInstances[instanceName].ExecuteSelectQuery(cmd, subValues);
            aplArray = dictSqlInstances[instanceName].GetAllRecords(apl, rcdSetId);
            break;
          }

        case "EXECSTOREDPROC":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs!, SqlSharedMethods.SqlTypes.SQL);
            // Takes the same three-item shape as EXECINSERT, but the data part becomes a flat
            // object vector of procedure argument values, not a grid.
            if (sqlActionArgs!.Rank != 1)
            {
              throw new RankError("⎕SQL: Right argument");
            }

            if (sqlActionArgs!.Shape[0] != 3)
            {
              throw new LengthError("⎕SQL: Right argument");
            }

            string storedProcName = sqlActionArgs!.Pick(0).GetString();

            string spFieldNames = sqlActionArgs!.Pick(1).GetString();

            object[] spData = SqlSharedMethods.GetStoredProcDataFromAval(
              sqlActionArgs!.Pick(2), SqlSharedMethods.SqlTypes.SQL);

            aplArray =
              dictSqlInstances[instanceName].ExecuteStoredProcedure(storedProcName, spFieldNames, spData);
            // The procedure result is demoted here, and the shared IpDemote at the end is applied
            // to it again.
            aplArray = Aval.Demote(aplArray);
            break;
          }

        case "EXECSTOREDPROCCMD":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs!, SqlSharedMethods.SqlTypes.SQL);

            // Only the first item of the right argument is read, as the full command text. Any
            // further items are ignored.
            string cmd = sqlActionArgs!.Pick(0).GetString();

            aplArray = dictSqlInstances[instanceName].ExecuteStoredProcedure(cmd);
            aplArray = Aval.Demote(aplArray);
            break;
          }

        case "GETALLRCDS":
        case "GETALLRECORDS":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs!, SqlSharedMethods.SqlTypes.SQL);

            // The whole right argument is read as one integer id, so it must be a simple scalar or
            // a one-item value.
            int rcdSetId = sqlActionArgs!.GetInt();

            aplArray = dictSqlInstances[instanceName].GetAllRecords( apl, rcdSetId);

            break;
          }

        case "GETRCD":
        case "GETRECORD":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs!, SqlSharedMethods.SqlTypes.SQL);

            int rcdId = sqlActionArgs!.GetInt();

            // Unlike GetAllRecords and GetRecords, GetRecord is not given the Apl context. The
            // help text says it returns a single vector, not a matrix.
            aplArray = dictSqlInstances[instanceName].GetRecord(rcdId);

            break;
          }

        case "GETRECORDS":
        case "GETRCDS":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs!, SqlSharedMethods.SqlTypes.SQL);

            // The first item is the record-set id and the second is how many records to fetch.
            // Unlike EXECINSERT, this case checks neither rank nor length first.
            int rcdId = sqlActionArgs!.Pick(0).GetInt();

            int numRcds = sqlActionArgs!.Pick(1).GetInt();

            aplArray = dictSqlInstances[instanceName].GetRecords(apl, rcdId, numRcds);

            break;
          }

        case "INSTANCES":
          {
            SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);

            // The names are copied to a list so they can be read by position while the result is
            // filled in.
            List<string> instanceNames = dictSqlInstances.Keys.ToList();

            // Makes a vector with one slot for each instance and fills slot i with the i-th name
            // as characters. With no instances, the result has length 0.
            aplArray = new Aval(DT.Char, [instanceNames.Count]);
            for (int i = 0; i < instanceNames.Count; i++)
            {
              aplArray.UnPick(i, Aval.MakeChars(instanceNames[i], true));
            }
            aplArray = Aval.Demote(aplArray);
            break;
          }

        case "INTRANSACTION":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            // Reports the instance's transaction flag as a boolean that the caller can test before
            // calling Commit or Rollback.
            aplArray = new Aval(dictSqlInstances[instanceName].InTransaction);
            break;
          }

        case "NEW":
          {
            SqlSharedMethods.ExceptionIfIsNotSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs!, SqlSharedMethods.SqlTypes.SQL);
            if (sqlActionArgs!.Shape[0] != 1)
            {
              throw new LengthError("⎕SQL: Right argument");
            }
            instanceName = sqlActionArgs.Pick(0).GetString();
            // NEW refuses an existing name with a DomainError and leaves that instance alone.
            // CREATE is the way to replace one.
            if (dictSqlInstances.ContainsKey(instanceName))
            {
              throw new DomainError($"⎕SQL: SqliteInstance: {instanceName} already exists");
            }
            else
            {
              dictSqlInstances.Add(instanceName, new SqlInstance());
            }
            aplArray = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
            break;
          }

        case "OPEN":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs!, SqlSharedMethods.SqlTypes.SQL);
            // Only the first item is used, as the connection string, and it is passed to the
            // existing instance. Open does not create an instance itself.
            string connectionString = sqlActionArgs!.Pick(0).GetString();
            dictSqlInstances[instanceName].Open(connectionString);
            aplArray = null;
            break;
          }

        case "REGIONALSETTINGS":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlActionArgsIsNull(sqlActionArgs!, SqlSharedMethods.SqlTypes.SQL);
            if (sqlActionArgs!.Rank != 1)
            {
              throw new RankError("⎕SQL: Right argument");
            }

            // Exactly three strings are needed, in this order: date format, decimal separator,
            // group separator. The same three values are what the DateFormat, DecimalSeparator and
            // GroupSeparator actions later read back.
            if (sqlActionArgs!.Shape[0] != 3)
            {
              throw new LengthError("⎕SQL: Right argument");
            }
            string dateFormat = sqlActionArgs.Pick(0).GetString();
            string decimalSeparator = sqlActionArgs.Pick(1).GetString();
            string groupSeparator = sqlActionArgs.Pick(2).GetString();
            dictSqlInstances[instanceName].RegionalSettings(dateFormat, decimalSeparator, groupSeparator);
            aplArray = null;
            break;
          }

        case "ROLLBACKTRANSACTION":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            SqlSharedMethods.ExceptionIfSqlInstanceDoesNotExist(instanceName, SqlSharedMethods.SqlTypes.SQL);
            dictSqlInstances[instanceName].RollbackTransaction();
            aplArray = null;
            break;
          }

        case "SELF":
          {
            SqlSharedMethods.ExceptionIfIsSqlObject(isSqlObject, sqlAction, SqlSharedMethods.SqlTypes.SQL);
            // SELF does not fail for an unknown name. It returns an empty character vector, so a
            // caller can test whether a name is registered without trapping an error.
            aplArray = (dictSqlInstances.ContainsKey(instanceName))
            ? Aval.MakeChars(instanceName, true)
            : Aval.MakeChars("", true);
            break;
          }

        default:
          {
            // An unknown action does not raise an error. It returns a text message as its result,
            // so the caller gets a character vector instead of a signal.
            aplArray = Aval.MakeChars($"⎕SQL action name: {sqlAction} not recognized", true);
            break;
          }
      }

      // Actions with no result leave aplArray null, so IpDemote is applied only to real results,
      // and null is then returned to the caller as it is.
      if (aplArray is not null) aplArray.IpDemote();

      return aplArray!;
    }
  }
}
