/*
 * Rewrites one reference span inside a larger formula text and pushes each result to an
 * ITextTarget. The span is tracked by its start offset and the length of the text after it, so it
 * can change size across replacements. Begin opens a session bound to a sheet source, and End
 * detaches and resets everything. An override source can stand in for the primary one while a
 * session is open. The worksheet and workbook set used for formatting come from whichever source
 * is active, so formatting calls need an open session.
 */
using System.Runtime.CompilerServices;
using SpreadsheetGear;

internal class RangeReferenceEditor
{
	internal interface ITextTarget
	{
		void SetText(string text, int selectionStart, int selectionLength);
	}

	internal interface ISheetSource
	{
		void Attach(RangeReferenceEditor editor);

		void Detach();

		[SpecialName]
		IWorksheet GetWorksheet();
	}

	private ITextTarget textTarget;

	private ISheetSource primarySource;

	private ISheetSource overrideSource;

	private string text;

	private int referenceStart;

	/// <summary>
	/// Storing the suffix length instead of the span length keeps the span correct after
	/// replacements. For "=SUM(A1)+1" with start 5 and length 2, the suffix is 10-2-5=3; after A1
	/// becomes B2:C3, the span length is 13-3-5=5.
	/// </summary>
	private int suffixLength;

	private bool absoluteRow;

	private bool absoluteColumn;

	private bool includeSheetName;

	private bool requireSheetName;

	private bool selectInserted;

	internal RangeReferenceEditor(ITextTarget target)
	{
		textTarget = target;
	}

	[SpecialName]
	internal bool IncludesSheetName()
	{
		// When a sheet name is required, it is always included, whatever includeSheetName holds.
		if (!requireSheetName)
		{
			return includeSheetName;
		}
		return true;
	}

	[SpecialName]
	internal void SetIncludeSheetName(bool value)
	{
		includeSheetName = value;
	}

	[SpecialName]
	internal bool RequiresSheetName()
	{
		return requireSheetName;
	}

	[SpecialName]
	internal void SetRequireSheetName(bool value)
	{
		requireSheetName = value;
	}

	[SpecialName]
	internal bool IsAbsoluteRow()
	{
		return absoluteRow;
	}

	[SpecialName]
	internal void SetAbsoluteRow(bool value)
	{
		absoluteRow = value;
	}

	[SpecialName]
	internal bool IsAbsoluteColumn()
	{
		return absoluteColumn;
	}

	[SpecialName]
	internal void SetAbsoluteColumn(bool value)
	{
		absoluteColumn = value;
	}

	internal void Begin(ISheetSource source, string fullText, int start, int length, bool selectInsertedText, bool attach)
	{
		// Passing the current source again does nothing. Any other value, null included, ends the
		// previous session first, and null then leaves the editor idle.
		if (primarySource != source)
		{
			End();
			if (source != null)
			{
				primarySource = source;
				text = fullText;
				referenceStart = start;
				suffixLength = text.Length - length - referenceStart;
				selectInserted = selectInsertedText;
				absoluteRow = (absoluteColumn = (includeSheetName = (requireSheetName = false)));
				// With attach false, the session is open but the source is not attached until the
				// source is set through SetOverrideSource.
				if (attach)
				{
					primarySource.Attach(this);
				}
			}
		}
	}

	internal void End()
	{
		if (primarySource != null)
		{
			primarySource.Detach();
			primarySource = null;
		}
		ClearOverrideSource();
		text = null;
		suffixLength = (referenceStart = 0);
		selectInserted = (requireSheetName = (includeSheetName = (absoluteColumn = (absoluteRow = false))));
	}

	internal void SetOverrideSource(ISheetSource source)
	{
		// This only runs during a session and only when the source changes. Passing the primary
		// source re-attaches it after an override had detached it. A null source only clears the
		// override.
		if (primarySource != null && overrideSource != source)
		{
			ClearOverrideSource();
			if (source == primarySource)
			{
				primarySource.Attach(this);
			}
			else if (source != null)
			{
				overrideSource = source;
				overrideSource.Attach(this);
				primarySource.Detach();
			}
		}
	}

