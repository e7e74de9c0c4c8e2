/*
 * Runs ⎕ODBC actions from the APL interpreter against named OdbcInstance connections, which are
 * all held in one static dictionary. On the way in it converts APL arrays (Aval) to .NET values,
 * and on the way out it turns query results back into Aval. QdOdbc takes an action name matched
 * against upper-case labels, an instance name, a flag telling whether the call targets the object
 * itself rather than an instance, and the right argument. Each case runs the OdbcSharedMethods
 * guard checks, then forwards the work to the instance. An instance must be added with Create or
 * New before Open and before any command or record action, since those actions look it up by name.
 */
using BrideTo.Data;
using BrideTo.Core;
using System;
using System.Data.Odbc;
using System.Data;
using System.Text;
using System.Linq;
using System.Collections.Generic;

namespace AlbeTix.SqlTools.Odbc
{
    /// <summary>
    /// Routes ⎕ODBC calls through QdOdbc, but keeps the instances in a static dictionary, so every
    /// OdbcObject sees the same set of connections.
    /// </summary>
    public class OdbcObject
    {
        public string OdbcSelf { get; set; } = string.Empty;
        /// <summary>
        /// Maps instance names to their connections and is shared with
        /// OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist. Keys use the default string
        /// comparer, so names match case-sensitively. Removing an entry is what makes later actions
        /// on that name fail the existence check.
        /// </summary>
        public static Dictionary<string, OdbcInstance> dictOdbcInstances = new Dictionary<string, OdbcInstance>();

        public OdbcObject() { }

        /// <summary>
        /// Builds the help text as one character result. Each line shows the action's result on the
        /// left and its left argument in the middle, where '#' marks object actions and
        /// [instanceName] marks instance actions. Right arguments follow the action name. Line
        /// endings are normalised to CR LF before conversion.
        /// </summary>
        public Aval GetOdbcDocSummary()
        {
            StringBuilder sb = new();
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
            return Aval.MakeChars(sb.ToString().ReplaceLineEndings("\r\n"), true);
        }

        /// <summary>
        /// Executes one ⎕ODBC action and returns its APL result, or null for actions that produce
        /// none. isOdbcObject is true when the call targets the object rather than a named
        /// instance, and the guard helpers turn a call on the wrong target into a DomainError.
        /// Checks run before dictOdbcInstances is indexed because the indexer would otherwise throw
        /// KeyNotFoundException instead of an APL error.
        /// </summary>
        internal Aval QdOdbc(Apl apl, string instanceName, string odbcAction, bool isOdbcObject, Aval odbcActionArgs)
        {
            Aval aV = null;
            switch (odbcAction)
            {
                // Transaction state lives in the OdbcInstance; InTran reads it back, and
                // CommitTran or RollbackTran end it.
                case "BEGINTRANSACTION":
                case "BEGINTRAN":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    dictOdbcInstances[instanceName].BeginTransaction();
                    aV = null;
                    break;


                // Each instance's Close runs before its entry is dropped. The loop only reads
                // entries, so enumerating Keys while closing does not modify the collection.
                case "CLEAR":
                    OdbcSharedMethods.ExceptionIfIsNotOdbcObject(isOdbcObject, odbcAction);
                    foreach (string key in dictOdbcInstances.Keys)
                    {
                        dictOdbcInstances[key].Close();
                    }
                    dictOdbcInstances.Clear();
                    aV = null;
                    break;


                // Close and Delete perform the same two steps: close the instance, then drop its
                // name. After that the name is free again for New.
                case "CLOSE":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);

                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    dictOdbcInstances[instanceName].Close();
                    dictOdbcInstances.Remove(instanceName);
                    aV = null;
                    break;


                case "COMMITTRANSACTION":
                case "COMMITTRAN":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    dictOdbcInstances[instanceName].CommitTransaction();
                    aV = null;
                    break;


                // The result is the number of names currently registered, whether or not their
                // connections are open.
                case "COUNT":
                    OdbcSharedMethods.ExceptionIfIsNotOdbcObject(isOdbcObject, odbcAction);
                    aV = new Aval(dictOdbcInstances.Count);
                    break;


                // The right argument must have length 1 and hold the new name. Unlike New, an
                // existing instance with the same name is closed and replaced rather than
                // rejected, so a duplicate name never fails here. The name is returned as a
                // character result.
                case "CREATE":
                    OdbcSharedMethods.ExceptionIfIsNotOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);
                    if (odbcActionArgs!.Shape[0] != 1)
                        throw new LengthError("⎕ODBC: Right argument");
                    instanceName = odbcActionArgs.Pick(0).GetString();
                    if (dictOdbcInstances.ContainsKey(instanceName))
                    {
                        dictOdbcInstances[instanceName].Close();
                        dictOdbcInstances.Remove(instanceName);
                    }
                    dictOdbcInstances.Add(instanceName, new OdbcInstance());
                    aV = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
                    break;


