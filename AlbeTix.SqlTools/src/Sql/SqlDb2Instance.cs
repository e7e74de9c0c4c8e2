using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using BrideTo.Data;
using BrideTo.Core;
using IBM.Data.Db2;

namespace AlbeTix.SqlTools.Sql
{
/// <summary>
/// SqlDb2Instance class - holds a connection object and some connection related data.
/// </summary>
public class SqlDb2Instance
{
	private DB2Connection myConnection;
	private DB2Command myCommand;
	private DB2Transaction myTrans;
	private Boolean _trans = false;
	private Boolean _connected = false;
	private Hashtable readers = new Hashtable();
	private int _readcnt = 101;
	private string _cstr = string.Empty;	// the connection string
	private string _query = string.Empty;	// the last executed query
	private CultureInfo culture = new CultureInfo(CultureInfo.CurrentCulture.Name);

	public class SpParamInfo
	{
		public string PName 			{get; set;}
		public DB2Type PType			{get; set;}
		public ParameterDirection PDirection { get; set; }
		public long PMaxCharLen			{get; set; }
	}

	/// <summary>
		/// SqlDb2Instance default constructor
		/// </summary>
	public SqlDb2Instance()
	{
	}

	internal static string _logpath = @"c:\logsaplnet\";
	internal static string _logfile = "logdata.txt";

	internal static void LogData(string data)
	{
	}

	/// <summary>
    /// Connection String Property
    /// </summary>
    public string connectionString
    {
        get { return _cstr; }
    }

	public int InTransaction
	{
		get { return (_trans) ? 1 : 0; }
	}

	public string dateFormat
	{
		get { return DateTimeFormatInfo.CurrentInfo.ShortDatePattern; }
	}

	public string decimalSeparator
	{
		get { return NumberFormatInfo.CurrentInfo.NumberDecimalSeparator; }
	}

	public string groupSeparator
	{
		get { return NumberFormatInfo.CurrentInfo.NumberGroupSeparator; }
	}

	/// <summary>
	/// Opens a connection using the supplied connection string
	/// </summary>
	/// <param name="cstr">Connection string</param>
	public void Open(string cstr)
	{
		if(cstr == string.Empty)
			throw new ValenceError("No connection string specified");
		try
		{
			// try to connect
			myConnection = new DB2Connection(cstr);
			myConnection.Open();
			_connected = true;
		}
		catch(Exception err)
		{
			myConnection = null;
			throw new DomainError("Check connection string: " + err.Message);
		}
	}

	/// <summary>
	/// GetConnectionState - returns connection state to AlbeTix
	/// </summary>
	/// <returns></returns>
	public string GetConnectionState()
	{
		if (myConnection == null)
			return "Non-existent";
		return myConnection.State.ToString();
	}

	/// <summary>
	/// Attempts to begin a transaction on the connection
	/// </summary>
	public void BeginTransaction()
	{
		if(myConnection == null)
			throw new AplError("No connection exists");
		try
		{
			myTrans = myConnection.BeginTransaction();
			_trans = true;
		}
		catch(Exception err)
		{
			throw new DomainError("Transactions not supported: " + err.Message);
		}
	}

	/// <summary>
	/// Attempts to commit the current transaction
	/// </summary>
	public void CommitTransaction()
	{
		try
		{
			if(_trans)	// if we are in a transaction
			{
				myTrans.Commit();
				_trans = false;
			}
		}
		catch(Exception err)
		{
			throw new AplError(err.Message);
		}
	}

	/// <summary>
	/// Attempts to rollback the current transaction
	/// </summary>
	public void RollbackTransaction()
	{
		try
		{
			if(_trans)	// if we are in a transaction
			{
				myTrans.Rollback();
				_trans = false;
			}
		}
		catch(Exception err)
		{
			throw new AplError(err.Message);
		}
	}

