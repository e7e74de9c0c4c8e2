/*
 * Wraps one SQLite connection for APL callers. Open creates the connection, and the exec, select,
 * insert and procedure methods each build an SQLiteCommand on it, attaching the open transaction
 * when one has been begun. Select queries leave their data reader in a table under an integer id,
 * which the caller later passes to GetRecord, GetRecords or GetAllRecords to read rows as Aval
 * arrays. Inserts read the target table's schema through a select that matches no rows, fill a
 * DataTable from an APL matrix and push the rows with a data adapter. Provider failures are
 * rethrown as APL error types, and Close tears down the connection and transaction state.
 */
using BrideTo.Data;
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;

namespace BrideTo.Core.Sql
{
    /// <summary>
    /// A connection to an SQLite database. One instance of this class maps to one
    /// underlying `SQLiteConnection` and the associated transaction and datareader
    /// state.
    /// </summary>
    public class SqliteInstance
    {
        internal static string _logpath = @"c:\logsaplnet\";
        internal static string _logfile = @"logdata.txt";

        internal static void LogData(string data)
        {
        }

        // ── Connection state ──────────────────────────────────────────────
        SQLiteConnection myConnection;
        /// <summary>
        /// Used by Exec, ExecuteDeleteQuery, ExecuteSelectQuery and ExecuteStoredProcedure; each
        /// call replaces it with a new command, so it holds only the most recent one.
        /// </summary>
        SQLiteCommand myCommand;
        /// <summary>
        /// Set by BeginTransaction and attached to the commands built here while _trans is true;
        /// Close drops it.
        /// </summary>
        SQLiteTransaction myTrans;

        /// <summary>
        /// Open select readers, keyed "rs_" plus the id returned by ExecuteSelectQuery; GetRecord
        /// removes and closes an entry once its reader has no rows left.
        /// </summary>
        Hashtable readers = new();
        /// <summary>
        /// Last record-set id issued. ExecuteSelectQuery increments it before storing, so the first
        /// id handed out is 102, then 103, and so on; Close does not reset it.
        /// </summary>
        int _readcnt = 101;

        /// <summary>
        /// True from a successful BeginTransaction until the next successful commit, rollback or
        /// Close; read by InTransaction and by the command builders.
        /// </summary>
        bool _trans = false;

        /// <summary>
        /// Last string passed to Open, kept even when opening fails; Close resets it to empty.
        /// </summary>
        string _cstr = string.Empty;
        string _query = string.Empty;

        /// <summary>
        /// Set only after the connection opens. The exec, select, insert, record and procedure
        /// methods refuse to run while it is false, whereas BeginTransaction tests myConnection
        /// instead.
        /// </summary>
        bool _connected = false;

        /// <summary>
        /// Writable copy of the current culture, changed only by RegionalSettings.
        /// </summary>
        CultureInfo culture = new CultureInfo(CultureInfo.CurrentCulture.Name);

        // ── Properties exposed to APL ─────────────────────────────────────
        public string connectionString => _cstr;

        /// <summary>
        /// Reports the transaction flag as 1 or 0.
        /// </summary>
        public int InTransaction => _trans ? 1 : 0;

        /// <summary>
        /// These three getters read the current thread culture's formats, not the culture field
        /// that RegionalSettings changes.
        /// </summary>
        public string dateFormat => DateTimeFormatInfo.CurrentInfo.ShortDatePattern;

        public string decimalSeparator => NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

        public string groupSeparator => NumberFormatInfo.CurrentInfo.NumberGroupSeparator;

        // ── Methods ───────────────────────────────────────────────────────

        public void Open(string cstr)
        {
            // Stored before the emptiness check, so connectionString reports even a rejected or
            // failed string.
            _cstr = cstr;

            // Only the exact empty string is rejected here; other invalid strings are left to the
            // provider and reported by the catch below.
            if (cstr == string.Empty)
                throw new ValenceError("No connection string specified");

            try
            {
                myConnection = new SQLiteConnection(_cstr);
                myConnection.Open();
                _connected = true;
            }
            catch (Exception e)
            {
                // Dropping the connection makes GetConnectionState report "Non-existent" and makes
                // BeginTransaction refuse.
                myConnection = null;
                throw new DomainError($"Check connection string: {e.Message}");
            }
        }

