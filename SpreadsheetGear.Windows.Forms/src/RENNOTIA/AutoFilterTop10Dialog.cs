/*
 * Shows a dialog that picks a top or bottom filter, by item count or by percent, with a whole
 * number from 1 to 500, for one autofilter field. InitEx reads an AutoFilterDialogInfo from
 * ActivateInfo, stores it through InitFields, and sets the radio buttons and number from it. SetEx
 * turns the radio buttons and number into an AutoFilterCommand through MakeCommand, aimed at the
 * range from ActiveValidator, and executes it. The stored info supplies the field name for the
 * title, the field index for the command, and the operators and criteria used to preset the
 * controls.
 */
using SpreadsheetGear;
using SpreadsheetGear.Windows.Forms;
using System;
using System.Windows.Forms;

namespace RENNOTIA
{
    namespace Windows.Forms {
        partial class AutoFilterTop10Dialog : Dialog
        {
            #region Member Variables

            /// <summary>
            /// Created in the constructor to accept only integers from 1 to 500, the same bounds as
            /// the designer's Minimum and Maximum. CriteriaValue reads and writes the number
            /// through it.
            /// </summary>
            private NumericValidator _validatorCriteria;
            private System.Windows.Forms.TableLayoutPanel tableLayoutPanelTopBottom;
            private System.ComponentModel.IContainer components;
            private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
            private System.Windows.Forms.TableLayoutPanel tableLayoutPanelButtons;
            private System.Windows.Forms.Button buttonClose;
            private System.Windows.Forms.Button buttonFilter;
            private LineLabel lineLabelCriteria;
            private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCriteria;
            private System.Windows.Forms.Button buttonOK;

            private DialogRadioButton radioButtonTop;
            private DialogRadioButton radioButtonBottom;
            private System.Windows.Forms.NumericUpDown numericUpDownCriteria;
            private System.Windows.Forms.TableLayoutPanel tableLayoutPanelItemsPercent;
            private DialogRadioButton radioButtonItems;
            private DialogRadioButton radioButtonPercent;
            #endregion
            
            /// <summary>
            /// InitializeComponent must run first, because InitializeHighDpi and
            /// AddNumericValidator both use numericUpDownCriteria, which is null until the designer
            /// code creates it.
            /// </summary>
            internal AutoFilterTop10Dialog(SpreadsheetGear.IWorkbookSet workbookSet)
                : base(workbookSet)
            {
                InitializeComponent();
                InitializeHighDpi();
                _validatorCriteria = AddNumericValidator(numericUpDownCriteria, ValidationType.Integer, 1d, 500d);
            }
        
            #region Properties
        
            /// <summary>
            /// Gives the number box as the control that should take focus.
            /// </summary>
            internal override Control FocusControl
            {
                get {return numericUpDownCriteria;}
            }

            /// <summary>
            /// Stays null until InitFields receives info from ActivateInfo. HasAutoFilterInfo tests
            /// for this, and InitEx presets nothing while it is null.
            /// </summary>
            private AutoFilterDialogInfo _autoFilterInfo;

            #endregion
        
            #region Properties for controls
                        
            bool IsCheckedBottom
            {
                get {return radioButtonBottom.Checked;}
                set {radioButtonBottom.Checked = value;}	
            }
            
            bool IsCheckedItems
            {
                get {return radioButtonItems.Checked;}
                set {radioButtonItems.Checked = value;}	
            }
            
            bool IsCheckedPercent
            {
                get {return radioButtonPercent.Checked;}
                set {radioButtonPercent.Checked = value;}	
            }
            
            bool IsCheckedTop
            {
                get {return radioButtonTop.Checked;}
                set {radioButtonTop.Checked = value;}	
            }
            
            /// <summary>
            /// The getter parses through the validator and the setter writes text, so the shown
            /// value goes through the validator rather than NumericUpDown.Value.
            /// </summary>
            int CriteriaValue
            {
                get {return _validatorCriteria.GetIntValue();}
                set {_validatorCriteria.SetText(value.ToString());}
            }
            
            #endregion
            
            #region Event Handlers
            /// <summary>
            /// OK and Filter both go through Apply and differ only in the flag they pass.
            /// </summary>
            private void OK_Click(object sender, System.EventArgs e)
            {
                Apply(sender, true);
            }

            private void Filter_Click(object sender, System.EventArgs e)
            {
                Apply(sender, false);
            }

            private void Close_Click(object sender, System.EventArgs e)
            {
                Close();
            }
            #endregion