	/// <summary>
	/// Executes an SQL command that does not return data
	/// The command is executed through a DB2Command object
	/// </summary>
	/// <param name="command">SQL command</param>
	/// <returns></returns>
	public int Exec(string command, params object[] subValues)
	{
		if(!_connected)
			throw new AplError("No connection exists");
		try
		{
			// The following replacement modifications deal
			// with an MS Sql Server issue due to an idiosync
			// deviation between MSSql and other databases

			// replace double quotes with single quotes
			command = SqlSharedMethods.ReplaceChars(command, '\u0022','\u0027',(char)253,(char)45);
			myCommand = new DB2Command();
			myCommand.Connection = myConnection;
			if(_trans)
				myCommand.Transaction = myTrans;
			myCommand.CommandType = CommandType.Text;
			myCommand.CommandText = command;
			for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.Add(new DB2Parameter("@p" + i, subValues[i]));
			int rows = myCommand.ExecuteNonQuery();
			return rows;
		}
		catch (Exception err)
		{
			throw new AplError(err.Message);
		}
	}

	/// <summary>
	/// Executes a 'Delete from ..' sql command
	/// </summary>
	/// <param name="command">Sql Delete command</param>
	/// <returns>number of rows affected</returns>
	public int ExecuteDeleteQuery(string command, params object[] subValues)
	{
		if (!_connected)
			throw new AplError("No connection exists");

		try
		{
			// The following replacement modifications deal
			// with an MS Sql Server issue due to an idiosync
			// deviation between MSSql and other databases

			// replace double quotes with single quotes
			command = SqlSharedMethods.ReplaceChars(command, '\u0022','\u0027',(char)253,(char)45);
			myCommand = new DB2Command();
			myCommand.Connection = myConnection;
			if(_trans)
				myCommand.Transaction = myTrans;
			myCommand.CommandType = CommandType.Text;
			myCommand.CommandText = command;
			for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.Add(new DB2Parameter("@p" + i, subValues[i]));
			int rows = myCommand.ExecuteNonQuery();
			return rows;
		}
		catch (Exception err)
		{
			throw new AplError(err.Message);
		}
	}

	/// <summary>
	/// Executes a Select Sql command
	/// </summary>
	/// <param name="command">Select Sql command</param>
	/// <returns>the record set id</returns>
	public int ExecuteSelectQuery(string command, params object[] subValues)
	{
		if(!_connected)
			throw new AplError("No connection exists");

		try
		{
			// The following replacement modifications deal
			// with an MS Sql Server issue due to an idiosync
			// deviation between MSSql and other databases

			// replace double quotes with single quotes
			command = SqlSharedMethods.ReplaceChars(command, '\u0022','\u0027',(char)253,(char)45);
			myCommand = new DB2Command();
			myCommand.Connection = myConnection;
			if(_trans)
				myCommand.Transaction = myTrans;
			myCommand.CommandType = CommandType.Text;
			myCommand.CommandText = command;
			for (int i = 0; i < subValues.Length; i++) myCommand.Parameters.Add(new DB2Parameter("@p" + i, subValues[i]));
			// The reader is left open and stored so that later calls can fetch rows from it; it is
			// removed from the table and closed only once GetRecord finds no more rows.
			DB2DataReader myReader = myCommand.ExecuteReader();
			_readcnt++;
			// Record set ids start at 102 because _readcnt begins at 101 and is incremented before
			// use; GetRecord, GetRecords and GetAllRecords rebuild the same "rs_" key, so the
			// prefix and the id format must stay in step across all of them.
			readers["rs_"+_readcnt.ToString()] = myReader;

			return _readcnt;
		}
		catch (Exception err)
		{
			throw new AplError(err.Message);
		}


	}