                // DateFormat, DecimalSeparator and GroupSeparator skip the object/instance check
                // and only require the named instance to exist. They read the fields that
                // RegionalSettings sets.
                case "DATEFORMAT":
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    aV = Aval.MakeChars(dictOdbcInstances[instanceName].dateFormat);
                    break;


                // Returns the shared DBNull constant. Passing that same value back as data is how
                // GetDataEltFromAval produces DBNull.Value for binding.
                case "DBNULL":
                    aV = OdbcSharedMethods.GetDBNull();
                    break;


                case "DECIMALSEPARATOR":
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    aV = Aval.MakeChars(dictOdbcInstances[instanceName].decimalSeparator);
                    break;


                case "DELETE":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    dictOdbcInstances[instanceName].Close();
                    dictOdbcInstances.Remove(instanceName);
                    aV = null;
                    break;


                // ExecActionsGetCmd runs the target and existence checks, which guards the
                // dictionary lookup that follows it. The Int32 from Exec is described in the help
                // as a recordset id.
                case "EXEC":
                    string exec = ExecActionsGetCmd(odbcActionArgs, instanceName, isOdbcObject, odbcAction, out object[] execValues);
                    int qdValue = dictOdbcInstances[instanceName].Exec(exec, execValues);
                    aV = new Aval(qdValue);
                    break;


                // Arguments are handled the same way as for Exec; the Int32 result comes from
                // ExecuteDeleteQuery.
                case "EXECDELETE":
                case "EXECDELETEQUERY":
                    string execDelete = ExecActionsGetCmd(odbcActionArgs, instanceName, isOdbcObject, odbcAction, out object[] execDeleteValues);
                    int execDeleteValue = dictOdbcInstances[instanceName].ExecuteDeleteQuery(execDelete, execDeleteValues);
                    aV = new Aval(execDeleteValue);
                    break;


                // The right argument is a three-item vector: the table name, the field names as
                // one string, and the data. GetInsertProcDataFromAval turns the data into a 2-D
                // array with one row per record.
                case "EXECINSERT":
                case "EXECINSERTQUERY":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);
                    if (odbcActionArgs!.Rank != 1)
                        throw new RankError("⎕ODBC: Right argument");
                    if (odbcActionArgs.Shape[0] != 3)
                        throw new LengthError("⎕ODBC: Right argument");
                    string insTable = odbcActionArgs.Pick(0).GetString();
                    string insFieldNames = odbcActionArgs.Pick(1).GetString();
                    object[,] insData = OdbcSharedMethods.GetInsertProcDataFromAval(odbcActionArgs.Pick(2));
                    dictOdbcInstances[instanceName].ExecuteInsertQuery(insTable, insFieldNames, insData);
                    aV = null;
                    break;


                case "EXECSELECT":
                case "EXECSELECTQUERY":
                    string execSelect = ExecActionsGetCmd(odbcActionArgs, instanceName, isOdbcObject, odbcAction, out object[] execSelectValues);
                    int execSelValue = dictOdbcInstances[instanceName].ExecuteSelectQuery(execSelect, execSelectValues);
                    aV = new Aval(execSelValue);
                    break;


