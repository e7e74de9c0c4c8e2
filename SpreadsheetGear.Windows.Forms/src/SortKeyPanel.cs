/*
 * Edits one sort key of a SortExtraState. Bind stores the state and the key's index, sets the
 * numbered label and refreshes, so it must run before any refresh or Apply reads CurrentSortKey.
 * RefreshControls rebuilds the key list from the sort pane's bounds and the active worksheet's
 * header cells, then shows the key's Key, Order and DataOption. Radio or list changes go through
 * RefreshValue, and Apply copies the control values back into the key before handing the whole
 * state to the command's UpdateKeysThreaded.
 */
using System;
using SpreadsheetGear;

internal partial class SortKeyPanel : PanelBase
{
    #region Private Fields

    private SortExtraState extraState;
    private int sortKeyIndex;
    /// <summary>
    /// Caps the number of list entries. For example, a pane spanning 5000 columns from index 10 is
    /// cut to columns 10 through 2009.
    /// </summary>
    private const int MaxKeyCount = 2000;

    #endregion

    #region Constructor

    public SortKeyPanel() : this(null) { }

    internal SortKeyPanel(ApplicationOptions applicationOptions) : base(applicationOptions)
    {
      InitializeComponent();
      Localize();
    }

    #endregion

    #region Methods

    internal void Bind(SortExtraState extraState, int A_1)
    {
      this.extraState = extraState;
      this.sortKeyIndex = A_1;
      // The ampersand makes the key number the label's mnemonic, so index 0 shows "Key 1:" with
      // the 1 underlined.
      labelKey.Text = "Key &" + (sortKeyIndex + 1) + ":";
      RefreshPanel();
    }

    #endregion

    #region Event Handlers

    private void OnOptionChanged(object A_0, EventArgs A_1)
    {
      RefreshValue(A_0);
    }

    private void OnKeySelectedIndexChanged(object A_0, EventArgs A_1)
    {
      RefreshValue(A_0);
    }

    private SortKey CurrentSortKey
    {
      get { return extraState.SortKeys[sortKeyIndex]; }
    }

    private SortCommand CurrentCommand
    {
      get { return GetContext().Command; }
    }

    #endregion

    internal override void UpdateEnabled()
    {
      Enabled = GetActiveValidator().HasActiveWorksheet();
    }

    internal override void RefreshControls()
    {
      PopulateUIFromRange();
      SortKey sortKey = this.CurrentSortKey;
      // A stored Key that points past the rebuilt list, such as after the pane shrank, is reset to
      // the first entry.
      if (listBoxKey.Items.Count <= sortKey.Key)
        sortKey.Key = 0;
      listBoxKey.SelectedIndex = sortKey.Key;
      // Order or DataOption values not listed here leave the radio buttons as they were.
      switch (sortKey.Order)
      {
        case SpreadsheetGear.SortOrder.Ascending:
          radioButtonOrderAscending.Checked = true;
          break;
        case SpreadsheetGear.SortOrder.Descending:
          radioButtonOrderDescending.Checked = true;
          break;
      }
      switch (sortKey.DataOption)
      {
        case SortDataOption.Normal:
          radioButtonDataOptionNormal.Checked = true;
          break;
        case SortDataOption.TextAsNumbers:
          radioButtonDataOptionTextAsNumbers.Checked = true;
          break;
      }
    }

    internal override void Apply(object sender)
    {
      SortKey sortKey = this.CurrentSortKey;
      // Key is a position in the list, which is an offset from the pane's first column or row, not
      // a worksheet index.
      this.CurrentSortKey.Key = listBoxKey.SelectedIndex;
      // When neither button is checked, the key keeps its existing Order; the same holds for
      // DataOption below.
      if (radioButtonOrderAscending.Checked)
        sortKey.Order = SpreadsheetGear.SortOrder.Ascending;
      else if (radioButtonOrderDescending.Checked)
        sortKey.Order = SpreadsheetGear.SortOrder.Descending;
      if (radioButtonDataOptionNormal.Checked)
        sortKey.DataOption = SortDataOption.Normal;
      else if (radioButtonDataOptionTextAsNumbers.Checked)
        sortKey.DataOption = SortDataOption.TextAsNumbers;
      CurrentCommand.UpdateKeysThreaded(extraState);
    }

    internal override string StatusText
    {
      get { return null; }
    }

    #region Utilities

    private void PopulateUIFromRange()
    {
      // With no active worksheet, cells is null and the entries get no header text.
      IRange cells = GetActiveValidator().HasActiveWorksheet() ? GetActiveValidator().GetActiveWorksheet().Cells : null;
      SortExtraState extraState = this.extraState;
      SortPane sp = extraState.SortPane;
      int firstRow = sp.FirstRow;
      int firstColumn = sp.FirstColumn;
      int lastRow = sp.LastRow;
      int lastColumn = sp.LastColumn;
      listBoxKey.Items.Clear();
      // Sorting rows makes each column a key; the else branch lists rows as keys when sorting
      // columns.
      if (extraState.Orientation == SortOrientation.Rows)
      {
        // Header text comes from the row just above the pane, so it is only read when that row
        // exists (firstRow > 0).
        bool flag = (null != cells) && (firstRow > 0);
        if (((lastColumn - firstColumn) + 1) > MaxKeyCount)
          lastColumn = firstColumn + MaxKeyCount - 1;
        for (int i = firstColumn; i <= lastColumn; i++)
        {
          string str = string.Concat("Column ", CellReferenceUtility.ColumnTextFromIndex(GetContext().WorkbookSet, i));
          if (flag)
          {
            string text = cells[firstRow - 1, i].Text;
            if ((text != null) && (text.Length > 0))
              str = str + "   (" + text + ")";
          }
          listBoxKey.Items.Add(str);
        }
      }
      else
      {
        bool flag = (null != cells) && (firstColumn > 0);
        if (((lastRow - firstRow) + 1) > MaxKeyCount)
          lastRow = firstRow + MaxKeyCount - 1;
        for (int i = firstRow; i <= lastRow; i++)
        {
          // Row indexes are zero-based, so i = 0 shows as "Row 1".
          string str = "Row " + (i + 1);
          if (flag)
          {
            string text = cells[i, firstColumn - 1].Text;
            if ((text != null) && (text.Length > 0))
              str = str + "   (" + text + ")";
          }
          listBoxKey.Items.Add(str);
        }
      }
    }

    #endregion
}