	/// <summary>
	/// GetRecord - returns the current record contained in the record
	/// set indicated by rcdSetId
	/// </summary>
	/// <param name="rcdSetId">integer</param>
	/// <returns>an Aval</returns>
	public Aval GetRecord(int rcdSetId)
	{
		if(!_connected)
			throw new AplError("No connection exists");

		Aval retval;
		DB2DataReader myReader = null;
		try
		{
			// get the current record from the record set indicated
			string key = "rs_" + rcdSetId.ToString();
			if(!readers.Contains(key))
				throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

			myReader = (DB2DataReader)readers[key];
			int width = myReader.FieldCount;
			// An empty result gives a 0×width array and removes the record set, so any further
			// call with this id raises an invalid id error.
			if(!myReader.HasRows)
			{
				// no rows,close the reader
				readers.Remove(key);
				myReader.Close();
				// The shape keeps the column count even with no rows, so a result with 3 columns
				// and no rows comes back as a 0×3 array.
				retval = new Aval(DT.Char,new int[]{0,width});
				return retval;
			}
			else
			{
				if(myReader.Read())
				{
					// One record becomes a 1×width array, and each field is placed into it with
					// UnPick at its column position.
					retval = new Aval(DT.Char,new int[]{1,width});
					IDataRecord record = myReader;
					for(int i = 0; i < width; i++)
					{
						Aval dataelt = SqlSharedMethods.GetAvalFromDataElt(record.GetValue(i),"⎕SqlDb2: Non-APL data in Record Id:" + rcdSetId + " Element# " + i);
						retval.UnPick(i,dataelt);
					}
				}
				else
				{
				readers.Remove(key);
				myReader.Close();	// close the reader
				retval = new Aval(DT.Char,new int[]{0,width});
				}
			}
			// Demote is applied to both the one-row and the zero-row result before it is returned
			// to APL.
			retval = Aval.Demote(retval);
			return retval;
		}
		catch (Exception err)
		{
			// A reader that has already been closed gets a specific message naming the record set;
			// every other failure passes on the provider's message.
			if(myReader != null && myReader.IsClosed)
				throw new AplError($"Record Set Id: {rcdSetId} is closed.");
			else
				throw new AplError(err.Message);
		}
	}

	/// <summary>
	/// GetAllRecords returns all the remaining records
	/// in the record set after the one already fetched
	/// </summary>
	/// <param name="apl">Apl instance</param>
	/// <param name="rcdSetId">integer</param>
	/// <returns>Aval contining all remaining records</returns>
	internal Aval GetAllRecords(Apl apl,int rcdSetId)
	{
		if (!_connected)
			throw new AplError("No connection exists");
		// get the current record from the record set indicated
		string key = "rs_" + rcdSetId.ToString();
		if(!readers.Contains(key))
			throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

		DB2DataReader myReader = (DB2DataReader)readers[key];

		return SqlSharedMethods.GetAllRecords(apl,myReader,readers,rcdSetId,"⎕SqlDb2");
	}

	/// <summary>
	/// GetRecords for the supplied record set id
	/// returns a maximum of n records
	/// </summary>
	/// <param name="apl">Apl instance</param>
	/// <param name="rcdSetId">integer</param>
	/// <param name="nRcds">max #rcds to read by this call</param>
	/// <returns>Aval containing up to n records</returns>
	internal Aval GetRecords(Apl apl,int rcdSetId,int nRcds)
	{
		if (!_connected)
			throw new AplError("No connection exists");
		// get the current record from the record set indicated
		string key = "rs_" + rcdSetId.ToString();
		if(!readers.Contains(key))
			throw new DomainError($"Invalid Record Set Id: {rcdSetId}");

		DB2DataReader myReader = (DB2DataReader)readers[key];

		return SqlSharedMethods.GetRecords(apl,myReader,readers,rcdSetId,nRcds,"⎕SqlDb2");
	}

	/// <summary>
	/// Uses an SQL statement to add rows of data to a table by use of a DB2 Data Adapter
	/// The Fill call fills a dataset with the structure (but no data) of the "Select" query.
	/// The Update call opens the connection, adds the data, and closes the connection.
	/// </summary>
	/// <param name="tablename">tablename</param>
	/// <param name="field_names">The names of the fields into which data will be added</param>
	/// <param name="data">The data to be added, arranged in named parameter columns</param>
	public void ExecuteInsertQuery(string tablename, string field_names, Object[,] data)
	{
		if(!_connected)
			throw new AplError("No connection exists");
		try
		{
			int cols = 0;
			cols = data.GetLength(1);	// the number of data columns
			LogData("Inserting multiple rows");
			DB2DataAdapter da = new DB2DataAdapter();
			string inscmd = string.Empty;
			string parastr = string.Empty;
			string selstr = string.Empty;
			char[] trimpara = new char[] { ',' };
			field_names = field_names.Trim();
			if(field_names == "*")
			{
				// we have no field names to deal with
				for(int i = 0; i < cols; i++)
					parastr += "@" + i.ToString() + ",";
				parastr = parastr.TrimEnd(trimpara);
				inscmd = "INSERT INTO " + tablename + " VALUES (" + parastr + ")";
				InsertWithoutFields(tablename, inscmd, data, cols);
				return;
			}
			//
			// continue from here if we have field names
			//
			LogData("Insert fields: " + field_names);
			string[] fields = field_names.Split(',');
			LogData("Length: " + fields.Length.ToString());
			for(int f = 0; f < fields.Length; f++)
			{
				selstr += fields[f] + ",";
				// The field name is trimmed only in the placeholder; the select list keeps it
				// exactly as the caller supplied it.
				parastr += "@" + fields[f].Trim() + ",";
			}
			selstr = selstr.TrimEnd(trimpara);
			parastr = parastr.TrimEnd(trimpara);
			inscmd = "INSERT INTO " + tablename + "(" + selstr + ") VALUES (" + parastr + ")";
			LogData("Insert command: " + inscmd);
			InsertWithFields(tablename, inscmd, data, cols, selstr);
		}
		catch(Exception err)
		{
			throw new AplError(err.Message);
		}
	}

