/*
 * Converts the shared drawing matrix into a WPF MatrixTransform with the same six affine
 * components.
 */
using System.Windows.Media;

namespace SpreadsheetGear.Windows.Controls
{
	internal class WpfMatrix : SpreadsheetGear.Drawing.Matrix, SpreadsheetGear.Drawing.IMatrix
	{
		internal MatrixTransform ToMatrixTransform()
		{
			return new MatrixTransform(base.M11, base.M12, base.M21, base.M22, base.OffsetX, base.OffsetY);
		}
	}
}