            /// <summary>
            /// Passes FixMargin the same padding as the designer, with 6 at the top, after the base
            /// class has done its own high-DPI work.
            /// </summary>
            protected override void InitializeHighDpi() {
                base.InitializeHighDpi();
                FixMargin(numericUpDownCriteria, new Padding(3, 6, 3, 3));
            }

            /// <summary> Clean up any resources being used.</summary>
            protected override void Dispose( bool disposing )
            {
                // Disposes the designer's components only on an explicit dispose and not from a
                // finalizer, then always lets the base form clean up.
                if( disposing && components != null )
                    components.Dispose();
                base.Dispose( disposing );
            }

            #region Windows Form Designer generated code
            /// <summary> Required method for Designer support - do not modify 
            /// the contents of this method with the code editor.</summary>
            private void InitializeComponent()
            {
                this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
                this.lineLabelCriteria = new LineLabel();
                this.tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
                this.buttonFilter = new System.Windows.Forms.Button();
                this.buttonOK = new System.Windows.Forms.Button();
                this.buttonClose = new System.Windows.Forms.Button();
                this.tableLayoutPanelCriteria = new System.Windows.Forms.TableLayoutPanel();
                this.tableLayoutPanelTopBottom = new System.Windows.Forms.TableLayoutPanel();
                this.radioButtonTop = new DialogRadioButton();
                this.radioButtonBottom = new DialogRadioButton();
                this.numericUpDownCriteria = new System.Windows.Forms.NumericUpDown();
                this.tableLayoutPanelItemsPercent = new System.Windows.Forms.TableLayoutPanel();
                this.radioButtonItems = new DialogRadioButton();
                this.radioButtonPercent = new DialogRadioButton();
                this.tableLayoutPanelMain.SuspendLayout();
                this.tableLayoutPanelButtons.SuspendLayout();
                this.tableLayoutPanelCriteria.SuspendLayout();
                this.tableLayoutPanelTopBottom.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCriteria)).BeginInit();
                this.tableLayoutPanelItemsPercent.SuspendLayout();
                this.SuspendLayout();
                // 
                // tableLayoutPanelMain
                // 
                this.tableLayoutPanelMain.AutoSize = true;
                this.tableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.tableLayoutPanelMain.ColumnCount = 1;
                this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
                this.tableLayoutPanelMain.Controls.Add(this.lineLabelCriteria, 0, 0);
                this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelButtons, 0, 3);
                this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelCriteria, 0, 1);
                this.tableLayoutPanelMain.Location = new System.Drawing.Point(10, 10);
                this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(10);
                this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
                this.tableLayoutPanelMain.RowCount = 4;
                this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
                this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
                this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
                this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
                this.tableLayoutPanelMain.Size = new System.Drawing.Size(256, 124);
                this.tableLayoutPanelMain.TabIndex = 0;
                // 
                // lineLabelCriteria
                // 
                this.lineLabelCriteria.Dock = System.Windows.Forms.DockStyle.Top;
                this.lineLabelCriteria.Location = new System.Drawing.Point(3, 3);
                this.lineLabelCriteria.Name = "lineLabelCriteria";
                this.lineLabelCriteria.Size = new System.Drawing.Size(250, 15);
                this.lineLabelCriteria.TabIndex = 0;
                this.lineLabelCriteria.Text = "Criteria";
                // 
                // tableLayoutPanelButtons
                // 
                this.tableLayoutPanelButtons.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
                this.tableLayoutPanelButtons.AutoSize = true;
                this.tableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.tableLayoutPanelButtons.ColumnCount = 3;
                this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
                this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
                this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
                this.tableLayoutPanelButtons.Controls.Add(this.buttonFilter, 0, 0);
                this.tableLayoutPanelButtons.Controls.Add(this.buttonOK, 0, 0);
                this.tableLayoutPanelButtons.Controls.Add(this.buttonClose, 2, 0);
                this.tableLayoutPanelButtons.Location = new System.Drawing.Point(13, 92);
                this.tableLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
                this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
                this.tableLayoutPanelButtons.RowCount = 1;
                this.tableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
                this.tableLayoutPanelButtons.Size = new System.Drawing.Size(243, 29);
                this.tableLayoutPanelButtons.TabIndex = 2;
                // 
                // buttonFilter
                // 
                this.buttonFilter.AutoSize = true;
                this.buttonFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.buttonFilter.Location = new System.Drawing.Point(84, 3);
                this.buttonFilter.MinimumSize = new System.Drawing.Size(75, 0);
                this.buttonFilter.Name = "buttonFilter";
                this.buttonFilter.Size = new System.Drawing.Size(75, 23);
                this.buttonFilter.TabIndex = 1;
                this.buttonFilter.Text = "&Filter";
                this.buttonFilter.UseVisualStyleBackColor = true;
                this.buttonFilter.Click += new System.EventHandler(this.Filter_Click);
                // 
                // buttonOK
                // 
                this.buttonOK.AutoSize = true;
                this.buttonOK.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.buttonOK.Location = new System.Drawing.Point(3, 3);
                this.buttonOK.MinimumSize = new System.Drawing.Size(75, 0);
                this.buttonOK.Name = "buttonOK";
                this.buttonOK.Size = new System.Drawing.Size(75, 23);
                this.buttonOK.TabIndex = 0;
                this.buttonOK.Text = "OK";
                this.buttonOK.UseVisualStyleBackColor = true;
                this.buttonOK.Click += new System.EventHandler(this.OK_Click);
                // 
                // buttonClose
                // 
                this.buttonClose.AutoSize = true;
                this.buttonClose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.buttonClose.Location = new System.Drawing.Point(165, 3);
                this.buttonClose.MinimumSize = new System.Drawing.Size(75, 0);
                this.buttonClose.Name = "buttonClose";
                this.buttonClose.Size = new System.Drawing.Size(75, 23);
                this.buttonClose.TabIndex = 2;
                this.buttonClose.Text = "Close";
                this.buttonClose.UseVisualStyleBackColor = true;
                this.buttonClose.Click += new System.EventHandler(this.Close_Click);
                // 
                // tableLayoutPanelCriteria
                // 
                this.tableLayoutPanelCriteria.AutoSize = true;
                this.tableLayoutPanelCriteria.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.tableLayoutPanelCriteria.ColumnCount = 5;
                this.tableLayoutPanelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
                this.tableLayoutPanelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
                this.tableLayoutPanelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
                this.tableLayoutPanelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
                this.tableLayoutPanelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
                this.tableLayoutPanelCriteria.Controls.Add(this.tableLayoutPanelTopBottom, 0, 0);
                this.tableLayoutPanelCriteria.Controls.Add(this.numericUpDownCriteria, 2, 0);
                this.tableLayoutPanelCriteria.Controls.Add(this.tableLayoutPanelItemsPercent, 4, 0);
                this.tableLayoutPanelCriteria.Location = new System.Drawing.Point(3, 24);
                this.tableLayoutPanelCriteria.Name = "tableLayoutPanelCriteria";
                this.tableLayoutPanelCriteria.RowCount = 1;
                this.tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
                this.tableLayoutPanelCriteria.Size = new System.Drawing.Size(250, 52);
                this.tableLayoutPanelCriteria.TabIndex = 1;
                // 
                // tableLayoutPanelTopBottom
                // 
                this.tableLayoutPanelTopBottom.AutoSize = true;
                this.tableLayoutPanelTopBottom.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.tableLayoutPanelTopBottom.ColumnCount = 1;
                this.tableLayoutPanelTopBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
                this.tableLayoutPanelTopBottom.Controls.Add(this.radioButtonTop, 0, 0);
                this.tableLayoutPanelTopBottom.Controls.Add(this.radioButtonBottom, 0, 1);
                this.tableLayoutPanelTopBottom.Location = new System.Drawing.Point(3, 3);
                this.tableLayoutPanelTopBottom.Name = "tableLayoutPanelTopBottom";
                this.tableLayoutPanelTopBottom.RowCount = 2;
                this.tableLayoutPanelTopBottom.RowStyles.Add(new System.Windows.Forms.RowStyle());
                this.tableLayoutPanelTopBottom.RowStyles.Add(new System.Windows.Forms.RowStyle());
                this.tableLayoutPanelTopBottom.Size = new System.Drawing.Size(64, 46);
                this.tableLayoutPanelTopBottom.TabIndex = 0;
                // 
                // radioButtonTop
                // 
                this.radioButtonTop.AutoSize = true;
                this.radioButtonTop.Location = new System.Drawing.Point(3, 3);
                this.radioButtonTop.Name = "radioButtonTop";
                this.radioButtonTop.Size = new System.Drawing.Size(44, 17);
                this.radioButtonTop.TabIndex = 0;
                this.radioButtonTop.TabStop = true;
                this.radioButtonTop.Text = "&Top";
                this.radioButtonTop.UseVisualStyleBackColor = true;
                // 
                // radioButtonBottom
                // 
                this.radioButtonBottom.AutoSize = true;
                this.radioButtonBottom.Location = new System.Drawing.Point(3, 26);
                this.radioButtonBottom.Name = "radioButtonBottom";
                this.radioButtonBottom.Size = new System.Drawing.Size(58, 17);
                this.radioButtonBottom.TabIndex = 1;
                this.radioButtonBottom.TabStop = true;
                this.radioButtonBottom.Text = "&Bottom";
                this.radioButtonBottom.UseVisualStyleBackColor = true;
                // 
                // numericUpDownCriteria
                // 
                this.numericUpDownCriteria.Location = new System.Drawing.Point(88, 6);
                this.numericUpDownCriteria.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
                this.numericUpDownCriteria.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
                this.numericUpDownCriteria.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.numericUpDownCriteria.Name = "numericUpDownCriteria";
                this.numericUpDownCriteria.Size = new System.Drawing.Size(70, 20);
                this.numericUpDownCriteria.TabIndex = 1;
                this.numericUpDownCriteria.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
                // 
                // tableLayoutPanelItemsPercent
                // 
                this.tableLayoutPanelItemsPercent.AutoSize = true;
                this.tableLayoutPanelItemsPercent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.tableLayoutPanelItemsPercent.ColumnCount = 1;
                this.tableLayoutPanelItemsPercent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
                this.tableLayoutPanelItemsPercent.Controls.Add(this.radioButtonItems, 0, 0);
                this.tableLayoutPanelItemsPercent.Controls.Add(this.radioButtonPercent, 0, 1);
                this.tableLayoutPanelItemsPercent.Location = new System.Drawing.Point(179, 3);
                this.tableLayoutPanelItemsPercent.Name = "tableLayoutPanelItemsPercent";
                this.tableLayoutPanelItemsPercent.RowCount = 2;
                this.tableLayoutPanelItemsPercent.RowStyles.Add(new System.Windows.Forms.RowStyle());
                this.tableLayoutPanelItemsPercent.RowStyles.Add(new System.Windows.Forms.RowStyle());
                this.tableLayoutPanelItemsPercent.Size = new System.Drawing.Size(68, 46);
                this.tableLayoutPanelItemsPercent.TabIndex = 2;
                // 
                // radioButtonItems
                // 
                this.radioButtonItems.AutoSize = true;
                this.radioButtonItems.Location = new System.Drawing.Point(3, 3);
                this.radioButtonItems.Name = "radioButtonItems";
                this.radioButtonItems.Size = new System.Drawing.Size(50, 17);
                this.radioButtonItems.TabIndex = 0;
                this.radioButtonItems.TabStop = true;
                this.radioButtonItems.Text = "&Items";
                this.radioButtonItems.UseVisualStyleBackColor = true;
                // 
                // radioButtonPercent
                // 
                this.radioButtonPercent.AutoSize = true;
                this.radioButtonPercent.Location = new System.Drawing.Point(3, 26);
                this.radioButtonPercent.Name = "radioButtonPercent";
                this.radioButtonPercent.Size = new System.Drawing.Size(62, 17);
                this.radioButtonPercent.TabIndex = 1;
                this.radioButtonPercent.TabStop = true;
                this.radioButtonPercent.Text = "&Percent";
                this.radioButtonPercent.UseVisualStyleBackColor = true;
                // 
                // AutoFilterTop10Dialog
                // 
                this.AcceptButton = this.buttonOK;
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.AutoSize = true;
                this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.CancelButton = this.buttonClose;
                this.ClientSize = new System.Drawing.Size(292, 175);
                this.Controls.Add(this.tableLayoutPanelMain);
                this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default, "AutoFilterTop10DialogLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                this.Location = global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.AutoFilterTop10DialogLocation;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "AutoFilterTop10Dialog";
                this.ShowIcon = false;
                this.ShowInTaskbar = false;
                this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                this.Text = "Top 10 Filter";
                this.tableLayoutPanelMain.ResumeLayout(false);
                this.tableLayoutPanelMain.PerformLayout();
                this.tableLayoutPanelButtons.ResumeLayout(false);
                this.tableLayoutPanelButtons.PerformLayout();
                this.tableLayoutPanelCriteria.ResumeLayout(false);
                this.tableLayoutPanelCriteria.PerformLayout();
                this.tableLayoutPanelTopBottom.ResumeLayout(false);
                this.tableLayoutPanelTopBottom.PerformLayout();
                ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCriteria)).EndInit();
                this.tableLayoutPanelItemsPercent.ResumeLayout(false);
                this.tableLayoutPanelItemsPercent.PerformLayout();
                this.ResumeLayout(false);
                this.PerformLayout();

            }
            #endregion

            internal AutoFilterDialogInfo AutoFilterInfo {
                get { return _autoFilterInfo; }
            }

            internal bool HasAutoFilterInfo {
                get { return AutoFilterInfo != null; }
            }

            /// <summary>
            /// Returns false for every state change.
            /// </summary>
            internal override bool CheckStateChange(StateChangeInfo e)
            {
                return false;
            }

            internal override void InitEx()
            {
                {
                    // If ActivateInfo is null or holds some other data type, no info is stored,
                    // and the designer's default of 10 stays in the box.
                    if (ActivateInfo != null)
                    {
                        var autoFilterInfo = ActivateInfo.GetData() as AutoFilterDialogInfo;
                        if (autoFilterInfo != null)
                            InitFields(autoFilterInfo);
                    }
                    if (HasAutoFilterInfo)
                    {
                        bool isTop;
                        bool isPercent;
                        int criteria = AutoFilterInfo.GetDefaultCriteria();

                        // Turns the default operator into the two radio choices. Any operator not
                        // listed falls into the Top and Items case. For example, Bottom10Percent
                        // gives Bottom and Percent.
                        switch (AutoFilterInfo.GetDefaultOperator()) {
                            case SpreadsheetGear.AutoFilterOperator.Bottom10Percent:
                            {
                                isTop     = false;
                                isPercent = true;
                                break;
                            }
                            case SpreadsheetGear.AutoFilterOperator.Bottom10Items:
                            {
                                isTop     = false;
                                isPercent = false;
                                break;
                            }
                            case SpreadsheetGear.AutoFilterOperator.Top10Items:
                            default:
                            {
                                isTop     = true;
                                isPercent = false;
                                break;
                            }
                            case SpreadsheetGear.AutoFilterOperator.Top10Percent:
                            {
                                isTop     = true;
                                isPercent = true;
                                break;
                            }
                        }
                        
                        // Uses the filter's current criteria only when its operator equals the
                        // default. Otherwise the default criteria stays. For example, with default
                        // Top10Items, a current Top10Items filter of 25 shows 25, while a current
                        // Bottom10Items filter shows the default number.
                        if (AutoFilterInfo.GetDefaultOperator() == AutoFilterInfo.GetOperator())
                            criteria = AutoFilterInfo.GetCriteria();
                        
                        // Only the chosen button of each pair is set true. Each pair sits in its
                        // own panel.
                        if (isTop)
                            IsCheckedTop = true;
                        else
                            IsCheckedBottom = true;
                        
                        if (isPercent)
                            IsCheckedPercent = true;
                        else
                            IsCheckedItems = true;
                        
                        CriteriaValue = criteria;
                    }
                }
            }

            /// <summary>
            /// Stores the info that the later MakeCommand call depends on, and puts the field name
            /// into the title.
            /// </summary>
            void InitFields(AutoFilterDialogInfo autoFilterInfo)
            {
                {
                    _autoFilterInfo = autoFilterInfo;
                    Title = "Top or Bottom Filter - " + AutoFilterInfo.GetFieldName();
                }
            }

            /// <summary>
            /// Builds the command from the current control state and the range held by
            /// ActiveValidator, then executes it.
            /// </summary>
            internal override void SetEx(object sender)
            {
            {
                var command = MakeCommand(ActiveValidator.GetRange());
                
                ExecuteCommand(command);
            }
            }

            /// <summary>
            /// Combines the two radio pairs into one of four operators. A false IsCheckedTop counts
            /// as Bottom and a false IsCheckedItems counts as Percent, so having neither button of
            /// a pair checked still picks an operator. For example, Top with Percent gives
            /// Top10Percent.
            /// </summary>
            SpreadsheetGear.Commands.Command MakeCommand(SpreadsheetGear.IRange range) {
            {
            
                SpreadsheetGear.AutoFilterOperator op;
            {
                int criteria = CriteriaValue;
                
                if (IsCheckedTop)
                {
                    if (IsCheckedItems)
                        op = SpreadsheetGear.AutoFilterOperator.Top10Items;
                    else
                        op = SpreadsheetGear.AutoFilterOperator.Top10Percent;
                }
                else
                {
                    if (IsCheckedItems)
                        op = SpreadsheetGear.AutoFilterOperator.Bottom10Items;
                    else
                        op = SpreadsheetGear.AutoFilterOperator.Bottom10Percent;
                }
            
            // Needs AutoFilterInfo to be set for the field index. The number from CriteriaValue
            // goes in as the criteria.
            return new AutoFilterCommand(range, AutoFilterInfo.GetFieldIndex(), criteria, null, op);
                }
            }
            }

            /// <summary>
            /// Does nothing here.
            /// </summary>
            internal override void ValidateStateEx()
            {
            }
        }
    }
}