	/// <summary>
	/// InsertWithFields - performs parameterized insertion using a dataset and data adapter
	/// </summary>
	/// <param name="tablename">the table name</param>
	/// <param name="inscmd">the Insert command</param>
	/// <param name="data">the data to be inserted</param>
	/// <param name="sfields">the specific fields into which values will be inserted</param>
	/// <param name="cols">the number of columns to be inserted</param>
	private void InsertWithFields(string tablename, string inscmd, object[,] data, int cols, string sfields)
	{
		try
		{
			DB2Command cmd = new DB2Command();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = inscmd;
			cmd.Connection = myConnection;
			if (_trans)
				cmd.Transaction = myTrans;
			// The WHERE 0<>0 condition matches no rows, so Fill loads only the column layout of
			// the named fields into the DataTable, and the rows added below are the only changes
			// that Update sends.
			string sql = "SELECT " + sfields + " FROM " + tablename + " WHERE 0<>0";
			DB2DataAdapter da = new DB2DataAdapter();
			if (_trans)
			{
				da.SelectCommand = new DB2Command(sql, myConnection, myTrans);
				da.InsertCommand = cmd;
			}
			else
			{
				da.SelectCommand = new DB2Command(sql, myConnection);
				da.InsertCommand = cmd;
			}
			DataSet ds = new DataSet();
			da.Fill(ds, tablename);
			DataTable dt = ds.Tables[tablename];
			if (data != null)
			{
				DataRow newrow;
				int rows = data.GetLength(0);
				LogData("Insert data rows length: " + cols.ToString());
				for (int i = 0; i < rows; i++)
				{
					newrow = dt.NewRow();
					for (int j = 0; j < cols; j++)
					{
						object val = data[i, j];
						// Columns are matched by position, so the j-th data column must correspond
						// to the j-th name in sfields; the DataTable column type decides how
						// ReFormatValue converts the value.
						val = ReFormatValue(val, dt.Columns[j].DataType.Name);
						newrow[j] = val;
					}
					dt.Rows.Add(newrow);
				}
			}
			else
			{
				ds.Clear();
				ds.Dispose();
				da.Dispose();
				return;
			}
			// The parameter names here are built from the DataTable column names and must match
			// the @field placeholders that ExecuteInsertQuery put into inscmd.
			CreateParameters(cmd, dt, true);
			// Update runs InsertCommand once for each added row, which is why every row in the
			// data array appears as a pending change at this point.
			if (data != null && dt.DataSet.HasChanges())
				da.Update(dt);
			ds.Clear();
			ds.Dispose();
			da.Dispose();
		}
		catch (Exception err)
		{
			throw new AplError(err.Message);
		}
	} // end InsertWithFields

