/*
 * A picker cell that paints one preset gradient. It renders a borderless rectangle filled with the
 * type for its index into a temporary workbook and keeps the bitmap. The bitmap is released when
 * the index changes or in the 産 override, and it is rendered again on the next paint.
 */
using System;
using SpreadsheetGear;
using SpreadsheetGear.Shapes;

internal class PresetGradientThumbnail : PickerGridCell
{
	private PresetGradientLayout layout;

	private System.Drawing.Image image;

	internal PresetGradientThumbnail(PresetGradientLayout P_0, int P_1)
		: base(P_1)
	{
		layout = P_0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal PresetGradientType GetGradientType()
	{
		return PresetGradientLayout.GetGradientTypeForIndex(Index());
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string 满()
	{
		return 艙.aac(GetGradientType());
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 㤋 GetWorkbookState()
	{
		return GetWorkbook().㴷();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 勅 GetWorkbook()
	{
		return layout.GetWorkbook();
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
		// Unlike the variant cell, this renders whenever no bitmap is cached; it does not depend
		// on stops.
		if (image == null)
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
			((Ẓ)(object)item.Fill).썩(GetGradientType());
			SpreadsheetGear.Drawing.Image shapeImage = new SpreadsheetGear.Drawing.Image(item);
			shapeImage.IsShowTrialWatermark = false;
			image = shapeImage.GetBitmap();
			workbookImpl.__nd3d5aef8d9089b9a45e08a37(savedState);
			((IDisposable)workbook.WorkbookSet).Dispose();
		}
		return image;
	}
}
