/*
 * Shows a workbook's document statistics: the last author and the creation, last save and last
 * print times in read-only labels, plus an editable revision number. SetWorkbook stores the
 * workbook and then calls InitializePanel. UpdateControls formats each nullable date with the
 * current culture's long date and long time patterns in local time, fills the revision box and
 * then resets its binding. ApplyChanges parses the revision text, returning false when it is not a
 * number. It sends a value-change command only when the parsed value, or null for an empty box,
 * differs from the stored "Revision number".
 */
using LineLabel = RENNOTIA.Windows.Forms.LineLabel;
using SetPropertyCommand = SpreadsheetGear.Commands.Implementation.Command.DocumentPropertyValueChange;
using ControlUtils = SpreadsheetGear.Windows.Controls.ControlUtils;
using SpreadsheetGear.Windows.Forms;
using RENNOTIA.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear;

	internal partial class DocumentStatisticsPanel : PanelBase
    {
        #region Instance Members

        /// <summary>
        /// Stays null until SetWorkbook and is used without a null check afterwards.
        /// </summary>
        IWorkbook workbook = null;
        /// <summary>
        /// Created once in the constructor for the revision box and reset at the end of each
        /// UpdateControls, after the box has been refilled.
        /// </summary>
        readonly ControlBinding revisionNumberBinding;
        /// <summary>
        /// True only while UpdateControls writes to the controls.
        /// </summary>
        bool updatingControls = false;

        /// <summary>
        /// This is the constructor used by the designer.
        /// </summary>
        private DocumentStatisticsPanel()
            : this(null)
        {
        }
         /// <summary>
        /// This is the constructor used at runtime.
        /// </summary>
        /// <param name="dialog">The parent dialog.</param>
       internal DocumentStatisticsPanel(Dialog dialog)
            : base(dialog)
        {
            InitializeComponent();

            this.LocalizeForms();

            // Ensure our Revision number TextBox will inform us when its text changes.
            revisionNumberBinding = CreateBinding(textBoxRevisionNumber, true);
        }

        /// <summary>
        /// This method sets the workbook the panel will be working with.
        /// </summary>
        internal void SetWorkbook(IWorkbook workbook)
        {
            this.workbook = workbook;

            base.InitializePanel();
        }

        /// <summary>
        /// A null input gives an empty string, so a missing date shows as a blank label. Otherwise
        /// the value goes through ToLocalTime, which treats an Unspecified kind as UTC, and is
        /// formatted as the long date pattern, a space, then the long time pattern.
        /// </summary>
        static string FormatDateTime(DateTime? dateTime)
        {
            if (!dateTime.HasValue)
                return String.Empty;

            // Produces "[long date][space][long time]" where the long date/time formats
            // depend on the current culture.
            string format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern +
                            " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
            return ((DateTime) dateTime).ToLocalTime().ToString(format);
        }
 
        /// <summary>
        /// This method is called to initialize controls on the panel based on the current
        /// <see cref="SpreadsheetGear.IWorkbook"/>.
        /// </summary>
        internal override void UpdateControls()
        {
            updatingControls = true;

            IBuiltinDocumentProperties props = this.workbook.BuiltinDocumentProperties;

            ControlUtils.SetTextIfChanged(this.labelLastAuthor, props.LastAuthor);
            ControlUtils.SetTextIfChanged(this.labelCreationDate, FormatDateTime(props.CreationDate));
            ControlUtils.SetTextIfChanged(this.labelLastSaveTime, FormatDateTime(props.LastSaveTime));
            ControlUtils.SetTextIfChanged(this.labelLastPrintDate, FormatDateTime(props.LastPrintDate));
            // A missing revision number sets the text to null rather than "0".
            ControlUtils.SetTextIfChanged(this.textBoxRevisionNumber, props.RevisionNumber.HasValue ? props.RevisionNumber.Value.ToString() : null);

            updatingControls = false;
            // Runs after the flag is cleared and all controls hold the newly loaded values.
            revisionNumberBinding.Reset();
        }

        /// <summary>
        /// Enter applies the revision number exactly as the Apply path does.
        /// </summary>
        internal override void OnDefaultButtonPressed(object state)
        {
            this.ApplyChanges(state);
        }
 
        /// <summary>
        /// An empty box leaves applyValue null, which clears the revision number. Text such as
        /// "abc" makes the method return false with nothing changed. Text "12" becomes a boxed int
        /// 12.
        /// </summary>
        internal override bool ApplyChanges(object state)
        {
            string changedText = this.textBoxRevisionNumber.Text;
            object applyValue = null;

			// Make sure the revision number is a number.

            if (!String.IsNullOrEmpty(changedText))
            {
                int revisionNumber;

                // Parses the box's current text and leaves the stored property untouched when
                // parsing fails.
                if (!NumberUtils.TryParse(this.textBoxRevisionNumber.Text, out revisionNumber))
                    return false;

                applyValue = revisionNumber;
            }

			// See if the revision number is different than the current value.

            var builtinDocumentProperties = this.workbook.BuiltinDocumentProperties;
            // Object.Equals handles nulls on both sides, so an empty box against a missing stored
            // number sends no command. Equal boxed ints also send none.
            if (!Object.Equals(builtinDocumentProperties["Revision number"].Value, applyValue))
            {
				// Change the revision number.

                var command = new SetPropertyCommand(this.workbook, builtinDocumentProperties["Revision number"], applyValue);
                base.ExecuteCommand(command);
            }
            // Reached both when a command ran and when the value was already equal.
            return true;
        }

        internal override string Description
        {
            get { return "Select document statistics options"; }
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing and non-null, before the base class
            // cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Designer Generated Code
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		private void InitializeComponent()
        {
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.lineLabelDocumentStats = new LineLabel();
            this.tableLayoutPanelCreatedAndPrinted = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxRevisionNumber = new System.Windows.Forms.TextBox();
            this.labelLastSaveTime = new System.Windows.Forms.Label();
            this.labelLastAuthor = new System.Windows.Forms.Label();
            this.labelRevisionNumber = new System.Windows.Forms.Label();
            this.labelRevision = new System.Windows.Forms.Label();
            this.labelLastSavedBy = new System.Windows.Forms.Label();
            this.labelCreated = new System.Windows.Forms.Label();
            this.labelCreationDate = new System.Windows.Forms.Label();
            this.labelPrinted = new System.Windows.Forms.Label();
            this.labelLastPrintDate = new System.Windows.Forms.Label();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutPanelCreatedAndPrinted.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Controls.Add(this.lineLabelDocumentStats, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelCreatedAndPrinted, 0, 1);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelMain.MinimumSize = new System.Drawing.Size(280, 220);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
            this.tableLayoutPanelMain.RowCount = 2;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(420, 320);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // lineLabelDocumentStats
            // 
            this.lineLabelDocumentStats.Dock = System.Windows.Forms.DockStyle.Top;
            this.lineLabelDocumentStats.Location = new System.Drawing.Point(11, 8);
            this.lineLabelDocumentStats.Name = "lineLabelDocumentStats";
            this.lineLabelDocumentStats.Size = new System.Drawing.Size(398, 15);
            this.lineLabelDocumentStats.TabIndex = 0;
            this.lineLabelDocumentStats.TabStop = false;
            this.lineLabelDocumentStats.Text = "Document statistics";
            // 
            // tableLayoutPanelCreatedAndPrinted
            // 
            this.tableLayoutPanelCreatedAndPrinted.ColumnCount = 3;
            this.tableLayoutPanelCreatedAndPrinted.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelCreatedAndPrinted.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCreatedAndPrinted.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanelCreatedAndPrinted.Controls.Add(this.textBoxRevisionNumber, 1, 9);
            this.tableLayoutPanelCreatedAndPrinted.Controls.Add(this.labelLastSaveTime, 1, 7);
            this.tableLayoutPanelCreatedAndPrinted.Controls.Add(this.labelLastAuthor, 1, 5);
            this.tableLayoutPanelCreatedAndPrinted.Controls.Add(this.labelRevisionNumber, 0, 9);
            this.tableLayoutPanelCreatedAndPrinted.Controls.Add(this.labelRevision, 0, 7);
            this.tableLayoutPanelCreatedAndPrinted.Controls.Add(this.labelLastSavedBy, 0, 5);
            this.tableLayoutPanelCreatedAndPrinted.Controls.Add(this.labelCreated, 0, 1);
            this.tableLayoutPanelCreatedAndPrinted.Controls.Add(this.labelCreationDate, 1, 1);
            this.tableLayoutPanelCreatedAndPrinted.Controls.Add(this.labelPrinted, 0, 3);
            this.tableLayoutPanelCreatedAndPrinted.Controls.Add(this.labelLastPrintDate, 1, 3);
            this.tableLayoutPanelCreatedAndPrinted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelCreatedAndPrinted.Location = new System.Drawing.Point(11, 29);
            this.tableLayoutPanelCreatedAndPrinted.Name = "tableLayoutPanelCreatedAndPrinted";
            this.tableLayoutPanelCreatedAndPrinted.RowCount = 11;
            this.tableLayoutPanelCreatedAndPrinted.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelCreatedAndPrinted.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelCreatedAndPrinted.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelCreatedAndPrinted.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelCreatedAndPrinted.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelCreatedAndPrinted.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelCreatedAndPrinted.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelCreatedAndPrinted.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelCreatedAndPrinted.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelCreatedAndPrinted.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelCreatedAndPrinted.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCreatedAndPrinted.Size = new System.Drawing.Size(398, 280);
            this.tableLayoutPanelCreatedAndPrinted.TabIndex = 1;
            // 
            // textBoxRevisionNumber
            // 
            this.textBoxRevisionNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxRevisionNumber.Location = new System.Drawing.Point(87, 120);
            this.textBoxRevisionNumber.Name = "textBoxRevisionNumber";
            this.textBoxRevisionNumber.Size = new System.Drawing.Size(293, 20);
            this.textBoxRevisionNumber.TabIndex = 9;
            // 
            // labelLastSaveTime
            // 
            this.labelLastSaveTime.AutoSize = true;
            this.labelLastSaveTime.Location = new System.Drawing.Point(87, 84);
            this.labelLastSaveTime.Name = "labelLastSaveTime";
            this.labelLastSaveTime.Size = new System.Drawing.Size(22, 13);
            this.labelLastSaveTime.TabIndex = 7;
            this.labelLastSaveTime.Text = "     ";
            // 
            // labelLastAuthor
            // 
            this.labelLastAuthor.AutoSize = true;
            this.labelLastAuthor.Location = new System.Drawing.Point(87, 61);
            this.labelLastAuthor.Name = "labelLastAuthor";
            this.labelLastAuthor.Size = new System.Drawing.Size(22, 13);
            this.labelLastAuthor.TabIndex = 5;
            this.labelLastAuthor.Text = "     ";
            // 
            // labelRevisionNumber
            // 
            this.labelRevisionNumber.Anchor = System.Windows.Forms.AnchorStyles.Left; 
            this.labelRevisionNumber.AutoSize = true;
            this.labelRevisionNumber.Location = new System.Drawing.Point(3, 123);
            this.labelRevisionNumber.Name = "labelRevisionNumber";
            this.labelRevisionNumber.Size = new System.Drawing.Size(66, 13);
            this.labelRevisionNumber.TabIndex = 8;
            this.labelRevisionNumber.Text = "&Revision no:";
            // 
            // labelRevision
            // 
            this.labelRevision.AutoSize = true;
            this.labelRevision.Location = new System.Drawing.Point(3, 84);
            this.labelRevision.Name = "labelRevision";
            this.labelRevision.Size = new System.Drawing.Size(78, 13);
            this.labelRevision.TabIndex = 6;
            this.labelRevision.Text = "Last save time:";
            // 
            // labelLastSavedBy
            // 
            this.labelLastSavedBy.AutoSize = true;
            this.labelLastSavedBy.Location = new System.Drawing.Point(3, 61);
            this.labelLastSavedBy.Name = "labelLastSavedBy";
            this.labelLastSavedBy.Size = new System.Drawing.Size(76, 13);
            this.labelLastSavedBy.TabIndex = 4;
            this.labelLastSavedBy.Text = "Last saved by:";
            // 
            // labelCreated
            // 
            this.labelCreated.AutoSize = true;
            this.labelCreated.Location = new System.Drawing.Point(3, 5);
            this.labelCreated.Name = "labelCreated";
            this.labelCreated.Size = new System.Drawing.Size(47, 13);
            this.labelCreated.TabIndex = 0;
            this.labelCreated.Text = "Created:";
            // 
            // labelCreationDate
            // 
            this.labelCreationDate.AutoSize = true;
            this.labelCreationDate.Location = new System.Drawing.Point(87, 5);
            this.labelCreationDate.Name = "labelCreationDate";
            this.labelCreationDate.Size = new System.Drawing.Size(22, 13);
            this.labelCreationDate.TabIndex = 1;
            this.labelCreationDate.Text = "     ";
            // 
            // labelPrinted
            // 
            this.labelPrinted.AutoSize = true;
            this.labelPrinted.Location = new System.Drawing.Point(3, 28);
            this.labelPrinted.Name = "labelPrinted";
            this.labelPrinted.Size = new System.Drawing.Size(65, 13);
            this.labelPrinted.TabIndex = 2;
            this.labelPrinted.Text = "Last printed:";
            // 
            // labelLastPrintDate
            // 
            this.labelLastPrintDate.AutoSize = true;
            this.labelLastPrintDate.Location = new System.Drawing.Point(87, 28);
            this.labelLastPrintDate.Name = "labelLastPrintDate";
            this.labelLastPrintDate.Size = new System.Drawing.Size(22, 13);
            this.labelLastPrintDate.TabIndex = 3;
            this.labelLastPrintDate.Text = "     ";
            // 
            // DocumentStatisticsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "PanelDocumentStatistics";
            this.Size = new System.Drawing.Size(420, 320);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelCreatedAndPrinted.ResumeLayout(false);
            this.tableLayoutPanelCreatedAndPrinted.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// These fields are assigned by InitializeComponent.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private LineLabel lineLabelDocumentStats;
        private System.Windows.Forms.Label labelLastSavedBy;
        private System.Windows.Forms.Label labelLastAuthor;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCreatedAndPrinted;
        private System.Windows.Forms.Label labelCreated;
        private System.Windows.Forms.Label labelCreationDate;
        private System.Windows.Forms.Label labelPrinted;
        private System.Windows.Forms.Label labelLastPrintDate;
        private System.Windows.Forms.Label labelRevisionNumber;
        private System.Windows.Forms.TextBox textBoxRevisionNumber;
        private System.Windows.Forms.Label labelRevision;
        private System.Windows.Forms.Label labelLastSaveTime;
    }