                // Runs the select and immediately fetches every record of the resulting recordset
                // id, combining ExecSelect and GetAllRecds in one call.
                case "EXECSELECT&GET":
                    string execSelectGet = ExecActionsGetCmd(odbcActionArgs, instanceName, isOdbcObject, odbcAction, out object[] execSelectGetValues);
                    int value = dictOdbcInstances[instanceName].ExecuteSelectQuery(execSelectGet, execSelectGetValues);
                    aV = dictOdbcInstances[instanceName].GetAllRecords(apl, value);
                    break;


                // The right argument is a procedure name and a matrix with exactly five columns
                // per row. Each cell is converted on its own, so a bad cell raises an error naming
                // its row and column. The instance's result is demoted before the common demote at
                // the end.
                case "EXECSTOREDPROC":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);
                    if (odbcActionArgs!.Rank != 1)
                        throw new RankError("⎕ODBC: Right argument");
                    if (odbcActionArgs!.Shape[0] != 2)
                        throw new LengthError("⎕ODBC: Right argument");
                    string procname = odbcActionArgs.Pick(0).GetString();
                    Aval procData = odbcActionArgs.Pick(1);
                    if (procData.Rank != 2)
                        throw new RankError("⎕ODBC: procData");
                    if (procData.Shape[1] != 5)
                        throw new LengthError("⎕ODBC: procData");
                    object[,] storedProcData = new object[procData.Shape[0], procData.Shape[1]];
                    // Cells are read from the ravelled matrix. With 5 columns, row 2 column 3 is
                    // item 3 + 2×5 = 13.
                    for (int r = 0; r < procData.Shape[0]; r++)
                    {
                        for (int c = 0; c < procData.Shape[1]; c++)
                        {
                            object? elt = OdbcSharedMethods.GetDataEltFromAval(procData.Pick(c + (r * procData.Shape[1])), $"⎕ODBC: procData: Row: {r} Col: {c}");
                            storedProcData[r, c] = elt;
                        }
                    }
                    aV = dictOdbcInstances[instanceName].ExecuteStoredProcedure(procname, storedProcData);
                    aV = Aval.Demote(aV);
                    break;


                // The right argument is a single recordset id as returned by Exec or ExecSelect.
                case "GETALLRCDS":
                case "GETALLRECORDS":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);
                    int recSetId = odbcActionArgs!.GetInt();
                    aV = dictOdbcInstances[instanceName].GetAllRecords(apl, recSetId);
                    break;


                // The instance reports the connection state, which is returned as a character
                // vector.
                case "GETCONNECTIONSTATE":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    aV = Aval.MakeChars(dictOdbcInstances[instanceName].GetConnectionState());
                    break;


                case "GETCONNECTIONSTRING":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    aV = Aval.MakeChars(dictOdbcInstances[instanceName].connectionString);
                    break;


                // The right argument is one Int32 recordset id, and the result is a single record
                // from that recordset.
                case "GETRECORD":
                case "GETRCD":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);
                    int recId = odbcActionArgs!.GetInt();
                    aV = dictOdbcInstances[instanceName].GetRecord(recId);
                    break;


                // The right argument holds the recordset id in item 0 and the number of records to
                // fetch in item 1.
                case "GETRECORDS":
                case "GETRCDS":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);
                    int recSetId2 = odbcActionArgs!.Pick(0).GetInt();
                    int nRecs = odbcActionArgs!.Pick(1).GetInt();
                    aV = dictOdbcInstances[instanceName].GetRecords(apl, recSetId2, nRecs);
                    break;


                // Item 0 names the metadata collection, which is passed to the instance's
                // GetSchema.
                case "GETSCHEMA":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);
                    string schemaType = odbcActionArgs!.Pick(0).GetString();
                    aV = dictOdbcInstances[instanceName].GetSchema(schemaType);
                    break;


                case "GROUPSEPARATOR":
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    aV = Aval.MakeChars(dictOdbcInstances[instanceName].groupSeparator);
                    break;


                // Builds a nested vector with one character vector per registered name, in the
                // dictionary's enumeration order, then demotes it. With no instances the vector
                // has length 0.
                case "INSTANCES":
                    OdbcSharedMethods.ExceptionIfIsNotOdbcObject(isOdbcObject, odbcAction);
                    List<string> keys = dictOdbcInstances.Keys.ToList();
                    aV = new Aval(DT.Aval, new int[] { keys.Count });
                    for (int i = 0; i < keys.Count; i++)
                        aV.UnPick(i, Aval.MakeChars(keys[i]));
                    aV = Aval.Demote(aV);
                    break;


                // Returns the instance's InTransaction flag as a boolean scalar.
                case "INTRAN":
                case "INTRANSACTION":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    aV = new Aval(dictOdbcInstances[instanceName].InTransaction);
                    break;


                // Works like Create, except that a name already registered raises a DomainError
                // and leaves the existing instance untouched.
                case "NEW":
                    OdbcSharedMethods.ExceptionIfIsNotOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);
                    if (odbcActionArgs!.Shape[0] != 1)
                        throw new LengthError("⎕ODBC: Right argument");
                    instanceName = odbcActionArgs.Pick(0).GetString();
                    if (dictOdbcInstances.ContainsKey(instanceName))
                        throw new DomainError($"⎕ODBC: OdbciteInstance: {instanceName} already exists");
                    dictOdbcInstances.Add(instanceName, new OdbcInstance());
                    aV = new Aval(instanceName).ConvertToChar().DemoteCharToZc();
                    break;


                // Item 0 of the right argument is the connection string. The instance must already
                // exist, so New or Create has to come first.
                case "OPEN":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);
                    string connString = odbcActionArgs!.Pick(0).GetString();
                    dictOdbcInstances[instanceName].Open(connString);
                    aV = null;
                    break;


                // The right argument must be a vector of exactly three strings: date format,
                // decimal separator and group separator. DateFormat, DecimalSeparator and
                // GroupSeparator read them back.
                case "REGIONALSETTINGS":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);
                    if (odbcActionArgs!.Rank != 1)
                        throw new RankError("⎕ODBC: Right argument");
                    if (odbcActionArgs.Shape[0] != 3)
                        throw new LengthError("⎕ODBC: Right argument");
                    string dateFormat = odbcActionArgs.Pick(0).GetString();
                    string decimalSep = odbcActionArgs.Pick(1).GetString();
                    string groupSep = odbcActionArgs.Pick(2).GetString();
                    dictOdbcInstances[instanceName].RegionalSettings(dateFormat, decimalSep, groupSep);
                    aV = null;
                    break;


                case "ROLLBACKTRANSACTION":
                case "ROLLBACKTRAN":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
                    dictOdbcInstances[instanceName].RollbackTransaction();
                    aV = null;
                    break;


                // Returns the instance name if it is registered, otherwise an empty character
                // vector. Unlike most instance actions, an unknown name does not raise an error
                // here.
                case "SELF":
                    OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
                    aV = Aval.MakeChars(dictOdbcInstances.ContainsKey(instanceName) ? instanceName : "");
                    break;


                // An unknown action returns a message as a character result instead of raising an
                // error.
                default:
                    aV = Aval.MakeChars($"⎕ODBC action name: {odbcAction} not recognized");
                    break;
            }
            // Every non-null result is demoted in place before being returned; actions with
            // nothing to return yield null.
            if (aV is not null)
                aV.IpDemote();
            return aV;
        }

        /// <summary>
        /// The substitution values come back in subValues, to be bound in turn to the '?' markers that take the
        /// place of each bare '{x}' of text and each quoted text holding '{x}'s: the value itself, or the quoted text
        /// with the values formatted into it. Numbers are formatted in; comments are left as they are.
        /// </summary>
        private static string ExecActionsGetCmd(Aval odbcActionArgs, string instanceName, bool isOdbcObject, string odbcAction, out object[] subValues)
        {
            // Runs the same checks as the other instance actions, so callers may index
            // dictOdbcInstances once this returns. Item 0 is the command text. When that is the
            // only item, subValues stays empty and the text comes back unchanged.
            OdbcSharedMethods.ExceptionIfIsOdbcObject(isOdbcObject, odbcAction);
            OdbcSharedMethods.ExceptionIfOdbcInstanceDoesNotExist(instanceName);
            OdbcSharedMethods.ExceptionIfOdbcActionArgsIsNull(odbcActionArgs);
            string execItem = odbcActionArgs!.Pick(0).GetString();
            subValues = new object[0];
            int errorCode = 0;
            string? errorMessage = null;
            if (odbcActionArgs.Shape[0] > 1)
            {
                List<object?> items = new();
                // Items from 1 onward are converted to .NET values. A conversion error reports the
                // item's index, where 1 is the first substitution value.
                for (int i = 1; i < odbcActionArgs.Shape[0]; i++)
                {
                    object? elt = Aval.AvalToNet(odbcActionArgs.Pick(i), out errorCode, out errorMessage, null, false, false);
                    if (errorCode != 0)
                        throw new DomainError($"⎕ODBC: Right Arg: Substitution Value: {i}\r\n{errorMessage}");
                    Type elttype = elt.GetType();
                    // Characters become strings, and booleans become lower-case text, so true is
                    // bound as "true". Other types are kept as AvalToNet produced them.
                    if (elttype == typeof(char[]))
                        items.Add(new string(elt as char[]));
                    else if (elttype == typeof(char))
                        items.Add(elt.ToString());
                    else if (elttype == typeof(bool))
                        items.Add(elt.ToString().ToLower());
                    else
                        items.Add(elt);
                }
                // Every generated marker is a plain '?', so values bind by position, in the order
                // they are returned in subValues.
                execItem = BrideTo.Core.Sql.SqlSharedMethods.BindSubValues(execItem, items!, n => "?", out subValues);
            }
            return execItem;
        }
    }

    /// <summary>
    /// Static helpers shared by the ⎕ODBC actions. They cover guard checks that raise APL errors,
    /// conversions between Aval and .NET data values, and an ODBC type-code mapping.
    /// </summary>
    public class OdbcSharedMethods
    {
        public OdbcSharedMethods() { }

        /// <summary>
        /// Returns the constant used as the APL form of a database NULL; GetDataEltFromAval
        /// compares against this value by reference.
        /// </summary>
        public static Aval GetDBNull()
        {
            return Aval.Const(MC.MC_DBNULL);
        }

        /// <summary>
        /// Converts one APL item to a .NET value for binding. Null stays null, and character data
        /// of rank 0 or 1 becomes a string. Numbers and booleans must be scalars, and any other
        /// type raises a DomainError. errMsg is added to each error so the caller can name the
        /// failing item.
        /// </summary>
        public static object? GetDataEltFromAval(Aval aval, string errMsg)
        {
            if (aval is null)
            {
                return null;
            }

            switch (aval.Type)
            {
                case DT.Zc:
                case DT.Char:
                    if (aval.Rank > 1)
                        throw new RankError($"⎕ODBC: {errMsg}");
                    return aval.GetString();
                // A rank-2 value of this type is accepted only when it is the very object
                // GetDBNull returns, which maps to DBNull.Value. Any other matrix raises a
                // RankError.
                case DT.String:
                    if (aval.Rank == 2)
                    {
                        if (ReferenceEquals(aval, GetDBNull()))
                            return System.DBNull.Value;
                        throw new RankError($"⎕ODBC: {errMsg}");
                    }
                    return aval.GetString();
                case DT.Double:
                    if (aval.Rank > 0)
                        throw new RankError($"⎕ODBC: {errMsg}");
                    return aval.GetDouble();
                case DT.Int:
                    if (aval.Rank > 0)
                        throw new RankError($"⎕ODBC: {errMsg}");
                    return aval.GetInt();
                case DT.Bool:
                    if (aval.Rank > 0)
                        throw new RankError($"⎕ODBC: {errMsg}");
                    return aval.GetBool();
                default:
                    throw new DomainError($"⎕ODBC: {errMsg}");
            }
        }
        /// <summary>
        /// Converts a vector to an object array item by item, putting each item's index in its
        /// error message. Any rank other than 1 raises a RankError.
        /// </summary>
        public static object[] GetStoredProcDataFromAval(Aval aplData)
        {
            // A null argument yields a one-item array whose item is itself a one-item array
            // holding DBNull.Value.
            if (aplData is null)
                return new object[] { new object[] { System.DBNull.Value } };

            if (aplData.Rank != 1)
                throw new RankError($"⎕ODBC: ExecStoredProc: Source data");

            object[] result = new object[aplData.Shape[0]];
            for (int i = 0; i < aplData.Shape[0]; i++)
            {
                object? elt = GetDataEltFromAval(aplData.Pick(i), $"⎕ODBC: ExecStoredProc: Source data element# {i}");
                result[i] = elt;
            }
            return result;
        }


        /// <summary>
        /// Shapes insert data as rows × fields. A scalar becomes 1×1, a vector becomes one row of n
        /// fields, and a matrix is copied cell by cell. Rank 3 or higher raises a DomainError.
        /// </summary>
        public static object[,] GetInsertProcDataFromAval(Aval aval)
        {
            int rank = aval.Rank;
            switch (rank)
            {
                case 0:
                    object? item0 = GetDataEltFromAval(aval, $"Insert APL data");
                    return new object[,] { { item0 } };

                case 1:
                    object[,] items1 = new object[1, aval.Shape[0]];
                    for (int i = 0; i < aval.Shape[0]; i++)
                    {
                        object? item1 = GetDataEltFromAval(aval.Pick(i), $"Insert APL data");
                        items1[0, i] = item1;
                    }
                    return items1;

                case 2:
                    object[,] data = new object[aval.Shape[0], aval.Shape[1]];
                    for (int row = 0; row < aval.Shape[0]; row++)
                    {
                        for (int pick = 0; pick < aval.Shape[1]; pick++)
                        {
                            // This is the cell's ravel index. For a 2×3 matrix, row 1 field 2 is 2
                            // + 1×3 = 5.
                            int index = pick + (row * aval.Shape[1]);
                            object? item2 = GetDataEltFromAval(aval.Pick(index), $"Insert APL data");
                            data[row, pick] = item2;
                        }
                    }
                    return data;

                default:
                    throw new DomainError($"⎕ODBC: APL Source data for Insertion");
            }
        }

        /// <summary>
        /// Raises an error when an instance-only action is called on the object; the next method is
        /// the reverse check for object-only actions.
        /// </summary>
        public static void ExceptionIfIsOdbcObject(bool isOdbcObject, string odbcAction)
        {
            if (isOdbcObject)
                throw new DomainError($"⎕ODBC: {odbcAction} action applies only to an ⎕ODBC instance", true);
        }
        public static void ExceptionIfIsNotOdbcObject(bool isOdbcObject, string odbcAction)
        {
            if (!isOdbcObject)
                throw new DomainError($"⎕ODBC: {odbcAction} action applies only to an ⎕ODBC object", true);
        }
        /// <summary>
        /// Checks the shared dictionary by name, and callers run it before indexing that
        /// dictionary. An empty or unregistered name fails here.
        /// </summary>
        public static void ExceptionIfOdbcInstanceDoesNotExist(string instanceName)
        {
            if (!(OdbcObject.dictOdbcInstances.ContainsKey(instanceName)))
                throw new DomainError("⎕ODBC: Action applies only to an ⎕ODBC instance");
        }
        /// <summary>
        /// Raises a LengthError when no right argument was supplied.
        /// </summary>
        public static void ExceptionIfOdbcActionArgsIsNull(Aval? odbcActionArgs)
        {
            if (odbcActionArgs is null)
                throw new LengthError("⎕ODBC: Action arguments not present");
        }

        /// <summary>
        /// Converts one value read from the database to an Aval. Null and NaN both become the same
        /// empty constant, DBNull becomes the DBNull constant, and characters are demoted. Types
        /// not listed fall back to their ToString text, so a decimal or DateTime, for example,
        /// arrives as characters.
        /// </summary>
        public static Aval GetAvalFromDataElt(object? dataElt, string errMsg)
        {
            Aval? aval = null;
            if (dataElt == null)
            {
                aval = Aval.Const(MC.MC0RHO0);
            }
            else
            {
                Type t = dataElt.GetType();
                if (t == typeof(System.DBNull))
                {
                    aval = Aval.Const(MC.MC_DBNULL);
                }
                else if (t == typeof(int))
                {
                    aval = new Aval((int)dataElt);
                }
                else if (t == typeof(double) || t == typeof(float))
                {
                    double dbl = Convert.ToDouble(dataElt);
                    if (double.IsNaN(dbl))
                        aval = Aval.Const(MC.MC0RHO0);
                    else
                        aval = new Aval(dbl);
                }
                else if (t == typeof(bool))
                {
                    aval = new Aval((bool)dataElt);
                }
                else if (t == typeof(char))
                {
                    aval = new Aval((char)dataElt);
                    aval = Aval.DemoteCharToZc(aval);
                }
                else if (t == typeof(char[]))
                {
                    aval = new Aval((char[])dataElt);
                    aval = Aval.DemoteCharToZc(aval);
                }
                else if (t == typeof(string))
                {
                    aval = Aval.MakeChars((string)dataElt);
                }
                else
                {
                    aval = Aval.MakeChars(dataElt.ToString());
                }
            }
            return Aval.Demote(aval);
        }

        /// <summary>
        /// Builds a nested matrix of shape rows × columns with one APL item per DataTable cell,
        /// then demotes it in place. schemaType is used only to build the message text passed with
        /// each cell.
        /// </summary>
        public static Aval GetAvalFromDataTable(DataTable dataTable, string schemaType)
        {
            Aval aval = new Aval(DT.Aval, new int[] { dataTable.Rows.Count, dataTable.Columns.Count });

            for (int r = 0; r < dataTable.Rows.Count; r++)
            {
                DataRow row = dataTable.Rows[r];
                for (int c = 0; c < dataTable.Columns.Count; c++)
                {
                    Aval aD0 = GetAvalFromDataElt(row.ItemArray[c], $"{schemaType}: Get DataTable[{r};{c}] value");
                    // This is the ravel position of cell [r;c]. With 4 columns, cell [2;1] goes to
                    // 1 + 2×4 = 9.
                    int n = c + (r * dataTable.Columns.Count);
                    aval.UnPick(n, aD0);
                }
            }
            aval.IpDemote();
            return aval;
        }

        /// <summary>
        /// Maps ODBC SQL data type codes to OdbcType values. Code 12 and any code not listed map to
        /// VarChar, so an unknown code never raises an error.
        /// </summary>
        public static OdbcType MapSqlIntToOdbcType(int sqlDataTypeInt)
        {
            switch (sqlDataTypeInt)
            {
                case -5: return OdbcType.BigInt;
                case -2: return OdbcType.Binary;
                case -7: return OdbcType.Bit;
                case 1: return OdbcType.Char;
                case 91: return OdbcType.Date;
                case 3: return OdbcType.Decimal;
                case 8: return OdbcType.Double;
                case -4: return OdbcType.Image;
                case 4: return OdbcType.Int;
                case -15: return OdbcType.NChar;
                case -16: return OdbcType.NText;
                case 2: return OdbcType.Numeric;
                case -10: return OdbcType.NVarChar;
                case 7: return OdbcType.Real;
                case 5: return OdbcType.SmallInt;
                case 92: return OdbcType.Time;
                case 93: return OdbcType.Timestamp;
                case -1: return OdbcType.Text;
                case -6: return OdbcType.TinyInt;
                case -3: return OdbcType.VarBinary;
                case -11: return OdbcType.UniqueIdentifier;
                case 12:
                default: return OdbcType.VarChar;
            }
        }
    }
}
