/*
 * Wraps one ODBC connection for an APL interpreter, turning driver results into Aval arrays and
 * every failure into an APL error type. Open must succeed before the command and read methods run,
 * since they check the _connected flag that only Open sets and Close clears. Select queries leave
 * their OdbcDataReader open in a hashtable under "rs_" plus an integer id and return that id;
 * GetRecord, GetRecords and GetAllRecords later look the reader up by id and drain it. An active
 * transaction lives in myTrans with _trans as its flag, and every command built here is enlisted
 * in it while the flag is set. Bulk inserts fill a DataTable from a zero-row SELECT to get column
 * types, add the rows, then let an OdbcDataAdapter run the INSERT once per row.
 */
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Globalization;
using BrideTo.Base;
using BrideTo.Data;

namespace BrideTo.Core.Odbc;

public class OdbcInstance
{
    /// <summary>
    /// The single connection; it is null before Open, after a failed Open and after Close.
    /// </summary>
    private OdbcConnection? myConnection;
    /// <summary>
    /// Replaced by each Exec, ExecuteDeleteQuery, ExecuteSelectQuery and ExecuteStoredProcedure
    /// call.
    /// </summary>
    private OdbcCommand? myCommand;
    /// <summary>
    /// Only attached to commands while _trans is true.
    /// </summary>
    private OdbcTransaction? myTrans;
    /// <summary>
    /// Maps "rs_" plus an id to an open OdbcDataReader; entries come from ExecuteSelectQuery and
    /// the Access Ace branch of ExecuteStoredProcedure, and GetRecord and GetRecords remove an
    /// entry once its reader runs out of rows.
    /// </summary>
    private readonly Hashtable readers = [];
    /// <summary>
    /// Incremented before use, so the first reader id handed out is 102, the next 103, and ids keep
    /// rising for the life of the instance, even across Close and Open.
    /// </summary>
    private int _readcnt = 101;
    /// <summary>
    /// True from a successful BeginTransaction until Commit, Rollback or Close.
    /// </summary>
    private bool _trans = false;
    private string _cstr = string.Empty;
    private string _query = string.Empty;
    /// <summary>
    /// Set only by a successful Open; the execute and read methods test this flag, while
    /// BeginTransaction tests myConnection instead.
    /// </summary>
    private bool _connected = false;
    /// <summary>
    /// A new CultureInfo built from the current culture's name is writable, which RegionalSettings
    /// needs; ReFormatValue reads it, but the dateFormat and separator properties below do not.
    /// </summary>
    private readonly CultureInfo culture = new(CultureInfo.CurrentCulture.Name);

    internal static string _logpath = @"c:\logsaplnet\";
    internal static string _logfile = "logdata.txt";

    public OdbcInstance()
    {
    }

    internal static void LogData(string data)
    {
    }

    public string connectionString => _cstr;

    /// <summary>
    /// Reports the transaction flag as 1 or 0 for the APL side.
    /// </summary>
    public int InTransaction => _trans ? 1 : 0;

    /// <summary>
    /// Reads the thread's current culture, so RegionalSettings does not change what this and the
    /// two separator properties return.
    /// </summary>
    public string dateFormat => DateTimeFormatInfo.CurrentInfo.ShortDatePattern;

    public string decimalSeparator => NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

    public string groupSeparator => NumberFormatInfo.CurrentInfo.NumberGroupSeparator;

    public void Open(string cstr)
    {
        // The string is stored before the empty check, so an empty string is recorded even though
        // Open then throws.
        _cstr = cstr;
        if (cstr == string.Empty) throw new ValenceError("No connection string specified");

        try
        {
            myConnection = new OdbcConnection(cstr);
            myConnection.Open();
            _connected = true;
        }
        catch (Exception ex)
        {
            // On any failure the connection is dropped and the driver's message is returned in a
            // DomainError.
            myConnection = null;
            throw new DomainError("Check connection string: " + ex.Message);
        }
    }

    /// <summary>
    /// Gives "Non-existent" when there is no connection, otherwise the ConnectionState name such as
    /// "Open" or "Closed".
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
        // Any exception from the driver while starting the transaction is reported as a
        // DomainError; _trans is set only after BeginTransaction returns.
        if (myConnection == null) throw new AplError("No connection exists");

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

