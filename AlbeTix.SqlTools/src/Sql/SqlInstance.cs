using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using BrideTo.Core;
using BrideTo.Data;

namespace AlbeTix.SqlTools.Sql
{
    /// <summary>
    ///  Handles access to a SQL Server Instance
    /// </summary>
    public class SqlInstance
    {

        private SqlConnection myConnection;             // Represents MS SQL Server connection
        private SqlCommand myCommand;                   // Represents MS SQL Server command object, mainly used to execute sql statements involving select
        private SqlTransaction myTrans;                 // Represents MS SQL Server transaction object
        private bool _trans = false;
        private bool _connected = false;
        private Hashtable readers = new Hashtable();
        private int _readcnt = 101;
        private string _cstr = String.Empty;
        private string _query = String.Empty;
        CultureInfo culture = new CultureInfo(CultureInfo.CurrentCulture.Name);

        // Path and name id logging file
        internal static string _logpath = @"c:\\logsaplnet\\";      // Must change to accommodate new environment

        internal static string _logfile = "logdata.txt";            // Must change to accommodate new environment

        /// <summary>
        /// Initializes a new instance of the SqlInstance class.
        /// </summary>
        public SqlInstance()
        {

        }

        /// <summary>
        ///  Placeholder for logging messages sent to the data access layer.
        /// This function is used for debugging purposes only
        /// </summary>
        internal static void LogData(string data)
        {
        }

        /// <summary>
        /// This function is attached to ⎕SQL as an index. (& newind below)
        /// It returns the current connection string
        /// </summary>
        public string connectionString
        {
            get { return (_cstr); }
        }

        /// <summary>
        /// This function is attached to ⎕SQL as an index. (& newind below)
        /// It returns:
        /// 0 if there is no transaction in progress 
        ///  or
        /// 1 if in a transaction 
        /// </summary>
        public int InTransaction
        {
            get { return (_trans == true ? 1 : 0); }
        }

        /// <summary>
        /// This function is attached to ⎕SQL as an index. (& newind below)
        /// It returns the current date format in use for the current culture
        /// </summary>
        public string dateFormat
        {
            get { return (DateTimeFormatInfo.CurrentInfo.ShortDatePattern); }
        }

        /// <summary>
        /// This function is attached to ⎕SQL as an index. (& newind below)
        /// It returns the current decimal separator for the current culture
        /// </summary>
        public string decimalSeparator
        {
            get { return (NumberFormatInfo.CurrentInfo.NumberDecimalSeparator); }
        }

        /// <summary>
        /// This function is attached to ⎕SQL as an index. (& newind below)
        /// It returns the current group separator for the current culture
        /// </summary>
        public string groupSeparator
        {
            get { return (NumberFormatInfo.CurrentInfo.NumberGroupSeparator); }
        }

        /// <summary>
        /// Opens a connection to MS SQL Server
        /// expects one argument a string representing the database name
        /// returns boolean true if connection is valid, APL exception if not
        /// </summary>
        public void Open(string cstr)
        {
            // The string is stored before the open, so it is kept even when opening fails.
            _cstr = cstr;
            // A null string passes this check and fails in the SqlConnection constructor, which is
            // reported as a DomainError.
            if ( cstr == String.Empty) throw new ValenceError("No connection string specified");
            try
            {
                myConnection = new SqlConnection(cstr);
                myConnection.Open();
                // _connected is set only after Open succeeds; every Exec and read method checks it
                // first.
                _connected = true;
            }
            catch (Exception e)
            {
                myConnection = null;
                throw new DomainError("Check connection string: " + e.Message);
            }
        }

        public string GetConnectionState()
        {
            if (myConnection == null) return "Non-existent";
            return myConnection.State.ToString();
        }

        /// <summary>
        /// Starts an SQL transaction. Only one transaction can be open per instance to avoid data integrity problems.
        /// </summary>

        public void BeginTransaction()
        {
            // Unlike Exec, this tests the connection object, which is null only before Open or
            // after Close or a failed Open.
            if (myConnection == null) throw new BrideTo.Data.AplError("No connection exists");
            try
            {
                // SqlClient allows one pending transaction per connection, so a second call while
                // one is open fails here and is reported as a DomainError.
                myTrans = myConnection.BeginTransaction();
                _trans = true;
            }
            catch (Exception e) { throw new DomainError("Transactions not supported: " + e.Message); }
        }

