/*
 * Wraps one SQL Server connection for APL callers. Open connects, and BeginTransaction,
 * CommitTransaction and RollbackTransaction manage one shared transaction that later commands
 * join. Exec-style methods run text commands whose values bind to positional @p0, @p1 and so on. A
 * select leaves its data reader open in a table under the key "rs_N" and returns N, which
 * GetRecord, GetRecords and GetAllRecords use to pull rows as Aval arrays. Bulk inserts and stored
 * procedure calls build parameterised commands from table or catalog metadata, and failures are
 * rethrown as AplError, DomainError or ValenceError.
 */
using System;
using System.Data;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;


using Microsoft.Data.SqlClient;

using BrideTo.Data;


namespace BrideTo.Core.Sql
{
    /// <summary>
    /// Holds mutable per-connection state (connection, transaction, last command, open readers), so
    /// one instance serves one session and its calls are made one after another.
    /// </summary>
    public class SqlInstance
    {
        /// <summary>
        /// Set by Open, and reset to null both when opening fails and in Close.
        /// </summary>
        private SqlConnection myConnection;
        /// <summary>
        /// Replaced by each Exec, select and stored procedure call, so it always refers to the most
        /// recent command only.
        /// </summary>
        private SqlCommand myCommand;
        /// <summary>
        /// Meaningful only while _trans is true; each command method attaches it to its command,
        /// because SqlClient rejects a command that runs on a connection with a pending transaction
        /// unless the command carries it.
        /// </summary>
        private SqlTransaction myTrans;
        /// <summary>
        /// Maps keys such as "rs_102" to open SqlDataReader objects. An entry stays until the
        /// record methods find its reader exhausted.
        /// </summary>
        private Hashtable readers = new Hashtable();

// Logging
        internal static string _logpath = @"c:\logsaplnet\";
        internal static string _logfile = @"logdata.txt";

        /// <summary>
        /// Incremented before it is used, so the first select returns id 102, the second 103, and
        /// so on. Ids are never reused within an instance.
        /// </summary>
        private int _readcnt = 101; // will be incremented for each READER
        /// <summary>
        /// True between a successful BeginTransaction and the next commit, rollback or Close.
        /// </summary>
        private bool _trans = false;
        /// <summary>
        /// Stored by Open before the connection is attempted, so it holds the string even when
        /// opening fails, until Close clears it.
        /// </summary>
        private string _cstr = String.Empty;
        private string _query = String.Empty;
        /// <summary>
        /// Gates Exec, the select, insert and record methods, and the stored procedure call.
        /// BeginTransaction checks myConnection instead.
        /// </summary>
        private bool _connected = false;
        /// <summary>
        /// A private, editable copy of the thread's culture at construction. RegionalSettings
        /// changes it and ReFormatValue parses with it. The public format properties below do not
        /// read it.
        /// </summary>
        private CultureInfo culture = new CultureInfo(CultureInfo.CurrentCulture.Name);

        public SqlInstance()
        {

        }

        // Logging
        internal static void LogData(string data)
        {
        }


//========================================================
//==== Public Interface
//=======================================================

        public string connectionString
        {
            get { return _cstr; }
        }

        /// <summary>
        /// Exposes the transaction flag as 1 or 0 rather than a bool, so callers get a plain
        /// number.
        /// </summary>
        public int InTransaction
        {
            get
            {
                return _trans ? 1 : 0;
            }
        }

        /// <summary>
        /// Reads the thread's current culture, so values set through RegionalSettings do not show
        /// up here.
        /// </summary>
        public string dateFormat
        {
            get { return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern; }
        }

        public string decimalSeparator
        {
            get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }

        public string groupSeparator
        {
            get { return CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator; }
        }