	/// <summary>
	/// InsertWithoutFields - performs parameterized insertion using a dataset and data adapter
	/// </summary>
	/// <param name="tablename">the table name</param>
	/// <param name="inscmd">the insert command object</param>
	/// <param name="data">the data to be inserted</param>
	/// <param name="cols">the number of columns to be inserted</param>
	private void InsertWithoutFields(string tablename,string inscmd,object[,] data,int cols)
	{
		try
		{
			// The following replacement modifications deal
			// with an MS Sql Server issue due to an idiosync
			// deviation between MSSql and other databases

			// replace double quotes with single quotes
			inscmd = SqlSharedMethods.ReplaceChars(inscmd,'\u0022','\u0027',(char)253,(char)45);
			DB2Command cmd = new DB2Command();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = inscmd;
			cmd.Connection = myConnection;
			if(_trans)
				cmd.Transaction = myTrans;
			// SELECT * loads every table column, so the data array must supply at least as many
			// columns as cols, in the same order as the table's own columns.
			string sql = "SELECT * FROM " + tablename + " WHERE 0<>0";
			DB2DataAdapter da = new DB2DataAdapter();
			if (_trans)
			{
				da.SelectCommand = new DB2Command(sql,myConnection,myTrans);
				da.InsertCommand = cmd;
			}
			else
			{
				da.SelectCommand = new DB2Command(sql,myConnection);
				da.InsertCommand = cmd;
			}
			DataSet ds = new DataSet();
			da.Fill(ds,tablename);
			DataTable dt = ds.Tables[tablename];
			if (data != null)
			{
				DataRow newrow;
				int rows = data.GetLength(0);
				for (int i = 0; i < rows; i++)
				{
					newrow = dt.NewRow();
					for (int j = 0; j < cols; j++)
					{
						object val = data[i, j];
						val = ReFormatValue(val, dt.Columns[j].DataType.Name);
						newrow[j] = val;
					}
					dt.Rows.Add(newrow);
				}
			}
			else
			{
				ds.Clear();
				ds.Dispose();
				da.Dispose();
				return;
			}
			// Passing false names the parameters @0, @1 and so on by column position, which
			// matches the placeholders built in ExecuteInsertQuery when the field list is "*".
			CreateParameters(cmd, dt, false);
			if (data != null && dt.DataSet.HasChanges())
				da.Update(dt);
			ds.Clear();
			ds.Dispose();
			da.Dispose();
		}
		catch (Exception err)
		{
			throw new AplError(err.Message);
		}
	} // end InsertWithoutFields

	/// <summary>
	/// Gets Cached Stored Procedure paarmeter info - used to guide the execute Stored Procedure logic
	/// </summary>
	/// <param name="storedProcName">Stored Procedure Name</param>
	private List<SpParamInfo> GetStoredProcParamsInfo(string storedProcName)
	{
		List<SpParamInfo> list = new List<SpParamInfo>();
		DB2DataReader myReader = null;

		try
		{
			DB2Command cmd = new DB2Command();
								if (_trans)
				cmd.Transaction = myTrans;
			cmd.Connection = myConnection;
			cmd.CommandType = CommandType.Text;

			// Make sure stored procedure name is uppercase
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
				sb.Append(" left join syscat.routineparms param");
				sb.Append(" on proc.routineschema = param.routineschema");
				sb.Append(" and proc.specificname = param.specificname");
				sb.Append(" where proc.routinetype = 'P'");
				sb.Append(" and proc.routinename = @procname");
				sb.Append(" order by schema_name, procedure_name;");

			cmd.CommandText = sb.ToString();
			cmd.Parameters.Add(new DB2Parameter("@procname", storedProcName));

			myReader = cmd.ExecuteReader();

			int width = myReader.FieldCount;

			// Each row describes one parameter, taken by column position: 3 is the name, 4 is the
			// row type, 5 is the type name and 6 is the length.
			while (myReader.Read())
			{
				SpParamInfo info = new SpParamInfo();
				info.PName = myReader.GetValue(3).ToString();		// parameter_name

				string mode = myReader.GetValue(4).ToString();		// row_type

				// Row type p is mapped to Input, o to Output and b to InputOutput; any other value
				// leaves PDirection at its default of zero.
				if(mode.Equals("p",StringComparison.InvariantCultureIgnoreCase)){
					info.PDirection = ParameterDirection.Input;
				}
				else if(mode.Equals("o",StringComparison.InvariantCultureIgnoreCase)){
					info.PDirection = ParameterDirection.Output;
				}
				else if(mode.Equals("b",StringComparison.InvariantCultureIgnoreCase)){
					info.PDirection = ParameterDirection.InputOutput;
				}

				// When the catalog type name does not parse as a DB2Type, PType stays at its
				// default value.
				if(Enum.TryParse(typeof(DB2Type),myReader.GetValue(5).ToString(),true,out object pType)){
					info.PType = (DB2Type)pType;
				}

				if(myReader.GetValue(5).ToString().Equals("varchar",StringComparison.InvariantCultureIgnoreCase)){
				info.PMaxCharLen = Convert.ToInt64(myReader.GetValue(6));	// CHARACTER_MAXIMUM_LENGTH
				}
				else
				{
					info.PMaxCharLen = 0;
				}

				list.Add(info);
			}
		}
		catch
		{ }
		finally
		{
			if (myReader != null)
			{
				myReader.Close();
			}
		}

		return list;
	}

