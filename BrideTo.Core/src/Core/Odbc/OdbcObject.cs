/*
 * Routes each ⎕ODBC action from the APL interpreter to a named OdbcInstance held in a static
 * dictionary, and converts values between APL arrays (Aval) and .NET objects in both directions.
 * QdOdbc first checks whether the action was called on the ⎕ODBC object itself or on an instance,
 * and whether that instance exists. It then unpacks the right argument, calls the matching
 * OdbcInstance method and wraps the result as an Aval. OdbcSharedMethods holds the static guards,
 * the Aval-to-.NET and .NET-to-Aval converters used for parameters, inserts, stored procedures and
 * schema tables, and a map from ODBC SQL type codes to OdbcType. An instance must be added with
 * Create or New before any instance action names it. ExecSelect hands back a record-set id that
 * GetRecd, GetRecords and GetAllRecds take as their argument.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text;
using System.Data.Odbc;      // for OdbcType
using System.Data;

using AlbeTix.Common;
using BrideTo.Data;            // constants like DT_BOOL, etc.
using BrideTo.Base;           // utility methods
using static BrideTo.Data.DT;
using static BrideTo.Data.MC;
using Aval = BrideTo.Data.Aval;
#endregion


namespace BrideTo.Core.Odbc
{
    /// <summary>
    /// Stateless apart from the static instance dictionary, so every OdbcObject sees and changes
    /// the same set of named connections.
    /// </summary>
    public class OdbcObject
    {

        public string OdbcSelf {get; set;} = string.Empty;
        /// <summary>
        /// Maps instance name to its connection wrapper, using the default string comparer, so
        /// names are case-sensitive. It is static and is also read by
        /// OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist, so adding or removing a key here
        /// changes which names pass that guard everywhere.
        /// </summary>
        public static Dictionary<string, OdbcInstance> dictOdbcInstances = new Dictionary<string, OdbcInstance>();


        public OdbcObject()
        {
        }



        /// <summary>
        /// Returns the one-line-per-action usage text shown by the Help and '?' actions. In each
        /// line, the column before ⎕ODBC shows whether the action runs on the object ('#') or on an
        /// instance.
        /// </summary>
        public Aval GetOdbcDocSummary()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("⎕ODBC Summary Documentation");
            sb.AppendLine("                       [instanceName] ⎕ODBC 'BeginTransaction'");
            sb.AppendLine("                       '#'            ⎕ODBC 'Clear'");
            sb.AppendLine("                       [instanceName] ⎕ODBC 'Close'");
            sb.AppendLine("                       [instanceName] ⎕ODBC 'CommitTran'");
            sb.AppendLine("Int32                 ←'#'            ⎕ODBC 'Count'");
            sb.AppendLine("instanceName          ←'#'            ⎕ODBC 'Create' instanceName");
            sb.AppendLine("dateFmt               ←[instanceName] ⎕ODBC 'DateFormat'");
            sb.AppendLine("1 1⍴«DBNull»          ←'#'            ⎕ODBC 'DBNull'");
            sb.AppendLine("decimalSeparator      ←[instanceName] ⎕ODBC 'DecimalSeparator'");
            sb.AppendLine("                       [instanceName] ⎕ODBC 'Delete'");
            sb.AppendLine("Int32(rcdSetId)       ←[instanceName] ⎕ODBC 'Exec' cmdText [subValue1] [subValue2]...");
            sb.AppendLine("Int32                 ←[instanceName] ⎕ODBC 'ExecDelete' cmdText [subValue1] [subValue2]...");
            sb.AppendLine("                       [instanceName] ⎕ODBC 'ExecInsert' tableName fieldNames data");
            sb.AppendLine("Int32(rcdSetId)       ←[instanceName] ⎕ODBC 'ExecSelect' cmdText [subValue1] [subValue2]...");
            sb.AppendLine("matrix of values      ←[instanceName] ⎕ODBC 'ExecSelect&Get' cmdText [subValue1] [subValue2]...");
            sb.AppendLine("matrix of values      ←[instanceName] ⎕ODBC 'ExecStoredProc' cmdText fieldNames dataVector");
            sb.AppendLine("matrix of values      ←[instanceName] ⎕ODBC 'GetAllRecds Int32(rcdSetId)");
            sb.AppendLine("char[]                ←[instanceName] ⎕ODBC 'GetConnectionState'");
            sb.AppendLine("connString            ←[instanceName] ⎕ODBC 'GetConnectionString'");
            sb.AppendLine("vector of values      ←[instanceName] ⎕ODBC 'GetRecd Int32(rcdSetId)");
            sb.AppendLine("matrix of values      ←[instanceName] ⎕ODBC 'GetRecords Int32(rcdSetId) Int32(nRcds)");
            sb.AppendLine("colNames collInfo)    ←[instanceName] ⎕ODBC 'GetSchema' 'metaDataCollectionName'");
            sb.AppendLine("groupSeparator        ←[instanceName] ⎕ODBC 'GroupSeparator'");
            sb.AppendLine("charVec               ←'#'            ⎕ODBC '?'");
            sb.AppendLine("charVec               ←'#'            ⎕ODBC 'Help'");
            sb.AppendLine("vector of char vectors←'#'            ⎕ODBC 'Instances'");
            sb.AppendLine("bool                  ←[instanceName] ⎕ODBC 'InTran'");
            sb.AppendLine("charVec               ←'#'            ⎕ODBC 'New' instanceName");
            sb.AppendLine("                       [instanceName] ⎕ODBC 'Open' connString");
            sb.AppendLine("                       [instanceName] ⎕ODBC 'RegionalSettings' dateFormat decimalSeparator numberGroup");
            sb.AppendLine("                       [instanceName] ⎕ODBC 'RollbackTran'");
            sb.AppendLine("charVec               ←[instanceName] ⎕ODBC 'Self'");
            // ReplaceLineEndings makes every line end in CR LF, whatever AppendLine's platform
            // newline is.
            Aval retAval = Aval.MakeChars(sb.ToString().ReplaceLineEndings("\r\n"), true);
            return retAval;
        }

        /// <summary>
        /// Dispatches one action. isOdbcObject is true when the call is made on the ⎕ODBC object
        /// rather than on a named instance. odbcActionArgs is the right argument and may be null
        /// when none was given. Case labels are upper-case, so the action name must already arrive
        /// upper-cased. Actions with no result return null, and any other result is demoted in
        /// place before returning.
        /// </summary>
        internal Aval QdOdbc(Apl apl, string instanceName, string odbcAction, bool isOdbcObject, Aval? odbcActionArgs)
        {

            Aval? retAval = null;



            switch (odbcAction)
            {
                // Instance-only action: the first guard rejects a call on the object, and the
                // second rejects a name that is not in the dictionary.
                case "BEGINTRANSACTION":
                case "BEGINTRAN":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);

                    dictOdbcInstances[instanceName].BeginTransaction();
                    retAval = null;
                    break;



                // Object-only action. Every instance is closed before the dictionary is emptied,
                // and the dictionary is not changed while its keys are being enumerated.
                case "CLEAR":

                    OdbcSharedMethods.ExceptionIfIsNotOdbcObject(isOdbcObject, odbcAction);

                    foreach (string key in dictOdbcInstances.Keys)
                    {
                        dictOdbcInstances[key].Close();
                    }
                    dictOdbcInstances.Clear();
                    retAval = null;
                    break;


                // Closes the connection and then drops the name. Later instance actions on this
                // name raise DomainError until it is created again.
                case "CLOSE":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);

                    dictOdbcInstances[instanceName].Close();
                    dictOdbcInstances.Remove(instanceName);
                    retAval = null;
                    break;



                case "COMMITTRANSACTION":
                case "COMMITTRAN":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);

                    dictOdbcInstances[instanceName].CommitTransaction();
                    retAval = null;
                    break;



                // Object-only: reports how many names are registered, for example 2 after creating
                // 'a' and 'b'.
                case "COUNT":

                    OdbcSharedMethods.ExceptionIfIsNotOdbcObject(isOdbcObject, odbcAction);


                    retAval = new Aval(dictOdbcInstances.Count);
                    break;




                // Unlike NEW, an existing instance of the same name is closed and replaced rather
                // than rejected. The right argument must have exactly one item, and that item is
                // the name.
                case "CREATE":

                    OdbcSharedMethods.ExceptionIfIsNotOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);


                    // Only the first axis is checked, so a one-item argument of any rank reaches
                    // Pick(0).
                    if (odbcActionArgs.Shape[0] != 1) { throw new LengthError("⎕ODBC: Right argument"); }

                    instanceName = odbcActionArgs.Pick(0).GetString();
                    if (dictOdbcInstances.ContainsKey(instanceName))
                    {
                        dictOdbcInstances[instanceName].Close();
                        dictOdbcInstances.Remove(instanceName);
                    }
                    dictOdbcInstances.Add(instanceName, new OdbcInstance());

                    // Returns the name as a character value, so the caller can keep it and pass it
                    // as the instance name in later calls.
                    retAval = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
                    break;




                // No object-or-instance guard here, only the existence check. When called on the
                // object, the call succeeds only if instanceName happens to be a registered key.
                case "DATEFORMAT":

                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);


                    retAval = Aval.MakeChars(dictOdbcInstances[instanceName].dateFormat, true);
                    break;

                // Needs no instance or argument. It returns the marker value that
                // GetDataEltFromAval turns into DBNull.Value when it is passed as data.
                case "DBNULL":


                    retAval = OdbcSharedMethods.GetDBNull();
                    break;




                case "DECIMALSEPARATOR":

                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);


                    retAval = Aval.MakeChars(dictOdbcInstances[instanceName].decimalSeparator, true);
                    break;



                // Behaves the same as CLOSE.
                case "DELETE":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);


                    dictOdbcInstances[instanceName].Close();
                    dictOdbcInstances.Remove(instanceName);
                    retAval = null;
                    break;




                // ExecActionsGetCmd runs the instance guards and builds the command and its
                // parameter values. The integer returned by Exec is wrapped as the result.
                case "EXEC":


                    string execSql = ExecActionsGetCmd(odbcActionArgs, instanceName, isOdbcObject, odbcAction, out object[] execSqlValues);

                    retAval = new Aval(dictOdbcInstances[instanceName].Exec(execSql, execSqlValues));
                    break;




                // Returns the integer from ExecuteDeleteQuery, shown in the help text as the
                // affected-row count.
                case "EXECDELETEQUERY":
                case "EXECDELETE":


                    string delSql = ExecActionsGetCmd(odbcActionArgs, instanceName, isOdbcObject, odbcAction, out object[] delSqlValues);

                    int rowsDeleted = dictOdbcInstances[instanceName].ExecuteDeleteQuery(delSql, delSqlValues);
                    retAval = new Aval(rowsDeleted);
                    break;




                // The right argument must be a three-item vector: table name, field names as one
                // string, and the data. The data may be a scalar, a vector (one row) or a matrix
                // (many rows).
                case "EXECINSERTQUERY":
                case "EXECINSERT":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);

                    if (odbcActionArgs.Rank != 1) { throw new RankError("⎕ODBC: Right argument"); }
                    if (odbcActionArgs.Shape[0] != 3) { throw new LengthError("⎕ODBC: Right argument"); }

                    string insTableName = odbcActionArgs.Pick(0).GetString();
                    string insFieldNames = odbcActionArgs.Pick(1).GetString();
                    object[,] insData = OdbcSharedMethods.GetInsertProcDataFromAval(odbcActionArgs.Pick(2));


                    dictOdbcInstances[instanceName].ExecuteInsertQuery(insTableName, insFieldNames, insData);
                    retAval = null;
                    break;




                // The returned id names the record set that the GetRecd, GetRecords and
                // GetAllRecds actions read from.
                case "EXECSELECTQUERY":
                case "EXECSELECT":

                    string selSql = ExecActionsGetCmd(odbcActionArgs, instanceName, isOdbcObject, odbcAction, out object[] selSqlValues);

                    int rcdSetId = dictOdbcInstances[instanceName].ExecuteSelectQuery(selSql, selSqlValues);
                    retAval = new Aval(rcdSetId);
                    break;



                // Runs the select and immediately reads every record of the new record set. The
                // caller gets the matrix instead of the id.
                case "EXECSELECT&GET":

                    string selAndGetSql = ExecActionsGetCmd(odbcActionArgs, instanceName, isOdbcObject, odbcAction, out object[] selAndGetSqlValues);

                    int rcdSetAndGetId = dictOdbcInstances[instanceName].ExecuteSelectQuery(selAndGetSql, selAndGetSqlValues);
                    retAval = dictOdbcInstances[instanceName].GetAllRecords(apl, rcdSetAndGetId);
                    break;





                // The right argument is a two-item vector of command text and a rank-2 matrix
                // whose rows each have exactly five cells. Every cell is converted by
                // GetDataEltFromAval, so each cell must be a simple scalar, a text vector or the
                // DBNull marker.
                case "EXECSTOREDPROC":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);


                    if (odbcActionArgs.Rank != 1) { throw new RankError("⎕ODBC: Right argument"); }
                    if (odbcActionArgs.Shape[0] != 2) { throw new LengthError("⎕ODBC: Right argument"); }

                    string cmdText = odbcActionArgs.Pick(0).GetString();
                    Aval procData = odbcActionArgs.Pick(1);

                    if (procData.Rank != 2) { throw new RankError("⎕ODBC: procData"); }
                    if (procData.Shape[1] != 5) { throw new LengthError("⎕ODBC: procData"); }

                    object[,] dataVector = new object[procData.Shape[0], procData.Shape[1]];
                    for (int row = 0; row < procData.Shape[0]; row++)
                    {
                        for (int col = 0; col < procData.Shape[1]; col++)
                        {

                            // Row-major ravel index. With five columns, row 2 col 3 is item 3 +
                            // 2×5 = 13.
                            Aval memberProcDataAval = procData.Pick(col + (row * procData.Shape[1]));
                            // The row and column go into the error text, so a bad cell is reported
                            // by its position.
                            object memberProcData = OdbcSharedMethods.GetDataEltFromAval(memberProcDataAval, $"⎕ODBC: procData: Row: {row} Col: {col}");
                            dataVector[row, col] = memberProcData;

                        }
                    }

                    retAval = dictOdbcInstances[instanceName].ExecuteStoredProcedure(cmdText, dataVector);
                    // The procedure's result is demoted here and again by IpDemote after the
                    // switch.
                    retAval = Aval.Demote(retAval);

                    break;




                // The right argument is read directly as one integer, the record-set id from
                // ExecSelect.
                case "GETALLRECORDS":
                case "GETALLRCDS":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);


                    int rcdSetIdAll = odbcActionArgs.GetInt();



                    retAval = dictOdbcInstances[instanceName].GetAllRecords(apl, rcdSetIdAll);
                    break;




                // Returns the state text from the instance as a character vector.
                case "GETCONNECTIONSTATE":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);


                    retAval = Aval.MakeChars(dictOdbcInstances[instanceName].GetConnectionState(), true);
                    break;



                // Returns the connection string stored on the instance, as a character vector.
                case "GETCONNECTIONSTRING":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);


                    retAval = Aval.MakeChars(dictOdbcInstances[instanceName].connectionString, true);
                    break;







                // Reads a single record by record-set id. Unlike GETRECORDS, it does not pass the
                // interpreter to the instance.
                case "GETRECORD":
                case "GETRCD":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);


                    int rcdSetIdRecords = odbcActionArgs.GetInt();
                    retAval = dictOdbcInstances[instanceName].GetRecord(rcdSetIdRecords);
                    break;





                // Item 0 is the record-set id and item 1 is how many records to read.
                case "GETRECORDS":
                case "GETRCDS":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);


                    int rcdSetIdRecords2 = odbcActionArgs.Pick(0).GetInt();
                    int nRcds = odbcActionArgs.Pick(1).GetInt();
                    retAval = dictOdbcInstances[instanceName].GetRecords(apl, rcdSetIdRecords2, nRcds);
                    break;




                // Item 0 names the metadata collection, and the instance builds the resulting
                // Aval.
                case "GETSCHEMA":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);


                    string metaDataCollectionName = odbcActionArgs.Pick(0).GetString();


                    retAval = dictOdbcInstances[instanceName].GetSchema(metaDataCollectionName);
                    break;




                // Like DATEFORMAT, this only checks that the name exists.
                case "GROUPSEPARATOR":

                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);


                    retAval = Aval.MakeChars(dictOdbcInstances[instanceName].groupSeparator, true);
                    break;




                // Object-only. It builds a nested vector with one character vector per name, in
                // the dictionary's enumeration order. With no instances it is an empty nested
                // vector before demotion.
                case "INSTANCES":

                    OdbcSharedMethods.ExceptionIfIsNotOdbcObject(isOdbcObject, odbcAction);


                    List<string> instanceKeys = dictOdbcInstances.Keys.ToList();
                    retAval = new Aval(DT_NESTED, instanceKeys.Count);
                    for (int row = 0; row < instanceKeys.Count; row++)
                    {
                        retAval.UnPick(row, Aval.MakeChars(instanceKeys[row], true));
                    }
                    retAval = Aval.Demote(retAval);
                    break;



                // Returns the instance's InTransaction flag as a boolean scalar.
                case "INTRANSACTION":
                case "INTRAN":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);


                    retAval = new Aval(dictOdbcInstances[instanceName].InTransaction);
                    break;




                // Same as CREATE, except that an existing name raises DomainError and the existing
                // instance is left open and untouched.
                case "NEW":

                    OdbcSharedMethods.ExceptionIfIsNotOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);


                    if (odbcActionArgs.Shape[0] != 1) { throw new LengthError("⎕ODBC: Right argument"); }

                    instanceName = odbcActionArgs.Pick(0).GetString();
                    if (dictOdbcInstances.ContainsKey(instanceName))
                    {
                        throw new DomainError("⎕ODBC: OdbciteInstance: " + instanceName + " already exists");
                    }
                    dictOdbcInstances.Add(instanceName, new OdbcInstance());

                    retAval = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
                    break;




                // Passes the first item of the right argument to the instance's Open as its
                // connection string.
                case "OPEN":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);

                    string connectionString = odbcActionArgs.Pick(0).GetString();
                    dictOdbcInstances[instanceName].Open(connectionString);
                    retAval = null;
                    break;




                // The right argument must be exactly three items in order: date format, decimal
                // separator and group separator. These are the values the DATEFORMAT,
                // DECIMALSEPARATOR and GROUPSEPARATOR actions read back.
                case "REGIONALSETTINGS":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);


                    if (odbcActionArgs.Rank != 1) { throw new RankError("⎕ODBC: Right argument"); }
                    if (odbcActionArgs.Shape[0] != 3) { throw new LengthError("⎕ODBC: Right argument"); }

                    string dateFormat = odbcActionArgs.Pick(0).GetString();
                    string decimalSeparator = odbcActionArgs.Pick(1).GetString();
                    string groupSeparator = odbcActionArgs.Pick(2).GetString();

                    dictOdbcInstances[instanceName].RegionalSettings(dateFormat, decimalSeparator, groupSeparator);
                    retAval = null;
                    break;



                case "ROLLBACKTRANSACTION":
                case "ROLLBACKTRAN":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);

                    dictOdbcInstances[instanceName].RollbackTransaction();
                    retAval = null;
                    break;




                // No existence guard, so an unknown name gives an empty character vector instead
                // of an error.
                case "SELF":

                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);


                    retAval = Aval.MakeChars(
                               dictOdbcInstances.ContainsKey(instanceName) ? instanceName : "", true);
                    break;



                // An unknown action does not throw; it returns a message text as its result.
                default: // unknown odbcAction
                    retAval = Aval.MakeChars("⎕ODBC action name: " + odbcAction + " not recognized", true);
                    break;
            }

            // Null results such as those from CLOSE or OPEN skip the in-place demotion and are
            // returned as null.
            if (retAval != null) { retAval.IpDemote(); }
            return retAval;
        }

        /// <summary>
        /// The substitution values come back in subValues, to be bound in turn to the '?' markers that take the
        /// place of each bare '{x}' of text and each quoted text holding '{x}'s: the value itself, or the quoted text
        /// with the values formatted into it. Numbers are formatted in; comments are left as they are.
        /// </summary>
        private static string ExecActionsGetCmd(Aval? odbcActionArgs, string instanceName, bool isOdbcObject, string odbcAction, out object[] subValues)
        {
            // Every Exec-family action funnels through these three guards, so Exec, ExecDelete,
            // ExecSelect and ExecSelect&Get share the same checks.
            OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
            OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
            OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);

            // Item 0 is always the command text, and items 1 onward are substitution values.
            string cmdText = odbcActionArgs.Pick(0).GetString();
            subValues = new object[0];

            // With only the command text, the text is returned unchanged and subValues stays
            // empty.
            if (odbcActionArgs.Shape[0] > 1)
            {
                List<object> cmdArgs = new List<object>();

                for (int cmdArg = 1; cmdArg < odbcActionArgs.Shape[0]; cmdArg++)
                {
                    int lastNetRank = 0;
                    string netShape = null;
                    // Converts each item to a .NET value. A nonzero rank reported back means the
                    // item was not a single value, and the shape text is put into the error.
                    object cmdArgValue = Aval.AvalToNet(odbcActionArgs.Pick(cmdArg), out lastNetRank, out netShape, null);
                    if (lastNetRank != 0) { throw new DomainError($"⎕ODBC: Right Arg: Substitution Value: {cmdArg}\r\n{netShape}"); }



                    Type cmdArgType = cmdArgValue.GetType();
                    // Text and characters become strings, and a boolean becomes "true" or "false"
                    // in lower case. Every other value, such as an int or double, is passed
                    // through as the converted object.
                    if (cmdArgType == typeof(char[]))
                    {
                        cmdArgs.Add(new string(cmdArgValue as char[]));
                    }
                    else if (cmdArgType == typeof(char))
                    {
                        cmdArgs.Add(cmdArgValue.ToString());
                    }
                    else if (cmdArgType == typeof(bool))
                    {
                        cmdArgs.Add(cmdArgValue.ToString().ToLower());
                    }
                    else
                    {
                        cmdArgs.Add(cmdArgValue);
                    }


                }
                // The lambda gives "?" for every marker, which is the ODBC positional parameter
                // marker. subValues must therefore stay in the same order as the markers in the
                // returned text.
                cmdText = Sql.SqlSharedMethods.BindSubValues(cmdText, cmdArgs, n => "?", out subValues);
            }
            return cmdText;
        }
    }

    /// <summary>
    /// Static helpers shared by the ⎕ODBC dispatcher, with no state of their own apart from reading
    /// OdbcObject.dictOdbcInstances.
    /// </summary>
    public class OdbcSharedMethods
    {



        /// <summary>
        /// The marker that stands for a database null on the APL side. GetDataEltFromAval maps it
        /// to DBNull.Value on input, and GetAvalFromDataElt produces it for DBNull on output.
        /// </summary>
        public static Aval GetDBNull()
        {
            return Aval.Const(MC_DBNULL);
        }



        /// <summary>
        /// Converts one APL value into a parameter or data object, and puts errMsg into any rank or
        /// domain error. A null Aval gives null. Numeric and boolean types must be scalars, while
        /// bool and byte data may be scalars or vectors and are returned as text via GetString. Any
        /// other Aval type raises DomainError.
        /// </summary>
        public static object GetDataEltFromAval(Aval? aval, string errMsg)
        {
            object data;
            if (aval is null) { data = null; }
            else
            {
                switch (aval.Type)
                {
                    case DT_BOOL:
                    case DT_BYTE:
                        // Rank 0 or 1 is accepted, so a boolean or byte vector becomes one string
                        // rather than an array.
                        if (aval.Rank > 1) { throw new RankError($"⎕ODBC: {errMsg}"); }
                        data = aval.GetString();
                        break;

                    case DT_CHAR:
                        // A character matrix is accepted only when it equals the DBNull marker,
                        // compared with Aval's == operator. Any other rank-2 text raises
                        // RankError, and lower ranks become a string.
                        if (aval.Rank == 2)
                        {
                            if (aval is not null && aval == OdbcSharedMethods.GetDBNull())
                            {
                                data = DBNull.Value;
                            }
                            else
                            {
                                throw new RankError($"⎕ODBC: {errMsg}");
                            }
                        }
                        else
                        {
                            data = aval.GetString();
                        }
                        break;

                    case DT_FLOAT:
                        // Floats, ints and the DT_SBOOL type are accepted only as scalars, and
                        // come out as double, int and bool respectively.
                        if (aval.Rank > 0) { throw new RankError($"⎕ODBC: {errMsg}"); }
                        data = aval.GetDouble();
                        break;

                    case DT_INT:
                        if (aval.Rank > 0) { throw new RankError($"⎕ODBC: {errMsg}"); }
                        data = aval.GetInt();
                        break;

                    case DT_SBOOL:
                        if (aval.Rank > 0) { throw new RankError($"⎕ODBC: {errMsg}"); }
                        data = aval.GetBool();
                        break;

                    default:
                        throw new DomainError($"⎕ODBC: {errMsg}");
                }
            }
            return data;
        }



        /// <summary>
        /// Builds a flat array with one converted object per item of an APL vector, and raises
        /// RankError for any other rank. A null argument yields a one-item array whose only item is
        /// itself an array holding DBNull.Value.
        /// </summary>
        public static object[] GetStoredProcDataFromAval(Aval? aplData)
        {
            if (aplData is null)
            {
                return new object[] { new object[] { DBNull.Value } };
            }

            if (aplData.Rank != 1) { throw new RankError("⎕ODBC: ExecStoredProc: Source data"); }

            var destData = new object[aplData.Shape[0]];
            for (int el = 0; el < aplData.Shape[0]; el++)
            {
                var avalEl = aplData.Pick(el);
                // The item number goes into the error text.
                object avalElObj = OdbcSharedMethods.GetDataEltFromAval(avalEl, $"⎕ODBC: ExecStoredProc: Source data element# {el}"); ;
                destData[el] = avalElObj;
            }

            return destData;
        }

        /// <summary>
        /// Shapes APL insert data as a rows-by-columns object array for ExecuteInsertQuery. A
        /// scalar becomes 1×1 and a vector of n items becomes one row of n columns. A matrix keeps
        /// its shape, and rank 3 or more raises DomainError.
        /// </summary>
        public static object[,] GetInsertProcDataFromAval(Aval aval)
        {
            switch (aval.Rank)
            {
                case 0: // Scalar

                    object scalarObj = OdbcSharedMethods.GetDataEltFromAval(aval, "Insert APL data");
                    return new object[1, 1] { { scalarObj } };

                case 1: // Vector, single row multiple columns

                    var vectorData = new object[1, aval.Shape[0]];
                    for (int el = 0; el < aval.Shape[0]; el++)
                    {
                        var avalEl = aval.Pick(el);
                        object avalElObj = OdbcSharedMethods.GetDataEltFromAval(avalEl, "Insert APL data"); ; ;
                        vectorData[0, el] = avalElObj;
                    }
                    return vectorData;

                case 2: // Has all data, multiple rows and columns

                    var destData = new object[aval.Shape[0], aval.Shape[1]];
                    for (int row = 0; row < aval.Shape[0]; row++)
                    {

                        for (int col = 0; col < aval.Shape[1]; col++)
                        {
                            // Row-major ravel index. In a 2×3 matrix, row 1 col 2 is item 2 + 1×3
                            // = 5.
                            int aplIdx = col + (row * aval.Shape[1]);
                                 Aval? avalEl = aval.Pick(aplIdx);

                            object avalElObj = OdbcSharedMethods.GetDataEltFromAval(avalEl, "Insert APL data"); 
                            destData[row, col] = avalElObj;
                        }
                    }
                    return destData;


                default: // Not handled so far

                    throw new DomainError($"⎕ODBC: APL Source data for Insertion");

            }

        }


        /// <summary>
        /// Guard for instance-only actions: it throws when the call was made on the ⎕ODBC object.
        /// </summary>
        public static void ExceptionIfIsOdbcObject(bool isOdbcObject, string odbcAction)
        {

            if (isOdbcObject) { throw new DomainError($"⎕ODBC: {odbcAction} action applies only to an ⎕ODBC instance", true); }
        }

        /// <summary>
        /// Guard for object-only actions such as Clear, Count, Create, Instances and New: it throws
        /// when the call was made on an instance.
        /// </summary>
        public static void ExceptionIfIsNotOdbcObject(bool isOdbcObject, string odbcAction)
        {


            if (!isOdbcObject) { throw new DomainError($"⎕ODBC: {odbcAction} action applies only to an ⎕ODBC object", true); }
        }

        /// <summary>
        /// Checks the shared static dictionary, so a name closed or deleted by any caller fails
        /// here.
        /// </summary>
        public static void ExceptionIfOdbcInstanceDoesNotExist(string instanceName)
        {


            if (!OdbcObject.dictOdbcInstances.ContainsKey(instanceName))
            {
                throw new DomainError($"⎕ODBC: Action applies only to an ⎕ODBC instance");
            }
        }

        /// <summary>
        /// Raises LengthError rather than a null reference when an action that needs a right
        /// argument gets none.
        /// </summary>
        public static void ExceptionIfOdbcActionArgsIsNull(Aval? odbcActionArgs)
        {


            if (odbcActionArgs is null) { throw new LengthError("⎕ODBC: Action arguments not present"); }
        }



        /// <summary>
        /// Converts one value read from the database into an Aval, the reverse of
        /// GetDataEltFromAval. Null and NaN floating values both become the MC_COMPLEXSTR constant,
        /// and DBNull becomes the DBNull marker. Types not listed fall back to text through
        /// ToString. For example, a long or a DateTime comes back as a character vector, not a
        /// number.
        /// </summary>
        public static Aval GetAvalFromDataElt(object dataElt, string errMsg)
        {

            Aval? retAval = null;

            if (dataElt is null)
            {
                retAval = Aval.Const(MC_COMPLEXSTR);
            }
            else
            {

                Type dataEltType = dataElt.GetType();

                if (dataEltType == typeof(DBNull))
                {
                    retAval = Aval.Const(MC_DBNULL);
                }
                else if (dataEltType == typeof(int))
                {
                    retAval = new Aval((int)dataElt);
                }
                else if (dataEltType == typeof(float) || dataEltType == typeof(double))
                {
                    // Both float and double are widened to double, so a float 1.5 becomes the
                    // double 1.5.
                    if (double.IsNaN(Convert.ToDouble(dataElt)))
                    {
                        retAval = Aval.Const(MC_COMPLEXSTR);
                    }
                    else
                    {
                        retAval = new Aval(Convert.ToDouble(dataElt));
                    }
                }
                else if (dataEltType == typeof(bool))
                {
                    retAval = new Aval((bool)dataElt);
                }
                else if (dataEltType == typeof(char))
                {
                    retAval = new Aval((char)dataElt);
                    // Single characters and char arrays are passed through DemoteCharToZc, while
                    // strings go through MakeChars instead.
                    retAval = Aval.DemoteCharToZc(retAval);
                }
                else if (dataEltType == typeof(char[]))
                {
                    retAval = new Aval((char[])dataElt);
                    retAval = Aval.DemoteCharToZc(retAval);
                }
                else if (dataEltType == typeof(string))
                {
                    retAval = Aval.MakeChars((string)dataElt, true);
                }
                else // Try converting other data types as chars
                {
                    retAval = Aval.MakeChars(dataElt.ToString(), true);
                }



            }

            return Aval.Demote(retAval);
        }



        /// <summary>
        /// Turns a DataTable, such as a schema result, into a nested matrix with one cell per table
        /// cell. Each cell is converted by GetAvalFromDataElt, and a table with no rows gives a
        /// 0-by-columns nested matrix before the final demotion.
        /// </summary>
        public static Aval GetAvalFromDataTable(DataTable dataTable, string schemaType)
        {
            
            Aval  retAval = new Aval(DT_NESTED, dataTable.Rows.Count, dataTable.Columns.Count);
            for (int dataRow = 0; dataRow < dataTable.Rows.Count; dataRow++)
            {
                DataRow dataTableRow = dataTable.Rows[dataRow];
                for (int dataCol = 0; dataCol < dataTable.Columns.Count; dataCol++)
                {
                    object dataElt = dataTableRow.ItemArray[dataCol];
                    Aval memberAval = GetAvalFromDataElt(dataElt, $"{schemaType}: Get DataTable[{dataRow};{dataCol}] value");

                    // Row-major ravel index into the nested matrix. With 4 columns, row 2 col 1 is
                    // item 1 + 2×4 = 9.
                    int rcdIdx = dataCol + (dataRow * dataTable.Columns.Count);
                    retAval.UnPick(rcdIdx, memberAval);
                }
            }
            retAval.IpDemote();
            return retAval;
        }


        /// <summary>
        /// Maps an ODBC SQL data type code to the OdbcType used for a parameter. For example, code
        /// 4 gives OdbcType.Int and -5 gives OdbcType.BigInt.
        /// </summary>
        public static OdbcType MapSqlIntToOdbcType(int sqlDataTypeInt)
        {
            switch (sqlDataTypeInt)
            {
                case -5: // BIGINT
                    return OdbcType.BigInt;

                case -2: // BINARY
                    return OdbcType.Binary;

                case -7: // BIT
                    return OdbcType.Bit;

                case 1: // CHAR
                    return OdbcType.Char;

                case 91: // DATE
                    return OdbcType.Date;

                case 3: // DECIMAL, MONEY
                    return OdbcType.Decimal;

                case 8: // DOUBLE
                    return OdbcType.Double;

                case -4: // IMAGE
                    return OdbcType.Image;

                case 4: // INTEGER
                    return OdbcType.Int;

                case -15: // NCHAR
                    return OdbcType.NChar;

                case -16: // NTEXT
                    return OdbcType.NText;

                case 2: // NUMERIC
                    return OdbcType.Numeric;

                case -10: // NVARCHAR
                    return OdbcType.NVarChar;

                case 7: // REAL
                    return OdbcType.Real;

                case 5: // SMALLINT
                    return OdbcType.SmallInt;

                case 92: // TIME
                    return OdbcType.Time;

                case 93: // Timestamp
                    return OdbcType.Timestamp;

                case -1: // LONGVARCHAR
                    return OdbcType.Text;

                case -6: // TINYINT
                    return OdbcType.TinyInt;

                case -3: // VARBINARY
                    return OdbcType.VarBinary;

                case -11: // GUID
                    return OdbcType.UniqueIdentifier;

                // These codes and every unrecognized code all map to VarChar, so any such
                // parameter is sent as variable-length text.
                case -14:
                case -13:
                case -12:
                case -9:
                case -8:
                case 0:
                case 6:
                case 9:
                case 10:
                case 11:
                case 12:
                    return OdbcType.VarChar;

                default: // Any type not recognized
                    return OdbcType.VarChar;
            }
        }



    }

}