    public void CommitTransaction()
    {
        try
        {
            // With no active transaction the call does nothing and does not throw; the flag is
            // cleared only after Commit succeeds, so a failed commit leaves _trans set.
            if (_trans)
            {
                myTrans!.Commit();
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
            // Same rules as CommitTransaction: a no-op without a transaction, and the flag stays
            // set if Rollback throws.
            if (_trans)
            {
                myTrans!.Rollback();
                _trans = false;
            }
        }
        catch (Exception ex)
        {
            throw new AplError(ex.Message);
        }
    }

    /// <summary>
    /// Runs a non-query statement and returns the driver's affected-row count, which ADO.NET gives
    /// as -1 for statements where a count does not apply.
    /// </summary>
    public int Exec(string command, params object[] subValues)
    {
        if (!_connected) throw new AplError("No connection exists");

        try
        {
            // Every double quote becomes a single quote and every 'ý' becomes '-' before the text
            // is sent, so neither character can reach the driver as typed in the text; the values
            // bound to its '?' markers go as they are.
            command = Replace(command, '\"', '\'', 'ý', '-');
            myCommand = new OdbcCommand();
            myCommand.Connection = myConnection;
            if (_trans) myCommand.Transaction = myTrans;
            myCommand.CommandType = CommandType.Text;
            myCommand.CommandText = command;
            // ODBC binds parameters by position to the '?' markers, so the "@p" names do not
            // matter and subValues must follow marker order: Exec("UPDATE t SET a=? WHERE id=?",
            // 5, 7) binds 5 to a and 7 to id.
            for (var i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
            var retval = myCommand.ExecuteNonQuery();

            return retval;
        }
        catch (Exception ex)
        {
            throw new AplError(ex.Message);
        }
    }

    /// <summary>
    /// Takes the same steps as Exec, including the character replacement and transaction
    /// enlistment, and returns the affected-row count.
    /// </summary>
    public int ExecuteDeleteQuery(string command, params object[] subValues)
    {
        if (!_connected) throw new AplError("No connection exists");

        try
        {
            command = Replace(command, '\"', '\'', 'ý', '-');
            myCommand = new OdbcCommand();
            myCommand.Connection = myConnection;
            if (_trans) myCommand.Transaction = myTrans;
            myCommand.CommandType = CommandType.Text;
            myCommand.CommandText = command;
            for (var i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
            var retval = myCommand.ExecuteNonQuery();

            return retval;
        }
        catch (Exception ex)
        {
            throw new AplError(ex.Message);
        }
    }

    /// <summary>
    /// Two passes in order: every p becomes p_3, then every p_4 becomes p_5, so with the arguments
    /// used here the text "a\"ý" becomes "a'-".
    /// </summary>
    private string Replace(string command, char p, char p_3, char p_4, char p_5)
    {
        string str = command.Replace(p, p_3);
        str = str.Replace(p_4, p_5);
        return str;
    }

    /// <summary>
    /// Runs a query and keeps its reader open instead of reading it; the caller gets the reader id
    /// to pass to the Get methods.
    /// </summary>
    public int ExecuteSelectQuery(string command, params object[] subValues)
    {
        if (!_connected) throw new AplError("No connection exists");

        try
        {
            command = Replace(command, '\"', '\'', 'ý', '-');
            myCommand = new OdbcCommand();
            myCommand.Connection = myConnection;
            if (_trans) myCommand.Transaction = myTrans;
            myCommand.CommandType = CommandType.Text;
            myCommand.CommandText = command;
            for (var i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
            // The reader stays open on the connection until a Get method drains and closes it or
            // the connection closes.
            var dataReader = myCommand.ExecuteReader();
            _readcnt++;
            // The key format "rs_" plus the id must match the one the Get methods build.
            readers["rs_" + _readcnt.ToString()] = dataReader;
            return _readcnt;
        }
        catch (Exception ex)
        {
            throw new AplError(ex.Message);
        }
    }

    /// <summary>
    /// Returns one row per call as a 1 by field-count nested matrix, or a 0 by field-count matrix
    /// once no row is left; at that point the reader is closed and its id removed, so a further
    /// call with the same id fails with "Invalid Record Set Id".
    /// </summary>
    public Aval GetRecord(int rcdSetId)
    {
        if (!_connected) throw new AplError("No connection exists");

        Aval retVal;
        OdbcDataReader? dataReader = null;
        try
        {
            var key = "rs_" + rcdSetId.ToString();
            if (!readers.Contains(key)) throw new DomainError($"Invalid Record Set Id: {rcdSetId}");
            dataReader = (OdbcDataReader)readers[key]!;
            var fieldCount = dataReader.FieldCount;
            // A result with no rows at all is closed and removed on the first call.
            if (!dataReader.HasRows)
            {
                readers.Remove(key);
                dataReader.Close();
                retVal = new Aval(DT.Zc, 0, fieldCount);
            }
            else
            {
                if (dataReader.Read())
                {
                    retVal = new Aval(DT.Zc, 1, fieldCount);
                    IDataRecord dataRecord = dataReader;
                    for (var i = 0; i < fieldCount; i++)
                    {
                        var val = dataRecord.GetValue(i);
                        // Each field value is converted separately; the message is the one
                        // reported if a value cannot be turned into APL data.
                        var adata = OdbcSharedMethods.GetAvalFromDataElt(val,
                            $"⎕ODBC: Non-APL data in Record Id:{rcdSetId} Element# {i}");
                        // With a single row, field i sits at flat index i.
                        retVal.UnPick(i, adata);
                    }
                }
                else
                {
                    readers.Remove(key);
                    dataReader.Close();
                    retVal = new Aval(DT.Zc, 0, fieldCount);
                }
            }

            retVal = Aval.Demote(retVal);
            return retVal;
        }
        catch (Exception ex)
        {
            // A reader that is already closed fails on FieldCount or Read, and the error then
            // names the id instead of the driver's message; the "Invalid Record Set Id"
            // DomainError is rewrapped as an AplError with the same text.
            if (dataReader != null && dataReader.IsClosed)
                throw new AplError($"Record Set Id: {rcdSetId} is closed.");
            throw new AplError(ex.Message);
        }
    }

    /// <summary>
    /// Reads every remaining row into one matrix, growing it by one row per record with Prim.Take
    /// to (rows+1) by field count; for 3 rows of 2 fields the shape goes 0×2, 1×2, 2×2, 3×2.
    /// </summary>
    internal Aval GetAllRecords(Apl apl, int rcdSetId)
    {
        if (!_connected) throw new AplError("No connection exists");

        Aval retVal;
        OdbcDataReader? dataReader = null;
        try
        {
            var key = "rs_" + rcdSetId.ToString();
            if (!readers.Contains(key)) throw new DomainError($"Invalid Record Set Id: {rcdSetId}");
            dataReader = (OdbcDataReader)readers[key]!;
            var fieldCount = dataReader.FieldCount;
            retVal = new Aval(DT.Zc, 0, fieldCount);
            if (!dataReader.HasRows)
            {
                readers.Remove(key);
                dataReader.Close();
                return Aval.Demote(retVal);
            }

            while (dataReader.Read())
            {
                var rows = retVal.Shape[0];
                retVal = Prim.Take(apl, new Aval(1 + rows, fieldCount), retVal, true);
                for (var i = 0; i < fieldCount; i++)
                {
                    var val = dataReader.GetValue(i);
                    var adata = OdbcSharedMethods.GetAvalFromDataElt(val,
                        $"⎕ODBC: Non-APL data in Record Id:{rcdSetId} Row#: {rows} Element# {i}");
                    // Row-major placement: field i of row r goes to flat index i + fieldCount*r,
                    // so field 1 of row 2 with 2 fields lands at 5.
                    retVal.UnPick(i + fieldCount * rows, adata);
                }
            }
            // The reader is closed but its id stays in the table, so reading that id again reaches
            // the catch below and reports the id as closed.
            dataReader.Close();
            retVal = Aval.Demote(retVal);
            return retVal;
        }
        catch (Exception ex)
        {
            if (dataReader != null && dataReader.IsClosed)
                throw new AplError($"Record Set Id: {rcdSetId} is closed.");
            throw new AplError(ex.Message);
        }
    }
    
    /// <summary>
    /// Reads at most nRcds more rows; if the reader runs dry first it is closed, its id removed and
    /// the shorter matrix returned, so asking for 5 with 3 left gives 3 rows.
    /// </summary>
    internal Aval GetRecords(Apl apl, int rcdSetId, int nRcds)
    {
        if (!_connected) throw new AplError("No connection exists");

        Aval retVal;
        OdbcDataReader? dataReader = null;
        try
        {
            var key = "rs_" + rcdSetId.ToString();
            if (!readers.Contains(key)) throw new DomainError($"Invalid Record Set Id: {rcdSetId}");
            dataReader = (OdbcDataReader)readers[key]!;
            var fieldCount = dataReader.FieldCount;
            retVal = new Aval(DT.Zc, 0, fieldCount);
            if (!dataReader.HasRows)
            {
                readers.Remove(key);
                dataReader.Close();
                return Aval.Demote(retVal);
            }

            // With nRcds zero or negative no row is read, a 0 by field-count matrix comes back and
            // the reader stays open; if exactly nRcds rows were left, the next call finds Read
            // false and returns 0 rows while closing the reader.
            for (var cnt = 0; cnt < nRcds; cnt++)
            {
                if (!dataReader.Read())
                {
                    readers.Remove(key);
                    dataReader.Close();
                    break;
                }
                var rows = retVal.Shape[0];
                retVal = Prim.Take(apl, new Aval(1 + rows, fieldCount), retVal, true);
                for (var i = 0; i < fieldCount; i++)
                {
                    var val = dataReader.GetValue(i);
                    var adata = OdbcSharedMethods.GetAvalFromDataElt(val,
                        $"⎕ODBC: Non-APL data in Record Id:{rcdSetId} Row#: {rows} Element# {i}");
                    retVal.UnPick(i + fieldCount * rows, adata);
                }
            }

            retVal = Aval.Demote(retVal);
            return retVal;
        }
        catch (Exception ex)
        {
            if (dataReader != null && dataReader.IsClosed)
                throw new AplError($"Record Set Id: {rcdSetId} is closed.");
            throw new AplError(ex.Message);
        }
    }

    /// <summary>
    /// Returns a two-item vector: a character matrix of the schema table's column names, then its
    /// data as converted by GetAvalFromDataTable.
    /// </summary>
    public Aval GetSchema(string schemaType)
    {
        if (!_connected) throw new AplError("No connection exists");

        Aval retval;
        try
        {
            // schemaType is an ODBC schema collection name such as "Tables", "Columns" or
            // "Procedures"; an unknown name throws, and the error comes back as an AplError.
            var schema = myConnection!.GetSchema(schemaType);
            var columnNames = schema.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
            var columnMat = Aval.MakeCharMat(columnNames);
            var adata = OdbcSharedMethods.GetAvalFromDataTable(schema, schemaType);
            retval = new Aval(DT.Zc, 2);
            retval.UnPick(0, columnMat);
            retval.UnPick(1, adata);
            retval.IpDemote();
        }
        catch (Exception ex)
        {
            throw new AplError(ex.Message);
        }

        return retval;
    }

    /// <summary>
    /// data is rows by columns; "*" inserts into all table columns in table order with one '?' per
    /// data column, otherwise field_names is a comma list with one '?' per name, so "a,b" into T
    /// gives "INSERT INTO T(a,b) VALUES (?,?)".
    /// </summary>
    public void ExecuteInsertQuery(string tablename, string field_names, object[,] data)
    {
        if (!_connected) throw new AplError("No connection exists");

        try
        {
            var cols = 0;
            cols = data.GetLength(1);
            LogData("Inserting multiple rows");
            var insadapter = new OdbcDataAdapter();
            var insertcmd = string.Empty;
            var parmString = string.Empty;
            var compFields = string.Empty;
            // Each '?' and field name is written with a trailing comma and the last one is trimmed
            // off, so with no data columns the list is "VALUES ()".
            char[] charsToTrim = { ',' };
            if (field_names == "*")
            {
                for (var i = 0; i < cols; i++)
                {
                    parmString += "?,";
                }

                parmString = parmString.TrimEnd(charsToTrim);
                insertcmd = "INSERT INTO " + tablename + " VALUES (" + parmString + ")";

                InsertWithoutFields(tablename, insertcmd, data, cols);
            }
            else
            {
                LogData("Insert fields: " + field_names);
                // Names are split on ',' without trimming, so spaces after commas remain part of
                // the names in both the INSERT and the metadata SELECT.
                var fields = field_names.Split(',');
                LogData("Length: " + fields.Length.ToString());
                for (var i = 0; i < fields.Length; i++)
                {
                    compFields += fields[i] + ",";
                    parmString += "?,";
                }

                compFields = compFields.TrimEnd(charsToTrim);
                parmString = parmString.TrimEnd(charsToTrim);
                insertcmd = "INSERT INTO " + tablename + "(" + compFields + ") VALUES (" + parmString + ")";
                LogData("Insert command: " + insertcmd);
                InsertWithFields(tablename, insertcmd, data, cols, compFields);
            }
        }
        catch (Exception ex)
        {
            throw new AplError(ex.Message);
        }
    }

    /// <summary>
    /// Inserts rows through a DataAdapter, with the zero-row SELECT supplying the table's column
    /// types and CreateParameters naming the parameters after the columns.
    /// </summary>
    private void InsertWithFields(string tablename, string inscmd, object[,] data, int cols, string sfields)
    {
        try
        {
            // Insert command
            var icommand = new OdbcCommand();
            icommand.CommandType = CommandType.Text;
            icommand.CommandText = inscmd;
            icommand.Connection = myConnection;
            if (_trans) icommand.Transaction = myTrans;
            // create select statement with 0 rows to retrieve metadata for insert
            var scmd = "SELECT " + sfields + " FROM " + tablename + " WHERE 0<>0";
            var insadapter = new OdbcDataAdapter();
            if (_trans)
            {
                // ADO.NET requires every command on a connection with a pending local transaction
                // to carry that transaction, so the metadata SELECT gets it as well as the INSERT.
                insadapter.SelectCommand = new OdbcCommand(scmd, myConnection, myTrans);
                insadapter.InsertCommand = icommand;
            }
            else
            {
                insadapter.SelectCommand = new OdbcCommand(scmd, myConnection);
                insadapter.InsertCommand = icommand;
            }

            var MydataSet = new DataSet();
            insadapter.Fill(MydataSet, tablename);
            var rowTable = MydataSet.Tables[tablename];

            // Null data releases the adapter and dataset and inserts nothing.
            if (data != null)
            {
                var numrows = data.GetLength(0);
                DataRow row;
                LogData("Insert data rows length: " + cols.ToString());
                for (var i = 0; i < numrows; i++)
                {
                    row = rowTable!.NewRow();

                    // Data column j fills table column j, which follows the SELECT list; a value
                    // that is itself an Array becomes SQL NULL, and more data columns than table
                    // columns throws, reported as an AplError.
                    for (var j = 0; j < cols; j++)
                    {
                        if (data[i, j] is Array)
                            row[j] = DBNull.Value;
                        else
                        {
                            var val = data[i, j];
                            row[j] = val;
                        }
                    }

                    // Each added row is in the Added state, which is what HasChanges and Update
                    // act on.
                    rowTable.Rows.Add(row);
                }
            }
            else
            {
                MydataSet.Clear();
                MydataSet.Dispose();
                insadapter.Dispose();
                return;
            }

            // Parameters are built after Fill, because their types come from the filled columns.
            CreateParameters(icommand, rowTable!, true);

            // Update runs the INSERT once per added row, taking each parameter's value from the
            // row's column of the same name.
            if (rowTable.DataSet!.HasChanges()) insadapter.Update(rowTable);
            MydataSet.Clear();
            MydataSet.Dispose();
            insadapter.Dispose();
        }
        catch (Exception ex)
        {
            throw new AplError(ex.Message);
        }
    }

    /// <summary>
    /// Same steps as InsertWithFields, with the table's own column order and the same character
    /// replacement that Exec applies to the command text.
    /// </summary>
    private void InsertWithoutFields(string tablename, string inscmd, object[,] data, int cols)
    {
        try
        {
            inscmd = Replace(inscmd, '\"', '\'', 'ý', '-');

            // Insert command
            var icommand = new OdbcCommand();
            icommand.CommandType = CommandType.Text;
            icommand.CommandText = inscmd;
            icommand.Connection = myConnection;
            if (_trans)
            {
                icommand.Transaction = myTrans;
            }

            // create select statement with 0 rows to retrieve metadata for insert
            var scmd = "SELECT * FROM " + tablename + " WHERE 0<>0";
            var insadapter = new OdbcDataAdapter();
            if (_trans)
            {
                insadapter.SelectCommand = new OdbcCommand(scmd, myConnection, myTrans);
                insadapter.InsertCommand = icommand;
            }
            else
            {
                insadapter.SelectCommand = new OdbcCommand(scmd, myConnection);
                insadapter.InsertCommand = icommand;
            }

            var MydataSet = new DataSet();
            insadapter.Fill(MydataSet, tablename);
            var rowTable = MydataSet.Tables[tablename];

            if (data != null)
            {
                var numrows = data.GetLength(0);
                DataRow row;
                for (var i = 0; i < numrows; i++)
                {
                    row = rowTable!.NewRow();

                    for (var j = 0; j < cols; j++)
                    {
                        if (data[i, j] is Array)
                        {
                            row[j] = DBNull.Value;
                        }
                        else
                        {
                            var val = data[i, j];
                            row[j] = val;
                        }
                    }

                    rowTable.Rows.Add(row);
                }
            }
            else
            {
                MydataSet.Clear();
                MydataSet.Dispose();
                insadapter.Dispose();
                return;
            }

            // false names the parameters "@0", "@1" and so on; ODBC still binds them by position.
            CreateParameters(icommand, rowTable!, false);

            if (rowTable.DataSet!.HasChanges())
            {
                insadapter.Update(rowTable);
            }

            MydataSet.Clear();
            MydataSet.Dispose();
            insadapter.Dispose();
        }
        catch (Exception ex)
        {
            throw new AplError(ex.Message);
        }
    }

    /// <summary>
    /// spData holds one row per parameter: name, OdbcType name, direction, size and value; the call
    /// uses ODBC escape syntax and returns name and value pairs for the output parameters, or, for
    /// the Access Ace driver, a reader id.
    /// </summary>
    public Aval ExecuteStoredProcedure(string command, object[,] spData)
    {
        if (!_connected) throw new AplError("⎕ODBC: ExecStoredProc: No connection exists");
        var driverName = myConnection!.Driver;
        // The lowering and the case-insensitive comparison both make any casing of the driver file
        // name match.
        var isAceOdbc = driverName.ToLower().Contains("ACEODBC.DLL", StringComparison.InvariantCultureIgnoreCase);

        try
        {
            Aval retval;
            var sdocstr = myConnection.GetSchema("Procedures");
            var parms = new List<(string Name, OdbcType OdbcType, ParameterDirection Direction, int Size, object Value)>();
            var outCount = 0;
            for (var row = 0; row < spData.GetLength(0); row++)
            {
                // A non-string name, an unknown type or direction, or fewer than five columns in
                // spData throws inside the try, and the error is rewrapped below.
                var pname = (string)spData[row, 0];
                var otype = spData[row, 1];
                var odbcTypeStr = otype.ToString()!.Trim().ToUpper();
                // The match ignores case, so "int" and "VarChar" both parse; Enum.TryParse also
                // accepts a numeric string as the enum value.
                if (!Enum.TryParse<OdbcType>(odbcTypeStr, true, out var odbcType))
                    throw new DomainError($"⎕ODBC: ExecStoredProc: procData: OdbcType {spData[row, 1]} not recognized");
                var pdir = spData[row, 2].ToString()!.Trim().ToUpper();
                ParameterDirection pd;
                switch (pdir)
                {
                    case "INPUT":
                        pd = ParameterDirection.Input;
                        break;
                    case "OUTPUT":
                        pd = ParameterDirection.Output;
                        // outCount counts every non-input direction and sets the row count of the
                        // result matrix.
                        outCount++;
                        break;
                    case "INPUTOUTPUT":
                        pd = ParameterDirection.InputOutput;
                        outCount++;
                        break;
                    case "RETURNVALUE":
                        pd = ParameterDirection.ReturnValue;
                        outCount++;
                        break;
                    default:
                        throw new DomainError($"⎕ODBC: ExecStoredProc: procData: Direction {spData[row,2]} not recognized" );
                }
                var psize = Convert.ToInt32(spData[row, 3]);
                var pvalue = spData[row, 4];
                parms.Add(new ValueTuple<string, OdbcType, ParameterDirection, int, object>(pname, odbcType, pd, psize, pvalue));
            }

            myCommand = new OdbcCommand();
            myCommand.Connection = myConnection;
            if (_trans) myCommand.Transaction = myTrans;
            myCommand.CommandType = CommandType.Text;
            // build the placeholders for the parameters "?,?,?,..."
            // a return value takes the "? =" slot before CALL, not a place in the list
            var ph = new System.Text.StringBuilder();
            var hasReturn = false;
            for (var i = 0; i < parms.Count; i++)
            {
                // A return value gets the "? =" slot: rows (in, out, return) give "{? = CALL
                // p(?,?)}" with the parameters ordered return, in, out.
                if (parms[i].Direction == ParameterDirection.ReturnValue) { hasReturn = true; continue; }
                if (ph.Length > 0) ph.Append(",");
                ph.Append("?");
            }
            for (var row = 0; row < parms.Count; row++)
            {
                var p = parms[row];
                var parameter = new OdbcParameter
                {
                    ParameterName = p.Name,
                    OdbcType = p.OdbcType,
                    Direction = p.Direction,
                    Size = p.Size,
                    Value = p.Value ?? DBNull.Value
                };
                // Inserting at index 0 lines the return value up with the leading '?', because
                // ODBC binds by position.
                if (p.Direction == ParameterDirection.ReturnValue) myCommand.Parameters.Insert(0, parameter);
                else myCommand.Parameters.Add(parameter);
                // the driver for MS Access Ace ONLY supports input parameters like so
                if (isAceOdbc && parameter.Direction != ParameterDirection.Input)
                    throw new DomainError($"⎕ODBC: ExecStoredProc: procData: " +
                                                 $"Direction: {parameter.Direction}\r\n" +
                                                 $" Row: {row} not supported for MS Access Ace ODBC driver");
            }

            // execute the query CALL proc(?,?,?)
            myCommand.CommandText = (hasReturn ? "{? = CALL " : "{CALL ") + command + "(" + ph.ToString() + ")}";
            if (isAceOdbc)
            {
                var dataReader = myCommand.ExecuteReader();
                _readcnt++;
                readers["rs_" + _readcnt.ToString()] = dataReader;
                retval = new Aval(DT.Zc, 1, 2);
                retval.UnPick(0, Aval.MakeChars("RcdNum"));
                retval.UnPick(1, new Aval(_readcnt));
            }
            else
            {
                myCommand.ExecuteNonQuery();
                retval = new Aval(DT.Zc, outCount, 2);
                // j counts only output-like parameters, so pairs are packed with no gaps: name at
                // 2j, value at 2j+1, the return value first when present.
                for (int row = 0, j = 0; row < myCommand.Parameters.Count; row++)
                {
                    var parm = myCommand.Parameters[row];
                    if (parm.Direction != ParameterDirection.InputOutput &&
                        parm.Direction != ParameterDirection.Output &&
                        parm.Direction != ParameterDirection.ReturnValue) continue;
                    retval.UnPick(2 * j, Aval.MakeChars(parm.ParameterName));
                    var val = parm.Value;
                    var adata = OdbcSharedMethods.GetAvalFromDataElt(val, $"⎕ODBC: Non-APL data in output: Element# {j}");
                    retval.UnPick(1 + 2 * j, adata);
                    j++;
                }
            }

            retval.IpDemote();
            return retval;
        }
        catch (Exception ex)
        {
            // Every failure inside the try, the DomainErrors raised above included, comes back as
            // one DomainError with this prefix; the connection and driver checks before the try
            // are not rewrapped.
            throw new DomainError($"⎕ODBC: ExecStoredProc\r\n{ex.Message}");
        }
    }

    public void Close()
    {
        try
        {
            // _connected is cleared first, so stored reader ids are then refused with "No
            // connection exists" even though they remain in the table.
            _connected = false;
            if (myConnection != null)
            {
                myConnection.Close();
                myConnection.Dispose();
                myConnection = null;
            }

            // The transaction object is dropped without Commit or Rollback here; closing an
            // ADO.NET connection rolls back a pending local transaction.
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
            // Runs whether or not closing succeeded.
            GC.Collect();
        }
    }

    /// <summary>
    /// Changes only the writable culture copy that ReFormatValue uses; the same decimal and group
    /// separators go to currency, number and percent formats.
    /// </summary>
    public void RegionalSettings(string dateFormat, string decimalSeparator, string numberGroup)
    {
        try
        {
            culture.DateTimeFormat.ShortDatePattern = dateFormat;
            culture.NumberFormat.CurrencyDecimalSeparator = decimalSeparator;
            culture.NumberFormat.CurrencyGroupSeparator = numberGroup;
            // An empty or null separator makes the setter throw, and the error comes back as an
            // AplError.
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
    /// Converts a value by DataTable type name using the culture set by RegionalSettings; types
    /// other than the three handled here come back unchanged.
    /// </summary>
    private object ReFormatValue(object val, string dataType)
    {
        if (dataType == "DateTime")
        {
            var s = val.ToString();
            // The text is parsed with the custom culture's date pattern and written back with the
            // thread culture's short date pattern, so only the display pattern changes, not the
            // date.
            var temp = DateTime.Parse(
                s!,
                culture,
                DateTimeStyles.NoCurrentDateDefault);

            var d = Convert.ToDateTime(temp).ToString(DateTimeFormatInfo.CurrentInfo.ShortDatePattern,
                DateTimeFormatInfo.CurrentInfo);
            return d;
        }

        if (dataType == "Decimal")
        {
            // Parses with the custom separators, so with decimal ',' and group '.' the text
            // "1.234,5" gives 1234.5.
            var d = Convert.ToDecimal(val, culture);
            return d;
        }

        if (dataType == "String")
        {
            var s = "";

            // Decimals and ints are formatted with the custom separators; an empty result becomes
            // DBNull, and 'ý' becomes '-' as in Exec.
            if (val is decimal || val is int) s = Convert.ToString(val, culture.NumberFormat);
            else
                s = val.ToString();

            if (s!.Length == 0)
                return DBNull.Value;
            s = s.Replace('ý', '-');
            return s;
        }

        return val;
    }

    /// <summary>
    /// Adds one parameter per DataTable column, in column order to match the '?' order, with the
    /// column name as SourceColumn so Update can pull each row's value.
    /// </summary>
    private void CreateParameters(OdbcCommand oc, DataTable dt, bool HasFields)
    {
        var max = 0;
        string type, name, parmName;
        OdbcType oType = default;
        for (var i = 0; i < dt.Columns.Count; i++)
        {
            type = dt.Columns[i]!.DataType.Name;
            name = dt.Columns[i]!.ColumnName;
            max = dt.Columns[i]!.MaxLength;
            if (HasFields) parmName = "@" + name;
            else parmName = "@" + i.ToString();

            // Only these .NET types map to an OdbcType; any other column type, such as Boolean or
            // Byte[], throws before Update runs, so no row is inserted.
            if (type.Equals("String")) oType = OdbcType.VarChar;
            else if (type.Equals("Double")) oType = OdbcType.Double;
            else if (type.Equals("Integer") || type.Equals("Int32")) oType = OdbcType.Int;
            else if (type.Equals("Decimal")) oType = OdbcType.Decimal;
            else if (type.Equals("DateTime")) oType = OdbcType.DateTime;
            else if (type.Equals("Int64")) oType = OdbcType.BigInt;
            else
                throw new AplError("Parameter type not valid.");
            oc.Parameters.Add(new OdbcParameter(parmName, oType, 0, name));
        }
    }
}
