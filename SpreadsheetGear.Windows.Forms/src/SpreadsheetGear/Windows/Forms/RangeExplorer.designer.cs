using System;
using System.ComponentModel;
using System.Windows.Forms;

using SG = SpreadsheetGear;
using SGWF = SpreadsheetGear.Windows.Forms;
using Props = SpreadsheetGear.Windows.Forms.Properties;

namespace SpreadsheetGear.Windows.Forms
{

    partial class RangeExplorer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private SplitContainer splitContainerMain;
        private TreeView treeViewMain;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private ToolStripDropDownButton statusButtonClose;
        private ContextMenuStrip treeViewContextMenuStrip;
        private ToolStripMenuItem expandAllMenuItem;
        private ToolStripMenuItem collapseAllMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem addConditionalFormatMenuItem;
        private ToolStripMenuItem increaseCFPriorityMenuItem;
        private ToolStripMenuItem decreaseCFPriorityMenuItem;
        private ToolStripMenuItem deleteMenuItem;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
                components.Dispose();
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.treeViewMain = new System.Windows.Forms.TreeView();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusButtonClose = new System.Windows.Forms.ToolStripDropDownButton();
            this.treeViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.expandAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collapseAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.addConditionalFormatMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.increaseCFPriorityMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decreaseCFPriorityMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.treeViewContextMenuStrip.SuspendLayout();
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
            this.splitContainerMain.Panel1.Controls.Add( this.treeViewMain );
            this.splitContainerMain.Panel2.Padding = new System.Windows.Forms.Padding(2);
            this.splitContainerMain.Size = new System.Drawing.Size( 312, 188 );
            this.splitContainerMain.TabIndex = 0;
            // 
            // treeViewMain
            // 
            this.treeViewMain.AllowDrop = true;
            this.treeViewMain.ContextMenuStrip = this.treeViewContextMenuStrip;
            this.treeViewMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewMain.HideSelection = false;
            this.treeViewMain.HotTracking = true;
            this.treeViewMain.Location = new System.Drawing.Point(0, 0);
            this.treeViewMain.Name = "treeViewMain";
            this.treeViewMain.Size = new System.Drawing.Size( 180, 188 );
            this.treeViewMain.TabIndex = 0;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.statusButtonClose});
            this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip.Location = new System.Drawing.Point(0, 188);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size( 312, 22 );
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip";
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(43, 17);
            this.statusLabel.Text = "Ready";
            // 
            // statusButtonClose
            // 
            this.statusButtonClose.Alignment = ToolStripItemAlignment.Right;
            this.statusButtonClose.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.statusButtonClose.Margin = new System.Windows.Forms.Padding(0, 2, 10, 0);
            this.statusButtonClose.Name = "statusButtonClose";
            this.statusButtonClose.ShowDropDownArrow = false;
            this.statusButtonClose.Size = new System.Drawing.Size(42, 20);
            this.statusButtonClose.Text = "Close";
            this.statusButtonClose.Click += new System.EventHandler( this.StatusClose_Click );
            // 
            // treeViewContextMenuStrip
            // 
            this.treeViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.expandAllMenuItem,
            this.collapseAllMenuItem,
            this.toolStripSeparator1,
            this.addConditionalFormatMenuItem,
            this.increaseCFPriorityMenuItem,
            this.decreaseCFPriorityMenuItem,
            this.toolStripSeparator2,
            this.deleteMenuItem});
            this.treeViewContextMenuStrip.Name = "treeViewContextMenuStrip";
            this.treeViewContextMenuStrip.Size = new System.Drawing.Size(209, 120);
            this.treeViewContextMenuStrip.Opened += new System.EventHandler( this.Menu_Opened );
            this.treeViewContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler( this.Menu_Opening );
            // 
            // expandAllMenuItem
            // 
            this.expandAllMenuItem.Name = "expandAllMenuItem";
            this.expandAllMenuItem.Size = new System.Drawing.Size(208, 22);
            this.expandAllMenuItem.Text = "E&xpand All";
            this.expandAllMenuItem.Click += new System.EventHandler( this.ExpandAll_Click );
            // 
            // collapseAllMenuItem
            // 
            this.collapseAllMenuItem.Name = "collapseAllMenuItem";
            this.collapseAllMenuItem.Size = new System.Drawing.Size(208, 22);
            this.collapseAllMenuItem.Text = "Co&llapse All";
            this.collapseAllMenuItem.Click += new System.EventHandler( this.CollapseAll_Click );
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(205, 6);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(205, 6);
            // 
            // addConditionalFormatMenuItem
            // 
            this.addConditionalFormatMenuItem.Name = "addConditionalFormatMenuItem";
            this.addConditionalFormatMenuItem.Size = new System.Drawing.Size(208, 22);
            this.addConditionalFormatMenuItem.Text = "&New Conditional Format";
            this.addConditionalFormatMenuItem.Click += new System.EventHandler( this.AddConditionalFormat_Click );
            // 
            // increaseCFPriorityMenuItem
            // 
            this.increaseCFPriorityMenuItem.Name = "increaseCFPriorityMenuItem";
            this.increaseCFPriorityMenuItem.Size = new System.Drawing.Size(208, 22);
            this.increaseCFPriorityMenuItem.Text = "Move Priority &Up";
            this.increaseCFPriorityMenuItem.Click += new System.EventHandler( this.IncreaseCFPriority_Click );
            // 
            // decreaseCFPriorityMenuItem
            // 
            this.decreaseCFPriorityMenuItem.Name = "decreaseCFPriorityMenuItem";
            this.decreaseCFPriorityMenuItem.Size = new System.Drawing.Size(208, 22);
            this.decreaseCFPriorityMenuItem.Text = "M&ove Priority Down";
            this.decreaseCFPriorityMenuItem.Click += new System.EventHandler( this.DecreaseCFPriority_Click );
            // 
            // deleteMenuItem
            // 
            this.deleteMenuItem.Name = "deleteMenuItem";
            this.deleteMenuItem.Size = new System.Drawing.Size(208, 22);
            this.deleteMenuItem.Text = "&Delete";
            this.deleteMenuItem.Click += new System.EventHandler( this.Delete_Click );
            // 
            // RangeExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 210);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.statusStrip);
            this.DataBindings.Add( new System.Windows.Forms.Binding( "Location", global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default, "RangeExplorerLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged ) );
            this.Location = global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.RangeExplorerLocation;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(320, 240);
            this.Name = "RangeExplorer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "SpreadsheetGear Range Explorer";
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.treeViewContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