        /// <summary>
        /// Must succeed before any command method runs. Calling it again replaces the connection
        /// reference without closing the earlier one.
        /// </summary>
        public void Open(string cstr)
        {
            _cstr = cstr;

            // Only the exact empty string is rejected here. A null string reaches the
            // SqlConnection constructor instead.
            if (cstr == String.Empty) throw new ValenceError("No connection string specified");

            try
            {
                myConnection = new SqlConnection(cstr);
                myConnection.Open();
                // Set only after the connection has actually opened, so a failed Open never marks
                // the instance as connected.
                _connected = true;
            }
            catch (Exception e)
            {
                // Clearing the reference lets GetConnectionState report "Non-existent" and makes
                // BeginTransaction refuse to start.
                myConnection = null;
                throw new DomainError("Check connection string: " + e.Message);
            }
        }

        public string GetConnectionState()
        {
            if (myConnection == null) return "Non-existent";
            // Returns the ConnectionState name, such as "Open" or "Closed".
            return myConnection.State.ToString();
        }

        /// <summary>
        /// SqlClient allows only one pending transaction per connection, so a second call before a
        /// commit or rollback fails and is reported as a DomainError.
        /// </summary>
        public void BeginTransaction()
        {
            if (myConnection == null) throw new AplError("No connection exists");

            try
            {
                myTrans = myConnection.BeginTransaction();
                _trans = true;
            }
            catch (Exception e)
            {
                throw new DomainError("Transactions not supported: " + e.Message);
            }
        }