        /// <summary>
        /// Commits a transaction  
        /// </summary>
        public void CommitTransaction()
        {
            try
            {
                // With no open transaction, commit and rollback do nothing and raise no error.
                if (_trans)
                {
                    myTrans.Commit();
                    // _trans is cleared only after a successful commit, so a failed commit leaves
                    // the instance marked as in a transaction.
                    _trans = false;
                }
            }

            catch (Exception e) { throw new BrideTo.Data.AplError(e.Message); }
        }

        /// <summary>
        /// Roll back a transaction  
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

            catch (Exception e) { throw new BrideTo.Data.AplError(e.Message); }
        }
        /// <summary>
        /// Executes an SQL command against a given connection.
        /// The command is assumed to contain nothing complex 
        /// such as queries or ":" prefixed INSERT commands.
        /// As the command string arrives from APL the Low One 
        /// characters are converted to the equivalent commonly 
        /// used SQL characters: (double quotes) into (single quote) and
        /// º into “ý”.
        /// There are no return results.
        /// </summary>
        public int Exec(string command, params object[] subValues)
        {
            
            // Check if no connection exists
            if (_connected == false) throw new BrideTo.Data.AplError("No connection exists");
            try
            {
                // Double quotes become single quotes and 'ý' becomes '-' across the whole text,
                // including inside string literals.
                command = SqlSharedMethods.ReplaceChars(command,'"','\'','ý','-');
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                // While a transaction is open every command must be enlisted in it; SqlClient
                // rejects a command without it on that connection.
                if (_trans) myCommand.Transaction = myTrans;
                myCommand.CommandType = System.Data.CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
                return myCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new BrideTo.Data.AplError(e.Message);
            }
        }

        /// <summary>
        /// This function exists because in MariaDb and MySQL ExecuteNoQuery
        /// will return 1 for success even if no rows were affected. This one does not.
        /// Executes an SQL command against a given connection.
        /// The command is assumed to contain nothing complex 
        /// such as queries or ":" prefixed INSERT commands.
        /// As the command string arrives from APL the Low One 
        /// characters are converted to the equivalent commonly 
        /// used SQL characters: (double quotes) into (single quote) and
        /// º into “ý”.
        /// Returns the number of rows affected.
        /// </summary>
        public int ExecuteDeleteQuery(string command, params object[] subValues)
        {
            // Check if no connection exists
            if (_connected == false) throw new BrideTo.Data.AplError("No connection exists");
            try
            {
                command = SqlSharedMethods.ReplaceChars(command, '"', '\'', 'ý', '-');
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                if (_trans) myCommand.Transaction = myTrans;
                myCommand.CommandType = System.Data.CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
                return myCommand.ExecuteNonQuery(); 
            }
            catch (Exception e)
            {
                throw new BrideTo.Data.AplError(e.Message);
            }
        }

        /// <summary>
        /// Executes an SQL SELECT command against a given connection.
        /// The command is assumed to contain nothing complex 
        /// such as ":" prefixed INSERT commands.
        /// As the command string arrives from APL double quotes
        /// are converted into single quotes, and „º“ into “ý”.
        /// An error will be thrown for an invalid command.
        /// Successful execution will return a result set id for the query
        /// </summary>
        public int ExecuteSelectQuery(string command, params object[] subValues)
        {
            
            // Check if no connection exists
            if (_connected == false) throw new BrideTo.Data.AplError("No connection exists");
            try
            {
                command = SqlSharedMethods.ReplaceChars(command, '"', '\'', 'ý', '-');
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                if ( _trans) myCommand.Transaction = myTrans;
                myCommand.CommandType = System.Data.CommandType.Text;
                myCommand.CommandText = command;
                for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.AddWithValue("@p" + i, subValues[i]);
                SqlDataReader newreader = myCommand.ExecuteReader();
                // Ids start at 102 and only increase, so ids are not reused within this instance
                // even after a reader is removed.
                _readcnt += 1;
                // The reader stays open and registered under "rs_<id>" until it is read to the
                // end; it keeps the connection busy, so other commands on this connection may fail
                // while it is open.
                readers["rs_" + _readcnt.ToString()] = newreader;
                return _readcnt;
            }
            catch (Exception e)
            {
                throw new BrideTo.Data.AplError(e.Message);
            }
        }

