/*
 * Runs an iterative goal seek from a Goal Seek dialog. It checks that the target cell is a single
 * cell with a formula, that the target value is a number and that the changing cell is a single
 * cell that is not protected. Start records a GoalSeekCommand through ExecuteCommand, creates a
 * GoalSeeker, and then either hands it to the workbook set lock for background calculation or runs
 * it at once. While it runs, a 250 ms timer reads the remaining iterations and the current value.
 * The Stop button and the seeker's own Finish both end in StopStatus, which applies the result,
 * clears _goalSeeker and restores the Start button. State-change events set two flags that
 * ValidateStateEx uses to refresh the controls and the current value.
 */
using WorksheetImpl = SpreadsheetGear.WorksheetImpl;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using SpreadsheetGear.Drawing;

namespace RENNOTIA.Windows.Forms {
	internal partial class GoalSeekDialog : Dialog, GoalSeekCommand.IGoalSeekHost {
		
		/// <summary>
		/// Validators are attached before anything else is used; the timer is created here but only
		/// runs between StartStatus and StopStatus.
		/// </summary>
		internal GoalSeekDialog(SpreadsheetGear.IWorkbookSet workbookSet) : base(workbookSet) {
			InitializeComponent();
			InitializeHighDpi();
			
			_validatorTargetCell = this.AddValidator(textBoxTargetCell, true);
			_validatorTargetCell.InvalidValueMessage = "Requires a single cell containing a formula which results in a number.";
			_validatorTargetCell.AutoAppendAddress = true;

			_validatorTargetValue = this.AddValidator(textBoxTargetValue, ValidatorValueKind.Number, 0.0, 0.0);
			_validatorTargetValue.AutoAppendAddress = true;

			_validatorChangingCell = this.AddValidator(textBoxChangingCell, true);
			_validatorChangingCell.InvalidValueMessage = "Requires a single cell which is not protected.";
			_validatorChangingCell.AutoAppendAddress = true;
			
			_statusTimer = new Timer();
			_statusTimer.Tick += new EventHandler(TimerTick);
		}

		// Cause the current value to be updated (if this update happens before
		// StartStopGoalSeeking is called, we will get the wrong current value because
		// this display does not get updated unless there is a calculation event).
		internal override bool CheckStateChange(Dialog.StateChangeEventArgs e) {
			// Selection and edit changes only mark the displayed value as stale; ValidateStateEx
			// does the actual refresh.
			switch(e.GetKind()) {
				case Dialog.StateChangeEventArgs.Kind.ActiveCellOrRangeSelection:
				case Dialog.StateChangeEventArgs.Kind.WorkbookEdited:					
					this._updateCurrentValue = true;
					break;
			}
			
			// Reports a change if the base saw one (which also flags the controls for re-enabling)
			// or if the current value is stale, so a selection change alone still counts.
			return (this._updateControls = base.CheckStateChange(e)) || this._updateCurrentValue;
		}
		
		/// <summary>
		/// Setting both flags before ValidateStateEx forces a full first refresh of the enabled
		/// states and the current value.
		/// </summary>
		internal override void InitEx() {
			InitTargetCell();
			InitStatus("Ready");
			this._updateControls = this._updateCurrentValue = true;
			ValidateStateEx();
		}

