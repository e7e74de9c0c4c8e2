/*
 * Hosts a single DrawingVisual as the only visual child of an element, so drawing content can be
 * recorded into it. BeginRendering and EndRendering must be called as a pair.
 */
using System.Windows;
using System.Windows.Media;

namespace SpreadsheetGear.Windows.Wpf.Drawing
{
	class TemporaryDrawingContext : FrameworkElement
	{
		readonly DrawingVisual _visual;
		DrawingContext _context;

		internal TemporaryDrawingContext()
		{
			this._visual = new DrawingVisual();
			AddVisualChild(this._visual);
		}

		internal DrawingContext Context { get { return this._context; } }

		/// <summary>
		/// RenderOpen discards the visual's previous content. Context holds the open context until
		/// EndRendering.
		/// </summary>
		internal DrawingContext BeginRendering()
		{
			return this._context = this._visual.RenderOpen();
		}

		internal void EndRendering()
		{
			// Must follow BeginRendering, because _context is null otherwise. Closing commits the
			// recorded drawing to the visual.
			this._context.Close();
			this._context = null;
		}

		protected override Visual GetVisualChild(int index)
		{
			return this._visual;
		}

		protected override int VisualChildrenCount
		{
			get
			{
				return 1;
			}
		}
	}
}
