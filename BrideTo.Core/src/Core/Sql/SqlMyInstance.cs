/*
 * Holds one MySQL connection, with an optional transaction, and runs text commands, row-by-row
 * reads, bulk inserts and stored procedure calls on it, turning results into Aval arrays. Open
 * must succeed first, because every command and read method checks the connected flag before doing
 * anything. After BeginTransaction, each later command joins the same transaction until
 * CommitTransaction, RollbackTransaction or Close clears it. A select query leaves its reader open
 * in a table under an integer id, which GetRecord, GetRecords and GetAllRecords look up. Inserts
 * load the target table's empty schema through a data adapter, convert each cell with the culture
 * set by RegionalSettings, and write the rows through generated parameters.
 */
using System;
using System.Collections;
using BrideTo.Data;
using System.Data;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;

namespace BrideTo.Core.Sql
{
    public class SqlMyInstance
    {
        internal static string? _logpath = @"c:\logsaplnet\";
        internal static string? _logfile = "logdata.txt";

        /// <summary>
        /// One row of stored procedure metadata, built by GetStoredProcParamsInfo and matched by
        /// name in AddParameter to give each parameter its type and direction.
        /// </summary>
        public class SpParamInfo
        {
            public string? PName { get; set; }
            public MySqlDbType PType { get; set; }
            public ParameterDirection PDirection { get; set; }
            /// <summary>
            /// Filled only for VARCHAR parameters and 0 for every other type.
            /// </summary>
            public long PMaxCharLen { get; set; }
        }

        /// <summary>
        /// Created by Open, and set back to null when Open fails or Close runs.
        /// </summary>
        private MySqlConnection? mySqlConnection;
        /// <summary>
        /// Holds the command of the latest Exec, select, delete or stored procedure call. Each call
        /// replaces it, and ExecuteStoredProcedure reads its output values back from it after
        /// execution.
        /// </summary>
        private MySqlCommand? mySqlCommand;
        /// <summary>
        /// Only meaningful while _trans is true. Every command built here attaches it so that the
        /// command runs inside the open transaction.
        /// </summary>
        private MySqlTransaction? mySqlTrans;
        /// <summary>
        /// Maps keys of the form "rs_&lt;id&gt;" to readers left open by ExecuteSelectQuery. An
        /// entry is removed when GetRecord finds the reader has no rows or has run out of rows.
        /// </summary>
        private Hashtable readers = [];
        /// <summary>
        /// Counter for record set ids. It is raised before each use, so the first select query gets
        /// id 102 and the key "rs_102".
        /// </summary>
        private int _readcnt = 101;
        /// <summary>
        /// True between a successful BeginTransaction and the next commit, rollback or Close.
        /// </summary>
        private bool _trans = false;
        private string _cstr = string.Empty;
        private string _query = string.Empty;
        /// <summary>
        /// Set only by a successful Open and cleared by Close. Every query method throws "No
        /// connection exists" while it is false.
        /// </summary>
        private bool _connected = false;
        /// <summary>
        /// A writable copy of the current culture, used only by ReFormatValue to parse dates and
        /// decimals and to format numbers for inserts. RegionalSettings changes it.
        /// </summary>
        private CultureInfo culture = new(CultureInfo.CurrentCulture.Name);

        public SqlMyInstance() { }

        internal static void LogData(string data)
        {
        }

        public string connectionString
        {
            get { return _cstr; }
        }

        /// <summary>
        /// Reports 1 inside a transaction and 0 outside it, as an integer rather than a bool.
        /// </summary>
        public int InTransaction
        {
            get { return _trans ? 1 : 0; }
        }

        /// <summary>
        /// Reads the thread's current culture, not the culture field, so values set through
        /// RegionalSettings do not show up here. The same holds for decimalSeparator and
        /// groupSeparator.
        /// </summary>
        public string dateFormat
        {
            get
            {
                return DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            }
        }

        public string decimalSeparator
        {
            get { return NumberFormatInfo.CurrentInfo.NumberDecimalSeparator; }
        }

        public string groupSeparator
        {
            get { return NumberFormatInfo.CurrentInfo.NumberGroupSeparator; }
        }