        /// <summary>
        /// Executes a series of auto-generated parameterized queries
        /// that fill a table. The method expects the table name, a comma 
        /// separated list of attribute names and a two dimensional matrix data array 
        /// where each element is properly typed. If field_names is * the
        /// parameters are named by column position ("@0", "@1", ...). This method is 
        /// to be called for multiple row insertions.
        /// </summary>
        public void ExecuteInsertQuery(String tablename, string field_names, object[,] data)
        {
            // Check if no connection exists
            if (_connected == false) throw new BrideTo.Data.AplError("No connection exists");
            try
            {
                Int32 eltlength = 0;
                eltlength = data.GetLength(1);
                LogData("Inserting multiple rows");
                // Code below relies on the assumption that the first dimension of data
                // determines the rows in the Insert command.
                SqlDataAdapter sd = new SqlDataAdapter();
                string inscmd = string.Empty;
                string valclause = string.Empty;
                string fieldstr = string.Empty;
                char[] delim = { ',' };
                if (field_names == "*")
                {
                    for (int i = 0; i < eltlength; i++)
                        valclause = valclause + ("@" + i.ToString()) + ",";
                    valclause = valclause.TrimEnd(delim);
                    inscmd = "INSERT INTO " + tablename + " VALUES " + "(" + valclause + ")";
                    InsertWithoutFields(tablename, inscmd, data, eltlength);
                }
                else
                {
                    LogData("Insert fields: " + field_names);
                    string[] strparams = field_names.Split(char.Parse(","));
                    LogData("Length: " + (strparams.Length.ToString()));
                    for (int i = 0; i < strparams.Length; i++)
                    {
                        fieldstr = fieldstr + strparams[i] + ",";
                        // Names are trimmed for the parameter list but kept as written in the
                        // column list, so "a, b" gives "(a, b)" and "(@a,@b)".
                        valclause = valclause + "@" + (strparams[i]).Trim() + ",";
                    }
                    fieldstr = fieldstr.TrimEnd(delim);
                    valclause = valclause.TrimEnd(delim);
                    inscmd = "INSERT INTO " + tablename + "(" + fieldstr + ") VALUES " + "(" + valclause + ")";
                    LogData("Insert command: " + inscmd);
                    InsertWithFields(tablename, inscmd, data, eltlength, fieldstr);
                }
            }
            catch (Exception e)
            {
                throw new BrideTo.Data.AplError(e.Message);
            }
        }

