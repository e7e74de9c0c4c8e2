/*
 * Builds WPF gradient brushes for gradient fills whose colors come as a list of positioned colors.
 * CalculatingFillSingleColor.CreateFill turns those colors into gradient stops and hands them to
 * the CreateBrush override of the concrete subclass. The linear subclass draws the gradient along
 * a horizontal unit line and moves it onto the fill with a scale, translate and rotate transform.
 * The path subclass centers a circular radial gradient on the fill instead, and the rectangular
 * and radial subclasses reuse that brush unchanged. ApplyTo then records the builder's gradient
 * info on the resulting fill.
 */
#nullable disable

namespace SpreadsheetGear.Windows.Controls
{
	using System;
	using System.Windows.Media;

	internal partial class CalculatingFillLinear : CalculatingFillSlide
	{
		internal class CalculatingFillLinearMono : CalculatingFillSlide.CalculatingFillSingleColor
		{
			/// <summary>
			/// The reversed flag only chooses between GradientVariant.Reversed and
			/// GradientVariant.Normal before the base constructor runs.
			/// </summary>
			internal CalculatingFillLinearMono(SpreadsheetGear.Shapes.IFillFormat fillFormat, bool reversed, CalculatingFillCache.Context context) : base(fillFormat, reversed ? GradientVariant.Reversed : GradientVariant.Normal, context) { }
			internal CalculatingFillLinearMono(FillColor[] fillColors, GradientInfo gradientInfo, CalculatingFillCache.Context context) : base(fillColors, gradientInfo, context) { }
			protected override CachedFill CreateBrush(GradientStopCollection stops)
			{
				// The transform maps the unit box onto the fill. It scales by the width and height
				// of the rotated rectangle, moves to its top-left corner, then rotates by the
				// gradient angle around the computed center.
				SlideTransform slideTransform = new SlideTransform();
				LinearGradientBrush brush = new LinearGradientBrush();
				GradientInfo gradientInfo = GetGradientInfo();
				float angle = gradientInfo.GetAngle();
				FillRect fillRect = GetFillRect();
				// RotatedRectangle fills center through ref, and that point then serves as the
				// pivot for SetRotate.
				RotationCenter center = default;
				fillRect = GraphicsUtil.RotatedRectangle(fillRect, angle, ref center);
				slideTransform.SetScale(fillRect.GetWidth(), fillRect.GetHeight());
				slideTransform.SetTranslate(fillRect.GetLeft(), fillRect.GetTop());
				slideTransform.SetRotate(angle, center.GetX(), center.GetY());
				// With Absolute mapping these unit coordinates only reach the fill through the
				// transform above. Before rotation the gradient runs from the left edge to the
				// right edge at mid-height.
				brush.StartPoint = new System.Windows.Point(0, 0.5);
				brush.EndPoint = new System.Windows.Point(1, 0.5);
				brush.GradientStops = stops;
				brush.MappingMode = BrushMappingMode.Absolute;
				brush.Transform = slideTransform.ToTransform();
				return new CalculatingFillLinear(brush, gradientInfo);
			}
		}
	}
	internal abstract partial class CalculatingFillSlide : CalculatingFill
	{
		internal abstract partial class CalculatingFillSingleColor : CalculatingFillBuilder
		{
			internal CalculatingFillSingleColor(SpreadsheetGear.Shapes.IFillFormat fillFormat, GradientVariant variant, CalculatingFillCache.Context context) : base(fillFormat, variant, context, true) { }
			internal CalculatingFillSingleColor(FillColor[] fillColors, GradientInfo gradientInfo, CalculatingFillCache.Context context) : base(fillColors, gradientInfo, context, true) { }
			internal override bool IsSolid => false;
			internal override CachedFill CreateFill()
			{
				FillColor[] fillColors = GetFillColors();
				int count = fillColors.Length;
				// Each FillColor becomes one stop, in array order, with its position used as the
				// offset. An empty array yields an empty collection, which is still passed to
				// CreateBrush.
				GradientStopCollection stops = new GradientStopCollection();
				for (int i = 0; i < count; i++)
				{
					FillColor fillColor = fillColors[i];
					GradientStop stop = new GradientStop();
					stop.Color = MediaConvert.ToMedia(fillColor.GetColor());
					stop.Offset = fillColor.GetPosition();
					stops.Add(stop);
				}
				return CreateBrush(stops);
			}
			/// <summary>
			/// The cast needs a CalculatingFillSlide, which both CreateBrush overrides here return.
			/// </summary>
			internal override void ApplyTo(CachedFill fill)
			{
				((CalculatingFillSlide)fill).AppliedGradientInfo = GetGradientInfo();
			}
		}
	}
	internal partial class CalculatingFillPath : CalculatingFillSlide
	{
		internal class CalculatingFillPathMono : CalculatingFillSlide.CalculatingFillSingleColor
		{
			internal CalculatingFillPathMono(SpreadsheetGear.Shapes.IFillFormat fillFormat, bool reversed, CalculatingFillCache.Context context) : base(fillFormat, reversed ? GradientVariant.Reversed : GradientVariant.Normal, context) { }
			internal CalculatingFillPathMono(FillColor[] fillColors, GradientInfo gradientInfo, CalculatingFillCache.Context context) : base(fillColors, gradientInfo, context) { }
			protected override CachedFill CreateBrush(GradientStopCollection stops)
			{
				RadialGradientBrush brush = new RadialGradientBrush();
				GradientInfo gradientInfo = GetGradientInfo();
				ShapeRect shapeRect = gradientInfo.GetShapeRect();
				FillRect fillRect = GetFillRect();
				fillRect = GraphicsUtil.ScaleToShape(fillRect, shapeRect);
				float fillWidth = fillRect.GetWidth();
				float fillHeight = fillRect.GetHeight();
				float fillDiagonal = (float)Math.Sqrt(fillWidth * fillWidth + fillHeight * fillHeight);
				// Half the diagonal is the distance from the center to a corner, so the circle
				// just reaches all four corners. Example: 30 x 40 gives a diagonal of 50 and a
				// radius of 25.
				float radius = fillDiagonal / 2;
				// The rectangle grows on each side by half the difference between the diagonal and
				// each side, keeping its center. Example: with 30 x 40 and a diagonal of 50, by 10 and 5.
				float dx = (fillDiagonal - fillWidth) / 2;
				float dy = (fillDiagonal - fillHeight) / 2;
				fillRect.Inflate(dx, dy);
				System.Windows.Point center = MediaConvert.ToMedia(GraphicsUtil.GetCenter(fillRect));
				brush.Center = center;
				// The origin matches the center, so the colors spread evenly outward from the
				// middle.
				brush.GradientOrigin = center;
				brush.RadiusX = radius;
				brush.RadiusY = radius;
				brush.GradientStops = stops;
				brush.MappingMode = BrushMappingMode.Absolute;
				return new CalculatingFillPath(brush, gradientInfo);
			}
		}
	}
	internal class CalculatingFillRectangular
	{
		/// <summary>
		/// Only adds constructors, so it draws with the path brush.
		/// </summary>
		internal class CalculatingFillRectangularMono : CalculatingFillPath.CalculatingFillPathMono
		{
			internal CalculatingFillRectangularMono(SpreadsheetGear.Shapes.IFillFormat fillFormat, bool reversed, CalculatingFillCache.Context context) : base(fillFormat, reversed, context) { }
			internal CalculatingFillRectangularMono(FillColor[] fillColors, GradientInfo gradientInfo, CalculatingFillCache.Context context) : base(fillColors, gradientInfo, context) { }
		}
	}
	internal class CalculatingFillRadial
	{
		/// <summary>
		/// Has only the fill-format constructor, unlike the rectangular variant.
		/// </summary>
		internal class CalculatingFillRadialMono : CalculatingFillPath.CalculatingFillPathMono
		{
			internal CalculatingFillRadialMono(SpreadsheetGear.Shapes.IFillFormat fillFormat, bool reversed, CalculatingFillCache.Context context) : base(fillFormat, reversed, context) { }
		}
	}
}
