/*
 * Shows and edits one workbook's options in a Windows Forms panel: window display flags, precision
 * as displayed, link values, structure protection, file password and how drawing objects are
 * shown. SetWorkbook stores the workbook and refreshes the controls, and UpdateFromWorkbook copies
 * the workbook's state into them. Every option control's CheckedChanged event goes through
 * SheetTabsCheckedChanged to the base class's RefreshValue. UpdateFromControl writes a change back
 * by checking which control sent it. Precision and structure-protection changes run as commands,
 * and the checkbox is put back to the workbook's value when the command does not execute.
 */
using SpreadsheetGear.Windows.Forms;
using WorkbookView = SpreadsheetGear.WorkbookView;
using PrecisionCommand = SpreadsheetGear.Commands.Implementation.Command.PrecisionAsDisplayed;
using ProtectCommand = SpreadsheetGear.Commands.Implementation.Command.ProtectWorkbook;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Commands;

internal partial class WorkbookPanel : PanelBase
{
    /// <summary>
    /// Read without a null check by UpdateFromWorkbook, UpdateFromControl and ActionsHelp, so
    /// SetWorkbook must run before any of them.
    /// </summary>
    IWorkbook workbook;       // The workbook being mananged.
    IContainer components;
    CheckBoxEx checkBoxSheetTabs;
    CheckBoxEx checkBoxHorzScrollbar;
    CheckBoxEx checkBoxVertScrollbar;
    CheckBoxEx checkBoxSaveLinkValues;
    CheckBoxEx checkBoxPrecisionAsDisplayed;
    RadioButtonEx radioButtonDisplayPlaceholders;
    RadioButtonEx radioButtonHideShapes;
    RadioButtonEx radioButtonDisplayShapes;
    CheckBoxEx checkBoxProtectStructure;
    CheckBoxEx checkBoxFilePassword;
    TableLayoutPanel tableLayoutPanelMain;
    TableLayoutPanel tableLayoutPanelProtection;
    TableLayoutPanel tableLayoutPanelObjects;
    TableLayoutPanel tableLayoutPanelWindowInfo;
    TableLayoutPanel tableLayoutPanelCalculation;
    LineLabel lineLabelCalculation;
    LineLabel lineLabelProtection;
    LineLabel lineLabelShapes;
    LineLabel lineLabelWindowOptions;

    // Default constructor.
    public WorkbookPanel() : this(null)
    {
    }


    internal WorkbookPanel(PanelHost host) : base(host)
    {
        // Creates every control field, so none of them is null by the time InitializePanel runs.
        InitializeComponent();


        InitializePanel();
    }



    internal void SetWorkbook(IWorkbook workbook)
    {
        this.workbook = workbook;
        // Refreshes through the base class after the field is replaced, so the controls reflect
        // the new workbook.
        RefreshControls();
    }





    /// <summary>
    /// Updates the controls to match the attached workbooks
    /// current state
    /// </summary>
    internal override void UpdateFromWorkbook()
    {
        checkBoxSheetTabs.Checked = WorkbookWindowInfo.DisplayWorkbookTabs;
        checkBoxHorzScrollbar.Checked = WorkbookWindowInfo.DisplayHorizontalScrollBar;
        checkBoxVertScrollbar.Checked = WorkbookWindowInfo.DisplayVerticalScrollBar;
        checkBoxPrecisionAsDisplayed.Checked = workbook.PrecisionAsDisplayed;
        checkBoxSaveLinkValues.Checked = workbook.SaveLinkValues;
        checkBoxProtectStructure.Checked = workbook.ProtectStructure;
        // Checked when the workbook holds any password at all, compared against null.
        checkBoxFilePassword.Checked = WorkbookPassword.Differs(Workbook.GetPassword(), null);
        // Only the button for the current value is checked; a value outside these three cases
        // leaves all three buttons as they were.
        switch (workbook.DisplayDrawingObjects)
        {
            case DisplayDrawingObjects.DisplayShapes:
                radioButtonDisplayShapes.Checked = true;
                break;
            case DisplayDrawingObjects.Placeholders:
                radioButtonDisplayPlaceholders.Checked = true;
                break;
            case DisplayDrawingObjects.Hide:
                radioButtonHideShapes.Checked = true;
                break;
        }
    }