	private void ClearOverrideSource()
	{
		if (overrideSource != null)
		{
			overrideSource.Detach();
			overrideSource = null;
		}
	}

	internal void InsertReference(놮 range)
	{
		// The sheet is passed only when a sheet name is to be included.
		IWorksheet sheet = (IncludesSheetName() ? Worksheet() : null);
		string cont = 궂.__nd3d5aef8d9089b9a45e08a37(WorkbookSet(), sheet, range, RequiresSheetName(), IsAbsoluteRow(), IsAbsoluteColumn());
		ReplaceReference(cont);
	}

	internal bool NormalizeReference()
	{
		string text = ReferenceText();
		string text2 = null;
		int num = text.LastIndexOf("!");
		if (num != -1)
		{
			// The sheet prefix, including its "!", is set aside so that only the bare reference is
			// parsed; it is put back in front of the reformatted text.
			text2 = text.Substring(0, num + 1);
			text = text.Substring(num + 1);
		}
		硑 source = new 硑(text);
		碪 parser = new 碪(WorkbookSet().__n796d19cfee394d00c0e2d24e(), source);
		皔 parsed = default(皔);
		// If parsing fails, this returns false and leaves the text unchanged.
		if (parser.__nd3d5aef8d9089b9a45e08a37(0, 0, ref parsed, ReferenceStyle.A1, true, false))
		{
			瘻 value = parsed.__nd3d5aef8d9089b9a45e08a37;
			bool flag = !value.__n21c46a61a5a1bff62d72788a();
			bool flag2 = !value.__nc2d5df78c1455fd4954029ed();
			// The two tests on the parsed value, a and b, give (row, column) absolute states as
			// follows: both true gives (true, false), only a true gives (false, true), only b true
			// gives (false, false), and neither gives (true, true).
			SetAbsoluteRow(flag == flag2);
			SetAbsoluteColumn(!flag2);
			string text3 = 궂.__nd3d5aef8d9089b9a45e08a37(WorkbookSet(), (IWorksheet)null, parsed, false, IsAbsoluteRow(), IsAbsoluteColumn());
			if (text2 != null)
			{
				text3 = text2 + text3;
			}
			ReplaceReference(text3);
			return true;
		}
		return false;
	}

	private void ReplaceReference(string reference)
	{
		text = text.Remove(ReferenceStart(), ReferenceLength());
		text = text.Insert(ReferenceStart(), reference);
		int length = reference.Length;
		// When the inserted text is selected, the selection starts at the span start. Otherwise
		// the caret goes just past it, for example start 5 plus length 5 gives caret 10 with no
		// selection.
		int length2 = ((!selectInserted) ? (ReferenceStart() + length) : ReferenceStart());
		int selectionLength = (selectInserted ? length : 0);
		textTarget.SetText(text, length2, selectionLength);
	}

	[SpecialName]
	private int ReferenceStart()
	{
		return referenceStart;
	}

	[SpecialName]
	private int ReferenceLength()
	{
		return text.Length - suffixLength - referenceStart;
	}

	[SpecialName]
	private string ReferenceText()
	{
		return text.Substring(ReferenceStart(), ReferenceLength());
	}

	[SpecialName]
	private IWorksheet Worksheet()
	{
		return ActiveSource().GetWorksheet();
	}

	[SpecialName]
	private IWorkbook Workbook()
	{
		return Worksheet().Workbook;
	}

	[SpecialName]
	private 緡 WorkbookSet()
	{
		return (緡)Worksheet().WorkbookSet;
	}

	[SpecialName]
	private ISheetSource ActiveSource()
	{
		// An override, when set, takes precedence over the primary source.
		if (!HasOverrideSource())
		{
			return PrimarySource();
		}
		return OverrideSource();
	}

	[SpecialName]
	private ISheetSource PrimarySource()
	{
		return primarySource;
	}

	[SpecialName]
	private ISheetSource OverrideSource()
	{
		return overrideSource;
	}

	[SpecialName]
	private bool HasOverrideSource()
	{
		return OverrideSource() != null;
	}
}
