/*
 * A picker cell that paints one gradient variant. It renders a borderless rectangle shape in a
 * temporary workbook and keeps the resulting bitmap. The cell's index selects an angle or an
 * alignment from the layout's static tables, and this drives both the bitmap and the label text.
 * The bitmap is released when the index changes, when the layout calls ReleaseImage, or in the 産
 * override. The next paint then renders it again.
 */
using System;
using SpreadsheetGear;
using SpreadsheetGear.Shapes;

internal class GradientVariantThumbnail : PickerGridCell
{
	private GradientVariantLayout layout;

	private System.Drawing.Image image;

	internal GradientVariantThumbnail(GradientVariantLayout P_0, int P_1)
		: base(P_1)
	{
		layout = P_0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal double GetAngle()
	{
		return GradientVariantLayout.GetAngleForIndex(Index());
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal GradientColor GetOrientation()
	{
		return GradientVariantLayout.GetAlignmentForIndex(Index());
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 羑 GetLayoutMode()
	{
		return layout.GetLayoutModeValue();
	}

	/// <summary>
	/// In mode 1 the text comes from the alignment; every other mode uses the angle.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal override string 满()
	{
		return GetLayoutMode() switch
		{
			(羑)0 => 艙.GradientAngleToText(GetAngle()), 
			(羑)1 => 艙.aac(GetOrientation()), 
			_ => 艙.GradientAngleToText(GetAngle()), 
		};
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 㤋 GetWorkbookState()
	{
		return GetWorkbook().㴷();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 勅 GetWorkbook()
	{
		return layout.GetWorkbookValue();
	}

	internal override void 産()
	{
		ReleaseImage();
		base.産();
	}

	internal void ReleaseImage()
	{
		if (image != null)
		{
			image.Dispose();
			image = null;
		}
	}

	internal void SetIndex(int P_0)
	{
		// Equal indices leave the cached bitmap in place, which avoids rendering it again.
		if (Index() != P_0)
		{
			Index(P_0);
			ReleaseImage();
		}
	}

	internal override void 漺(議 P_0, System.Drawing.Graphics P_1, 舀 P_2, System.Drawing.Rectangle P_3, bool P_4, bool P_5)
	{
		System.Drawing.Image thumbnailImage = GetImage(P_1, P_3);
		if (thumbnailImage != null)
		{
			P_1.DrawImage(thumbnailImage, P_3);
		}
		DrawBorder(P_1, P_3, P_4, P_5);
	}

	private System.Drawing.Image GetImage(System.Drawing.Graphics P_0, System.Drawing.Rectangle P_1)
	{
		// With fewer than two stops nothing is rendered, so the cell shows only its border.
		if (image == null && layout.GetSources().Count > 1)
		{
			IWorkbook workbook = Factory.GetWorkbook();
			勅 workbookImpl = (object)workbook as 勅;
			// The temporary workbook's own state is saved first and restored before its set is
			// disposed; in between it takes the state of the layout's workbook, when there is one.
			㤋 savedState = workbookImpl.㴷();
			if (GetWorkbookState() != null)
			{
				workbookImpl.__nd3d5aef8d9089b9a45e08a37(GetWorkbookState());
			}
			IWorksheet workSheet = workbook.Worksheets[0];
			// Pixels become points at 96 DPI: a 48-pixel cell gives a 36-point shape.
			double width = (double)P_1.Width * 72.0 / 96.0;
			double height = (double)P_1.Height * 72.0 / 96.0;
			IShape item = workSheet.Shapes.AddShape(AutoShapeType.Rectangle, 0.0, 0.0, width, height);
			item.Line.Visible = false;
			Ẓ fill = (Ẓ)(object)item.Fill;
			GradientColor orientation;
			double angle;
			// Mode 1 uses a fixed 90-degree angle with the cell's alignment; other modes use
			// alignment 0 with the cell's angle.
			if (GetLayoutMode() != (羑)1)
			{
				orientation = (GradientColor)0;
				angle = GetAngle();
			}
			else
			{
				orientation = GetOrientation();
				angle = 90.0;
			}
			fill.슷(layout.GetDirection(), orientation, angle, layout.GetSources());
			SpreadsheetGear.Drawing.Image shapeImage = new SpreadsheetGear.Drawing.Image(item);
			shapeImage.IsShowTrialWatermark = false;
			// The bitmap is kept until released, so later paints reuse it.
			image = shapeImage.GetBitmap();
			workbookImpl.__nd3d5aef8d9089b9a45e08a37(savedState);
			((IDisposable)workbook.WorkbookSet).Dispose();
		}
		return image;
	}
}
