/*
 * Drives the filter drop-down button shown on an autofilter shape. AutoFilterMenuModel holds the
 * filter logic and calls back through its IHost interface, which this class forwards to the nested
 * FilterDropDown, the actual menu. The drop-down is created lazily by CreateDropDown and cached in
 * a field so host callbacks can reach it. Before showing, the drop-down asks the model to populate
 * items. Picks are executed through the model asynchronously, and the model is told when the menu
 * closes. Painting calls the model inside a TryBeginUpdate/RefreshWorkbook pair to decide whether
 * to draw the filtered funnel.
 */
using SpreadsheetGear.Advanced.Ink;
using SpreadsheetGear.Windows.Controls;
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

using SpreadsheetGear;
using SpreadsheetGear.Shapes;

internal partial class AutoFilterButton :
	DropDownButton,
	AutoFilterMenuModel.IHost
{
	/// <summary>
	/// Built in the constructor from the shape and shared with the nested drop-down through
	/// GetModel.
	/// </summary>
	private AutoFilterMenuModel model;
	/// <summary>
	/// Null until CreateDropDown runs, so every IHost callback below needs the drop-down to have
	/// been created first.
	/// </summary>
	private FilterDropDown dropDown;

	internal AutoFilterButton(IDropDownOwner owner, IShape shape) :
		base(owner, shape.Sheet)
	{
		// The model gets this button as its host before Initialize, so any callbacks it makes
		// during initialization can already reach the host.
		model = new AutoFilterMenuModel(this);
		model.Initialize(shape);
	}

	internal AutoFilterMenuModel GetModel()
	{
		return model;
	}

	protected FilterDropDown GetDropDown2()
	{
		return dropDown;
	}

	protected override bool IsDropDownEnabled()
	{
		// The menu opens only when no cell is being edited and the sheet is either unprotected or
		// its protection allows filtering.
		return !((UiContext)GetWorkbookContext()).IsEditing()
			&& (!GetWorksheet().ProtectContents || GetWorksheet().Protection.AllowFiltering);
	}

	protected override ToolStripDropDown CreateDropDown()
	{
		return dropDown = new FilterDropDown(this);
	}

	protected override void OnDropDownShow()
	{
		// Anchored at the button's bottom-right corner and opened below and to the left, so the
		// menu lines up under the button's right edge.
		GetDropDown().Show(this, new Point(Width, Height), ToolStripDropDownDirection.BelowLeft);
	}

	protected override void PaintContent(Graphics g, Rectangle bounds)
	{
		// Unfiltered buttons fall through to the base painting; a filtered one gets the button
		// face plus a funnel glyph.
		if (IsFilterApplied())
		{
			int x = bounds.X;
			int y = bounds.Y;
			int width = bounds.Width;
			int height = bounds.Height;
			int right = bounds.Right;
			int bottom = bounds.Bottom;
			// Both rectangles are 80% of the bounds and are shifted by 10%. For 20x20 bounds at
			// (0,0): scaled 16x16, offset 2, buttonRect (5,6,16,16), funnelRect (-2,-2,16,16).
			int scaledWidth = width * 80 / 100;
			int scaledHeight = height * 80 / 100;
			int offsetX = width * 10 / 100;
			int offsetY = height * 10 / 100;
			Rectangle buttonRect = new Rectangle(right - scaledWidth + offsetX - 1, bottom - scaledHeight + offsetX, scaledWidth, scaledHeight);
			Rectangle funnelRect = new Rectangle(x - offsetX, y - offsetY, scaledWidth, scaledHeight);
			// Funnel outline in unit coordinates around zero: a full-width top edge narrowing to a
			// stem that runs down to 0.4.
			PointF[] funnelPoints = new PointF[]
			{
				new PointF(-0.5f, -0.5f),
				new PointF(0.5f, -0.5f),
				new PointF(0.1f, -0.1f),
				new PointF(0.1f, 0.4f),
				new PointF(-0.1f, 0.4f),
				new PointF(-0.1f, -0.1f),
			};

			// The pressed look follows whether the drop-down is currently open.
			FormsHelper.DrawFilterButton(g, bounds, buttonRect, IsDropDownVisible());
			FormsHelper.DrawFunnel(g, funnelRect, funnelPoints);
			return;
		}

		base.PaintContent(g, bounds);
	}

	protected override bool TryBeginUpdate()
	{
		bool retVal = base.TryBeginUpdate();

		// A successful base begin is undone with RefreshWorkbook when the model cannot prepare, so
		// callers only see true when both steps succeeded.
		if (retVal && !GetModel().Prepare())
		{
			RefreshWorkbook();
			retVal = false;
		}

		return retVal;
	}

	private bool IsFilterApplied()
	{
		bool retVal;

		// Uses the overriding TryBeginUpdate, so a failed model Prepare also yields false here and
		// no funnel is drawn.
		if (this.TryBeginUpdate())
		{
			try
			{
				retVal = GetModel().IsFiltered();
			}
			finally
			{
				// In finally so the update begun above is closed even if IsFiltered throws.
				RefreshWorkbook();
			}
		}
		else
		{
			return false;
		}

		return retVal;
	}

	void AutoFilterMenuModel.IHost.AddMenuItems(IMenuItem[] items)
	{
		CollectionHelper.AddRange(GetDropDown2().Items, items);
		// Hosted controls are attached after the items are in the collection.
		GetDropDown2().AddHostedControls();
	}

	void AutoFilterMenuModel.IHost.AddTreeNodes(ITreeNode[] nodes)
	{
		CollectionHelper.AddRange(GetDropDown2().GetTree().Nodes, nodes);
	}

	void AutoFilterMenuModel.IHost.BuildSubMenu(IMenuItem item, int itemCount, out int limit, out IColorPicker picker)
	{
		GetDropDown2().BuildSubMenu(item, itemCount, out limit, out picker);
	}

	void AutoFilterMenuModel.IHost.BuildSubPanel(IMenuItem item, int itemCount, out int limit, out IIconPicker picker)
	{
		GetDropDown2().BuildSubPanel(item, itemCount, out limit, out picker);
	}

	IMenuItem AutoFilterMenuModel.IHost.CreateMenuItem(MenuItemKind kind, MenuItemStyle style, string name, string text)
	{
		return GetDropDown2().CreateMenuItem(kind, style, name, text);
	}

	IMenuItem AutoFilterMenuModel.IHost.CreateSeparator()
	{
		return GetDropDown2().CreateSeparator();
	}

	ITreeNode AutoFilterMenuModel.IHost.CreateNode(object value, string text, bool isChecked)
	{
		return GetDropDown2().CreateNode(value, text, isChecked);
	}

	UiAction AutoFilterMenuModel.IHost.CreateAction(string name)
	{
		// The button is passed as the action's source, so actions are tied to this drop-down.
		return GetWorkbookContext().CreateAction(this, name);
	}

	UiAction AutoFilterMenuModel.IHost.CreateAction(string name, UiActionOptions options)
	{
		return GetWorkbookContext().CreateAction(this, name, options);
	}

	internal partial class FilterDropDown :
		DropDownButton.CheckTreeMenu,
		ItemPainter.IPaintItem
	{
		/// <summary>
		/// Set while the icon menu item is being painted and read back by ItemPainter through
		/// IPaintItem.GetIconBounds.
		/// </summary>
		private PixelRectangle iconBounds;

		internal FilterDropDown(DropDownButton owner) :
			base(owner)
		{
		}

		internal void BuildSubMenu(IMenuItem item, int itemCount, out int limit, out IColorPicker picker)
		{
			// At most five values are listed inline. For itemCount 7 a color picker submenu is
			// attached and returned; for 5 or fewer, picker stays null.
			limit = 5;
			picker = null;
			if (itemCount > limit)
			{
				ToolStripMenuItem menuItem = item as ToolStripMenuItem;
				ColorPicker colorPicker = new ColorPicker();
				colorPicker.SetWorksheet(GetWorksheet());
				colorPicker.SetBorder(false);
				// The picker's change event closes the menu and runs the item, via
				// OnPickerChanged.
				colorPicker.AddChanged(new EventHandler(OnPickerChanged));
				ToolStripControlHost host = new ToolStripControlHost(colorPicker);
				ToolStripDropDown subDropDown = new ToolStripDropDown();
				subDropDown.Items.Add(host);
				menuItem.DropDown = subDropDown;
				picker = colorPicker;
			}
		}

		internal void BuildSubPanel(IMenuItem item, int itemCount, out int limit, out IIconPicker picker)
		{
			// Same threshold as BuildSubMenu, but it attaches an icon picker.
			limit = 5;
			picker = null;
			if (itemCount > limit)
			{
				ToolStripMenuItem menuItem = item as ToolStripMenuItem;
				IconPicker iconPicker = new IconPicker();
				iconPicker.SetWorksheet(GetWorksheet());
				iconPicker.SetBorder(false);
				iconPicker.AddChanged(new EventHandler(OnPickerChanged));
				ToolStripControlHost host = new ToolStripControlHost(iconPicker);
				ToolStripDropDown subDropDown = new ToolStripDropDown();
				subDropDown.Items.Add(host);
				menuItem.DropDown = subDropDown;
				picker = iconPicker;
			}
		}

		protected override void OnBeforeShow()
		{
			// Items are populated before base.OnBeforeShow so the menu is laid out with its
			// current contents.
			GetModel().Populate();
			SetDividerVisible(GetModel().HasDivider());
			base.OnBeforeShow();
		}

		protected override Task ExecuteItemAsync(UiJob job, object item)
		{
			return GetModel().ExecuteAsync(job, item);
		}

		protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
		{
			// The base close runs first, then the model is notified.
			base.OnClosed(e);
			GetModel().OnMenuClosed();
		}

		protected override void PaintMenuItem(Graphics g, ToolStripMenuItem item)
		{
			DisplayScale layout = GetLayout();
			Rectangle bounds = item.ContentRectangle;
			switch (item.Name)
			{
			case "filterHeaderLabelMenuItem":
				{
					string text = item.Text;
					// The header background starts one pixel higher and is one pixel taller than
					// the content area; the label is drawn bold over it.
					Rectangle headerRect = new Rectangle(bounds.X, bounds.Y - 1, bounds.Width, bounds.Height + 1);
					FormsHelper.DrawHeaderBackground(g, headerRect);
					FormsHelper.DrawText(g, layout, FontStyle.Bold, bounds, text, true, -1);
					return;
				}
			case "filterCellColorMenuItem":
			case "filterFontColorMenuItem":
				{
					PixelRectangle swatchRect = GetIconRectangle(bounds);
					using (PaintState paintState = layout.CreatePaintState(g, GetWorksheet()))
					{
						ColorSwatch swatch = new ColorSwatch();
						ColorMenuTag tag = (ColorMenuTag)item.Tag;
						// The color comes from the item's ColorMenuTag, so these items must carry
						// that tag type.
						swatch.Setup(tag.GetColor(), ref swatchRect);
						((IRenderable)swatch).Render((IRenderTarget)paintState);
					}
					// A dark frame is drawn around the swatch after the paint state is disposed.
					g.DrawRectangle(SystemPens.ControlDark, GeometryHelper.ToRectangle(swatchRect));
					return;
				}
			case "filterCellIconMenuItem":
				{
					using (PaintState paintState = layout.CreatePaintState(g, GetWorksheet()))
					{
						PixelRectangle iconRect = GetIconRectangle(bounds);
						ItemPainter painter = new ItemPainter(this);
						IconMenuTag tag = (IconMenuTag)item.Tag;
						// The icon starts 24 scaled units from the left of the icon rectangle.
						int iconLeft = iconRect.GetLeft() + ((IRenderTarget)paintState).GetScaler().Scale(24);
						// Stored before rendering because the painter receives this drop-down and
						// asks it for the icon bounds.
						SetIconBounds(iconRect);
						((IRenderable)painter).Reset();
						painter.Setup((IRenderTarget)paintState, tag.GetIcon(), iconLeft);
						((IRenderable)painter).Render((IRenderTarget)paintState);
					}
					break;
				}
			default:
				base.PaintMenuItem(g, item);
				break;
			}
		}

		private PixelRectangle GetIconRectangle(Rectangle bounds)
		{
			// Half the width and three quarters of the height, centered. Example: bounds
			// (10,4,40,20) give width 20, height 15, x 20, y 6.
			int width = (int)(bounds.Width * 50d / 100d);
			int height = (int)(bounds.Height * 75d / 100d);
			int x = bounds.X + (bounds.Width - width) / 2;
			int y = bounds.Y + (bounds.Height - height) / 2;
			return new PixelRectangle(x, y, width, height);
		}

		private PixelRectangle GetIconBounds()
		{
			return iconBounds;
		}

		private void SetIconBounds(PixelRectangle value)
		{
			iconBounds = value;
		}

		ItemPainter.IconPaintHandle ItemPainter.IPaintItem.GetIconHandle()
		{
			return ItemPainter.IconPaintHandle.None;
		}

		PixelRectangle ItemPainter.IPaintItem.GetIconBounds()
		{
			return GetIconBounds();
		}

		HAlign ItemPainter.IPaintItem.GetHorizontalAlignment()
		{
			return HAlign.Center;
		}

		VAlign ItemPainter.IPaintItem.GetVerticalAlignment()
		{
			return VAlign.Center;
		}

		private AutoFilterButton GetOwnerButton()
		{
			// The editor must be an AutoFilterButton; this drop-down is only created by that
			// class.
			return (AutoFilterButton)GetEditor();
		}

		private AutoFilterMenuModel GetModel()
		{
			return GetOwnerButton().GetModel();
		}

		private void OnPickerChanged(object sender, EventArgs e)
		{
			// Changes raised while the menu is rebuilding are ignored, so only picks made while
			// the menu is settled run an action.
			if (IsRebuilding())
			{
				return;
			}

			CloseEditor();
			// The picker that raised the event is passed as the item to execute.
			ExecuteItemAction(sender);
		}
	}
}
