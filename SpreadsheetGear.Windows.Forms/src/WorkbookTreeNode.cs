/*
 * Builds a Windows Forms explorer tree that mirrors a workbook set: its workbooks, their sheets,
 * defined names, document and custom properties, outlines, and page setup with header and footer
 * pictures. Each node kind overrides the base's Supports/IsEnabled pairs and action methods.
 * Actions run workbook commands through ExecuteCommand instead of editing the tree directly. The
 * Refresh and Sync methods then reconcile child nodes with the model in model order, reusing nodes
 * located by FindNode. A parent's Tag carries a pending-add marker that the refresh swaps for the
 * newly created node. GetPanel reuses one cached panel per panel type from PanelCache and rebinds
 * it to the current node through InitializePanel.
 */
using WorkbookImpl = SpreadsheetGear.Advanced.Ranges.WorkbookImpl;
using AddWorksheetCommand = SpreadsheetGear.Commands.Implementation.Command.AddSheet;
using MoveSheetCommand = SheetCommand.MoveSheetCommand;
using CopySheetCommand = SheetCommand.CopySheetCommand;
using DeleteSheetCommand = SheetCommand.DeleteSheetCommand;
using RenameSheetCommand = SheetCommand.RenameSheetCommand;
using SheetVisibilityCommand = SheetCommand.SheetVisibilityCommand;
using AddNameCommand = SpreadsheetGear.Commands.Implementation.Command.AddName;
using DeleteNameCommand = SpreadsheetGear.Commands.Implementation.Command.DeleteName;
using RenameNameCommand = SpreadsheetGear.Commands.Implementation.Command.RenameName;
using AddCustomPropertyCommand = SpreadsheetGear.Commands.Implementation.Command.AddCustomDocumentProperty;
using DeleteCustomPropertyCommand = SpreadsheetGear.Commands.Implementation.Command.DeleteCustomDocumentProperty;
using RenameCustomPropertyCommand = SpreadsheetGear.Commands.Implementation.Command.RenameCustomDocumentProperty;
using WorkbookCommand = SpreadsheetGear.Commands.Command;
using System.Diagnostics;
using System.Windows.Forms;
using RENNOTIA.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Printing;

internal abstract partial class WorkbookTreeNode : ExplorerNode {
	internal WorkbookTreeNode(ExplorerBase explorer) : base(explorer) { }

	#region properties

	/// <summary>
	/// By default every capability is unsupported and disabled, so a node kind only offers the
	/// operations whose pairs it overrides.
	/// </summary>
	internal virtual bool SupportsNewWorkbook => false;

	internal virtual bool IsNewWorkbookEnabled => false;

	internal virtual bool SupportsOpenWorkbook => false;

	internal virtual bool IsOpenWorkbookEnabled => false;

	internal virtual bool SupportsAddSheet => false;

	internal virtual bool IsAddSheetEnabled => false;

	internal virtual bool SupportsInsertSheet => false;

	internal virtual bool IsInsertSheetEnabled => false;

	internal virtual bool SupportsCopySheet => false;

	internal virtual bool IsCopySheetEnabled => false;

	internal virtual bool SupportsHideSheet => false;

	internal virtual bool IsHideSheetEnabled => false;

	internal virtual bool SupportsAddName => false;

	internal virtual bool IsAddNameEnabled => false;

	internal virtual bool SupportsAddProperty => false;

	internal virtual bool IsAddPropertyEnabled => false;

	internal virtual bool SupportsDrop => false;

	internal virtual bool IsDropEnabled => false;

	#endregion
	#region methods

	/// <summary>
	/// The default actions do nothing, so invoking one on a node kind that does not override it has
	/// no effect.
	/// </summary>
	internal virtual void NewWorkbook() { }

	internal virtual void OpenWorkbook() { }

	internal virtual void AddSheet() { }

	internal virtual void InsertSheet() { }

	internal virtual void CopySheet() { }

	internal virtual void HideSheet() { }

	internal virtual void AddName() { }

	internal virtual void AddProperty() { }

	#endregion

	/// <summary>
	/// Sheet-level edits need both conditions: the UI must not be in read-only mode, and the
	/// workbook structure must not be protected. For example, an editable UI with ProtectStructure
	/// true still yields false.
	/// </summary>
	protected bool CanEditWorkbook(IWorkbook workbook) {
		return !((IReadOnlyMode)GetUIManager()).IsReadOnly() && !workbook.ProtectStructure;
	}

	#region WorkbookSetNode

	/// <summary>
	/// Root node of the tree, holding the workbook set and one WorkbookNode child per workbook in
	/// set order.
	/// </summary>
	internal class WorkbookSetNode : WorkbookTreeNode {
		private IWorkbookSet workbookSet;

		/// <summary>
		/// SetWorkbookSet also adds this node to the tree view's root collection, so constructing
		/// the node places it in the tree.
		/// </summary>
		internal WorkbookSetNode(ExplorerBase explorer, IWorkbookSet workbookSet) : base(explorer) { SetWorkbookSet(workbookSet); }

		internal override string NodeType => "WorkbookSet";

		internal override bool SupportsNewWorkbook => true;

		internal override bool IsNewWorkbookEnabled => !((IReadOnlyMode)GetUIManager()).IsReadOnly();

		/// <summary>
		/// Passes a null file name, whereas OpenWorkbook passes the path the user chose.
		/// </summary>
		internal override void NewWorkbook() { AddWorkbook((string)null); }

		/// <summary>
		/// The "AddWorkbook" marker is set before CreateWorkbook runs, so a RefreshNodes reached
		/// while the workbook is being created sees a pending add. That refresh replaces the marker
		/// with the new WorkbookNode. When CreateWorkbook reports nothing added, the marker is
		/// cleared so a later refresh does not mistake an unrelated new node for this add.
		/// </summary>
		private WorkbookCommand AddWorkbook(string fileName) {
			base.Tag = "AddWorkbook";

			bool added;
			WorkbookCommand command = GetUIManager().CreateWorkbook(fileName, out added);

			// If no workbook was created, clear the tag.
			if (!added)
				base.Tag = null;

			return command;
		}

		internal override bool SupportsOpenWorkbook => true;

		internal override bool IsOpenWorkbookEnabled => !((IReadOnlyMode)GetUIManager()).IsReadOnly();

		/// <summary>
		/// Keeps prompting until one of three things happens: the user cancels (null file name),
		/// CreateWorkbook returns no command, or the returned command finished without an
		/// exception. A command whose HasException is set reopens the dialog so another file can be
		/// chosen.
		/// </summary>
		internal override void OpenWorkbook() {
			string fileName;
			Command command;

			do {
				fileName = UIHelpers.GetOpenFileName();
				if (fileName == null)
					break;
				command = AddWorkbook(fileName);
			} while (command != null && command.HasException);
		}

		internal override object GetPropertiesObject() { return workbookSet; }

