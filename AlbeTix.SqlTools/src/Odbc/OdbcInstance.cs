/*
 * Wraps one ODBC connection for an APL host. Open stores and opens it; Exec, ExecuteDeleteQuery,
 * ExecuteSelectQuery, ExecuteInsertQuery and ExecuteStoredProcedure run SQL on it; Close tears it
 * down. Each of these SQL methods checks the connected flag first. While BeginTransaction has a
 * transaction pending, each command built here is attached to it until CommitTransaction or
 * RollbackTransaction clears the flag. Select queries and Ace stored procedures leave an open data
 * reader in a table keyed by a numeric record-set id, and GetRecord, GetRecords and GetAllRecords
 * drain it into APL arrays (Aval). Inserts fill a DataTable shaped by an empty SELECT and push it
 * through an OdbcDataAdapter whose parameters CreateParameters builds from the column types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Globalization;
using Microsoft.Data.SqlClient;
using IBM.Data.Db2;

using BrideTo.Core;
using BrideTo.Data;
using AlbeTix.Common;
using AlbeTix.Core.Interfaces;

namespace AlbeTix.SqlTools.Odbc
{
    /// <summary>
    /// Each instance owns one connection, the transaction pending on it and the readers opened
    /// through it.
    /// </summary>
    public class OdbcInstance
    {
        #region Class variables

        internal static string _logpath = @"c:\logsaplnet\";
        internal static string _logfile = "logdata.txt";

        /// <summary>
        /// Shared by every query method and by Close. Each successful Open replaces it, and it goes
        /// back to null when Open fails or Close runs.
        /// </summary>
        private OdbcConnection myConnection = null;
        /// <summary>
        /// Holds only the most recent command; each Exec, ExecuteDeleteQuery, ExecuteSelectQuery
        /// and ExecuteStoredProcedure call replaces it with a new one.
        /// </summary>
        private OdbcCommand myCommand = null;
        /// <summary>
        /// Set by BeginTransaction and read only while _trans is true, when each command built here
        /// is given it so that the command runs inside the transaction.
        /// </summary>
        private OdbcTransaction myTrans = null;

        /// <summary>
        /// True from a successful BeginTransaction until a commit, rollback or Close clears it;
        /// InTransaction reports it as 1 or 0.
        /// </summary>
        private Boolean _trans = false;
        /// <summary>
        /// Only a successful Open sets this flag, and Close clears it before anything else.
        /// </summary>
        private Boolean _connected = false;
        
        // The readers dictionary allows multiple select's to be processed concurrently on different recordsets.
        // This is important when for instance you are iterating through a select recordset while making database updates (unless your driver supports MARS, which IBM doesn't).
        // The key is "rs_{readcnt}"
        private Hashtable readers = new Hashtable();
        /// <summary>
        /// Record-set ids come from incrementing this before use, so the first id handed out is
        /// 102, then 103 and so on. Close never resets it, so ids keep rising across reconnects on
        /// the same instance.
        /// </summary>
        private int _readcnt = 101;

        private String _cstr = string.Empty;
        private String _query = string.Empty;

        /// <summary>
        /// A CultureInfo newly built from the current culture's name is writable, which
        /// RegionalSettings relies on when it changes this instance's separators and date pattern.
        /// </summary>
        private CultureInfo culture = new CultureInfo(CultureInfo.CurrentCulture.Name);
        #endregion
        #region Class initialize
        public OdbcInstance()
        {
        }
        #endregion
        #region Class LogData
        internal static void LogData(string data)
        {
        }
        #endregion
        #region Public propeties
        public string connectionString
        {
            get
            {
                // Keeps the string passed to the last Open, even when that Open failed, until
                // Close empties it.
                return _cstr;
            }
        }
        
        public int InTransaction
        {
            get
            {
                return (_trans == true ? 1 : 0);
            }
        }

        public string dateFormat
        {
            get
            {
                // Reads the thread's current culture, not the culture field, so RegionalSettings
                // does not change what this returns; the same holds for the two separator
                // properties below.
                return DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            }
        }

        public string decimalSeparator
        {
            get
            {
                return NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            }
        }

        public string groupSeparator
        {
            get
            {
                return NumberFormatInfo.CurrentInfo.NumberGroupSeparator;
            }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// The empty-string check sits outside the try, so it reaches the caller as a ValenceError.
        /// Any failure to open is wrapped in a DomainError carrying the driver's message.
        /// </summary>
        public void Open(string cstr)
        {
            // Stored before validation, so connectionString reports even an empty or failing
            // string.
            _cstr = cstr;

            if (cstr == string.Empty)
                throw new ValenceError("No connection string specified");

            try
            {
                myConnection = new OdbcConnection(cstr);
                myConnection.Open();
                _connected = true;
            }
            catch (Exception ex)
            {
                myConnection = null;
                throw new DomainError("Check connection string: " + ex.Message);
            }
        }
        
        public string GetConnectionState()
        {
            // Returns "Non-existent" when Open never succeeded or Close ran; otherwise returns the
            // ConnectionState name, such as "Open" or "Closed".
            if (myConnection == null)
                return "Non-existent";
            else
                return myConnection.State.ToString();
        }
        
        /// <summary>
        /// Checks the connection object rather than _connected. Any driver exception, whatever its
        /// cause, is reported as "Transactions not supported".
        /// </summary>
        public void BeginTransaction()
        {
            if (myConnection == null)
                throw new AplError("No connection exists");

            try
            {
                myTrans = myConnection.BeginTransaction();
                _trans = true;
            }
            catch (Exception ex)
            {
                throw new DomainError("Transactions not supported: " + ex.Message);
            }
        }
        
        /// <summary>
        /// Does nothing when no transaction is pending. If Commit throws, _trans stays true, so
        /// InTransaction still reports 1 and later commands keep being attached to the same
        /// transaction.
        /// </summary>
        public void CommitTransaction()
        {
            try
            {
                if (_trans == true)
                {
                    myTrans.Commit();
                    _trans = false;
                }
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }
        
        /// <summary>
        /// Same shape as CommitTransaction: a no-op without a pending transaction, and _trans is
        /// cleared only after Rollback returns.
        /// </summary>
        public void RollbackTransaction()
        {
            try
            {
                if (_trans == true)
                {
                    myTrans.Rollback();
                    _trans = false;
                }
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }
        
        public int Exec(string command, params object[] subValues)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                // Every double quote becomes a single quote and every 'ý' becomes '-' before
                // execution. So a literal double quote or 'ý' can never reach the database through
                // this path's text; the values bound to its '?' markers go as they are.
                command = Replace(command, '"', '\'', 'ý', '-');

                myCommand = new OdbcCommand();
                myCommand.Connection = myConnection;

                // Attaching the pending transaction makes the statement part of it, so
                // RollbackTransaction undoes it.
                if (_trans == true)
                    myCommand.Transaction = myTrans;

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
                return myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Driver errors and any other failure leave here as an AplError holding only the
                // original message.
                throw new AplError(ex.Message);
            }
        }
        
        /// <summary>
        /// Runs exactly the same steps as Exec; the name is the only difference.
        /// </summary>
        public int ExecuteDeleteQuery(string command, params object[] subValues)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                command = Replace(command, '"', '\'', 'ý', '-');

                myCommand = new OdbcCommand();
                myCommand.Connection = myConnection;

                if (_trans == true)
                    myCommand.Transaction = myTrans;

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
                return myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }
        
        /// <summary>
        /// Swaps p1 for p2 across the whole string, then p3 for p4 in that result. With the
        /// arguments used in this class, a'"b"ý' input of a"b"ý becomes a'b'-.
        /// </summary>
        private string Replace(string command, char p1, char p2, char p3, char p4)
        {
            return command.Replace(p1, p2).Replace(p3, p4);
        }
        
        /// <summary>
        /// Opens a data reader for the query and keeps it in readers instead of returning rows,
        /// handing back the new record-set id for GetRecord, GetRecords or GetAllRecords. Example:
        /// on a fresh instance the first call stores the reader under "rs_102" and returns 102.
        /// </summary>
        public int ExecuteSelectQuery(string command, params object[] subValues)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                command = Replace(command, '"', '\'', 'ý', '-');

                myCommand = new OdbcCommand();
                myCommand.Connection = myConnection;

                if (_trans == true)
                    myCommand.Transaction = myTrans;

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
                OdbcDataReader reader = myCommand.ExecuteReader();
                // The counter moves only after ExecuteReader succeeds, so a failing query uses up
                // no id.
                _readcnt++;
                readers["rs_" + _readcnt.ToString()] = reader;
                return _readcnt;
                
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }
        
        /// <summary>
        /// Returns the next row of the record set as a 1-by-fieldCount array. Once no row is left
        /// it returns a 0-by-fieldCount array, closes the reader and drops its id, so a further
        /// call reports an invalid id. Example: a two-row set yields row 1, then row 2, then the
        /// empty array, and a fourth call fails.
        /// </summary>
        public Aval GetRecord(int rcdSetId)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            OdbcDataReader reader = null;
            Aval res;

            try
            {
                string rsKey = "rs_" + rcdSetId.ToString();

                // The DomainError raised here is caught below and re-thrown as an AplError holding
                // the same message.
                if (!readers.Contains(rsKey))
                    throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

                reader = (OdbcDataReader)readers[rsKey];
                int fieldCount = reader.FieldCount;

                // A set with no rows at all is closed on the first call, without calling Read.
                if (!reader.HasRows)
                {
                    readers.Remove(rsKey);
                    reader.Close();
                    res = new Aval(DT.Char, new int[] { 0, fieldCount });
                }
                else if (reader.Read())
                {
                    res = new Aval(DT.Char, new int[] { 1, fieldCount });

                    // ODBC get data from recordset - and you know what? They don't get it right. (Search web for DB.NULL in System.Data.Odbc.OdbcDataReader.GetValue)
                    for (int i = 0; i < fieldCount; i++)
                    {
                        Aval fieldValTest = OdbcSharedMethods.GetAvalFromDataElt(reader.GetValue(i), $"⎕ODBC: Non-APL data in Record Id:{rcdSetId} Element# {i}");
                        // Each field goes into its own slot of the row, in column order, after
                        // OdbcSharedMethods turns the driver value into an Aval. The message
                        // passed with it names the record-set id and field index.
                        res.UnPick(i, fieldValTest);
                    }
                }
                else
                {
                    readers.Remove(rsKey);
                    reader.Close();
                    res = new Aval(DT.Char, new int[] { 0, fieldCount });
                }

                res = Aval.Demote(res);
                return res;
            }
            catch (Exception ex)
            {
                // A reader that GetAllRecords closed but left in readers fails here on its first
                // access. It is reported as closed instead of with the driver's message.
                if (reader != null && reader.IsClosed)
                    throw new AplError($"Record Set Id: {rcdSetId} is closed.");
                throw new AplError(ex.Message);
            }
        }

        /// <summary>
        /// Reads every remaining row into one rows-by-fieldCount array and closes the reader. Rows
        /// already taken by GetRecord or GetRecords are not returned again, because the reader only
        /// moves forward.
        /// </summary>
        internal Aval GetAllRecords(Apl apl, int rcdSetId)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            OdbcDataReader reader = null;
            Aval result;

            try
            {
                string rsKey = "rs_" + rcdSetId.ToString();
                if (!readers.Contains(rsKey))
                    throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

                reader = (OdbcDataReader)readers[rsKey];
                int fieldCount = reader.FieldCount;
                result = new Aval(DT.Char, new int[] { 0, fieldCount });
                // With no rows, the reader is closed and dropped here. The IsClosed test in the
                // loop then stops before Read, leaving the 0-by-fieldCount array.
                if (!reader.HasRows)
                {
                    readers.Remove(rsKey);
                    reader.Close();
                }

                // ODBC get data from recordset - and you know what? They don't get it right. (Search web for DB.NULL in System.Data.Odbc.OdbcDataReader.GetValue)
                while (!reader.IsClosed && reader.Read())
                {
                    int rowCnt = result.Shape[0];
                    // Takes 1+rowCnt rows of the result, so the array grows by one row per record;
                    // after three records with fieldCount 4 it is 3 by 4.
                    result = Prim.Take(apl, new Aval(new int[] { 1 + rowCnt, fieldCount }), result, true);

                    for (int i = 0; i < fieldCount; i++)
                    {
                        Aval fieldValTest = OdbcSharedMethods.GetAvalFromDataElt(reader.GetValue(i), $"⎕ODBC: Non-APL data in Record Id:{rcdSetId} Row#: {rowCnt} Element# {i}");
                        // Fills the new row in ravel order: field i of row rowCnt lands at i +
                        // fieldCount*rowCnt. With fieldCount 4, the third row (rowCnt 2) uses
                        // slots 8 to 11.
                        result.UnPick(i + fieldCount * rowCnt, fieldValTest);
                    }
                }

                // Only the reader is closed here; its entry stays in readers unless the no-rows
                // branch above removed it.
                reader.Close();
                result = Aval.Demote(result);
                return result;
            }
            catch (Exception ex)
            {
                if (reader != null && reader.IsClosed)
                    throw new AplError($"Record Set Id: {rcdSetId} is closed.");
                throw new AplError(ex.Message);
            }
        }

        // Get a limited number of records from an ODBC filled recordset
        // Does NOT close the recordset
        internal Aval GetRecords(Apl apl, int rcdSetId, int nRcds)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            OdbcDataReader reader = null;
            Aval res;

            try
            {
                string rsKey = "rs_" + rcdSetId.ToString();

                if (!readers.Contains(rsKey))
                    throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

                reader = (OdbcDataReader)readers[rsKey];
                int fieldCount = reader.FieldCount;

                res = new Aval(DT.Char, new int[] { 0, fieldCount });
                if (!reader.HasRows)
                {
                    readers.Remove(rsKey);
                    reader.Close();
                }

                // Reads at most nRcds rows and closes the reader and drops its id only when the
                // rows run out, so the set stays open after a full batch. Example: a five-row set
                // read with nRcds 3 returns 3 rows, then 2 rows and closes, then fails with an
                // invalid id. A zero or negative nRcds returns an empty array and leaves an open
                // set where it was.
                for (int j = 0; j < nRcds; j++)
                {
                    // IsClosed covers a set already closed by the no-rows branch just above.
                    if (reader.IsClosed || !reader.Read())
                    {
                        readers.Remove(rsKey);
                        reader.Close();
                        break;
                    }

                    int rowCnt = res.Shape[0];
                    // Same one-row growth and ravel-order fill as GetAllRecords.
                    res = Prim.Take(apl, new Aval(new int[] { 1 + rowCnt, fieldCount }), res, true);

                    for (int i = 0; i < fieldCount; i++)
                    {
                        Aval fieldValTest = OdbcSharedMethods.GetAvalFromDataElt(reader.GetValue(i), $"⎕ODBC: Non-APL data in Record Id:{rcdSetId} Row#: {rowCnt} Element# {i}");
                        res.UnPick(i + fieldCount * rowCnt, fieldValTest);
                    }
                }

                res = Aval.Demote(res);
                return res;
            }
            catch (Exception ex)
            {
                if (reader != null && reader.IsClosed)
                    throw new AplError($"Record Set Id: {rcdSetId} is closed.");

                throw new AplError(ex.Message);
            }
        }

        /// <summary>
        /// Returns a two-item nested array: first a character matrix of the schema table's column
        /// names, then its rows as converted by OdbcSharedMethods.GetAvalFromDataTable. schemaType
        /// goes straight to OdbcConnection.GetSchema, so it must be a collection name the driver
        /// knows, such as "Tables" or "Columns".
        /// </summary>
        public Aval GetSchema(string schemaType)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                DataTable dtSchema = myConnection.GetSchema(schemaType);
                List<string> cols = dtSchema.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();

                Aval values = OdbcSharedMethods.GetAvalFromDataTable(dtSchema, schemaType);
                Aval res = new Aval(DT.Char, 2);
                res.UnPick(0, Aval.MakeCharMat(cols, true));
                res.UnPick(1, values);
                res.IpDemote();

                return res;
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }

        /// <summary>
        /// Inserts every row of data into tablename through a DataTable and an OdbcDataAdapter.
        /// field_names is either "*", meaning values for the table's columns in table order, or a
        /// comma-separated list whose order must match the columns of data. Example: field_names
        /// "A,B" with tablename T builds "INSERT INTO T(A,B) VALUES (?,?)".
        /// </summary>
        public void ExecuteInsertQuery(string tablename, string field_names, object[,] data)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                int cols = 0;
                // data must not be null: GetLength throws on it and the caller gets an AplError,
                // so the null branches in the two helpers are not reached from here.
                cols = data.GetLength(1);

                LogData("Inserting multiple rows");
                OdbcDataAdapter adapter = new OdbcDataAdapter();

                string insCmd = string.Empty;
                String parameters = string.Empty;
                String fields = string.Empty;

                char[] delimiter = new char[] { ',' };

                // With "*" the marker count comes from the width of data. A 3-column data array
                // gives "VALUES (?,?,?)", and the helper fills the table's first 3 columns.
                if (field_names == "*")
                {
                    // Need a parameter for each column
                    for (int i = 0; i < cols; i++)
                    {
                        parameters += "?,";
                    }
                    parameters = parameters.TrimEnd(delimiter);

                    insCmd = "INSERT INTO " + tablename + " VALUES (" + parameters + ")";
                    InsertWithoutFields(tablename, insCmd, data, cols);
                }
                else
                {
                    LogData("Insert fields: " + field_names);
                    // Names are split on commas and joined back unchanged, so any spaces around
                    // them stay in the SQL. The marker count follows the name count, not the width
                    // of data.
                    string[] comps = field_names.Split(',');
                    LogData("Length: " + comps.Length.ToString());

                    for (int i = 0; i < comps.Length; i++)
                    {
                        fields = fields + comps[i] + ",";
                        parameters += "?,";
                    }

                    fields = fields.TrimEnd(delimiter);
                    parameters = parameters.TrimEnd(delimiter);

                    insCmd = "INSERT INTO " + tablename + "(" + fields + ") VALUES (" + parameters + ")";

                    LogData("Insert command: " + insCmd);

                    InsertWithFields(tablename, insCmd, data, cols, fields);
                }
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }

        /// <summary>
        /// Builds an empty DataTable with the listed columns, adds one DataRow per row of data, and
        /// lets adapter.Update run the INSERT once per added row. Values go in by position, so
        /// column j of data fills the j-th listed field.
        /// </summary>
        private void InsertWithFields(string tablename, string inscmd, object[,] data, int cols, string sfields)
        {
            try
            {
                OdbcCommand insertCommand = new OdbcCommand();
                insertCommand.CommandType = CommandType.Text;
                insertCommand.CommandText = inscmd;
                insertCommand.Connection = myConnection;

                if (_trans == true)
                    insertCommand.Transaction = myTrans;

                // The WHERE 0<>0 clause returns no rows, so Fill brings back only the column
                // layout that the new rows are built on.
                string sql = "SELECT " + sfields + " FROM " + tablename + " WHERE 0<>0";
                OdbcDataAdapter adapter = new OdbcDataAdapter();

                // When a transaction is pending, the layout query also runs inside it; both
                // branches set the same InsertCommand.
                if (_trans == true)
                {
                    adapter.SelectCommand = new OdbcCommand(sql, myConnection, myTrans);
                    adapter.InsertCommand = insertCommand;
                }
                else
                {
                    adapter.SelectCommand = new OdbcCommand(sql, myConnection);
                    adapter.InsertCommand = insertCommand;
                }

                DataSet ds = new DataSet();
                adapter.Fill(ds, tablename);
                DataTable dt = ds.Tables[tablename];

                if (data != null)
                {
                    DataRow dr;
                    int rows = data.GetLength(0);
                    LogData("Insert data rows length: " + cols.ToString());
                    for (int i = 0; i < rows; i++)
                    {
                        dr = dt.NewRow();
                        for (int j = 0; j < cols; j++)
                        {
                            // Elements that are themselves arrays are written as SQL NULL.
                            if (data[i, j] is Array)
                            {
                                dr[j] = DBNull.Value;
                            }
                            else
                            {
                                var v = data[i, j];
                                dr[j] = v;
                            }
                        }
                        dt.Rows.Add(dr);
                    }
                }
                else
                {
                    // No data to insert
                    ds.Clear();
                    ds.Dispose();
                    adapter.Dispose();
                    return;
                }

                // Create parameters for each column
                CreateParameters(insertCommand, dt, true);

                // False when data has zero rows, so Update is skipped and nothing is sent.
                if (dt.DataSet.HasChanges())
                {
                    // Update takes each parameter's value from its SourceColumn, which
                    // CreateParameters set to the column name, and binds the parameters in column
                    // order to the '?' markers.
                    adapter.Update(dt);
                }

                ds.Clear();
                ds.Dispose();
                adapter.Dispose();
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }

        private void InsertWithoutFields(string tablename, string inscmd, object[,] data, int cols)
        {
            try
            {
                // Only the INSERT text passes through Replace here; InsertWithFields sends its
                // INSERT unchanged.
                inscmd = Replace(inscmd, '"', '\'', 'ý', '-');

                OdbcCommand insertCommand = new OdbcCommand();
                insertCommand.CommandType = CommandType.Text;
                insertCommand.CommandText = inscmd;
                insertCommand.Connection = myConnection;

                if (_trans == true)
                    insertCommand.Transaction = myTrans;

                string sql = "SELECT * FROM " + tablename + " WHERE 0<>0";
                OdbcDataAdapter adapter = new OdbcDataAdapter();

                if (_trans == true)
                {
                    adapter.SelectCommand = new OdbcCommand(sql, myConnection, myTrans);
                    adapter.InsertCommand = insertCommand;
                }
                else
                {
                    adapter.SelectCommand = new OdbcCommand(sql, myConnection);
                    adapter.InsertCommand = insertCommand;
                }

                DataSet ds = new DataSet();
                adapter.Fill(ds, tablename);
                DataTable dt = ds.Tables[tablename];

                if (data != null)
                {
                    DataRow dr;
                    int rows = data.GetLength(0);

                    for (int i = 0; i < rows; i++)
                    {
                        dr = dt.NewRow();
                        for (int j = 0; j < cols; j++)
                        {
                            if (data[i, j] is Array)
                            {
                                dr[j] = DBNull.Value;
                            }
                            else
                            {
                                var v = data[i, j];
                                dr[j] = v;
                            }
                        }
                        dt.Rows.Add(dr);
                    }
                }
                else
                {
                    // No data to insert
                    ds.Clear();
                    ds.Dispose();
                    adapter.Dispose();
                    return;
                }

                // Create parameters for each column
                CreateParameters(insertCommand, dt, false);

                if (dt.DataSet.HasChanges())
                {
                    adapter.Update(dt);
                }

                ds.Clear();
                ds.Dispose();
                adapter.Dispose();
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }

        // Executes a stored procedure
        public Aval ExecuteStoredProcedure(string command, object[,] spData)
        {
            if (!_connected)
                throw new AplError("⎕ODBC: ExecStoredProc: No connection exists");

            // The Ace driver is recognised by its driver file name ACEODBC.DLL, in any case. It
            // accepts only input parameters and is run through a data reader below.
            bool isAceODBC = myConnection.Driver.ToLower().Contains("ACEODBC.DLL", StringComparison.InvariantCultureIgnoreCase);

            try
            {
                DataTable dtProcedures = myConnection.GetSchema("Procedures");

                // Parse procData
                var procData = new List<(string paramName, OdbcType paramType, ParameterDirection paramDir, int paramSize, object paramVal)>();

                int outCount = 0;

                // Each row of spData describes one parameter: column 0 holds its name, 1 an
                // OdbcType name matched case-insensitively ("varchar" gives VarChar), 2 its
                // direction, 3 its size and 4 its value. Example row: ("@id", "Int", "Input", 4,
                // 7).
                for (int i = 0; i < spData.GetLength(0); i++)
                {
                    string paramName = (string)spData[i, 0];

                    if (!Enum.TryParse(spData[i, 1].ToString().Trim().ToUpper(), ignoreCase: true, out OdbcType paramType))
                        throw new DomainError($"⎕ODBC: ExecStoredProc: procData: OdbcType {spData[i, 1]} not recognized");

                    var paramDirectionVal = spData[i, 2].ToString().Trim().ToUpper();
                    ParameterDirection paramDir;

                    // outCount counts every parameter the procedure writes back, and it becomes
                    // the row count of the result matrix below.
                    switch (paramDirectionVal)
                    {
                        case "INPUT":
                            {
                                paramDir = ParameterDirection.Input;
                                break;
                            }
                        case "OUTPUT":
                            {
                                paramDir = ParameterDirection.Output;
                                outCount += 1;
                                break;
                            }
                        case "INPUTOUTPUT":
                            {
                                paramDir = ParameterDirection.InputOutput;
                                outCount += 1;
                                break;
                            }
                        case "RETURNVALUE":
                            {
                                paramDir = ParameterDirection.ReturnValue;
                                outCount += 1;
                                break;
                            }
                        default:
                            throw new DomainError($"⎕ODBC: ExecStoredProc: procData: Direction {spData[i, 2]} not recognized");
                    }

                    // Convert.ToInt32 accepts numbers and numeric strings; anything else fails and
                    // surfaces as the ExecStoredProc DomainError.
                    int paramSize = Convert.ToInt32(spData[i, 3]);

                    var paramVal = spData[i, 4];

                    procData.Add((paramName, paramType, paramDir, paramSize, paramVal));
                }

                // Build command
                myCommand = new OdbcCommand();
                myCommand.Connection = myConnection;

                if (_trans == true)
                    myCommand.Transaction = myTrans;

                myCommand.CommandType = CommandType.Text;

                // Add parameters and create param placeholder string
                StringBuilder paramList = new StringBuilder();
                bool hasReturn = false;
                // A return value gets no '?' in the argument list; it is bound to the leading "?
                // =" slot instead.
                for (int i = 0; i < procData.Count; i++)
                {
                    if (procData[i].paramDir == ParameterDirection.ReturnValue)
                    {
                        hasReturn = true;
                        continue;
                    }
                    if (paramList.Length > 0) paramList.Append(",");
                    paramList.Append("?");
                }

                for (int i = 0; i < procData.Count; i++)
                {
                    var p = procData[i];
                    var param = new OdbcParameter() { ParameterName = p.paramName, OdbcType = p.paramType, Direction = p.paramDir, Size = p.paramSize, Value = p.paramVal ?? DBNull.Value };
                    // Inserting the return value at index 0 binds it to the first marker, the "?
                    // =" slot, since ODBC matches parameters to markers by position. Example: rows
                    // ret RETURNVALUE, a INPUT and b OUTPUT give Parameters ret, a, b and
                    // CommandText "{? = CALL proc(?,?)}".
                    if (p.paramDir == ParameterDirection.ReturnValue)
                        myCommand.Parameters.Insert(0, param);
                    else
                        myCommand.Parameters.Add(param);

                    // This check runs after the parameter is added, but the thrown error aborts
                    // the call before anything is executed.
                    if (isAceODBC && param.Direction != ParameterDirection.Input)
                        throw new DomainError($"⎕ODBC: ExecStoredProc: procData: Direction: {param.Direction}\r\n Row: {i} not supported for MS Access Ace ODBC driver");
                }

                string returnSlot = hasReturn ? "? = " : "";
                // The doubled braces in the interpolated string produce the literal braces of the
                // ODBC call escape.
                myCommand.CommandText = $"{{{returnSlot}CALL {command}({paramList.ToString()})}}";

                Aval result;

                if (isAceODBC) // Special handling is needed: myCommand.ExecuteNonQuery does not work with ODBC Ace driver. We need to use myCommand.ExecuteReader()
                {
                    // The reader is registered exactly like ExecuteSelectQuery's, so the returned
                    // 1-by-2 array ("RcdNum", id) gives an id to pass to GetRecord, GetRecords or
                    // GetAllRecords.
                    OdbcDataReader reader = myCommand.ExecuteReader();
                    _readcnt++;
                    readers["rs_" + _readcnt.ToString()] = reader;
                    result = new Aval(DT.Char, new int[] { 1, 2 });
                    result.UnPick(0, Aval.MakeChars("RcdNum"));
                    result.UnPick(1, new Aval(_readcnt));
                    // ODBC Ace stored procs should not return anything other than reader!
                }
                else
                {
                    int rtnCode = myCommand.ExecuteNonQuery();
                    // Holds one name/value row for each parameter that is not pure input, in the
                    // command's parameter order, so a return value comes first. With the example
                    // above the result is ("ret", value) then ("b", value).
                    result = new Aval(DT.Char, new int[] { outCount, 2 });

                    var outputOffset = 0;

                    for (int i = 0; i < myCommand.Parameters.Count; i += 1)
                    {
                        var param = myCommand.Parameters[i];

                        if (param.Direction == ParameterDirection.InputOutput
                            || param.Direction == ParameterDirection.Output
                            || param.Direction == ParameterDirection.ReturnValue)
                        {
                            // Values are read from the parameters after execution, when the driver
                            // has written the output values into them.
                            result.UnPick(2 * outputOffset, Aval.MakeChars((string)param.ParameterName));

                            Aval paramOutput = OdbcSharedMethods.GetAvalFromDataElt(param.Value, $"⎕ODBC: Non-APL data in output: Element# {outputOffset}");
                            result.UnPick(1 + 2 * outputOffset, paramOutput);

                            outputOffset += 1;
                        }
                    }
                }
                
                result.IpDemote();
                return result;
            }
            catch (Exception ex)
            {
                // Every failure, including the DomainErrors raised above, reaches the caller as a
                // DomainError prefixed with "⎕ODBC: ExecStoredProc".
                throw new DomainError("⎕ODBC: ExecStoredProc\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Clears the connected flag first, so even if closing the connection throws, later calls
        /// report that no connection exists. The transaction fields and connection string are reset
        /// with no commit or rollback of their own here. readers and the record-set counter are
        /// left as they are.
        /// </summary>
        public void Close()
        {
            try
            {
                _connected = false;

                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection.Dispose();
                    myConnection = null;
                }

                myTrans = null;
                _trans = false;
                _cstr = string.Empty;
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
            finally
            {
                // Runs in finally, so a full collection is forced whether or not closing
                // succeeded.
                GC.Collect();
            }
        }

        /// <summary>
        /// Changes only this instance's culture object; number, currency and percent formats all
        /// take the same decimal and group strings. A value the setters reject, such as an empty
        /// decimal separator, is wrapped in an AplError.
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
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }
        #endregion
        
        #region Private methods
        private object ReFormatValue(object val, string dataType)
        {
            if (dataType == "DateTime")
            {
                return Convert.ToDateTime(DateTime.Parse(val.ToString(), culture, DateTimeStyles.NoCurrentDateDefault)).
                    ToString(DateTimeFormatInfo.CurrentInfo.ShortDatePattern, DateTimeFormatInfo.CurrentInfo);
            }
            else if (dataType == "Decimal")
            {
                return Convert.ToDecimal(val, culture);
            }
            else if (dataType == "String")
            {
                string s = "";

                if ((val is decimal) || (val is int))
                {
                    s = Convert.ToString(val, culture.NumberFormat);
                }
                else
                    s = val.ToString();

                if (s.Length == 0)
                    return DBNull.Value;

                s = s.Replace('ý', '-');

                return s;
            }
            else
                return val;
        }

        /// <summary>
        /// Adds one parameter per DataTable column, in column order, so the order matches the '?'
        /// markers of the INSERT. Each parameter has size 0 and its SourceColumn set to the column
        /// name, which is how adapter.Update fills it from each new row. HasFields picks the name:
        /// "@" plus the column name, or "@" plus the column index.
        /// </summary>
        private void CreateParameters(OdbcCommand oc, DataTable dt, Boolean HasFields)
        {
            String myDataType, myColumnName, myParameter;
            int myLength;
            OdbcType myOdbcDataType = 0;

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                myDataType = dt.Columns[i].DataType.Name;
                myColumnName = dt.Columns[i].ColumnName;
                myLength = dt.Columns[i].MaxLength;

                if (HasFields == true)
                    myParameter = "@" + myColumnName;
                else
                    myParameter = "@" + i.ToString();

                // Column types are matched by .NET type name. A column of any other type, for
                // example Boolean or Int16, stops the insert with an AplError before any row is
                // sent.
                if (myDataType.Equals("String"))
                {
                    myOdbcDataType = OdbcType.VarChar;
                }
                else if (myDataType.Equals("Double"))
                {
                    myOdbcDataType = OdbcType.Double;
                }
                else if (myDataType.Equals("Integer") || myDataType.Equals("Int32"))
                {
                    myOdbcDataType = OdbcType.Int;
                }
                else if (myDataType.Equals("Decimal"))
                {
                    myOdbcDataType = OdbcType.Decimal;
                }
                else if (myDataType.Equals("DateTime"))
                {
                    myOdbcDataType = OdbcType.DateTime;
                }
                else if (myDataType.Equals("Int64"))
                {
                    myOdbcDataType = OdbcType.BigInt;
                }
                else
                {
                    throw new AplError("Parameter type not valid.");
                }

                oc.Parameters.Add(new OdbcParameter(myParameter, myOdbcDataType, 0, myColumnName));
            }
        }
        #endregion
    }
}