        public string GetConnectionState()
        {
            // Returns the provider's ConnectionState name, such as Open or Closed, or
            // "Non-existent" before Open succeeds or after Close.
            return myConnection == null ? "Non-existent" : myConnection.State.ToString();
        }

        public void BeginTransaction()
        {
            // Checks the connection object, not _connected.
            if (myConnection == null)
                throw new AplError("No connection exists");

            try
            {
                // Any provider failure here is reported as DomainError carrying the provider's
                // message.
                myTrans = myConnection.BeginTransaction();
                _trans = true;
            }
            catch (Exception e)
            {
                throw new DomainError($"Transactions not supported: {e.Message}");
            }
        }

        public void CommitTransaction()
        {
            try
            {
                // Without an open transaction this does nothing. The flag is cleared only after
                // Commit returns, so a failed commit leaves InTransaction at 1.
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
                // As with commit, a failed Rollback leaves the flag set.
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
            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                // The command text passes through SqlSharedMethods.ReplaceChars with these four
                // characters before it runs; ExecuteDeleteQuery, ExecuteSelectQuery and
                // InsertWithoutFields make the same call.
                command = SqlSharedMethods.ReplaceChars(command, '"', '\'', 'ý', '-');

                myCommand = new SQLiteCommand();
                myCommand.Connection = myConnection;
                // Attaching myTrans makes the statement part of the open transaction, so a later
                // rollback undoes it.
                if (_trans)
                    myCommand.Transaction = myTrans;
                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);

                int result = myCommand.ExecuteNonQuery();
                return result;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        public int ExecuteDeleteQuery(string command, params object[] subValues)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                command = SqlSharedMethods.ReplaceChars(command, '"', '\'', 'ý', '-');

                myCommand = new SQLiteCommand();
                myCommand.Connection = myConnection;
                if (_trans)
                    myCommand.Transaction = myTrans;
                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);

                int result = myCommand.ExecuteNonQuery();
                return result;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Runs a query and keeps its data reader open in readers instead of reading it here; the
        /// returned id is the handle for GetRecord, GetRecords and GetAllRecords.
        /// </summary>
        public int ExecuteSelectQuery(string command, params object[] subValues)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                command = SqlSharedMethods.ReplaceChars(command, '"', '\'', 'ý', '-');

                myCommand = new SQLiteCommand();
                myCommand.Connection = myConnection;
                if (_trans)
                    myCommand.Transaction = myTrans;
                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);

                SQLiteDataReader rs = myCommand.ExecuteReader();
                // The counter increments before the reader is stored, so from the initial 101 the
                // first query gets 102 and key "rs_102".
                _readcnt++;
                readers["rs_" + _readcnt] = rs;

                return _readcnt;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Returns the next row of a stored reader as a 1 by field-count array. When no row is left
        /// it returns a 0 by field-count array, closes the reader and removes its id, so later
        /// calls with that id raise Invalid Record Set Id.
        /// </summary>
        public Aval GetRecord(int rcdSetId)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            Aval ab;
            SQLiteDataReader rs = null;
            try
            {
                string key = "rs_" + rcdSetId;

                if (!readers.Contains(key))
                    throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

                rs = (SQLiteDataReader)readers[key];

                int FieldCnt = rs.FieldCount;

                // A result with no rows is closed on the first call, without calling Read.
                if (!rs.HasRows)
                {
                    readers.Remove(key);
                    rs.Close();
                    ab = new Aval(DT.Char, new int[] { 0, FieldCnt });
                }
                else if (rs.Read())
                {
                    // Each field is converted by GetAvalFromDataElt and placed at position i of
                    // the row; a value it cannot convert raises an error naming the record id and
                    // element number.
                    ab = new Aval(DT.Char, new int[] { 1, FieldCnt });

                    IDataRecord r = rs;
                    for (int i = 0; i < FieldCnt; i++)
                    {
                        object row = r.GetValue(i);

                        Aval avalRcd = SqlSharedMethods.GetAvalFromDataElt(row, $"⎕SQlite: Non-APL data in Record Id:{rcdSetId} Element# {i}");

                        ab.UnPick(i, avalRcd);
                    }
                }
                else
                {
                    readers.Remove(key);
                    rs.Close();
                    ab = new Aval(DT.Char, new int[] { 0, FieldCnt });
                }

                // Both the one-row and the empty result pass through Aval.Demote before being
                // returned.
                ab = Aval.Demote(ab);

                return ab;
            }
            catch (Exception e)
            {
                // If the failing reader is already closed, a closed-record-set message replaces
                // the provider's message.
                if (rs != null && rs.IsClosed)
                    throw new AplError($"Record Set Id: {rcdSetId} is closed.");

                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Looks up the reader for rcdSetId and passes it, the readers table and the id to
        /// SqlSharedMethods.GetAllRecords, which builds the result; an unknown id raises
        /// DomainError before that call.
        /// </summary>
        internal Aval GetAllRecords(Apl apl, int rcdSetId)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            string key = "rs_" + rcdSetId;

            if (!readers.Contains(key))
                throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

            SQLiteDataReader rs = (SQLiteDataReader)readers[key];

            return SqlSharedMethods.GetAllRecords(apl, rs, readers, rcdSetId, "⎕SQLite");
        }

