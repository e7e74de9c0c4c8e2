/*
 * Builds the WorkbookView control. The constructor sets startup flags, records the dispatcher and
 * id of the creating thread, picks the theme style key, and creates the graphics, editor-painting
 * and style helpers. It runs a design-time license check when one is needed, then wires up the
 * context menu and the enabled-state handler. The ContextMenu property hides the base one so that
 * each read through this type refreshes the menu first.
 */
using Control = System.Windows.Controls.Control;
using SpreadsheetGear.Advanced;
using System;
using System.Collections.Specialized; // NotifyCollectionChangedEventArgs
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Printing;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Windows.Printing;

namespace SpreadsheetGear.Windows.Controls
{
	/// <summary>
	/// Use WorkbookView to display a <see cref="IWorkbook"/> in a WPF window.
	/// </summary>
	[TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
	[TemplateVisualState(Name = "Disabled", GroupName = "CommonStates")]
	[StyleTypedProperty(Property = "ColumnHeaderStyle", StyleTargetType = typeof(ColumnHeader))]
	[StyleTypedProperty(Property = "RowHeaderStyle", StyleTargetType = typeof(RowHeader))]
	[StyleTypedProperty(Property = "SheetTabStyle", StyleTargetType = typeof(SheetTab))]
	[StyleTypedProperty(Property = "SheetTabScrollButtonStyle", StyleTargetType = typeof(SheetTabScrollButton))]
	[TemplatePart(Name = "SheetPresenter", Type = typeof(SheetPresenter))]
	[TemplatePart(Name = "HorizontalScrollbarsPresenter", Type = typeof(HorizontalScrollbarsPresenter))]
	[TemplatePart(Name = "VerticalScrollbarsPresenter", Type = typeof(VerticalScrollbarsPresenter))]
	public partial class WorkbookView : Control, Loki.ICore, Loki.IControl, IWorkbookView, Loki.Core, System.IDisposable
	{
		public WorkbookView()
		{
			_checkShowTrialMessage = true;
			_showLockingMessage = true;
			// The dispatcher and thread id both come from the thread that runs the constructor,
			// and that thread becomes the control's UI thread.
			SafeDispatcher = Dispatcher;
			_uiThreadId = ThreadHelper.GetCurrentThreadId();
			// Makes WPF look up the default style and template keyed by the WorkbookView type in
			// the theme resources.
			DefaultStyleKey = typeof(WorkbookView);
			_graphicsCoreImpl = new GraphicsCoreImpl();
			// The design-time license check runs only in design mode, and only when the design
			// license state is not already Valid.
			if (IsDesignMode && WorkbookSet.DesignLicenseState != LicenseInfo.State.Valid)
				LicenseInfo.Instance.Check();
			Init();
			_editorPainter = new EditorPainter(this);
			_styleInfo = new StyleInfo();
			// The manager is initialized before GetMenu is asked for the menu.
			_contextMenuManager.Initialize();
			// The as cast leaves the menu null if GetMenu returns anything other than a WPF
			// ContextMenu. The assignment goes through the hiding property's setter into the base
			// property.
			ContextMenu = _contextMenuManager.GetMenu() as System.Windows.Controls.ContextMenu;
			IsEnabledChanged += WorkbookView_IsEnabledChanged;
		}

		[Browsable(false)]
		public new System.Windows.Controls.ContextMenu ContextMenu
		{
			// Hiding with new applies only to access through a WorkbookView reference. Reads
			// through the base Control type get the stored menu without calling UpdateMenu.
			get
			{
				ContextMenuManager.UpdateMenu();
				return base.ContextMenu;
			}
			set { base.ContextMenu = value; }
		}
	}
}
