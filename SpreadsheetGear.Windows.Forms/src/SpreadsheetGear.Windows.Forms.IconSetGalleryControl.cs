/*
 * Supplies the icon set gallery: twenty items, one per built-in icon set, laid out in a fixed grid
 * of two columns by ten rows, with keyboard moves following the same grid. When an attached
 * worksheet's workbook exposes icon sets, items are drawn by a worksheet-aware renderer; otherwise
 * the base renderer is used. Also holds chart explorer nodes: element nodes that each expand into
 * a fill child and a line child and share one FillLinePanel, and line nodes whose subclasses
 * override only the strings they return.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using SpreadsheetGear;

internal partial class IconSetGallery : GalleryModel<IconSetGalleryItem> {
	internal IconSetGallery(GalleryModel<IconSetGalleryItem>.IRenderContextProvider A_0) : base(A_0) {
	}
	internal override ItemRenderer CreateRenderer(Graphics A_0, GalleryMetrics A_1) {
		// HasWorksheet is true only when a worksheet is set and its workbook's IconSets is
		// non-null, so a worksheet without icon sets still falls back to the base renderer.
		if (HasWorksheet()) {
			return A_1.CreateIconSetRenderer(A_0, GetWorksheet());
		}
		return base.CreateRenderer(A_0, A_1);
	}
	internal override List<IconSetGalleryItem> CreateItems() {
		// This count has to agree with the twenty cases below and with the ten-row, two-column
		// grid that LayoutItems and GetNextIndex assume.
		int count = 20;
		List<IconSetGalleryItem> items = new List<IconSetGalleryItem>(count);

		for (int i = 0; i < count; i++) {
			IconSet iconSet;

			switch (i) {
				// The default branch handles index 0; every index from 1 to 19 has its own case,
				// so each icon set appears exactly once.
				default: iconSet = IconSet.ThreeArrows; break;
				case 1: iconSet = IconSet.ThreeArrowsGray; break;
				case 2: iconSet = IconSet.ThreeTrafficLights1; break;
				case 3: iconSet = IconSet.ThreeTrafficLights2; break;
				case 4: iconSet = IconSet.ThreeSigns; break;

				case 5: iconSet = IconSet.ThreeTriangles; break;
				case 6: iconSet = IconSet.ThreeSymbols; break;
				case 7: iconSet = IconSet.ThreeSymbols2; break;
				case 8: iconSet = IconSet.ThreeFlags; break;
				case 9: iconSet = IconSet.ThreeStars; break;

				case 10: iconSet = IconSet.FourArrows; break;
				case 11: iconSet = IconSet.FourArrowsGray; break;
				case 12: iconSet = IconSet.FourTrafficLights; break;
				case 13: iconSet = IconSet.FourRedToBlack; break;
				case 14: iconSet = IconSet.FourRating; break;

				case 15: iconSet = IconSet.FiveRating; break;
				case 16: iconSet = IconSet.FiveArrows; break;
				case 17: iconSet = IconSet.FiveArrowsGray; break;
				case 18: iconSet = IconSet.FiveQuarters; break;
				case 19: iconSet = IconSet.FiveBoxes; break;
			}

			items.Add(new IconSetGalleryItem(this, i, iconSet));
		}
		return items;
	}
	internal override Size LayoutItems(GalleryMetrics A_0) {
		int leftRightBorder = A_0.GetBorder();
		int cWidth = A_0.GetCellWidth();
		int cHeight = A_0.GetCellHeight();

		// Cells fill left to right, two per row, starting inside the border. With border 3 and
		// cells 40 by 20, item 0 sits at (3,3) and item 1 at (43,3). The column counter then
		// reaches 2, so x resets to 3 and y becomes 23, and item 3 lands at (43,23).
		int rx = leftRightBorder;
		int ry = leftRightBorder;
		int column = 0;

		for (int i = 0; i < ItemCount(); i++) {
			GetItems()[i].Bounds(new Rectangle(rx, ry, cWidth, cHeight));
			rx += cWidth;
			if (++column >= 2) {
				column = 0;
				rx = leftRightBorder;
				ry += cHeight;
			}
		}

		// The size is fixed at two columns by ten rows plus the border on each side, whatever
		// ItemCount is; with the numbers above it is 86 by 206.
		return new Size(cWidth * 2 + leftRightBorder * 2, cHeight * 10 + leftRightBorder * 2);
	}
	[SpecialName]
	internal bool HasWorksheet() {
		return IconSets() != null;
	}
	[SpecialName]
	internal IIconSets IconSets() {
		// Returns null when no worksheet is set, so HasWorksheet can be called before SetWorksheet
		// without touching a workbook.
		if (GetWorksheet() == null)
			return null;
		return GetWorksheet().Workbook.IconSets;
	}
	[SpecialName]
	internal IWorksheet GetWorksheet() {
		return worksheet;
	}
	[SpecialName]
	internal void SetWorksheet(IWorksheet A_0) {
		worksheet = A_0;
	}
	internal override int GetNextIndex(int A_0, bool A_1, bool A_2) {
		// Passes the same 10 and 2 that LayoutItems uses for rows and columns, so arrow-key moves
		// match the drawn grid.
		return FormsHelper.GetNextGridIndex(A_0, 10, 2, A_1, A_2);
	}
}
internal abstract partial class ChartNodeBase : ExplorerNode {
	private abstract partial class ChartElementNode : ChartNodeBase {
		internal ChartElementNode(RENNOTIA.Windows.Forms.ExplorerBase A_0, IFillModel A_1, ShapeLineSource A_2) : base(A_0) {
			// Fill and line are stored before BuildNodes runs because the child nodes it creates
			// are given these values.
			fill = A_1;
			line = A_2;
			// BuildNodes calls the virtual GetElementText, so a subclass's override runs before
			// that subclass's constructor body; the overrides here return constants and do not
			// depend on it.
			BuildNodes();
		}
		internal override PanelBase GetPanel(PanelCollection A_0) {
			// One FillLinePanel is shared per panel collection. It is created and added only on
			// the first request, and every later call rebinds the existing panel to this node.
			PanelBase panel = A_0.FindPanel(typeof(FillLinePanel));
			if (panel == null) {
				panel = new FillLinePanel(GetUIManager());
				A_0.Add(panel);
			}
			this.BindPanel(panel);
			return panel;
		}
		private void BuildNodes() {
			base.Text = this.GetElementText();
			// Clearing first means a repeated call leaves exactly the fill and line children, not
			// duplicates.
			base.Nodes.Clear();
			base.Nodes.Add(new FillNode(GetExplorer(), fill));
			base.Nodes.Add(new LineNode(GetExplorer(), line));

		}

		internal class DownBarsNode : ChartElementNode {
			internal DownBarsNode(RENNOTIA.Windows.Forms.ExplorerBase A_0, IFillModel A_1, ShapeLineSource A_2) : base(A_0, A_1, A_2) {
			}
			[SpecialName]
			internal override string GetElementText() {
				return "Down Bars";
			}
			[SpecialName]
			internal override string GetPropertyName() {
				return "DownBars";
			}
		}
		internal class PlotAreaFillNode : ChartElementNode {
			internal PlotAreaFillNode(RENNOTIA.Windows.Forms.ExplorerBase A_0, IFillModel A_1, ShapeLineSource A_2) : base(A_0, A_1, A_2) {
			}
			[SpecialName]
			internal override string GetElementText() {
				return "Plot Area";
			}
			[SpecialName]
			internal override string GetPropertyName() {
				return "PlotArea";
			}
		}
		internal class PlotAreaBorderNode : ChartElementNode {
			internal PlotAreaBorderNode(RENNOTIA.Windows.Forms.ExplorerBase A_0, IFillModel A_1, ShapeLineSource A_2) : base(A_0, A_1, A_2) {
			}
			[SpecialName]
			internal override string GetElementText() {
				return "Up Bars";
			}
			[SpecialName]
			internal override string GetPropertyName() {
				return "UpBars";
			}
		}
	}
	private partial class LineNode : ChartNodeBase {
		internal class DropLinesNode : LineNode {
			internal DropLinesNode(RENNOTIA.Windows.Forms.ExplorerBase A_0, ShapeLineSource A_1) : base(A_0, A_1) {
			}
			[SpecialName]
			internal override string LineText() {
				return "Drop Lines";
			}
			[SpecialName]
			internal override string 蓈() {
				return "DropLines";
			}
		}
		internal abstract partial class GridlinesNode : LineNode {
			internal GridlinesNode(RENNOTIA.Windows.Forms.ExplorerBase A_0, ShapeLineSource A_1) : base(A_0, A_1) {
			}
			/// <summary>
			/// Every gridlines node shares this value; the subclasses below override only LineText.
			/// </summary>
			[SpecialName]
			internal override string 蓈() {
				return "Gridlines";
			}
			internal class MajorGridlinesNode : LineNode.GridlinesNode {
				internal MajorGridlinesNode(RENNOTIA.Windows.Forms.ExplorerBase A_0, ShapeLineSource A_1) : base(A_0, A_1) {
				}
				[SpecialName]
				internal override string LineText() {
					return "Major Gridlines";
				}
			}
			internal class MarkerBorderNode : LineNode.GridlinesNode {
				internal MarkerBorderNode(RENNOTIA.Windows.Forms.ExplorerBase A_0, ShapeLineSource A_1) : base(A_0, A_1) {
				}
				[SpecialName]
				internal override string LineText() {
					return "Minor Gridlines";
				}
			}
		}
		internal class HighLowLinesNode : LineNode {
			internal HighLowLinesNode(RENNOTIA.Windows.Forms.ExplorerBase A_0, ShapeLineSource A_1) : base(A_0, A_1) {
			}
			[SpecialName]
			internal override string LineText() {
				return "High-Low Lines";
			}
			[SpecialName]
			internal override string 蓈() {
				return "HighLowLines";
			}
		}
	}
}