	/// <summary>
	/// Executes a Stored Procedure in the connected instance
	/// </summary>
	/// <param name="command">A string containing the Stored Procedure call</param>
	/// <param name = "field_names">Comma separated parameter name array</param>
	/// <param name = "data">Object array containing the parameter values</param>
	/// <returns>An Aval result</returns>
	public Aval ExecuteStoredProcedure(string command, string field_names, Object[] data)
	{
		object[,] ColumnDataTable = new object[0, 0];
		if (!_connected)
			throw new AplError("No connection exists");
		Aval retval;

		//OK, we get the stored params info in first
		List<SpParamInfo> spParamInfoList = GetStoredProcParamsInfo(command);
		try
		{
			myCommand = new DB2Command();
			myCommand.Connection = myConnection;
			myCommand.CommandText = command;
			myCommand.CommandType = CommandType.StoredProcedure;
			field_names = field_names.Trim();
			string[] fnames = new string[0];

			if (_trans)
				myCommand.Transaction = myTrans;
			if (!field_names.Equals(""))
			{
				fnames = field_names.Split(',');
			}
			//OK, we have to process all input parameters first and populate them
			int returnNum = 0;
			string errMsg = string.Empty;
			// Parameters are added in three passes, first Input, then InputOutput, then Output,
			// and data values are taken in the order the names appear in fnames within each pass.
			if(!AddParameter(fnames, data, spParamInfoList,ParameterDirection.Input, ref myCommand, ref returnNum, ref errMsg)){
				throw new AplError("ExecuteStoredProcedure: " + command + " failed: " + errMsg);
			}

			//Do InputOut Parameters
			if(!AddParameter(fnames, data, spParamInfoList,ParameterDirection.InputOutput, ref myCommand, ref returnNum, ref errMsg)){
				throw new AplError("ExecuteStoredProcedure: " + command + " failed: " + errMsg);
			}

			if(!AddParameter(fnames, data, spParamInfoList,ParameterDirection.Output, ref myCommand, ref returnNum, ref errMsg)){
				throw new AplError("ExecuteStoredProcedure: " + command + " failed: " + errMsg);
			}

			//OK, excte and build the output Return
			myCommand.ExecuteNonQuery();

			// returnNum counts the InputOutput and Output parameters; when it is zero the result
			// is an empty 0×0 array.
			if (returnNum == 0)
			{
				retval = new Aval(DT.Char, new int[2] { 0, 0 });
			}
			else
			{
				// The result has one row for each returned parameter, holding its name and then
				// its value, so two output parameters give a 2×2 array.
				retval = new Aval(DT.Char,new int[] { returnNum, 2 });
				ColumnDataTable = new object[returnNum,2];
				int vals = 0;

				for (int pp = 0; pp < myCommand.Parameters.Count; pp++)
				{
					if(myCommand.Parameters[pp].Direction ==  ParameterDirection.InputOutput ||
					myCommand.Parameters[pp].Direction ==  ParameterDirection.Output){
						retval.UnPick(vals * 2, Aval.MakeChars(myCommand.Parameters[pp].ParameterName,true));
						Aval dataelt = SqlSharedMethods.GetAvalFromDataElt(myCommand.Parameters[pp].Value, $"⎕SqlDb2: Non-APL data in output: Element# {vals}");
						retval.UnPick(1 + vals * 2, dataelt);
						vals++;
					}
				}
			}
			retval = Aval.Demote(retval);
			return retval;
		}
		catch (Exception err)
		{
			throw new AplError("ExecuteStoredProcedure failed: " + err.Message);
		}

	}