        /// <summary>
        /// Executes an auto-generated series of parameterized queries
        /// that fill a datatable using the parameters' names.
        /// The method expects a table name, an INSERT command created
        /// in the calling function, a  two dim matrix with the data for the query 
        /// with each element properly typed, a specific order of data with respect to
        /// the sequence of field names, and a string of field names
        /// separated by commas. The method is only for multiple row insertions.
        /// </summary>
        private void InsertWithFields(String tablename, string inscmd, object[,] data, Int32 cols, string sfields)
        {
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = inscmd;
                myCommand.Connection = myConnection;
                if (_trans) myCommand.Transaction = myTrans;
                // WHERE 0<>0 returns no rows and only loads the schema into dt, so dt columns
                // follow the listed field order and the adapter's Update inserts only the rows
                // added below.
                string selStr = "SELECT "+sfields+" FROM "+tablename+" WHERE 0<>0";
                SqlDataAdapter sda = new SqlDataAdapter();
                if (_trans)
                {
                    sda.SelectCommand = new SqlCommand(selStr, myConnection,myTrans);
                    sda.InsertCommand = myCommand;
                }
                else
                {
                    sda.SelectCommand = new SqlCommand(selStr, myConnection);
                    sda.InsertCommand = myCommand;
                }
                DataSet myDS = new DataSet();
                sda.Fill(myDS, tablename);
                DataTable dt = myDS.Tables[tablename];
                if (data != null)
                {
                    DataRow dr;
                    Int32 rows = data.GetLength(0);
                    // For multiple row insertion:
                    Int32 length = Convert.ToInt32(cols); // Since data is the two dim matrix
                    LogData("Insert data rows length: " + length.ToString());
                    for (int i = 0; i < rows; i++)
                    {
                        dr = dt.NewRow();
                        for (int j = 0; j < length; j++)
                        {
                            // A nested element, for example an empty APL vector, cannot be stored
                            // in a cell and is written as NULL.
                            if (data[i, j] is System.Array)     // Handle an element that is an array
                            {
                                // Only the first cols columns are filled; any further table
                                // columns stay at their DataRow default.
                                dr[j] = System.DBNull.Value;
                            }                            
                            else
                            {
                                object val = data[i, j];
                                dr[j] = val;
                            }
                        }
                        // The order of fields of the different datatypes
                        // in the data matrix are of the type expected in the
                        // datatable dt. So Input parameter types must be cast to their corresponding
                        // input parameter type.
                        dt.Rows.Add(dr);
                    }
                }
                else
                {
                    // A null matrix inserts nothing but still runs the schema select first.
                    myDS.Clear();
                    myDS.Dispose();
                    sda.Dispose();
                    return;
                }

                // Parameters are built from dt's columns, so each @name must equal the column name
                // loaded from the schema; field names are trimmed here to match the trimmed names
                // in the VALUES clause.
                CreateParameters(myCommand, dt, true);

                // HasChanges is false only when data had zero rows, so no INSERT is sent for an
                // empty matrix.
                if (dt.DataSet.HasChanges()) sda.Update(dt);
                myDS.Clear();
                myDS.Dispose();
                sda.Dispose();
            }
            catch (Exception e)
            {
                throw new BrideTo.Data.AplError(e.Message);
            }
        }

        /// <summary>
        /// Executes an auto-generated series of parameterized queries
        /// that fill a datatable using positional parameter names.
        /// The method expects a table name, an autogenerated INSERT command created
        /// in the calling function, a  two dim matrix with the data for the query 
        /// with each element properly typed, in the order of the table's columns.
        /// Elements that are arrays are inserted as null.
        /// </summary>
        // Modified 03/11/14 to handle Unicode special chars
        private void InsertWithoutFields(String tablename, string inscmd, object[,] data, Int32 cols)
        {
            try
            {
                inscmd = SqlSharedMethods.ReplaceChars(inscmd, '"', '\'', 'ý', '-');
                SqlCommand myCommand = new SqlCommand();
                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = inscmd;
                myCommand.Connection = myConnection;
                if (_trans) myCommand.Transaction = myTrans;
                // The empty select is taken from every column, so data column j must line up with
                // the table's j-th column; positional parameters @0, @1, ... are bound in that
                // same order by CreateParameters.
                string selStr = "SELECT * FROM " + tablename + " WHERE 0<>0";
                SqlDataAdapter sda = new SqlDataAdapter();
                if (_trans)
                {
                    sda.SelectCommand = new SqlCommand(selStr, myConnection,myTrans);
                    sda.InsertCommand = myCommand;
                }
                else
                {
                    sda.SelectCommand = new SqlCommand(selStr, myConnection);
                    sda.InsertCommand = myCommand;
                }
                DataSet myDS = new DataSet();
                sda.Fill(myDS, tablename);
                DataTable dt = myDS.Tables[tablename];
                if (data != null)
                {
                    DataRow dr;
                    Int32 rows = data.GetLength(0);
                    for (int i = 0; i < rows; i++)
                    {
                        dr = dt.NewRow();
                        for (int j = 0; j < cols; j++)
                        {
                            if (data[i, j] is System.Array)     // Handle an element that is an array
                            {
                                dr[j] = System.DBNull.Value;
                            }
                            else
                            {
                                object val = data[i, j];
                                dr[j] = val;
                            }
                        }
                        // The order of fields of the different datatypes
                        // in the data matrix are of the type expected in the
                        // datatable dt. So Input parameter types must be cast to their corresponding
                        // input parameter type.
                        dt.Rows.Add(dr);
                    }
                }
                else
                {
                    myDS.Clear();
                    myDS.Dispose();
                    sda.Dispose();
                    return;
                }

                CreateParameters(myCommand, dt, false);

                if (dt.DataSet.HasChanges()) sda.Update(dt);
                myDS.Clear();
                myDS.Dispose();
                sda.Dispose();
            }
            catch (Exception e)
            {
                throw new BrideTo.Data.AplError(e.Message);
            }
        }

        /// <summary>
        /// 02/07/2016 handles bool. Returns a list of input and output SP parameters
        /// </summary>
        private List<SpParamInfo> GetStoredProcParamsInfo(string storedProcName)
        {
            List<SpParamInfo> PSInfo = new List<SpParamInfo>();
            SqlDataReader rdr1 = null;
            try
            {
                SqlCommand SpCmd = new SqlCommand();
                if (_trans) SpCmd.Transaction = myTrans;
                SpCmd.Connection = myConnection;
                SpCmd.CommandType = CommandType.Text;

                StringBuilder sb1 = new StringBuilder();
                sb1.Append("SELECT SCHEMA_NAME(SCHEMA_ID) AS[Schema],SO.name AS[ObjectName],");
                sb1.Append(" SO.Type_Desc AS[ObjectType(UDF / SP)], P.parameter_id AS[ParameterID],");
                sb1.Append(" P.name AS[ParameterName], TYPE_NAME(P.user_type_id) AS[ParameterDataType],");
                sb1.Append(" P.max_length AS[ParameterMaxBytes], P.is_output AS[IsOutPutParameter]");
                sb1.Append(" FROM sys.objects AS SO INNER JOIN sys.parameters AS P");
                sb1.Append(" ON SO.OBJECT_ID = P.OBJECT_ID");
                sb1.Append("  WHERE SO.OBJECT_ID = OBJECT_ID(@spName)");
                sb1.Append(" ORDER BY[Schema], SO.name, P.parameter_id");

                SpCmd.CommandText = sb1.ToString();
                SpCmd.Parameters.AddWithValue("@spName", (object)storedProcName ?? DBNull.Value);

                rdr1 = SpCmd.ExecuteReader();
                int fc1 = rdr1.FieldCount;
                while (rdr1.Read())
                {
                    SpParamInfo spfield = new SpParamInfo();
                    spfield.PName =  rdr1.GetValue(4).ToString();  // The parameter name
                    object tysp3 = rdr1.GetValue(5);
                    // Only a type name that matches an SqlDbType member by name, ignoring case,
                    // sets PType; other names leave it at the enum default, so such a parameter is
                    // sent with that default type.
                    if (Enum.TryParse(typeof(SqlDbType), rdr1.GetValue(5).ToString(), true, out object pValue))
                        spfield.PType = (SqlDbType)pValue;        // One of sql types in enumerator SqlDbType
                    string zspx = rdr1.GetValue(7).ToString();
                    if ((bool)rdr1.GetValue(7))
                        spfield.PDirection = ParameterDirection.Output;
                    else
                        spfield.PDirection = ParameterDirection.Input;

                    // sys.parameters.max_length is in bytes. For char/varchar it is used as is;
                    // for nchar/nvarchar it is halved to get characters, so nvarchar(50) reports
                    // 100 bytes and gets Size 50. A max type reports -1, which gives -1 for
                    // char/varchar and 0 for nchar/nvarchar after integer division.
                    if (spfield.PType == SqlDbType.Char || spfield.PType == SqlDbType.VarChar)
                        spfield.PMaxCharLen = (short)rdr1.GetValue(6);     // Size in Bytes
                    else if (spfield.PType == SqlDbType.NChar || spfield.PType == SqlDbType.NVarChar)
                        spfield.PMaxCharLen = Convert.ToInt16((Convert.ToInt16(rdr1.GetValue(6))) / 2); // Size in words
                    else spfield.PMaxCharLen = 0;

                    PSInfo.Add(spfield);
                }
            }
            catch
            {
                //  Do Nothing.   
            }
            finally
            {
                rdr1?.Close();
            }
            return PSInfo;
        }

        /// <summary>
        /// 02/07/2016 Handles bool return types. Handles unlimited number of output parameters.
        /// Executes a stored procedure given its name, the parameter list with its corresponding data as type object array.
        /// Returns a nested vector of name value pairs for each
        /// parameter whose direction is Output or InputOutput.
        /// </summary>
        public Aval ExecuteStoredProcedure(string command, string field_names, object[] data)
        {
            object[,] _fvalue = new object[0, 0];
            // Check if no connection exists
            if (_connected == false) throw new BrideTo.Data.AplError("No connection exists");


            /// 02/07/16 Read in from SP the SP definition data
            List<SpParamInfo> PSInfo = GetStoredProcParamsInfo(command);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandText = command;
                myCommand.CommandType = CommandType.StoredProcedure;
                string[] parStrObj = new string[0];        // Insert parameters in comma separated string
                int noutparams = 0;         // Num output params
                if (_trans) myCommand.Transaction = myTrans;

                /// 02/07/16 Just parse the string and forget about transforming it
                /// into a nested vector in APL before sending it in as the parmeter string.
                field_names = field_names.Trim(); // Remove leading and trailing blanks in param string
                // An empty parameter string leaves parStrObj empty, so data is never indexed; this
                // is why the overload without parameters can pass null.
                if (!field_names.Equals(""))
                    parStrObj = field_names.Split(",");     // Now parStrObj[] holds the
                                                                        // assignments separated by comma
                if (parStrObj.Length > 0)
                {
                    int dataInOffset = 0;
                    for (int i = 0; i < parStrObj.Length; i++)
                    {
                        String LparStr = parStrObj[i].Trim();    // Remove blanks at left and right
                        String[] wordparams = LparStr.Split(' '); // Has the parameter name and
                                                                  // the corresponding assignment
                        String pName = LparStr;    // Default to whole string
                        // Each entry is "name" or "name direction". Without a second word the
                        // direction is In; any word other than IN or INOUT, compared without case,
                        // becomes Output.
                        string directionStr = wordparams.Length == 2 ? wordparams[1] : "In";
                        String directionStrUpper = directionStr.ToUpper();
                        ParameterDirection pdir =
                            directionStrUpper == "IN" ? ParameterDirection.Input :
                            directionStrUpper == "INOUT" ? ParameterDirection.InputOutput :
                                ParameterDirection.Output;     // Default is Output
                        // Split always returns at least one element, so this is always true and
                        // the name always gains the "@" prefix used by sys.parameters.
                        if (wordparams.Length != 0)
                            pName = "@" + wordparams[0];

                        /// 02/07/16 Utilize tuple in PSInfo to cross check the declared SP parameter.
                        foreach (SpParamInfo psfld in PSInfo)
                        {
                            // A name that is not a declared parameter of the procedure is dropped
                            // without error, but its position still counts in i, so data indices
                            // stay aligned with the written list rather than with the parameters
                            // actually added.
                            if (psfld.PName == pName)
                            {
                                SqlParameter sqlParam = new SqlParameter();
                                sqlParam.ParameterName = psfld.PName;
                                sqlParam.SqlDbType = psfld.PType;
                                sqlParam.Direction = pdir;
                                switch (pdir)
                                {
                                    case ParameterDirection.Input:
                                        // data holds only input values, so each Output-only
                                        // parameter seen before this one shifts the index back by
                                        // one. With "a in, b out, c in" and data {x, y}, c reads
                                        // data[2 - 1] = y.
                                        sqlParam.Value = data[i - dataInOffset];
                                        break;
                                    case ParameterDirection.Output:
                                        noutparams++;
                                        // An Output parameter consumes no data element; every
                                        // later input or in-out parameter reads one slot earlier
                                        // because of this offset.
                                        dataInOffset += 1;
                                        break;
                                    case ParameterDirection.InputOutput:
                                        sqlParam.Value = data[i - dataInOffset];
                                        noutparams++;
                                        break;
                                    case ParameterDirection.ReturnValue: break;
                                }

                                /// 02/07/16 Limit character parameters to the declared Max length
                                if (psfld.PMaxCharLen > 0)
                                    sqlParam.Size = (int)psfld.PMaxCharLen;

                                myCommand.Parameters.Add(sqlParam);     // Add parameter to command
                            }
                        }
                    }
                }
                myCommand.ExecuteNonQuery();

                // Now build a Nx2 nested vector of resulting output parameters.

                if (noutparams == 0)
                    return new Aval(DT.Char, 0, 0);

                /// 02/07/16 Transform return types into proper Aval types.
                var resultVect = new Aval(DT.Char, noutparams, 2);
                object[,] _aplvalue = new object[noutparams, 2];
                // Output and in-out parameters are collected in the order they were added, which
                // follows the written parameter list, not the procedure's declaration order.
                for (int i = 0, cnt = 0; i < myCommand.Parameters.Count; i += 1)
                {
                    if (myCommand.Parameters[i].Direction == System.Data.ParameterDirection.InputOutput
                        || myCommand.Parameters[i].Direction == System.Data.ParameterDirection.Output)
                    {
                        // Get the parameter name
                        resultVect.UnPick(2 * cnt, Aval.MakeChars(myCommand.Parameters[i].ParameterName,true));
                        // Transform its value into a proper Aval
                        Aval a1 = SqlSharedMethods.GetAvalFromDataElt(myCommand.Parameters[i].Value,
                            $"⎕SQL: Non-APL data in output: Element# {cnt}");
                        resultVect.UnPick(1 + 2 * cnt, a1);
                        cnt += 1;
                    }
                }

                resultVect = Aval.Demote(resultVect);  // Simplify in case there is no contents
                return resultVect;
            }   
            catch (Exception e)
            {
                throw new BrideTo.Data.AplError(e.Message);
            }
        } 

        /// <summary>
        /// Call stored procedure with no parameters
        /// </summary>
        public Aval ExecuteStoredProcedure(string command)
        {
            return (ExecuteStoredProcedure(command, "", null));
        }

        /// <summary>
        /// This function returns a vector with a single record or simple scalar
        /// It can throw exceptions. The vector always contains all elements
        /// of the record. The items corresponding to any non-APL types
        /// will be set to APL zilde. Validation of elements is handled
        /// by the family of GetAvalFromDataElt functions.
        /// </summary>
        public Aval GetRecord(int rcdSetId)
        {
            // Check if no connection exists
            if (_connected == false) throw new BrideTo.Data.AplError("No connection exists");
            Aval rdrDataItems;
            SqlDataReader rdr = null;

            try
            {
                string readerKey = "rs_" + rcdSetId.ToString();
                if (!readers.Contains(readerKey))
                    throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

                rdr = (SqlDataReader)readers[readerKey];  // cast of type object to type SqlDataReader
                int nElts = rdr.FieldCount;
                // A result with no rows is closed and unregistered on the first request, so a
                // later call with the same id reports an invalid id.
                if (!rdr.HasRows)           // No rows for this query
                {
                    readers.Remove(readerKey);
                    rdr.Close();            // Close data base connection when not valid reader
                    rdrDataItems = new Aval(DT.Char, 0, nElts);      // Return a nested empty vector
                }
                else if (rdr.Read())  // Returns true if there was a row, or false if not
                {
                    rdrDataItems = new Aval(DT.Char, 1, nElts);
                    IDataRecord dataRecord = rdr;
                    for (int j = 0; j < nElts; j += 1)
                    {
                        Aval val = SqlSharedMethods.GetAvalFromDataElt(dataRecord.GetValue(j),
                            $"⎕SQL: Non-APL data in Record Id:{rcdSetId} Element# {j}");
                        rdrDataItems.UnPick(j, val);
                    }
                }
                else                    // Close data base connection when not valid reader
                {
                    readers.Remove(readerKey);
                    rdr.Close();
                    rdrDataItems = new Aval(DT.Char, 0, nElts);      // Return a nested zilde 
                }

                // Demote turns a one-row 1×n result into the record's vector and leaves empty
                // results empty.
                rdrDataItems = Aval.Demote(rdrDataItems);
                return rdrDataItems;
            }
            catch (Exception e)
            {
                // A reader closed underneath, for example by Close on the connection, is reported
                // by id instead of the provider message.
                if (rdr != null && rdr.IsClosed)
                    throw new BrideTo.Data.AplError($"Record Set Id: {rcdSetId} is closed.");
                throw new BrideTo.Data.AplError(e.Message);
            }
        }

        /// <summary>
        /// Returns a nested vector of all rows in a query, 
        /// if the result is more than one row, or just a nested scalar, 
        /// if the result is only one row being returned by the query.
        /// </summary>
        internal Aval GetAllRecords(BrideTo.Core.Apl apl, int rcdSetId)
        {
            // Check if no connection exists
            if (_connected == false) throw new BrideTo.Data.AplError("No connection exists");
            string readerKey = "rs_" + rcdSetId.ToString();
            if (!readers.Contains(readerKey))
                throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

            SqlDataReader rdr = (SqlDataReader)readers[readerKey];  // cast of type object to type SqlDataReader
            return SqlSharedMethods.GetAllRecords(apl, rdr, readers, rcdSetId, "⎕SQL");
        }

        /// <summary>
        /// This function returns a vector of up to nRcds records in the record set. 
        /// If no more data is in the set an empty vector is returned.
        /// </summary>
        internal Aval GetRecords(BrideTo.Core.Apl apl, int rcdSetId, int nRcds)
        {
            // Check if no connection exists
            if (_connected == false) throw new BrideTo.Data.AplError("No connection exists");
            string readerKey = "rs_" + rcdSetId.ToString();
            if (!readers.Contains(readerKey))
                throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

            SqlDataReader rdr = (SqlDataReader)readers[readerKey];  // cast of type object to type SqlDataReader
            return SqlSharedMethods.GetRecords(apl, rdr, readers, rcdSetId, nRcds, "⎕SQL");
        }

        /// <summary>
        /// This function closes a DB connection (⎕SQL 'myconn'&(conn)&close), 
        /// resets the transaction state and connection string
        /// and collects any garbage left.
        /// </summary>
        public void Close()
        {
            try
            {
                // The flag is cleared first, so the instance counts as disconnected even if
                // closing throws.
                _connected = false;
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection.Dispose();         // Dispose of the the connection object
                    myConnection = null;
                }
                // The transaction is dropped without rollback; closing the connection leaves the
                // server to roll back any pending work.
                myTrans = null;
                _trans = false;
                _cstr = string.Empty;
                // Hashtable is left to garbage collector to be disposed of.
                return;
            }
            catch (Exception e)
            {
                throw new BrideTo.Data.AplError(e.Message);
            }
            finally { GC.Collect(); }
        }

        /// <summary>
        /// This function sets the culture to use for formatting dates, decimal separator and group separator.
        /// </summary>
        public void RegionalSettings(string dateFormat, string decimalSeparator, string numberGroup)
        {
            try
            {
                // These settings change only this instance's culture, used by ReFormatValue to
                // parse input; the dateFormat and separator properties still report the thread's
                // current culture.
                culture.DateTimeFormat.ShortDatePattern = dateFormat;
                culture.NumberFormat.CurrencyDecimalSeparator = decimalSeparator;
                culture.NumberFormat.CurrencyGroupSeparator = numberGroup;
                culture.NumberFormat.NumberDecimalSeparator = decimalSeparator;
                culture.NumberFormat.NumberGroupSeparator = numberGroup;
                culture.NumberFormat.PercentDecimalSeparator = decimalSeparator;
                culture.NumberFormat.PercentGroupSeparator = numberGroup;
            }
            catch (Exception e) { throw new BrideTo.Data.AplError(e.Message); }
        }

        /// <summary>
        /// This function formats the values accordingly.
        /// </summary>
        private object ReFormatValue(object val, string dataType)
        {

            if (dataType == "DateTime")
            {
                // Parses with the instance culture and formats with the current culture, so
                // "31/12/2020" under "dd/MM/yyyy" comes out in the thread's short date pattern.
                return Convert.ToDateTime(DateTime.Parse(val.ToString(), culture, DateTimeStyles.NoCurrentDateDefault)).ToString(DateTimeFormatInfo.CurrentInfo.ShortDatePattern, DateTimeFormatInfo.CurrentInfo);
            }

            if (dataType == "Decimal")
            {
                /// 02/23/16 Convert to decimal instead of Double.
                return Convert.ToDecimal(val, culture);
            }

            if (dataType == "String")
            {
                string newval = "";
                if (val is decimal || val is int)
                {
                    newval = Convert.ToString(val, culture.NumberFormat);  // Location where zeros are trimmed in numbers
                }
                else newval = val.ToString();
                // An empty string is sent as NULL rather than as an empty string.
                if (newval.Length == 0)
                    return DBNull.Value;
                // 'ý' stands for the minus sign in text from APL, so "ý5" becomes "-5".
                newval = newval.Replace( 'ý', '-' );    // Change special char into real negative sign.
                return newval;
            }
            return val;
        }

        /// <summary>
        /// This function creates the command parameters 
        /// needed to fill the datatable.
        /// </summary>
        private void CreateParameters(SqlCommand oc, DataTable dt, bool HasFields)
        {
            String dataType;
            String colName;
            Int32 maxlen;
            String pName;
            SqlDbType dbType = SqlDbType.BigInt;
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                dataType = dt.Columns[i].DataType.Name;
                colName = dt.Columns[i].ColumnName;
                maxlen = dt.Columns[i].MaxLength;
                if (HasFields)
                    pName = "@" + colName;
                else
                    pName = "@" + i.ToString();
                // Only these CLR column types are mapped; a table with any other column type, such
                // as bool or byte[], fails with "Parameter type not valid." before any row is
                // inserted.
                if (dataType.Equals("String"))
                    dbType = SqlDbType.NVarChar;
                else if (dataType.Equals("Double"))
                    dbType = SqlDbType.Float;
                else if (dataType.Equals("Integer") || dataType.Equals("Int32"))
                    dbType = SqlDbType.Int;
                else if (dataType.Equals("Decimal") )
                    dbType = SqlDbType.Decimal;
                else if (dataType.Equals("DateTime"))
                    dbType = SqlDbType.DateTime;
                else if (dataType.Equals("Int64"))	// Added 02/08/16
                    dbType = SqlDbType.BigInt;
                else
                    throw new BrideTo.Data.AplError("Parameter type not valid.");

                // Create the parameter with its corresponding attributes. 
                // Notice that the maximum length was left to zero because
                // it only applies to character types.
                oc.Parameters.Add(new SqlParameter(pName, dbType, 0, colName));
            }
        }

        public class SpParamInfo
        {
            public String PName { get; set; }
            public SqlDbType PType { get; set; }
            public ParameterDirection PDirection { get; set; }
            public short PMaxCharLen { get; set; }
        }
    }
}
