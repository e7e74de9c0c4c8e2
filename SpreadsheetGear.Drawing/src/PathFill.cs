using System;
using System.Drawing.Drawing2D;

/// <summary>
/// A path gradient whose ellipse is grown to enclose the whole shape, so corners do not fall
/// outside the gradient.
/// </summary>
partial class PathFill : GradientBrushFiller
{
  PathFill(PathGradientBrush brush, GradientDefinition gradient) : base(brush, gradient)
  {
  }

  /// <summary>
  /// Grows the bounds to a square whose side is the diagonal of the original bounds,
  /// keeping the centre, so that the gradient ellipse encloses the whole shape.
  /// </summary>
  protected override FloatRect AdjustBounds(FloatRect bounds)
  {
    // For a 30 by 40 box the diagonal is 50, so the box grows by 10 on each side horizontally and
    // 5 vertically, giving a 50 by 50 square with the same centre.
    double diagonal = Math.Sqrt(bounds.GetWidth() * bounds.GetWidth() + bounds.GetHeight() * bounds.GetHeight());
    // Inflate adds its amount to both sides, so half the missing length is passed for each axis.
    bounds.Inflate(Utils.ToFloat((diagonal - bounds.GetWidth()) * 0.5), Utils.ToFloat((diagonal - bounds.GetHeight()) * 0.5));
    return bounds;
  }
}
