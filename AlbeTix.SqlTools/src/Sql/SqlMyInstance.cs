/*
 * Wraps one MySQL connection for an APL host, and Open must succeed before any command, since
 * every executing method first checks the connected flag and otherwise throws. Text commands bind
 * positional @p0, @p1 … values, and each command joins the open transaction while BeginTransaction
 * has one active. A select returns a numeric record-set id, and its reader stays in a shared table
 * until GetRecord, GetRecords or GetAllRecords drain it. Bulk inserts fill an empty schema table
 * and let a data adapter run the insert once per row. Stored procedures get parameter directions
 * and types from information_schema and return their output values as name/value pairs, and
 * failures are rethrown as APL errors carrying the underlying message.
 */
using System;
using System.Data;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using BrideTo.Core;
using BrideTo.Data;
using MySql.Data.MySqlClient;
using static BrideTo.Core.Apl;

namespace AlbeTix.SqlTools.Sql
{
    public class SqlMyInstance
    {
        /// <summary>
        /// Current connection; null before Open, after a failed Open and after Close.
        /// </summary>
        private MySqlConnection mySqlConnection;
        /// <summary>
        /// Last command built by Exec, the query methods or ExecuteStoredProcedure; each call
        /// replaces it.
        /// </summary>
        private MySqlCommand mySqlCommand;
        /// <summary>
        /// Set by BeginTransaction and attached to every command built while _trans is true.
        /// </summary>
        private MySqlTransaction mySqlTrans;
        private bool _trans = false;
        /// <summary>
        /// Set only by a successful Open and cleared by Close; every executing method checks it
        /// first.
        /// </summary>
        private bool _connected = false;
        /// <summary>
        /// Open readers keyed "rs_" plus their id, e.g. "rs_102"; GetRecord removes an entry when
        /// its reader runs out, and the shared record methods receive this table so they can do the
        /// same.
        /// </summary>
        private Hashtable readers = new Hashtable();
        /// <summary>
        /// Last id handed out; it is incremented before use, so the first select returns 102 and no
        /// id repeats within an instance.
        /// </summary>
        private int _readcnt = 101;

        private string _cstr = string.Empty;
        private string _query = string.Empty;

        /// <summary>
        /// Writable copy of the current culture, changed by RegionalSettings and used only by
        /// ReFormatValue when converting insert values.
        /// </summary>
        CultureInfo culture = new CultureInfo(CultureInfo.CurrentCulture.Name);

        internal static string _logpath = "c:\\logsaplnet\\";
        internal static string _logfile = "logdata.txt";

        internal static void LogData(string data)
        {
        }

        public SqlMyInstance()
        {
        }

        public string connectionString
        {
            get
            {
                return _cstr;
            }
        }

        /// <summary>
        /// Gives 1 while a transaction is open, else 0, so APL callers get a boolean number.
        /// </summary>
        public int InTransaction
        {
            get
            {
                return _trans != false ? 1 : 0;
            }
        }

        /// <summary>
        /// Reads the thread's current culture, not the copy that RegionalSettings changes, so this
        /// and the two separator getters do not reflect that call.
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