	/// <summary>
	/// Add Insert Parameter
	/// </summary>
	/// <param name="fieldnames"></param>
	bool AddParameter(string[] fieldnames, Object[] data, List<SpParamInfo> spParamInfoList, ParameterDirection pDir, ref DB2Command myCommand, ref int returnNum, ref string errMsg)
	{
		bool ok = true;
		errMsg = string.Empty;
		try
		{
			// vals restarts at -1 on every pass and counts every Input and InputOutput name, so
			// each value index follows its name's position in fieldnames.
			int vals = -1;

			for (int pp = 0; pp < fieldnames.Length; pp++)
			{
				string paramName = fieldnames[pp].ToString().Trim().ToLower();
				// The name is lower-cased before matching, and the match itself ignores case, so
				// the parameter name stored on the command is always lower case.
				SpParamInfo spParamInfo = spParamInfoList.FirstOrDefault(elt => elt.PName.Equals(paramName, StringComparison.InvariantCultureIgnoreCase));
				if(spParamInfo == null)
				{
					ok = false;
					errMsg = "Cannot access stored procedure {command} parameter {paramName} Direction and Datatype information";
				}
				else
				{
					if(spParamInfo.PDirection == pDir)
					{
						DB2Parameter curParam = new DB2Parameter();
						{
							curParam.DB2Type = spParamInfo.PType;
							curParam.Direction = spParamInfo.PDirection;
							curParam.ParameterName = paramName;
						};

						if(curParam.Direction == ParameterDirection.Input ||
						curParam.Direction == ParameterDirection.InputOutput)
						{
							vals++;
							// This guard stops reading past the end of data when more Input or
							// InputOutput names are given than values.
							if (data.GetLength(0) < vals + 1)
							{
								throw new AplError("#In & InOut Parameter names ≠ #Parameter values");
							}

							if(curParam.Direction == ParameterDirection.InputOutput)
							returnNum++;

							Object curval = data[vals];
							// The DB2 type is chosen from the runtime type of the APL value rather
							// than the catalog type; anything that is not a double, bool or int is
							// sent as text.
							if (curval is double)
							{
								curParam.DB2Type = DB2Type.Double;
								curParam.DbType = DbType.Double;
								curParam.Value = Convert.ToDouble(curval);
							}
							else if (curval is bool)
							{
								curParam.DB2Type = DB2Type.Boolean;
								curParam.DbType = DbType.Boolean;
								curParam.Value = Convert.ToBoolean(curval);
							}
							else if (curval is int)
							{
								curParam.DB2Type = DB2Type.Integer;
								curParam.DbType = DbType.Int32;
								curParam.Value = Convert.ToInt32(curval);
							}
							else
							{
								curParam.DB2Type = DB2Type.Text;
								curParam.DbType = DbType.String;
					 			curParam.Value = curval;
							}
				 		}
						else
						{
							// Output parameters take no value from data and only add to the count
							// of returned items.
							returnNum++;
						}
						myCommand.Parameters.Add(curParam);
					}
					else if(spParamInfo.PDirection == ParameterDirection.Input ||
					spParamInfo.PDirection == ParameterDirection.InputOutput)
					{
						vals++;
					}
				}
			}
		}
		catch(Exception err)
		{
			ok = false;
			errMsg = err.Message;
		}

		return ok;
	}

	/// <summary>
	/// Executes a Stored Procedure in the connected instance
	/// </summary>
	/// <param name="command">A string containing the Stored Procedure call</param>
	/// <returns>An Aval result</returns>
	public Aval ExecuteStoredProcedure(string command)
	{
        return ExecuteStoredProcedure(command, "", new Object[0]);
	}

	/// <summary>
	/// Close this SqlDb2Instance
	/// </summary>
	public void Close()
	{
		try
		{
			// The connected flag and the transaction state are cleared whether or not a connection
			// exists, so any open transaction object is dropped without being committed or rolled
			// back.
			_connected = false;
			if(myConnection != null)
			{
				myConnection.Close();
				myConnection.Dispose();
				myConnection = null;
			}
			myTrans = null;
			_trans = false;
			_cstr = string.Empty;
			return;
		}
		catch(Exception err)
		{
			throw new AplError(err.Message);
		}
		finally
		{
			GC.Collect();
		}
	}