        /// <summary>
        /// Same lookup as GetAllRecords, with nRcds passed on to SqlSharedMethods.GetRecords.
        /// </summary>
        internal Aval GetRecords(Apl apl, int rcdSetId, int nRcds)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            string key = "rs_" + rcdSetId;

            if (!readers.Contains(key))
                throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

            SQLiteDataReader rs = (SQLiteDataReader)readers[key];

            return SqlSharedMethods.GetRecords(apl, rs, readers, rcdSetId, nRcds, "⎕SQLite");
        }

        /// <summary>
        /// Inserts each row of data into tablename. The column count comes from the second
        /// dimension of data. With field_names "*" or empty the INSERT lists no columns; otherwise
        /// the comma-separated names are used in the order given.
        /// </summary>
        public void ExecuteInsertQuery(string tablename, string field_names, object[,] data)
        {
            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                int columns = 0;

                columns = data.GetLength(1);
                LogData($"Inserting {columns} columns");

                string insertCommand = string.Empty;
                string fieldValues = string.Empty;
                string commaSeparatedFieldNames = string.Empty;

                char[] comma = ",".ToCharArray();

                // Placeholders are numbered from @0, so 3 data columns build "INSERT INTO t VALUES
                // (@0,@1,@2)".
                if (field_names == "*" || string.IsNullOrEmpty(field_names))
                {
                    for (int i = 0; i < columns; i++)
                    {
                        fieldValues = fieldValues + "@" + i + ",";
                    }
                    fieldValues = fieldValues.TrimEnd(comma);
                    insertCommand = "INSERT INTO " + tablename + " VALUES (" + fieldValues + ")";
                    InsertWithoutFields(tablename, insertCommand, data, columns);
                }
                else
                {
                    LogData($"Insert fields: {field_names}");

                    // Names are split on commas without trimming and rejoined unchanged, so "a,b"
                    // gives "INSERT INTO t(a,b) VALUES (@0,@1)". The placeholder count follows the
                    // number of names, not the data's column count.
                    string[] arrfields = field_names.Split(',');
                    LogData($"Length: {arrfields.Length}");

                    for (int i = 0; i < arrfields.Length; i++)
                    {
                        commaSeparatedFieldNames = commaSeparatedFieldNames + arrfields[i] + ",";

                        fieldValues = fieldValues + "@" + i + ",";
                    }
                    commaSeparatedFieldNames = commaSeparatedFieldNames.TrimEnd(comma);
                    fieldValues = fieldValues.TrimEnd(comma);
                    insertCommand = "INSERT INTO " + tablename + "(" + commaSeparatedFieldNames + ") VALUES (" + fieldValues + ")";
                    LogData($"Insert command: {insertCommand}");

                    // The data must have no more columns than there are names, because
                    // InsertWithFields indexes the schema table by data column.
                    InsertWithFields(tablename, insertCommand, data, columns, commaSeparatedFieldNames);
                }
            }
            catch (System.Exception e)
            {
                throw new AplError(e.Message);
            }

        }// ExecuteInsertQuery()

        private void InsertWithFields(string tablename, string inscmd, object[,] data, int cols, string sfields)
        {
            try
            {
                SQLiteCommand insCmd = new SQLiteCommand();
                insCmd.CommandType = CommandType.Text;
                insCmd.CommandText = inscmd;
                insCmd.Connection = myConnection;
                if (_trans)
                    insCmd.Transaction = myTrans;

                // WHERE 0<>0 is never true, so Fill yields the column definitions of sfields with
                // no rows. Column j of that table lines up with placeholder @j because both follow
                // the order of sfields.
                string selcmd = "SELECT " + sfields + " FROM " + tablename + " WHERE 0<>0";


                SQLiteDataAdapter da = new SQLiteDataAdapter();

                // When a transaction is open, both the schema select and the insert command run
                // inside it.
                if (_trans)
                {
                    da.SelectCommand = new SQLiteCommand(selcmd, myConnection, myTrans);
                    da.InsertCommand = insCmd;
                }
                else
                {
                    da.SelectCommand = new SQLiteCommand(selcmd, myConnection);
                    da.InsertCommand = insCmd;
                }

                DataSet ds = new DataSet();
                da.Fill(ds, tablename);

                System.Data.DataTable dt = ds.Tables[tablename];

                if (data != null)
                {
                    DataRow row;
                    // Rows come from the first dimension of data and values from its first cols
                    // columns, so a 2 by 3 matrix adds two rows and fills columns 0 to 2 of each.
                    int rows = data.GetLength(0);

                    LogData($"Insert data rows length: {cols}");

                    for (int i = 0; i < rows; i++)
                    {
                        row = dt.NewRow();
                        for (int j = 0; j < cols; j++)
                        {
                            object val = data[i, j];
                            // Each value is adjusted to the CLR type name of its schema column
                            // before assignment, which turns values bound for string and date
                            // columns into their ToString text.
                            val = ReFormatValue(val, dt.Columns[j].DataType.Name);
                            row[j] = val;
                        }
                        dt.Rows.Add(row);
                    }
                }
                else
                {
                    // With no data, the adapter and dataset are disposed without touching the
                    // table.
                    ds.Clear();
                    ds.Dispose();
                    da.Dispose();
                    return;
                }

                // Parameters are added only after the schema is known, because each @i takes its
                // type and source column from column i of dt.
                CreateParameters(insCmd, dt, true);

                // HasChanges is false when data has zero rows, so Update is skipped and no
                // statement runs.
                if (dt.DataSet.HasChanges())
                    da.Update(dt);

                ds.Clear();
                ds.Dispose();
                da.Dispose();
            }
            catch (System.Exception e)
            {
                throw new AplError(e.Message);
            }

        }// InsertWithFields()

        /// <summary>
        /// Follows the same flow as InsertWithFields, but the schema comes from SELECT * so every
        /// table column is present, and ReplaceChars rewrites the insert text first. Data column j
        /// goes to the table's j-th column.
        /// </summary>
        private void InsertWithoutFields(string tablename, string inscmd, object[,] data, int cols)
        {
            try
            {
                inscmd = SqlSharedMethods.ReplaceChars(inscmd, '"', '\'', 'ý', '-');

                SQLiteCommand insCmd = new SQLiteCommand();
                insCmd.CommandType = CommandType.Text;
                insCmd.CommandText = inscmd;
                insCmd.Connection = myConnection;
                if (_trans)
                    insCmd.Transaction = myTrans;

                // Matches no rows; placeholders @0 onward follow the table's own column order as
                // returned by this select.
                string selcmd = "SELECT * FROM " + tablename + " WHERE 0<>0";

                SQLiteDataAdapter da = new SQLiteDataAdapter();

                if (_trans)
                {
                    da.SelectCommand = new SQLiteCommand(selcmd, myConnection, myTrans);
                    da.InsertCommand = insCmd;
                }
                else
                {
                    da.SelectCommand = new SQLiteCommand(selcmd, myConnection);
                    da.InsertCommand = insCmd;
                }

                DataSet ds = new DataSet();
                da.Fill(ds, tablename);

                System.Data.DataTable dt = ds.Tables[tablename];

                if (data != null)
                {
                    DataRow row;
                    // If data has fewer columns than the table, the remaining columns of each new
                    // row keep the DataColumn default, which is DBNull unless the schema set one,
                    // and are inserted with that value.
                    int rows = data.GetLength(0);

                    for (int i = 0; i < rows; i++)
                    {
                        row = dt.NewRow();
                        for (int j = 0; j < cols; j++)
                        {
                            object val = data[i, j];
                            val = ReFormatValue(val, dt.Columns[j].DataType.Name);
                            row[j] = val;
                        }
                        dt.Rows.Add(row);
                    }
                }
                else
                {
                    ds.Clear();
                    ds.Dispose();
                    da.Dispose();
                    return;
                }

                // Parameter i is bound to source column i, matching the VALUES (@0,...) list built
                // in ExecuteInsertQuery.
                CreateParameters(insCmd, dt, false);

                if (dt.DataSet.HasChanges())
                {
                    da.Update(dt);
                }

                ds.Clear();
                ds.Dispose();
                da.Dispose();
            }
            catch (System.Exception e)
            {
                throw new AplError(e.Message);
            }

        }// InsertWithoutFields()

        /// <summary>
        /// Runs command as plain text with named parameters described by field_names and values
        /// taken from the array data. It returns the out and inout parameters as a name/value
        /// matrix. Each comma-separated entry is a parameter name, optionally followed by in, out
        /// or inout.
        /// </summary>
        public Aval ExecuteStoredProcedure(string command, string field_names, object data)
        {
            Aval ab;
            object[,] results = new object[0, 0];

            if (!_connected)
                throw new AplError("No connection exists");

            try
            {
                myCommand = new SQLiteCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandText = command;
                myCommand.CommandType = CommandType.Text;

                string[] df = { };
                int outputs = 0;

                if (_trans)
                    myCommand.Transaction = myTrans;

                // An empty field_names leaves df empty, so the command runs with no parameters.
                if (!field_names.Equals(""))
                    df = field_names.Split(',');


                // Parameters are created only when data is an array and names were given. Names
                // with non-array data raise RankError; with no names the command runs bare.
                if (data is System.Array && df.Length != 0)
                {
                    // Create params from APL data
                    for (int i = 0; i < df.Length; i++)
                    {
                        bool isOutput = false;
                        bool isInOutput = false;

                        // select in/out/inout parameters and create a straight parameter name
                        string field_value = df[i].ToLower();

                        // inout is tested first because " inout" also contains " in". The search
                        // runs on the lowercased copy, but Remove cuts the original entry, so "@X
                        // OUT" becomes "@X" with its case kept.
                        int inoutIndex = field_value.IndexOf(" inout");
                        if (inoutIndex != -1)
                        {
                            field_value = df[i].Remove(inoutIndex, 6);
                            isInOutput = true;
                        }//then
                        else
                        {
                            int outIndex = field_value.IndexOf(" out");
                            if (outIndex != -1)
                            {
                                field_value = df[i].Remove(outIndex, 4);
                                isOutput = true;
                            }//then
                            else
                            {
                                // Only the first matching marker is removed; an entry without any
                                // marker is used whole, and the result is trimmed.
                                int inIndex = field_value.IndexOf(" in");
                                if (inIndex != -1)
                                {
                                    field_value = df[i].Remove(inIndex, 3);
                                }//then
                                else
                                {
                                    field_value = df[i];
                                }
                            }
                        }

                        field_value = field_value.Trim();
                        df[i] = field_value;

                        // create the Parameter and add it to the SQLiteParameter Collection
                        object val;
                        SQLiteParameter objParam;

                        // Values are taken by position. An entry past the length of data gets a
                        // parameter with no value and Size 800000.
                        if (((Array)data).Length > i)
                        {
                            val = ((Array)data).GetValue(i);

                            if (val is string)
                            {
                                try
                                {
                                    // Any string that Convert.ToDateTime can parse under the
                                    // current culture is sent as a Date; a string it rejects falls
                                    // back to String.
                                    DateTime dt = Convert.ToDateTime(val);

                                    objParam = myCommand.Parameters.AddWithValue(df[i], dt);
                                    objParam.DbType = DbType.Date;
                                }
                                catch (Exception)
                                {
                                    objParam = myCommand.Parameters.AddWithValue(df[i], val);
                                    objParam.DbType = DbType.String;
                                }
                            }//then
                            else if (val is DateTime)
                            {
                                // DateTime values are sent as DbType.String, and all other
                                // non-string values as Decimal.
                                objParam = myCommand.Parameters.AddWithValue(df[i], val);
                                objParam.DbType = DbType.String;
                            }//then
                            else
                            {
                                objParam = myCommand.Parameters.AddWithValue(df[i], val);
                                objParam.DbType = DbType.Decimal;
                            }//else
                        }//then
                        else
                        {
                            SQLiteParameter par = new SQLiteParameter();
                            par.ParameterName = df[i];
                            par.Size = 800000;
                            myCommand.Parameters.Add(par);
                            objParam = par;
                        }//else

                        // Only out and inout entries are counted; plain and in entries keep the
                        // default Input direction.
                        if (isInOutput)
                        {
                            objParam.Direction = ParameterDirection.InputOutput;
                            outputs++;
                        }
                        // and it is an OUTPUT
                        else if (isOutput)
                        {
                            objParam.Direction = ParameterDirection.Output;
                            outputs++;
                        }// if in/out

                    }// for aplcnt
                }//if
                else if (df.Length != 0)
                    throw new RankError("Field Names");

                int nlines = myCommand.ExecuteNonQuery();

                // With no outputs the result is an empty character array of shape 0 0; this is
                // what the one-argument overload returns on success.
                if (outputs == 0)
                    return new Aval(DT.Char, new int[2]);

                // The outputs by 2 result holds a name and then a value on each row. UnPick's flat
                // index 2n is the name and 2n+1 the value, so the second output fills slots 2 and
                // 3.
                ab = new Aval(DT.Char, new int[] { outputs, 2 });
                results = new object[outputs, 2];

                // i walks every parameter while n counts only output ones, so rows follow the
                // order in which the names were given.
                for (int i = 0, n = 0; i < myCommand.Parameters.Count; i++)
                {
                    if (myCommand.Parameters[i].Direction == ParameterDirection.InputOutput ||
                        myCommand.Parameters[i].Direction == ParameterDirection.Output)
                    {
                        ab.UnPick(2 * n, Aval.MakeChars(myCommand.Parameters[i].ParameterName, true));

                        object row = myCommand.Parameters[i].Value;
                        Aval avalParam = SqlSharedMethods.GetAvalFromDataElt(row, $"⎕SQlite: Non-APL data in output: Element# {n}");
                        ab.UnPick(1 + 2 * n, avalParam);
                        n++;
                    }

                }

                ab = Aval.Demote(ab);

                return ab;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }

        }// ExecuteStoredProcedure()

        /// <summary>
        /// Runs command with no parameters, reaching the outputs = 0 return above.
        /// </summary>
        public Aval ExecuteStoredProcedure(string command)
        {
            return ExecuteStoredProcedure(command, "", null);
        }//ExecuteStoredProcedure()

        /// <summary>
        /// Marks the instance disconnected first, then closes and disposes the connection and drops
        /// the transaction and connection string; a second call skips the null connection.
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

                // The transaction object is only dropped here, not committed or rolled back.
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
                // A full garbage collection runs whether or not closing succeeded.
                GC.Collect();
            }
        }

        /// <summary>
        /// Sets the date pattern and the decimal and group separators for the currency, number and
        /// percent formats of the culture field. A rejected value raises AplError, and assignments
        /// made before it stay in place.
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

        /// <summary>
        /// Values for columns whose CLR type name is DateTime, String, Text or Date are replaced by
        /// their ToString text, so 5 sent to a String column becomes "5"; other column types get
        /// the value unchanged. A null value bound for one of those columns fails in ToString and
        /// surfaces as AplError from the caller.
        /// </summary>
        private object ReFormatValue(object val, string dataType)
        {
            if (dataType.Equals("DateTime", StringComparison.InvariantCultureIgnoreCase))
            {
                string sval = val.ToString();
                return sval;
            }
            else if (dataType.Equals("String", StringComparison.InvariantCultureIgnoreCase) ||
                     dataType.Equals("Text", StringComparison.InvariantCultureIgnoreCase))
                return val.ToString();
            else if (dataType.Equals("Date", StringComparison.InvariantCultureIgnoreCase) ||
                     dataType.Equals("DateTime", StringComparison.InvariantCultureIgnoreCase))
                return val.ToString();
            else
                return val;

        }// ReFormatValue()

        private void CreateParameters(SQLiteCommand oc, System.Data.DataTable dt, bool HasFields)
        {
            string fieldType, fieldName, fieldParam;
            DbType dbType;

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                fieldType = dt.Columns[i].DataType.Name;
                fieldName = dt.Columns[i].ColumnName;

                fieldParam = "@" + i.ToString();

                // Type names that are also DbType members, such as Int64, Double, String or
                // DateTime, parse directly, ignoring case. Any other name falls through to
                // substring checks: INT gives Int64, CHAR, CLOB, TEXT or BLOB give String, and
                // everything else gives Double.
                if (Enum.TryParse(typeof(DbType), fieldType, true, out object t))
                    dbType = (DbType)t;
                else if (fieldType.Equals("String"))
                    dbType = DbType.String;
                else if (fieldType.Equals("DateTime"))
                    dbType = DbType.DateTime;
                else
                    dbType = fieldType.Contains("INT", StringComparison.InvariantCultureIgnoreCase) ? DbType.Int64 : fieldType.Contains("CHAR", StringComparison.InvariantCultureIgnoreCase)
                        || fieldType.Contains("CLOB", StringComparison.InvariantCultureIgnoreCase)
                        || fieldType.Contains("TEXT", StringComparison.InvariantCultureIgnoreCase) ? DbType.String
                        : fieldType.Contains("BLOB", StringComparison.InvariantCultureIgnoreCase) ? DbType.String
                        : fieldType.Contains("REAL", StringComparison.InvariantCultureIgnoreCase)
                        || fieldType.Contains("FLOA", StringComparison.InvariantCultureIgnoreCase)
                        || fieldType.Contains("DOUB", StringComparison.InvariantCultureIgnoreCase) ? DbType.Double : DbType.Double;

                // Size 0 is passed, leaving the length to the provider.
                oc.Parameters.Add(new SQLiteParameter(fieldParam, dbType, 0, fieldName));
            }
        }

        private void CreateParametersSqlite(SQLiteCommand oc, System.Data.DataTable dt, bool HasFields)
        {
            int size = 0;
            string fieldType, fieldName, fieldParam;
            DbType dbType;

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                fieldType = dt.Columns[i].DataType.Name;
                fieldName = dt.Columns[i].ColumnName;
                size = dt.Columns[i].MaxLength;

                if (HasFields)
                    fieldParam = "@" + i.ToString();
                else
                    fieldParam = "@" + i.ToString();

                dbType = GetColumnDataType(dt.TableName, fieldName, myConnection);

                oc.Parameters.Add(new SQLiteParameter(fieldParam, dbType, 0, fieldName));
            }
        }

        /// <summary>
        /// Asks SQLite for the storage class of columnName in the table's first row with typeof,
        /// then maps it: integer contains INT and gives Int64, text and blob give String, real and
        /// null give Double. For an empty table the default String is returned. Both names are
        /// inserted into the SQL text as given.
        /// </summary>
        public static DbType GetColumnDataType(string tableName, string columnName, SQLiteConnection myConnection)
        {
            DbType dbType = DbType.String;
            try
            {
                SQLiteCommand oc = new();
                oc.Connection = myConnection;
                oc.CommandType = CommandType.Text;
                oc.CommandText = $"SELECT typeof({columnName}) FROM {tableName} LIMIT 1;";
                SQLiteDataReader drdt = oc.ExecuteReader();

                int nrows = drdt.FieldCount;

                if (drdt.HasRows)
                {
                    if (drdt.Read())
                    {
                        IDataRecord r = drdt;
                        if (nrows == 1)
                        {
                            string fieldType = r.GetValue(0).ToString();
                            dbType = Enum.TryParse(typeof(DbType), fieldType, true, out object t) ? (DbType)t
                                                                                                  : (fieldType.Contains("INT", StringComparison.InvariantCultureIgnoreCase) ? DbType.Int64 : fieldType.Contains("CHAR", StringComparison.InvariantCultureIgnoreCase)
                                                                                                        || fieldType.Contains("CLOB", StringComparison.InvariantCultureIgnoreCase)
                                                                                                        || fieldType.Contains("TEXT", StringComparison.InvariantCultureIgnoreCase) ? DbType.String
                                                                                                        : fieldType.Contains("BLOB", StringComparison.InvariantCultureIgnoreCase) ? DbType.String
                                                                                                        : fieldType.Contains("REAL", StringComparison.InvariantCultureIgnoreCase)
                                                                                                        || fieldType.Contains("FLOA", StringComparison.InvariantCultureIgnoreCase)
                                                                                                        || fieldType.Contains("DOUB", StringComparison.InvariantCultureIgnoreCase) ? DbType.Double : DbType.Double);
                        }
                        else
                            throw new AplError($"GetColumnDataType failed: Table {tableName} Column {columnName} data type result does not have exactly one column");
                    }
                    drdt.Close();
                }
            }
            catch (Exception exc)
            {
                // Every failure, including the one-column check above, is rewrapped with the table
                // and column names.
                throw new AplError($"GetColumnDataType failed: Table {tableName} Column {columnName}: {exc.Message}");
            }
            return dbType;
        }
    }// class SqliteInstance
}