        public void Open(string cstr)
        {
            // The string is kept even when it is empty or the open fails, so connectionString
            // shows what was last tried.
            _cstr = cstr;
            if (cstr == string.Empty) throw new ValenceError("No connection string specified");
            try
            {
                mySqlConnection = new MySqlConnection(cstr);
                mySqlConnection.Open();
                _connected = true;
            }
            catch (Exception ex)
            {
                // A failed open leaves no half-made connection object, so GetConnectionState then
                // reports Non-existent; _connected is not touched here.
                mySqlConnection = null;
                throw new DomainError("Check connection string: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns "Non-existent" without a connection object, else the ConnectionState name such
        /// as "Open" or "Closed".
        /// </summary>
        public string GetConnectionState()
        {
            if (mySqlConnection == null) return "Non-existent";
            return mySqlConnection.State.ToString();
        }


        /// <summary>
        /// Needs a connection object; the transaction then applies to every command built until a
        /// commit or rollback clears the flag.
        /// </summary>
        public void BeginTransaction()
        {

            if (mySqlConnection == null) throw new AplError("No connection exists");
            try
            {
                // If the provider refuses, _trans keeps its old value and the error is raised as a
                // DomainError.
                mySqlTrans = mySqlConnection.BeginTransaction();
                _trans = true;
            }
            catch (Exception ex)
            {
                throw new DomainError("Transactions not supported: " + ex.Message);
            }
        }

        /// <summary>
        /// Does nothing when no transaction is open, so a second call just returns.
        /// </summary>
        public void CommitTransaction()
        {

            try
            {
                if (_trans)
                {
                    // _trans is cleared only after a successful commit; if Commit throws, the flag
                    // stays set and later commands still attach mySqlTrans.
                    mySqlTrans.Commit();
                    _trans = false;
                }
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }

        public void RollbackTransaction()
        {

            try
            {
                if (_trans)
                {
                    // As with commit, the flag is cleared only once the rollback has succeeded.
                    mySqlTrans.Rollback();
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
            if (_connected == false)
                throw new AplError("No connection exists");
            try
            {
                // The command text passes through SqlSharedMethods.ReplaceChars with the double
                // quote, single quote, ý and hyphen characters before it runs; every text command
                // in this class does the same.
                command = SqlSharedMethods.ReplaceChars(command, '\"', '\'', 'ý', '-');
                mySqlCommand = new MySqlCommand();
                mySqlCommand.Connection = mySqlConnection;
                // Joins the open transaction so the change commits or rolls back with it.
                if (_trans) mySqlCommand.Transaction = mySqlTrans;
                mySqlCommand.CommandType = CommandType.Text;
                mySqlCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) mySqlCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
                return mySqlCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }

        /// <summary>
        /// Same steps as Exec; returns the number of rows the delete affected.
        /// </summary>
        public int ExecuteDeleteQuery(string command, params object[] subValues)
        {
            if (_connected == false)
                throw new AplError("No connection exists");
            try
            {
                command = SqlSharedMethods.ReplaceChars(command, '\"', '\'', 'ý', '-');
                mySqlCommand = new MySqlCommand();
                mySqlCommand.Connection = mySqlConnection;
                if (_trans) mySqlCommand.Transaction = mySqlTrans;
                mySqlCommand.CommandType = CommandType.Text;
                mySqlCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) mySqlCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
                return mySqlCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }

        /// <summary>
        /// Leaves the reader open and returns its id rather than data; rows are then read with
        /// GetRecord, GetRecords or GetAllRecords using that id.
        /// </summary>
        public int ExecuteSelectQuery(string command, params object[] subValues)
        {
            if (_connected == false)
                throw new AplError("No connection exists");
            try
            {
                command = SqlSharedMethods.ReplaceChars(command, '\"', '\'', 'ý', '-');
                mySqlCommand = new MySqlCommand();
                mySqlCommand.Connection = mySqlConnection;
                if (_trans) mySqlCommand.Transaction = mySqlTrans;
                mySqlCommand.CommandType = CommandType.Text;
                mySqlCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) mySqlCommand.Parameters.AddWithValue("@p" + i, subValues[i]);

                // With MySql.Data a connection holds one open reader at a time, so other commands
                // on this connection fail until this reader is drained and closed.
                MySqlDataReader reader = mySqlCommand.ExecuteReader();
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
        /// Returns one row per call as a 1-by-n value, n being the field count, and a 0-by-n value
        /// once no row is left, at which point the reader is closed and its id dropped.
        /// </summary>
        public Aval GetRecord(int rcdSetId)
        {
            if (_connected == false)
                throw new AplError("No connection exists");
            Aval aval;
            MySqlDataReader reader = null;
            try
            {
                string rcdSetName = "rs_" + rcdSetId.ToString();
                // An unknown id, including one already drained, throws DomainError here, which the
                // catch below rewraps as AplError with the same message.
                if (!readers.Contains(rcdSetName))
                    throw new DomainError($"Invalid Record Set Id: {rcdSetId}");
                reader = (MySqlDataReader)readers[rcdSetName];
                int nRcdSets = reader.FieldCount;
                // An empty result is closed at once; e.g. a select over 3 columns that matches
                // nothing returns a 0-by-3 value on the first call.
                if (!reader.HasRows)
                {
                    readers.Remove(rcdSetName);
                    reader.Close();
                    aval = new Aval(DT.Char, 0, nRcdSets);
                }
                else if (reader.Read())
                {
                    aval = new Aval(DT.Char, 1, nRcdSets);
                    IDataRecord dr = reader;
                    for (int i = 0; i < nRcdSets; i++)
                    {
                        // Built for each field so a conversion failure names the record-set id and
                        // the field position.
                        string errinfo = $"⎕SQL: Non-APL data in Record Id:{rcdSetId} Element# {i}";
                        Aval elt = SqlSharedMethods.GetAvalFromDataElt(dr.GetValue(i), errinfo);
                        // Field i becomes item i of the single row.
                        aval.UnPick(i, elt);
                    }
                }
                else
                {
                    // Reader exhausted: same cleanup as the empty case, so the caller sees 0 rows
                    // and a later call with this id is rejected as invalid.
                    readers.Remove(rcdSetName);
                    reader.Close();
                    aval = new Aval(DT.Char, 0, nRcdSets);
                }
                aval = Aval.Demote(aval);
                return aval;
            }
            catch (Exception ex)
            {
                // A reader closed elsewhere yields a closed-set message instead of the provider's
                // error text.
                if (reader != null && reader.IsClosed) throw new AplError($"Record Set Id: {rcdSetId} is closed.");
                throw new AplError(ex.Message);
            }
        }

        /// <summary>
        /// Checks the connection and id, then hands the reader and the reader table to
        /// SqlSharedMethods, which builds the result under the ⎕SQLMY label.
        /// </summary>
        internal Aval GetAllRecords(Apl apl, int rcdSetId)
        {
            if (_connected == false)
                throw new AplError("No connection exists");
            string rcdSetName = "rs_" + rcdSetId.ToString();
            if (!readers.Contains(rcdSetName))
                throw new DomainError($"Invalid Record Set Id: {rcdSetId}");
            MySqlDataReader reader = (MySqlDataReader)readers[rcdSetName];
            return SqlSharedMethods.GetAllRecords(apl, reader, readers, rcdSetId, "⎕SQLMY");
        }

        /// <summary>
        /// Same checks as GetAllRecords; nRcds is passed on to SqlSharedMethods.GetRecords, which
        /// reads at most that batch.
        /// </summary>
        internal Aval GetRecords(Apl apl, int rcdSetId, int nRcds)
        {
            if (_connected == false)
                throw new AplError("No connection exists");
            string rcdSetName = "rs_" + rcdSetId.ToString();
            if (!readers.Contains(rcdSetName))
                throw new DomainError($"Invalid Record Set Id: {rcdSetId}");
            MySqlDataReader reader = (MySqlDataReader)readers[rcdSetName];
            return SqlSharedMethods.GetRecords(apl, reader, readers, rcdSetId, nRcds, "⎕SQLMY");

        }

        public void ExecuteInsertQuery(string tablename, string field_names, object[,] data)
        {
            if (_connected == false)
                throw new AplError("No connection exists");
            try
            {
                int cols = 0;
                cols = data.GetLength(1);
                SqlInstance.LogData("Inserting multiple rows");

                MySqlDataAdapter myDataAdapter = new MySqlDataAdapter();
                string insCmd = string.Empty;
                string insValues = string.Empty;
                string iFields = string.Empty;
                // Used to drop the trailing comma each loop leaves behind.
                char[] charsToTrim = new char[] { ',' };
                if (field_names == "*" || string.IsNullOrEmpty(field_names))
                {
                    for (int i = 0; i < cols; i++)
                    {
                        insValues = insValues + "@" + i.ToString() + ",";
                    }
                    insValues = insValues.TrimEnd(charsToTrim);
                    insCmd = "INSERT INTO " + tablename + " VALUES (" + insValues + ")";
                    InsertWithoutFields(tablename, insCmd, data, cols);
                    return;
                }
                SqlInstance.LogData("Insert fields: " + field_names);
                string[] fields = field_names.Split(new char[] { ',' });
                SqlInstance.LogData("Length: " + fields.Length.ToString());
                for (int i = 0; i < fields.Length; i++)
                {
                    iFields = iFields + fields[i] + ",";
                    insValues = insValues + "@" + fields[i].Trim() + ",";
                }
                iFields = iFields.TrimEnd(charsToTrim);
                insValues = insValues.TrimEnd(charsToTrim);
                insCmd = "INSERT INTO " + tablename + "(" + iFields + ") VALUES (" + insValues + ")";
                SqlInstance.LogData("Insert command: " + insCmd);
                InsertWithFields(tablename, insCmd, data, cols, iFields);
                return;
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }

        /// <summary>
        /// Builds an empty table with the schema of the named columns, adds one DataRow per data
        /// row, and lets the adapter run inscmd once for each added row.
        /// </summary>
        private void InsertWithFields(string tablename, string inscmd, Object[,] data, int cols, string sfields)
        {
            try
            {
                inscmd = SqlSharedMethods.ReplaceChars(inscmd, '\"', '\'', 'ý', '-');
                MySqlCommand cmd = new MySqlCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = inscmd;
                cmd.Connection = mySqlConnection;
                if (_trans) cmd.Transaction = mySqlTrans;
                // WHERE 0<>0 matches no rows, so Fill brings only the column names and types, in
                // field_names order, from which the rows and parameters are built.
                string selcmd = "SELECT " + sfields + " FROM " + tablename + " WHERE 0<>0";
                MySqlDataAdapter dataAdapter = new MySqlDataAdapter();
                // The schema query joins the open transaction just as the insert command does.
                if (_trans)
                    dataAdapter.SelectCommand = new MySqlCommand(selcmd, mySqlConnection, mySqlTrans);
                else
                    dataAdapter.SelectCommand = new MySqlCommand(selcmd, mySqlConnection);
                dataAdapter.InsertCommand = cmd;
                DataSet ds = new DataSet();
                dataAdapter.Fill(ds, tablename);
                DataTable table = ds.Tables[tablename];
                if (data != null)
                {
                    int rows = data.GetLength(0);
                    SqlInstance.LogData("Insert data rows length: " + cols.ToString());
                    for (int i = 0; i < rows; i++)
                    {
                        DataRow dataRow = table.NewRow();
                        for (int j = 0; j < cols; j++)
                        {
                            // A nested array in a cell is stored as NULL.
                            if (data[i, j] is Array)
                            {
                                dataRow[j] = DBNull.Value;
                                continue;
                            }

                            object val = data[i, j];
                            // Data column j goes into table column j, so data columns must follow
                            // field_names order; each value is converted for that column's .NET
                            // type.
                            val = ReFormatValue(val, table.Columns[j].DataType.Name);
                            dataRow[j] = val;
                        }
                        table.Rows.Add(dataRow);
                    }
                }
                else
                {
                    // With no data nothing is inserted; the dataset and adapter are released and
                    // the call returns.
                    ds.Clear();
                    ds.Dispose();
                    dataAdapter.Dispose();
                    return;
                }
                // Parameters are built only now, after Fill, because their names and types come
                // from the filled table's columns.
                CreateParameters(cmd, table, true);
                // Each added row counts as a change, so Update runs the insert once per row; with
                // zero rows it is skipped.
                if (table.DataSet.HasChanges())
                {
                    dataAdapter.Update(table);
                }
                ds.Clear();
                ds.Dispose();
                dataAdapter.Dispose();
                return;
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }

        /// <summary>
        /// Same steps as InsertWithFields but over all table columns with positional parameters, so
        /// data columns must match the table's own column order.
        /// </summary>
        private void InsertWithoutFields(string tablename, string inscmd, Object[,] data, int cols)
        {
            try
            {
                inscmd = SqlSharedMethods.ReplaceChars(inscmd, '\"', '\'', 'ý', '-');
                MySqlCommand cmd = new MySqlCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = inscmd;
                cmd.Connection = mySqlConnection;
                if (_trans) cmd.Transaction = mySqlTrans;
                string selcmd = "SELECT * FROM " + tablename + " WHERE 0<>0";
                MySqlDataAdapter dataAdapter = new MySqlDataAdapter();
                if (_trans)
                    dataAdapter.SelectCommand = new MySqlCommand(selcmd, mySqlConnection, mySqlTrans);
                else
                    dataAdapter.SelectCommand = new MySqlCommand(selcmd, mySqlConnection);
                dataAdapter.InsertCommand = cmd;
                DataSet ds = new DataSet();
                dataAdapter.Fill(ds, tablename);
                DataTable table = ds.Tables[tablename];
                if (data != null)
                {
                    int rows = data.GetLength(0);
                    for (int i = 0; i < rows; i++)
                    {
                        DataRow dataRow = table.NewRow();
                        for (int j = 0; j < cols; j++)
                        {
                            if (data[i, j] is Array)
                            {
                                dataRow[j] = DBNull.Value;
                                continue;
                            }
                            object val = data[i, j];
                            val = ReFormatValue(val, table.Columns[j].DataType.Name);
                            dataRow[j] = val;
                        }
                        table.Rows.Add(dataRow);
                    }
                }
                else
                {
                    ds.Clear();
                    ds.Dispose();
                    dataAdapter.Dispose();
                    return;
                }
                // false makes the parameter names @0, @1 …, matching the placeholders built in
                // ExecuteInsertQuery.
                CreateParameters(cmd, table, false);
                if (table.DataSet.HasChanges())
                {
                    dataAdapter.Update(table);
                }
                ds.Clear();
                ds.Dispose();
                dataAdapter.Dispose();
                return;
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }

        /// <summary>
        /// Reads the named procedure's parameters in the connection's current database from
        /// information_schema, one SpParamInfo per row in ordinal order.
        /// </summary>
        private List<SpParamInfo> GetStoredProcParamsInfo(string storedProcName)
        {
            List<SpParamInfo> spParamInfoList = new List<SpParamInfo>();
            MySqlDataReader rdr = null;

            try
            {
                MySqlCommand sqlSpParamsCmd = new MySqlCommand();
                if (_trans) sqlSpParamsCmd.Transaction = mySqlTrans;
                sqlSpParamsCmd.Connection = mySqlConnection;
                string DbName = mySqlConnection.Database;
                sqlSpParamsCmd.CommandType = CommandType.Text;

                // Get the stored proc param info
                var cmdText = new System.Text.StringBuilder();
                // Column order matters: the loop reads the name at 3, the type at 4, the mode at 5
                // and the character length at 6; a parameter with no mode but a type is labelled
                // RETURN.
                cmdText.Append("select r.routine_schema as database_name, r.specific_name as routine_name, r.routine_type AS type, p.parameter_name, p.data_type,");
                cmdText.Append(" case when p.parameter_mode is null and p.data_type is not null");
                cmdText.Append(" then 'RETURN'");
                cmdText.Append(" else ");
                cmdText.Append("parameter_mode end as parameter_mode, p.character_maximum_length as char_length, p.numeric_precision, p.numeric_scale");
                cmdText.Append(" from information_schema.routines r");
                // The left join keeps a routine with no parameters as a single row whose parameter
                // columns are null, so its name reads as an empty string.
                cmdText.Append(" left join information_schema.parameters p");
                cmdText.Append(" on p.specific_schema = r.routine_schema");
                cmdText.Append(" and p.specific_name = r.specific_name");
                cmdText.Append(" where r.routine_schema not in ('sys', 'information_schema', 'mysql', 'performance_schema')");
                cmdText.Append(" and r.routine_schema = @dbName");
                cmdText.Append(" and r.specific_name = @procName");
                cmdText.Append(" order by r.routine_schema, r.specific_name, p.ordinal_position;");

                sqlSpParamsCmd.CommandText = cmdText.ToString();
                // Database and procedure names are bound as parameters, not pasted into the text.
                sqlSpParamsCmd.Parameters.AddWithValue("@dbName", DbName);
                sqlSpParamsCmd.Parameters.AddWithValue("@procName", storedProcName);
                rdr = sqlSpParamsCmd.ExecuteReader();
                var numFields = rdr.FieldCount;
                while (rdr.Read())
                {
                    SpParamInfo pInfo = new SpParamInfo();
                    pInfo.PName = rdr.GetValue(3).ToString();
                    var s = rdr.GetValue(4);
                    // The SQL type name is matched case-insensitively to a MySqlDbType member
                    // name; when none matches, PType keeps its default.
                    if (Enum.TryParse(typeof(MySqlDbType), rdr.GetValue(4).ToString(), true, out object ptype))
                    {
                        pInfo.PType = (MySqlDbType)ptype;
                    }

                    // A mode other than IN, OUT or INOUT, such as RETURN, leaves PDirection at its
                    // default, which none of the three AddParameter passes asks for.
                    string sDir = rdr.GetValue(5).ToString();
                    if (sDir.Equals("IN", StringComparison.InvariantCultureIgnoreCase)) pInfo.PDirection = ParameterDirection.Input;
                    else if (sDir.Equals("OUT", StringComparison.InvariantCultureIgnoreCase)) pInfo.PDirection = ParameterDirection.Output;
                    else if (sDir.Equals("INOUT", StringComparison.InvariantCultureIgnoreCase)) pInfo.PDirection = ParameterDirection.InputOutput;
                    // Only VARCHAR keeps a maximum length; every other type records 0.
                    if (rdr.GetValue(4).ToString().Equals("VARCHAR", StringComparison.InvariantCultureIgnoreCase))
                    {
                        pInfo.PMaxCharLen = (long)rdr.GetValue(6);
                    }
                    else pInfo.PMaxCharLen = 0;
                    spParamInfoList.Add(pInfo);
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // The reader is closed on every path; after an error the list holds whatever rows
                // were read, possibly none, and AddParameter then fails for each name it cannot
                // find.
                if (rdr != null) rdr.Close();
            }
            return spParamInfoList;
        }

        /// <summary>
        /// One procedure parameter as read from information_schema: name, provider type, direction
        /// and, for VARCHAR, maximum length.
        /// </summary>
        public class SpParamInfo
        {
            public string PName { get; set; }
            public MySqlDbType PType { get; set; }
            public ParameterDirection PDirection { get; set; }
            public long PMaxCharLen { get; set; }

            public SpParamInfo() { }
        }

        /// <summary>
        /// Adds, in the order of fieldnames, only those parameters whose declared direction equals
        /// pDir; dataIndex counts every Input and InOut name, so a value follows its name's place.
        /// </summary>
        private bool AddParameter(string command, string[] fieldnames, object[] data, List<SpParamInfo> spParamInfoList, ParameterDirection pDir, ref MySqlCommand mySqlCommand, ref int returnNum, ref string errMsg)
        {
            bool ret = true;
            errMsg = string.Empty;
            try
            {
                // Starts at -1 because it is incremented before each use.
                int dataIndex = -1;
                // Example: names "a,b,c" with a IN, b INOUT, c OUT and data {x,y}. The Input pass
                // binds a to x. The InputOutput pass steps over a at index 0 and binds b to y at
                // index 1. The Output pass adds c, leaving returnNum 2 and parameters in the order
                // a, b, c.
                for (int i = 0; i < fieldnames.Length; i++)
                {
                    var paramName = fieldnames[i].Trim();
                    var spParam = spParamInfoList.FirstOrDefault(elt => elt.PName.Equals(paramName, StringComparison.InvariantCultureIgnoreCase));
                    // A missing name does not stop the loop; ret turns false, errMsg keeps the
                    // last missing name, and the caller throws after this pass.
                    if (spParam == null)
                    {
                        ret = false;
                        errMsg = $"Cannot access stored procedure {command} parameter {paramName} Direction and Datatype information";
                    }
                    else if (spParam.PDirection == pDir)
                    {
                        MySqlParameter inputSqlParameter = new MySqlParameter();
                        // Type and direction start from the schema; for Input and InOut the type
                        // is then replaced by one chosen from the .NET value.
                        inputSqlParameter.MySqlDbType = spParam.PType;
                        inputSqlParameter.Direction = spParam.PDirection;
                        inputSqlParameter.ParameterName = paramName;
                        // Input and InOut values are taken from data in the order of their names.
                        if ((inputSqlParameter.Direction == ParameterDirection.Input)
                            || (inputSqlParameter.Direction == ParameterDirection.InputOutput))
                        {
                            // The value at this name's place among the Input and InOut names.
                            dataIndex++;
                            // Too few values ends the pass through the catch, which turns it into
                            // a false return carrying this message.
                            if (data.GetLength(0) < dataIndex + 1) throw new AplError("#In & InOut Parameter names ≠ #Parameter values");
                            // InOut values come back after the call, so they count toward the
                            // result rows.
                            if (inputSqlParameter.Direction == ParameterDirection.InputOutput) returnNum++;
                            var p = data[dataIndex];
                            // Only double, bool and int get a matching type; any other value, a
                            // null included, is sent as String.
                            if (p is double)
                            {
                                inputSqlParameter.MySqlDbType = MySqlDbType.Double; inputSqlParameter.DbType = System.Data.DbType.Double;
                                inputSqlParameter.Value = p;
                            }
                            else if (p is bool)
                            {
                                inputSqlParameter.MySqlDbType = MySqlDbType.Bit; inputSqlParameter.DbType = System.Data.DbType.Boolean;
                                inputSqlParameter.Value = p;
                            }
                            else if (p is int)
                            {
                                inputSqlParameter.MySqlDbType = MySqlDbType.Int32; inputSqlParameter.DbType = System.Data.DbType.Int32;
                                inputSqlParameter.Value = p;
                            }
                            else
                            {
                                inputSqlParameter.MySqlDbType = MySqlDbType.String; inputSqlParameter.DbType = System.Data.DbType.String;
                                inputSqlParameter.Value = p;
                            }
                        }
                        else
                        {
                            // Output parameters take no value and only add a result row.
                            returnNum++;
                        }
                        mySqlCommand.Parameters.Add(inputSqlParameter);
                    }
                    else if (spParam.PDirection == ParameterDirection.Input || spParam.PDirection == ParameterDirection.InputOutput)
                        dataIndex++;
                }
            }
            catch (Exception e)
            {
                ret = false;
                errMsg = e.Message;
            }
            return ret;
        }

        /// <summary>
        /// Calls the procedure with comma-separated parameter names in field_names and values in
        /// data, and returns a returnNum-by-2 value holding the name and final value of each InOut
        /// and Out parameter, or 0-by-0 when there are none.
        /// </summary>
        public Aval ExecuteStoredProcedure(string command, string field_names, Object[] data)
        {
            if (_connected == false)
                throw new AplError("No connection exists");
            Aval outaval;
            // Read before the try; this call handles its own errors and may return an empty list.
            var spParamInfoList = GetStoredProcParamsInfo(command);
            try
            {
                mySqlCommand = new MySqlCommand();
                mySqlCommand.Connection = mySqlConnection;
                mySqlCommand.CommandText = command;
                mySqlCommand.CommandType = CommandType.StoredProcedure;
                field_names = field_names.Trim();
                string[] fieldnames = new string[0];
                if (_trans)
                    mySqlCommand.Transaction = mySqlTrans;
                // An empty names string leaves fieldnames empty, so no parameters are added and
                // data is never read.
                if (!field_names.Equals("")) fieldnames = field_names.Split(new char[] { ',' });
                int returnNum = 0;
                string errMsg = "";
                // handle all inputs in order, then all inputoutputs in order
                if (!AddParameter(command, fieldnames, data, spParamInfoList, ParameterDirection.Input, ref mySqlCommand, ref returnNum, ref errMsg)) throw new AplError("ExecuteStoredProcedure: " + command + " failed: " + errMsg);
                if (!AddParameter(command, fieldnames, data, spParamInfoList, ParameterDirection.InputOutput, ref mySqlCommand, ref returnNum, ref errMsg)) throw new AplError("ExecuteStoredProcedure: " + command + " failed: " + errMsg);
                // Output parameters go last, so they form the last rows of the result.
                if (!AddParameter(command, fieldnames, data, spParamInfoList, ParameterDirection.Output, ref mySqlCommand, ref returnNum, ref errMsg)) throw new AplError("ExecuteStoredProcedure: " + command + " failed: " + errMsg);

                // InOut and Out values are read back from the parameters after this call.
                mySqlCommand.ExecuteNonQuery();
                if (returnNum == 0)
                {
                    outaval = new Aval(DT.Char, 0, 0);
                    return outaval; ;
                }
                // Row k holds the parameter name at item 2k and its value at 2k+1; rows follow
                // parameter order, InOut before Out.
                outaval = new Aval(DT.Char, returnNum, 2);
                int k = 0;
                for (int i = 0; i < mySqlCommand.Parameters.Count; i++)
                {
                    if ((mySqlCommand.Parameters[i].Direction == ParameterDirection.InputOutput) ||
                        (mySqlCommand.Parameters[i].Direction == ParameterDirection.Output))
                    {
                        // The name as written in field_names, trimmed, not as stored in the
                        // schema.
                        outaval.UnPick(2 * k, Aval.MakeChars(mySqlCommand.Parameters[i].ParameterName, true));
                        string errinfo = $"⎕SQLMY: Non-APL data in output: Element# {k}";
                        Aval elt = SqlSharedMethods.GetAvalFromDataElt(mySqlCommand.Parameters[i].Value, errinfo);
                        outaval.UnPick(1 + 2 * k, elt);
                        k++;
                    }
                }
                outaval = Aval.Demote(outaval);
                return outaval;
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
        }

        /// <summary>
        /// Runs a procedure without parameters; the null data is never touched because no names are
        /// given.
        /// </summary>
        public Aval ExecuteStoredProcedure(string command)
        {
            return ExecuteStoredProcedure(command, "", null);
        }

        public void Close()
        {
            try
            {
                // Cleared first, so every executing method rejects calls even if closing throws.
                _connected = false;
                if (mySqlConnection != null)
                {
                    mySqlConnection.Close();
                    mySqlConnection.Dispose();
                    mySqlConnection = null;
                }
                // The transaction reference and connection string are cleared along with the
                // connection; nothing here commits or rolls back.
                mySqlTrans = null;
                _trans = false;
                _cstr = string.Empty;
                return;
            }
            catch (Exception ex)
            {
                throw new AplError(ex.Message);
            }
            finally
            {
                // Runs a full garbage collection on every Close, whether it succeeded or threw.
                GC.Collect();
            }
        }

        /// <summary>
        /// Sets the date pattern and the decimal and group separators for numbers, currency and
        /// percent on the private culture; later inserts use them through ReFormatValue, e.g.
        /// ("dd/MM/yyyy", ",", ".") makes a Decimal column read "1.234,5" as 1234.5.
        /// </summary>
        public void RegionalSettings(string dateFormat, string decimalSeparator, string numberGroup)
        {
            try
            {
                // A pattern or separator the culture rejects is raised as AplError.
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

        /// <summary>
        /// Converts one insert value to suit its target column, chosen by the .NET type name of
        /// that column.
        /// </summary>
        private object ReFormatValue(object val, string dataType)
        {
            // Dates are parsed with the configured culture and returned as DateTime values, so
            // the time of day is kept.
            if (dataType == "DateTime")
                return (Convert.ToDateTime(DateTime.Parse(val.ToString(), culture, DateTimeStyles.NoCurrentDateDefault)));
            // A string is parsed with the configured separators; a number converts directly.
            if (dataType == "Decimal")
                return (Convert.ToDecimal(val, culture));
            if (dataType == "String")
            {
                string v = "";
                // Only decimal and int use the configured number format; a double falls to
                // ToString and the thread's culture.
                if (val is decimal || val is int)
                    v = Convert.ToString(val, culture.NumberFormat);
                else
                    v = val.ToString();

                // An empty string is stored as NULL.
                if (v.Length == 0) return DBNull.Value;
                // Any ý in the text becomes a hyphen.
                v = v.Replace('ý', '-');
                return v;
            }
            // Other column types take the value unchanged.
            return val;
        }

        /// <summary>
        /// Adds one parameter per table column, each tied by SourceColumn to that column so the
        /// adapter supplies every new row's value.
        /// </summary>
        private void CreateParameters(MySqlCommand oc, DataTable dt, bool HasFields)
        {
            for (int j = 0; j < dt.Columns.Count; j++)
            {
                string colDataType = dt.Columns[j].DataType.Name;
                string colDBName = dt.Columns[j].ColumnName;
                // E.g. column "price" at index 2 gives "@price" when HasFields is true, else "@2".
                string paramName = "@" + (HasFields ? colDBName : j.ToString());

                // Chosen from the column's .NET type name; a name not listed must equal a
                // MySqlDbType member name, or an AplError is thrown.
                MySqlDbType paramType = new MySqlDbType();
                if (colDataType.Equals("String")) paramType = MySqlDbType.VarChar;
                else if (colDataType.Equals("Double")) paramType = MySqlDbType.Double;
                else if (colDataType.Equals("Integer") || colDataType.Equals("Int32")) paramType = MySqlDbType.Int32;
                else if (colDataType.Equals("Int64")) paramType = MySqlDbType.Int64;
                else if (colDataType.Equals("Decimal")) paramType = MySqlDbType.Decimal;
                else if (colDataType.Equals("DateTime")) paramType = MySqlDbType.DateTime;
                else if (colDataType.Equals("Date")) paramType = MySqlDbType.Date;
                else if (colDataType.Equals("Single")) paramType = MySqlDbType.Float;
                else if (colDataType.Equals("Boolean")) paramType = MySqlDbType.Bit;
                else if (colDataType.Equals("TimeSpan")) paramType = MySqlDbType.Time;
                else if (colDataType.Equals("Byte[]")) paramType = MySqlDbType.Blob;

                else // look up type in enum
                {
                    if (!Enum.TryParse(typeof(MySqlDbType), colDataType, true, out object dbtype))
                    {
                        throw new AplError("Parameter type " + colDataType + " not recognized.");
                    }
                    else paramType = (MySqlDbType)dbtype;
                }

                oc.Parameters.Add(new MySqlParameter(paramName, paramType, 0, colDBName));
            }
        }
    }


}
