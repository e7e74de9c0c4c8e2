using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear.Windows.Forms.Properties;

namespace SpreadsheetGear.Windows.Forms
{
    partial class WorkbookExplorer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Designer generated code

        SplitContainer splitContainerMain;
        TreeView treeViewMain;
        ContextMenuStrip treeViewContextMenuStrip;
        ToolStripMenuItem expandAllMenuItem;
        ToolStripMenuItem collapseAllMenuItem;
        ToolStripMenuItem deleteMenuItem;
        ToolStripMenuItem insertWorksheetMenuItem;
        ToolStripMenuItem addWorksheetMenuItem;
        ToolStripSeparator toolStripSeparator1;
        ToolStripMenuItem copySheetMenuItem;
        ToolStripMenuItem makeVeryHiddenMenuItem;
        ToolStripSeparator toolStripSeparator2;
        ToolStripMenuItem hideMenuItem;
        ToolStripMenuItem unHideMenuItem;
        ToolStripMenuItem renameMenuItem;
        ToolStripMenuItem addWorkbookMenuItem;
        ToolStripMenuItem openWorkbookMenuItem;
        ToolStripMenuItem showInDesignerMenuItem;
        ToolStripMenuItem closeMenuItem;
        ToolStripMenuItem saveMenuItem;
        ToolStripMenuItem saveAsMenuItem;
        StatusStrip statusStrip;
        ToolStripStatusLabel statusLabel;
        ToolStripDropDownButton statusButtonClose;
        ToolStripMenuItem addDefinedNameMenuItem;
        ToolStripMenuItem addCustomDocumentPropertyMenuItem;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.treeViewMain = new System.Windows.Forms.TreeView();
            this.treeViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.expandAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collapseAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.addWorkbookMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openWorkbookMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addWorksheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertWorksheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copySheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addDefinedNameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCustomDocumentPropertyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.hideMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unHideMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeVeryHiddenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showInDesignerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusButtonClose = new System.Windows.Forms.ToolStripDropDownButton();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.treeViewContextMenuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.treeViewMain);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Padding = new System.Windows.Forms.Padding(2);
            this.splitContainerMain.Size = new System.Drawing.Size(312, 188);
            this.splitContainerMain.TabIndex = 0;
            // 
            // treeViewMain
            // 
            this.treeViewMain.AllowDrop = true;
            this.treeViewMain.ContextMenuStrip = this.treeViewContextMenuStrip;
            this.treeViewMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewMain.HideSelection = false;
            this.treeViewMain.HotTracking = true;
            this.treeViewMain.LabelEdit = true;
            this.treeViewMain.Location = new System.Drawing.Point(0, 0);
            this.treeViewMain.Name = "treeViewMain";
            this.treeViewMain.Size = new System.Drawing.Size(180, 188);
            this.treeViewMain.TabIndex = 0;
            // 
            // treeViewContextMenuStrip
            // 
            this.treeViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.expandAllMenuItem,
            this.collapseAllMenuItem,
            this.toolStripSeparator1,
            this.addWorkbookMenuItem,
            this.openWorkbookMenuItem,
            this.addWorksheetMenuItem,
            this.insertWorksheetMenuItem,
            this.copySheetMenuItem,
            this.addDefinedNameMenuItem,
            this.addCustomDocumentPropertyMenuItem,
            this.closeMenuItem,
            this.saveMenuItem,
            this.saveAsMenuItem,
            this.deleteMenuItem,
            this.renameMenuItem,
            this.toolStripSeparator2,
            this.hideMenuItem,
            this.unHideMenuItem,
            this.makeVeryHiddenMenuItem,
            this.showInDesignerMenuItem});
            this.treeViewContextMenuStrip.Name = "treeViewContextMenuStrip";
            this.treeViewContextMenuStrip.Size = new System.Drawing.Size(251, 434);
            this.treeViewContextMenuStrip.Opened += new System.EventHandler(this.Menu_Opened);
            this.treeViewContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.Menu_Opening);
            // 
            // expandAllMenuItem
            // 
            this.expandAllMenuItem.Name = "expandAllMenuItem";
            this.expandAllMenuItem.Size = new System.Drawing.Size(250, 22);
            this.expandAllMenuItem.Text = "E&xpand All";
            this.expandAllMenuItem.Click += new System.EventHandler(this.ExpandAll_Click);
            // 
            // collapseAllMenuItem
            // 
            this.collapseAllMenuItem.Name = "collapseAllMenuItem";
            this.collapseAllMenuItem.Size = new System.Drawing.Size(250, 22);
            this.collapseAllMenuItem.Text = "Co&llapse All";
            this.collapseAllMenuItem.Click += new System.EventHandler(this.CollapseAll_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(247, 6);
            // 
            // addWorkbookMenuItem
            // 
            this.addWorkbookMenuItem.Image = global::SpreadsheetGear.Windows.Forms.Properties.Resources.fileNew_Image;
            this.addWorkbookMenuItem.Name = "addWorkbookMenuItem";
            this.addWorkbookMenuItem.Size = new System.Drawing.Size(250, 22);
            this.addWorkbookMenuItem.Text = "&New Workbook";
            this.addWorkbookMenuItem.Click += new System.EventHandler(this.AddWorkbook_Click);
            // 
            // openWorkbookMenuItem
            // 
            this.openWorkbookMenuItem.Image = global::SpreadsheetGear.Windows.Forms.Properties.Resources.fileOpen_Image;
            this.openWorkbookMenuItem.Name = "openWorkbookMenuItem";
            this.openWorkbookMenuItem.Size = new System.Drawing.Size(250, 22);
            this.openWorkbookMenuItem.Text = "&Open Workbook...";
            this.openWorkbookMenuItem.Click += new System.EventHandler(this.OpenWorkbook_Click);
            // 
            // addWorksheetMenuItem
            // 
            this.addWorksheetMenuItem.Name = "addWorksheetMenuItem";
            this.addWorksheetMenuItem.Size = new System.Drawing.Size(250, 22);
            this.addWorksheetMenuItem.Text = "&New Worksheet";
            this.addWorksheetMenuItem.Click += new System.EventHandler(this.AddWorksheet_Click);
            // 
            // insertWorksheetMenuItem
            // 
            this.insertWorksheetMenuItem.Name = "insertWorksheetMenuItem";
            this.insertWorksheetMenuItem.Size = new System.Drawing.Size(250, 22);
            this.insertWorksheetMenuItem.Text = "&Insert Worksheet";
            this.insertWorksheetMenuItem.Click += new System.EventHandler(this.InsertWorksheet_Click);
            // 
            // copySheetMenuItem
            // 
            this.copySheetMenuItem.Name = "copySheetMenuItem";
            this.copySheetMenuItem.Size = new System.Drawing.Size(250, 22);
            this.copySheetMenuItem.Text = "Copy &Sheet";
            this.copySheetMenuItem.Click += new System.EventHandler(this.CopySheet_Click);
            // 
            // addDefinedNameMenuItem
            // 
            this.addDefinedNameMenuItem.Name = "addDefinedNameMenuItem";
            this.addDefinedNameMenuItem.Size = new System.Drawing.Size(250, 22);
            this.addDefinedNameMenuItem.Text = "&New Defined Name";
            this.addDefinedNameMenuItem.Click += new System.EventHandler(this.AddDefinedName_Click);
            // 
            // addCustomDocumentPropertyMenuItem
            // 
            this.addCustomDocumentPropertyMenuItem.Name = "addCustomDocumentPropertyMenuItem";
            this.addCustomDocumentPropertyMenuItem.Size = new System.Drawing.Size(250, 22);
            this.addCustomDocumentPropertyMenuItem.Text = "&New Custom Document Property";
            this.addCustomDocumentPropertyMenuItem.Click += new System.EventHandler(this.AddCustomDocumentProperty_Click);
            // 
            // closeMenuItem
            // 
            this.closeMenuItem.Name = "closeMenuItem";
            this.closeMenuItem.Size = new System.Drawing.Size(250, 22);
            this.closeMenuItem.Text = "&Close";
            this.closeMenuItem.Click += new System.EventHandler(this.Close_Click);
            // 
            // saveMenuItem
            // 
            this.saveMenuItem.Image = global::SpreadsheetGear.Windows.Forms.Properties.Resources.fileSave_Image;
            this.saveMenuItem.Name = "saveMenuItem";
            this.saveMenuItem.Size = new System.Drawing.Size(250, 22);
            this.saveMenuItem.Text = "&Save";
            this.saveMenuItem.Click += new System.EventHandler(this.Save_Click);
            // 
            // saveAsMenuItem
            // 
            this.saveAsMenuItem.Name = "saveAsMenuItem";
            this.saveAsMenuItem.Size = new System.Drawing.Size(250, 22);
            this.saveAsMenuItem.Text = "Save &As...";
            this.saveAsMenuItem.Click += new System.EventHandler(this.SaveAs_Click);
            // 
            // deleteMenuItem
            // 
            this.deleteMenuItem.Name = "deleteMenuItem";
            this.deleteMenuItem.Size = new System.Drawing.Size(250, 22);
            this.deleteMenuItem.Text = "&Delete";
            this.deleteMenuItem.Click += new System.EventHandler(this.Delete_Click);
            // 
            // renameMenuItem
            // 
            this.renameMenuItem.Name = "renameMenuItem";
            this.renameMenuItem.Size = new System.Drawing.Size(250, 22);
            this.renameMenuItem.Text = "&Rename";
            this.renameMenuItem.Click += new System.EventHandler(this.Rename_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(247, 6);
            // 
            // hideMenuItem
            // 
            this.hideMenuItem.Name = "hideMenuItem";
            this.hideMenuItem.Size = new System.Drawing.Size(250, 22);
            this.hideMenuItem.Text = "&Hide";
            this.hideMenuItem.Click += new System.EventHandler(this.Hide_Click);
            // 
            // unHideMenuItem
            // 
            this.unHideMenuItem.Name = "unHideMenuItem";
            this.unHideMenuItem.Size = new System.Drawing.Size(250, 22);
            this.unHideMenuItem.Text = "&Unhide";
            this.unHideMenuItem.Click += new System.EventHandler(this.Unhide_Click);
            // 
            // makeVeryHiddenMenuItem
            // 
            this.makeVeryHiddenMenuItem.Name = "makeVeryHiddenMenuItem";
            this.makeVeryHiddenMenuItem.Size = new System.Drawing.Size(250, 22);
            this.makeVeryHiddenMenuItem.Text = "Make &Very Hidden";
            this.makeVeryHiddenMenuItem.Click += new System.EventHandler(this.MakeVeryHidden_Click);
            // 
            // showInDesignerMenuItem
            // 
            this.showInDesignerMenuItem.Name = "showInDesignerMenuItem";
            this.showInDesignerMenuItem.Size = new System.Drawing.Size(250, 22);
            this.showInDesignerMenuItem.Text = "Show In &Workbook Designer...";
            this.showInDesignerMenuItem.Click += new System.EventHandler(this.ShowInDesigner_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.statusButtonClose});
            this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.statusStrip.Location = new System.Drawing.Point(0, 188);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(312, 22);
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip";
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(38, 17);
            this.statusLabel.Text = "Ready";
            // 
            // statusButtonClose
            // 
            this.statusButtonClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.statusButtonClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusButtonClose.Margin = new System.Windows.Forms.Padding(0, 2, 10, 0);
            this.statusButtonClose.Name = "statusButtonClose";
            this.statusButtonClose.ShowDropDownArrow = false;
            this.statusButtonClose.Size = new System.Drawing.Size(37, 20);
            this.statusButtonClose.Text = "Close";
            this.statusButtonClose.Click += new System.EventHandler(this.StatusClose_Click);
            // 
            // WorkbookExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 210);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.statusStrip);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default, "WorkbookExplorerLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Location = global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.WorkbookExplorerLocation;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(320, 240);
            this.Name = "WorkbookExplorer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SpreadsheetGear Workbook Explorer";
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.treeViewContextMenuStrip.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
