/*
 * Base class for gradient fillers. Subclasses expose their brush transform through GetMatrix and
 * SetMatrix. PaintWithTransform fits that transform to the bounds being painted, runs the paint
 * step, and then always calls EndPaint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal abstract partial class GradientBrushBase : ShapeFiller {
    protected GradientBrushBase(観 fillState) {
        state = fillState;
        transformMatrix = new Matrix();
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected abstract Matrix GetMatrix();
    [System.Runtime.CompilerServices.SpecialName]
    protected abstract void SetMatrix(Matrix matrix);
    protected abstract void EndPaint();
    [System.Runtime.CompilerServices.SpecialName]
    internal override SpreadsheetGear.Color 픤() {
        return SpreadsheetGear.Colors.Empty;
    }
    /// <summary>
    /// Subclasses can override this to change the bounds after unit conversion and before the
    /// rotation step; by default the bounds come back unchanged.
    /// </summary>
    protected virtual 酙 AdjustBounds(酙 bounds) {
        return bounds;
    }
    protected void PaintWithRect(RectangleF bounds, PaintStep paint) {
        PaintWithTransform(GeometryHelper.ToFloatRect(bounds), paint);
    }
    /// <summary>
    /// The transform is rebuilt only when the fill state's flag is set and both bounds dimensions
    /// are non-zero; otherwise paint runs with whatever matrix the brush already has. Steps are
    /// appended in order: an optional horizontal mirror, then a half-unit shift. The scale that
    /// follows enlarges that shift, so for 200x100 bounds it becomes (100,50). Last come scaling to
    /// the bounds size, a move by the bounds position, and a rotation about the computed point.
    /// </summary>
    protected void PaintWithTransform(酙 bounds, PaintStep paint) {
        try {
            if (state.__na51d692a2a39900fb89d01f7()
             && bounds.__na51d692a2a39900fb89d01f7() != 0f && bounds.__n3acd49dc108b274cd968b1cf() != 0f) {
                float num = state.__nc7445d8d9791d5c6b618d16d();
                __n0e98ba545f06a3ec2e6dadca unit = state.__nbc987b8a2ef6c371173c3c4c();
                MatrixOrder matrixOrder = MatrixOrder.Append;
                迵 pt = default;
                transformMatrix.Reset();
                if (state.__n3acd49dc108b274cd968b1cf()) { transformMatrix.Scale(-1f, 1f, matrixOrder); }
                bounds = 蛫.__nd3d5aef8d9089b9a45e08a37(bounds, unit);
                bounds = AdjustBounds(bounds);
                bounds = 蛫.__nd3d5aef8d9089b9a45e08a37(bounds, (double)num, ref pt);
                PointF pointF = GeometryHelper.ToPointF(pt);
                transformMatrix.Translate(0.5f, 0.5f, matrixOrder);
                transformMatrix.Scale(bounds.__na51d692a2a39900fb89d01f7(), bounds.__n3acd49dc108b274cd968b1cf(), matrixOrder);
                transformMatrix.Translate(bounds.__n21c46a61a5a1bff62d72788a(), bounds.__nd4fe012e34da90638e4e5613(), matrixOrder);
                transformMatrix.RotateAt(num, pointF, matrixOrder);
                SetMatrix(transformMatrix);
            }
            // EndPaint sits in finally, so it runs even when the transform set-up or paint throws.
            paint();
        } finally { EndPaint(); }
    }
    /// <summary>
    /// One matrix is reused and reset on every call rather than allocated per paint.
    /// </summary>
    private readonly Matrix transformMatrix;
    private 観 state;
}