        /// <summary>
        /// Does nothing when no transaction is active, so a commit without a begin is harmless. The
        /// flag is cleared only after Commit returns.
        /// </summary>
        public void CommitTransaction()
        {
            try
            {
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

        /// <summary>
        /// Like the commit, this does nothing without an active transaction. If Rollback throws,
        /// _trans stays true.
        /// </summary>
        public void RollbackTransaction()
        {
            try
            {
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

        public int Exec(string command, params object[] subValues)
        {
            if (!_connected) throw new AplError("No connection exists");

            try
            {
                // The command text passes through SqlSharedMethods.ReplaceChars with these four
                // characters before it is run. Parameter values are bound separately and are not
                // passed through it.
                command = SqlSharedMethods.ReplaceChars(command, '"', '\'', 'ý', '-');
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                if (_trans) myCommand.Transaction = myTrans;

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = command;
                // Values are named by position only, so the text must use @p0 for the first value,
                // @p1 for the second, and so on. A value with no matching name in the text is
                // still sent.
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
                int r = myCommand.ExecuteNonQuery();

                return r;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Runs exactly the same steps as Exec, and returns the affected row count.
        /// </summary>
        public int ExecuteDeleteQuery(string command, params object[] subValues)
        {
            if (!_connected) throw new AplError("No connection exists");

            try
            {
                command = SqlSharedMethods.ReplaceChars(command, '"', '\'', 'ý', '-');
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                if (_trans) myCommand.Transaction = myTrans;
                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);

                int r = myCommand.ExecuteNonQuery();

                return r;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// The reader stays open after return. Unless the connection string enables multiple active
        /// result sets, SqlClient refuses other commands on this connection until the reader is
        /// read to its end or closed.
        /// </summary>
        public int ExecuteSelectQuery(string command, params object[] subValues)
        {
            if (!_connected) throw new AplError("No connection exists");

            try
            {
                command = SqlSharedMethods.ReplaceChars(command, '"', '\'', 'ý', '-');
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                if (_trans) myCommand.Transaction = myTrans;
                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);

                var r = myCommand.ExecuteReader();

                _readcnt++;
                // The reader is stored before the id is returned, so the id the caller gets always
                // matches an existing entry.
                readers[$"rs_{_readcnt}"] = r;

                return _readcnt;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Returns one row per call as a 1 × field-count array. Once there are no more rows, it
        /// returns a 0 × field-count array, closes the reader and drops its id, so any later call
        /// with that id fails.
        /// </summary>
        public Aval GetRecord(int rcdSetId)
        {
            if (!_connected) throw new AplError("No connection exists");

            SqlDataReader r = null;
            try
            {
                string id = $"rs_{rcdSetId}";
                // The DomainError thrown here is caught below and rethrown as an AplError that
                // carries the same message.
                if (!readers.Contains(id)) throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

                r = (SqlDataReader)readers[id];
                int fldCnt = r.FieldCount;

                Aval res;
                // A result with no rows is closed on the first call, without attempting a Read.
                if (!r.HasRows)
                {
                    readers.Remove(id);
                    r.Close();
                    res = new Aval(DT.Aval, new int[] { 0, fldCnt });
                }
                else
                {
                    if (r.Read())
                    {
                        res = new Aval(DT.Aval, new int[] { 1, fldCnt });
                        IDataRecord vals = r;
                        for (int ctr = 0; ctr < fldCnt; ctr++)
                        {
                            object o = vals.GetValue(ctr);
                            // Each column value is converted on its own. The message names the
                            // record set and the column index, which is reported when a value has
                            // no APL form.
                            Aval tmp = SqlSharedMethods.GetAvalFromDataElt(o, $"⎕SQL: Non-APL data in Record Id:{rcdSetId} Element# {ctr}");
                            res.UnPick(ctr, tmp);
                        }
                    }
                    else
                    {
                        readers.Remove(id);
                        r.Close();
                        res = new Aval(DT.Aval, new int[] { 0, fldCnt });
                    }
                }
                res = Aval.Demote(res);
                return res;
            }
            catch (Exception e)
            {
                // A reader closed by an earlier failure gets a clearer message than the raw
                // SqlClient one.
                if ((r != null) && (r.IsClosed)) throw new AplError($"Record Set Id: {rcdSetId} is closed.");
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Checks the id here, then passes the reader, the readers table, the id and the "⎕SQL"
        /// label to the shared implementation, which builds the result.
        /// </summary>
        internal Aval GetAllRecords(Apl apl, int rcdSetId)
        {
            if (!_connected) throw new AplError("No connection exists");

            string id = $"rs_{rcdSetId}";
            if (!readers.Contains(id)) throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

            var r = (SqlDataReader)readers[id];
            return SqlSharedMethods.GetAllRecords(apl, r, readers, rcdSetId, "⎕SQL");
        }

        /// <summary>
        /// Works like GetAllRecords, but also passes nRcds through to the shared implementation.
        /// </summary>
        internal Aval GetRecords(Apl apl, int rcdSetId, int nRcds)
        {
            if (!_connected) throw new AplError("No connection exists");

            string id = $"rs_{rcdSetId}";
            if (!readers.Contains(id)) throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

            var r = (SqlDataReader)readers[id];
            return SqlSharedMethods.GetRecords(apl, r, readers, rcdSetId, nRcds, "⎕SQL");
        }

        /// <summary>
        /// data is rows × columns. With field_names "*", values match the table's columns by
        /// position. Otherwise field_names is a comma list whose order must match the data columns.
        /// </summary>
        public void ExecuteInsertQuery(string tablename, string field_names, object[,] data)
        {
            if (!_connected) throw new AplError("No connection exists");

            try
            {
                int cols = 0;
                // The column count is taken from the data array, not from field_names or the
                // table.
                cols = data.GetLength(1);

                LogData("Inserting multiple rows");

                SqlDataAdapter da = new SqlDataAdapter();

                string inscmd = string.Empty;
                string fields = string.Empty;
                string sfields = string.Empty;
                char[] delimiter = { ',' };

                // For example, three data columns give "INSERT INTO T VALUES (@0,@1,@2)".
                // CreateParameters later names its parameters by column index, so they line up.
                if (field_names == "*") // Match the fields by the index
                {
                    for (int c = 0; c < cols; c++)
                    {
                        fields += "@" + c.ToString() + ",";
                    }

                    fields = fields.TrimEnd(delimiter);
                    inscmd = "INSERT INTO " + tablename + " VALUES (" + fields + ")";

                    this.InsertWithoutFields(tablename, inscmd, data, cols);

                    return;
                }

                LogData("Insert fields: " + field_names);

                // For example, "a, b" gives sfields "a, b" (entries not trimmed) and fields
                // "@a,@b" (trimmed). The "@" names must match the column names the schema query
                // returns, because CreateParameters names parameters after those columns.
                string[] n = field_names.Split(',');
                LogData("Length: " + n.Length.ToString());
                for (int i = 0; i < n.Length; i++)
                {
                    sfields += n[i] + ",";
                    fields += "@" + n[i].Trim() + ",";
                }

                sfields = sfields.TrimEnd(delimiter);
                fields = fields.TrimEnd(delimiter);

                inscmd = "INSERT INTO " + tablename + "(" + sfields + ") " +
                         "VALUES (" + fields + ")";

                LogData("Insert command: " + inscmd);

                this.InsertWithFields(tablename, inscmd, data, cols, sfields);
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Runs a query that matches no rows, to get a DataTable with the listed columns in the
        /// listed order. Each data row is added as a new DataRow, and the adapter's Update then
        /// runs the INSERT once per added row.
        /// </summary>
        private void InsertWithFields(string tablename, string inscmd, object[,] data, int cols, string sfields)
        {
            try
            {
                SqlCommand oc = new SqlCommand();
                oc.CommandType = System.Data.CommandType.Text;
                oc.CommandText = inscmd;
                oc.Connection = myConnection;
                if (_trans) oc.Transaction = myTrans;
                // The WHERE 0<>0 clause is always false, so Fill loads the column definitions but
                // no rows.
                string selqry = "SELECT " + sfields + " FROM " + tablename + " WHERE 0<>0";
                SqlDataAdapter dao = new SqlDataAdapter();

                // The select also has to carry the transaction, because SqlClient rejects a
                // command on a connection with a pending transaction unless it is enlisted.
                if (_trans)
                {
                    dao.SelectCommand = new SqlCommand(selqry, myConnection, myTrans);
                    dao.InsertCommand = oc;
                }
                else
                {
                    dao.SelectCommand = new SqlCommand(selqry, myConnection);
                    dao.InsertCommand = oc;
                }

                DataSet ds = new DataSet();
                dao.Fill(ds, tablename);

                DataTable dt = ds.Tables[tablename];

                if (data != null)
                {
                    DataRow dr;
                    int rows = data.GetLength(0);
                    LogData("Insert data rows length: " + cols.ToString());

                    for (int x = 0; x < rows; x++)
                    {
                        dr = dt.NewRow();
                        for (int y = 0; y < cols; y++)
                        {
                            // Any cell that is itself an array, such as a nested APL value, is
                            // stored as SQL NULL instead of being converted.
                            if (data[x, y] is Array)
                            {
                                dr[y] = DBNull.Value;
                            }
                            else
                            {
                                var colval = data[x, y];
                                // Columns are filled by index, so data column y goes into the y-th
                                // selected column. If the data has more columns than the select
                                // returned, the DataRow indexer throws.
                                dr[y] = colval;
                            }
                        }

                        dt.Rows.Add(dr);
                    }
                }
                else
                {
                    ds.Clear();
                    ds.Dispose();
                    dao.Dispose();
                    return;
                }

                // Parameters must exist before Update, because the adapter copies each row's
                // values into them through their source-column mapping.
                this.CreateParameters(oc, dt, true);

                // Update is skipped when no row was added, for example when the data has zero
                // rows.
                if (dt.DataSet.HasChanges())
                {
                    dao.Update(dt);
                }

                ds.Clear();
                ds.Dispose();
                dao.Dispose();
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Does the same as InsertWithFields for the "*" form, selecting every table column in
        /// table order and using positional parameter names. Only this path passes its INSERT text
        /// through ReplaceChars.
        /// </summary>
        private void InsertWithoutFields(string tablename, string inscmd, object[,] data, int cols)
        {
            try
            {
                
                inscmd = SqlSharedMethods.ReplaceChars(inscmd, '"', '\'', 'ý', '-');

                SqlCommand oc = new SqlCommand();
                oc.CommandType = System.Data.CommandType.Text;
                oc.CommandText = inscmd;
                oc.Connection = myConnection;
                if (_trans)
                {
                    oc.Transaction = myTrans;
                }

                // Uses SELECT * so that DataTable column y is table column y, which matches
                // parameter @y in the INSERT.
                string selqry = "SELECT * FROM " + tablename + " WHERE 0<>0";
                SqlDataAdapter dao = new SqlDataAdapter();

                if (_trans)
                {
                    dao.SelectCommand = new SqlCommand(selqry, myConnection, myTrans);
                    dao.InsertCommand = oc;
                }
                else
                {
                    dao.SelectCommand = new SqlCommand(selqry, myConnection);
                    dao.InsertCommand = oc;
                }

                DataSet ds = new DataSet();
                dao.Fill(ds, tablename);

                DataTable dt = ds.Tables[tablename];

                if (data != null)
                {
                    DataRow dr;
                    int rows = data.GetLength(0);

                    for (int x = 0; x < rows; x++)
                    {
                        dr = dt.NewRow();
                        for (int y = 0; y < cols; y++)
                        {
                            if (data[x, y] is Array)
                            {
                                dr[y] = DBNull.Value;
                            }
                            else
                            {
                                var colval = data[x, y];
                                dr[y] = colval;
                            }
                        }

                        dt.Rows.Add(dr);
                    }
                }
                else
                {
                    ds.Clear();
                    ds.Dispose();
                    dao.Dispose();
                    return;
                }

                // Passing false makes the parameters @0, @1 and so on, matching the VALUES list
                // built in ExecuteInsertQuery.
                this.CreateParameters(oc, dt, false);

                if (dt.DataSet.HasChanges())
                {
                    dao.Update(dt);
                }

                ds.Clear();
                ds.Dispose();
                dao.Dispose();
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Describes one stored procedure parameter as read from the catalog: its name including
        /// the "@", its mapped SqlDbType, its direction, and its length in characters for character
        /// types.
        /// </summary>
        public class SpParamInfo
        {
            public String PName { get; set; }
            public SqlDbType PType { get; set; }
            public ParameterDirection PDirection { get; set; }
            public short PMaxCharLen { get; set; }
        }

        /// <summary>
        /// Lists the procedure's parameters in parameter_id order. Any exception ends the read, and
        /// the list gathered so far is returned, possibly empty, so a failed lookup only shows up
        /// later as missing parameters.
        /// </summary>
        private List<SpParamInfo> GetStoredProcParamsInfo(string storedProcName)
        {
            List<SpParamInfo> pInfo = new List<SpParamInfo>();
            SqlDataReader rdr = null;

            try
            {
                
                SqlCommand cmd = new SqlCommand();
                if (_trans) cmd.Transaction = myTrans;
                cmd.Connection = myConnection;
                cmd.CommandType = CommandType.Text;

                StringBuilder sqlQry = new StringBuilder();

                sqlQry.Append(
                    "SELECT SCHEMA_NAME(SCHEMA_ID) AS[Schema],SO.name AS[ObjectName],"
                    );
                sqlQry.Append(
                    " SO.Type_Desc AS[ObjectType(UDF / SP)], P.parameter_id AS[ParameterID],"
                    );
                sqlQry.Append(
                    " P.name AS[ParameterName], TYPE_NAME(P.user_type_id) AS[ParameterDataType],"
                    );
                sqlQry.Append(
                    " P.max_length AS[ParameterMaxBytes], P.is_output AS[IsOutPutParameter]"
                    );
                sqlQry.Append(
                    " FROM sys.objects AS SO INNER JOIN sys.parameters AS P"
                    );
                sqlQry.Append(
                    " ON SO.OBJECT_ID = P.OBJECT_ID"
                    );
                // OBJECT_ID resolves the name as the call does, with or without its schema, so
                // one procedure's parameters are listed.
                sqlQry.Append(
                    "  WHERE SO.OBJECT_ID = OBJECT_ID(@procName)"
                    );
                sqlQry.Append(
                    " ORDER BY[Schema], SO.name, P.parameter_id"
                    );

                cmd.CommandText = sqlQry.ToString();
                // The name is bound as a parameter rather than concatenated into the query, and
                // null is sent as DBNull.
                cmd.Parameters.AddWithValue("@procName", (object)storedProcName ?? DBNull.Value);

                rdr = cmd.ExecuteReader();

                int numfields = rdr.FieldCount;

                while (rdr.Read())
                {
                    var pinf = new SpParamInfo();

                    // The reads below use column positions from the SELECT: 4 is the parameter
                    // name, 5 the type name, 6 max_length in bytes, and 7 is_output.
                    pinf.PName = rdr.GetValue(4).ToString();
                    var val = rdr.GetValue(5);
                    // Catalog type names parse case-insensitively, so "nvarchar" becomes NVarChar
                    // and "int" becomes Int. A name that does not parse leaves PType at the enum's
                    // zero value, BigInt.
                    if (Enum.TryParse(typeof(SqlDbType), rdr.GetValue(5).ToString(), true, out var result))
                        pinf.PType = (SqlDbType)result;

                    var paramval = rdr.GetValue(7).ToString();
                    if ((bool)rdr.GetValue(7))
                        pinf.PDirection = ParameterDirection.Output;
                    else
                        pinf.PDirection = ParameterDirection.Input;

                    // max_length is in bytes. Single-byte types keep it as-is, and N-types halve
                    // it, so nvarchar(50) with 100 bytes gives 50. A (max) type reports -1, giving
                    // -1 or 0 here, and no Size is set later.
                    if ((pinf.PType == SqlDbType.Char) || (pinf.PType == SqlDbType.VarChar))
                        pinf.PMaxCharLen = (short)rdr.GetValue(6);
                    else if ((pinf.PType == SqlDbType.NChar) || (pinf.PType == SqlDbType.NVarChar))
                        pinf.PMaxCharLen = Convert.ToInt16(Convert.ToInt16(rdr.GetValue(6)) / 2);
                    else
                        pinf.PMaxCharLen = 0;

                    pInfo.Add(pinf);
                }
            }
            catch
            {}
            finally
            {
                if (rdr != null)
                    rdr.Close();
            }

            return pInfo;
        }


        /// <summary>
        /// field_names is a comma list such as "id, total out, note inout". data holds values only
        /// for In and InOut entries, in list order. The result is one row per Out or InOut
        /// parameter, holding its name and its returned value.
        /// </summary>
        public Aval ExecuteStoredProcedure(string command, string field_names, object[] data)
        {
            Aval res;
            object[,] output = new object[0, 0];
            if (!_connected) throw new AplError("No connection exists");

            // Runs before the try block. Lookup errors are absorbed inside the helper, so an
            // unknown procedure only leaves every listed name unmatched.
            List<SpParamInfo> spInfo = this.GetStoredProcParamsInfo(command);

            try
            {
                // ----- Create a command with the stored procedure name
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandText = command;
                myCommand.CommandType = System.Data.CommandType.StoredProcedure;

                // ----- Parse field names
                string[] params_names = new string[0];

                // ----- passing transaction to the command object
                if (_trans) myCommand.Transaction = myTrans;

                field_names = field_names.Trim();
                // With an empty list no parameters are added and data is never indexed, which is
                // why the one-argument overload can pass null.
                if (!field_names.Equals(""))
                    params_names = field_names.Split(",");

                int j;
                int outcount = 0;
                if (params_names.Length > 0)
                {
                    int ds_loc = 0;
                    for (int i = 0; i < params_names.Length; i++)
                    {
                        string col_name = params_names[i].Trim();

                        var words = col_name.Split(' ');
                        string fname = col_name;
                        // Only a name followed by exactly one word gets a direction. "IN" and
                        // "INOUT" map as spelled, and any other word, such as "OUT", means Output.
                        // A name with no second word, or with extra spaces that produce more
                        // words, stays Input.
                        string pdirstr = ((words.Length == 2) ? words[1] : "In").ToUpper();
                        ParameterDirection pdir = pdirstr == "IN" ? ParameterDirection.Input : (pdirstr == "INOUT") ? ParameterDirection.InputOutput : ParameterDirection.Output;
                        if (words.Length > 0)
                            fname = "@" +  words[0];

                        for (j = 0; j < spInfo.Count; j++)
                        {
                            if (spInfo[j].PName == fname)
                            {
                                SqlParameter param = new SqlParameter();
                                param.ParameterName = spInfo[j].PName;
                                param.SqlDbType = spInfo[j].PType;
                                param.Direction = pdir;

                                switch (pdir)
                                {
                                    case ParameterDirection.Input:
                                        {
                                            // ds_loc counts Output entries seen so far, so the
                                            // index skips them. For "id, total out, note inout"
                                            // with data {5, "hi"}, id takes data[0] and note takes
                                            // data[2-1], which is "hi".
                                            param.Value = data[i - ds_loc];
                                            break;
                                        }
                                    case ParameterDirection.Output:
                                        {
                                            ds_loc++;
                                            outcount++;
                                            break;
                                        }
                                    case ParameterDirection.InputOutput:
                                        {
                                            param.Value = data[i - ds_loc];
                                            outcount++;
                                            break;
                                        }
                                    case ParameterDirection.ReturnValue:
                                        {
                                            break;
                                        }
                                }

                                // Sizing character parameters from the catalog lets output values
                                // come back at full length instead of being cut to the input
                                // value's size.
                                if (spInfo[j].PMaxCharLen > 0)
                                    param.Size = spInfo[j].PMaxCharLen;
                                myCommand.Parameters.Add(param);
                            }
                        }

                    }
                }
                // Result sets from the procedure are not read. Only output parameters are
                // collected.
                int numfields = myCommand.ExecuteNonQuery();

                // A call with no Out or InOut parameters returns an empty 0 × 0 array.
                if (outcount == 0) return new Aval(DT.Aval, new int[] { 0, 0 });

                res = new Aval(DT.Aval, new int[] { outcount, 2 });

                output = new object[outcount, 2];

                int row = 0;
                for (int i = 0; i < myCommand.Parameters.Count; i++)
                {
                    if ((myCommand.Parameters[i].Direction == ParameterDirection.InputOutput) ||
                     (myCommand.Parameters[i].Direction == ParameterDirection.Output))
                    {
                        // Row-major layout: with two outputs, items 0 and 1 are the first name and
                        // value, and items 2 and 3 are the second. Names keep their "@".
                        res.UnPick(2 * row, Aval.MakeChars(myCommand.Parameters[i].ParameterName, true));
                        object o = myCommand.Parameters[i].Value;
                        Aval tmp = SqlSharedMethods.GetAvalFromDataElt(o, $"⎕SQL: Non-APL data in output: Element# {row}");
                        res.UnPick(1 + 2 * row, tmp);
                        row++;
                    }
                }
                res = Aval.Demote(res);
                return res;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Runs the procedure with no parameters, and returns an empty array unless an exception
        /// occurs.
        /// </summary>
        public Aval ExecuteStoredProcedure(string command)
        {
            return ExecuteStoredProcedure(command, "", null);
        }

        /// <summary>
        /// Clears the connected flag first, so command methods refuse to run even if closing the
        /// connection throws. The transaction reference and connection string are reset so a later
        /// Open starts clean.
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
                _cstr = String.Empty;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
            finally
            {
                // Runs on both the success and the failure path.
                GC.Collect();
            }
        }

//====================================
//====  PRIVATE METHODS
//====================================

        public void RegionalSettings(string dateFormat, string decimalSeparator, string numberGroup)
        {
            try
            {
                // These settings change only the private culture field that ReFormatValue uses.
                // The thread culture, and the format properties above that read it, are unchanged.
                culture.DateTimeFormat.ShortDatePattern = dateFormat;

                culture.NumberFormat.CurrencyDecimalSeparator = decimalSeparator;
                culture.NumberFormat.CurrencyGroupSeparator = numberGroup;
                culture.NumberFormat.NumberDecimalSeparator = decimalSeparator;
                culture.NumberFormat.NumberGroupSeparator = numberGroup;
                culture.NumberFormat.PercentDecimalSeparator = decimalSeparator;
                culture.NumberFormat.PercentGroupSeparator = numberGroup;
            }
            catch (Exception e) { throw new AplError(e.Message); }
        }

        /// <summary>
        /// dataType is a .NET type name such as "DateTime", "Decimal" or "String". Any other name
        /// returns the value unchanged.
        /// </summary>
        private object ReFormatValue(object val, string dataType)
        {
            if (dataType == ("DateTime"))
            {
                string d = val.ToString();
                // Parses with the private culture and then formats with the thread's short date
                // pattern, so the returned string is in the thread's format. NoCurrentDateDefault
                // gives a time-only string the minimum date instead of today's.
                DateTime dt_result = DateTime.Parse(d, culture, DateTimeStyles.NoCurrentDateDefault);
                string s = Convert.ToDateTime(dt_result).ToString(DateTimeFormatInfo.CurrentInfo.ShortDatePattern, DateTimeFormatInfo.CurrentInfo);
                return s;
            }
            else if (dataType.Equals("Decimal"))
            {
                // With decimalSeparator "," set through RegionalSettings, the input "1,5" becomes
                // 1.5m.
                decimal dec_val = Convert.ToDecimal(val, culture);
                return dec_val;
            }
            else if (dataType == "String")
            {
                string s = "";
                if ((val is decimal) || (val is int))
                {
                    s = Convert.ToString(val, culture.NumberFormat);
                }
                else
                {
                    s = val.ToString();
                }
                // An empty result is sent as SQL NULL instead of an empty string.
                if (s.Length == 0)
                {
                    return DBNull.Value;
                }
                // Any 'ý' in the string is replaced with '-'.
                s = s.Replace('ý', '-');
                return s;
            }
            else
            {
                return val;
            }
        }

        private void CreateParameters(SqlCommand oc, DataTable dt, bool HasFields)
        {
            int col_length = 0;
            string col_dt, col_name, par_name;
            SqlDbType col_sqltype = SqlDbType.BigInt;
            for (int dtcol = 0; dtcol < dt.Columns.Count; dtcol++)
            {
                col_dt = dt.Columns[dtcol].DataType.Name;
                col_name = dt.Columns[dtcol].ColumnName;
                col_length = dt.Columns[dtcol].MaxLength;
                if (HasFields) par_name = "@" + col_name;
                else par_name = "@" + dtcol.ToString();

                // Only these .NET column types are mapped. Any other type, for example Boolean or
                // byte[], stops the whole insert with "Parameter type not valid."
                if (col_dt.Equals("String")) col_sqltype = SqlDbType.NVarChar;
                else if (col_dt.Equals("Double")) col_sqltype = SqlDbType.Float;
                else if ((col_dt.Equals("Integer")) || (col_dt.Equals("Int32"))) col_sqltype = SqlDbType.Int;
                else if (col_dt.Equals("Decimal")) col_sqltype = SqlDbType.Decimal;
                else if (col_dt.Equals("DateTime")) col_sqltype = SqlDbType.DateTime;
                else if (col_dt.Equals("Int64")) col_sqltype = SqlDbType.BigInt;
                else
                    throw new AplError("Parameter type not valid.");

                // Size 0 leaves the parameter size to be inferred from each value as it is sent.
                oc.Parameters.Add(new SqlParameter(par_name, col_sqltype, 0, col_name));
            }
        }

    }
}
