/*
 * Builds a stack of transparent canvases that shapes are drawn onto. CreateRootCanvases must run
 * first. It adds three root canvases, and at equal ZIndex later children of a Canvas draw above
 * earlier ones. GetCanvas then creates, on first request, a sub-canvas inside canvasAll for each
 * ShapeZOrder. ClearRootCanvases empties canvasAll and drops those sub-canvases, so the next
 * request builds them again.
 */
using System.Windows;
using System.Windows.Controls;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Controls
{
	partial class Shapes : Canvas
	{
		Canvas canvas1;
		Canvas canvas2;
		Canvas canvas3;
		Canvas canvas4;
		Canvas canvas5;
		Canvas canvas6;
		Canvas canvas7;

		internal Canvas canvasAll { get { return this.canvas1; } set { this.canvas1 = value; } }
		internal Canvas canvas123 { get { return this.canvas2; } set { this.canvas2 = value; } }
		internal Canvas canvasFloatingOnly { get { return this.canvas3; } set { this.canvas3 = value; } }
		internal Canvas canvasAll146 { get { return this.canvas4; } set { this.canvas4 = value; } }
		internal Canvas canvas14 { get { return this.canvas5; } set { this.canvas5 = value; } }
		internal Canvas canvas16 { get { return this.canvas6; } set { this.canvas6 = value; } }
		internal Canvas canvasOverlay146 { get { return this.canvas7; } set { this.canvas7 = value; } }

		/// <summary>
		/// Only canvasAll is emptied, and canvasFloatingOnly and canvas123 keep their children.
		/// </summary>
		internal void ClearRootCanvases()
		{
			if (this.canvasAll != null)
				this.canvasAll.Children.Clear();
			this.canvasAll146 = null;
			this.canvas14 = null;
			this.canvas16 = null;
			this.canvasOverlay146 = null;
		}

		/// <summary>
		/// Sub-canvases are appended when first requested, so their stacking inside canvasAll
		/// follows request order, not the enum value. An unlisted zOrder returns null.
		/// </summary>
		internal Canvas GetCanvas(ShapeZOrder zOrder)
		{
			switch (zOrder)
			{
				case ShapeZOrder.AboveChart: // 2
					if (canvasAll146 == null)
					{
						canvasAll.Children.Add(canvasAll146 = CreateCanvas());
					}
					return this.canvasAll146;

				case ShapeZOrder.FloatingOnly: // 3
					if (canvas14 == null)
					{
						canvasAll.Children.Add(canvas14 = CreateCanvas());
					}
					return this.canvas14;

				case ShapeZOrder.CellAnchoredFloatingBelowCellContents: // 0
					if (canvas16 == null)
					{
						canvasAll.Children.Add(canvas16 = CreateCanvas());
					}
					return this.canvas16;

				case ShapeZOrder.CellAnchoredFloatingAboveCellContents: // 1
					if (canvasOverlay146 == null)
					{
						canvasAll.Children.Add(canvasOverlay146 = CreateCanvas());
					}
					return this.canvasOverlay146;

				default:
					return null;
			}
		}

		internal void CreateRootCanvases()
		{
			// A null background makes empty areas ignore hit testing, so mouse input passes
			// through to what lies beneath.
			this.Background = null;
			HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			VerticalAlignment = System.Windows.VerticalAlignment.Top;
			// The order sets the stacking: canvasFloatingOnly at the bottom, then canvas123, with
			// canvasAll on top.
			this.Children.Add(this.canvasFloatingOnly = CreateCanvas());
			this.Children.Add(this.canvas123 = CreateCanvas());
			this.Children.Add(this.canvasAll = CreateCanvas());
		}

		Canvas CreateCanvas()
		{
			Canvas result = new Canvas();
			result.Background = null;
			result.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			result.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			return result;
		}
	}
}