		/// <summary>
		/// The panel of this type is created and registered in the cache only on first use.
		/// InitializePanel runs on every call, so the shared panel always shows this node's
		/// workbook set.
		/// </summary>
		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(WorkbookSetOptionsPanel));
			if (panel == null) {
				panel = new WorkbookSetOptionsPanel(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((WorkbookSetOptionsPanel)panel).SetWorkbookSet(workbookSet); }

		/// <summary>
		/// Rebuilds every child from the set's current workbooks instead of reconciling them, then
		/// attaches this node to the tree view's roots.
		/// </summary>
		internal void SetWorkbookSet(IWorkbookSet workbookSet) {
			this.workbookSet = workbookSet;

			base.Text = "WorkbookSet";
			base.Nodes.Clear();
			for (int i = 0; i < Workbooks.Count; i++)
				base.Nodes.Add(new WorkbookNode(GetExplorer(), Workbooks[i]));

			GetExplorer().TreeView.Nodes.Add(this);
		}

		/// <summary>
		/// Runs in two passes. The first pass drops nodes whose workbook left the set. The second
		/// makes the child at each position hold workbook i, reusing or moving existing nodes.
		/// Example: children [A,B,C] and workbooks [A,C,B]. A matches. At position 1, B is not C,
		/// so FindNode finds C, which is removed (giving [A,B]) and inserted at 1 (giving [A,C,B]).
		/// B then matches at position 2.
		/// </summary>
		internal void RefreshNodes() {
			// Remove old children that aren't in the workbook set
			int index = base.Nodes.Count;

			// Walking from the end means removing a child does not shift the indices still to be
			// visited.
			while (index-- > 0) {
				WorkbookNode node = (WorkbookNode)base.Nodes[index];

				if (!Workbooks.Contains(node.Workbook))
					base.Nodes.Remove(node);
			}

			// Insert necessary new children
			int position = 0;
			for (int i = 0; i < Workbooks.Count; i++) {
				IWorkbook workbook = Workbooks[i];
				// This is null once position passes the last child, which happens for workbooks
				// appended after all existing nodes.
				WorkbookNode node = (position < base.Nodes.Count ? (WorkbookNode)base.Nodes[position] : null);

				if (node == null || node.Workbook != workbook) {
					// See if we have an existing node for this one
					node = (WorkbookNode)FindNode(workbook);

					if (node == null) {
						// This is a new workbook, create a node for it
						node = new WorkbookNode(GetExplorer(), workbook);

						// If we're waiting to see if this Add worked, replace the tag with the new node.
						if (base.Tag != null)
							base.Tag = node;
					}
					else {
						// Temporarily remove the node from this collection
						base.Nodes.Remove(node);
					}

					// Either a moved existing node or a brand-new one lands exactly at the
					// position of workbook i.
					base.Nodes.Insert(position, node);
				}
				else {
					// A node already in place keeps its position; only its text is updated, in
					// case the workbook was renamed.
					node.Text = workbook.Name;
				}
				position++;
			}
			// Unlike the name and property refreshes, this passes false as the second argument
			// even when a new node has replaced a pending Tag.
			ActivateNode(false, false);
		}

		/// <summary>
		/// These fan-out refreshes cast every child to WorkbookNode. That holds because
		/// SetWorkbookSet and RefreshNodes only ever insert WorkbookNode children.
		/// </summary>
		internal void RefreshWorkbookSheets() {
			for (int i = 0; i < base.Nodes.Count; i++)
				((WorkbookNode)base.Nodes[i]).RefreshSheets();
		}

		internal void RefreshWorkbookNames() {
			for (int i = 0; i < base.Nodes.Count; i++)
				((WorkbookNode)base.Nodes[i]).RefreshNames();
		}

		internal void RefreshWorkbookPageSetups() {
			for (int i = 0; i < base.Nodes.Count; i++)
				((WorkbookNode)base.Nodes[i]).RefreshPageSetups();
		}

		internal void RefreshWorkbookProperties() {
			for (int i = 0; i < base.Nodes.Count; i++)
				((WorkbookNode)base.Nodes[i]).RefreshProperties();
		}

		/// <summary>
		/// Compiled in only for DEBUG builds, so calls to it disappear elsewhere. It casts each
		/// child to WorkbookNode, and a child of any other type fails that cast. It also indexes
		/// the set's workbooks in step with the children.
		/// </summary>
		[Conditional("DEBUG")]
		internal void ValidateNodes() {
			// Ensure that the nodes were properly removed and reinserted.
			int index = 0;
			foreach (object node in base.Nodes) {
				_ = (WorkbookNode)(TreeNode)node;
				_ = workbookSet.Workbooks[index++];
			}
		}

		private IWorkbooks Workbooks => workbookSet.Workbooks;
	}
	#endregion
	#region WorkbookNode

	/// <summary>
	/// Node for one workbook. Its children are one SheetNode per sheet that is not very hidden, in
	/// sheet order, followed by the DefinedNamesNode and then the DocumentPropertiesNode. Sheet
	/// nodes always precede those two fixed nodes, and RefreshSheets and LastSheetNode rely on that
	/// order.
	/// </summary>
	private class WorkbookNode : WorkbookTreeNode {
		private IWorkbook workbook;

		internal WorkbookNode(ExplorerBase explorer, IWorkbook workbook) : base(explorer) { SetWorkbook(workbook); }

		internal override string NodeType => "Workbook";

		internal override bool SupportsAddSheet => true;

		internal override bool IsAddSheetEnabled => CanEditWorkbook(Workbook);

		/// <summary>
		/// The marker lets RefreshSheets replace Tag with the SheetNode it creates for the added
		/// sheet; a failed command clears it.
		/// </summary>
		internal override void AddSheet() {
			base.Tag = "AddWorksheet";

			AddWorksheetCommand command = new AddWorksheetCommand(Workbook, (ISheet)null);

			if (!ExecuteCommand(command))
				base.Tag = null;
		}

		internal override bool SupportsSave => true;

		internal override bool IsSaveEnabled => !((IReadOnlyMode)GetUIManager()).IsReadOnly();

		/// <summary>
		/// The result of SaveWorkbook is discarded; any follow-up is left to the UI manager.
		/// </summary>
		internal override void Save(bool saveAs, bool prompt) {
			_ = GetUIManager().SaveWorkbook(Workbook, saveAs, prompt);
		}

		internal override bool SupportsClose => true;

		internal override bool IsCloseEnabled => !((IReadOnlyMode)GetUIManager()).IsReadOnly();

		internal override void Close() {
			_ = GetUIManager().CloseWorkbook(Workbook);
		}

		internal override bool SupportsDrop => true;

		internal override bool IsDropEnabled => !((IReadOnlyMode)GetUIManager()).IsReadOnly();

		/// <summary>
		/// A copy is accepted from a sheet of any workbook. A move is accepted only for a sheet of
		/// this workbook that is not already the last sheet node. Example: dragging the last
		/// visible sheet onto its own workbook node is refused, because it would not change the
		/// order.
		/// </summary>
		internal override bool CanDropNode(ExplorerNode node, DragDropEffects effects) {
			if (node is SheetNode) {
				if (effects == DragDropEffects.Copy)
					return true;

				SheetNode sheetNode = (SheetNode)node;
				return sheetNode != LastSheetNode && sheetNode.Sheet.Workbook == workbook;
			}
			return false;
		}

