/*
 * Password entry form with an optional confirmation box. The caller sets the label text, the
 * confirm visibility and any validators, shows the dialog and reads the text back through the
 * getters. Only a close with OK can be rejected: a failing validator or a mismatched confirmation
 * shows a message, focuses the box at fault and cancels the close. Both boxes select all their
 * text when they get focus.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

internal partial class PasswordDialog : Form
{
  internal PasswordDialog(SpreadsheetGear.IWorkbookSet workbookSet)
  {
    this.workbookSet = 爂.__nd3d5aef8d9089b9a45e08a37( workbookSet );
    this.InitializeComponent();
    艙.aac( this );
    this.InitTextBoxTextSelect(textBoxPassword);
    this.InitTextBoxTextSelect(textBoxConfirm);
  }

  [global::System.Runtime.CompilerServices.SpecialName]
  private 爂 GetWorkbookSet() { return this.workbookSet; }
  private 爂 workbookSet;

  [global::System.Runtime.CompilerServices.SpecialName]
  internal string GetConfirmPassword() { return this.textBoxConfirm.Text; }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal bool IsConfirmVisible() { return this.textBoxConfirm.Visible; }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal void SetConfirmVisible(bool isStore)
  {
    this.textBoxConfirm.Visible = isStore;
    this.labelConfirm.Visible = isStore;
  }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal bool HasConfirmText() { return this.textBoxConfirm.TextLength > 0; }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal bool HasPasswordText() { return this.textBoxPassword.TextLength > 0; }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal DialogResult GetDialogResult() { return this.DialogResult; }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal string GetPassword() { return this.textBoxPassword.Text; }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal void SetPassword(string text)
  {
    this.textBoxConfirm.Text = text;
    this.textBoxPassword.Text = text;
  }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal void SetPasswordLabelText(string text)
  {
    this.labelPassword.Text = text; 
  }

  internal void ClearPasswords()
  {
    this.textBoxPassword.Clear();
    this.textBoxConfirm.Clear();
  }

  /// <summary>
  /// A null validator is ignored. Each other one is chained into a multicast delegate, but only the
  /// latest job is kept, and every chained validator receives that one job.
  /// </summary>
  internal void AddValidator(㴪 passwordValidator, UiJob passwordValidatorJob)
  {
    if (passwordValidator != null)
    {
      this.passwordValidator = (㴪)Delegate.Combine(this.passwordValidator, passwordValidator);
      this.passwordValidatorJob = passwordValidatorJob;
    }
  }
  private 㴪 passwordValidator;
  private UiJob passwordValidatorJob;

  protected override void OnLoad(EventArgs e)
  {
    base.OnLoad(e);
    艙.aac (this.GetWorkbookSet(), this, true);
  }

  private void PasswordDialog_FormClosing(object sender, FormClosingEventArgs e)
  {
    // buttonOK, which is also the AcceptButton, sets DialogResult.OK before the form closes, so
    // Enter and OK run the checks; Cancel and Escape close with Cancel and skip them.
    if (this.GetDialogResult() == DialogResult.OK)
    {
      // The validator runs first; the confirmation match is then checked whenever the confirm
      // box is visible.
      if (this.passwordValidator != null)
      {
        㶃 args = new 㶃();
        args.__nd3d5aef8d9089b9a45e08a37(this.GetPassword());
        ((dynamic)this.passwordValidator)(this.passwordValidatorJob, this, args);
        // Cancel is read only after every chained validator has run with the same args.
        if (args.Cancel)
        {
          艙.aac (this, "You have entered an invalid password.");
          this.textBoxPassword.Focus();
          e.Cancel = true;
          return;
        }
      }
      // String.Equals compares ordinally and case-sensitively; two empty boxes count as a match.
      if (this.IsConfirmVisible() && !String.Equals(this.GetPassword(), this.GetConfirmPassword()))
      {
        艙.aac (this, "Confirmation password must be identical to password.");
        this.textBoxConfirm.Focus();
        e.Cancel = true;
      }
    }
  }

  private void InitTextBoxTextSelect(TextBox textBox)
  {
    textBox.GotFocus += new EventHandler(TextBox_GotFocus);
  }
  private void TextBox_GotFocus(object sender, EventArgs e)
  {
    (sender as TextBox).SelectAll();
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
    {
      this.components.Dispose();
    }
    base.Dispose(disposing);
  }

  private IContainer components;
  private TableLayoutPanel tableLayoutPanelMain;
  private Label labelPassword;
  private Label labelConfirm;
  private TextBox textBoxPassword;
  private TextBox textBoxConfirm;
  private TableLayoutPanel tableLayoutPanelButtons;
  private Button buttonOK;
  private Button buttonCancel;

  /// <summary>
  /// Labels and boxes sit in rows 0, 1, 3 and 4 of a one-column table, rows 2 and 5 are 10-pixel
  /// spacers, and the button panel takes row 6, anchored bottom-right.
  /// </summary>
  private void InitializeComponent()
  {
    this.tableLayoutPanelMain = new TableLayoutPanel();
    this.tableLayoutPanelButtons = new TableLayoutPanel();
    this.buttonOK = new Button();
    this.buttonCancel = new Button();
    this.labelPassword = new Label();
    this.labelConfirm = new Label();
    this.textBoxConfirm = new TextBox();
    this.textBoxPassword = new TextBox();
    this.tableLayoutPanelMain.SuspendLayout();
    this.tableLayoutPanelButtons.SuspendLayout();
    this.SuspendLayout();
    // tableLayoutPanelMain
    this.tableLayoutPanelMain.AutoSize = true;
    this.tableLayoutPanelMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this.tableLayoutPanelMain.ColumnCount = 1;
    this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
    this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelButtons, 0, 6);
    this.tableLayoutPanelMain.Controls.Add(this.labelPassword, 0, 0);
    this.tableLayoutPanelMain.Controls.Add(this.labelConfirm, 0, 3);
    this.tableLayoutPanelMain.Controls.Add(this.textBoxConfirm, 0, 4);
    this.tableLayoutPanelMain.Controls.Add(this.textBoxPassword, 0, 1);
    this.tableLayoutPanelMain.Location = new Point(10, 10);
    this.tableLayoutPanelMain.Margin = new Padding(10);
    this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
    this.tableLayoutPanelMain.RowCount = 7;
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
    this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
    this.tableLayoutPanelMain.Size = new Size(293, 133);
    this.tableLayoutPanelMain.TabIndex = 0;
    // tableLayoutPanelButtons
    this.tableLayoutPanelButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.tableLayoutPanelButtons.AutoSize = true;
    this.tableLayoutPanelButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this.tableLayoutPanelButtons.ColumnCount = 2;
    this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
    this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
    this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
    this.tableLayoutPanelButtons.Controls.Add(this.buttonOK, 0, 0);
    this.tableLayoutPanelButtons.Controls.Add(this.buttonCancel, 1, 0);
    this.tableLayoutPanelButtons.Location = new Point(131, 101);
    this.tableLayoutPanelButtons.Margin = new Padding(3, 3, 0, 3);
    this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
    this.tableLayoutPanelButtons.RowCount = 1;
    this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
    this.tableLayoutPanelButtons.Size = new Size(162, 29);
    this.tableLayoutPanelButtons.TabIndex = 4;
    // buttonOK
    this.buttonOK.AutoSize = true;
    this.buttonOK.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this.buttonOK.DialogResult = DialogResult.OK;
    this.buttonOK.Location = new Point(3, 3);
    this.buttonOK.MinimumSize = new Size(75, 0);
    this.buttonOK.Name = "buttonOK";
    this.buttonOK.Size = new Size(75, 23);
    this.buttonOK.TabIndex = 0;
    this.buttonOK.Text = "OK";
    this.buttonOK.UseVisualStyleBackColor = true;
    // buttonCancel
    this.buttonCancel.AutoSize = true;
    this.buttonCancel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this.buttonCancel.DialogResult = DialogResult.Cancel;
    this.buttonCancel.Location = new Point(84, 3);
    this.buttonCancel.MinimumSize = new Size(75, 0);
    this.buttonCancel.Name = "buttonCancel";
    this.buttonCancel.Size = new Size(75, 23);
    this.buttonCancel.TabIndex = 1;
    this.buttonCancel.Text = "Cancel";
    this.buttonCancel.UseVisualStyleBackColor = true;
    // labelPassword
    this.labelPassword.AutoSize = true;
    this.labelPassword.Location = new Point(3, 0);
    this.labelPassword.Name = "labelPassword";
    this.labelPassword.Size = new Size(56, 13);
    this.labelPassword.TabIndex = 0;
    this.labelPassword.Text = "&Password:";
    // labelConfirm
    this.labelConfirm.AutoSize = true;
    this.labelConfirm.Location = new Point(3, 49);
    this.labelConfirm.Name = "labelConfirm";
    this.labelConfirm.Size = new Size(93, 13);
    this.labelConfirm.TabIndex = 2;
    this.labelConfirm.Text = "&Confirm password:";
    // textBoxConfirm
    this.textBoxConfirm.Dock = DockStyle.Fill;
    this.textBoxConfirm.Location = new Point(3, 65);
    this.textBoxConfirm.Name = "textBoxConfirm";
    this.textBoxConfirm.Size = new Size(287, 20);
    this.textBoxConfirm.TabIndex = 3;
    this.textBoxConfirm.UseSystemPasswordChar = true;
    // textBoxPassword
    this.textBoxPassword.Dock = DockStyle.Fill;
    this.textBoxPassword.Location = new Point(3, 16);
    this.textBoxPassword.Name = "textBoxPassword";
    this.textBoxPassword.Size = new Size(287, 20);
    this.textBoxPassword.TabIndex = 1;
    this.textBoxPassword.UseSystemPasswordChar = true;
    // PasswordDialog
    this.AcceptButton = this.buttonOK;
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.AutoSize = true;
    this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this.CancelButton = this.buttonCancel;
    this.ClientSize = new Size(323, 189);
    this.Controls.Add(this.tableLayoutPanelMain);
    this.FormBorderStyle = FormBorderStyle.FixedDialog;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "PasswordDialog";
    this.ShowIcon = false;
    this.ShowInTaskbar = false;
    this.SizeGripStyle = SizeGripStyle.Hide;
    this.Text = "Password";
    this.FormClosing += new FormClosingEventHandler(this.PasswordDialog_FormClosing);
    this.tableLayoutPanelMain.ResumeLayout(false);
    this.tableLayoutPanelMain.PerformLayout();
    this.tableLayoutPanelButtons.ResumeLayout(false);
    this.tableLayoutPanelButtons.PerformLayout();
    this.ResumeLayout(false);
    this.PerformLayout();
  }
}