    /// <summary>
    /// Respond to changes to the controls
    /// </summary>
    internal override void UpdateFromControl(Object sender)
    {
        if (sender == checkBoxSheetTabs)
        {
            WorkbookWindowInfo.DisplayWorkbookTabs = checkBoxSheetTabs.Checked;
            // The workbook's own window info is written first and then copied to the active
            // view's. ActiveWorkbookWindowInfo is null when no view is found or the view shares
            // the workbook's window info, and the copy is then skipped.
            var windowInfo = ActiveWorkbookWindowInfo;
            if (windowInfo != null)
                windowInfo.DisplayWorkbookTabs = WorkbookWindowInfo.DisplayWorkbookTabs;
        }
        else if (sender == checkBoxHorzScrollbar)
        {
            WorkbookWindowInfo.DisplayHorizontalScrollBar = checkBoxHorzScrollbar.Checked;
            var windowInfo = ActiveWorkbookWindowInfo;
            if (windowInfo != null)
                windowInfo.DisplayHorizontalScrollBar = WorkbookWindowInfo.DisplayHorizontalScrollBar;
        }
        else if (sender == checkBoxVertScrollbar)
        {
            WorkbookWindowInfo.DisplayVerticalScrollBar = checkBoxVertScrollbar.Checked;
            var windowInfo = ActiveWorkbookWindowInfo;
            if (windowInfo != null)
                windowInfo.DisplayVerticalScrollBar = WorkbookWindowInfo.DisplayVerticalScrollBar;
        }
        else if (sender == checkBoxPrecisionAsDisplayed)
        {
            Command command = new PrecisionCommand(workbook, checkBoxPrecisionAsDisplayed.Checked);
            // When ExecuteCommand returns false, the checkbox is reset from the workbook so it
            // does not show a setting that was never applied.
            if (!ExecuteCommand(command))
                checkBoxPrecisionAsDisplayed.Checked = workbook.PrecisionAsDisplayed;
        }
        else if (sender == checkBoxSaveLinkValues)
        {
            // Written directly rather than through a command, so there is no revert path.
            workbook.SaveLinkValues = checkBoxSaveLinkValues.Checked;
        }
        else if (sender == checkBoxProtectStructure)
        {
            // Passes the current ProtectWindows value, so only the structure flag is asked to
            // change.
            var command = new ProtectCommand(workbook, this, checkBoxProtectStructure.Checked, workbook.ProtectWindows);
            if (!ExecuteCommand(command))
                checkBoxProtectStructure.Checked = workbook.ProtectStructure;
        }
        else if (sender == checkBoxFilePassword)
        {
            // The click does not toggle anything by itself; it opens a dialog. With a password
            // already set, the user must enter it, the confirm field is hidden, and
            // OnValidatePassword rejects text that does not match.
            bool hasPasswordSoShowPasswordToUnprotectTheWorkbook = WorkbookPassword.Differs(Workbook.GetPassword(), null);
            PasswordDialog dialog = new(Workbook.WorkbookSet);
            if (hasPasswordSoShowPasswordToUnprotectTheWorkbook)
            {
                dialog.SetPasswordLabelText("&Password to unprotect workbook:");
                dialog.SetConfirmVisible(false);
                dialog.AddValidator(new ValidatingHandler(OnValidatePassword), null);
            }
            else
                dialog.SetPasswordLabelText("&Password to open workbook:");
            UiHelpers.ShowDialog(GetContext(), this, dialog);
            if (dialog.DialogResult == DialogResult.OK)
            {
                WorkbookPassword password = null;
                // Only when there was no password does the entered text become the new one.
                // Otherwise password stays null, so a correct entry removes the existing password;
                // with no password and empty text, null is set again.
                if (!hasPasswordSoShowPasswordToUnprotectTheWorkbook && dialog.HasPasswordText())
                    password = new WorkbookPassword(dialog.GetPassword());
                Workbook.SetPassword(password, true);
            }
            // Runs whether the dialog was accepted or cancelled.
            dialog.ClearPasswords();
            SetRefreshing(true);
            // The user's click has already flipped the box, so it is resynced from the workbook's
            // actual password state in both outcomes.
            checkBoxFilePassword.Checked = WorkbookPassword.Differs(Workbook.GetPassword(), null);
            SetRefreshing(false);
        }
        else if (sender == radioButtonDisplayShapes || sender == radioButtonHideShapes || sender == radioButtonDisplayPlaceholders)
        {
            // Reads which button is checked rather than which one sent the event, so every event
            // from the group writes the option currently selected; if none is checked, nothing is
            // written.
            if (radioButtonDisplayShapes.Checked)
                workbook.DisplayDrawingObjects = DisplayDrawingObjects.DisplayShapes;
            else if (radioButtonHideShapes.Checked)
                workbook.DisplayDrawingObjects = DisplayDrawingObjects.Hide;
            else if (radioButtonDisplayPlaceholders.Checked)
                workbook.DisplayDrawingObjects = DisplayDrawingObjects.Placeholders;
        }
    }

