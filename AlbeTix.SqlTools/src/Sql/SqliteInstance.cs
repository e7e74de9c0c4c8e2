/*
 * Wraps one SQLite connection for callers that exchange data as Aval values. It opens the
 * connection, can hold one transaction, and runs text commands with positional parameters. A
 * select query leaves its data reader open and returns an integer id, and the reader is stored
 * under the key "rs_<id>". GetRecord, GetRecords and GetAllRecords later look that reader up by id
 * and read rows from it. Every executor checks the _connected flag, which Open sets and Close
 * clears, and attaches the open transaction while _trans is set, so BeginTransaction must come
 * before any command meant to join it. Bulk inserts build a parameterised INSERT and send the rows
 * through a SQLiteDataAdapter, whose zero-row schema query supplies the column types.
 */
using AlbeTix.SqlTools.Sql;
using BrideTo.Core;
using BrideTo.Data;
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Data;
using System.Data.SQLite;
using System.Globalization;

namespace AlbeTix.SqlTools.Sql
{
    /// <summary>
    /// One instance keeps a single connection, a single transaction and the most recent command in
    /// fields, so each Exec-style call replaces myCommand for the whole instance.
    /// </summary>
    public class SqliteInstance
    {
	    /// <summary>
	    /// Null until Open succeeds, and reset to null by Close or by a failed Open.
	    /// </summary>
	    private SQLiteConnection myConnection;
        private SQLiteCommand myCommand;
        /// <summary>
        /// Only meaningful while _trans is true; commit and rollback clear the flag but leave this
        /// reference in place until Close.
        /// </summary>
        private SQLiteTransaction myTrans;
		private bool _trans;
		/// <summary>
		/// Set only after the provider opens the connection; every query and insert method checks
		/// it before doing any work.
		/// </summary>
		private bool _connected;
        /// <summary>
        /// Maps keys such as "rs_102" to open SQLiteDataReader objects; GetRecord removes and
        /// closes an entry once its reader has no more rows.
        /// </summary>
        private Hashtable readers = new Hashtable();
        /// <summary>
        /// Incremented before each use, so the first record set id is 102, then 103, and so on;
        /// Close does not reset it, so ids keep growing for the life of the instance.
        /// </summary>
        private int _readcnt = 101;
        /// <summary>
        /// Assigned at the start of Open before any validation, so it keeps the last string passed
        /// in even when opening fails.
        /// </summary>
        private string _cstr = string.Empty;
        private string _query = string.Empty;
        /// <summary>
        /// A private copy of the current culture that only RegionalSettings edits; the dateFormat
        /// and separator properties below read CultureInfo.CurrentCulture, not this copy.
        /// </summary>
        private CultureInfo culture = new CultureInfo(CultureInfo.CurrentCulture.Name);
        internal static string _logpath = @"c:\logsaplnet\";
        internal static string _logfile = "logdata.txt";

        internal static void LogData(string data)
        {
        }

        public string connectionString
        {
            get { return _cstr; }
        }

        /// <summary>
        /// Reports the transaction flag as 1 or 0 rather than as a bool.
        /// </summary>
        public int InTransaction
        {
            get {
                return _trans ? 1 : 0;
            }
        }

        /// <summary>
        /// Reads the current thread culture, giving for example "M/d/yyyy" under en-US;
        /// RegionalSettings does not change the value returned here.
        /// </summary>
        public string dateFormat
        {
            get
            {
                return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            }
        }

        public string decimalSeparator
        {
            get
            {
                return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            }
        }

        public string groupSeparator
        {
            get
            {
                return CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;
            }
        }

