/*
 * Adapts a WPF Path element to the PathShape base by building WPF Geometry objects for pie slices
 * and circles, polylines, polygons, lines, rectangles and ellipses. Each builder makes a new
 * geometry, puts it on the wrapped Path's Data through ud(Geometry), which does nothing when no
 * Path is held, and keeps it in the geometry field. The bounds and hit-test methods read that
 * field through tx. The static ud overloads make a Path, either empty or from 쉑.sw, and wrap it.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using SpreadsheetGear.Shapes;

internal class WpfPathShape : PathShape
{
	/// <summary>
	/// May be null, which tz reports; the builders then only update the cached geometry.
	/// </summary>
	private readonly Path path;

	/// <summary>
	/// Cached copy of the last built geometry, kept equal to path.Data by every builder and still
	/// set when path is null.
	/// </summary>
	private Geometry geometry;

	internal Geometry tx()
	{
		return geometry;
	}

	internal bool ty()
	{
		return tx() != null;
	}

	internal bool tz()
	{
		return ub() != null;
	}

	internal bool ua()
	{
		return uc() != null;
	}

	internal Path ub()
	{
		return path;
	}

	internal Geometry uc()
	{
		if (!tz())
		{
			return null;
		}
		return ub().Data;
	}

	internal void ud(Geometry A_0)
	{
		if (tz())
		{
			ub().Data = A_0;
		}
	}

	internal WpfPathShape(Path A_0)
	{
		path = A_0;
		// Starts the cache from whatever the Path already draws; with a null Path, uc returns
		// null.
		geometry = uc();
	}

	/// <summary>
	/// Center is (A_0 + A_2/2, A_1 + A_2/2), and A_2/2 is integer division, so A_2 = 101 gives
	/// radius 50. With A_0 = A_1 = 0, A_2 = 100, A_4 = 0 and A_5 = 90, the slice runs from (50,50)
	/// to (100,50), arcs to (50,100), and returns to the center.
	/// </summary>
	internal override void ᦴ(int A_0, int A_1, int A_2, int A_3, float A_4, float A_5)
	{
		double num = A_4 + A_5;
		double num2 = A_2 / 2;
		double x = (double)A_0 + num2;
		double y = (double)A_1 + num2;
		PathGeometry pathGeometry = new PathGeometry();
		PathFigure pathFigure = new PathFigure();
		// A full 360 sweep becomes an ellipse because an arc ending where it starts would
		// collapse.
		if (A_5 == 360f)
		{
			EllipseGeometry ellipseGeometry = new EllipseGeometry();
			ellipseGeometry.Center = new Point(x, y);
			ellipseGeometry.RadiusX = num2;
			ellipseGeometry.RadiusY = num2;
			geometry = ellipseGeometry;
			ud(ellipseGeometry);
			return;
		}
		PathSegmentCollection segments = pathFigure.Segments;
		Point startPoint = new Point(x, y);
		pathFigure.StartPoint = startPoint;
		LineSegment lineSegment = new LineSegment();
		lineSegment.Point = PointOnCircle(x, y, A_4, num2);
		segments.Add(lineSegment);
		ArcSegment arcSegment = new ArcSegment();
		// Chooses the longer of the two possible arcs between the endpoints for sweeps of 180 or
		// more.
		arcSegment.IsLargeArc = (double)A_5 >= 180.0;
		arcSegment.Point = PointOnCircle(x, y, num, num2);
		arcSegment.Size = new Size(num2, num2);
		arcSegment.SweepDirection = SweepDirection.Clockwise;
		segments.Add(arcSegment);
		lineSegment = new LineSegment();
		lineSegment.Point = startPoint;
		segments.Add(lineSegment);
		pathGeometry.Figures.Add(pathFigure);
		ud(pathGeometry);
		geometry = pathGeometry;
	}

	private Point PointOnCircle(double A_0, double A_1, double A_2, double A_3)
	{
		return new Point(A_0 + Math.Cos(A_2 * Math.PI / 180.0) * A_3, A_1 + Math.Sin(A_2 * Math.PI / 180.0) * A_3);
	}

	/// <summary>
	/// Builds an open polyline from the points in array order; an empty array throws at A_0[0].
	/// </summary>
	internal override void ᨍ(辜[] A_0)
	{
		PathGeometry pathGeometry = new PathGeometry();
		PathFigureCollection figures = pathGeometry.Figures;
		PathFigure pathFigure = new PathFigure();
		pathFigure.IsClosed = false;
		figures.Add(pathFigure);
		쉑.sw(A_0, 0, A_0.Length);
		pathFigure.StartPoint = new Point(A_0[0].__nbc987b8a2ef6c371173c3c4c(), A_0[0].__nd4fe012e34da90638e4e5613());
		for (int i = 1; i < A_0.Length; i++)
		{
			LineSegment lineSegment = new LineSegment();
			lineSegment.Point = new Point(A_0[i].__nbc987b8a2ef6c371173c3c4c(), A_0[i].__nd4fe012e34da90638e4e5613());
			pathFigure.Segments.Add(lineSegment);
		}
		ud(pathGeometry);
		geometry = pathGeometry;
	}

	/// <summary>
	/// Same result as ᨍ, an open figure.
	/// </summary>
	internal override void __n68cb57dc8c9958685fb72ef7(辜[] A_0)
	{
		ᬘ(A_0, false);
	}

	internal override void ᬘ(辜[] A_0, bool A_1)
	{
		PathGeometry pathGeometry = new PathGeometry();
		PathFigureCollection figures = pathGeometry.Figures;
		PathFigure pathFigure = new PathFigure();
		// A true A_1 adds the closing edge from the last point back to the first.
		pathFigure.IsClosed = A_1;
		figures.Add(pathFigure);
		쉑.sw(A_0, 0, A_0.Length);
		pathFigure.StartPoint = new Point(A_0[0].__nbc987b8a2ef6c371173c3c4c(), A_0[0].__nd4fe012e34da90638e4e5613());
		for (int i = 1; i < A_0.Length; i++)
		{
			LineSegment lineSegment = new LineSegment();
			lineSegment.Point = new Point(A_0[i].__nbc987b8a2ef6c371173c3c4c(), A_0[i].__nd4fe012e34da90638e4e5613());
			pathFigure.Segments.Add(lineSegment);
		}
		ud(pathGeometry);
		geometry = pathGeometry;
	}

	internal override void __n30738468fd556124814cc12a(辜 A_0, 辜 A_1)
	{
		PathGeometry pathGeometry = new PathGeometry();
		PathFigureCollection figures = pathGeometry.Figures;
		PathFigure pathFigure = new PathFigure();
		figures.Add(pathFigure);
		pathFigure.StartPoint = new Point(A_0.__nbc987b8a2ef6c371173c3c4c(), A_0.__nd4fe012e34da90638e4e5613());
		LineSegment lineSegment = new LineSegment();
		lineSegment.Point = new Point(A_1.__nbc987b8a2ef6c371173c3c4c(), A_1.__nd4fe012e34da90638e4e5613());
		pathFigure.Segments.Add(lineSegment);
		ud(pathGeometry);
		geometry = pathGeometry;
	}

	/// <summary>
	/// A GeometryGroup already cached gets the rectangle appended; any other geometry is dropped
	/// and a new group is started. Nonzero fill makes overlapping rectangles fill their union.
	/// </summary>
	internal override void __n5ac5b054237e513837879f02(鄀 A_0)
	{
		GeometryGroup geometryGroup = tx() as GeometryGroup;
		if (geometryGroup == null)
		{
			geometryGroup = new GeometryGroup();
			geometryGroup.FillRule = FillRule.Nonzero;
		}
		RectangleGeometry rectangleGeometry = new RectangleGeometry();
		rectangleGeometry.Rect = 쉑.sw(A_0);
		geometryGroup.Children.Add(rectangleGeometry);
		ud(geometryGroup);
		geometry = geometryGroup;
	}

	internal override void ᯊ(酙 A_0)
	{
		RectangleGeometry rectangleGeometry = new RectangleGeometry();
		rectangleGeometry.Rect = 쉑.sw(A_0);
		ud(rectangleGeometry);
		geometry = rectangleGeometry;
	}

	internal override void ᰣ(鄀 A_0)
	{
		EllipseGeometry ellipseGeometry = new EllipseGeometry(쉑.sw(A_0));
		ud(ellipseGeometry);
		geometry = ellipseGeometry;
	}

	internal override void ᱼ(酙 A_0)
	{
		EllipseGeometry ellipseGeometry = new EllipseGeometry(쉑.sw(A_0));
		ud(ellipseGeometry);
		geometry = ellipseGeometry;
	}

	/// <summary>
	/// Rotates A_0 degrees about (A_1, A_2) and replaces the RenderTransform, so it discards any
	/// translation set by ᴮ, and ᴮ in turn discards the rotation.
	/// </summary>
	internal override void __nf775e23a631e9b5ed3bb5475(double A_0, double A_1, double A_2)
	{
		RotateTransform renderTransform = new RotateTransform(A_0, A_1, A_2);
		ub().RenderTransform = renderTransform;
	}

	internal override void ᴮ(double A_0, double A_1)
	{
		TranslateTransform renderTransform = new TranslateTransform(A_0, A_1);
		ub().RenderTransform = renderTransform;
	}

	internal override void ᶇ()
	{
	}

	/// <summary>
	/// Throws if tx is null, as when no builder has run on an empty Path.
	/// </summary>
	internal override 酙 __n9751e458f18fc0b93525a7e5()
	{
		return 쉑.sw(tx().Bounds);
	}

	internal override bool ḹ(int A_0, int A_1)
	{
		Point point = new Point(A_0, A_1);
		return tx().FillContains(point);
	}

	internal override bool Ẓ(int A_0, int A_1, int A_2)
	{
		// Only the pen thickness A_2 affects the test; the brush is required but unused for hit
		// testing.
		Pen pen = new Pen(Brushes.Black, A_2);
		Point point = new Point(A_0, A_1);
		return tx().StrokeContains(pen, point);
	}

	/// <summary>
	/// Clears both the cache and the Path's Data so they stay equal.
	/// </summary>
	internal override void ừ()
	{
		geometry = null;
		ud((Geometry)null);
	}

	internal static PathShape ud()
	{
		// The new Path has no Data, so the cache stays null until a builder runs.
		return ud(new Path());
	}

	internal static PathShape ud(AutoShapeType A_0)
	{
		return ud(쉑.sw(A_0));
	}

	internal static PathShape ud(AutoShapeType A_0, bool A_1)
	{
		return ud(쉑.sw(A_0, A_1));
	}

	internal static PathShape ud(ShapeType A_0)
	{
		return ud(쉑.sw(A_0));
	}

	internal static PathShape ud(Path A_0)
	{
		return new WpfPathShape(A_0);
	}
}
