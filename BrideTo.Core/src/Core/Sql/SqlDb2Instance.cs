/*
 * Wraps one Db2 connection for the APL interpreter: it opens the connection, runs text commands
 * and stored procedures, inserts a two-dimensional array through a DataAdapter, and hands out open
 * result sets by integer id. Open must succeed first, since the query and insert methods check
 * _connected and throw AplError otherwise. ExecuteSelectQuery keeps its reader in the readers
 * table under "rs_" plus a counter value, and GetRecord, GetRecords and GetAllRecords find it
 * again by that id. After BeginTransaction every new command is attached to myTrans until Commit,
 * Rollback or Close clears _trans. Provider exceptions are mostly rethrown as AplError carrying
 * the provider's message.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Reflection.PortableExecutable;
using BrideTo.Data;
using IBM.Data.Db2;
using System.Linq;
using Transaction = IBM.Data.Db2.DB2Transaction;

namespace BrideTo.Core.Sql
{
    #region SqlDb2Instance Class
    public class SqlDb2Instance
    {
        #region Instance variables

        /// <summary>
        /// The one connection every command runs on; null before Open, after a failed Open and
        /// after Close.
        /// </summary>
        private DB2Connection myConnection;
        /// <summary>
        /// Holds the command of the latest Exec, select or stored procedure call; each of those
        /// calls replaces it.
        /// </summary>
        private DB2Command myCommand;
        /// <summary>
        /// Only used while _trans is true; BeginTransaction sets both together.
        /// </summary>
        private DB2Transaction myTrans;
        /// <summary>
        /// Maps "rs_" plus an id to an open DB2DataReader; GetRecord removes and closes an entry
        /// once its reader has no more rows.
        /// </summary>
        private Hashtable readers = new Hashtable();
        /// <summary>
        /// The last id handed out; it is incremented before use, so the first id is 102, and ids
        /// are never reused within an instance.
        /// </summary>
        private int _readcnt = 101;
        private bool _trans = false;
        /// <summary>
        /// Returned by connectionString and reset to empty by Close.
        /// </summary>
        private string _cstr = string.Empty;
        private string _query = string.Empty;
        /// <summary>
        /// Set only by a successful Open and cleared by Close; BeginTransaction checks myConnection
        /// instead of this flag.
        /// </summary>
        private bool _connected = false;
        /// <summary>
        /// A writable copy of the current culture, built from its name so that RegionalSettings can
        /// change its formats; ReFormatValue parses insert values with it.
        /// </summary>
        private CultureInfo culture = new CultureInfo(CultureInfo.CurrentCulture.Name);

        #endregion

        internal static string _logpath="c:\\logsaplnet\\";
        internal static string _logfile="logdata.txt";

        public SqlDb2Instance()
        {
        }

        internal static void LogData(string data)
        {
        }


        public string connectionString
        {
            get { return _cstr; }
        }

        /// <summary>
        /// 1 while a transaction begun by BeginTransaction is open, otherwise 0.
        /// </summary>
        public int InTransaction
        {
            get
            {
                if (_trans)
                    return 1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// This and the two separator properties read the thread's current culture, not the copy in
        /// culture that RegionalSettings edits.
        /// </summary>
        public string dateFormat
        {
            get { return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern; }
        }

        public string decimalSeparator
        {
            get { return System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }

        public string groupSeparator
        {
            get { return System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator; }
        }

        #region Action Methods

        public void Open(string cstr)
        {
            // An empty string is refused before any connection object is made; a null string
            // passes this test and goes on to the DB2Connection constructor.
            if (cstr == string.Empty)
                throw new ValenceError("No connection string specified");

            try
            {
                myConnection = new DB2Connection(cstr);
                myConnection.Open();
                _connected = true;
            }
            catch (Exception e)
            {
                // A failure in either constructing or opening leaves no connection object behind,
                // so GetConnectionState reports "Non-existent".
                myConnection = null;
                throw new DomainError("Check connection string: " + e.Message);
            }
        }

        /// <summary>
        /// Returns "Non-existent" when no connection object is held, otherwise the name of its
        /// ConnectionState value, such as "Open" or "Closed".
        /// </summary>
        public string GetConnectionState()
        {
            if (myConnection == null)
                return "Non-existent";
            else
                return myConnection.State.ToString();
        }


        public void BeginTransaction()
        {
            if (myConnection == null)
                throw new AplError("No connection exists");
            try
            {
                // From here on each command built by this class is given myTrans, so it runs
                // inside this transaction.
                myTrans = myConnection.BeginTransaction();
                _trans = true;
            }
            catch (Exception e)
            {
                throw new DomainError("Transactions not supported: " + e.Message);
            }
        }

        public void CommitTransaction()
        {
            try
            {
                // With no open transaction this does nothing, so a second call is harmless; if
                // Commit throws, _trans stays true and the error becomes AplError.
                if (_trans)
                {
                    myTrans.Commit();
                    _trans = false;
                }
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        public void RollbackTransaction()
        {
            try
            {
                // Like CommitTransaction, this does nothing without an open transaction, and
                // _trans stays true when Rollback throws.
                if (_trans)
                {
                    myTrans.Rollback();
                    _trans = false;
                }
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        #endregion

        #region "Query" Methods

        public int Exec(string command, params object[] subValues)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                // Every text command here, and the insert text in InsertWithoutFields, passes
                // through ReplaceChars with the same four characters.
                command = SqlSharedMethods.ReplaceChars(command, '\"', '\'', '\x00fd', '-');

                myCommand = new DB2Command();
                myCommand.Connection = myConnection;
                if (_trans)
                    myCommand.Transaction = myTrans;
                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.Add(new DB2Parameter("@p" + i, subValues[i]));
                int result = myCommand.ExecuteNonQuery();

                return result;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Takes the same steps as Exec and returns the affected row count.
        /// </summary>
        public int ExecuteDeleteQuery(string command, params object[] subValues)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                command = SqlSharedMethods.ReplaceChars(command, '\"', '\'', '\x00fd', '-');

                myCommand = new DB2Command();
                myCommand.Connection = myConnection;
                if (_trans)
                    myCommand.Transaction = myTrans;
                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.Add(new DB2Parameter("@p" + i, subValues[i]));
                int result = myCommand.ExecuteNonQuery();

                return result;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Runs the query but reads none of it: the open reader is stored and its id returned as
        /// the handle for GetRecord, GetRecords and GetAllRecords. On a new instance the first
        /// select returns 102 and the next 103.
        /// </summary>
        public int ExecuteSelectQuery(string command, params object[] subValues)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                command = SqlSharedMethods.ReplaceChars(command, '\"', '\'', '\x00fd', '-');

                myCommand = new DB2Command();
                myCommand.Connection = myConnection;
                if (_trans)
                    myCommand.Transaction = myTrans;
                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.Add(new DB2Parameter("@p" + i, subValues[i]));
                DB2DataReader reader = myCommand.ExecuteReader();

                // Incremented before the key is built, so the stored key and the returned id
                // agree.
                _readcnt++;
                readers["rs_" + _readcnt.ToString()] = reader;

                return _readcnt;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Reads one row per call from a stored reader and returns a 1 by nCols matrix of its
        /// values. When the query gave no rows, or every row has been read, the reader is closed
        /// and dropped and a 0 by nCols matrix comes back, so a later call with that id fails with
        /// the invalid id message.
        /// </summary>
        public Aval GetRecord(int rcdSetId)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            Aval retval;
            DB2DataReader reader = null;
            try
            {
                string key = "rs_" + rcdSetId.ToString();
                // This DomainError is caught below and rethrown as AplError with the same message,
                // since reader is still null.
                if (!readers.Contains(key))
                    throw new DomainError($"Invalid Record Set Id: {rcdSetId}");
                reader = (DB2DataReader)readers[key];
                int nCols = reader.FieldCount;
                // HasRows tells whether the query produced any row at all; it is checked before
                // the first Read.
                if (!reader.HasRows)
                {
                    readers.Remove(key);
                    reader.Close();

                    retval = new Aval(DT.Aval, 0, nCols);
                }
                else
                {
                    if (reader.Read())
                    {
                        retval = new Aval(DT.Aval, 1, nCols);

                        IDataRecord rec = (IDataRecord)reader;
                        for (int n = 0; n < nCols; n++)
                        {
                            object val = rec.GetValue(n);
                            // The message passed in names the record set and the column, for a
                            // value that GetAvalFromDataElt cannot convert.
                            Aval aval = SqlSharedMethods.GetAvalFromDataElt(val, $"⎕SqlDb2: Non-APL data in Record Id:{rcdSetId} Element# {n}");
                            // The result has one row, so item n in row-major order is column n.
                            retval.UnPick(n, aval);
                        }
                    }
                    else
                    {
                        readers.Remove(key);
                        reader.Close();
                        retval = new Aval(DT.Aval, 0, nCols);
                    }
                }

                retval = Aval.Demote(retval);
                return retval;
            }
            catch (Exception e)
            {
                // When the reader was found but is already closed, the error names the closed
                // record set instead of passing on the provider's message.
                if ((reader != null) && (reader.IsClosed))
                    throw new AplError($"Record Set Id: {rcdSetId} is closed.");

                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Only the id is checked here; the reading and the handling of the readers entry belong to
        /// SqlSharedMethods.GetAllRecords. Unlike GetRecord, an unknown id reaches the caller as a
        /// DomainError.
        /// </summary>
        internal Aval GetAllRecords(Apl apl, int rcdSetId)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            string key = "rs_" + rcdSetId.ToString();
            if (!readers.Contains(key))
                throw new DomainError($"Invalid Record Set Id: {rcdSetId}");
            DB2DataReader reader = (DB2DataReader)readers[key];

            return SqlSharedMethods.GetAllRecords(apl, reader, readers, rcdSetId, "⎕SqlDb2");
        }

        /// <summary>
        /// Same checks as GetAllRecords, with nRcds passed on to SqlSharedMethods.GetRecords as the
        /// row count to read.
        /// </summary>
        internal Aval GetRecords(Apl apl, int rcdSetId, int nRcds)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            string key = "rs_" + rcdSetId.ToString();
            if (!readers.Contains(key))
                throw new DomainError($"Invalid Record Set Id: {rcdSetId}");
            DB2DataReader reader = (DB2DataReader)readers[key];

            return SqlSharedMethods.GetRecords(apl, reader, readers, rcdSetId, nRcds, "⎕SqlDb2");
        }

        #endregion

        #region Insert Methods

        public void ExecuteInsertQuery(string tablename, string field_names, object[,] data)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                int cols = 0;

                // The column count of data sets how many placeholders the "*" form gets; a null
                // data array fails here and surfaces as AplError.
                cols = data.GetLength(1);
                LogData("Inserting multiple rows");

                DB2DataAdapter oda = new DB2DataAdapter();
                string insertCommand = string.Empty;
                string paramCommand = string.Empty;
                string paramCommandNames = string.Empty;
                char[] enclosedComma = { ',' };

                field_names = field_names.Trim();

                if (field_names == "*")
                {
                    for (int n = 0; n < cols; n++)
                    {
                        paramCommand = paramCommand + "@" + n.ToString() + ",";
                    }
                    paramCommand = paramCommand.TrimEnd(enclosedComma);

                    insertCommand = "INSERT INTO " + tablename + " VALUES (" + paramCommand + ")";
                    InsertWithoutFields(tablename, insertCommand, data, cols);
                }
                else
                {
                    LogData("Insert fields: " + field_names);
                    // Names are split on commas only; the column list keeps any spaces around
                    // them, while the placeholders use the trimmed names.
                    string[] fields = field_names.Split(new char[] { ',' });
                    LogData("Length: " + fields.Length.ToString());
                    for (int n = 0; n < fields.Length; n++)
                    {
                        paramCommandNames = paramCommandNames + fields[n] + ",";
                        paramCommand = paramCommand + "@" + fields[n].Trim() + ",";
                    }
                    paramCommandNames = paramCommandNames.TrimEnd(enclosedComma);
                    paramCommand = paramCommand.TrimEnd(enclosedComma);

                    insertCommand = "INSERT INTO " + tablename + "(" + paramCommandNames + ") VALUES (" + paramCommand + ")";
                    LogData("Insert command: " + insertCommand);

                    InsertWithFields(tablename, insertCommand, data, cols, paramCommandNames);
                }
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Used with ExecuteInsertQuery
        /// </summary>
        void InsertWithFields(string tablename, string insertCommand, object[,] data, int cols, string sfields)
        {
            // Inserts through a DataAdapter: a select that matches no row fills a DataTable with
            // just the columns and their .NET types, rows are added from data, and Update sends
            // each added row through the INSERT command.
            try
            {
                DB2Command ocommand = new DB2Command();
                ocommand.CommandType = CommandType.Text;
                ocommand.CommandText = insertCommand;
                ocommand.Connection = myConnection;
                if (_trans)
                    ocommand.Transaction = myTrans;

                // The condition 0<>0 is false for every row, so only the column schema of the
                // listed fields comes back.
                string querystr = "SELECT " + sfields + " FROM " + tablename + " WHERE 0<>0";
                DB2DataAdapter oda = new DB2DataAdapter();
                // Both the schema select and the insert are given the open transaction when there
                // is one, so the insert joins it.
                if (_trans)
                {
                    oda.SelectCommand = new DB2Command(querystr, myConnection, myTrans);
                    oda.InsertCommand = ocommand;
                }
                else
                {
                    oda.SelectCommand = new DB2Command(querystr, myConnection);
                    oda.InsertCommand = ocommand;
                }

                DataSet ds = new DataSet();
                oda.Fill(ds, tablename);
                DataTable tb = ds.Tables[tablename];

                //
                // Now fill the dataset with submitted values.
                if (data != null)
                {
                    object val;
                    DataRow drow;
                    int nRows = data.GetLength(0);
                    LogData("Insert data rows length: " + cols.ToString());
                    for (int i = 0; i < nRows; i++)
                    {
                        drow = tb.NewRow();
                        for (int j = 0; j < cols; j++)
                        {
                            val = data[i, j];
                            // Columns are matched by position: column j of data fills the j-th
                            // column of the table, so data's columns must follow the order of the
                            // field list; ReFormatValue adapts each value to the column's .NET
                            // type.
                            val = ReFormatValue(val, tb.Columns[j].DataType.Name);
                            drow[j] = val;
                        }
                        tb.Rows.Add(drow);
                    }
                }
                else
                {
                    ds.Clear();
                    ds.Dispose();
                    oda.Dispose();
                    return;
                }
                // Parameters are named "@" plus each table column's name and bound to that column,
                // so Update takes every added row's values from them.
                CreateParameters(ocommand, tb, true);

                // HasChanges is true once any row was added, so a data array with zero rows skips
                // Update.
                if (tb.DataSet.HasChanges())
                    oda.Update(tb);

                ds.Clear();
                ds.Dispose();
                oda.Dispose();
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Used with ExecuteInsertQuery
        /// </summary>
        void InsertWithoutFields(string tablename, string insertCommand, object[,] data, int cols)
        {
            // Follows InsertWithFields, except that the schema comes from every column of the
            // table and parameters are named by column position, "@0", "@1" and on, to match the
            // numbered placeholders.
            try
            {
                insertCommand = SqlSharedMethods.ReplaceChars(insertCommand, '\"', '\'', '\x00fd', '-');

                DB2Command ocommand = new DB2Command();
                ocommand.CommandType = CommandType.Text;
                ocommand.CommandText = insertCommand;
                ocommand.Connection = myConnection;
                if (_trans)
                {
                    ocommand.Transaction = myTrans;
                }
                string querystr = "SELECT * FROM " + tablename + " WHERE 0<>0";

                DB2DataAdapter oda = new DB2DataAdapter();
                if (_trans)
                {
                    oda.SelectCommand = new DB2Command(querystr, myConnection, myTrans);
                    oda.InsertCommand = ocommand;
                }
                else
                {
                    oda.SelectCommand = new DB2Command(querystr, myConnection);
                    oda.InsertCommand = ocommand;
                }

                DataSet ds = new DataSet();
                oda.Fill(ds, tablename);
                DataTable tb = ds.Tables[tablename];
                //
                // Now fill the dataset with submitted values.
                if (data != null)
                {
                    object val;
                    DataRow drow;
                    int nRows = data.GetLength(0);

                    for (int i = 0; i < nRows; i++)
                    {
                        drow = tb.NewRow();

                        // If data has fewer columns than the table, the remaining fields of each
                        // row keep their default; more columns than the table fails at
                        // tb.Columns[j] and becomes AplError.
                        for (int j = 0; j < cols; j++)
                        {
                            val = data[i, j];
                            val = ReFormatValue(val, tb.Columns[j].DataType.Name);
                            drow[j] = val;
                        }
                        tb.Rows.Add(drow);
                    }
                }
                else
                {
                    ds.Clear();
                    ds.Dispose();
                    oda.Dispose();
                    return;
                }
                CreateParameters(ocommand, tb, false);
                if (tb.DataSet.HasChanges())
                {
                    oda.Update(tb);
                }

                ds.Clear();
                ds.Dispose();
                oda.Dispose();
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }
        // --- End of Insert methods

        #endregion

        #region "Stored_procedures"
        List<SpParamInfo> GetStoredProcParamsInfo(string storedProcName)
        {
            // Reads a stored procedure's parameter list from the Db2 catalog views syscat.routines
            // and syscat.routineparms, one SpParamInfo per row. Any failure, including a missing
            // connection, is swallowed, and whatever was collected so far is returned, possibly an
            // empty list.
            List<SpParamInfo> spParamInfoList = new List<SpParamInfo>();
            DB2DataReader reader = null;

            try
            {
                // A local command that hides the field, so this lookup leaves myCommand unchanged.
                DB2Command myCommand = new DB2Command();
                if (_trans)
                    myCommand.Transaction = myTrans;
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                // The name is upper-cased because it is compared exactly with routinename in the
                // catalog.
                storedProcName = storedProcName.ToUpperInvariant();

                StringBuilder sb = new StringBuilder();
                sb.Append("select proc.routineschema as schema_name, proc.routinename as procedure_name,");
                sb.Append(" case proc.origin");
                sb.Append(" when 'E' then 'User-defined, external'");
                sb.Append(" when 'F' then 'Federated procedure'");
                sb.Append(" when 'U' then 'User-defined, based on a source'");
                sb.Append(" when 'Q' then 'SQL-bodied'");
                sb.Append(" end as origin,");
                sb.Append(" param.parmname as parameter_name,");
                sb.Append(" param.rowtype as row_type,");
                sb.Append(" typename as data_type,");
                sb.Append(" length,");
                sb.Append(" scale");
                sb.Append(" from syscat.routines proc");
                // With a left join, a procedure without parameters still yields one row whose
                // parameter columns are null, which gives an entry with an empty name.
                sb.Append(" left join syscat.routineparms param");
                sb.Append(" on proc.routineschema = param.routineschema");
                sb.Append(" and proc.specificname = param.specificname");

                sb.Append(" where proc.routinetype = 'P'");
                // The ? marker is bound by position to the single parameter added below.
                sb.Append(" and proc.routinename = ?");
                sb.Append(" order by schema_name, procedure_name;");
                myCommand.CommandText = sb.ToString();
                myCommand.Parameters.Add(new DB2Parameter("routinename", storedProcName));

                reader = myCommand.ExecuteReader();
                int nCols = reader.FieldCount;
                while (reader.Read())
                {
                    SpParamInfo spParamInfo = new();

                    spParamInfo.PName = reader.GetValue(3).ToString();

                    object _res;
                    // Catalog row types P, O and B map to Input, Output and InputOutput; any other
                    // code leaves PDirection at its default, which none of AddParameter's three
                    // passes matches.
                    string _dir = reader.GetValue(4).ToString();
                    if (_dir.Equals("P", StringComparison.InvariantCultureIgnoreCase))
                        spParamInfo.PDirection = ParameterDirection.Input;
                    else if (_dir.Equals("O", StringComparison.InvariantCultureIgnoreCase))
                        spParamInfo.PDirection = ParameterDirection.Output;
                    else if (_dir.Equals("B", StringComparison.InvariantCultureIgnoreCase))
                        spParamInfo.PDirection = ParameterDirection.InputOutput;

                    // The catalog type name is parsed, ignoring case, as a DB2Type member name, so
                    // "INTEGER" becomes DB2Type.Integer; a name with no such member leaves PType
                    // at its default.
                    if (Enum.TryParse(typeof(DB2Type), reader.GetValue(5).ToString(), true, out _res))
                        spParamInfo.PType = (DB2Type)_res;

                    // Only VARCHAR parameters record the catalog length; every other type gets 0.
                    if (reader.GetValue(5).ToString().Equals("VARCHAR", StringComparison.InvariantCultureIgnoreCase))
                        spParamInfo.PMaxCharLen = Convert.ToInt64(reader.GetValue(6));
                    else
                        spParamInfo.PMaxCharLen = 0;

                    spParamInfoList.Add(spParamInfo);
                }
            }
            catch
            {
                //totally ignore the result
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return spParamInfoList;
        }

        /// <summary>
        /// One stored procedure parameter as the catalog describes it: name, Db2 type, direction
        /// and, for VARCHAR, its length.
        /// </summary>
        public class SpParamInfo
        {
            public string PName { get; set; }
            public DB2Type PType { get; set; }
            public ParameterDirection PDirection { get; set; }
            public long PMaxCharLen { get; set; }
        }

        /// <summary>
        /// Calls a stored procedure. field_names lists its parameters, and data holds values for
        /// the Input and InputOutput ones in list order. Parameters are added in three passes,
        /// Input, then InputOutput, then Output, so their order on the command follows direction.
        /// For "a,b,c" with a Input, b Output, c InputOutput and data {1, 2}, a gets 1, c gets 2,
        /// and the result rows are c then b.
        /// </summary>
        public Aval ExecuteStoredProcedure(string command, string field_names, object[] data)
        {
            Aval retval;

            object[,] output = new object[0, 0];

            if (!_connected)
                throw new AplError("No connection exists");

            // This lookup runs outside the try, but it swallows its own errors and returns an
            // empty list instead.
            List<SpParamInfo> spParamInfoList = GetStoredProcParamsInfo(command);

            try
            {
                myCommand = new DB2Command();
                myCommand.Connection = myConnection;
                myCommand.CommandText = command;
                myCommand.CommandType = CommandType.StoredProcedure;
                field_names = field_names.Trim();
                string[] items = new string[] { };

                if (_trans)
                    myCommand.Transaction = myTrans;

                if (!field_names.Equals(""))
                    items = field_names.Split(new char[] { ',' });

                int returnNum = 0;
                string errMsg = String.Empty;

                // Each pass clears errMsg, and a false result stops the call before the next pass
                // or the execution.
                if (!AddParameter(items, data, spParamInfoList, ParameterDirection.Input, ref myCommand, ref returnNum, ref errMsg))
                    throw new AplError("ExecuteStoredProcedure: " + command + " failed: " + errMsg);

                if (!AddParameter(items, data, spParamInfoList, ParameterDirection.InputOutput, ref myCommand, ref returnNum, ref errMsg))
                    throw new AplError("ExecuteStoredProcedure: " + command + " failed: " + errMsg);

                if (!AddParameter(items, data, spParamInfoList, ParameterDirection.Output, ref myCommand, ref returnNum, ref errMsg))
                    throw new AplError("ExecuteStoredProcedure: " + command + " failed: " + errMsg);

                int result = myCommand.ExecuteNonQuery();

                // returnNum counts the InputOutput and Output parameters added over the three
                // passes; with none, the result is a 0 by 0 matrix.
                if (returnNum == 0)
                    retval = new Aval(DT.Aval, 0, 0);
                else
                {
                    retval = new Aval(DT.Aval, returnNum, 2);
                    output = new object[returnNum, 2];

                    // i walks every parameter and j counts only those that return a value; row j
                    // holds the name at 2j and the value at 2j+1 of the returnNum by 2 result.
                    for (int i = 0, j = 0; i < myCommand.Parameters.Count; i++)
                    {
                        if (myCommand.Parameters[i].Direction == ParameterDirection.InputOutput || myCommand.Parameters[i].Direction == ParameterDirection.Output)
                        {
                            // The name is the lower-cased form that AddParameter gave the
                            // parameter.
                            retval.UnPick(2 * j, Aval.MakeChars(myCommand.Parameters[i].ParameterName, true));

                            object val = myCommand.Parameters[i].Value;
                            Aval aval = SqlSharedMethods.GetAvalFromDataElt(val, $"⎕SqlDb2: Non-APL data in output: Element# {j}");
                            retval.UnPick(1 + 2 * j, aval);
                            j++;
                        }
                    }
                }

                retval = Aval.Demote(retval);
                return retval;
            }
            catch (Exception e)
            {
                // Every failure, including the AplErrors raised above, is rewrapped with this
                // prefix.
                throw new AplError("ExecuteStoredProcedure failed: " + e.Message);
            }
        }

        /// <summary>
        /// Adds the listed parameters whose catalog direction equals pDir, and returns false with
        /// errMsg when a name has no catalog entry or something throws. An unknown name does not
        /// stop the loop, so later names are still handled. nParam indexes data and counts every
        /// Input and InputOutput name met, whatever the pass, so values keep list order across all
        /// three passes.
        /// </summary>
        bool AddParameter(string[] fieldnames, object[] data, List<SpParamInfo> spParamInfoList, ParameterDirection pDir, ref DB2Command myCommand, ref int returnNum, ref string errMsg)
        {
            bool result = true;
            errMsg = string.Empty;

            try
            {
                int nParam = -1;

                for (int i = 0; i < fieldnames.Length; i++)
                {

                    // Names are trimmed and lower-cased; the catalog match ignores case anyway.
                    string paramName = fieldnames[i].Trim().ToLower();
                    SpParamInfo spParamInfo = spParamInfoList.Where(elt => elt.PName.Equals(paramName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                    if (spParamInfo == null)
                    {
                        result = false;
                        errMsg = "Cannot access stored procedure {command} parameter {paramName} Direction and Datatype information";
                        continue;
                    }

                    if (spParamInfo.PDirection == pDir)
                    {
                        // The catalog type set here is replaced below for Input and InputOutput
                        // parameters by one chosen from the value's runtime type.
                        DB2Parameter parameter = new DB2Parameter
                        {
                            DB2Type = spParamInfo.PType,
                            Direction = spParamInfo.PDirection,
                            ParameterName = paramName
                        };

                        if (parameter.Direction == ParameterDirection.Input || parameter.Direction == ParameterDirection.InputOutput)
                        {
                            nParam++;
                            // More Input and InputOutput names than values raises this error,
                            // which the catch turns into a false result with its message.
                            if (data.GetLength(0) <= nParam)
                                throw new AplError("#In & InOut Parameter names ≠ #Parameter values");

                            if (parameter.Direction == ParameterDirection.InputOutput)
                                returnNum += 1;

                            object val = data[nParam];

                            // double, bool and int values get the matching Db2 and DbType types;
                            // anything else is sent as text with the value unchanged.
                            if (val is double)
                            {
                                parameter.DB2Type = DB2Type.Double;
                                parameter.DbType = DbType.Double;
                                parameter.Value = val;
                            }
                            else if (val is bool)
                            {
                                parameter.DB2Type = DB2Type.Boolean;
                                parameter.DbType = DbType.Boolean;
                                parameter.Value = val;
                            }
                            else if (val is int)
                            {
                                parameter.DB2Type = DB2Type.Integer;
                                parameter.DbType = DbType.Int32;
                                parameter.Value = val;
                            }
                            else
                            {
                                parameter.DB2Type = DB2Type.Text;
                                parameter.DbType = DbType.String;
                                parameter.Value = val;
                            }
                        }
                        else
                            returnNum += 1;

                        myCommand.Parameters.Add(parameter);
                    }
                    else if (spParamInfo.PDirection == ParameterDirection.Input || spParamInfo.PDirection == ParameterDirection.InputOutput)
                        nParam++;
                }
            }
            catch (Exception e)
            {
                result = false;
                errMsg = e.Message;
            }

            return result;
        }

        /// <summary>
        /// With no names, every pass adds nothing and the result is a 0 by 0 matrix.
        /// </summary>
        public Aval ExecuteStoredProcedure(string command)
        {
            return ExecuteStoredProcedure(command, "", new object[] { });
        }

        #endregion

        #region "Miscellaneous" methods

        // public methods 
        public void Close()
        {
            try
            {
                // Cleared first, so the query methods refuse work even when closing the connection
                // throws.
                _connected = false;
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection.Dispose();
                    myConnection = null;
                }
                // The transaction object is dropped without Commit or Rollback being called by
                // this method.
                myTrans = null;
                _trans = false;
                _cstr = string.Empty;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
            finally
            {
                // Runs whether or not closing succeeded.
                GC.Collect();
            }
        }

        /// <summary>
        /// Sets the date pattern and separators on the private culture copy; number, currency and
        /// percent formats all get the same two separators. Only ReFormatValue sees the change, and
        /// a value the culture rejects, such as null, becomes AplError.
        /// </summary>
        public void RegionalSettings(string dateFormat, string decimalSeparator, string numberGroup)
        {
            try
            {
                culture.DateTimeFormat.ShortDatePattern = dateFormat;
                culture.NumberFormat.CurrencyDecimalSeparator = decimalSeparator;
                culture.NumberFormat.CurrencyGroupSeparator = numberGroup;
                culture.NumberFormat.NumberDecimalSeparator = decimalSeparator;
                culture.NumberFormat.NumberGroupSeparator = numberGroup;
                culture.NumberFormat.PercentDecimalSeparator = decimalSeparator;
                culture.NumberFormat.PercentGroupSeparator = numberGroup;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }
        #endregion

        #region Private methods 

        /// <summary>
        /// Used with ExecuteInsertQuery
        /// </summary>
        /// <param name="val"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        private object ReFormatValue(object val, string dataType)
        {
            // Converts one insert value by the .NET type name of its column; types other than
            // DateTime, Decimal and String pass through unchanged.
            if (dataType == "DateTime")
            {
                string hlp = val.ToString();

                // The value's text is parsed with the culture's pattern; with NoCurrentDateDefault
                // a time-only string gets the earliest DateTime's date rather than today's.
                DateTime dt = DateTime.Parse(hlp, culture, System.Globalization.DateTimeStyles.NoCurrentDateDefault);

                return dt;
            }
            else
                if (dataType == "Decimal")
            {
                // A string is read with the culture's separators, so with "," as decimal separator
                // "3,5" becomes 3.5.
                decimal newval = Convert.ToDecimal(val, culture);
                return newval;
            }
            else
                    if (dataType == "String")
            {
                string newval = "";
                // int and decimal values are formatted with the culture's number format, which
                // RegionalSettings may have changed.
                if (val is decimal || val is int)
                {
                    newval = Convert.ToString(val, culture.NumberFormat);
                }
                else
                {
                    newval = val.ToString();
                }
                // An empty string is stored as DBNull, so empty text becomes SQL NULL.
                if (newval.Length == 0)
                {
                    return DBNull.Value;
                }
                else
                {
                    // The same character pair is passed to ReplaceChars for command text.
                    newval = newval.Replace('\x00fd', '-');
                    return newval;
                }
            }
            else
                return val;
        }
        /// <summary>
        /// Creates a new parameter. Based TABLE InsertQuery
        /// </summary>
        /// <param name="oc"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        private void CreateParameters(DB2Command oc, DataTable dt, bool HasFields)
        {
            // Adds one parameter per table column in column order, named "@" plus the column name
            // when HasFields is true, or "@" plus the position otherwise, so they match the
            // placeholders ExecuteInsertQuery wrote.
            string ColDataType;
            string ColName;
            string ParamName;
            DB2Type DBType = 0;

            for (int id = 0; id < dt.Columns.Count; id++)
            {
                ColDataType = dt.Columns[id].DataType.Name;
                ColName = dt.Columns[id].ColumnName;

                ParamName = "@" + (HasFields ? ColName : id.ToString());

                // Common .NET type names map directly; any other name is tried as a DB2Type member
                // name, so "Boolean" becomes DB2Type.Boolean, and a name matching no member stops
                // the insert with AplError.
                if (ColDataType.Equals("String"))
                    DBType = DB2Type.VarChar;
                else
                    if (ColDataType.Equals("Double"))
                    DBType = DB2Type.Double;
                else if (ColDataType.Equals("Integer") || ColDataType.Equals("Int32"))
                    DBType = DB2Type.Integer;
                else if (ColDataType.Equals("Int64"))
                    DBType = DB2Type.BigInt;
                else if (ColDataType.Equals("Decimal"))
                    DBType = DB2Type.Decimal;
                else if (ColDataType.Equals("DateTime"))
                    DBType = DB2Type.DateTime;
                else
                {
                    object _res;
                    string DbTypeStr = ColDataType.ToString();
                    if (Enum.TryParse(typeof(DB2Type), DbTypeStr, true, out _res))
                        DBType = (DB2Type)_res;
                    else
                        throw new AplError("Parameter type " + ColDataType + " not recognized.");
                }
                // Size 0 and the column name as source column, so Update reads each added row's
                // value for that column.
                oc.Parameters.Add(new DB2Parameter(ParamName, DBType, 0, ColName));

            }
        }
        #endregion
    }
    #endregion
}