        /// <summary>
        /// Stores the connection string, opens a new SQLiteConnection and marks the instance
        /// connected. Any failure while constructing or opening is rethrown as DomainError carrying
        /// the provider message.
        /// </summary>
        public void Open(string cstr)
		{
            _cstr = cstr;

            // Only the exact empty string is rejected here; any other value goes on to the
            // provider.
            if (cstr == String.Empty)
				throw new ValenceError("No connection string specified");

			try
			{
				myConnection = new SQLiteConnection(_cstr);
                myConnection.Open();
                _connected = true;
            }
			catch(Exception ex)
			{
				// Dropping the failed connection object makes GetConnectionState report
				// "Non-existent" and makes BeginTransaction refuse.
				myConnection = null;
				throw new DomainError("Check connection string: " + ex.Message);
            }
		}

		/// <summary>
		/// Returns the provider ConnectionState name, such as "Open" or "Closed", or "Non-existent"
		/// when no connection object exists.
		/// </summary>
		public string GetConnectionState()
		{
			return myConnection == null ? "Non-existent" : myConnection.State.ToString();
		}

		/// <summary>
		/// Guards on myConnection rather than _connected; any provider exception while starting the
		/// transaction becomes DomainError with the provider message.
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
			catch(Exception ex)
			{
				throw new DomainError("Transactions not supported: " + ex.Message);
			}

		}