        public void Open(String cstr)
        {
            // The string is stored before it is checked, so connectionString returns it even when
            // the open then fails.
            _cstr = cstr;
            // An empty string is rejected as a ValenceError before any connection object is
            // created.
            if (cstr == string.Empty)
                throw new ValenceError("No connection string specified");
            try
            {
                mySqlConnection = new MySqlConnection(cstr);
                mySqlConnection.Open();
                _connected = true;
            }
            catch (Exception e)
            {
                // Dropping the failed connection makes GetConnectionState report "Non-existent"
                // and makes BeginTransaction refuse to start.
                mySqlConnection = null;
                throw new DomainError(@"Check connection string: " + e.Message);
            }
        }


        /// <summary>
        /// Returns "Non-existent" before Open or after Close, and otherwise the provider's
        /// ConnectionState name, such as "Open" or "Closed".
        /// </summary>
        public string GetConnectionState()
        {
            if (null == mySqlConnection)
                return "Non-existent";
            return mySqlConnection.State.ToString();
        }

        /// <summary>
        /// Checks the connection object rather than _connected, so it works right after a
        /// successful Open. A provider error, including one from a transaction that is already
        /// open, is reported as a DomainError.
        /// </summary>
        public void BeginTransaction()
        {
            if (null == mySqlConnection)
                throw new AplError("No connection exists");
            try
            {
                mySqlTrans = mySqlConnection.BeginTransaction();
                _trans = true;
            }
            catch (Exception e)
            {
                throw new DomainError("Transactions not supported: " + e.Message);
            }
        }