		/// <summary>
		/// Only the two cell boxes are checked here, and any other sender counts as valid; an
		/// exception while evaluating a malformed address marks the box invalid instead of
		/// propagating.
		/// </summary>
		internal override bool ValidateEx(object sender) {
			bool valid = true;
			try {
				if(sender == this.textBoxTargetCell) 
					valid = this.IsTargetCellValid;
				else if(sender == this.textBoxChangingCell)
					valid = this.IsChangingCellValid;
			} catch(Exception) { 
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// A running seek continues only while the lock has non-manual, background calculation, the
		/// same condition RunGoalSeeker uses to go to the background. If that no longer holds, or
		/// the seeker's dialog is disposed, StartStopGoalSeeking takes its stop branch.
		/// </summary>
		private void CheckSeeking() {
			if(this.IsSeeking) {
				if(!this._goalSeeker.Dialog.IsDisposed) {
					IWorkbookSetLock workbookSetLock = this._goalSeeker.WorkbookSetLock;
					if(workbookSetLock.Calculation != SpreadsheetGear.Calculation.Manual && workbookSetLock.BackgroundCalculation)
						return;
				}
				this.StartStopGoalSeeking();
			}
		}

		internal override void ValidateStateEx() {
			this.CheckSeeking();
			// Controls are left untouched during a seek so that input stays as it was when the
			// seek started.
			if(this.IsSeeking)
				return;
			if(this._updateControls) {
				// One flag enables or disables every input together with the Start button.
				bool enabled = this.ActiveValidator.Valid;
				this.labelChangingCell.Enabled = enabled;
				this.labelCurrentValue.Enabled = enabled;
				this.labelCurrentValueInfo.Enabled = enabled;
				this.labelStatus.Enabled = enabled;
				this.labelStatusInfo.Enabled = enabled;
				this.labelTargetCell.Enabled = enabled;
				this.labelTargetValue.Enabled = enabled;
				this.textBoxChangingCell.Enabled = enabled; 
				this.textBoxTargetCell.Enabled = enabled; 
				this.textBoxTargetValue.Enabled = enabled; 
				this.buttonStartStop.Enabled = enabled; 
				this._updateControls = false;
			}
			if(this._updateCurrentValue) {
				// Falls back to 0.0 when the target cell text does not resolve, for example when
				// it is blank or there is no worksheet.
				double currentValue = 0.0;
				SpreadsheetGear.IRange targetCell = this.TargetCell;
				if(targetCell != null)
					currentValue = InternalRange.FromRange(targetCell).ToDouble();
				this.UpdateCurrentValue(currentValue);		
				this._updateCurrentValue = false;
			}
		}

		void OnCancelToolBarUpdate() {
			this.StopSeeking();
		}

		SpreadsheetGear.IRange ChangingCell {
			get {
				// While the recorded command is still valid, its cell overrides the text box, so
				// edits to the text do not redirect a seek already recorded.
				GoalSeekCommand command = this.ValidatedCommand;
				if(command != null)
					return command.GetWorkbookSelection();
				else
					return this.EvaluateRange(this.textBoxChangingCell.Text);
			}
		}

		bool IsChangingCellValid {
			get {
				SpreadsheetGear.IRange range = this.ChangingCell;
				// Needs exactly one cell that is either unlocked or on a sheet whose contents are
				// not protected.
				return range != null && range.CellCount == 1 && (!range.Locked || !range.Worksheet.ProtectContents);
			}
		}

		bool IsSeeking {
			get {
				return this._goalSeeker != null;
			}
		}

		bool IsTargetCellValid {
			get {
				SpreadsheetGear.IRange range = this.TargetCell;
				return range != null && range.CellCount == 1 && InternalRange.FromRange(range).HasFormula();
			}
		}

		bool IsTargetValueValid {
			get {
				return this._validatorTargetValue.IsValueValid;
			}
		}

		SpreadsheetGear.IRange TargetCell {
			get {
				GoalSeekCommand command = this.ValidatedCommand;
				if(command != null)
					return command.GetActiveCell();
				else
					return this.EvaluateRange(this.textBoxTargetCell.Text);
			}
		}

		double TargetValue {
			get { 
				return this._validatorTargetValue.Value;
			}
		}

		private void Close_Click(object sender, System.EventArgs e) { 
			this.Close();
		}

		internal override void Form_Closing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e) {
			this.StopSeeking();
		}

		private void StartStop_Click(object sender, System.EventArgs e) { 
			this.StartStopGoalSeeking();
		}

		private void TimerTick(object sender, System.EventArgs e) {
			this.UpdateStatus();
		}

		
		/// <summary>
		/// Returns null without a worksheet; the validity checks treat null as invalid.
		/// </summary>
		private SpreadsheetGear.IRange EvaluateRange(string formula) { 

			if(this.ActiveValidator.HasWorksheet())
				return Worksheet.EvaluateRange(formula);
			else
				return null;
		}

		private string GetAddress(SpreadsheetGear.IRange range) {
			return this.WorkbookSet.GetAddress(range.Row, range.Column); 
		}

		private void InitStatus(string status) {

			this.labelStatus.Text = status;
		}

		private void InitTargetCell() {

			// Keeps text the user already typed and seeds the box from the active cell only when
			// it is blank.
			if(this.textBoxTargetCell.Text.Length == 0)
				this.textBoxTargetCell.Text = this.ActiveValidator.HasValidActiveCell ? this.GetAddress(this.ActiveCell) : "";
		}

		private void StartStopGoalSeeking() {

			// Start path: all three validators must be valid, otherwise only the status changes.
			if(!this.IsSeeking) {
				this.StartValidationAutoAppend();
				try {
					if(this._validatorTargetCell.Valid && this._validatorTargetValue.Valid && this._validatorChangingCell.Valid) {
						SpreadsheetGear.IRange targetCell = this.TargetCell;
						double targetValue = this.TargetValue;
						SpreadsheetGear.IRange changingCell = this.ChangingCell;

						// The command is executed before the seeker exists so that
						// ValidatedCommand sees it as the current undo.
						this._command = new GoalSeekCommand(this, targetCell, changingCell);
						this.ExecuteCommand(this._command);
						this._goalSeeker = new GoalSeeker(this, targetCell, targetValue, changingCell, new GoalSeekerBase.IGoalSeekIterator());
						// Returns false when the seek already ran synchronously. StartStatus still
						// runs, and then Finish calls StopStatus, which stops the timer and resets
						// the button straight away.
						bool fastCalculation = this.RunGoalSeeker();
						this.StartStatus();
						if(!fastCalculation && this._goalSeeker != null)
							this._goalSeeker.Finish();
					} else {
						this.InitStatus("Invalid input value.");
					}
				} finally {
					this.EndValidationAutoAppend();
				}
			} else {
				// The count is read before Terminate, giving for example "Stopped with 37
				// iterations remaining".
				string status = String.Format("Stopped with {0} iterations remaining", this._goalSeeker.IterationsRemaining);
				this._goalSeeker.Terminate();
				this.StopStatus(status); 
			}
		}

		void StopSeeking() { 
			if(this.IsSeeking)  
				this._goalSeeker.Terminate();
		}

		private void StartStatus() { 
			this.InitStatus("Seeking...");
			this.buttonStartStop.Text = "&Stop";
			this._statusTimer.Interval = 250;
			this._statusTimer.Start();
		}

		GoalSeekCommand ValidatedCommand {
			get {
				GoalSeekCommand command = this._command;
				// A command stays usable only while its worksheet is alive and it is still the
				// current undo; otherwise it is dropped, and later reads fall back to the text
				// boxes.
				if(command != null && !((WorksheetImpl)command.GetActiveCell().Worksheet).IsDisposed && this.CommandManager.CurrentUndo == command)
					return command;
				this._command = null;
				return null;
			}
		}

		/// <summary>
		/// ApplyResult runs while _goalSeeker is still set. _goalSeeker is then cleared before
		/// ValidateStateEx, whose IsSeeking check would otherwise skip the refresh. Finally the
		/// changing cell is selected and the command is released.
		/// </summary>
		private void StopStatus(string status) { 
			this.StartValidationAutoAppend();
			try {
				this.CommandManager.DontClearCommandsCoreEvents = true;
				this._goalSeeker.ApplyResult();
				this.CommandManager.DontClearCommandsCoreEvents = false;
				this._goalSeeker = null;

				this._statusTimer.Stop();
				this.UpdateStatus(status);
				
				this.buttonStartStop.Text = "&Start"; 
				this.ValidateStateEx();

				GoalSeekCommand command = this.ValidatedCommand;
				if(command != null) {
					command.SelectChangingCell();
					this._command = null;
				}
			} finally {
				this.EndValidationAutoAppend();
			}
		}

		private void UpdateCurrentValue(double val) { 
			this.UpdateCurrentValue(val.ToString());
		}

		private void UpdateCurrentValue(string text) { 
			this.labelCurrentValue.Text = text;
			this.labelCurrentValue.Update();
		}

		private void UpdateStatus() { 
			// CheckSeeking may end the seek on this tick; the labels are updated only if it is
			// still running.
			this.CheckSeeking();
			if(this.IsSeeking) {
				this.UpdateStatus(String.Format("{0} iterations left.", this._goalSeeker.IterationsRemaining));
				this.UpdateCurrentValue(this._goalSeeker.CurrentValue);
			}
		}

		private void UpdateStatus(string status) { 
			this.labelStatus.Text = status;
			this.labelStatus.Update();
		}

		// Returns true if the goal seek runs as a background calculation, returns
		// false if it has already run to its end.
		private bool RunGoalSeeker() { 
			lock(this) {
				var goalSeeker = this._goalSeeker;
				if(goalSeeker == null)
					return false;
				IWorkbookSetLock workbookSetLock = goalSeeker.WorkbookSetLock;
				workbookSetLock.GetLock();
				try {
					if(workbookSetLock.Calculation != SpreadsheetGear.Calculation.Manual && workbookSetLock.BackgroundCalculation) {
						workbookSetLock.GoalSeeker = goalSeeker;
						if(workbookSetLock.DependencyManager.CalculationInProgress == false)
							goalSeeker.Complete();
						return true;
					} else {
						goalSeeker.GoalSeek();
						return false;
					}
				} finally {
					workbookSetLock.ReleaseLock();
				}
			}
		}

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing) { 
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent() {

			this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonStartStop = new System.Windows.Forms.Button();
			this.textBoxTargetCell = new System.Windows.Forms.TextBox();
			this.textBoxTargetValue = new System.Windows.Forms.TextBox();
			this.labelTargetCell = new System.Windows.Forms.Label();
			this.labelTargetValue = new System.Windows.Forms.Label();
			this.labelChangingCell = new System.Windows.Forms.Label();
			this.textBoxChangingCell = new System.Windows.Forms.TextBox();
			this.labelCurrentValueInfo = new System.Windows.Forms.Label();
			this.labelCurrentValue = new System.Windows.Forms.Label();
			this.labelStatusInfo = new System.Windows.Forms.Label();
			this.labelStatus = new System.Windows.Forms.Label();
			this.tableLayoutPanelMain.SuspendLayout();
			this.tableLayoutPanelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanelMain
			// 
			this.tableLayoutPanelMain.AutoSize = true;
			this.tableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelMain.ColumnCount = 4;
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelButtons, 3, 0);
			this.tableLayoutPanelMain.Controls.Add(this.textBoxTargetCell, 1, 0);
			this.tableLayoutPanelMain.Controls.Add(this.textBoxTargetValue, 1, 2);
			this.tableLayoutPanelMain.Controls.Add(this.labelTargetCell, 0, 0);
			this.tableLayoutPanelMain.Controls.Add(this.labelTargetValue, 0, 2);
			this.tableLayoutPanelMain.Controls.Add(this.labelChangingCell, 0, 4);
			this.tableLayoutPanelMain.Controls.Add(this.textBoxChangingCell, 1, 4);
			this.tableLayoutPanelMain.Controls.Add(this.labelCurrentValueInfo, 0, 6);
			this.tableLayoutPanelMain.Controls.Add(this.labelCurrentValue, 1, 6);
			this.tableLayoutPanelMain.Controls.Add(this.labelStatusInfo, 0, 8);
			this.tableLayoutPanelMain.Controls.Add(this.labelStatus, 1, 8);
			this.tableLayoutPanelMain.Location = new System.Drawing.Point(10, 10);
			this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(10);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			this.tableLayoutPanelMain.RowCount = 10;
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.Size = new System.Drawing.Size(304, 154);
			this.tableLayoutPanelMain.TabIndex = 0;
			// 
			// tableLayoutPanelButtons
			// 
			this.tableLayoutPanelButtons.AutoSize = true;
			this.tableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelButtons.ColumnCount = 1;
			this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelButtons.Controls.Add(this.buttonClose, 0, 1);
			this.tableLayoutPanelButtons.Controls.Add(this.buttonStartStop, 0, 0);
			this.tableLayoutPanelButtons.Location = new System.Drawing.Point(220, 0);
			this.tableLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
			this.tableLayoutPanelButtons.RowCount = 2;
			this.tableLayoutPanelMain.SetRowSpan(this.tableLayoutPanelButtons, 7);
			this.tableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanelButtons.Size = new System.Drawing.Size(81, 58);
			this.tableLayoutPanelButtons.TabIndex = 10;
			// 
			// buttonClose
			// 
			this.buttonClose.AutoSize = true;
			this.buttonClose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(3, 32);
			this.buttonClose.MinimumSize = new System.Drawing.Size(75, 0);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 1;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.Close_Click);
			// 
			// buttonStartStop
			// 
			this.buttonStartStop.AutoSize = true;
			this.buttonStartStop.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.buttonStartStop.Location = new System.Drawing.Point(3, 3);
			this.buttonStartStop.MinimumSize = new System.Drawing.Size(75, 0);
			this.buttonStartStop.Name = "buttonStartStop";
			this.buttonStartStop.Size = new System.Drawing.Size(75, 23);
			this.buttonStartStop.TabIndex = 0;
			this.buttonStartStop.Text = "&Start";
			this.buttonStartStop.UseVisualStyleBackColor = true;
			this.buttonStartStop.Click += new System.EventHandler(this.StartStop_Click);
			// 
			// textBoxTargetCell
			// 
			this.textBoxTargetCell.Location = new System.Drawing.Point(84, 3);
			this.textBoxTargetCell.Name = "textBoxTargetCell";
			this.textBoxTargetCell.Size = new System.Drawing.Size(120, 20);
			this.textBoxTargetCell.TabIndex = 1;
			// 
			// textBoxTargetValue
			// 
			this.textBoxTargetValue.Location = new System.Drawing.Point(84, 34);
			this.textBoxTargetValue.Name = "textBoxTargetValue";
			this.textBoxTargetValue.Size = new System.Drawing.Size(120, 20);
			this.textBoxTargetValue.TabIndex = 3;
			// 
			// labelTargetCell
			// 
			this.labelTargetCell.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelTargetCell.AutoSize = true;
			this.labelTargetCell.Location = new System.Drawing.Point(3, 6);
			this.labelTargetCell.Name = "labelTargetCell";
			this.labelTargetCell.Size = new System.Drawing.Size(60, 13);
			this.labelTargetCell.TabIndex = 0;
			this.labelTargetCell.Text = "Target &cell:";
			// 
			// labelTargetValue
			// 
			this.labelTargetValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelTargetValue.AutoSize = true;
			this.labelTargetValue.Location = new System.Drawing.Point(3, 37);
			this.labelTargetValue.Name = "labelTargetValue";
			this.labelTargetValue.Size = new System.Drawing.Size(70, 13);
			this.labelTargetValue.TabIndex = 2;
			this.labelTargetValue.Text = "Target &value:";
			// 
			// labelChangingCell
			// 
			this.labelChangingCell.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelChangingCell.AutoSize = true;
			this.labelChangingCell.Location = new System.Drawing.Point(3, 68);
			this.labelChangingCell.Name = "labelChangingCell";
			this.labelChangingCell.Size = new System.Drawing.Size(66, 13);
			this.labelChangingCell.TabIndex = 4;
			this.labelChangingCell.Text = "Change c&ell:";
			// 
			// textBoxChangingCell
			// 
			this.textBoxChangingCell.Location = new System.Drawing.Point(84, 65);
			this.textBoxChangingCell.Name = "textBoxChangingCell";
			this.textBoxChangingCell.Size = new System.Drawing.Size(120, 20);
			this.textBoxChangingCell.TabIndex = 5;
			// 
			// labelCurrentValueInfo
			// 
			this.labelCurrentValueInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelCurrentValueInfo.AutoSize = true;
			this.labelCurrentValueInfo.Location = new System.Drawing.Point(3, 108);
			this.labelCurrentValueInfo.Name = "labelCurrentValueInfo";
			this.labelCurrentValueInfo.Size = new System.Drawing.Size(73, 13);
			this.labelCurrentValueInfo.TabIndex = 6;
			this.labelCurrentValueInfo.Text = "Current value:";
			// 
			// labelCurrentValue
			// 
			this.labelCurrentValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelCurrentValue.AutoSize = true;
			this.tableLayoutPanelMain.SetColumnSpan(this.labelCurrentValue, 2);
			this.labelCurrentValue.Location = new System.Drawing.Point(84, 108);
			this.labelCurrentValue.Name = "labelCurrentValue";
			this.labelCurrentValue.Size = new System.Drawing.Size(22, 13);
			this.labelCurrentValue.TabIndex = 7;
			this.labelCurrentValue.Text = "0.0";
			// 
			// labelStatusInfo
			// 
			this.labelStatusInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelStatusInfo.AutoSize = true;
			this.labelStatusInfo.Location = new System.Drawing.Point(3, 131);
			this.labelStatusInfo.Name = "labelStatusInfo";
			this.labelStatusInfo.Size = new System.Drawing.Size(75, 13);
			this.labelStatusInfo.TabIndex = 8;
			this.labelStatusInfo.Text = "Current status:";
			// 
			// labelStatus
			// 
			this.labelStatus.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelStatus.AutoSize = true;
			this.tableLayoutPanelMain.SetColumnSpan(this.labelStatus, 3);
			this.labelStatus.Location = new System.Drawing.Point(84, 131);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(33, 13);
			this.labelStatus.TabIndex = 9;
			this.labelStatus.Text = "None";
			// 
			// GoalSeekDialog
			// 
			this.AcceptButton = this.buttonStartStop;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(344, 197);
			this.Controls.Add(this.tableLayoutPanelMain);
			this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default, "GoalSeekDialogLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.GoalSeekDialogLocation;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GoalSeekDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Goal Seek";
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.tableLayoutPanelMain.PerformLayout();
			this.tableLayoutPanelButtons.ResumeLayout(false);
			this.tableLayoutPanelButtons.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private partial class GoalSeeker : GoalSeekerBase {

			/// <summary>
			/// Keeps the owning dialog so the seeker can check whether it is still the dialog's
			/// active seeker.
			/// </summary>
			internal GoalSeeker(GoalSeekDialog form, SpreadsheetGear.IRange targetCell, double targetValue, SpreadsheetGear.IRange variableCell, GoalSeekerBase.IGoalSeekIterator iterator)
				: base(targetCell, targetValue, variableCell, iterator) {
				this.form = form;
			}

			internal void Finish() {
				// A seeker that is no longer the dialog's current one is ignored, so a finished
				// earlier seek cannot reset a later one.
				if(this.form._goalSeeker == this)
					this.form.StopStatus(base.Succeeded ? "Target value achieved." : "No solution found.");
			}

			internal override bool Next() {
				bool more = false;
				// A replaced or terminated seeker reports no further iterations. When iteration
				// ends, BeginInvoke queues Finish on the dialog's thread instead of calling it
				// here.
				if(this.form._goalSeeker == this) {
					more = !base.IsTerminated && base.Next();
					if(!more)
						this.form.BeginInvoke(new Action(Finish));
				}
				return more;
			}
		}
	}
}
