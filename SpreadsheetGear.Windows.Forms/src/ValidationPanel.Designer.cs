internal partial class ValidationPanel {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
    private System.Windows.Forms.TabControl tabControlMain;
    private System.Windows.Forms.TabPage tabPageCriteria;
    private System.Windows.Forms.TabPage tabPageInputMessage;
    private System.Windows.Forms.TabPage tabPageErrorAlert;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelButtons;
    private System.Windows.Forms.Button buttonApply;
    private System.Windows.Forms.Button buttonClear;
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
        this.components.Dispose();
      base.Dispose(disposing);
    }
    private void InitializeComponent()
    {

        this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
        this.tabControlMain = new System.Windows.Forms.TabControl();
        this.tabPageCriteria = new System.Windows.Forms.TabPage();
        this.tabPageInputMessage = new System.Windows.Forms.TabPage();
        this.tabPageErrorAlert = new System.Windows.Forms.TabPage();
        this.tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
        this.buttonApply = new System.Windows.Forms.Button();
        this.buttonClear = new System.Windows.Forms.Button();
        this.tableLayoutPanelMain.SuspendLayout();
        this.tabControlMain.SuspendLayout();
        this.tableLayoutPanelButtons.SuspendLayout();
        this.SuspendLayout();
        // 
        // tableLayoutPanelMain
        // 
        this.tableLayoutPanelMain.ColumnCount = 1;
        this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelMain.Controls.Add(this.tabControlMain, 0, 0);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelButtons, 0, 1);
        this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
        this.tableLayoutPanelMain.MinimumSize = new System.Drawing.Size(280, 220);
        this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
        this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8);
        this.tableLayoutPanelMain.RowCount = 2;
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
        this.tableLayoutPanelMain.TabIndex = 0;
        // 
        // tabControlMain
        // 
        this.tabControlMain.Controls.Add(this.tabPageCriteria);
        this.tabControlMain.Controls.Add(this.tabPageInputMessage);
        this.tabControlMain.Controls.Add(this.tabPageErrorAlert);
        this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tabControlMain.Location = new System.Drawing.Point(11, 11);
        this.tabControlMain.Name = "tabControlMain";
        this.tabControlMain.SelectedIndex = 0;
        this.tabControlMain.Size = new System.Drawing.Size(458, 423);
        this.tabControlMain.TabIndex = 0;
        this.tabControlMain.SelectedIndexChanged += new System.EventHandler(this.OnTabSelectedIndexChanged);
        // 
        // tabPageCriteria
        // 
        this.tabPageCriteria.Location = new System.Drawing.Point(4, 22);
        this.tabPageCriteria.Name = "tabPageCriteria";
        this.tabPageCriteria.Padding = new System.Windows.Forms.Padding(3);
        this.tabPageCriteria.Size = new System.Drawing.Size(450, 397);
        this.tabPageCriteria.TabIndex = 0;
        this.tabPageCriteria.Text = "Criteria";
        this.tabPageCriteria.UseVisualStyleBackColor = true;
        this.tabPageCriteria.Layout += new System.Windows.Forms.LayoutEventHandler(this.OnTabPageLayout);
        // 
        // tabPageInputMessage
        // 
        this.tabPageInputMessage.Location = new System.Drawing.Point(4, 22);
        this.tabPageInputMessage.Name = "tabPageInputMessage";
        this.tabPageInputMessage.Padding = new System.Windows.Forms.Padding(3);
        this.tabPageInputMessage.Size = new System.Drawing.Size(450, 397);
        this.tabPageInputMessage.TabIndex = 1;
        this.tabPageInputMessage.Text = "Input Message";
        this.tabPageInputMessage.UseVisualStyleBackColor = true;
        this.tabPageInputMessage.Layout += new System.Windows.Forms.LayoutEventHandler(this.OnTabPageLayout);
        // 
        // tabPageErrorAlert
        // 
        this.tabPageErrorAlert.Location = new System.Drawing.Point(4, 22);
        this.tabPageErrorAlert.Name = "tabPageErrorAlert";
        this.tabPageErrorAlert.Padding = new System.Windows.Forms.Padding(3);
        this.tabPageErrorAlert.Size = new System.Drawing.Size(450, 397);
        this.tabPageErrorAlert.TabIndex = 2;
        this.tabPageErrorAlert.Text = "Error Alert";
        this.tabPageErrorAlert.UseVisualStyleBackColor = true;
        this.tabPageErrorAlert.Layout += new System.Windows.Forms.LayoutEventHandler(this.OnTabPageLayout);
        // 
        // tableLayoutPanelButtons
        // 
        this.tableLayoutPanelButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.tableLayoutPanelButtons.AutoSize = true;
        this.tableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelButtons.ColumnCount = 2;
        this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelButtons.Controls.Add(this.buttonApply, 0, 0);
        this.tableLayoutPanelButtons.Controls.Add(this.buttonClear, 1, 0);
        this.tableLayoutPanelButtons.Location = new System.Drawing.Point(307, 440);
        this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
        this.tableLayoutPanelButtons.RowCount = 1;
        this.tableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelButtons.Size = new System.Drawing.Size(162, 29);
        this.tableLayoutPanelButtons.TabIndex = 1;
        // 
        // buttonApply
        // 
        this.buttonApply.AutoSize = true;
        this.buttonApply.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.buttonApply.Location = new System.Drawing.Point(3, 3);
        this.buttonApply.MinimumSize = new System.Drawing.Size(75, 0);
        this.buttonApply.Name = "buttonApply";
        this.buttonApply.Size = new System.Drawing.Size(75, 23);
        this.buttonApply.TabIndex = 0;
        this.buttonApply.Text = "&Apply";
        this.buttonApply.UseVisualStyleBackColor = true;
        this.buttonApply.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // buttonClear
        // 
        this.buttonClear.AutoSize = true;
        this.buttonClear.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.buttonClear.Location = new System.Drawing.Point(84, 3);
        this.buttonClear.MinimumSize = new System.Drawing.Size(75, 0);
        this.buttonClear.Name = "buttonClear";
        this.buttonClear.Size = new System.Drawing.Size(75, 23);
        this.buttonClear.TabIndex = 1;
        this.buttonClear.Text = "&Clear";
        this.buttonClear.UseVisualStyleBackColor = true;
        this.buttonClear.Click += new System.EventHandler(this.OnButtonClick);
        // 
        // PanelValidation
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanelMain);
        this.Name = "PanelValidation";
        this.Size = new System.Drawing.Size(480, 480);
        this.tableLayoutPanelMain.ResumeLayout(false);
        this.tableLayoutPanelMain.PerformLayout();
        this.tabControlMain.ResumeLayout(false);
        this.tableLayoutPanelButtons.ResumeLayout(false);
        this.tableLayoutPanelButtons.PerformLayout();
        this.ResumeLayout(false);

    }

}