    Task OnValidatePassword(UiJob job, object sender, ValidatingEventArgs e)
    {
        // Builds a password from the entered text and compares it to the stored one with
        // object.Equals, cancelling on any mismatch. The check is synchronous, so a completed task
        // is returned.
        e.Cancel = !object.Equals(new WorkbookPassword(e.GetText()), Workbook.GetPassword());
        return Task.CompletedTask;
    }

    internal override string ActionsHelp
    {
        get
        {
            return string.Format("Select workbook options, or right click {0} for available actions", workbook.Name);
        }
    }

    // Occurs when any of the option controls is checked or unchecked.
    void SheetTabsCheckedChanged(Object sender, EventArgs e)
    {
        RefreshValue(sender);
    }

    IWorkbookWindowInfo WorkbookWindowInfo => workbook.WindowInfo;

    /// <summary>
    /// A direct cast, so it throws if the workbook is not a WorkbookInternal.
    /// </summary>
    WorkbookInternal Workbook => (WorkbookInternal)workbook;

    IWorkbookWindowInfo ActiveWorkbookWindowInfo
    {
        get
        {
            // Looks up the view inside a read-only job run by the panel's context.
            return GetContext().RunJob<IWorkbookWindowInfo>(UiJob.Mode.ReadOnly, FindActiveWorkbookWindowInfo);
        }
    }