		/// <summary>
		/// The drop target is the sheet of the last sheet node, so a drop on the workbook node
		/// works relative to its last visible sheet. This passes false where SheetNode.DropNode
		/// passes true for the same commands.
		/// </summary>
		internal override void DropNode(ExplorerNode node, DragDropEffects effects) {
			if (node is SheetNode) {
				SheetNode sheetNode = (SheetNode)node;
				ISheet source = sheetNode.Sheet;
				ISheet target = LastSheetNode.Sheet;

				if (effects == DragDropEffects.Move) {
					// For a move, Tag holds the dragged node itself. RefreshSheets finds that node
					// with FindNode and moves it, so the Tag still points at the moved sheet's
					// node afterwards.
					base.Tag = sheetNode;
					MoveSheetCommand moveCommand = new MoveSheetCommand(source, target, false);

					if (!ExecuteCommand(moveCommand)) {
						base.Tag = null;
						return;
					}
				}
				else if (effects == DragDropEffects.Copy) {
					// For a copy, the marker is replaced by the SheetNode that RefreshSheets
					// creates for the copied sheet.
					base.Tag = "CopySheet";
					CopySheetCommand copyCommand = new CopySheetCommand(source, target, false);

					if (!ExecuteCommand(copyCommand))
						base.Tag = null;
				}
			}
		}

		internal override object GetPropertiesObject() { return workbook; }

		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(WorkbookPanel));
			if (panel == null) {
				panel = new WorkbookPanel(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((WorkbookPanel)panel).SetWorkbook(workbook); }

		internal ISheets Sheets => Workbook.Sheets;

		internal IWorkbook Workbook => workbook;

		/// <summary>
		/// Replaces the bound workbook and rebuilds all children from scratch in the order
		/// RefreshSheets expects.
		/// </summary>
		internal void SetWorkbook(IWorkbook workbook) {
			this.workbook = workbook;

			base.Text = workbook.Name;

			base.Nodes.Clear();

			// Add each of the sheet nodes in order.
			for (int i = 0; i < Sheets.Count; i++) {
				ISheet sheet = Sheets[i];
				// Very hidden sheets get no node. Sheets that are only hidden are still listed.
				if (sheet.Visible != SheetVisibility.VeryHidden)
					base.Nodes.Add(new SheetNode(GetExplorer(), sheet));
			}

			// Add the nodes that belong to the workbook itself.
			base.Nodes.Add(new DefinedNamesNode(GetExplorer(), this.workbook));
			base.Nodes.Add(new DocumentPropertiesNode(GetExplorer(), this.workbook));
		}

		/// <summary>
		/// Scans all children and keeps the last SheetNode seen. It is null when the workbook shows
		/// no sheet nodes.
		/// </summary>
		private SheetNode LastSheetNode {
			get {
				SheetNode lastNode = null;

				for (int i = 0; i < base.Nodes.Count; i++) {
					TreeNode node = base.Nodes[i];

					if (node is SheetNode)
						lastNode = (SheetNode)node;
				}
				return lastNode;
			}
		}

		/// <summary>
		/// The string indexer of the child collection looks children up by their Name key, so this
		/// relies on the defined-names child carrying the key "DefinedNames".
		/// </summary>
		private DefinedNamesNode DefinedNames => (DefinedNamesNode)base.Nodes["DefinedNames"];

		/// <summary>
		/// Reaches the custom properties node as child index 1 of the document properties node,
		/// which DocumentPropertiesNode.SetWorkbook adds second, after the statistics node.
		/// Reordering those children would break this cast.
		/// </summary>
		private CustomDocumentPropertiesNode CustomProperties => (CustomDocumentPropertiesNode)((DocumentPropertiesNode)base.Nodes["DocumentProperties"]).Nodes[1];

		/// <summary>
		/// Uses the same two-pass reconciliation as WorkbookSetNode.RefreshNodes, restricted to
		/// sheet nodes. Because sheet nodes come first, position always indexes the sheet block.
		/// When position reaches the DefinedNamesNode, the "as" cast yields null, so new or moved
		/// sheet nodes are inserted just before the fixed nodes.
		/// </summary>
		internal void RefreshSheets() {
			// Remove sheet nodes whose sheets are gone or very hidden
			int index = base.Nodes.Count;

			while (index-- > 0) {
				SheetNode node = base.Nodes[index] as SheetNode;
				if (node != null) {
					ISheet sheet = node.Sheet;
					// A sheet that became very hidden loses its node as well as a sheet that was
					// deleted.
					if (!Sheets.Contains(sheet) || sheet.Visible == SheetVisibility.VeryHidden)
						base.Nodes.Remove(node);
				}
			}

			// Insert necessary new sheet children, ignoring (not removing) nodes that don't correspond to
			// sheets (such as the defined names and document properties nodes).
			int position = 0;
			for (int i = 0; i < Sheets.Count; i++) {
				ISheet sheet = Sheets[i];
				if (sheet.Visible != SheetVisibility.VeryHidden) {
					// The "as" cast turns a non-sheet child at this position into null, so that
					// case takes the insert path instead of throwing.
					SheetNode node = (position < base.Nodes.Count ? base.Nodes[position] : null) as SheetNode;

					if (node == null || node.Sheet != sheet) {
						// See if we have an existing node for this one.
						node = (SheetNode)FindNode(sheet);

						if (node == null) {
							// This is a new sheet, create a node for it
							node = new SheetNode(GetExplorer(), sheet);

							// If we're waiting to see if this Add worked, replace the tag with the new node.
							if (base.Tag != null)
								base.Tag = node;
						}
						else {
							// Temporarily remove the node from this collection
							base.Nodes.Remove(node);
						}

						base.Nodes.Insert(position, node);
					}
					else {
						node.Text = sheet.Name;
					}
					// Position advances only for sheets that have a node, so very hidden sheets
					// leave no gap.
					position++;
				}
			}
			ActivateNode(false, false);
		}

		/// <summary>
		/// Workbook-level names are synchronised first, then each worksheet's own DefinedNamesNode,
		/// by walking the children and skipping the non-sheet ones.
		/// </summary>
		internal void RefreshNames() {
			// Sync the workbook names, then the names of each sheet.
			DefinedNames.RefreshNodes();

			for (int i = 0; i < base.Nodes.Count; i++) {
				SheetNode node = base.Nodes[i] as SheetNode;
				if (node != null)
					node.RefreshDefinedNames();
			}
		}

		internal void RefreshPageSetups() {
			for (int i = 0; i < base.Nodes.Count; i++) {
				SheetNode node = base.Nodes[i] as SheetNode;
				if (node != null)
					node.RefreshPageSetup();
			}
		}

		/// <summary>
		/// Routes through the CustomProperties accessor, so it depends on the child layout built by
		/// DocumentPropertiesNode.
		/// </summary>
		internal void RefreshProperties() { CustomProperties.SyncCustomProperties(); }

		/// <summary>
		/// DEBUG-only check that walks Sheets in step with the sheet nodes, skipping very hidden
		/// sheets the same way SetWorkbook and RefreshSheets do.
		/// </summary>
		[Conditional("DEBUG")]
		internal void ValidateSheetNodes() {
			int index = 0;
			foreach (TreeNode node in base.Nodes) {
				if (node is SheetNode) {
					ISheet sheet = Sheets[index++];
					while (sheet.Visible == SheetVisibility.VeryHidden)
						sheet = Sheets[index++];
				}
			}
		}
	}
	#endregion
	#region SheetNode

	/// <summary>
	/// Node for one sheet. A worksheet gets DefinedNames, Outline and PageSetup children; a chart
	/// sheet gets none. Its add, copy and move actions put their markers on the parent
	/// WorkbookNode, because RefreshSheets runs there.
	/// </summary>
	private class SheetNode : WorkbookTreeNode {
		private ISheet sheet;

		internal SheetNode(ExplorerBase explorer, ISheet sheet) : base(explorer) { SetSheet(sheet); }

		internal override string NodeType => "Sheet";