	/// <summary>
	/// RegionalSettings - sets the specifics for date, decimal, and time infomation
	/// </summary>
	/// <param name="dateFormat">date format string</param>
	/// <param name="decimalSeparator">decimal separator string</param>
	/// <param name="numberGroup">number group string</param>
	public void RegionalSettings(string dateFormat, string decimalSeparator, string numberGroup)
	{
		try
		{
			// Only this instance's culture object changes here; ReFormatValue uses it to parse
			// incoming values, while the public format properties still report the current thread
			// culture.
			culture.DateTimeFormat.ShortDatePattern = dateFormat;
			culture.NumberFormat.CurrencyDecimalSeparator = decimalSeparator;
			culture.NumberFormat.CurrencyGroupSeparator = numberGroup;
			culture.NumberFormat.NumberDecimalSeparator = decimalSeparator;
			culture.NumberFormat.NumberGroupSeparator = numberGroup;
			culture.NumberFormat.PercentDecimalSeparator = decimalSeparator;
			culture.NumberFormat.PercentGroupSeparator = numberGroup;
		}
		catch (Exception err)
		{
			throw new AplError(err.Message);
		}
	}

	/// <summary>
	/// ReFormatValue - Makes sure the value can be coerced into the DB2 Data type indicated by dataType
	/// This is necessary especially with dates, but also for decimals, where the data may not
	/// have come from the current culture.
	/// </summary>
	/// <param name="val">the value to be reformatted</param>
	/// <param name="dataType">the datatype into which it will be coerced for an SQL Data Adapter</param>
	private Object ReFormatValue(object val, string dataType)
	{
		if (dataType == "DateTime")
		{
			// Parse the input value using this instance's culture, keeping any time of day
			return DateTime.Parse(val.ToString(), culture, DateTimeStyles.NoCurrentDateDefault);
		}
		else if (dataType == "Decimal")
		{
			// Convert the input value to match the current culture decimal format
			return Convert.ToDecimal(val, culture);
		}
		else if (dataType == "String")
		{
			string strval = "";
			if (val is decimal || val is int)
			{
				// convert the decimal to a string that matches the current culture
				strval = Convert.ToString(val, culture.NumberFormat);
			}
			else
				strval = val.ToString();
			// Empty strings are stored as database NULL instead of as zero-length strings.
			if (strval.Length == 0)
				return DBNull.Value;
			// Character 253 is replaced with character 45, the same substitution that ReplaceChars
			// applies to command text.
			strval = strval.Replace((char)253, (char)45);
			return strval;

		}
		else
			return val;
	}

	/// <summary>
	/// CreateParameters
	/// </summary>
	/// <param name="cmd"></param>
	/// <param name="dt"></param>
	private void CreateParameters(DB2Command cmd, DataTable dt, bool HasFields)
	{
		string dtype, cname, pname;
		DB2Type ptype = new DB2Type();
		for (int i = 0; i < dt.Columns.Count; i++)
		{
			dtype = dt.Columns[i].DataType.Name;
			cname = dt.Columns[i].ColumnName;
			// With field names, a column named NAME becomes @NAME; without them, the third column
			// becomes @2.
			pname = "@" + (HasFields ? cname : i.ToString());
			if (dtype.Equals("String"))
			{
				ptype = DB2Type.VarChar;
			}
			else if (dtype.Equals("Double"))
			{
				ptype = DB2Type.Double;
			}
			else if (dtype.Equals("Integer") || dtype.Equals("Int32"))
			{
				ptype = DB2Type.Integer;
			}
			else if (dtype.Equals("Int64"))
			{
				// I have to do this because the APL number default is 64 bits (C#'s "long" and not 32 bits
				ptype = DB2Type.BigInt;
				}
			else if (dtype.Equals("Decimal"))
			{
				ptype = DB2Type.Decimal;
				}
			else if (dtype.Equals("DateTime"))
			{
				ptype = DB2Type.DateTime;
			}
			else
			{
				// Type names not handled above are tried as DB2Type names, ignoring case, and an
				// unknown type stops the insert.
				if(Enum.TryParse(typeof(DB2Type),dtype,true,out object res))
				{
					ptype = (DB2Type)res;
				}
				else
				{
					throw new AplError("Parameter type " + dtype + " not recognized.");
				}
			}
			// Size 0 together with the source column name makes the adapter take each parameter's
			// value from the matching DataTable column of every row it inserts.
			cmd.Parameters.Add(new DB2Parameter(pname, ptype, 0, cname));
		}
	}
}
}
