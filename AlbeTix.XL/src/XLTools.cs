/*
 * Reads and changes spreadsheet files through SpreadsheetGear on behalf of an APL host. Each
 * public method takes file paths, sheet names and either A1 text or zero-based row and column
 * indices. It applies the license, takes the lock of a fresh workbook set, opens or creates the
 * workbook, works on it and saves it through SaveWorkbook in a format chosen by the file
 * extension. Results are Aval values: methods that change files mostly return 1 with an empty
 * character vector or 0 with a "⎕XL:" message, while query methods pair a boolean with the value
 * or the message. Range-based entry points turn A1 text into zero-based corners through
 * SplitAddress and ParseA1Notation, then hand off to the index-based ToAPL and FromAPL.
 */
using BrideTo.Data;
using AlbeTix.ExternalConfiguration;
using SpreadsheetGear;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace AlbeTix.XL
{
	/// <summary>
	/// Registered as a singleton and holds only the configuration service, so nothing carries over
	/// between calls except what is written to files.
	/// </summary>
	[Common.RegisterAs(Common.Lifespan.Singleton)]
	public class XLTools : Core.Interfaces.IXLTools
	{
		/// <summary>
		/// Resolved once in the constructor and read on every SetSsgLicense call.
		/// </summary>
		private IExternalConfiguration _externalConfiguration;

		public XLTools(Common.IServiceLocator serviceLocator)
		{
			_externalConfiguration = serviceLocator.Resolve<IExternalConfiguration>();
		}

		/// <summary>
		/// Applies the signed license from the SpreadsheetGear configuration provider; every method
		/// that builds a workbook set calls this first, before Factory.GetWorkbookSet.
		/// </summary>
		private void SetSsgLicense()
		{
			// Set license
			Factory.SetSignedLicense(_externalConfiguration.GetProvider(AlbeTix.ExternalConfiguration.Sources.SpreadsheetGear));
		}

		public Aval AddHyperlink(string wbPath, string wsName, string cellId, string hlAddr, string hlSubAddr, string hlTip, string hlText)
		{
			// The workbook must already exist; on this path no license is set, no lock is taken
			// and nothing is opened.
			if (!File.Exists(wbPath)) return new Aval(0, Aval.MakeChars("⎕XL: AddHyperLink failed: Cannot access " + wbPath + "."));


			SetSsgLicense();
			var wbSet = Factory.GetWorkbookSet();
			// The lock is taken before the try, so the finally only releases a lock that was
			// acquired; every return inside the try, the early ones included, passes through that
			// finally.
			wbSet.GetLock();
			try
			{
				var wBook = Factory.GetWorkbook();
				wBook = wbSet.Workbooks.Open(wbPath);
				IWorksheet targetWsh = null;
				var shs = wBook.Worksheets;
				bool wsExist = false;
				for (var i = 0; i < shs.Count; i++)
				{
					// Sheet names match case-insensitively, so "data" finds "Data"; the first
					// match wins.
					if (shs[i].Name.Equals(wsName, StringComparison.InvariantCultureIgnoreCase))
					{
						wsExist = true;
						targetWsh = shs[i];
						break;
					}
				}
				// Returning here skips SaveWorkbook, so the file on disk stays as it was.
				if (!wsExist) return new Aval(0, Aval.MakeChars("⎕XL: AddHyperLink failed: Cannot access worksheet: " + wsName + "."));
				var useRange = targetWsh.Cells[cellId];
				// Existing links on the target cells are deleted first, so the cell ends up with
				// only the new link.
				if (useRange.Hyperlinks.Count > 0) useRange.Hyperlinks.Delete();
				// cellId is an A1 reference on the found sheet; a malformed one throws into the
				// catch below and nothing is saved.
				targetWsh.Hyperlinks.Add(useRange, hlAddr, hlSubAddr, hlTip, hlText);


				// The workbook is rewritten at its own path, in the format its extension selects.
				var saveRet = SaveWorkbook(wbPath, wBook);
				if (saveRet.isError) return new Aval(0, Aval.MakeChars(saveRet.errorMessage));

				var ret = new Aval(1, Aval.MakeChars(""));
				return ret;
			}
			catch (Exception ex)
			{
				return new Aval(0, Aval.MakeChars("⎕XL: AddHyperLink failed: " + ex.Message));
			}
			finally
			{
				wbSet.ReleaseLock();
			}
		}

		public Aval RemoveHyperlink(string wbPath, string wsName, string cellId)
		{
			// Same open, find-sheet, change and save sequence as AddHyperlink, with the same early
			// exits.
			if (!File.Exists(wbPath)) return new Aval(0, Aval.MakeChars("⎕XL: RemoveHyperLink failed: Cannot access " + wbPath + "."));


			SetSsgLicense();
			var wbSet = Factory.GetWorkbookSet();
			wbSet.GetLock();
			try
			{
				var wBook = Factory.GetWorkbook();
				wBook = wbSet.Workbooks.Open(wbPath);
				IWorksheet targetWsh = null;
				var shs = wBook.Worksheets;
				bool wsExist = false;
				for (var i = 0; i < shs.Count; i++)
				{
					if (shs[i].Name.Equals(wsName, StringComparison.InvariantCultureIgnoreCase))
					{
						wsExist = true;
						targetWsh = shs[i];
						break;
					}
				}
				if (!wsExist) return new Aval(0, Aval.MakeChars("⎕XL: RemoveHyperLink failed: Cannot access worksheet: " + wsName + "."));
				// A blank or whitespace cellId clears every hyperlink on the sheet; otherwise only
				// links on the given cells are removed.
				if (string.IsNullOrWhiteSpace(cellId)) targetWsh.Hyperlinks.Delete();
				else
					targetWsh.Cells[cellId].Hyperlinks.Delete();
				var saveRet = SaveWorkbook(wbPath, wBook);
				if (saveRet.isError) return new Aval(0, Aval.MakeChars(saveRet.errorMessage));

				var ret = new Aval(1, Aval.MakeChars(""));
				return ret;
			}
			catch (Exception ex)
			{
				return new Aval(0, Aval.MakeChars("⎕XL: RemoveHyperLink failed: " + ex.Message));
			}
			finally
			{
				wbSet.ReleaseLock();
			}
		}

		public Aval AddWorksheet(string wbPath, string wsName)
		{
			Aval ret = null;
			if (!File.Exists(wbPath))
			{
				ret = new Aval(0, Aval.MakeChars("⎕XL: AddWorksheet failed: Cannot access " + wbPath + "."));
			}
			else
			{
				SetSsgLicense();
				var wbSet = Factory.GetWorkbookSet();
				wbSet.GetLock();
				try
				{
					var wBook = Factory.GetWorkbook();
					wBook = wbSet.Workbooks.Open(wbPath);
					var shs = wBook.Worksheets;
					bool wsExist = false;
					for (var i = 0; i < shs.Count; i++)
					{
						if (shs[i].Name.Equals(wsName, StringComparison.InvariantCultureIgnoreCase))
						{
							wsExist = true;
							break;
						}
					}
					// The duplicate check ignores case, so adding "SHEET1" fails when "Sheet1"
					// exists.
					if (wsExist)
					{
						ret = new Aval(0, Aval.MakeChars("⎕XL: AddWorksheet failed: Worksheet " + wsName + " already exists."));
					}
					else
					{
						wBook.Worksheets.Add();
						// The newly added sheet is taken to be the last one in the collection; an
						// invalid name throws, the catch reports it, and the file is not saved.
						wBook.Worksheets[wBook.Worksheets.Count - 1].Name = wsName;
						var saveRet = SaveWorkbook(wbPath, wBook);
						if (saveRet.isError)
							ret = new Aval(0, Aval.MakeChars(saveRet.errorMessage));
						else
							ret = new Aval(1, Aval.MakeChars(""));
					}
				}
				catch (Exception ex)
				{
					ret = new Aval(0, Aval.MakeChars("⎕XL: AddWorksheet failed: " + ex.Message));
				}
				finally
				{
					wbSet.ReleaseLock();
				}
			}
			// Every branch above assigns ret before this point, the catch included.
			ret.IpDemote();
			return ret;
		}

		public Aval DeleteWorksheet(string wbPath, string wsName)
		{
			Aval ret = null;
			if (!File.Exists(wbPath))
			{
				ret = new Aval(0, Aval.MakeChars("⎕XL: DeleteWorksheet failed: Cannot access " + wbPath + "."));
			}
			else
			{
				SetSsgLicense();
				var wbSet = Factory.GetWorkbookSet();
				wbSet.GetLock();
				try
				{
					var wBook = Factory.GetWorkbook();
					wBook = wbSet.Workbooks.Open(wbPath);
					IWorksheet targetWsh = null;
					var shs = wBook.Worksheets;
					bool wsExist = false;
					for (var i = 0; i < shs.Count; i++)
					{
						if (shs[i].Name.Equals(wsName, StringComparison.InvariantCultureIgnoreCase))
						{
							wsExist = true;
							targetWsh = shs[i];
							break;
						}
					}
					if (!wsExist)
					{
						ret = new Aval(0, Aval.MakeChars("⎕XL: DeleteWorksheet failed: Cannot access worksheet: " + wsName + "."));
					}
					else
					{
						// The sheet leaves only the in-memory workbook; the file changes only when
						// SaveWorkbook succeeds.
						targetWsh.Delete();
						var saveRet = SaveWorkbook(wbPath, wBook);
						if (saveRet.isError)
							ret = new Aval(0, Aval.MakeChars(saveRet.errorMessage));
						else
							ret = new Aval(1, Aval.MakeChars(""));
					}
				}
				catch (Exception ex)
				{
					ret = new Aval(0, Aval.MakeChars("⎕XL: DeleteWorksheet failed: " + ex.Message));
				}
				finally
				{
					wbSet.ReleaseLock();
				}
			}
			ret.IpDemote();
			return ret;
		}

		public Aval Autofit(string wbPath, string wsName, string colOrRows, List<string> ranges)
		{
			Aval ret = null;
			SetSsgLicense();
			var wbSet = Factory.GetWorkbookSet();
			wbSet.GetLock();
			try
			{
				// The extension is upper-cased, so ".xlsx" and ".XLSX" are treated alike.
				var ext = Path.GetExtension(wbPath).ToUpper();
				IWorkbook wBook = Factory.GetWorkbook();

				// A missing workbook is created first: ".XLS" and ".XLSB" are saved as Excel8,
				// ".XLSM" as macro-enabled, anything else as an OpenXML workbook. It is then
				// reopened below as if it had existed.
				if (!File.Exists(wbPath))
				{
					wBook = wbSet.Workbooks.Add();
					var saveFormat = FileFormat.OpenXMLWorkbook;
					if (ext.Equals(".XLS") || (ext.Equals(".XLSB")))
					{
						saveFormat = FileFormat.Excel8;
					}
					else if (ext.Equals(".XLSM"))
					{
						saveFormat = FileFormat.OpenXMLWorkbookMacroEnabled;
					}
					else if (ext == "CSV")
					{
						wBook.SaveAs(wbPath, FileFormat.CSV);
					}
					wBook.SaveAs(wbPath, saveFormat);
				}
				wBook = wbSet.Workbooks.Open(wbPath);
				IWorksheet targetWsh = null;
				var shs = wBook.Worksheets;
				for (var i = 0; i < shs.Count; i++)
				{
					if (shs[i].Name.ToUpper() == wsName.ToUpper())
					{
						targetWsh = shs[i];
						break;
					}
				}
				// A missing sheet is created with the requested name, so the autofit loop always
				// has a target.
				if (targetWsh is null)
				{ // create the sheet
					wBook.Worksheets.Add();
					targetWsh = wBook.Worksheets[wBook.Worksheets.Count - 1];
					targetWsh.Name = wsName;
				}
				for (int i = 0; i < ranges.Count; i++)
				{
					IRange targetRng;
					// A blank entry fits the whole sheet; any other entry is an A1 reference such
					// as "A:C" or "B2:D9", and a bad one throws into the catch.
					if (string.IsNullOrWhiteSpace(ranges[i]))
						targetRng = targetWsh.Cells;
					else
						targetRng = targetWsh.Cells[ranges[i]];
					// Only the exact text "COLS" fits columns; any other value, "cols" included,
					// fits rows.
					if (colOrRows == "COLS")
					{
						targetRng.Columns.AutoFit();
					}
					else
					{
						targetRng.Rows.AutoFit();
					}
				}

				// Save workbook
				var saveRet = SaveWorkbook(wbPath, wBook);
				if (saveRet.isError)
					ret = new Aval(0, Aval.MakeChars(saveRet.errorMessage));
				else
					ret = new Aval(1, Aval.MakeChars(""));
			}
			catch (Exception ex)
			{
				ret = new Aval(0, Aval.MakeChars("⎕XL: Autofit failed: " + ex.Message));
			}
			finally
			{
				wbSet.ReleaseLock();
			}
			ret.IpDemote();
			return ret;
		}

		public Aval CreateWorkbook(string wbPath)
		{
			Aval ret = null;
			// An existing file is never overwritten; this check runs before any library work.
			if (File.Exists(wbPath))
			{
				ret = new Aval(0, Aval.MakeChars("⎕XL: CreateWorkbook failed: Workbook " + wbPath + " already exists."));
			}
			else
			{
				SetSsgLicense();
				var wbSet = Factory.GetWorkbookSet();
				wbSet.GetLock();
				try
				{
					var wBook = Factory.GetWorkbook();
					wBook = wbSet.Workbooks.Add();
					// The format comes from the extension through SaveWorkbook, so "out.xlsm" is
					// written macro-enabled and "out.xls" as Excel8.
					var saveRet = SaveWorkbook(wbPath, wBook);
					if (saveRet.isError)
						ret = new Aval(0, Aval.MakeChars(saveRet.errorMessage));
					else
						ret = new Aval(1, Aval.MakeChars(""));
				}
				catch (Exception ex)
				{
					ret = new Aval(0, Aval.MakeChars("⎕XL: CreateWorkbook failed: " + ex.Message));
				}
				finally
				{
					wbSet.ReleaseLock();
				}
			}
			ret.IpDemote();
			return ret;
		}

		public Aval SaveWorksheetAsCsv(string srcWbPath, string srcWsName, string tgtCsvPath, bool overWrite, string decimalSeparator, string fieldSeparator) {

			var ret = new Aval(1, Aval.MakeChars(""));
			SetSsgLicense();
			var wbSet = Factory.GetWorkbookSet();
			wbSet.GetLock();
			try
			{

				// The target check runs before the source check, so a clash is reported even when
				// the source workbook is missing.
				if (File.Exists(tgtCsvPath) && !overWrite) 
					ret=new Aval(0, Aval.MakeChars("⎕XL: SaveWorksheetAsCsv failed: Target csv file exists and overwite not permitted: " + tgtCsvPath + " "));

				else if (!File.Exists(srcWbPath))
					ret = new Aval(0, Aval.MakeChars("⎕XL: SaveWorksheetAsCsv failed: Cannot access workbook: " + srcWbPath));
				else
				{
					var wbOpened = wbSet.Workbooks.Open(srcWbPath);
					IWorksheet wsSource = null;
					var shs = wbOpened.Worksheets;
					for (var i = 0; i < shs.Count; i++)
					{
						if (shs[i].Name.ToUpper() == srcWsName.ToUpper())
						{
							wsSource = shs[i];
							break;
						}
					}
					if (wsSource is null)
						ret = new Aval(0, Aval.MakeChars("⎕XL: SaveWorksheetAsCsv failed: Cannot access source worksheet " + srcWsName));
					else
					{
						// The old target is deleted only after the source sheet is found, so a
						// failed lookup leaves it in place.
						if (File.Exists(tgtCsvPath)) File.Delete(tgtCsvPath);
						// A separate new workbook receives the copy in its sheet named "Sheet1";
						// the source workbook itself is not changed.
						IWorkbook wbTarget = Factory.GetWorkbook();
						IWorksheet wsTarget = wbTarget.Worksheets["Sheet1"];

						var wsSourceUsed = wsSource.UsedRange;
						// Values land at the same coordinates as in the source. For a used range
						// at C3 (Row 2, Column 2, 4 rows, 3 columns), the target block is rows 2
						// to 5 and columns 2 to 4, so the CSV keeps two empty leading rows and
						// columns.
						wsTarget.Cells[wsSourceUsed.Row, wsSourceUsed.Column, wsSourceUsed.Row+wsSourceUsed.RowCount-1, wsSourceUsed.Column+wsSourceUsed.ColumnCount-1].Value = wsSourceUsed.Value;

						var crs = wsSource.Cells;
						string dt;
						// The date loop runs over the used range where it sits, as the copy does.
						for (var r = wsSourceUsed.Row; r < wsSourceUsed.Row + wsSourceUsed.RowCount; r++)
						{
							for (var c = wsSourceUsed.Column; c < wsSourceUsed.Column + wsSourceUsed.ColumnCount; c++)
							{
								var cr = crs[r, c];
								// Only numbers whose format type is date, time or date-time are
								// rewritten; all other copied values stay as they are.
								if(cr.ValueType == SpreadsheetGear.ValueType.Number)
								{
									switch (cr.NumberFormatType)
									{
										case NumberFormatType.Date:
											// The serial is turned back into a DateTime in the
											// target workbook's date system and written as text,
											// such as yyyy-MM-dd for a date, so the CSV holds
											// readable text instead of a serial number.
											var cl = wbTarget.NumberToDateTime((double)cr.Value);
											dt = cl.ToString("yyyy-MM-dd");
											wsTarget.Cells[r, c].NumberFormat = "@";
											wsTarget.Cells[r, c].Value = dt;
											break;
										case NumberFormatType.Time:
											cl = wbTarget.NumberToDateTime((double)cr.Value);
											dt = cl.ToString("HH:mm:ss");
											wsTarget.Cells[r, c].NumberFormat = "@";
											wsTarget.Cells[r, c].Value = dt;
											break;
										case NumberFormatType.DateTime:
											cl = wbTarget.NumberToDateTime((double)cr.Value);
											dt = cl.ToString("yyyy-MM-dd HH:mm:ss");
											wsTarget.Cells[r, c].NumberFormat = "@";
											wsTarget.Cells[r, c].Value = dt;
											break;
									}
								}


							}
						}
						wbTarget.SaveAs(tgtCsvPath, FileFormat.CSV);
						// The regex pass runs only when either separator differs from the default
						// "." and ",".
						if (!decimalSeparator.Equals(".") || !fieldSeparator.Equals(","))
						{
							var fileContents = File.ReadAllText(tgtCsvPath);
							// Only the field separators between fields become fieldSeparator, and
							// "." becomes decimalSeparator only in an unquoted number, so text keeps
							// its "," and "."; a text holding fieldSeparator is quoted.
							fileContents = Regex.Replace(fileContents, "\"(?:[^\"]|\"\")*\"|,|[^,\"\r\n]+", m =>
								m.Value == "," ? fieldSeparator
								: m.Value[0] == '"' ? m.Value
								: double.TryParse(m.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _) ? m.Value.Replace(".", decimalSeparator)
								: m.Value.Contains(fieldSeparator) ? "\"" + m.Value + "\"" : m.Value);
							File.WriteAllText(tgtCsvPath, fileContents);
						}

						// Success leaves through here with ret still holding its initial 1 and
						// empty message.
						return ret;
					}
				}
			}
			catch (Exception ex)
			{
				ret = new Aval(0, Aval.MakeChars("⎕XL: SaveWorksheetAsCsv failed: " + ex.Message));
			}
			finally
			{
				wbSet.ReleaseLock();
			}
			ret.IpDemote();
			return ret;
		}

		public Aval SortSelectedRange(string wbPath, string wsName, string rangeInfo, bool sortIsCaseSensitive, Object[,] sortLevelsInfo)
		{
			var ret = new Aval(1, Aval.MakeChars(""));
			SetSsgLicense();
			var wbSet = Factory.GetWorkbookSet();
			wbSet.GetLock();
			IWorksheet wsForSort = null;
			try
			{
				// Each row of sortLevelsInfo is one sort level: column 0 holds a column letter
				// name and column 1 an order word. Zero rows fail before any workbook is opened.
				if (sortLevelsInfo.GetLength(0) == 0)
					ret = new Aval(0, Aval.MakeChars("⎕XL: SortSelectedRange failed: No sortLevelsInfo provided"));
				else
				{
					var wbOpened = Factory.GetWorkbook();
					if (!File.Exists(wbPath))
						ret = new Aval(0, Aval.MakeChars("⎕XL: SortSelectedRange failed: Cannot access workbook " + wbPath));
					else
					{
						wbOpened = wbSet.Workbooks.Open(wbPath);
						IWorksheet wsSource = null;
						var shs = wbOpened.Worksheets;
						for (var i = 0; i < shs.Count; i++)
						{
							if (shs[i].Name.ToUpper() == wsName.ToUpper())
							{
								wsSource = shs[i];
								break;
							}
						}
						if (wsSource is null)
							ret = new Aval(0, Aval.MakeChars("⎕XL: SortSelectedRange failed: Cannot access worksheet " + wsName));
						else
						{
							// rangeInfo is an A1 reference on the found sheet; a malformed one
							// throws into the catch.
							IRange wsSortRange = wsSource.Range[rangeInfo];

							// The sheet named "tempSortWorksheet" is deleted again before the
							// save, so it does not reach the file.
							wsForSort = wbOpened.Worksheets.Add();
							wsForSort.Name = "tempSortWorksheet";
							// valRange and wsSortRange point to the same range, so the sort works
							// on the selection itself.
							var valRange = wsSortRange;
							valRange.Value = wsSortRange.Value;

							var wsLevels = new List<SpreadsheetGear.SortKey>();
							for (int i = 0; i < sortLevelsInfo.GetLength(0); i++)
							{
								// GetColNoFromColName gives a one-based number, for example 4 for
								// "D". After the decrement it is zero-based 3; with a selection of
								// C5:E10 (Column 2, 3 columns) the accepted span is 2 to 4, and
								// the key index is 3 - 2 = 1, the selection's second column.
								var colName = sortLevelsInfo[i, 0].ToString();
								var gotColNo = GetColNoFromColName(wsSource, ref colName, out var colNo);
								if (!gotColNo)
									throw new DomainError("⎕XL: SortSelectedRange failed: Column Name " + colName + " not recognized");
								colNo--;
								if (colNo < wsSortRange.Column || colNo > (wsSortRange.Column + wsSortRange.ColumnCount - 1))
								{
									throw new DomainError("Column Name " + colName + " is not in the current selection");
								}
								colNo -= valRange.Column;
								// Only the first letter counts: text starting with "A" or "a"
								// sorts ascending, anything else descending, and an empty text
								// makes Substring throw into the catch.
								var sortOrder = sortLevelsInfo[i, 1].ToString().Substring(0, 1).Equals("A", StringComparison.InvariantCultureIgnoreCase) ? SpreadsheetGear.SortOrder.Ascending : SpreadsheetGear.SortOrder.Descending;
								var wsLevel = new SortKey(colNo, sortOrder, SpreadsheetGear.SortDataOption.TextAsNumbers);
								wsLevels.Add(wsLevel);
							}

							var sortLevels = wsLevels.ToArray();
							// Rows are reordered with the keys applied in the order they appear in
							// sortLevelsInfo, and case sensitivity comes from the caller.
							valRange.Sort(SortOrientation.Rows, sortIsCaseSensitive, sortLevels);
							wsSortRange.Value = valRange.Value;
							wsForSort.Delete();
							var saveRet = SaveWorkbook(wbPath, wbOpened);
							if (saveRet.isError)
								ret = new Aval(0, Aval.MakeChars(saveRet.errorMessage));
							else
								ret = new Aval(1, Aval.MakeChars(""));

						}
					}
				}
			}
			catch (Exception ex)
			{
				ret = new Aval(0, Aval.MakeChars("⎕XL: SortSelectedRange failed: " + ex.Message));
			}
			finally
			{
				wbSet.ReleaseLock();
			}
			ret.IpDemote();
			return ret;

		}

		public Aval FromAPL(string wbPath, string wsName, int[] inclRows, int[] inclCols, Core.Interfaces.XLDateTimeOpts xlDateTimeOpt, Aval sourceAplValues)
		{
			Aval ret = null;
			SetSsgLicense();
			var wbSet = Factory.GetWorkbookSet();
			wbSet.GetLock();

			try
			{
				var wBook = Factory.GetWorkbook();

				// A missing file yields a new workbook that is saved to wbPath at the end; an
				// existing one is opened and then overwritten in place.
				if (!File.Exists(wbPath))
					wBook = wbSet.Workbooks.Add();
				else
					wBook = wbSet.Workbooks.Open(wbPath);

				IWorksheet targetWsh = null;
				var shs = wBook.Worksheets;
				for (var i = 0; i < shs.Count; i++)
				{
					if (shs[i].Name.ToUpper() == wsName.ToUpper())
					{
						targetWsh = shs[i];
						break;
					}
				}
				if (targetWsh is null)
				{ // create the sheet
					wBook.Worksheets.Add();
					targetWsh = wBook.Worksheets[wBook.Worksheets.Count - 1];
					targetWsh.Name = wsName;
				}


				// The indices used with rng below are zero-based sheet row and column numbers,
				// taken from inclRows and inclCols as given.
				IRange rng = targetWsh.Cells; // use range object for speed

				var posTrack = -1;
				// Source items are consumed in row-major order: with inclRows {0,1} and inclCols
				// {2,3}, item 0 goes to (0,2), item 1 to (0,3), item 2 to (1,2) and item 3 to
				// (1,3).
				foreach (var r in inclRows)
				{
					foreach (var c in inclCols)
					{
						posTrack++;
						var curCell = sourceAplValues.Pick(posTrack);

						if (xlDateTimeOpt==Core.Interfaces.XLDateTimeOpts.APLDATETIME) // Is date/time value
						{
							// With APLDATETIME, an integer vector of length 3 to 7 is read as year,
							// month, day, hour, minute, second, millisecond. Any other shape falls
							// through to the ordinary type handling below.
							if ((curCell.IsNum()) && (curCell.Rank == 1) && (curCell.Shape[0] <= 7) && (curCell.Shape[0] > 2) && (curCell.Type == DT.Int))
							{
								// This starting value is always replaced, because the guard above
								// limits Shape[0] to 3 through 7. Invalid parts, such as month 13,
								// make the DateTime constructor throw into the catch.
								var aplDT = DateTime.Now;
								switch (curCell.Shape[0])
								{
									case 3:
										aplDT = new DateTime(curCell.PickInt(0), curCell.PickInt(1), curCell.PickInt(2));
										break;
									case 4:
										aplDT = new DateTime(curCell.PickInt(0), curCell.PickInt(1), curCell.PickInt(2), curCell.PickInt(3), 0, 0, 0);
										break;
									case 5:
										aplDT = new DateTime(curCell.PickInt(0), curCell.PickInt(1), curCell.PickInt(2), curCell.PickInt(3), curCell.PickInt(4), 0, 0);
										break;
									case 6:
										aplDT = new DateTime(curCell.PickInt(0), curCell.PickInt(1), curCell.PickInt(2), curCell.PickInt(3), curCell.PickInt(4), curCell.PickInt(5), 0);
										break;
									case 7:
										aplDT = new DateTime(curCell.PickInt(0), curCell.PickInt(1), curCell.PickInt(2), curCell.PickInt(3), curCell.PickInt(4), curCell.PickInt(5), curCell.PickInt(6));
										break;
								}
								// The DateTime is stored as a serial number in the workbook's date
								// system; no number format is set here.
								rng[r, c].Value = wBook.DateTimeToNumber(aplDT);
								continue;
							}
						}

						// This return and the RANK and DOMAIN returns below skip SaveWorkbook, so
						// cells already written in the loop never reach the file.
						if (curCell.IsNested) return new Aval(0, Aval.MakeChars("⎕XL: FromAPL failed: DOMAIN ERROR: Individual source APL values cannot be nested."));

						switch (curCell.Type)
						{
							case DT.Bool:
							case DT.Int:
							case DT.Double:
								// Numbers must be scalars; Bool and Int values are stored as
								// doubles.
								if (curCell.Rank > 0) return new Aval(0, Aval.MakeChars("⎕XL: FromAPL failed: RANK ERROR"));
								rng[r, c].Value = curCell.GetDouble();
								break;
							case DT.Char:
							case DT.Zc:
							case DT.Ucs:
								// A character scalar or vector becomes one cell string; a
								// character matrix is rejected.
								if (curCell.Rank > 1) return new Aval(0, Aval.MakeChars("⎕XL: FromAPL failed: RANK ERROR"));
								var useString = curCell.GetString();
								// Text holding any of the control characters in CheckCellWrap,
								// such as tab or line feed, gets text wrap switched on.
								if (CheckCellWrap(useString))
								{
									rng[r, c].Style.WrapText = true;
								}
								rng[r, c].Value = useString;
								break;
							case DT.String:
								// A DT.String item must be a scalar, and its text is read through
								// PickString(0).
								if (curCell.Rank > 0) return new Aval(0, Aval.MakeChars("⎕XL: FromAPL failed: RANK ERROR"));
								var useStringBox = curCell.PickString(0);
								if (CheckCellWrap(useStringBox))
								{
									rng[r, c].Style.WrapText = true;
								}
								rng[r, c].Value = useStringBox;
								break;
							default:                             // Unsupported data type
								return new Aval(0, Aval.MakeChars("⎕XL: FromAPL failed: DOMAIN ERROR: Unsported data type in sourceAplValues."));
						}
					} // for each column
				} // for each row


				// Save workbook
				var saveRet = SaveWorkbook(wbPath, wBook);
				if (saveRet.isError)
					ret = new Aval(0, Aval.MakeChars(saveRet.errorMessage));
				else
					ret = new Aval(1, Aval.MakeChars(""));

			}
			catch (Exception ex)
			{
				ret = new Aval(0, Aval.MakeChars("⎕XL: FromAPL failed: " + ex.Message));
			}
			finally
			{
				wbSet.ReleaseLock();
			}
			ret.IpDemote();
			return ret;
		}

		public Aval FromAPLToRange(string wbPath, string wsName, string range, Core.Interfaces.XLDateTimeOpts xlDateTimeOpt, Aval sourceAplValues) 
		{
			Aval ret = null;
			// On success the four out values are zero-based corners, in the order they appear in
			// the address.
			if (!ConvertReferenceStyleA1ToR1C1(range, out var rowN0, out var colN0, out var destRowN1, out var destColN1)) {
				ret = new Aval(new Aval(false), Aval.MakeChars($"⎕XL: ToAPLfromRange failed: Check address: {range}"));
			}
			else
			{

				var minrow = Math.Min(rowN0, destRowN1);
				var mincol = Math.Min(colN0, destColN1);
				var maxrow = Math.Max(rowN0, destRowN1);
				var maxcol = Math.Max(colN0, destColN1);
				var iRows = Enumerable.Range(minrow, 1 + maxrow - minrow);
				// Reversal makes the walk run from the first corner toward the second. For
				// "B2:A1", rowN0 is 1 and destRowN1 is 0, so rows go 1 then 0; for "A1:B2", they
				// go 0 then 1. A single row reverses a one-item list, which changes nothing.
				if (destRowN1 == minrow) iRows = Enumerable.Reverse(iRows);
				var iCols = Enumerable.Range(mincol, 1 + maxcol - mincol);
				if (destColN1 == mincol) iCols = Enumerable.Reverse(iCols);
				ret = FromAPL(wbPath, wsName, iRows.ToArray(), iCols.ToArray(), xlDateTimeOpt, sourceAplValues);
			}

			return ret;
		}

		public Aval NumberFormatRanges(string wbPath, string wsName, List<string> ranges, List<string> formats)
		{
			Aval ret = null;
			SetSsgLicense();
			var wbSet = Factory.GetWorkbookSet();
			wbSet.GetLock();
			try
			{
				var ext = Path.GetExtension(wbPath).ToUpper();
				IWorkbook wBook = Factory.GetWorkbook();

				if (!File.Exists(wbPath))
				{
					wBook = wbSet.Workbooks.Add();
					var saveFormat = FileFormat.OpenXMLWorkbook;
					if (ext.Equals(".XLS") || (ext.Equals(".XLSB")))
					{
						saveFormat = FileFormat.Excel8;
					}
					else if (ext.Equals(".XLSM"))
					{
						saveFormat = FileFormat.OpenXMLWorkbookMacroEnabled;
					}
					else if (ext == "CSV")
					{
						wBook.SaveAs(wbPath, FileFormat.CSV);
					}
					wBook.SaveAs(wbPath, saveFormat);
				}
				wBook = wbSet.Workbooks.Open(wbPath);
				IWorksheet targetWsh = null;
				var shs = wBook.Worksheets;
				for (var i = 0; i < shs.Count; i++)
				{
					if (shs[i].Name.ToUpper() == wsName.ToUpper())
					{
						targetWsh = shs[i];
						break;
					}
				}
				if (targetWsh is null)
				{ // create the sheet
					wBook.Worksheets.Add();
					targetWsh = wBook.Worksheets[wBook.Worksheets.Count - 1];
					targetWsh.Name = wsName;
				}

				for (int i = 0; i < ranges.Count; i++)
				{
					// ranges and formats are paired by index. A shorter formats list throws into
					// the catch and nothing is saved, while extra formats are ignored.
					targetWsh.Cells[ranges[i]].NumberFormat = formats[i];

				}



				// Save workbook
				var saveRet = SaveWorkbook(wbPath, wBook);
				if (saveRet.isError)
					ret = new Aval(0, Aval.MakeChars(saveRet.errorMessage));
				else
					ret = new Aval(1, Aval.MakeChars(""));
			}
			catch (Exception ex)
			{
				ret = new Aval(0, Aval.MakeChars("⎕XL: NumberFormatRanges failed: " + ex.Message));
			}
			finally
			{
				wbSet.ReleaseLock();
			}
			ret.IpDemote();
			return ret;
		}

		/// <summary>
		/// Returns true as soon as s contains one of the listed control characters; FromAPL uses
		/// this to switch text wrap on for that cell.
		/// </summary>
		private bool CheckCellWrap(string s)
		{
			var checkCharacters = new List<char>() { //Wrap text rule
			(char)0x0007, //Bell
			(char)0x0008, //Back space
			(char)0x007f, //Delete
			(char)0x001b, //Escape
			(char)0x000c, // Form feed
			(char)0x0009, // Horizontal tab
			(char)0x000a, // Line feed (or new line)
			(char)0x000d, // Carriage return
			(char)0x0000, // Null			
		};
			for (int i = 0; i < checkCharacters.Count; i++)
			{
				if (s.Contains(checkCharacters[i]))
				{
					return true;
				}
			}
			return false;
		}

		public Aval GetA1AddrFromAbsR1C1Addr(int r1, int c1, int io, string wbFmtText)
		{
			Aval ret = null;
			SetSsgLicense();
			var wbSet = Factory.GetWorkbookSet();
			wbSet.GetLock();
			try
			{
				// io shifts the caller's origin to zero-based. For example, r1 = 2 and c1 = 3 with
				// io = 1 become 1 and 2, which formats as "$C$2".
				r1 -= io;
				c1 -= io;
				// Validation throws on an unknown format or an out-of-grid index, and the catch
				// turns that into a false result.
				ValidateWorkFmtRowAndCol(r1, c1, wbFmtText);
				// A scratch workbook is used only to format the address; nothing is opened or
				// saved.
				var wb = Factory.GetWorkbook();
				var ws = wb.Worksheets[0];
				var wsCells = ws.Cells[r1, c1];
				var a1CellAddr = wsCells.GetAddress(true, true, ReferenceStyle.A1, false, wsCells);
				ret = new Aval(new Aval(true), new(a1CellAddr.ToString()));
			}
			catch (Exception ex)
			{
				ret = new Aval(new Aval(false), Aval.MakeChars("⎕XL: GetA1AddrFromAbsR1C1Addr failed: " + ex.Message));
			}
			finally
			{
				wbSet.ReleaseLock();
			}

			return ret;
		}

		public Aval GetA1ColNameFromColNum(int colNum, int io, string wbFmtText)
		{
			Aval ret = null;
			SetSsgLicense();
			var wbSet = Factory.GetWorkbookSet();
			wbSet.GetLock();
			try
			{
				var wSheet = Factory.GetWorkbook().Worksheets[0];
				colNum -= io;
				// Row 1 is a fixed row inside every grid, so only the column is really tested.
				ValidateWorkFmtRowAndCol(1, colNum, wbFmtText);
				var wsRng = wSheet.Cells[1, colNum];
				// The absolute address at row index 1 looks like "$C$2"; splitting on '$' gives
				// "", "C" and "2", so element 1 holds the column letters.
				var colName = wsRng.GetAddress(true, true, ReferenceStyle.A1, false, wsRng).ToString().Split('$');
				ret = new Aval(new Aval(true), new(colName[1]));
			}
			catch (Exception ex)
			{
				ret = new Aval(new Aval(false), Aval.MakeChars("⎕XL: GetA1ColNameFromColNum failed: " + ex.Message));
			}
			finally
			{
				wbSet.ReleaseLock();
			}

			return ret;
		}

		public Aval GetR1C1AddrFromA1Addr(string a1Addr, int io, string wbFmtText)
		{
			Aval ret = null;
			var fromRow = io;
			var fromCol = io;
			var toRow = io;
			var toCol = io;

			// The out arguments replace the io starting values on every path.
			if (!ConvertReferenceStyleA1ToR1C1(a1Addr, out fromRow, out fromCol, out toRow, out toCol))
			{
				ret = new Aval(new Aval(false), Aval.MakeChars("⎕XL: GetR1C1AddrFromAbsA1Addr failed: Check address: "+a1Addr));
			}
			else
			{
				// The zero-based corners plus io: "B3:D5" with io = 1 gives 3 2 5 4.
				ret = new Aval(new Aval(true), new(new int[] { fromRow + io, fromCol + io, toRow + io, toCol + io }));
			}
			//validate

			ret.IpDemote();

			// These checks run after ret is built and outside any try, so an unknown format text
			// or an index beyond the Excel8 grid raises an exception to the caller instead of a
			// false result.
			ValidateWorkFmtRowAndCol(fromRow, fromCol, wbFmtText);
			ValidateWorkFmtRowAndCol(toRow, toCol, wbFmtText);

			return ret;
		}

		public Aval GetUsedRange(string wbPath, string wsName, int io, bool ignoreEmptyCells = false)
		{
			SetSsgLicense();
			Aval ret = null;



			var wbSet = Factory.GetWorkbookSet();
			wbSet.GetLock();
			try
			{
				var wBook = Factory.GetWorkbook();


				if (!File.Exists(wbPath))
				{
					ret = new Aval(new Aval(false), Aval.MakeChars("⎕XL: GetUsedRange failed: Cannot access workbook: " + wbPath + "."));
				}
				else
				{
					wBook = wbSet.Workbooks.Open(wbPath);
					IWorksheet targetWsh = null;
					var shs = wBook.Worksheets;
					for (var i = 0; i < shs.Count; i++)
					{
						if (shs[i].Name.ToUpper() == wsName.ToUpper())
						{
							targetWsh = shs[i];
							break;
						}
					}
					if (targetWsh is null)
						ret = new Aval(new Aval(false), Aval.MakeChars("⎕XL: GetUsedRange failed: Worksheet with name " + wsName + " not found."));
					else
					{
						var used = targetWsh.UsedRange;

						if (ignoreEmptyCells) {
							// Searching backward for "*" from the first cell wraps round to the
							// last cell with content: by rows this gives the last used row, by
							// columns the last used column, both zero-based. When nothing is
							// found, 0 is used.
							var usedFromTop = used.Find("*", used[0, 0], FindLookIn.Formulas, LookAt.Part, SearchOrder.ByRows, SearchDirection.Previous, false)?.Row ?? 0;
							var usedFromCol = used.Find("*", used[0, 0], FindLookIn.Formulas, LookAt.Part, SearchOrder.ByColumns, SearchDirection.Previous, false)?.Column ?? 0;
							// The top-left corner stays that of UsedRange; only the bottom-right
							// corner is pulled in to the last content found.
							used = targetWsh.Cells[targetWsh.UsedRange.Row, targetWsh.UsedRange.Column, usedFromTop, usedFromCol];
						}
						

						// The address is absolute A1 text such as "$B$2:$D$7"; with io = 0, the
						// conversion below yields 1 1 6 3.
						var usedAddr0 = used.Address.ToString();
						int fromRow = io;
						int fromCol = io;
						int toRow = io;
						int toCol = io;

						if (!ConvertReferenceStyleA1ToR1C1(usedAddr0, out fromRow, out fromCol, out toRow, out toCol))
						{
							ret = new Aval(new Aval(false), Aval.MakeChars("⎕XL: GetUsedRange failed: " + usedAddr0));
						}
						else
						{
							ret = new Aval(new Aval(true), new(new int[] { fromRow + io, fromCol + io, toRow + io, toCol + io }));
						}
					}
				}
				ret.IpDemote();
				return ret;
			}
			catch (Exception ex)
			{
				return new Aval(new Aval(false), Aval.MakeChars("⎕XL: GetUsedRange failed: " + ex.Message));
			}
			finally
			{
				wbSet.ReleaseLock();
			}
		}

		public Aval GetWorksheetNames(string wbPath)
		{
			Aval ret = null;
			SetSsgLicense();
			var wbSet = Factory.GetWorkbookSet();
			wbSet.GetLock();
			try
			{
				var wBook = Factory.GetWorkbook();
				if (!File.Exists(wbPath))
				{
					ret = new Aval(new Aval(false), Aval.MakeChars("⎕XL: GetWorksheetNames failed: Cannot access workbook " + wbPath));

				}
				else
				{
					wBook = wbSet.Workbooks.Open(wbPath);
					var shs = wBook.Worksheets;
					List<string> rngAddrs = new List<string>();
					for (var i = 0; i < shs.Count; i++)
					{
						// Names are returned in the workbook's sheet order, with their original
						// case.
						rngAddrs.Add(shs[i].Name);
					}
					ret = new Aval(new Aval(true), new(rngAddrs));
				}
				ret.IpDemote();
				return ret;
			}
			catch (Exception ex)
			{
				return new Aval(new Aval(false), Aval.MakeChars("⎕XL: GetWorksheetNames failed: " + ex.Message));
			}
			finally
			{
				wbSet.ReleaseLock();
			}
		}

		public Aval RenameWorksheet(string wbPath, string srcWsName, string tgtWsName)
		{
			SetSsgLicense();
			Aval ret = null;
			var wbSet = Factory.GetWorkbookSet();
			wbSet.GetLock();
			try
			{
				var wBook = Factory.GetWorkbook();
				if (!File.Exists(wbPath))
				{
					ret = new Aval(new Aval(false), Aval.MakeChars("⎕XL: RenameWorksheet failed: Cannot access workbook " + wbPath));
				}
				else
				{
					wBook = wbSet.Workbooks.Open(wbPath);
					var wsCols = wBook.Worksheets;
					var wsNames = new List<string>();
					for (var i = 0; i < wsCols.Count; i++)
					{
						wsNames.Add(wsCols[i].Name);
					}
					// Matching here uses List.Contains, which is exact and case-sensitive, unlike
					// the case-insensitive lookups elsewhere in this class. So "sheet1" does not
					// find "Sheet1", and a target differing only in case passes the duplicate
					// check.
					if (!wsNames.Contains(srcWsName))
					{
						ret = new Aval(new Aval(false), Aval.MakeChars("⎕XL: RenameWorksheet failed: Cannot access worksheet "+srcWsName));
					}
					else if (wsNames.Contains(tgtWsName))
					{
						ret = new Aval(new Aval(false), Aval.MakeChars("⎕XL: RenameWorksheet failed: " + tgtWsName + " already exists"));
					}
					else
					{
						wBook.Worksheets[srcWsName].Name = tgtWsName;
						var saveRet = SaveWorkbook(wbPath, wBook);
						if (saveRet.isError)
							ret = new Aval(0, Aval.MakeChars(saveRet.errorMessage));
						else
							ret = new Aval(1, Aval.MakeChars(""));

					}
				}
				ret.IpDemote();
				return ret;
			}
			catch (Exception ex)
			{
				return new Aval(new Aval(false), Aval.MakeChars("⎕XL: RenameWorksheet failed: " + ex.Message));
			}
			finally
			{
				wbSet.ReleaseLock();
			}

		}

		public Aval GetWorksheetCount(string wbPath)
		{
			SetSsgLicense();
			Aval ret = null;
			var wbSet = Factory.GetWorkbookSet();
			wbSet.GetLock();
			try
			{
				var wBook = Factory.GetWorkbook();
				if (!File.Exists(wbPath))
				{
					ret = new Aval(new Aval(false), Aval.MakeChars("⎕XL: GetWorksheetCount failed: Cannot access workbook " + wbPath));
				}
				else
				{
					var wbOpen = wbSet.Workbooks.Open(wbPath);
					var wbCount = wbOpen.Worksheets.Count;
					// On success the pair holds true and the number of worksheets.
					ret = new Aval(new Aval(true), new(wbCount));
				}
				ret.IpDemote();
				return ret;
			}
			catch (Exception ex)
			{
				return new Aval(new Aval(false), Aval.MakeChars("⎕XL: GetWorksheetNames failed: " + ex.Message));
			}
			finally
			{
				wbSet.ReleaseLock();
			}
		}

		public Aval ToAPLFromCsv(string wbPath, int[] inclRows, int[] inclCols, Core.Interfaces.XLTextOpts textOpt, Core.Interfaces.XLDateTimeOpts xlDateTimeOpt, Aval xlEmptyCellValue, Aval xlCellErrorAplValue, string decimalSeparator, string fieldSeparator)
		{
			Aval ret = null;

			SetSsgLicense();
			var wbSet = Factory.GetWorkbookSet();
			wbSet.GetLock();
			try
			{
				// The file is decoded as UTF-8, and the rewritten text is encoded back with the
				// same encoder before it is opened.
				Encoding enc=new UTF8Encoding();
				var fileContents = File.ReadAllText(wbPath, enc);
				// Only the field separators between fields become ",", and decimalSeparator becomes
				// "." only in a number, quoted or not, so quoted text is kept as it is; an unquoted
				// text holding "," is quoted.
				var fldSep = Regex.Escape(fieldSeparator);
				fileContents = Regex.Replace(fileContents, $"\"(?:[^\"]|\"\")*\"|{fldSep}|(?:(?!{fldSep})[^\"\r\n])+", m =>
					m.Value == fieldSeparator ? ","
					: double.TryParse(m.Value.Trim('"').Replace(decimalSeparator, "."), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _) ? m.Value.Replace(decimalSeparator, ".")
					: m.Value[0] == '"' ? m.Value
					: m.Value.Contains(',') ? "\"" + m.Value + "\"" : m.Value);
				// The workbook is built from the rewritten bytes in memory; the file on disk is
				// not changed.
				var wBook = wbSet.Workbooks.OpenFromMemory(enc.GetBytes(fileContents));
				var rngs = wBook.Worksheets["Sheet1"].Cells;

				// The result matrix has one item for each row-column pair, filled row-major
				// through posTrack, in the same order FromAPL uses to consume its input.
				ret = new Aval(DT.Aval, inclRows.Length, inclCols.Length);
				var posTrack = -1;
				foreach (var i in inclRows)
				{
					foreach (var j in inclCols)
					{
						posTrack++;
						var curCell = rngs[i, j];
						switch (curCell.ValueType)
						{
							case SpreadsheetGear.ValueType.Empty:
								// The caller's fill values are stored unchanged for empty and
								// error cells.
								ret.AvalValues[posTrack] = xlEmptyCellValue;
								break;
							case SpreadsheetGear.ValueType.Error:
								ret.AvalValues[posTrack] = xlCellErrorAplValue;
								break;
							case SpreadsheetGear.ValueType.Logical:
								ret.AvalValues[posTrack] = Aval.Const((bool)rngs[i, j].Value);
								break;
							case SpreadsheetGear.ValueType.Number:
								SpreadsheetGear.IRange thisRng = rngs[i, j];
								if (xlDateTimeOpt == Core.Interfaces.XLDateTimeOpts.APLDATETIME)
								{
									// With APLDATETIME, a number formatted as a date, time or
									// date-time becomes a 7-item integer vector of year, month,
									// day, hour, minute, second and millisecond. This is the
									// layout FromAPL accepts when writing.
									if ((thisRng.NumberFormatType == NumberFormatType.DateTime) ||
										(thisRng.NumberFormatType == NumberFormatType.Date) ||
										(thisRng.NumberFormatType == NumberFormatType.Time))
									{
										var dt = wBook.NumberToDateTime((double)thisRng.Value);
										var aplDT = new Aval(DT.Int, new int[] { 7 });
										aplDT.UnPickInt(0, dt.Year);
										aplDT.UnPickInt(1, dt.Month);
										aplDT.UnPickInt(2, dt.Day);
										aplDT.UnPickInt(3, dt.Hour);
										aplDT.UnPickInt(4, dt.Minute);
										aplDT.UnPickInt(5, dt.Second);
										aplDT.UnPickInt(6, dt.Millisecond);
										ret.AvalValues[posTrack] = aplDT;
										break;
									}
								}
								ret.AvalValues[posTrack] = new Aval((double)thisRng.Value);
								break;
							case SpreadsheetGear.ValueType.Text:
								ret.AvalValues[posTrack] = ToAplConvertToXLTextOpt(textOpt, rngs[i, j].Text);
								break;
						}
					}
				}
				ret.IpDemote();
				// Success wraps the matrix as 1 paired with the matrix; every exception becomes 0
				// paired with a message.
				return new Aval(1, ret);
			}
			catch (Exception ex)
			{
				return new Aval(0, Aval.MakeChars("⎕XL: ToAPLFromCsv failed: " + ex.Message));
			}
			finally { wbSet.ReleaseLock(); }
		}

		public Aval ToAPL(string wbPath, string wsName, int[] inclRows, int[] inclCols, Core.Interfaces.XLTextOpts textOpt, Core.Interfaces.XLDateTimeOpts xlDateTimeOpt, Aval xlEmptyCellValue, Aval xlCellErrorAplValue)
		{
			Aval ret = null;

			SetSsgLicense();
			var wbSet = Factory.GetWorkbookSet();
			wbSet.GetLock();
			try
			{
				// There is no existence check here: a missing file makes Open throw, and the catch
				// reports the error.
				var wB = wbSet.Workbooks.Open(wbPath);
				IWorksheet wsUsed = null;
				var shs = wB.Worksheets;
				for (var i = 0; i < shs.Count; i++)
				{
					if (shs[i].Name.ToUpper() == wsName.ToUpper())
					{
						wsUsed = shs[i];
						break;
					}
				}
				if (wsUsed == null)
				{
					// A missing sheet gives a 1×2 value holding 0 and the message, built directly
					// rather than through the catch.
					ret = new Aval(DT.Aval, 1, 2);
					ret.UnPick(0, new Aval(0));
					ret.UnPick(1, Aval.MakeChars("⎕XL: ToAPL failed: Worksheet with name " + wsName + " not found."));
					return ret;
				}
				var rngs = wsUsed.Cells;
				ret = new Aval(DT.Aval, inclRows.Length, inclCols.Length);
				var posTrack = -1;
				foreach (var i in inclRows)
				{
					foreach (var j in inclCols)
					{
						posTrack++;
						// i and j are zero-based sheet indices, as ToAPLfromRange produces them.
						var curCell = rngs[i, j];
						switch (curCell.ValueType)
						{
							case SpreadsheetGear.ValueType.Empty:
								ret.AvalValues[posTrack] = xlEmptyCellValue;
								break;
							case SpreadsheetGear.ValueType.Error:
								ret.AvalValues[posTrack] = xlCellErrorAplValue;
								break;
							case SpreadsheetGear.ValueType.Logical:
								ret.AvalValues[posTrack] = Aval.Const((bool)rngs[i, j].Value);
								break;
							case SpreadsheetGear.ValueType.Number:
								SpreadsheetGear.IRange thisRng = rngs[i, j];
								if (xlDateTimeOpt == Core.Interfaces.XLDateTimeOpts.APLDATETIME)
								{
									if ((thisRng.NumberFormatType == NumberFormatType.DateTime) ||
										(thisRng.NumberFormatType == NumberFormatType.Date) ||
										(thisRng.NumberFormatType == NumberFormatType.Time))
									{
										var dt = wB.NumberToDateTime((double)thisRng.Value);
										var aplDT = new Aval(DT.Int, new int[] { 7 });
										aplDT.UnPickInt(0, dt.Year);
										aplDT.UnPickInt(1, dt.Month);
										aplDT.UnPickInt(2, dt.Day);
										aplDT.UnPickInt(3, dt.Hour);
										aplDT.UnPickInt(4, dt.Minute);
										aplDT.UnPickInt(5, dt.Second);
										aplDT.UnPickInt(6, dt.Millisecond);
										ret.AvalValues[posTrack] = aplDT;
										break;
									}
								}
								ret.AvalValues[posTrack] = new Aval((double)thisRng.Value);
								break;
							case SpreadsheetGear.ValueType.Text:
								// The cell's displayed Text is used, so a text cell comes back as
								// it is shown on the sheet.
								ret.AvalValues[posTrack] = ToAplConvertToXLTextOpt(textOpt, rngs[i, j].Text);
								break;
						}
					}
				}
				ret.IpDemote();

				return new Aval(1, ret);
			}
			catch (Exception ex)
			{
				return new Aval(0, Aval.MakeChars("⎕XL: ToAPL failed: " + ex.Message));
			}
			finally { wbSet.ReleaseLock(); }


		}

		public Aval ToAPLfromRange(string wbPath, string wsName, string range, Core.Interfaces.XLTextOpts textOpt, Core.Interfaces.XLDateTimeOpts xlDateTimeOpt, Aval xlEmptyCellValue, Aval xlCellErrorAplValue)
		{
			Aval ret = null;
			if (!ConvertReferenceStyleA1ToR1C1(range, out var rowN0, out var colN0, out var destRowN1, out var destColN1))
			{
				// A malformed address gives false paired with the message, and no workbook is
				// opened.
				ret = new Aval(new Aval(false), Aval.MakeChars($"⎕XL: ToAPLfromRange failed: Check address: {range}"));
			}
			else
			{
				var minrow = Math.Min(rowN0, destRowN1);
				var mincol = Math.Min(colN0, destColN1);
				var maxrow = Math.Max(rowN0, destRowN1);
				var maxcol = Math.Max(colN0, destColN1);
				var iRows = Enumerable.Range(minrow, 1 + maxrow - minrow);
				// Same corner-order rule as FromAPLToRange: "C3:A1" reads rows 2, 1, 0 and columns
				// 2, 1, 0, so the result comes back flipped both ways.
				if (destRowN1 == minrow) iRows = Enumerable.Reverse(iRows);
				var iCols = Enumerable.Range(mincol, 1 + maxcol - mincol);
				if (destColN1 == mincol) iCols = Enumerable.Reverse(iCols);
				return ToAPL(wbPath, wsName, iRows.ToArray(), iCols.ToArray(), textOpt, xlDateTimeOpt, xlEmptyCellValue, xlCellErrorAplValue);
			}
			return ret;
		}

		private void ValidateWorkFmtRowAndCol(int row, int col, string wbFmtText)
		{
			// The text is upper-cased before parsing, so "excel8" and "EXCEL8" both match; unknown
			// text leaves wbFrmt null.
			Enum.TryParse(typeof(Core.Interfaces.XLWookbookFmts), wbFmtText.ToUpper(), out var wbFrmt);

			if (wbFrmt is null)
			{
				throw new Exception($"Unrecognized Excel format: {wbFmtText}");
			}

			var wbFrmt1 = (Core.Interfaces.XLWookbookFmts)wbFrmt;
			// Row and column limits are only checked for the EXCEL8 value. The limits tested
			// are the 65536-row, 256-column grid. Other recognized formats are not checked.
			if (wbFrmt1 != Core.Interfaces.XLWookbookFmts.EXCEL8)
				return;
			// The limits are zero-based, so row 65535 and column 255 are the last valid ones.
			if ((row < 0) || (row > 65535))
				throw new Exception("Excel8/Excel97: Invalid row index");
			if ((col < 0) || (col > 255))
				throw new Exception("Excel8/Excel97: Invalid column index");
		}

		private Aval ToAplConvertToXLTextOpt(Core.Interfaces.XLTextOpts xlTextOpt, string s)
		{
			// APLSTRING gives a single string value; every other option gives a character vector.
			if (xlTextOpt == Core.Interfaces.XLTextOpts.APLSTRING)
				return new Aval((string)s);

			return Aval.MakeChars(s);
		}

		/// <summary>
		/// Turns A1 text into zero-based corners, keeping the order of the address: "$A$1:C4"
		/// splits into "A1" and "C4" and yields 0, 0, 3, 2, while a single cell repeats as both
		/// corners.
		/// </summary>
		private bool ConvertReferenceStyleA1ToR1C1(string a1Addr, out int rowN0, out int colN0, out int rowN1, out int colN1)
		{
			// The outs are set before parsing so every return path has them assigned; after a
			// failure on the second corner, the first corner already holds parsed values.
			rowN0 = 0;
			colN0 = 0;
			rowN1 = 0;
			colN1 = 0;
			try
			{
				var cAddr0 = "";
				var cAddr1 = "";
				// A null address throws inside SplitAddress, and the catch below turns that into
				// false.
				if (!SplitAddress(a1Addr, out cAddr0, out cAddr1)) return false;

				var dict0 = new Dictionary<string, int>();
				if (!ParseA1Notation(cAddr0, out dict0)) return false;
				rowN0 = dict0["row"] - 1;
				colN0 = dict0["col"] - 1;

				var dict1 = new Dictionary<string, int>();
				if (!ParseA1Notation(cAddr1, out dict1)) return false;
				rowN1 = dict1["row"] - 1;
				colN1 = dict1["col"] - 1;

				return true;
			}
			catch { return false; }
		}

		private bool GetR1C1Vals(string r1c1Addr, out int rowN0, out int colN0)
		{
			try
			{
				// "R2C3" becomes "R2R3", which splits on "R" into "", "2" and "3", giving row 2
				// and column 3 as written, not reduced by one. The brackets of "R[1]C[2]" are
				// dropped, giving 1 and 2; missing parts throw and yield false with zeros.
				r1c1Addr = r1c1Addr.Replace("[", "").Replace("]", "").Replace("C", "R");
				var r1c1 = r1c1Addr.Split("R");
				rowN0 = int.Parse(r1c1[1]);
				colN0 = int.Parse(r1c1[2]);
				return true;
			}
			catch
			{
				rowN0 = 0; colN0 = 0; return false;
			}
		}

		private bool SplitAddress(string a1Addr, out string Addr0, out string Addr1)
		{
			var retval = false;
			Addr0 = ""; Addr1 = "";

			// Dollar signs are removed so absolute and relative references parse alike; an address
			// with three or more parts, such as "A1:B2:C3", returns false.
			a1Addr = a1Addr.Replace("$", string.Empty);
			var adds = a1Addr.Split(':');
			switch (adds.Length)
			{
				case 1:
					Addr0 = adds[0];
					Addr1 = Addr0;
					retval = true;
					break;
				case 2:
					Addr0 = adds[0];
					Addr1 = adds[1];
					retval = true;
					break;
			}
			return retval;
		}

		private bool ParseA1Notation(string a1CellAddr, out Dictionary<string, int> rcDict)
		{
			rcDict = new Dictionary<string, int>();
			try
			{
				// The scan stops at the first character below 'A', so the digits end the letters.
				// An address with no letters gives column 0, which the caller turns into -1; an
				// empty string throws and returns false.
				int aIdx = 0;
				while (a1CellAddr[aIdx] >= 'A') ++aIdx;
				int sumVal = 0;
				for (int i = 0; i < aIdx; i++)
				{
					// Bijective base-26 column letters: "A" is 1, "Z" is 26, "AA" is 27. For
					// example "AB" is 26*1 + 2 = 28. Letters are upper-cased before the offset
					// from 'A' is taken, so "ab" gives 28 too.
					sumVal = 26 * sumVal + (char.ToUpperInvariant(a1CellAddr[i]) - 'A') + 1;
				}
				rcDict.Add("col", sumVal);
				// The row is everything after the letters, so "AB12" gives row 12; anything that
				// is not an integer makes int.Parse throw and returns false.
				rcDict.Add("row", int.Parse(a1CellAddr[aIdx..]));
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool GetColNoFromColName(IWorksheet wSheet, ref string colName, out int colN)
		{
			try
			{
				var firstColName= colName.ToUpperInvariant() + "1";
				// "d" becomes "D1", whose absolute R1C1 address is "R1C4"; everything up to and
				// including the first 'C' is removed, leaving "4", a one-based column number.
				// Invalid names throw and give false with 0, and colName is never changed.
				var gotNo= wSheet.Cells[firstColName].GetAddress(true, true, ReferenceStyle.R1C1, false, null);
				gotNo = gotNo.Remove(0, 1 + gotNo.IndexOf("C", StringComparison.InvariantCultureIgnoreCase));
				colN= int.Parse(gotNo);
				return true;
			}
			catch
			{
				colN = 0;
				return false;
			}
		}

		private (bool isError, string errorMessage) SaveWorkbook(string wbPath, IWorkbook wBook)
		{
			var ext = Path.GetExtension(wbPath).ToUpper();

			try
			{
				// ".XLS" and ".XLSB" are both written as Excel8, and any extension not listed,
				// none included, falls to the OpenXML workbook. Save errors come back as true with
				// the message instead of an exception, so callers can wrap them in their own
				// result.
				if (ext == ".XLS" || ext == ".XLSB")
					wBook.SaveAs(wbPath, FileFormat.Excel8);
				else if (ext == ".XLSM")
					wBook.SaveAs(wbPath, FileFormat.OpenXMLWorkbookMacroEnabled);
				else if (ext == ".CSV")
					wBook.SaveAs(wbPath, FileFormat.CSV);
				else
					wBook.SaveAs(wbPath, FileFormat.OpenXMLWorkbook);
				return (false, "");
			}
			catch (Exception ex)
			{
				return (true, ex.Message);
			}
		}
	}
}