		internal override bool SupportsDelete => true;

		internal override bool IsDeleteEnabled => CanEditWorkbook(Workbook);

		/// <summary>
		/// No Tag is set here, because deleting creates no node the refresh would need to single
		/// out.
		/// </summary>
		internal override void Delete() { ExecuteCommand(new DeleteSheetCommand(sheet)); }

		internal override bool SupportsCopySheet => true;

		internal override bool IsCopySheetEnabled => CanEditWorkbook(Workbook);

		/// <summary>
		/// Copies the sheet relative to itself, passing this sheet as both source and target. The
		/// "CopySheet" marker on the parent becomes the new node in RefreshSheets.
		/// </summary>
		internal override void CopySheet() {
			base.Parent.Tag = "CopySheet";

			CopySheetCommand command = new CopySheetCommand(sheet, sheet, false);

			if (!ExecuteCommand(command))
				base.Parent.Tag = null;
		}

		internal override bool SupportsInsertSheet => true;

		internal override bool IsInsertSheetEnabled => CanEditWorkbook(Workbook);

		/// <summary>
		/// Unlike WorkbookNode.AddSheet, which passes a null sheet, this passes its own sheet to
		/// the add command.
		/// </summary>
		internal override void InsertSheet() {
			base.Parent.Tag = "InsertWorksheet";

			AddWorksheetCommand command = new AddWorksheetCommand(Workbook, Sheet);

			if (!ExecuteCommand(command))
				base.Parent.Tag = null;
		}

		internal override bool SupportsHideSheet => true;

		internal override bool IsHideSheetEnabled => CanEditWorkbook(Workbook);

		/// <summary>
		/// Sets the sheet to VeryHidden rather than Hidden. On the next refresh, RefreshSheets
		/// drops the node, and it stays out of the tree until the sheet's visibility changes.
		/// </summary>
		internal override void HideSheet() { ExecuteCommand(new SheetVisibilityCommand(sheet, SheetVisibility.VeryHidden)); }

		internal override bool SupportsRename => true;

		internal override bool IsRenameEnabled => CanEditWorkbook(Workbook);

		/// <summary>
		/// Null or empty names are refused before any command runs; otherwise the result is whether
		/// the rename command succeeded.
		/// </summary>
		internal override bool Rename(string newName) {
			if (newName == null || newName.Length == 0)
				return false;

			return ExecuteCommand(new RenameSheetCommand(sheet, newName));
		}

		internal override bool SupportsDrop => true;

		internal override bool IsDropEnabled => !((IReadOnlyMode)GetUIManager()).IsReadOnly();

		/// <summary>
		/// A copy can always be dragged. A move needs more than one fully visible sheet. Example:
		/// one visible sheet and two hidden ones give a count of 1, so a move drag is refused.
		/// </summary>
		internal override bool CanDrag(DragDropEffects effects) { return effects == DragDropEffects.Copy || HasMultipleVisibleSheets; }

		/// <summary>
		/// A sheet cannot be dropped on itself. A copy may come from another workbook, but a move
		/// must stay within this sheet's workbook.
		/// </summary>
		internal override bool CanDropNode(ExplorerNode node, DragDropEffects effects) {
			if (node is SheetNode) {
				SheetNode sheetNode = (SheetNode)node;
				if (sheetNode != this) {
					if (effects == DragDropEffects.Copy)
						return true;

					return sheetNode.Workbook == Workbook;
				}
			}
			return false;
		}

		internal override void DropNode(ExplorerNode node, DragDropEffects effects) {
			if (node is SheetNode) {
				SheetNode sheetNode = (SheetNode)node;
				ISheet source = sheetNode.Sheet;

				if (effects == DragDropEffects.Move) {
					// The moved node goes into the parent's Tag, matching WorkbookNode.DropNode,
					// except that the command here targets this sheet with true.
					base.Parent.Tag = sheetNode;
					MoveSheetCommand moveCommand = new MoveSheetCommand(source, sheet, true);

					if (!ExecuteCommand(moveCommand)) {
						base.Parent.Tag = null;
						return;
					}
				}
				else if (effects == DragDropEffects.Copy) {
					base.Parent.Tag = "CopySheet";
					CopySheetCommand copyCommand = new CopySheetCommand(source, sheet, true);

					if (!ExecuteCommand(copyCommand))
						base.Parent.Tag = null;
				}
			}
		}

		internal override object GetPropertiesObject() { return sheet; }

		/// <summary>
		/// Worksheets get the worksheet options panel and anything else gets the chart sheet panel.
		/// Each panel type is cached and reused on its own.
		/// </summary>
		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel;
			if (Worksheet != null) {
				panel = panels.FindPanel(typeof(WorksheetOptionsPanel));
				if (panel == null) {
					panel = new WorksheetOptionsPanel(GetUIManager());
					panels.Add(panel);
				}
				InitializePanel(panel);
				return panel;
			}

			PanelBase chartPanel = panels.FindPanel(typeof(ChartSheetOptionsPanel));
			if (chartPanel == null) {
				chartPanel = new ChartSheetOptionsPanel(GetUIManager());
				panels.Add(chartPanel);
			}
			InitializePanel(chartPanel);
			return chartPanel;
		}

		/// <summary>
		/// Dispatches on the panel's runtime type, so the same node can bind whichever of its two
		/// panel kinds GetPanel returned.
		/// </summary>
		internal override void InitializePanel(PanelBase panel) {
			if (panel is WorksheetOptionsPanel) {
				((WorksheetOptionsPanel)panel).SetWorksheet(Worksheet);
				return;
			}
			((ChartSheetOptionsPanel)panel).SetChartSheet(ChartSheet);
		}

		/// <summary>
		/// Only worksheets get child nodes, so chart sheets appear as leaves.
		/// </summary>
		internal void SetSheet(ISheet sheet) {
			this.sheet = sheet;

			base.Text = sheet.Name;

			base.Nodes.Clear();

			IWorksheet worksheet = Worksheet;
			if (worksheet != null) {
				base.Nodes.Add(new DefinedNamesNode(GetExplorer(), worksheet));
				base.Nodes.Add(new OutlineNode(GetExplorer(), worksheet));
				base.Nodes.Add(new PageSetupNode(GetExplorer(), worksheet));
			}
		}

		/// <summary>
		/// A chart sheet has no DefinedNames child, so the Worksheet check keeps the key lookup
		/// from returning null and being dereferenced.
		/// </summary>
		internal void RefreshDefinedNames() {
			if (Worksheet != null)
				DefinedNames.RefreshNodes();
		}

		/// <summary>
		/// Guarded the same way: only worksheet nodes have a "PageSetup" child whose header and
		/// footer pictures can be rebuilt.
		/// </summary>
		internal void RefreshPageSetup() {
			if (Worksheet != null)
				((PageSetupNode)base.Nodes["PageSetup"]).RefreshHeaderFooter();
		}

		internal ISheet Sheet => sheet;

		internal IChartSheet ChartSheet => Sheet as IChartSheet;

		internal IWorksheet Worksheet => Sheet as IWorksheet;

		private IWorkbook Workbook => sheet.Workbook;

		private bool HasMultipleVisibleSheets => VisibleSheetCount > 1;

		private DefinedNamesNode DefinedNames => (DefinedNamesNode)base.Nodes["DefinedNames"];

