/*
 * Displays six built-in document properties of a workbook (title, subject, author, category,
 * keywords and comments) in text boxes and writes edits back as commands. SetWorkbook must run
 * before UpdateControls or ApplyChanges, because both read the stored workbook. SetWorkbook may
 * first have the property collection load itself from the document, then hands control to
 * InitializePanel. UpdateControls copies the property strings into the boxes. ApplyChanges maps
 * the text box passed as state to a property key and executes a value-change command only when the
 * text differs from the stored value.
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
using SpreadsheetGear.Commands;

	internal partial class DocumentPropertiesPanel : PanelBase
    {
        #region Instance Members
        
        /// <summary>
        /// Stays null until SetWorkbook, and is dereferenced without a check by UpdateControls and
        /// ApplyChanges.
        /// </summary>
        IWorkbook workbook = null;
        /// <summary>
        /// True only while UpdateControls is writing property values into the text boxes.
        /// </summary>
        bool updatingControls = false;
        /// <summary>
        /// Holds one binding per text box, each added by SetTextBoxDefs.
        /// </summary>
        ValueList<ControlBinding> bindings;

        /// <summary>
        /// This is the constructor used by the designer.
        /// </summary>
        private DocumentPropertiesPanel()
            : this(null)
        {
        }

        /// <summary>
        /// This is the constructor used at runtime.
        /// </summary>
        /// <param name="dialog">The parent dialog.</param>
        internal DocumentPropertiesPanel(Dialog dialog)
            : base(dialog)
        {
            InitializeComponent();

            // Runs after InitializeComponent so that the controls it works on already exist.
            this.LocalizeForms();

            // Must come before the SetTextBoxDefs calls below, which add to the list; the 6
            // matches those six text boxes.
            bindings.Initialize(6);

            // Ensure our text boxes will inform us when their text changes.
            SetTextBoxDefs(textBoxAuthor);
            SetTextBoxDefs(textBoxCategory);
            SetTextBoxDefs(textBoxComments);
            SetTextBoxDefs(textBoxKeywords);
            SetTextBoxDefs(textBoxSubject);
            SetTextBoxDefs(textBoxTitle);
        }
        /// <summary>
        /// Caps a box at 32767 characters and keeps the binding that CreateBinding(textBox, true)
        /// returns for it.
        /// </summary>
        private void SetTextBoxDefs(TextBox textBox)
        {
            textBox.MaxLength = 32767;
            bindings.Add(CreateBinding(textBox, true));
        }

        /// <summary>
        /// This method sets the workbook the panel will be working with.
        /// </summary>
        /// <param name="workbook">The loaded workbook.</param>
        internal void SetWorkbook(IWorkbook workbook)
        {
            this.workbook = workbook;

            // When the collection is empty, it is cast to BuiltinDocumentPropertiesImpl to load
            // values from the document; any other implementation makes the cast throw
            // InvalidCastException.
            if (workbook.BuiltinDocumentProperties.Count == 0)
                ((BuiltinDocumentPropertiesImpl)workbook.BuiltinDocumentProperties).TryLoadFromDocument(true, false);

            // Runs only after the workbook field is set and the properties are loaded.
            base.InitializePanel();
        }

        /// <summary>
        /// This method is called to initialize controls on the panel based on the current
        /// <see cref="SpreadsheetGear.IWorkbook"/>.
        /// </summary>
        internal override void UpdateControls()
        {
            // The flag brackets all six writes below and is cleared once they finish.
            updatingControls = true;
            
            IBuiltinDocumentProperties props = this.workbook.BuiltinDocumentProperties;

			// Load all the controls with property strings.

            ControlUtils.SetTextIfChanged(this.textBoxTitle, props.Title);
            ControlUtils.SetTextIfChanged(this.textBoxSubject, props.Subject);
            ControlUtils.SetTextIfChanged(this.textBoxAuthor, props.Author);
            ControlUtils.SetTextIfChanged(this.textBoxCategory, props.Category);
            ControlUtils.SetTextIfChanged(this.textBoxKeywords, props.Keywords);
            ControlUtils.SetTextIfChanged(this.textBoxComments, props.Comments);

            updatingControls = false;
        }

        /// <summary>
        /// This method is called when the default button is pressed (presumably because
        /// the user pressed the Enter key while on the panel).
        /// </summary>
        internal override void OnDefaultButtonPressed(object state)
        {
            // Enter takes the same path as Apply, passing the same state object through.
            ApplyChanges(state);
        }

        internal override string Description
        {
            get { return "Select document properties options"; }
        }

        /// <summary>
        /// Callers must pass one of the six text boxes as state; its identity picks the key, for
        /// example textBoxAuthor gives "Author".
        /// </summary>
        internal override bool ApplyChanges(object state)
        {
            TextBox textBox = state as TextBox;
            string key = null;

			// Find the document property corresponding to the TextBox that changed.

            if (textBox == textBoxTitle)
                key = "Title";
            else if (textBox == textBoxSubject)
                key = "Subject";
            else if (textBox == textBoxAuthor)
                key = "Author";
            else if (textBox == textBoxCategory)
                key = "Category";
            else if (textBox == textBoxKeywords)
                key = "Keywords";
            else if (textBox == textBoxComments)
                key = "Comments";

			// Get the current text from the TextBox and compare it to the
			// corresponding document property's Value.

            string value = textBox.Text;
            // Looks up the property by the key string chosen above.
            IDocumentProperty property = this.workbook.BuiltinDocumentProperties[key];

			// No new value in the TextBox?
			// There won't be if ApplyChanges is called when the value in the TextBox
			// hasn't changed but the Apply button happens to be enabled.

            if (!value.Equals(property.Value))
            {
				// Add a command that uses the new value in the TextBox to update
				// the document property.

				SetPropertyCommand command;
                // Example: Title holds "Budget" and the box holds "Budget Q2"; the strings differ,
                // so a command carrying "Budget Q2" is built and run. If Value is null or not a
                // string, Equals is false and the command also runs.
                command = new SetPropertyCommand(workbook, property, value);
                this.ExecuteCommand(command);
            }

            // Returns true whether or not a command was executed.
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing and when it is non-null,
            // before the base class cleans up.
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
            this.lineLabelDocumentProperties = new LineLabel();
            this.tableLayoutPanelProperties = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxAuthor = new System.Windows.Forms.TextBox();
            this.textBoxComments = new System.Windows.Forms.TextBox();
            this.textBoxKeywords = new System.Windows.Forms.TextBox();
            this.textBoxCategory = new System.Windows.Forms.TextBox();
            this.labelCategory = new System.Windows.Forms.Label();
            this.labelKeywords = new System.Windows.Forms.Label();
            this.labelComments = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.labelSubject = new System.Windows.Forms.Label();
            this.textBoxSubject = new System.Windows.Forms.TextBox();
            this.labelAuthor = new System.Windows.Forms.Label();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutPanelProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Controls.Add(this.lineLabelDocumentProperties, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelProperties, 0, 1);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelMain.MinimumSize = new System.Drawing.Size(280, 220);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
            this.tableLayoutPanelMain.RowCount = 2;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(420, 320);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // lineLabelDocumentProperties
            // 
            this.lineLabelDocumentProperties.Dock = System.Windows.Forms.DockStyle.Top;
            this.lineLabelDocumentProperties.Location = new System.Drawing.Point(11, 8);
            this.lineLabelDocumentProperties.Name = "lineLabelDocumentProperties";
            this.lineLabelDocumentProperties.Size = new System.Drawing.Size(398, 15);
            this.lineLabelDocumentProperties.TabIndex = 0;
            this.lineLabelDocumentProperties.TabStop = false;
            this.lineLabelDocumentProperties.Text = "Document properties";
            // 
            // tableLayoutPanelProperties
            // 
            this.tableLayoutPanelProperties.ColumnCount = 3;
            this.tableLayoutPanelProperties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelProperties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelProperties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanelProperties.Controls.Add(this.textBoxAuthor, 1, 2);
            this.tableLayoutPanelProperties.Controls.Add(this.textBoxComments, 1, 6);
            this.tableLayoutPanelProperties.Controls.Add(this.textBoxKeywords, 1, 5);
            this.tableLayoutPanelProperties.Controls.Add(this.textBoxCategory, 1, 4);
            this.tableLayoutPanelProperties.Controls.Add(this.labelCategory, 0, 4);
            this.tableLayoutPanelProperties.Controls.Add(this.labelKeywords, 0, 5);
            this.tableLayoutPanelProperties.Controls.Add(this.labelComments, 0, 6);
            this.tableLayoutPanelProperties.Controls.Add(this.labelTitle, 0, 0);
            this.tableLayoutPanelProperties.Controls.Add(this.textBoxTitle, 1, 0);
            this.tableLayoutPanelProperties.Controls.Add(this.labelSubject, 0, 1);
            this.tableLayoutPanelProperties.Controls.Add(this.textBoxSubject, 1, 1);
            this.tableLayoutPanelProperties.Controls.Add(this.labelAuthor, 0, 2);
            this.tableLayoutPanelProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelProperties.Location = new System.Drawing.Point(11, 29);
            this.tableLayoutPanelProperties.Name = "tableLayoutPanelProperties";
            this.tableLayoutPanelProperties.RowCount = 7;
            this.tableLayoutPanelProperties.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelProperties.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelProperties.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelProperties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelProperties.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelProperties.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelProperties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelProperties.Size = new System.Drawing.Size(398, 280);
            this.tableLayoutPanelProperties.TabIndex = 1;
            // 
            // textBoxAuthor
            // 
            this.textBoxAuthor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxAuthor.Location = new System.Drawing.Point(68, 55);
            this.textBoxAuthor.Name = "textBoxAuthor";
            this.textBoxAuthor.Size = new System.Drawing.Size(312, 20);
            this.textBoxAuthor.TabIndex = 5;
            // 
            // textBoxComments
            // 
            this.textBoxComments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxComments.Location = new System.Drawing.Point(68, 143);
            this.textBoxComments.Multiline = true;
            this.textBoxComments.Name = "textBoxComments";
            this.textBoxComments.Size = new System.Drawing.Size(312, 134);
            this.textBoxComments.TabIndex = 11;
            // 
            // textBoxKeywords
            // 
            this.textBoxKeywords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxKeywords.Location = new System.Drawing.Point(68, 117);
            this.textBoxKeywords.Name = "textBoxKeywords";
            this.textBoxKeywords.Size = new System.Drawing.Size(312, 20);
            this.textBoxKeywords.TabIndex = 9;
            // 
            // textBoxCategory
            // 
            this.textBoxCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxCategory.Location = new System.Drawing.Point(68, 91);
            this.textBoxCategory.Name = "textBoxCategory";
            this.textBoxCategory.Size = new System.Drawing.Size(312, 20);
            this.textBoxCategory.TabIndex = 7;
            // 
            // labelCategory
            // 
            this.labelCategory.Anchor = System.Windows.Forms.AnchorStyles.Left; 
            this.labelCategory.AutoSize = true;
            this.labelCategory.Location = new System.Drawing.Point(3, 94);
            this.labelCategory.Name = "labelCategory";
            this.labelCategory.Size = new System.Drawing.Size(52, 13);
            this.labelCategory.TabIndex = 6;
            this.labelCategory.Text = "&Category:";
            // 
            // labelKeywords
            // 
            this.labelKeywords.Anchor = System.Windows.Forms.AnchorStyles.Left; 
            this.labelKeywords.AutoSize = true;
            this.labelKeywords.Location = new System.Drawing.Point(3, 120);
            this.labelKeywords.Name = "labelKeywords";
            this.labelKeywords.Size = new System.Drawing.Size(56, 13);
            this.labelKeywords.TabIndex = 8;
            this.labelKeywords.Text = "&Keywords:";
            // 
            // labelComments
            // 
            this.labelComments.AutoSize = true;
            this.labelComments.Location = new System.Drawing.Point(3, 146);
            this.labelComments.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.labelComments.Name = "labelComments";
            this.labelComments.Size = new System.Drawing.Size(59, 13);
            this.labelComments.TabIndex = 10;
            this.labelComments.Text = "Co&mments:";
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = System.Windows.Forms.AnchorStyles.Left; 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(3, 6);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(30, 13);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "&Title:";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxTitle.Location = new System.Drawing.Point(68, 3);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(312, 20);
            this.textBoxTitle.TabIndex = 1;
            // 
            // labelSubject
            // 
            this.labelSubject.Anchor = System.Windows.Forms.AnchorStyles.Left; 
            this.labelSubject.AutoSize = true;
            this.labelSubject.Location = new System.Drawing.Point(3, 32);
            this.labelSubject.Name = "labelSubject";
            this.labelSubject.Size = new System.Drawing.Size(46, 13);
            this.labelSubject.TabIndex = 2;
            this.labelSubject.Text = "&Subject:";
            // 
            // textBoxSubject
            // 
            this.textBoxSubject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSubject.Location = new System.Drawing.Point(68, 29);
            this.textBoxSubject.Name = "textBoxSubject";
            this.textBoxSubject.Size = new System.Drawing.Size(312, 20);
            this.textBoxSubject.TabIndex = 3;
            // 
            // labelAuthor
            // 
            this.labelAuthor.Anchor = System.Windows.Forms.AnchorStyles.Left; 
            this.labelAuthor.AutoSize = true;
            this.labelAuthor.Location = new System.Drawing.Point(3, 58);
            this.labelAuthor.Name = "labelAuthor";
            this.labelAuthor.Size = new System.Drawing.Size(52, 13);
            this.labelAuthor.TabIndex = 4;
            this.labelAuthor.Text = "&Author(s):";
            // 
            // DocumentPropertiesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "PanelDocumentProperties";
            this.Size = new System.Drawing.Size(420, 320);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelProperties.ResumeLayout(false);
            this.tableLayoutPanelProperties.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// The fields below are assigned by InitializeComponent.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private LineLabel lineLabelDocumentProperties;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelProperties;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.Label labelSubject;
        private System.Windows.Forms.TextBox textBoxSubject;
        private System.Windows.Forms.Label labelAuthor;
        private System.Windows.Forms.TextBox textBoxAuthor;
        private System.Windows.Forms.Label labelCategory;
        private System.Windows.Forms.TextBox textBoxCategory;
        private System.Windows.Forms.Label labelKeywords;
        private System.Windows.Forms.TextBox textBoxKeywords;
        private System.Windows.Forms.Label labelComments;
        private System.Windows.Forms.TextBox textBoxComments;
    }