        /// <summary>
        /// Does nothing when no transaction is open. After a provider error _trans stays true, so a
        /// rollback can still be tried.
        /// </summary>
        public void CommitTransaction()
        {
            try
            {
                if (_trans)
                {
                    mySqlTrans.Commit();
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
                if (_trans)
                {
                    mySqlTrans.Rollback();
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
                // The text goes through SqlSharedMethods.ReplaceChars with the same four
                // characters that every command path here passes, before it reaches the provider.
                command = SqlSharedMethods.ReplaceChars(command, '"', '\'', '\u00FD', '-');
                mySqlCommand = new MySqlCommand();
                mySqlCommand.Connection = mySqlConnection;
                // The transaction is attached only while one is open. Otherwise the command runs
                // on its own in the provider's autocommit mode.
                if (_trans)
                    mySqlCommand.Transaction = mySqlTrans;
                mySqlCommand.CommandType = CommandType.Text;
                mySqlCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) mySqlCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
                int n = mySqlCommand.ExecuteNonQuery();
                return n;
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
                command = SqlSharedMethods.ReplaceChars(command, '"', '\'', '\u00FD', '-');
                mySqlCommand = new MySqlCommand();
                mySqlCommand.Connection = mySqlConnection;
                if (_trans)
                    mySqlCommand.Transaction = mySqlTrans;
                mySqlCommand.CommandType = CommandType.Text;
                mySqlCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) mySqlCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
                int n = mySqlCommand.ExecuteNonQuery();
                return n;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Runs a query, keeps its reader open under a new id and returns that id for the record
        /// reading methods. With MySql.Data only one reader can be open on a connection at a time.
        /// Other commands therefore fail until this reader is read to the end through GetRecord,
        /// which closes it, or is closed some other way.
        /// </summary>
        public int ExecuteSelectQuery(string command, params object[] subValues)
        {
            if (!_connected)
                throw new AplError("No connection exists");
            try
            {
                command = SqlSharedMethods.ReplaceChars(command, '"', '\'', '\u00FD', '-');
                mySqlCommand = new MySqlCommand();
                mySqlCommand.Connection = mySqlConnection;
                if (_trans)
                    mySqlCommand.Transaction = mySqlTrans;
                mySqlCommand.CommandType = CommandType.Text;
                mySqlCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) mySqlCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
                MySqlDataReader reader = mySqlCommand.ExecuteReader();
                // The id is raised before it is stored, so each query gets a fresh key and never
                // overwrites an earlier reader.
                _readcnt = _readcnt + 1;
                readers["rs_" + _readcnt.ToString()] = reader;
                return _readcnt;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Returns the next row as a 1 by n matrix, where n is the field count. Once no rows remain
        /// it returns an empty 0 by n matrix, closes the reader and removes its id. Any later call
        /// with that id then fails as an invalid id.
        /// </summary>
        public Aval GetRecord(int rcdSetId)
        {
            if (!_connected)
                throw new AplError("No connection exists");
            Aval rset;
            MySqlDataReader? reader = null;
            try
            {
                string key = "rs_" + rcdSetId.ToString();
                if (!readers.Contains(key))
                    throw new DomainError(@$"Invalid Record Set Id: {rcdSetId}");
                reader = (MySqlDataReader)readers[key];
                int cnt = reader.FieldCount;
                // A result with no rows is released at once, so the caller gets the 0 by n shape
                // on the first call.
                if (!reader.HasRows)
                {
                    readers.Remove(key);
                    reader.Close();
                    rset = new Aval(DT.Char, [0, cnt]);
                }
                else
                {
                    bool fRead = reader.Read();
                    if (fRead)
                    {
                        rset = new Aval(DT.Char, [1, cnt]);
                        for (int i = 0; i < cnt; i++)
                        {
                            IDataRecord rc = (IDataRecord)reader;
                            Object obj = rc.GetValue(i);
                            // Each field value is converted separately. The message passed along
                            // names the record set id and the field position.
                            Aval elt = SqlSharedMethods.GetAvalFromDataElt(obj, $"⎕SQL: Non-APL data in Record Id:{rcdSetId} Element# {i}");

                            // Element i of the 1 by n result takes field i of the row.
                            rset.UnPick(i, elt);
                        }
                    }
                    else
                    {
                        readers.Remove(key);
                        reader.Close();
                        rset = new Aval(DT.Char, [0, cnt]);
                    }
                }

                rset = Aval.Demote(rset);
                return rset;
            }
            catch (Exception e)
            {
                // A reader that was closed while still registered fails on Read. That case gets a
                // clearer message than the provider's own.
                if (reader is not null && reader.IsClosed)
                    throw new AplError($"Record Set Id: {rcdSetId} is closed.");

                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Checks the connection and the id here, then hands the reader, the reader table and the
        /// ⎕SQLMY tag to the shared code that reads every remaining row.
        /// </summary>
        internal Aval GetAllRecords(Apl apl, int rcdSetId)
        {
            if (!_connected)
                throw new AplError("No connection exists");
            string key = "rs_" + rcdSetId.ToString();
            if (!readers.Contains(key))
                throw new DomainError(@$"Invalid Record Set Id: {rcdSetId}");
            MySqlDataReader reader = (MySqlDataReader)readers[key];

            return SqlSharedMethods.GetAllRecords(apl, reader, readers, rcdSetId, "⎕SQLMY");
        }

        /// <summary>
        /// Works like GetAllRecords, but asks the shared code for at most nRcds rows from the
        /// reader's current position.
        /// </summary>
        internal Aval GetRecords(Apl apl, int rcdSetId, int nRcds)
        {
            if (!_connected)
                throw new AplError("No connection exists");
            string key = "rs_" + rcdSetId.ToString();
            if (!readers.Contains(key))
                throw new DomainError(@$"Invalid Record Set Id: {rcdSetId}");
            MySqlDataReader reader = (MySqlDataReader)readers[key];

            return SqlSharedMethods.GetRecords(apl, reader, readers, rcdSetId, nRcds, "⎕SQLMY");
        }

        /// <summary>
        /// Inserts every row of data, a rows by columns array, into tablename. With field_names "*"
        /// or empty, the values fill the table's columns in order. Otherwise they fill the
        /// comma-separated field list. The column count is taken from data, so data column j always
        /// feeds schema column j.
        /// </summary>
        public void ExecuteInsertQuery(string tablename, string field_names, object[,] data)
        {
            if (!_connected)
                throw new AplError("No connection exists");
            try
            {
                int cols = 0;
                cols = data.GetLength(1); // The file data has the number of columns we are working with
                SqlInstance.LogData("Inserting multiple rows");
                MySqlDataAdapter sda = new MySqlDataAdapter();
                string ins_cmd = string.Empty;
                string sfields = string.Empty;
                string vfields = string.Empty;
                char[] cData = [','];

                // Positional form: with 3 data columns this builds "INSERT INTO t VALUES
                // (@0,@1,@2)". CreateParameters later creates parameters named @0 to @2 to match.
                if (field_names == "*" || string.IsNullOrEmpty(field_names))
                {
                    for (int i = 0; i < cols; i++)
                    {
                        vfields = vfields + "@" + i.ToString() + ",";
                    }
                    vfields = vfields.TrimEnd(cData);
                    ins_cmd = "INSERT INTO " + tablename + " VALUES (" + vfields + ")";
                    InsertWithoutFields(tablename, ins_cmd, data, cols);
                    return;
                }
                SqlInstance.LogData("Insert fields: " + field_names);
                // Named form: "a, b" gives sfields "a, b" and vfields "@a,@b". Only the
                // placeholder names are trimmed, so they can match the column names that
                // CreateParameters reads from the schema.
                string[] fnames = field_names.Split(',');      // Get the field names to insert
                SqlInstance.LogData("Length: " + fnames.Length.ToString());
                for (int i = 0; i < fnames.Length; i++)
                {
                    sfields = sfields + fnames[i] + ",";            // Reconstruct the field names (list) and strip off the last ','
                    vfields = vfields + "@" + fnames[i].Trim() + ",";         // Reconstruct the values part (list) and strip off the last ','
                }
                sfields = sfields.TrimEnd(cData);
                vfields = vfields.TrimEnd(cData);
                ins_cmd = "INSERT INTO " + tablename + "(" + sfields + ") VALUES (" + vfields + ")";
                SqlInstance.LogData("Insert command: " + ins_cmd);
                InsertWithFields(tablename, ins_cmd, data, cols, sfields);
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Loads the schema of the listed fields into an empty DataTable, adds one DataRow per data
        /// row, and lets the adapter run inscmd once for each added row. Column j of the table and
        /// of data must correspond, and data must not have more columns than the field list.
        /// Otherwise Columns[j] fails and the error comes back as an AplError.
        /// </summary>
        private void InsertWithFields(string tablename, string inscmd, object[,] data, int cols, string sfields)
        {
            MySqlDataAdapter sda;
            DataSet ds;
            DataTable tablel;
            DataRow dr;
            int i, j;
            try
            {
                inscmd = SqlSharedMethods.ReplaceChars(inscmd, '"', '\'', '\u00FD', '-');
                MySqlCommand cmd = new MySqlCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = inscmd;
                cmd.Connection = mySqlConnection;
                if (_trans)
                    cmd.Transaction = mySqlTrans;
                // "WHERE 0<>0" matches no row. Fill therefore brings back only the column names
                // and types of the listed fields, in their listed order.
                string scmd = "SELECT " + sfields + " FROM " + tablename + " WHERE 0<>0";
                sda = new MySqlDataAdapter();
                // The select command must join the open transaction as well, since it runs on the
                // same connection as the insert.
                if (_trans)
                {
                    sda.SelectCommand = new MySqlCommand(scmd, mySqlConnection, mySqlTrans);
                    sda.InsertCommand = cmd;
                }
                else
                {
                    sda.SelectCommand = new MySqlCommand(scmd, mySqlConnection);
                    sda.InsertCommand = cmd;
                }
                ds = new DataSet();
                sda.Fill(ds, tablename);
                tablel = ds.Tables[tablename];
                if (data is not null)
                {
                    int len = data.GetLength(0);
                    SqlInstance.LogData("Insert data rows length: " + cols.ToString());
                    for (i = 0; i < len; i++)
                    {
                        dr = tablel.NewRow();
                        for (j = 0; j < cols; j++)
                        {
                            // An array in a cell, for example a nested or empty APL value, is
                            // stored as SQL NULL instead of being converted.
                            if (data[i, j] is Array)
                            {
                                dr[j] = DBNull.Value;
                            }
                            else
                            {
                                var val = data[i, j];
                                // Converts by the .NET type of the target column, so a date string
                                // or a locale-formatted number matches the schema before it is
                                // assigned to the row.
                                val = ReFormatValue(val, tablel.Columns[j].DataType.Name);
                                dr[j] = val;
                            }
                        }
                        tablel.Rows.Add(dr);
                    }
                }
                else
                {
                    // With no data the objects are released and nothing is written.
                    ds.Clear();
                    ds.Dispose();
                    sda.Dispose();
                    return;
                }

                // The parameters must exist before Update, because the adapter fills each one from
                // its source column for every added row.
                CreateParameters(cmd, tablel, true);
                // Update runs the insert command once for each row added above. The HasChanges
                // check skips the call when data has zero rows.
                if (tablel.DataSet.HasChanges())
                    sda.Update(tablel);
                ds.Clear();
                ds.Dispose();
                sda.Dispose();
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        private void InsertWithoutFields(string tablename, string inscmd, object[,] data, int cols)
        {
            MySqlDataAdapter sda;
            DataSet ds;
            DataTable tablel;
            DataRow dr;
            int i, j;
            try
            {
                inscmd = SqlSharedMethods.ReplaceChars(inscmd, '"', '\'', '\u00FD', '-');
                MySqlCommand cmd = new MySqlCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = inscmd;
                cmd.Connection = mySqlConnection;
                if (_trans)
                {
                    cmd.Transaction = mySqlTrans;
                }
                string scmd = "SELECT * FROM " + tablename + " WHERE 0<>0";
                sda = new MySqlDataAdapter();
                if (_trans)
                {
                    sda.SelectCommand = new MySqlCommand(scmd, mySqlConnection, mySqlTrans);
                    sda.InsertCommand = cmd;
                }
                else
                {
                    sda.SelectCommand = new MySqlCommand(scmd, mySqlConnection);
                    sda.InsertCommand = cmd;
                }
                ds = new DataSet();
                sda.Fill(ds, tablename);
                tablel = ds.Tables[tablename];
                if (data is not null)
                {
                    int len = data.GetLength(0);
                    for (i = 0; i < len; i++)
                    {
                        dr = tablel.NewRow();
                        for (j = 0; j < cols; j++)
                        {
                            if (data[i, j] is Array)
                            {
                                dr[j] = DBNull.Value;
                            }
                            else
                            {
                                var val = data[i, j];
                                val = ReFormatValue(val, tablel.Columns[j].DataType.Name);
                                dr[j] = val;
                            }
                        }
                        tablel.Rows.Add(dr);
                    }
                }
                else
                {
                    ds.Clear();
                    ds.Dispose();
                    sda.Dispose();
                    return;
                }

                CreateParameters(cmd, tablel, false);
                if (tablel.DataSet.HasChanges())
                {
                    sda.Update(tablel);
                }
                ds.Clear();
                ds.Dispose();
                sda.Dispose();
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Reads the parameter list of storedProcName in the connection's current database, in
        /// declared order. Any failure ends the read and returns whatever has been collected, which
        /// may be nothing. AddParameter then reports every name it cannot find.
        /// </summary>
        private List<SpParamInfo> GetStoredProcParamsInfo(string storedProcName)
        {
            List<SpParamInfo> spPInfos = [];
            MySqlDataReader? reader = null;
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                if (_trans)
                    cmd.Transaction = mySqlTrans;
                cmd.Connection = mySqlConnection;
                // The database name comes from the open connection, so only procedures in the
                // current schema are found.
                string? dbName = mySqlConnection.Database;
                cmd.CommandType = CommandType.Text;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("select r.routine_schema as database_name, r.specific_name as routine_name, r.routine_type AS type, p.parameter_name, p.data_type,");
                // A row with no mode but a data type is a function's return value, and it is
                // labelled RETURN. None of the IN, OUT or INOUT branches below accept it, so its
                // PDirection keeps the enum default.
                sb.Append(" case when p.parameter_mode is null and p.data_type is not null");
                sb.Append(" then 'RETURN'");
                sb.Append(" else ");
                sb.Append("parameter_mode end as parameter_mode, p.character_maximum_length as char_length, p.numeric_precision, p.numeric_scale");
                sb.Append(" from information_schema.routines r");
                // The left join still yields one row for a routine with no parameters. Its NULL
                // name becomes an empty PName, which no caller's name matches.
                sb.Append(" left join information_schema.parameters p");
                sb.Append(" on p.specific_schema = r.routine_schema");
                sb.Append(" and p.specific_name = r.specific_name");
                sb.Append(" where r.routine_schema not in ('sys', 'information_schema', 'mysql', 'performance_schema')");
                sb.Append(" and r.routine_schema = @dbName");
                sb.Append(" and r.specific_name = @procName");
                sb.Append(" order by r.routine_schema, r.specific_name, p.ordinal_position;");

                cmd.CommandText = sb.ToString();
                cmd.Parameters.AddWithValue("@dbName", dbName);
                cmd.Parameters.AddWithValue("@procName", storedProcName);
                reader = cmd.ExecuteReader();
                int fieldCnt = reader.FieldCount;
                while (reader.Read())
                {
                    SpParamInfo spPInfo = new SpParamInfo();
                    // Columns are read by position: 3 is the parameter name, 4 the data type, 5
                    // the mode and 6 the character length, as in the select list above.
                    spPInfo.PName = reader.GetValue(3).ToString();
                    var varTypeStr = reader.GetValue(4);
                    // The type name is matched to a MySqlDbType member name without regard to
                    // case, so "varchar" becomes VarChar. A name that is not a member leaves PType
                    // at its default.
                    if (Enum.TryParse(typeof(MySqlDbType), reader.GetValue(4).ToString(), true, out object? varType))
                        spPInfo.PType = (MySqlDbType)varType;
                    string varDir = reader.GetValue(5).ToString()!;
                    if (varDir.Equals("IN", StringComparison.InvariantCultureIgnoreCase))
                        spPInfo.PDirection = ParameterDirection.Input;
                    else if (varDir.Equals("OUT", StringComparison.InvariantCultureIgnoreCase))
                    {
                        spPInfo.PDirection = ParameterDirection.Output;
                    }
                    else if (varDir.Equals("INOUT", StringComparison.InvariantCultureIgnoreCase))
                        spPInfo.PDirection = ParameterDirection.InputOutput;
                    if (reader.GetValue(4).ToString()!.Equals("VARCHAR", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // character_maximum_length is unboxed directly as a long.
                        spPInfo.PMaxCharLen = (long)reader.GetValue(6);
                    }
                    else
                        spPInfo.PMaxCharLen = 0;
                    spPInfos.Add(spPInfo);
                }
            }
            catch
            {
            }
            finally
            {
                // Closing the reader in finally frees the connection for the procedure call that
                // follows, even when the read failed.
                reader?.Close();
            }
            return spPInfos;
        }

        /// <summary>
        /// Adds to the command only those named parameters whose declared direction equals pDir.
        /// Input and InputOutput values are taken from data in order, with the index counting every
        /// Input and InputOutput name, so a value follows its name's place. A name missing from the
        /// procedure's metadata is recorded in errMsg and skipped, and the method then returns false.
        /// </summary>
        private bool AddParameter(string command, string[] fieldnames, object[] data, List<SpParamInfo> spParamInfoList, ParameterDirection pDir,
                                  ref MySqlCommand mySqlCommand, ref int returnNum, ref string errMsg)
        {
            // Called three times, with Input, then InputOutput, then Output. As a result,
            // parameters are added to the command in that order, whatever the order of the names.
            bool retval = true;
            errMsg = string.Empty;
            try
            {
                // Counts every Input and InputOutput name in every pass, so data keeps one index
                // per name. For example, with names "a,b,c" declared IN, OUT and INOUT and data
                // [1,"x"], a takes data[0] and c takes data[1], while b takes no value.
                int nInParams = -1;
                for (int i = 0; i < fieldnames.Length; i++)
                {
                    string paramName = fieldnames[i].Trim();
                    // PName is compared without regard to case. The first entry with a matching
                    // name wins.
                    SpParamInfo? spPInfo = spParamInfoList.FirstOrDefault(elt => elt.PName.Equals(paramName, StringComparison.InvariantCultureIgnoreCase));
                    if (spPInfo == null)
                    {
                        retval = false;
                        errMsg = $"Cannot access stored procedure {command} parameter {paramName} Direction and Datatype information";
                        continue;
                    }
                    // Names whose direction differs from this pass are left for another pass. Only
                    // their input position is counted, in the branch further down.
                    if (spPInfo.PDirection == pDir)
                    {
                        MySqlParameter sqlParam = new MySqlParameter()
                        {
                            MySqlDbType = spPInfo.PType,
                            Direction = spPInfo.PDirection,
                            ParameterName = paramName
                        };
                        if (sqlParam.Direction == ParameterDirection.Input || sqlParam.Direction == ParameterDirection.InputOutput)
                        {
                            nInParams++;
                            // Fewer values than input names stops the pass. The catch below turns
                            // this into a false result that carries the message.
                            if (data.GetLength(0) <= nInParams)
                                throw new AplError("#In & InOut Parameter names ≠ #Parameter values");
                            if (sqlParam.Direction == ParameterDirection.InputOutput)
                                returnNum = returnNum + 1;
                            Object obj = data[nInParams];

                            // The value's .NET type replaces the declared MySQL type: a double
                            // gives Double, a bool gives Bit, an int gives Int32, and anything
                            // else is sent as String.
                            if (obj is double)
                            {
                                sqlParam.MySqlDbType = MySqlDbType.Double;
                                sqlParam.DbType = DbType.Double;
                                sqlParam.Value = obj;
                            }
                            else if (obj is bool)
                            {
                                sqlParam.MySqlDbType = MySqlDbType.Bit;
                                sqlParam.DbType = DbType.Boolean;
                                sqlParam.Value = obj;
                            }
                            else if (obj is int)
                            {
                                sqlParam.MySqlDbType = MySqlDbType.Int32;
                                sqlParam.DbType = DbType.Int32;
                                sqlParam.Value = obj;
                            }
                            else
                            {
                                sqlParam.MySqlDbType = MySqlDbType.String;
                                sqlParam.DbType = DbType.String;
                                sqlParam.Value = obj;
                            }
                        }
                        else
                            returnNum = returnNum + 1;
                        mySqlCommand.Parameters.Add(sqlParam);
                    }
                    else if (spPInfo.PDirection == ParameterDirection.Input || spPInfo.PDirection == ParameterDirection.InputOutput)
                        nInParams++;
                }
            }
            catch (Exception e)
            {
                retval = false;
                errMsg = e.Message;
            }
            return retval;
        }

        /// <summary>
        /// Calls the procedure with the named parameters and returns an n by 2 matrix of name and
        /// value pairs, one row for each InputOutput or Output parameter. The metadata is read
        /// before the try block, and that read swallows its own errors.
        /// </summary>
        public Aval ExecuteStoredProcedure(string command, string field_names, object[] data)
        {
            Aval ret;
            object[,] rVals = new object[0, 0];
            if (!_connected)
                throw new AplError("No connection exists");
            List<SpParamInfo> spParamInfos = GetStoredProcParamsInfo(command);
            try
            {
                mySqlCommand = new MySqlCommand();
                mySqlCommand.Connection = mySqlConnection;
                mySqlCommand.CommandText = command;
                mySqlCommand.CommandType = CommandType.StoredProcedure;
                field_names = field_names.Trim();
                string[] fnames = [];
                if (_trans)
                    mySqlCommand.Transaction = mySqlTrans;
                // An empty name list gives no parameters, so data is never indexed. This is how
                // the one-argument overload passes null data without harm.
                if (!field_names.Equals(""))
                    fnames = field_names.Split(','); // set of parameter names
                int retParamCtr = 0;
                string errMsg = "";
                // Each pass stops the call on its first failure. errMsg holds only the most recent
                // missing name or error from that pass.
                if (!AddParameter(command, fnames, data, spParamInfos, ParameterDirection.Input, ref mySqlCommand, ref retParamCtr, ref errMsg))
                    throw new AplError($"ExecuteStoredProcedure: {command}" + " failed: " + errMsg);
                if (!AddParameter(command, fnames, data, spParamInfos, ParameterDirection.InputOutput, ref mySqlCommand, ref retParamCtr, ref errMsg))
                    throw new AplError($"ExecuteStoredProcedure: {command}" + " failed: " + errMsg);
                if (!AddParameter(command, fnames, data, spParamInfos, ParameterDirection.Output, ref mySqlCommand, ref retParamCtr, ref errMsg))
                    throw new AplError($"ExecuteStoredProcedure: {command}" + " failed: " + errMsg);
                int i = mySqlCommand.ExecuteNonQuery();
                // With no output parameters the result is an empty 0 by 0 character matrix.
                if (retParamCtr == 0)
                    return new Aval(DT.Char, 0, 0);

                ret = new Aval(DT.Char, retParamCtr, 2);
                rVals = new object[retParamCtr, 2];
                // j walks every command parameter, and k counts only the outputs. For k=0 the name
                // and value go to positions 0 and 1, and for k=1 to positions 2 and 3, following
                // the order in which the parameters were added.
                for (int j = 0, k = 0; j < mySqlCommand.Parameters.Count; j++)
                {
                    if (mySqlCommand.Parameters[j].Direction == ParameterDirection.InputOutput ||
                        mySqlCommand.Parameters[j].Direction == ParameterDirection.Output)
                    {
                        ret.UnPick(2 * k, Aval.MakeChars(mySqlCommand.Parameters[j].ParameterName, true));

                        object obj = mySqlCommand.Parameters[j].Value;
                        Aval elt = SqlSharedMethods.GetAvalFromDataElt(obj, $"⎕SQLMY: Non-APL data in output: Element# {k}");
                        ret.UnPick(1 + 2 * k, elt);
                        k++;
                    }
                }
                ret = Aval.Demote(ret);
                return ret;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
        }

        /// <summary>
        /// Calls a procedure that takes no parameters. The result is always an empty 0 by 0 matrix,
        /// because no output parameter can be added.
        /// </summary>
        public Aval ExecuteStoredProcedure(string command)
        {
            return ExecuteStoredProcedure(command, "", null);
        }

        /// <summary>
        /// Clears the connected flag first, so the query methods refuse to run even if closing the
        /// connection then throws. A pending transaction is dropped without an explicit rollback,
        /// and the stored connection string is cleared.
        /// </summary>
        public void Close()
        {
            try
            {
                _connected = false;
                if (null != mySqlConnection)
                {
                    mySqlConnection.Close();
                    mySqlConnection.Dispose();
                    mySqlConnection = null;
                }
                mySqlTrans = null;
                _trans = false;

                _cstr = string.Empty;
            }
            catch (Exception e)
            {
                throw new AplError(e.Message);
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Sets the date pattern and the decimal and group separators of the private culture that
        /// ReFormatValue uses for inserts. The .NET setters reject null and some invalid values
        /// such as an empty separator, and that error comes back as an AplError.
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
        /// Converts a data cell to suit the .NET type name of its target column. Only DateTime,
        /// Decimal and String columns are changed. Any other value is returned unchanged for the
        /// provider to convert.
        /// </summary>
        private object ReFormatValue(object val, string dataType)
        {
            if (dataType == "DateTime")
            {
                // Because of NoCurrentDateDefault, a time-only string such as "10:30" gets the
                // date 1 January 0001 instead of today.
                string str = val.ToString()!;
                // Parsing uses the configured culture, so with a configured pattern of dd/MM/yyyy
                // "31/12/2020" is 31 December. The DateTime goes to the provider with its time of day.
                DateTime dt = DateTime.Parse(str, culture, DateTimeStyles.NoCurrentDateDefault);
                return dt;
            }
            else if (dataType == "Decimal")
            {
                // Uses the configured separators, so with decimal ',' and group '.' the string
                // "1.234,5" becomes 1234.5.
                decimal dcml = Convert.ToDecimal(val, culture);
                return dcml;
            }
            else if (dataType == "String")
            {
                string? stozy = "";
                // Only decimal and int values are formatted with the configured separators. With
                // ',' as the decimal separator, 2.5m becomes "2,5".
                if ((val is decimal) || (val is int))
                {
                    stozy = Convert.ToString(val, culture.NumberFormat);
                }
                else
                {
                    stozy = val.ToString();
                }
                // An empty string is stored as SQL NULL rather than as an empty value.
                if (stozy.Length == 0)
                {
                    return DBNull.Value;
                }
                else
                {
                    // U+00FD is replaced with '-', the same pair of characters passed to
                    // ReplaceChars for command text.
                    stozy = stozy.Replace('\u00FD', '-');
                    return stozy;
                }
            }
            else
            {
                return val;
            }
        }

        private void CreateParameters(MySqlCommand oc, DataTable dt, bool HasFields)
        {
            int i;
            string dtypestr, cname, pname;
            MySqlDbType paramtype = 0;


            for (i = 0; i < dt.Columns.Count; i++)
            {
                dtypestr = dt.Columns[i].DataType.Name;
                cname = dt.Columns[i].ColumnName;
                pname = "@" + (HasFields ? cname : i.ToString());

                // Common .NET type names are mapped to MySQL types by hand. Any other name must
                // match a MySqlDbType member, and otherwise the insert stops with "not
                // recognized".
                if (dtypestr.Equals("String"))
                    paramtype = MySqlDbType.VarChar;
                else if (dtypestr.Equals("Double"))
                    paramtype = MySqlDbType.Double;
                else if (dtypestr.Equals("Integer") || dtypestr.Equals("Int32"))
                    paramtype = MySqlDbType.Int32;
                else if (dtypestr.Equals("Int64"))
                    paramtype = MySqlDbType.Int64;
                else if (dtypestr.Equals("Decimal"))
                    paramtype = MySqlDbType.Decimal;
                else if (dtypestr.Equals("DateTime"))
                    paramtype = MySqlDbType.DateTime;
                else if (dtypestr.Equals("Date"))
                    paramtype = MySqlDbType.Date;
                else if (dtypestr.Equals("Single"))
                    paramtype = MySqlDbType.Float;
                else if (dtypestr.Equals("Boolean"))
                    paramtype = MySqlDbType.Bit;
                else if (dtypestr.Equals("TimeSpan"))
                    paramtype = MySqlDbType.Time;
                else if (dtypestr.Equals("Byte[]"))
                    paramtype = MySqlDbType.Blob;
                else
                {
                    if (Enum.TryParse(typeof(MySqlDbType), dtypestr.ToString(), true, out var varType))
                        paramtype = (MySqlDbType)varType;
                    else
                        throw new AplError($"Parameter type {dtypestr} not recognized.");
                }
                // The size 0 leaves the length to the provider, and cname binds the parameter to
                // that DataTable column during Update.
                oc.Parameters.Add(new MySqlParameter(pname, paramtype, 0, cname));
            }
        }
    }            //public class
}