		/// <summary>
		/// Counts only sheets whose visibility is exactly Visible. Hidden and very hidden sheets
		/// both count as not visible here.
		/// </summary>
		private int VisibleSheetCount {
			get {
				int count = 0;
				ISheets sheets = Workbook.Sheets;
				for (int i = 0; i < sheets.Count; i++) {
					if (sheets[i].Visible == SheetVisibility.Visible)
						count++;
				}
				return count;
			}
		}
	}
	#endregion
	#region DefinedNamesNode

	/// <summary>
	/// Lists the visible names of either a workbook or one worksheet. Exactly one of the workbook
	/// and worksheet fields is set, depending on the constructor, and HasWorksheetScope tells them
	/// apart.
	/// </summary>
	private class DefinedNamesNode : WorkbookTreeNode {
		private INames names;
		private IWorkbook workbook;
		private IWorksheet worksheet;

		internal DefinedNamesNode(ExplorerBase explorer, IWorkbook workbook) : base(explorer) {
			this.workbook = workbook;
			SetNames(workbook.Names);
		}

		internal DefinedNamesNode(ExplorerBase explorer, IWorksheet worksheet) : base(explorer) {
			this.worksheet = worksheet;
			SetNames(worksheet.Names);
		}

		internal override string NodeType => "DefinedNames";

		internal override bool SupportsAddName => true;

		internal override bool IsAddNameEnabled => CanAddName;

		/// <summary>
		/// The work is bracketed by RefreshSheet and, in a finally block, RefreshView, so the view
		/// refresh runs even if the command throws. The range comes from the current selection.
		/// Without a selection, it falls back to the first cell of this worksheet for sheet scope,
		/// or to the first cell of the workbook's first worksheet for workbook scope.
		/// </summary>
		internal override void AddName() {
			RefreshSheet();
			try {
				IRange range = GetActiveValidator().GetSelectedRange();

				if (range == null) {
					if (HasWorksheetScope) {
						range = Worksheet.Cells[0, 0];
					}
					else {
						IWorksheet firstWorksheet = Workbook.Worksheets[0];

						if (firstWorksheet != null)
							range = firstWorksheet.Cells[0, 0];
					}
				}
				base.Tag = "AddDefinedName";

				// The names collection passed here is this node's own collection, so the new name
				// gets the same scope as the node it was added from.
				AddNameCommand command = new AddNameCommand(Workbook, names, range);

				if (!ExecuteCommand(command))
					base.Tag = null;
			}
			finally {
				RefreshView();
			}
		}

		internal override object GetPropertiesObject() { return names; }

		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(DefinedNamesPanel));
			if (panel == null) {
				panel = new DefinedNamesPanel(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((DefinedNamesPanel)panel).SetNames(names); }

		/// <summary>
		/// Hidden names get no node, matching the filter used by RefreshNodes.
		/// </summary>
		internal void SetNames(INames names) {
			this.names = names;

			base.Text = "Defined Names";

			base.Nodes.Clear();

			for (int i = 0; i < this.names.Count; i++) {
				IName name = this.names[i];
				if (name.Visible)
					base.Nodes.Add(new DefinedNameNode(GetExplorer(), name));
			}
		}

		/// <summary>
		/// Returns false in read-only mode. Otherwise it checks content protection on a target
		/// worksheet: this worksheet for sheet scope, or the workbook's active worksheet for
		/// workbook scope. Example: workbook scope with no active worksheet gives a null target, so
		/// the result is false. DefinedNameNode reuses this property for delete and rename.
		/// </summary>
		internal bool CanAddName {
			get {
				if (((IReadOnlyMode)GetUIManager()).IsReadOnly())
					return false;

				IWorksheet target = HasWorksheetScope ? worksheet : workbook.ActiveWorksheet;
				return target != null && !target.ProtectContents;
			}
		}

		internal bool HasWorksheetScope => Worksheet != null;

		/// <summary>
		/// With sheet scope, the workbook is taken from the worksheet, because the workbook field
		/// is only set by the workbook constructor.
		/// </summary>
		internal IWorkbook Workbook {
			get {
				if (!HasWorksheetScope)
					return workbook;
				return Worksheet.Workbook;
			}
		}

		internal IWorksheet Worksheet => worksheet;

		/// <summary>
		/// Uses the same reconciliation as the sheet refresh, with two differences. Reused nodes
		/// are rebound with SetName so their text follows renames. The added flag becomes true only
		/// when a newly created node replaced a pending Tag, and that flag is passed to
		/// ActivateNode.
		/// </summary>
		internal void RefreshNodes() {
			// Remove nodes whose names are gone or hidden.
			int index = base.Nodes.Count;

			while (index-- > 0) {
				// The direct cast assumes every child is a DefinedNameNode, which holds because
				// SetNames and this method only add those.
				DefinedNameNode node = (DefinedNameNode)base.Nodes[index];
				IName name = node.CurrentName;

				// Names that still exist but became hidden are removed too.
				if (!names.Contains(name) || !name.Visible)
					base.Nodes.Remove(node);
			}

			// Insert necessary new name children.
			int position = 0;
			bool added = false;
			for (int i = 0; i < names.Count; i++) {
				IName name = names[i];

				// Only display visible names...
				if (name.Visible) {
					DefinedNameNode node = (position < base.Nodes.Count ? (DefinedNameNode)base.Nodes[position] : null);

					if (node == null || node.CurrentName != name) {
						// See if we have an existing node for this one.
						node = (DefinedNameNode)FindNode(name);

						if (node == null) {
							// This is a new name, create a node for it
							node = new DefinedNameNode(GetExplorer(), name);

							// If we're waiting to see if this Add worked, replace the tag with the new node.
							if (base.Tag != null) {
								base.Tag = node;
								added = true;
							}
						}
						else {
							node.SetName(name);

							// Temporarily remove the node from this collection
							base.Nodes.Remove(node);
						}

						base.Nodes.Insert(position, node);
					}
					else {
						node.SetName(name);
					}
					position++;
				}
			}
			ActivateNode(false, added);
		}

		/// <summary>
		/// DEBUG-only check that walks the names in step with the children, skipping hidden names
		/// as SetNames does.
		/// </summary>
		[Conditional("DEBUG")]
		internal void ValidateNodes() {
			int index = 0;
			foreach (object node in base.Nodes) {
				_ = (DefinedNameNode)(TreeNode)node;
				IName name = names[index++];
				while (!name.Visible)
					name = names[index++];
			}
		}
	}
	#endregion
	#region DefinedNameNode

	/// <summary>
	/// Leaf node for one name. Its edit state and workbook come from the parent DefinedNamesNode,
	/// so it is only usable while attached under one.
	/// </summary>
	private class DefinedNameNode : WorkbookTreeNode {
		private IName name;

		internal DefinedNameNode(ExplorerBase explorer, IName name) : base(explorer) { SetName(name); }

		internal override string NodeType => "DefinedName";

		internal override bool SupportsDelete => true;

		internal override bool IsDeleteEnabled => ParentNames.CanAddName;

		internal override void Delete() { ExecuteCommand(new DeleteNameCommand(Workbook, name)); }

		internal override bool SupportsRename => true;

		internal override bool IsRenameEnabled => ParentNames.CanAddName;

		/// <summary>
		/// The parent's Tag holds this node while the rename runs and is cleared if the command
		/// fails. Null or empty names are refused up front.
		/// </summary>
		internal override bool Rename(string newName) {
			if (newName == null || newName.Length == 0)
				return false;

			base.Parent.Tag = this;
			RenameNameCommand command = new RenameNameCommand(Workbook, name, newName);

			bool renamed = ExecuteCommand(command);
			if (!renamed)
				base.Parent.Tag = null;
			return renamed;
		}

		internal override object GetPropertiesObject() { return name; }

		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(DefinedNamePanel));
			if (panel == null) {
				panel = new DefinedNamePanel(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((DefinedNamePanel)panel).SetName(name); }

		/// <summary>
		/// Rebinds to a possibly different name object and refreshes the text. The parent's
		/// RefreshNodes calls this both on reused nodes and on nodes left in place.
		/// </summary>
		internal void SetName(IName name) {
			this.name = name;

			base.Text = name.Name;

			base.Nodes.Clear();
		}

		internal IName CurrentName => name;

		internal IWorkbook Workbook => ParentNames.Workbook;

		/// <summary>
		/// The cast of Parent means this node must sit directly under a DefinedNamesNode.
		/// </summary>
		private DefinedNamesNode ParentNames => (DefinedNamesNode)base.Parent;
	}
	#endregion
	#region DocumentPropertiesNode

	/// <summary>
	/// Groups two fixed children: statistics first, custom properties second.
	/// WorkbookNode.CustomProperties reads the second one by index.
	/// </summary>
	private class DocumentPropertiesNode : WorkbookTreeNode {
		private IWorkbook workbook;

		internal DocumentPropertiesNode(ExplorerBase explorer, IWorkbook workbook) : base(explorer) { SetWorkbook(workbook); }

		internal override string NodeType => "DocumentProperties";

		/// <summary>
		/// Shows the built-in document properties; the custom ones belong to the second child.
		/// </summary>
		internal override object GetPropertiesObject() { return workbook.BuiltinDocumentProperties; }

		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(DocumentPropertiesPanel));
			if (panel == null) {
				panel = new DocumentPropertiesPanel(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((DocumentPropertiesPanel)panel).SetWorkbook(workbook); }

		internal void SetWorkbook(IWorkbook workbook) {
			this.workbook = workbook;

			base.Text = "Document Properties";

			base.Nodes.Clear();

			base.Nodes.Add(new DocumentStatisticsNode(GetExplorer(), workbook));
			base.Nodes.Add(new CustomDocumentPropertiesNode(GetExplorer(), workbook));
		}

		[Conditional("DEBUG")]
		internal void ValidateNodes() { }
	}
	#endregion
	#region DocumentStatisticsNode

	/// <summary>
	/// Leaf node that shows workbook statistics through its panel; it never has children.
	/// </summary>
	private class DocumentStatisticsNode : WorkbookTreeNode {
		private IWorkbook workbook;

		internal DocumentStatisticsNode(ExplorerBase explorer, IWorkbook workbook) : base(explorer) {
			this.workbook = workbook;
			ResetNodes();
		}

		internal override string NodeType => "DocumentStatistics";

		internal override object GetPropertiesObject() { return workbook.BuiltinDocumentProperties; }

		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(DocumentStatisticsPanel));
			if (panel == null) {
				panel = new DocumentStatisticsPanel(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((DocumentStatisticsPanel)panel).SetWorkbook(workbook); }

		internal void ResetNodes() {
			base.Text = "Document Statistics";

			base.Nodes.Clear();
		}

		[Conditional("DEBUG")]
		internal void ValidateNodes() { }
	}
	#endregion
	#region CustomDocumentPropertiesNode

	/// <summary>
	/// Node listing the custom properties. The constructor casts the workbook to WorkbookImpl, so a
	/// workbook of any other implementation fails that cast. The cast object is also what the child
	/// nodes reach through Document.
	/// </summary>
	private class CustomDocumentPropertiesNode : WorkbookTreeNode {
		private WorkbookImpl document;

		internal CustomDocumentPropertiesNode(ExplorerBase explorer, IWorkbook workbook) : base(explorer) {
			document = (WorkbookImpl)workbook;
			RefreshNodes();
		}

		internal override string NodeType => "CustomDocumentProperties";

		internal override bool SupportsAddProperty => true;

		/// <summary>
		/// Returns true without consulting read-only mode, whereas delete and rename on the child
		/// nodes check CanEditProperties.
		/// </summary>
		internal override bool IsAddPropertyEnabled => true;

		/// <summary>
		/// Same bracket and marker pattern as AddName: SyncCustomProperties replaces the marker
		/// with the node it creates, and a failed command clears it.
		/// </summary>
		internal override void AddProperty() {
			RefreshSheet();
			try {
				base.Tag = "AddCustomDocumentProperty";

				AddCustomPropertyCommand command = new AddCustomPropertyCommand((IWorkbook)document, null, string.Empty);
				if (!ExecuteCommand(command))
					base.Tag = null;
			}
			finally {
				RefreshView();
			}
		}

		internal override object GetPropertiesObject() { return document.GetCustomProperties(); }

		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(CustomPropertiesPanel));
			if (panel == null) {
				panel = new CustomPropertiesPanel(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((CustomPropertiesPanel)panel).SetDocument((IDocumentProperties)document.GetCustomProperties()); }

		/// <summary>
		/// Rebuilds every child from scratch with no filter, so all custom properties get a node.
		/// SyncCustomProperties is the incremental version used on later refreshes.
		/// </summary>
		internal void RefreshNodes() {
			base.Text = "Custom Properties";

			base.Nodes.Clear();

			CustomPropertiesImpl properties = Properties;
			for (int i = 0; i < properties.GetCount(); i++)
				base.Nodes.Add(new CustomDocumentPropertyNode(GetExplorer(), properties.GetItem(i)));
		}

		internal WorkbookImpl Document => document;

		internal CustomPropertiesImpl Properties => document.GetCustomProperties();

		internal bool CanEditProperties => !((IReadOnlyMode)GetUIManager()).IsReadOnly();

		/// <summary>
		/// Uses the same two-pass reconciliation as the name refresh, except that properties have
		/// no visibility filter. Reused nodes are rebound with SetProperty so their text follows
		/// renames. The added flag reports whether a pending Tag was replaced by a new node.
		/// </summary>
		internal void SyncCustomProperties() {
			// Remove nodes whose properties are no longer in the collection.
			CustomPropertiesImpl properties = Properties;
			int index = base.Nodes.Count;

			while (index-- > 0) {
				CustomDocumentPropertyNode node = (CustomDocumentPropertyNode)base.Nodes[index];
				CustomPropertyImpl currentProperty = node.CurrentProperty;

				// Nodes whose property object is no longer in the collection are dropped, found by
				// Contains on the live collection.
				if (!properties.Contains(currentProperty))
					base.Nodes.Remove(node);
			}

			// Insert necessary new property children.
			int position = 0;
			bool added = false;
			for (int i = 0; i < Properties.GetCount(); i++) {
				CustomPropertyImpl property = Properties.GetItem(i);
				CustomDocumentPropertyNode node = (position < base.Nodes.Count ? (CustomDocumentPropertyNode)base.Nodes[position] : null);

				if (node == null || node.CurrentProperty != property) {
					// See if we have an existing node for this one.
					node = (CustomDocumentPropertyNode)FindNode(property);

					if (node == null) {
						// This is a new property, create a node for it
						node = new CustomDocumentPropertyNode(GetExplorer(), property);

						// If we're waiting to see if this Add worked, replace the tag with the new node.
						if (base.Tag != null) {
							base.Tag = node;
							added = true;
						}
					}
					else {
						node.SetProperty(property);

						// Temporarily remove the node from this collection
						base.Nodes.Remove(node);
					}

					base.Nodes.Insert(position, node);
				}
				else {
					node.SetProperty(property);
				}
				position++;
			}
			ActivateNode(false, added);
		}

		[Conditional("DEBUG")]
		internal void ValidateNodes() { }
	}
	#endregion
	#region CustomDocumentPropertyNode

	/// <summary>
	/// Leaf node for one custom property; delete and rename permission comes from the parent's
	/// CanEditProperties.
	/// </summary>
	private class CustomDocumentPropertyNode : WorkbookTreeNode {
		private CustomPropertyImpl property;

		internal CustomDocumentPropertyNode(ExplorerBase explorer, CustomPropertyImpl property) : base(explorer) { SetProperty(property); }

		internal override string NodeType => "CustomDocumentProperty";

		internal override bool SupportsDelete => true;

		internal override bool IsDeleteEnabled => ParentProperties.CanEditProperties;

		internal override void Delete() { ExecuteCommand(new DeleteCustomPropertyCommand(Workbook, (IDocumentProperty)property)); }

		internal override bool SupportsRename => true;

		internal override bool IsRenameEnabled => ParentProperties.CanEditProperties;

		/// <summary>
		/// Null or empty names fail. Renaming to the current name succeeds without running a
		/// command. A name the owning collection already contains fails before any command runs.
		/// Example: renaming "Budget" to "Budget" returns true at once, but renaming it to "Owner"
		/// when "Owner" exists returns false.
		/// </summary>
		internal override bool Rename(string newName) {
			if (newName == null || newName.Length == 0)
				return false;

			if (property.GetName() == newName)
				return true;

			// A property with this name already exists.
			if (property.GetOwner().ContainsName(newName))
				return false;

			// Tag holds this node while the command runs and is cleared on failure.
			base.Parent.Tag = this;
			RenameCustomPropertyCommand command = new RenameCustomPropertyCommand(Workbook, (IDocumentProperty)property, newName);

			bool renamed = ExecuteCommand(command);
			if (!renamed)
				base.Parent.Tag = null;
			return renamed;
		}

		internal override object GetPropertiesObject() { return property; }

		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(CustomPropertyPanel));
			if (panel == null) {
				panel = new CustomPropertyPanel(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((CustomPropertyPanel)panel).SetDocumentProperty((IDocumentProperty)property); }

		internal void SetProperty(CustomPropertyImpl property) {
			this.property = property;

			base.Text = property.GetName();

			base.Nodes.Clear();
		}

		internal CustomPropertyImpl CurrentProperty => property;

		/// <summary>
		/// Reached through the parent, so the node must sit directly under a
		/// CustomDocumentPropertiesNode.
		/// </summary>
		internal IWorkbook Workbook => (IWorkbook)ParentProperties.Document;

		private CustomDocumentPropertiesNode ParentProperties => (CustomDocumentPropertiesNode)base.Parent;
	}
	#endregion
	#region OutlineNode

	/// <summary>
	/// Leaf node that exposes a worksheet's outline settings through its panel.
	/// </summary>
	private class OutlineNode : WorkbookTreeNode {
		private IWorksheet worksheet;

		internal OutlineNode(ExplorerBase explorer, IWorksheet worksheet) : base(explorer) { SetWorksheet(worksheet); }

		internal override string NodeType => "Outline";

		internal override object GetPropertiesObject() { return worksheet.Outline; }

		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(OutlinePanel));
			if (panel == null) {
				panel = new OutlinePanel(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((OutlinePanel)panel).SetWorksheet(worksheet); }

		internal void SetWorksheet(IWorksheet worksheet) {
			this.worksheet = worksheet;

			base.Text = "Outline";

			base.Nodes.Clear();
		}
	}
	#endregion
	#region PageSetupNode

	/// <summary>
	/// Fixed parent for a worksheet's page setup, with four children in this order: margins,
	/// header, footer and sheet. Header and footer are later found by key in RefreshHeaderFooter.
	/// </summary>
	private class PageSetupNode : WorkbookTreeNode {
		private IWorksheet worksheet;

		internal PageSetupNode(ExplorerBase explorer, IWorksheet worksheet) : base(explorer) { SetWorksheet(worksheet); }

		internal override string NodeType => "PageSetup";

		internal override object GetPropertiesObject() { return worksheet.PageSetup; }

		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(PageSetupPanel));
			if (panel == null) {
				panel = new PageSetupPanel(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((PageSetupPanel)panel).SetPrintable((IPrintable)worksheet); }

		internal void SetWorksheet(IWorksheet worksheet) {
			this.worksheet = worksheet;

			base.Text = "Page Setup";

			base.Nodes.Clear();

			base.Nodes.Add(new PageSetupMarginsNode(GetExplorer(), worksheet));
			base.Nodes.Add(new PageSetupHeaderNode(GetExplorer(), worksheet));
			base.Nodes.Add(new PageSetupFooterNode(GetExplorer(), worksheet));
			base.Nodes.Add(new PageSetupSheetNode(GetExplorer(), worksheet));
		}

		/// <summary>
		/// Rebuilds only the picture children of the header and footer nodes, found by their
		/// "PageSetupHeader" and "PageSetupFooter" keys.
		/// </summary>
		internal void RefreshHeaderFooter() {
			((PageSetupHeaderNode)base.Nodes["PageSetupHeader"]).RefreshPictures();
			((PageSetupFooterNode)base.Nodes["PageSetupFooter"]).RefreshPictures();
		}
	}
	#endregion
	#region PageSetupMarginsNode

	private class PageSetupMarginsNode : WorkbookTreeNode {
		private IWorksheet worksheet;

		internal PageSetupMarginsNode(ExplorerBase explorer, IWorksheet worksheet) : base(explorer) { SetWorksheet(worksheet); }

		internal override string NodeType => "PageSetupMargins";

		internal override object GetPropertiesObject() { return worksheet.PageSetup; }

		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(PageSetupMarginsPanel));
			if (panel == null) {
				panel = new PageSetupMarginsPanel(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((PageSetupMarginsPanel)panel).SetPrintable((IPrintable)worksheet); }

		internal void SetWorksheet(IWorksheet worksheet) {
			this.worksheet = worksheet;

			base.Text = "Margins";

			base.Nodes.Clear();
		}
	}
	#endregion
	#region PageSetupHeaderNode

	/// <summary>
	/// Header node whose children are one image node per header section that shows a picture.
	/// </summary>
	private class PageSetupHeaderNode : WorkbookTreeNode {
		private IWorksheet worksheet;

		internal PageSetupHeaderNode(ExplorerBase explorer, IWorksheet worksheet) : base(explorer) { SetWorksheet(worksheet); }

		internal override string NodeType => "PageSetupHeader";

		internal override object GetPropertiesObject() { return worksheet.PageSetup; }

		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(PageSetupHeaderPanel));
			if (panel == null) {
				panel = new PageSetupHeaderPanel(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((PageSetupHeaderPanel)panel).SetPrintable((IPrintable)worksheet); }

		/// <summary>
		/// In header and footer text, "&amp;G" is the code that inserts a picture, so each section
		/// containing it gets an image node bound to that section's graphic. Example: only the
		/// centre header contains "&amp;G", so a single "Center Picture" child is added.
		/// </summary>
		internal void SetWorksheet(IWorksheet worksheet) {
			this.worksheet = worksheet;

			base.Text = "Header";

			base.Nodes.Clear();

			IPageSetup pageSetup = this.worksheet.PageSetup;

			// Add a node for each header section that shows a picture
			if (pageSetup.LeftHeader.Contains("&G"))
				base.Nodes.Add(new PageSetupImageNode(GetExplorer(), this.worksheet, pageSetup.LeftHeaderPicture, "Left Picture"));

			if (pageSetup.CenterHeader.Contains("&G"))
				base.Nodes.Add(new PageSetupImageNode(GetExplorer(), this.worksheet, pageSetup.CenterHeaderPicture, "Center Picture"));

			if (pageSetup.RightHeader.Contains("&G"))
				base.Nodes.Add(new PageSetupImageNode(GetExplorer(), this.worksheet, pageSetup.RightHeaderPicture, "Right Picture"));
		}

		/// <summary>
		/// Clears and rebuilds the picture children, so existing image nodes are replaced rather
		/// than reused.
		/// </summary>
		internal void RefreshPictures() {
			base.Nodes.Clear();

			IPageSetup pageSetup = worksheet.PageSetup;

			// Add a node for each header section that shows a picture
			if (pageSetup.LeftHeader.Contains("&G"))
				base.Nodes.Add(new PageSetupImageNode(GetExplorer(), worksheet, pageSetup.LeftHeaderPicture, "Left Picture"));

			if (pageSetup.CenterHeader.Contains("&G"))
				base.Nodes.Add(new PageSetupImageNode(GetExplorer(), worksheet, pageSetup.CenterHeaderPicture, "Center Picture"));

			if (pageSetup.RightHeader.Contains("&G"))
				base.Nodes.Add(new PageSetupImageNode(GetExplorer(), worksheet, pageSetup.RightHeaderPicture, "Right Picture"));
		}
	}
	#endregion
	#region PageSetupFooterNode

	/// <summary>
	/// Footer counterpart of the header node, checking the three footer sections for the "&amp;G"
	/// picture code.
	/// </summary>
	private class PageSetupFooterNode : WorkbookTreeNode {
		private IWorksheet worksheet;

		internal PageSetupFooterNode(ExplorerBase explorer, IWorksheet worksheet) : base(explorer) { SetWorksheet(worksheet); }

		internal override string NodeType => "PageSetupFooter";

		internal override object GetPropertiesObject() { return worksheet.PageSetup; }

		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(PageSetupFooterPanel));
			if (panel == null) {
				panel = new PageSetupFooterPanel(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((PageSetupFooterPanel)panel).SetPrintable((IPrintable)worksheet); }

		internal void SetWorksheet(IWorksheet worksheet) {
			this.worksheet = worksheet;

			base.Text = "Footer";

			base.Nodes.Clear();

			IPageSetup pageSetup = this.worksheet.PageSetup;

			// Add a node for each footer section that shows a picture
			if (pageSetup.LeftFooter.Contains("&G"))
				base.Nodes.Add(new PageSetupImageNode(GetExplorer(), this.worksheet, pageSetup.LeftFooterPicture, "Left Picture"));

			if (pageSetup.CenterFooter.Contains("&G"))
				base.Nodes.Add(new PageSetupImageNode(GetExplorer(), this.worksheet, pageSetup.CenterFooterPicture, "Center Picture"));

			if (pageSetup.RightFooter.Contains("&G"))
				base.Nodes.Add(new PageSetupImageNode(GetExplorer(), this.worksheet, pageSetup.RightFooterPicture, "Right Picture"));
		}

		/// <summary>
		/// Same clear-and-rebuild as SetWorksheet, minus the text, so current footer picture
		/// settings replace all old image nodes.
		/// </summary>
		internal void RefreshPictures() {
			base.Nodes.Clear();

			IPageSetup pageSetup = worksheet.PageSetup;

			// Add a node for each footer section that shows a picture
			if (pageSetup.LeftFooter.Contains("&G"))
				base.Nodes.Add(new PageSetupImageNode(GetExplorer(), worksheet, pageSetup.LeftFooterPicture, "Left Picture"));

			if (pageSetup.CenterFooter.Contains("&G"))
				base.Nodes.Add(new PageSetupImageNode(GetExplorer(), worksheet, pageSetup.CenterFooterPicture, "Center Picture"));

			if (pageSetup.RightFooter.Contains("&G"))
				base.Nodes.Add(new PageSetupImageNode(GetExplorer(), worksheet, pageSetup.RightFooterPicture, "Right Picture"));
		}
	}
	#endregion
	#region PageSetupImageNode

	/// <summary>
	/// Leaf node for one header or footer picture, bound to the worksheet and the section's
	/// graphic.
	/// </summary>
	private class PageSetupImageNode : WorkbookTreeNode {
		private IWorksheet worksheet;
		private IGraphic graphic;

		internal PageSetupImageNode(ExplorerBase explorer, IWorksheet worksheet, IGraphic graphic, string text) : base(explorer) { SetImage(worksheet, graphic, text); }

		internal override string NodeType => "PageSetupImage";

		internal override object GetPropertiesObject() { return graphic; }

		internal void SetImage(IWorksheet worksheet, IGraphic graphic, string text) {
			this.worksheet = worksheet;
			this.graphic = graphic;
			base.Text = text;

			base.Nodes.Clear();
		}

		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(PanelPageSetupImage));
			if (panel == null) {
				panel = new PanelPageSetupImage(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((PanelPageSetupImage)panel).SetTarget((IPrintable)worksheet, graphic); }

		internal override bool SupportsDelete => true;

		internal override bool IsDeleteEnabled => true;

		/// <summary>
		/// Clears the image and deletes the graphic between RefreshSheet and RefreshView, with
		/// RefreshView in a finally block. The node then removes itself from the tree directly,
		/// with no command or reconcile. Because Remove comes after the finally block, an exception
		/// from ClearImage or Delete leaves the node in place.
		/// </summary>
		internal override void Delete() {
			RefreshSheet();
			try {
				((IShapeImage)graphic).ClearImage();
				graphic.Delete();
			}
			finally {
				RefreshView();
			}
			base.Remove();
		}
	}
	#endregion
	#region PageSetupSheetNode

	/// <summary>
	/// Leaf node for the sheet-level page setup options, bound through its panel as a printable
	/// worksheet.
	/// </summary>
	private class PageSetupSheetNode : WorkbookTreeNode {
		private IWorksheet worksheet;

		internal PageSetupSheetNode(ExplorerBase explorer, IWorksheet worksheet) : base(explorer) { SetWorksheet(worksheet); }

		internal override string NodeType => "PageSetupSheet";

		internal override object GetPropertiesObject() { return worksheet.PageSetup; }

		internal override PanelBase GetPanel(PanelCache panels) {
			PanelBase panel = panels.FindPanel(typeof(PanelPageSetupSheet));
			if (panel == null) {
				panel = new PanelPageSetupSheet(GetUIManager());
				panels.Add(panel);
			}
			InitializePanel(panel);

			return panel;
		}

		internal override void InitializePanel(PanelBase panel) { ((PanelPageSetupSheet)panel).SetPrintable((IPrintable)worksheet); }

		internal void SetWorksheet(IWorksheet worksheet) {
			this.worksheet = worksheet;

			base.Text = "Sheet";

			base.Nodes.Clear();
		}
	}
	#endregion
}