		/// <summary>
		/// Does nothing when no transaction is active. _trans is cleared only after Commit returns,
		/// so a failed commit leaves the flag set and later commands still attach myTrans.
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
			catch(Exception ex)
			{
				throw new AplError(ex.Message);
			}
		}

		/// <summary>
		/// Mirrors CommitTransaction: it does nothing when no transaction is active and clears the
		/// flag only after Rollback succeeds.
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
			catch(Exception ex)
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
                // The character substitution is applied only to the command text, before any
                // parameter is bound, so parameter values pass through unchanged.
                command = SqlSharedMethods.ReplaceChars(command, '\"', '\'', (char)0xFD, '-');
                myCommand = new SQLiteCommand();
				myCommand.Connection = myConnection;
                if (_trans)
                {
                    // Without this, the statement would not be part of the open transaction and
                    // RollbackTransaction would not undo it.
                    myCommand.Transaction = myTrans;
                }
                myCommand.CommandType = CommandType.Text;
				myCommand.CommandText = command;
				// Parameter names are "@p" plus the zero-based index, which differs from the "@0"
				// style used by the insert helpers.
				for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
		        return myCommand.ExecuteNonQuery();  				
			}
			catch(Exception ex)
			{
				throw new AplError(ex.Message);
			}
		}

        public int ExecuteDeleteQuery(string command, params object[] subValues)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                command = SqlSharedMethods.ReplaceChars(command, '\"', '\'', (char)0xFD, '-');
                myCommand = new SQLiteCommand();
                myCommand.Connection = myConnection;
                if (_trans)
                {
                    myCommand.Transaction = myTrans;
                }
                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
                return myCommand.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }

        /// <summary>
        /// Executes a query and keeps its reader open in the readers table instead of reading it.
        /// The returned id is the key the record-fetching methods need, and the reader stays open
        /// until it is drained.
        /// </summary>
        public int ExecuteSelectQuery(string command, params object[] subValues)
        {
            if (!_connected)
            {
                throw new AplError("No connection exists");
            }

            try
            {
                command = SqlSharedMethods.ReplaceChars(command, '\"', '\'', (char)0xFD, '-');
                myCommand = new SQLiteCommand();
                myCommand.Connection = myConnection;
                if (_trans)
                {
                    myCommand.Transaction = myTrans;
                }
                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
                SQLiteDataReader reader = myCommand.ExecuteReader();

                // The counter is bumped before it is stored, so the id returned always matches the
                // key just written, for example 102 and "rs_102".
                _readcnt++;
                readers["rs_" + _readcnt.ToString()] = reader;
                return _readcnt;
            }
            catch (System.Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }

        /// <summary>
        /// Returns the next row of a stored reader as a 1×cols Aval, or a 0×cols Aval once no rows
        /// remain. An unknown id raises DomainError inside the try, so the caller receives it
        /// rewrapped as AplError carrying the same message.
        /// </summary>
        public Aval GetRecord(int rcdSetId)
        {
            if (!_connected)
                throw new AplError("No connection exists");
            Aval data;
            SQLiteDataReader reader = null;
            try
            {
                string sRcdSetId = "rs_" + rcdSetId.ToString();
                if (!readers.Contains(sRcdSetId))
                {
                    throw new DomainError("Invalid Record Set Id: " + rcdSetId.ToString());
                }

                reader = (SQLiteDataReader)readers[sRcdSetId];
                int cols = reader.FieldCount;
                // A result with no rows is closed and unregistered on the first call, so any later
                // call with this id fails as an invalid id.
                if (!reader.HasRows)
                {
                    readers.Remove(sRcdSetId);
                    reader.Close();
                    data = new Aval(DT.Char, 0, cols);
                }
                else if (reader.Read())
                {
                    data = new Aval(DT.Char, 1, cols);
                    IDataRecord drec = (IDataRecord)reader;
                    for (int i = 0; i < cols; i++)
                    {
                        // The message names the record set and the zero-based column index so that
                        // a conversion failure can be traced to one cell.
                        string eltMsg = $"⎕SQlite: Non-APL data in Record Id:{rcdSetId} Element# {i}";
                        Aval celt = SqlSharedMethods.GetAvalFromDataElt(drec.GetValue(i), eltMsg);
                        // Each converted cell is placed at its column position, keeping the row in
                        // the reader's column order.
                        data.UnPick(i, celt);
                    }
                }
                else
                {
                    // This is the end of the rows: the reader is closed and its key removed, so
                    // the id cannot be used again.
                    readers.Remove(sRcdSetId);
                    reader.Close();
                    data = new Aval(DT.Char, 0, cols);
                }
                data = Aval.Demote(data);
                return data;
            }
            catch (System.Exception exception)
            {
                // A reader still registered but already closed produces an error naming the id
                // instead of the provider message.
                if (reader != null && reader.IsClosed)
                {
                    throw new AplError($"Record Set Id: {rcdSetId} is closed.");
                }
                throw new AplError(exception.Message);
            }
        }

        /// <summary>
        /// Validates the id, then hands the reader, the readers table and the id to
        /// SqlSharedMethods.GetAllRecords. Because the DomainError here is thrown outside any try,
        /// it reaches the caller unwrapped, unlike in GetRecord.
        /// </summary>
        internal Aval GetAllRecords(Apl apl, int rcdSetId)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            string sRcdSetId = "rs_" + rcdSetId.ToString();
            if (!readers.Contains(sRcdSetId))
            {
                throw new DomainError("Invalid Record Set Id: " + rcdSetId.ToString());
            }
            SQLiteDataReader reader = (SQLiteDataReader)readers[sRcdSetId];
            return SqlSharedMethods.GetAllRecords(apl, reader, readers, rcdSetId, "⎕SQLite");
        }

        /// <summary>
        /// Same validation as GetAllRecords, and passes nRcds so that SqlSharedMethods reads up to
        /// that many rows from the stored reader.
        /// </summary>
        internal Aval GetRecords(Apl apl, int rcdSetId, int nRcds)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            string sRcdSetId = "rs_" + rcdSetId.ToString();
            if (!readers.Contains(sRcdSetId))
            {
                throw new DomainError("Invalid Record Set Id: " + rcdSetId.ToString());
            }
            SQLiteDataReader reader = (SQLiteDataReader)readers[sRcdSetId];
            return SqlSharedMethods.GetRecords(apl, reader, readers, rcdSetId, nRcds, "⎕SQLite");
        }

        public void ExecuteInsertQuery(string tablename, string field_names, object[,] data)
		{
            if (!_connected)
                throw new AplError("No connection exists");

            try
			{
                int cols = 0;
                cols = data.GetLength(1);
                LogData($"Inserting {cols} columns");

                string insert_sql = String.Empty;
                string insert_ds = String.Empty;
                string insert_names = String.Empty;
                char[] TrimChars = { ',' };
                if (field_names == "*" || String.IsNullOrEmpty(field_names))
                {
                    for(int i=0;i<cols;i++)
                    {
                        insert_ds = insert_ds + "@" + i.ToString() + ",";
                    }
                    // Removes only the trailing comma; with zero columns the statement ends in
                    // "VALUES ()".
                    insert_ds = insert_ds.TrimEnd(TrimChars);
                    insert_sql = "INSERT INTO " + tablename + " VALUES (" + insert_ds + ")";
                    InsertWithoutFields(tablename, insert_sql, data, cols);
                }
                else
                {
                    LogData("Insert fields: " + field_names);
                    // Names are split on commas without trimming, and the placeholder count
                    // follows fields.Length while the row loop follows cols, so callers must keep
                    // the two equal.
                    string[] fields = field_names.Split(',');
                    LogData("Length: " + fields.Length);
                    for (int i = 0; i < fields.Length; i++)
                    {
                        insert_names = insert_names + fields[i] + ",";
                        insert_ds = insert_ds + "@" + i.ToString() + ",";
                    }
                    insert_names = insert_names.TrimEnd(TrimChars);
                    insert_ds = insert_ds.TrimEnd(TrimChars);
                    insert_sql = "INSERT INTO " + tablename + "(" + insert_names + ") VALUES (" + insert_ds + ")";
                    LogData("Insert command: " + insert_sql);
                    // The joined field list is passed on so the schema query selects exactly these
                    // columns in this order.
                    InsertWithFields(tablename, insert_sql, data, cols, insert_names);
                }
            }
            catch(System.Exception exception)
			{
				throw new AplError(exception.Message);
			}
		}

        /// <summary>
        /// Loads an empty table holding the schema of the named fields, adds each data row as a new
        /// DataRow, and lets the adapter's Update run the INSERT once per added row. Data column j
        /// is matched to schema column j, which follows the order of the field list.
        /// </summary>
        private void InsertWithFields(string tablename, string inscmd, object[,] data, int cols, string sfields)
        {
            try
            {
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = inscmd;
                cmd.Connection = myConnection;
                if (_trans)
                {
                    cmd.Transaction = myTrans;
                }

                // The always-false condition returns no rows but still gives the DataTable its
                // column names and .NET types, which ReFormatValue and CreateParameters depend on.
                string sql = "SELECT " + sfields + " FROM " + tablename + " WHERE 0<>0";
                SQLiteDataAdapter oda = new SQLiteDataAdapter();

                if (_trans)
                {
                    // The schema query must run inside the open transaction when there is one, so
                    // it uses the three-argument constructor.
                    oda.SelectCommand = new SQLiteCommand(sql, myConnection, myTrans);
                    oda.InsertCommand = cmd;
                }
                else
                {
                    oda.SelectCommand = new SQLiteCommand(sql, myConnection);
                    oda.InsertCommand = cmd;
                }
                System.Data.DataSet ds = new DataSet();
                // Fill creates a table named after tablename inside ds, and the next line looks it
                // up by that name.
                oda.Fill(ds, tablename);

                System.Data.DataTable dt = ds.Tables[tablename];
                if (data != null)
                {
                    // Build up the rows to add
                    System.Data.DataRow row;
                    int rows = data.GetLength(0);
                    LogData("Insert data rows length: " + cols);
                    // Add a row to the table for each record to be added
                    for (int i = 0; i < rows; i++)
                    {
                        row = dt.NewRow();
                        for (int j = 0; j < cols; j++)
                        {
                            object tmp = data[i, j];
                            // Date and text columns receive the value's ToString form; other
                            // column types get the original object.
                            tmp = ReFormatValue(tmp, dt.Columns[j].DataType.Name);
                            row[j] = tmp;
                        }

                        dt.Rows.Add(row);
                    }
                }
                else
                {
                    // A null array inserts nothing: the adapter and dataset are released and the
                    // method returns early.
                    ds.Clear(); ds.Dispose();
                    oda.Dispose();
                    return;
                }

                // Each parameter's SourceColumn is the column name, which tells the adapter which
                // row value to copy into each placeholder.
                CreateParameters(cmd, dt, true);

                // Sending the updates to the data store is a much more efficient way to propagate all 
                // the changes to the data source rather than updating by individual row. 
                if (dt.DataSet.HasChanges())
                {
                    oda.Update(dt);
                }

                ds.Clear(); ds.Dispose();
                oda.Dispose();
            }
            catch (System.Exception exception)
            {
                throw new AplError(exception.Message);
            }
        }
        /// <summary>
        /// Works like InsertWithFields, but the schema query selects every column, so data column j
        /// maps to the table's j-th declared column. This path also applies ReplaceChars to the
        /// generated INSERT text.
        /// </summary>
        private void InsertWithoutFields(string tablename, string inscmd, object[,] data, int cols)
        {
            try
            {
                inscmd = SqlSharedMethods.ReplaceChars(inscmd, '\"', '\'', (char)0xFD, '-');
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = inscmd;
                cmd.Connection = myConnection;
                if (_trans)
                {
                    cmd.Transaction = myTrans;
                }

                // Selecting * makes the DataTable hold every table column, so each data row must
                // supply a value for each one, in declared order.
                string sql = "SELECT * FROM " + tablename + " WHERE 0<>0";
                SQLiteDataAdapter oda = new SQLiteDataAdapter();

                if (_trans)
                {
                    oda.SelectCommand = new SQLiteCommand(sql, myConnection, myTrans);
                    oda.InsertCommand = cmd;
                }
                else
                {
                    oda.SelectCommand = new SQLiteCommand(sql, myConnection);
                    oda.InsertCommand = cmd;
                }
                System.Data.DataSet ds = new DataSet();
                oda.Fill(ds, tablename);

                System.Data.DataTable dt = ds.Tables[tablename];

                if (data != null)
                {
                    // Build up the rows to add
                    System.Data.DataRow row;
                    int rows = data.GetLength(0);

                    // Add a row to the table for each record to be added
                    for (int i = 0; i < rows; i++)
                    {
                        row = dt.NewRow();
                        for (int j = 0; j < cols; j++)
                        {
                            object tmp = data[i, j];
                            tmp = ReFormatValue(tmp, dt.Columns[j].DataType.Name);
                            row[j] = tmp;
                        }

                        dt.Rows.Add(row);
                    }
                }
                else
                {
                    ds.Clear(); ds.Dispose();
                    oda.Dispose();
                    return;
                }

                // HasFields is false here, but CreateParameters still names the parameters "@0",
                // "@1" and so on, matching the placeholders built in ExecuteInsertQuery.
                CreateParameters(cmd, dt, false);

                // Sending the updates to the data store is a much more efficient way to propagate all 
                // the changes to the data source rather than updating by individual row. 
                if (dt.DataSet.HasChanges())
                {
                    oda.Update(dt);
                }

                ds.Clear(); ds.Dispose();
                oda.Dispose();
            }
            catch (System.Exception exception)
            {
                throw new AplError(exception.Message);
            }
        }

        public Aval ExecuteStoredProcedure(string command, string field_names, object data)
		{
            object [,] result = new object[0,0];
            Aval z;

            if (!_connected)
                throw new AplError("No connection exists");

            try
			{
				myCommand = new SQLiteCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandText = command;
				myCommand.CommandType = CommandType.Text;
                string[] fn = new string[0];
                int noutputs = 0;

                if (_trans)
                {
                    myCommand.Transaction = myTrans;
                }

                // The one-argument overload passes "" so that no parameters are built; a null
                // field_names is caught and surfaces as AplError.
                if (!field_names.Equals(""))
                {
                    fn = field_names.Split(',');
                }

                // When names are given, data must be an Array, and a null data also fails this
                // test; without names, data is ignored.
                if (data is Array && fn.Length != 0)     /* Data can be namespace with fields only or field data only */
                {
                    for (int i = 0; i < fn.Length; i++)
                    {
                        SQLiteParameter inoutpara;
                        bool isOutput = false;
                        bool isInOut = false;

                        string sfn1 = fn[i].ToLower();
                        int slen;

                        // " inout" must be tested before " in", because " in" is also found inside
                        // " inout"; the suffix is removed from the original name.
                        if ((slen = sfn1.IndexOf(" inout")) != -1)
                        {
                            sfn1 = fn[i].Remove(slen, 6);
                            isInOut = true;
                        }
                        else if ((slen = sfn1.IndexOf(" out")) != -1)
                        {
                            sfn1 = fn[i].Remove(slen, 4);
                            isOutput = true;
                        }
                        else if ((slen = sfn1.IndexOf(" in")) != -1)
                        {
                            sfn1 = fn[i].Remove(slen, 3);
                        }
                        else
                        {
                            sfn1 = fn[i];
                        }

                        sfn1 = sfn1.Trim();
                        fn[i] = sfn1;   // Tidy the name in place.  We just wanted the precise end value.

                        // Names beyond the end of data get a parameter with no value, size 800000
                        // and the default direction, which is how trailing outputs are declared.
                        if (((Array)data).Length > i)
                        {
                            object val = ((Array)data).GetValue(i);
                            // Strings that Convert.ToDateTime can parse under the current culture
                            // are bound as Date; others, such as "abc", throw and are bound as
                            // String.
                            if (val is string) {
                                try
                                {
                                    DateTime aDate = System.Convert.ToDateTime(val);
                                    inoutpara = myCommand.Parameters.AddWithValue(fn[i], aDate);
                                    inoutpara.DbType = System.Data.DbType.Date;
                                }   
                                catch (System.Exception)

                                {
                                    inoutpara = myCommand.Parameters.AddWithValue(fn[i], val);
                                    inoutpara.DbType = System.Data.DbType.String;
                                }
                            } else if (val is System.DateTime)
                            {
                                inoutpara = myCommand.Parameters.AddWithValue(fn[i], val);
                                inoutpara.DbType = System.Data.DbType.String;
                            }
                            else
                            {
                                inoutpara = myCommand.Parameters.AddWithValue(fn[i], val);
                                inoutpara.DbType = System.Data.DbType.Decimal;
                            }
                        }
                        else
                        {
                            SQLiteParameter param = new SQLiteParameter();
                            param.ParameterName = fn[i];
                            param.Size = 800000;
                            myCommand.Parameters.Add(param);
                            inoutpara = param;
                        }

                        // Only out and inout parameters are counted; the count sizes the result
                        // array.
                        if (isInOut)
                        {
                            inoutpara.Direction = ParameterDirection.InputOutput;
                            noutputs++;
                        }
                        else if (isOutput)
                        {
                            inoutpara.Direction = ParameterDirection.Output;
                            noutputs++;
                        }
                   }
                }
                else if (fn.Length != 0 && !(data is Array))
                {
                    throw new RankError("Field Names");
                }

                myCommand.ExecuteNonQuery();
                // Without outputs the statement still runs, and an empty 0×0 Aval is returned.
                if (noutputs == 0)
                {
                    return new Aval(DT.Char, 0, 0);
                }
                else
                {
                    z = new Aval(DT.Char, noutputs, 2);
                }

                result = new object[noutputs, 2];
                int k = 0;
				// Outputs are collected in parameter order. Output k fills positions 2k (name) and
				// 2k+1 (value), so two outputs use positions 0, 1, 2 and 3.
				for(int j=0;j<myCommand.Parameters.Count;j++)
				{
                    if (myCommand.Parameters[j].Direction == ParameterDirection.InputOutput ||
                            myCommand.Parameters[j].Direction == ParameterDirection.Output)
                    {
                        z.UnPick((k * 2), Aval.MakeChars(myCommand.Parameters[j].ParameterName, true));
                        string eltMsg = $"⎕SQlite: Non-APL data in output: Element# {k}";
                        Aval cOutData = SqlSharedMethods.GetAvalFromDataElt(myCommand.Parameters[j].Value, eltMsg);
                        z.UnPick((1 + (k * 2)), cOutData);
                        k++;
                    }
                }
                z = Aval.Demote(z);

            }
			catch(System.Exception exception)
			{
				throw new AplError(exception.Message);
			}

            return z;
		}

        /// <summary>
        /// Runs a statement with no parameters and returns the empty 0×0 Aval.
        /// </summary>
        public Aval ExecuteStoredProcedure(string command)
        {
            return ExecuteStoredProcedure(command, "", null);
        }

        /// <summary>
        /// Clears the flags first, then closes and disposes the connection and forgets the
        /// transaction without committing or rolling it back. The readers table and the id counter
        /// are left as they are. GC.Collect in finally runs whether closing succeeds or throws.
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
            catch (System.Exception exception)
            {
                throw new AplError(exception.Message);
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Edits only the private culture copy, giving the currency, number and percent formats the
        /// same decimal and group separators.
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
			catch(Exception ex)
			{
				throw new AplError(ex.Message);
			}
		}

		/// <summary>
		/// Returns the ToString form for column type names DateTime, Date, String or Text (compared
		/// case-insensitively) and the value itself otherwise; ToString uses the current culture.
		/// </summary>
		private object ReFormatValue(object val, string dataType)
		{
			if (dataType.Equals("DateTime", StringComparison.InvariantCultureIgnoreCase))
			{
				return val.ToString();
			}
			else if (dataType.Equals("String", StringComparison.InvariantCultureIgnoreCase) ||
					dataType.Equals("Text", StringComparison.InvariantCultureIgnoreCase))
			{
				return val.ToString();
			}
			else if (dataType.Equals("Date", StringComparison.InvariantCultureIgnoreCase) ||
					dataType.Equals("DateTime", StringComparison.InvariantCultureIgnoreCase))
			{
				return val.ToString();
			}
			else
				return val;
		}

		/// <summary>
		/// Adds one parameter per DataTable column, named "@" plus its index, with size 0 and
		/// SourceColumn set to the column name so the adapter can fill it. The DbType comes from
		/// the column's .NET type name: a name that parses as a DbType member, such as "Int64" or
		/// "String", is used directly. Other names are matched against SQLite-style type words, and
		/// Double is the fallback.
		/// </summary>
		private void CreateParameters(SQLiteCommand oc, System.Data.DataTable dt, bool HasFields)
		{
			System.Data.DbType dataType;

			for (int i=0;i<dt.Columns.Count;i++)
            {
				string colType = dt.Columns[i].DataType.Name;
                string fieldName = dt.Columns[i].ColumnName;

                string parmname;
                parmname = "@" + i.ToString();

                if (Enum.TryParse(typeof(DbType), colType, true, out object? fieldType)) {
                    dataType = (DbType)fieldType;
                } else if (colType.Equals("String"))
                {
                    dataType = DbType.String;
                }
                else if (colType.Equals("DateTime"))
                {
                    dataType = DbType.DateTime;
                }
                else if (colType.Contains("INT", StringComparison.InvariantCultureIgnoreCase))
                {
                    dataType = DbType.Int64;
                }
                else if (colType.Contains("CHAR", StringComparison.InvariantCultureIgnoreCase) ||
                    colType.Contains("CLOB", StringComparison.InvariantCultureIgnoreCase) ||
                    colType.Contains("TEXT", StringComparison.InvariantCultureIgnoreCase))
                {
                    dataType = DbType.String;
                }
                else if (colType.Contains("BLOB", StringComparison.InvariantCultureIgnoreCase))
                {
                    dataType = DbType.String;
                }
                else if (colType.Contains("REAL", StringComparison.InvariantCultureIgnoreCase) ||
                    colType.Contains("FLOA", StringComparison.InvariantCultureIgnoreCase) ||
                    colType.Contains("DOUB", StringComparison.InvariantCultureIgnoreCase))
                {
                    dataType = DbType.Double;
                }
                else
                {
                    dataType = DbType.Double;
                }
                oc.Parameters.Add(new SQLiteParameter(parmname, dataType, 0, fieldName));
            }
        }

        private void CreateParametersSqlite(SQLiteCommand oc, System.Data.DataTable dt, bool HasFields)
        {
            for (int i=0;i<dt.Columns.Count;i++)
            {
                _ = dt.Columns[i].DataType.Name;
                string fieldName = dt.Columns[i].ColumnName;
                int maxl = dt.Columns[i].MaxLength;

                string parmname;
                if (HasFields)
                    parmname = "@" + i.ToString();
                else
                    parmname = "@" + i.ToString();

                DbType dataType = GetColumnDataType(dt.TableName, fieldName, myConnection);
                
                oc.Parameters.Add(new SQLiteParameter(parmname, dataType, 0, fieldName));
            }
        }

        /// <summary>
        /// Runs "SELECT typeof(col) FROM table LIMIT 1" on the given connection and maps the SQLite
        /// storage class to a DbType. "integer" fails the enum parse and then contains INT, giving
        /// Int64; "real" gives Double; "text" and "blob" give String; "null" falls through to
        /// Double. An empty table leaves the default, String.
        /// </summary>
        public static DbType GetColumnDataType(string tableName, string columnName, SQLiteConnection myConnection)
        {
            var dbType = DbType.String;

            try
            {
                var cmd = new SQLiteCommand
                {
                    Connection = myConnection,
                    CommandType = CommandType.Text,
                    CommandText = $"SELECT typeof({columnName}) FROM {tableName} LIMIT 1;"
                };
                var reader = cmd.ExecuteReader();

                int ncols = reader.FieldCount;
                string coltype;

                if (reader.HasRows)
                {
                    if (reader.Read())
                    {
                        IDataRecord drec = (IDataRecord)reader;

                        if (ncols == 1)
                        {
                            coltype = drec.GetValue(0).ToString();
                            // The enum parse ignores case, so a type word that names a DbType
                            // member is used directly before the substring rules are tried.
                            if (Enum.TryParse(typeof(DbType), coltype, true, out object? dbt)) {
                                dbType = (DbType)dbt;
                            } else if (coltype.Contains("INT", StringComparison.InvariantCultureIgnoreCase))
                            {
                                dbType = DbType.Int64;
                            }
                            else if (coltype.Contains("CHAR", StringComparison.InvariantCultureIgnoreCase) ||
                                coltype.Contains("CLOB", StringComparison.InvariantCultureIgnoreCase) ||
                                coltype.Contains("TEXT", StringComparison.InvariantCultureIgnoreCase))
                            {
                                dbType = DbType.String;
                            }
                            else if (coltype.Contains("BLOB", StringComparison.InvariantCultureIgnoreCase))
                            {
                                dbType = DbType.String;
                            }
                            else if (coltype.Contains("REAL", StringComparison.InvariantCultureIgnoreCase) ||
                                coltype.Contains("FLOA", StringComparison.InvariantCultureIgnoreCase) ||
                                coltype.Contains("DOUB", StringComparison.InvariantCultureIgnoreCase))
                            {
                                dbType = DbType.Double;
                            }
                            else
                            {
                                dbType = DbType.Double;
                            }
                        }
                        else
                        {
                            // This AplError is caught below and rewrapped, so the caller sees the
                            // table and column names twice in the message.
                            throw new AplError($"GetColumnDataType failed: Table {tableName} Column {columnName} data type result does not have exactly one column");
                        }
                    }
                    reader.Close();
                }
            }
            catch (System.Exception exception)
            {
                // Every failure, including provider errors from the probe query, is reported with
                // the table and column that were being inspected.
                throw new AplError($"GetColumnDataType failed: Table {tableName} Column {columnName}: {exception.Message}");
            }

            return dbType;
        }
    }
}