    IWorkbookWindowInfo FindActiveWorkbookWindowInfo(UiJob job)
    {
        var workbookView = (WorkbookView)JobAccess.Resolve<WorkbookViewBase>(job, ((WorkbookContext)GetContext()).GetViewRegistry().FindView(job, workbook));
        if (workbookView != null)
        {
            IWorkbookWindowInfo windowInfo = workbookView.GetWindowInfo();
            // A view sharing the workbook's window info object is treated as having no separate
            // window info, because that object was already updated.
            if (windowInfo != WorkbookWindowInfo)
                return windowInfo;
        }
        return null;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// All ten option controls share one CheckedChanged handler. The main table has 11 rows: each
    /// section is a heading row followed by a content row (0–1, 3–4, 6–7, 9–10), with 10-pixel
    /// spacer rows at 2, 5 and 8.
    /// </summary>
    void InitializeComponent()
    {
        checkBoxSheetTabs = new CheckBoxEx();
        checkBoxHorzScrollbar = new CheckBoxEx();
        checkBoxVertScrollbar = new CheckBoxEx();
        tableLayoutPanelWindowInfo = new TableLayoutPanel();
        tableLayoutPanelCalculation = new TableLayoutPanel();
        checkBoxPrecisionAsDisplayed = new CheckBoxEx();
        checkBoxSaveLinkValues = new CheckBoxEx();
        tableLayoutPanelObjects = new TableLayoutPanel();
        radioButtonDisplayShapes = new RadioButtonEx();
        radioButtonHideShapes = new RadioButtonEx();
        radioButtonDisplayPlaceholders = new RadioButtonEx();
        tableLayoutPanelProtection = new TableLayoutPanel();
        checkBoxFilePassword = new CheckBoxEx();
        checkBoxProtectStructure = new CheckBoxEx();
        tableLayoutPanelMain = new TableLayoutPanel();
        lineLabelCalculation = new LineLabel();
        lineLabelProtection = new LineLabel();
        lineLabelShapes = new LineLabel();
        lineLabelWindowOptions = new LineLabel();
        tableLayoutPanelWindowInfo.SuspendLayout();
        tableLayoutPanelCalculation.SuspendLayout();
        tableLayoutPanelObjects.SuspendLayout();
        tableLayoutPanelProtection.SuspendLayout();
        tableLayoutPanelMain.SuspendLayout();
        SuspendLayout();
        // checkBoxSheetTabs
        checkBoxSheetTabs.AutoSize = true;
        checkBoxSheetTabs.Location = new Point(3, 3);
        checkBoxSheetTabs.Name = "checkBoxSheetTabs";
        checkBoxSheetTabs.Size = new Size(77, 17);
        checkBoxSheetTabs.TabIndex = 0;
        checkBoxSheetTabs.Text = "Sheet &tabs";
        checkBoxSheetTabs.UseVisualStyleBackColor = true;
        checkBoxSheetTabs.CheckedChanged += SheetTabsCheckedChanged;
        // checkBoxHorzScrollbar
        checkBoxHorzScrollbar.AutoSize = true;
        checkBoxHorzScrollbar.Location = new Point(86, 3);
        checkBoxHorzScrollbar.Name = "checkBoxHorzScrollbar";
        checkBoxHorzScrollbar.Size = new Size(115, 17);
        checkBoxHorzScrollbar.TabIndex = 1;
        checkBoxHorzScrollbar.Text = "&Horizontal scrollbar";
        checkBoxHorzScrollbar.UseVisualStyleBackColor = true;
        checkBoxHorzScrollbar.CheckedChanged += SheetTabsCheckedChanged;
        // checkBoxVertScrollbar
        checkBoxVertScrollbar.AutoSize = true;
        checkBoxVertScrollbar.Location = new Point(207, 3);
        checkBoxVertScrollbar.Name = "checkBoxVertScrollbar";
        checkBoxVertScrollbar.Size = new Size(103, 17);
        checkBoxVertScrollbar.TabIndex = 2;
        checkBoxVertScrollbar.Text = "&Vertical scrollbar";
        checkBoxVertScrollbar.UseVisualStyleBackColor = true;
        checkBoxVertScrollbar.CheckedChanged += SheetTabsCheckedChanged;
        // tableLayoutPanelWindowInfo
        tableLayoutPanelWindowInfo.AutoSize = true;
        tableLayoutPanelWindowInfo.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        tableLayoutPanelWindowInfo.ColumnCount = 3;
        tableLayoutPanelWindowInfo.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelWindowInfo.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelWindowInfo.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelWindowInfo.Controls.Add(checkBoxSheetTabs, 0, 0);
        tableLayoutPanelWindowInfo.Controls.Add(checkBoxHorzScrollbar, 1, 0);
        tableLayoutPanelWindowInfo.Controls.Add(checkBoxVertScrollbar, 2, 0);
        tableLayoutPanelWindowInfo.Location = new Point(11, 89);
        tableLayoutPanelWindowInfo.Name = "tableLayoutPanelWindowInfo";
        tableLayoutPanelWindowInfo.RowCount = 1;
        tableLayoutPanelWindowInfo.RowStyles.Add(new RowStyle());
        tableLayoutPanelWindowInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 23f));
        tableLayoutPanelWindowInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 23f));
        tableLayoutPanelWindowInfo.Size = new Size(313, 23);
        tableLayoutPanelWindowInfo.TabIndex = 3;
        // tableLayoutPanelCalculation
        tableLayoutPanelCalculation.AutoSize = true;
        tableLayoutPanelCalculation.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        tableLayoutPanelCalculation.ColumnCount = 2;
        tableLayoutPanelCalculation.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelCalculation.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelCalculation.Controls.Add(checkBoxPrecisionAsDisplayed, 0, 0);
        tableLayoutPanelCalculation.Controls.Add(checkBoxSaveLinkValues, 1, 0);
        tableLayoutPanelCalculation.Location = new Point(11, 29);
        tableLayoutPanelCalculation.Name = "tableLayoutPanelCalculation";
        tableLayoutPanelCalculation.RowCount = 1;
        tableLayoutPanelCalculation.RowStyles.Add(new RowStyle());
        tableLayoutPanelCalculation.RowStyles.Add(new RowStyle(SizeType.Absolute, 23f));
        tableLayoutPanelCalculation.Size = new Size(246, 23);
        tableLayoutPanelCalculation.TabIndex = 1;
        // checkBoxPrecisionAsDisplayed
        checkBoxPrecisionAsDisplayed.AutoSize = true;
        checkBoxPrecisionAsDisplayed.Location = new Point(3, 3);
        checkBoxPrecisionAsDisplayed.Name = "checkBoxPrecisionAsDisplayed";
        checkBoxPrecisionAsDisplayed.Size = new Size(130, 17);
        checkBoxPrecisionAsDisplayed.TabIndex = 0;
        checkBoxPrecisionAsDisplayed.Text = "&Precision as displayed";
        checkBoxPrecisionAsDisplayed.UseVisualStyleBackColor = true;
        checkBoxPrecisionAsDisplayed.CheckedChanged += SheetTabsCheckedChanged;
        // checkBoxSaveLinkValues
        checkBoxSaveLinkValues.AutoSize = true;
        checkBoxSaveLinkValues.Location = new Point(139, 3);
        checkBoxSaveLinkValues.Name = "checkBoxSaveLinkValues";
        checkBoxSaveLinkValues.Size = new Size(104, 17);
        checkBoxSaveLinkValues.TabIndex = 2;
        checkBoxSaveLinkValues.Text = "Save &link values";
        checkBoxSaveLinkValues.UseVisualStyleBackColor = true;
        checkBoxSaveLinkValues.CheckedChanged += SheetTabsCheckedChanged;
        // tableLayoutPanelObjects
        tableLayoutPanelObjects.AutoSize = true;
        tableLayoutPanelObjects.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        tableLayoutPanelObjects.ColumnCount = 3;
        tableLayoutPanelObjects.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelObjects.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelObjects.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelObjects.Controls.Add(radioButtonDisplayShapes, 0, 0);
        tableLayoutPanelObjects.Controls.Add(radioButtonHideShapes, 1, 0);
        tableLayoutPanelObjects.Controls.Add(radioButtonDisplayPlaceholders, 2, 0);
        tableLayoutPanelObjects.Location = new Point(11, 209);
        tableLayoutPanelObjects.Name = "tableLayoutPanelObjects";
        tableLayoutPanelObjects.RowCount = 1;
        tableLayoutPanelObjects.RowStyles.Add(new RowStyle());
        tableLayoutPanelObjects.Size = new Size(276, 23);
        tableLayoutPanelObjects.TabIndex = 7;
        // radioButtonDisplayShapes
        radioButtonDisplayShapes.AutoSize = true;
        radioButtonDisplayShapes.Location = new Point(3, 3);
        radioButtonDisplayShapes.Name = "radioButtonDisplayShapes";
        radioButtonDisplayShapes.Size = new Size(96, 17);
        radioButtonDisplayShapes.TabIndex = 0;
        radioButtonDisplayShapes.TabStop = true;
        radioButtonDisplayShapes.Text = "Display &shapes";
        radioButtonDisplayShapes.UseVisualStyleBackColor = true;
        radioButtonDisplayShapes.CheckedChanged += SheetTabsCheckedChanged;
        // radioButtonHideShapes
        radioButtonHideShapes.AutoSize = true;
        radioButtonHideShapes.Location = new Point(105, 3);
        radioButtonHideShapes.Name = "radioButtonHideShapes";
        radioButtonHideShapes.Size = new Size(47, 17);
        radioButtonHideShapes.TabIndex = 1;
        radioButtonHideShapes.TabStop = true;
        radioButtonHideShapes.Text = "H&ide";
        radioButtonHideShapes.UseVisualStyleBackColor = true;
        radioButtonHideShapes.CheckedChanged += SheetTabsCheckedChanged;
        // radioButtonDisplayPlaceholders
        radioButtonDisplayPlaceholders.AutoSize = true;
        radioButtonDisplayPlaceholders.Location = new Point(158, 3);
        radioButtonDisplayPlaceholders.Name = "radioButtonDisplayPlaceholders";
        radioButtonDisplayPlaceholders.Size = new Size(115, 17);
        radioButtonDisplayPlaceholders.TabIndex = 2;
        radioButtonDisplayPlaceholders.TabStop = true;
        radioButtonDisplayPlaceholders.Text = "Show pl&aceholders";
        radioButtonDisplayPlaceholders.UseVisualStyleBackColor = true;
        radioButtonDisplayPlaceholders.CheckedChanged += SheetTabsCheckedChanged;
        // tableLayoutPanelProtection
        tableLayoutPanelProtection.AutoSize = true;
        tableLayoutPanelProtection.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        tableLayoutPanelProtection.ColumnCount = 2;
        tableLayoutPanelProtection.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelProtection.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelProtection.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
        tableLayoutPanelProtection.Controls.Add(checkBoxFilePassword, 1, 0);
        tableLayoutPanelProtection.Controls.Add(checkBoxProtectStructure, 0, 0);
        tableLayoutPanelProtection.Location = new Point(11, 149);
        tableLayoutPanelProtection.Name = "tableLayoutPanelProtection";
        tableLayoutPanelProtection.RowCount = 1;
        tableLayoutPanelProtection.RowStyles.Add(new RowStyle());
        tableLayoutPanelProtection.Size = new Size(206, 23);
        tableLayoutPanelProtection.TabIndex = 5;
        // checkBoxFilePassword
        checkBoxFilePassword.AutoSize = true;
        checkBoxFilePassword.Location = new Point(113, 3);
        checkBoxFilePassword.Name = "checkBoxFilePassword";
        checkBoxFilePassword.Size = new Size(90, 17);
        checkBoxFilePassword.TabIndex = 1;
        checkBoxFilePassword.Text = "&File password";
        checkBoxFilePassword.UseVisualStyleBackColor = true;
        checkBoxFilePassword.CheckedChanged += SheetTabsCheckedChanged;
        // checkBoxProtectStructure
        checkBoxProtectStructure.AutoSize = true;
        checkBoxProtectStructure.Location = new Point(3, 3);
        checkBoxProtectStructure.Name = "checkBoxProtectStructure";
        checkBoxProtectStructure.Size = new Size(104, 17);
        checkBoxProtectStructure.TabIndex = 0;
        checkBoxProtectStructure.Text = "Protect str&ucture";
        checkBoxProtectStructure.UseVisualStyleBackColor = true;
        checkBoxProtectStructure.CheckedChanged += SheetTabsCheckedChanged;
        // tableLayoutPanelMain
        tableLayoutPanelMain.ColumnCount = 1;
        tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        tableLayoutPanelMain.Controls.Add(tableLayoutPanelObjects, 0, 10);
        tableLayoutPanelMain.Controls.Add(tableLayoutPanelProtection, 0, 7);
        tableLayoutPanelMain.Controls.Add(tableLayoutPanelCalculation, 0, 1);
        tableLayoutPanelMain.Controls.Add(lineLabelCalculation, 0, 0);
        tableLayoutPanelMain.Controls.Add(lineLabelProtection, 0, 6);
        tableLayoutPanelMain.Controls.Add(lineLabelShapes, 0, 9);
        tableLayoutPanelMain.Controls.Add(tableLayoutPanelWindowInfo, 0, 4);
        tableLayoutPanelMain.Controls.Add(lineLabelWindowOptions, 0, 3);
        tableLayoutPanelMain.Dock = DockStyle.Fill;
        tableLayoutPanelMain.Location = new Point(0, 0);
        tableLayoutPanelMain.Margin = new Padding(0);
        tableLayoutPanelMain.Name = "tableLayoutPanelMain";
        tableLayoutPanelMain.Padding = new Padding(8, 5, 8, 8);
        tableLayoutPanelMain.RowCount = 11;
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.Size = new Size(480, 480);
        tableLayoutPanelMain.TabIndex = 0;
        // lineLabelCalculation
        lineLabelCalculation.Dock = DockStyle.Top;
        lineLabelCalculation.Location = new Point(11, 8);
        lineLabelCalculation.Name = "lineLabelCalculation";
        lineLabelCalculation.Size = new Size(458, 15);
        lineLabelCalculation.TabIndex = 0;
        lineLabelCalculation.TabStop = false;
        lineLabelCalculation.Text = "Calculation";
        // lineLabelProtection
        lineLabelProtection.Dock = DockStyle.Top;
        lineLabelProtection.Location = new Point(11, 128);
        lineLabelProtection.Name = "lineLabelProtection";
        lineLabelProtection.Size = new Size(458, 15);
        lineLabelProtection.TabIndex = 4;
        lineLabelProtection.TabStop = false;
        lineLabelProtection.Text = "Protection";
        // lineLabelShapes
        lineLabelShapes.Dock = DockStyle.Top;
        lineLabelShapes.Location = new Point(11, 188);
        lineLabelShapes.Name = "lineLabelShapes";
        lineLabelShapes.Size = new Size(458, 15);
        lineLabelShapes.TabIndex = 6;
        lineLabelShapes.TabStop = false;
        lineLabelShapes.Text = "Shapes";
        // lineLabelWindowOptions
        lineLabelWindowOptions.Dock = DockStyle.Top;
        lineLabelWindowOptions.Location = new Point(11, 68);
        lineLabelWindowOptions.Name = "lineLabelWindowOptions";
        lineLabelWindowOptions.Size = new Size(458, 15);
        lineLabelWindowOptions.TabIndex = 2;
        lineLabelWindowOptions.TabStop = false;
        lineLabelWindowOptions.Text = "Window options";
        // WorkbookPanel
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(tableLayoutPanelMain);
        Name = "PanelWorkbook";
        Size = new Size(480, 480);
        tableLayoutPanelWindowInfo.ResumeLayout(false);
        tableLayoutPanelWindowInfo.PerformLayout();
        tableLayoutPanelCalculation.ResumeLayout(false);
        tableLayoutPanelCalculation.PerformLayout();
        tableLayoutPanelObjects.ResumeLayout(false);
        tableLayoutPanelObjects.PerformLayout();
        tableLayoutPanelProtection.ResumeLayout(false);
        tableLayoutPanelProtection.PerformLayout();
        tableLayoutPanelMain.ResumeLayout(false);
        tableLayoutPanelMain.PerformLayout();
        ResumeLayout(false);
    }
}
