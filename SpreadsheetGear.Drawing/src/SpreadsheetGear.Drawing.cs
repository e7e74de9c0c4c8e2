/*
 * Carries out the drawing requests of an abstract renderer on a System.Drawing Graphics object,
 * using GDI+ pens, brushes, paths, regions and transforms. Fills and pens come from a cache the
 * constructor creates, and a set of settable brushes supplies themed paints while a current state
 * is set and a base flag is off. Each clip change saves the previous Graphics clip on a stack that
 * 飿 restores. 魮 saves the transform that 饘 restores. BeginRender must run before any drawing so
 * that Canvas() is set; Dispose releases the cache and the Graphics when the renderer owns it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using SpreadsheetGear.Shapes;
using Color = SpreadsheetGear.Color;

internal class GdiRenderer2 : 議
{
	/// <summary>
	/// Only tested for null, in HasCurrentState, to switch theme colors on; Dispose clears it.
	/// </summary>
	private コ currentState;

	private Graphics graphics;

	/// <summary>
	/// Holds the Region that Canvas().Clip had before each clip intersection, so every push must be
	/// matched by one 飿.
	/// </summary>
	private Stack clipStack;

	/// <summary>
	/// Holds the Matrix saved by 魮; 饘 pops it back into the Graphics.
	/// </summary>
	private Stack transformStack;

	private ㅘ cache;

	/// <summary>
	/// Integer copy of Graphics.ClipBounds. UpdateClipBounds refreshes it only while IsClipped is
	/// true, and SetClip2 and ClearClip use it in that mode.
	/// </summary>
	private Rectangle clipBounds;

	private bool clipEnabled;

	/// <summary>
	/// Set by BeginRender's last argument; Dispose disposes the Graphics only when this is true.
	/// </summary>
	private bool ownsGraphics;

	/// <summary>
	/// The themed brushes below are assigned from outside. When themes apply and a brush is unset,
	/// ῶ or CreateStrokeForKind returns null for the matching kind rather than the base result.
	/// </summary>
	private Brush foregroundBrush;

	private Brush backgroundBrush;

	private Brush borderBrush;

	private Brush highlightBrush;

	private SolidBrush shadowSolidBrush;

	private Brush gradientBrush;

	private Brush accentBrush;

	private Brush hatchBrush;

	private Brush textureBrush;

	private Brush pictureBrush;

	private Brush outlineBrush;

	private Brush glowBrush;

	private Brush linearBrush;

	private Brush radialBrush;

	/// <summary>
	/// Besides selection paints and strokes, its color becomes WindowColor.
	/// </summary>
	private SolidBrush selectionSolidBrush;

	/// <summary>
	/// Assigned through SetShadowSolidBrush, and its color becomes WindowTextColor.
	/// </summary>
	private SolidBrush overlaySolidBrush;

	/// <summary>
	/// -1 means no multi-rectangle region clip is active. Otherwise it is the clipStack count right
	/// after that clip was pushed. While it is not -1, IsClipped is false, so SetClip2 and
	/// ClearClip push and pop instead of reusing clipBounds.
	/// </summary>
	private int regionClipDepth = -1;

	/// <summary>
	/// Leaves the Graphics unset, so SetGraphics or BeginRender must come before any call that
	/// reaches Canvas().
	/// </summary>
	internal GdiRenderer2()
	{
		clipEnabled = false;
		cache = new ㅘ(this);
		clipStack = new Stack();
		transformStack = new Stack();
	}

	/// <summary>
	/// Base cleanup runs first, then the cache. The Graphics reference is cleared whether or not it
	/// was disposed, so Canvas() returns null afterwards.
	/// </summary>
	public override void Dispose()
	{
		base.Dispose();
		cache.Dispose();
		if (graphics != (Graphics)null)
		{
			if (ownsGraphics)
			{
				graphics.Dispose();
			}
			graphics = null;
		}
		currentState = null;
	}

	/// <summary>
	/// After the base mapping, the system Window and WindowText colors are replaced by the themed
	/// colors while themes apply, and every other color passes through unchanged. For example, with
	/// a red selection brush, Window maps to red; with no selection brush it maps to Colors.Empty.
	/// </summary>
	internal override Color ὄ(Color A_0, bool A_1)
	{
		A_0 = base.ὄ(A_0, A_1);
		if (A_0.IsSystemColor && UsesThemeColors())
		{
			switch (A_0.KnownColorValue)
			{
			case Color.KnownColor.Window:
				A_0 = WindowColor();
				break;
			case Color.KnownColor.WindowText:
				A_0 = WindowTextColor();
				break;
			}
		}
		return A_0;
	}

	/// <summary>
	/// Order matters: the base setup runs first, then SetGraphics sets anti-aliased text and
	/// refreshes clip bounds, then two values taken from A_1 go to the base. Ownership is recorded
	/// last.
	/// </summary>
	internal void BeginRender(Graphics A_0, 詥 A_1, bool A_2, bool A_3, bool A_4)
	{
		base.뷌(A_1, A_2, A_3);
		SetGraphics(A_0);
		base.__nd3d5aef8d9089b9a45e08a37(A_1.__n3dbd8a0ced0f8fcadc81d608(), A_1.__n31bf2dd0fe11c38dfb1669b9());
		ownsGraphics = A_4;
	}

	protected override void ᾝ(葼 A_0)
	{
		Canvas().SmoothingMode = GeometryHelper.ToSmoothingMode(A_0);
	}

	internal override void 褁(阷 A_0)
	{
	}

	/// <summary>
	/// Draws one item by its kind; a kind that matches no case draws nothing.
	/// </summary>
	internal override void 襚(阷 A_0, 翷 A_1, Stroke A_2)
	{
		蚒 kind = A_0.__n3acd49dc108b274cd968b1cf();
		switch (kind)
		{
		case 蚒.Picture:
		{
			PictureShape picture = A_0 as PictureShape;
			鄀 bounds = ((鈋)picture).__n3dbd8a0ced0f8fcadc81d608();
			this.阷(A_1, bounds);
			// The image is drawn only when the flag is set and both width and height are positive;
			// the background fill above is drawn either way.
			if (picture.__na51d692a2a39900fb89d01f7() && bounds.__nc2d5df78c1455fd4954029ed() > 0 && bounds.__na51d692a2a39900fb89d01f7() > 0)
			{
				Canvas().DrawImage(GeometryHelper.AsStroke(picture.__n21c46a61a5a1bff62d72788a()).dr(), GeometryHelper.ToRectangle(bounds));
			}
			break;
		}
		case 蚒.Line:
		{
			趆 line = A_0 as 趆;
			錖(A_2, line.__na51d692a2a39900fb89d01f7());
			break;
		}
		case 蚒.Shape:
		{
			邧 shape = A_0 as 邧;
			base.__nd3d5aef8d9089b9a45e08a37(A_1, A_2, shape.__nd3d5aef8d9089b9a45e08a37());
			break;
		}
		case 蚒.Rectangle:
		case 蚒.Label:
		{
			鈋 rectangle = A_0 as 鈋;
			雩(A_1, A_2, rectangle.__n3dbd8a0ced0f8fcadc81d608());
			break;
		}
		// Fills the polygon first so that the three segments, which join the first four points in
		// order, lie on top. The item needs at least four points, or the indexing throws.
		case 蚒.Bracket:
		{
			辜[] points = (A_0 as 㗪.__nd3d5aef8d9089b9a45e08a37).__n21c46a61a5a1bff62d72788a();
			锬(A_1, points, 0, points.Length);
			int x1 = points[0].__nbc987b8a2ef6c371173c3c4c();
			int y1 = points[0].__nd4fe012e34da90638e4e5613();
			int x2 = points[1].__nbc987b8a2ef6c371173c3c4c();
			int y2 = points[1].__nd4fe012e34da90638e4e5613();
			int x3 = points[2].__nbc987b8a2ef6c371173c3c4c();
			int y3 = points[2].__nd4fe012e34da90638e4e5613();
			int x4 = points[3].__nbc987b8a2ef6c371173c3c4c();
			int y4 = points[3].__nd4fe012e34da90638e4e5613();
			銽(A_2, x1, y1, x2, y2);
			銽(A_2, x2, y2, x3, y3);
			銽(A_2, x3, y3, x4, y4);
			break;
		}
		case 蚒.Button:
		{
			㗪.__n21c46a61a5a1bff62d72788a button = A_0 as 㗪.__n21c46a61a5a1bff62d72788a;
			鄀 bounds = ((鈋)button).__n3dbd8a0ced0f8fcadc81d608();
			// Either of the two item flags selects the highlighted paints: linear background,
			// radial glyph and a radial-brush line. Otherwise the glow background and WindowText
			// glyph and line are used.
			bool highlighted = ((阷)button).__n21c46a61a5a1bff62d72788a() || ((阷)button).__nbc987b8a2ef6c371173c3c4c();
			bool drawLine = button.__na51d692a2a39900fb89d01f7();
			翷 background;
			翷 glyphFill;
			Stroke lineStroke;
			if (highlighted)
			{
				background = ῶ(薇.Linear);
				glyphFill = ῶ(薇.Radial);
				lineStroke = CreateStroke(RadialBrush());
			}
			else
			{
				background = ῶ(薇.Glow);
				glyphFill = this.邧(SpreadsheetGear.SystemColors.WindowText, false);
				lineStroke = this.軪(SpreadsheetGear.SystemColors.WindowText);
			}
			this.阷(background, bounds);
			// The pressed border uses the same origin but is one pixel narrower and shorter, so
			// bounds 10,10,20,16 give an outline at 10,10,19,15.
			if (highlighted)
			{
				Stroke border = CreateStrokeForKind(蔮.Pressed);
				this.韴(border, bounds.__nc7445d8d9791d5c6b618d16d(), bounds.__nb1fc52e581a17bb45e0b942f(), bounds.__nc2d5df78c1455fd4954029ed() - 1, bounds.__na51d692a2a39900fb89d01f7() - 1);
			}
			锬(glyphFill, button.__nbc987b8a2ef6c371173c3c4c(), 0, button.__nbc987b8a2ef6c371173c3c4c().Length);
			if (drawLine)
			{
				錖(lineStroke, button.__nd4fe012e34da90638e4e5613());
			}
			break;
		}
		}
	}

	/// <summary>
	/// Returns Skip for every item. Several overrides here do nothing or return constants.
	/// </summary>
	internal override 芿 跟(阷 A_0)
	{
		return 芿.Skip;
	}

	internal override int 鄀()
	{
		return 0;
	}

	internal override void 酙(int A_0, 阷 A_1)
	{
	}

	internal override void 額(阷 A_0)
	{
	}

	internal override void 颦()
	{
	}

	internal override void 馱()
	{
	}

	internal override void 騊(阷 A_0)
	{
	}

	internal override void 骼(阷 A_0)
	{
	}

	internal override void 鬕(object A_0)
	{
	}

	internal override void 鏈(딨 A_0)
	{
	}

	/// <summary>
	/// Hands a base value to the argument and returns what the argument computes from it.
	/// </summary>
	internal override double 趆(딨 A_0)
	{
		return A_0.__nd4fe012e34da90638e4e5613(base.__n31bf2dd0fe11c38dfb1669b9());
	}

	/// <summary>
	/// While themes apply, maps each paint kind to its themed brush, and several kinds share one
	/// brush. Both diagonal pattern pairs build light hatches in WindowTextColor on WindowColor.
	/// Kinds not listed, or an inactive theme, fall back to the base.
	/// </summary>
	internal override 翷 ῶ(薇 A_0)
	{
		if (UsesThemeColors())
		{
			switch (A_0)
			{
			case 薇.Hatch:
				return CreatePaint(HatchBrush());
			case 薇.DownwardPattern:
			case 薇.DownwardPatternAlt:
				return 踸(HatchKind.LightDownwardDiagonal, WindowTextColor(), WindowColor());
			case 薇.UpwardPattern:
			case 薇.UpwardPatternAlt:
				return 踸(HatchKind.LightUpwardDiagonal, WindowTextColor(), WindowColor());
			case 薇.Foreground:
				return CreatePaint(ForegroundBrush());
			case 薇.Background:
				return CreatePaint(BackgroundBrush());
			case 薇.Frame:
			case 薇.Border:
			case 薇.Grid:
				return CreatePaint(BorderBrush());
			case 薇.Gradient:
				return CreatePaint(GradientBrush());
			case 薇.Shadow:
				return CreatePaint((Brush)ShadowSolidBrush());
			case 薇.Accent:
				return CreatePaint(AccentBrush());
			case 薇.Texture:
				return CreatePaint(TextureBrush());
			case 薇.Picture:
				return CreatePaint(PictureBrush());
			case 薇.Outline:
				return CreatePaint(OutlineBrush());
			case 薇.Glow:
				return CreatePaint(GlowBrush());
			case 薇.Linear:
				return CreatePaint(LinearBrush());
			case 薇.Radial:
				return CreatePaint(RadialBrush());
			case 薇.Selection:
				return CreatePaint((Brush)SelectionSolidBrush());
			}
		}
		return base.ῶ(A_0);
	}

	/// <summary>
	/// These four overloads each wrap their geometry argument in the same helper type and pass it
	/// to CreateFill; only 賔 passes its own flag to choose the color helper.
	/// </summary>
	internal override 翷 诉(IFillFormat A_0, PathShape A_1, [Optional] [DefaultParameterValue(false)] bool A_2)
	{
		return CreateFill(A_0, new 軪.__nd3d5aef8d9089b9a45e08a37(A_1, true, false), A_2);
	}

	internal override 翷 谢(IFillFormat A_0, 軪 A_1, [Optional] [DefaultParameterValue(false)] bool A_2)
	{
		return CreateFill(A_0, new 軪.__nd3d5aef8d9089b9a45e08a37(A_1), A_2);
	}

	internal override 翷 豻(IFillFormat A_0, 辜[] A_1, bool A_2, [Optional] [DefaultParameterValue(false)] bool A_3)
	{
		return CreateFill(A_0, new 軪.__nd3d5aef8d9089b9a45e08a37(A_1, A_2), A_3);
	}

	internal override 翷 賔(IFillFormat A_0, 鄀 A_1, bool A_2, bool A_3, bool A_4, [Optional] [DefaultParameterValue(false)] bool A_5)
	{
		return CreateFill(A_0, A_4, new 軪.__nd3d5aef8d9089b9a45e08a37(new 酙(A_1), A_2, A_3), A_5);
	}

	/// <summary>
	/// Linear and Rectangular gradients come from cached factories; any other kind returns null.
	/// </summary>
	internal override 翷 购(__nfc41353bf854edaa82a9c178.__n3acd49dc108b274cd968b1cf A_0, 訌[] A_1, 観 A_2, 軪.__nd3d5aef8d9089b9a45e08a37 A_3)
	{
		switch (A_0)
		{
		case __nfc41353bf854edaa82a9c178.__n3acd49dc108b274cd968b1cf.Linear:
			return Cache().GetBrush(new LinearGradientFill.LinearGradientFactory(A_1, A_2, A_3));
		case __nfc41353bf854edaa82a9c178.__n3acd49dc108b274cd968b1cf.Rectangular:
			return Cache().GetBrush(new PathGradientFill.PathGradientFactory(A_1, A_2, A_3));
		default:
			return null;
		}
	}

	/// <summary>
	/// The foreground is mapped with false and the background with true. Null is returned only when
	/// both are empty or transparent, so one visible color still gives a hatch brush.
	/// </summary>
	internal override 翷 踸(HatchKind A_0, Color A_1, Color A_2)
	{
		A_1 = ὄ(A_1, false);
		A_2 = ὄ(A_2, true);
		if (A_1.IsEmptyOrTransparent && A_2.IsEmptyOrTransparent)
		{
			return null;
		}
		return Cache().GetHatchBrush(GeometryHelper.ToHatchStyle(A_0), SpreadsheetGear.Drawing.Color.GetDrawingColor(A_1), SpreadsheetGear.Drawing.Color.GetDrawingColor(A_2));
	}

	/// <summary>
	/// The transparency test uses the color as passed; the ὄ mapping happens only afterwards, on
	/// the cached lookup.
	/// </summary>
	internal override 翷 邧(Color A_0, [Optional] [DefaultParameterValue(false)] bool A_1)
	{
		if (A_0.IsEmptyOrTransparent)
		{
			return null;
		}
		return Cache().GetSolidBrush(SpreadsheetGear.Drawing.Color.GetDrawingColor(ὄ(A_0, A_1)));
	}

	internal override PathShape 躑()
	{
		return base.__n31bf2dd0fe11c38dfb1669b9().麏();
	}

	/// <summary>
	/// While themes apply, the focus, hover and pressed kinds share a width-1 highlight stroke, and
	/// ThickHighlight uses width 2. Hatched takes its width from a call that receives this
	/// renderer. Any unset brush gives a null stroke.
	/// </summary>
	internal override Stroke CreateStrokeForKind(蔮 A_0)
	{
		if (UsesThemeColors())
		{
			switch (A_0)
			{
			case 蔮.Highlight:
			case 蔮.HighlightAlt:
			case 蔮.Focus:
			case 蔮.FocusAlt:
			case 蔮.Hover:
			case 蔮.Pressed:
				return CreateStroke(HighlightBrush());
			case 蔮.ThickHighlight:
				return CreateStroke(HighlightBrush(), 2.0);
			case 蔮.Hatched:
			{
				int width = 蛫.__nd3d5aef8d9089b9a45e08a37(this);
				return CreateStroke(HatchBrush(), (double)width);
			}
			case 蔮.Overlay:
				return CreateStroke((Brush)OverlaySolidBrush());
			case 蔮.Selection:
				return CreateStroke((Brush)SelectionSolidBrush());
			case 蔮.OverlayAlt:
				return CreateStroke((Brush)OverlaySolidBrush());
			}
		}
		return base.CreateStrokeForKind(A_0);
	}

	/// <summary>
	/// The following stroke builders wrap a cached pen; a null pen, from an empty or invisible
	/// color, gives a null stroke.
	/// </summary>
	internal override Stroke 軪(Color A_0)
	{
		return CreateStroke(CreatePen(A_0));
	}

	internal override Stroke 轃(Color A_0, double A_1)
	{
		return CreateStroke(CreatePen(A_0, A_1));
	}

	internal override Stroke 辜(Color A_0, double A_1, LineCapKind A_2, LineJoinKind A_3, SpreadsheetGear.Shapes.LineDashStyle A_4)
	{
		return CreateStroke(CreatePen(A_0, A_1, A_2, A_3, A_4));
	}

	internal override Stroke 迵(SpreadsheetGear.Shapes.ILineFormat A_0)
	{
		return CreateStroke(CreatePen(A_0));
	}

	internal override Stroke 過(SpreadsheetGear.Shapes.ILineFormat A_0, double A_1, LineCapKind A_2, LineJoinKind A_3)
	{
		return CreateStroke(CreatePen(A_0, A_1, GeometryHelper.ToLineCap(A_2), GeometryHelper.ToLineJoin(A_3)));
	}

	/// <summary>
	/// Converts A_3+1 points starting at A_2 and draws A_3 curve segments from the first of them.
	/// For example, A_2=4 and A_3=3 use points 4 to 7. The tension is converted before it reaches
	/// GDI+.
	/// </summary>
	internal override void DrawCurve2(Stroke A_0, 辜[] A_1, int A_2, int A_3, float A_4, 鄀 A_5)
	{
		if (A_0 != (Stroke)null)
		{
			Pen pen = GeometryHelper.GetPen(A_0);
			Point[] points = GeometryHelper.ToPoints(A_1, A_2, A_3 + 1);
			Canvas().DrawCurve(pen, points, 0, A_3, 蛫.__nd4fe012e34da90638e4e5613((double)A_4));
		}
	}

	/// <summary>
	/// A null paint means nothing to fill, which is how transparent or invisible fills are skipped.
	/// </summary>
	internal override void 観(翷 A_0, 鄀 A_1)
	{
		if (A_0 != (翷)null)
		{
			Rectangle rectangle = GeometryHelper.ToRectangle(A_1);
			GeometryHelper.AsPaint(A_0).FillEllipse(this, rectangle);
		}
	}

	internal override void 訌(翷 A_0, int A_1, int A_2, int A_3, int A_4)
	{
		if (A_0 != (翷)null)
		{
			GeometryHelper.AsPaint(A_0).FillEllipseAt(this, A_1, A_2, A_3, A_4);
		}
	}

	/// <summary>
	/// Fills before outlining so the outline stays visible over the fill; either part may be null
	/// and is then skipped.
	/// </summary>
	internal override void 詥(翷 A_0, Stroke A_1, 鄀 A_2)
	{
		this.観(A_0, A_2);
		this.謗(A_1, A_2);
	}

	internal override void 誾(翷 A_0, Stroke A_1, int A_2, int A_3, int A_4, int A_5)
	{
		this.訌(A_0, A_2, A_3, A_4, A_5);
		this.議(A_1, A_2, A_3, A_4, A_5);
	}

	internal override void 謗(Stroke A_0, 鄀 A_1)
	{
		if (A_0 != (Stroke)null)
		{
			Pen pen = GeometryHelper.GetPen(A_0);
			Rectangle rectangle = GeometryHelper.ToRectangle(A_1);
			Canvas().DrawEllipse(pen, rectangle);
		}
	}

	/// <summary>
	/// Declared virtual here, not an override, for integer ellipse outlines.
	/// </summary>
	internal virtual void 議(Stroke A_0, int A_1, int A_2, int A_3, int A_4)
	{
		if (A_0 != (Stroke)null)
		{
			Pen pen = GeometryHelper.GetPen(A_0);
			Canvas().DrawEllipse(pen, A_1, A_2, A_3, A_4);
		}
	}

	internal override void 銽(Stroke A_0, int A_1, int A_2, int A_3, int A_4)
	{
		if (A_0 != (Stroke)null)
		{
			GeometryHelper.AsPen(A_0).DrawLine2(this, A_1, A_2, A_3, A_4);
		}
	}

	internal override void 錖(Stroke A_0, 鉤 A_1)
	{
		if (A_0 != (Stroke)null)
		{
			GeometryHelper.AsPen(A_0).DrawLine3(this, A_1);
		}
	}

	/// <summary>
	/// Draws an open polyline through A_3 points starting at index A_2, without closing it.
	/// </summary>
	internal override void 鍯(Stroke A_0, 辜[] A_1, int A_2, int A_3)
	{
		if (A_0 != (Stroke)null)
		{
			Pen pen = GeometryHelper.GetPen(A_0);
			Point[] points = GeometryHelper.ToPoints(A_1, A_2, A_3);
			Canvas().DrawLines(pen, points);
		}
	}

	internal override void 鐡(翷 A_0, PathShape A_1)
	{
		if (A_0 != (翷)null)
		{
			GraphicsPath path = GeometryHelper.GetPath(A_1);
			GeometryHelper.AsPaint(A_0).FillPath(this, path);
		}
	}

	internal override void 鑺(翷 A_0, Stroke A_1, PathShape A_2)
	{
		鐡(A_0, A_2);
		铓(A_1, A_2);
	}

	internal override void 铓(Stroke A_0, PathShape A_1)
	{
		if (A_0 != (Stroke)null)
		{
			GraphicsPath path = GeometryHelper.GetPath(A_1);
			GeometryHelper.AsPen(A_0).DrawPath2(this, path);
		}
	}

	internal override void 锬(翷 A_0, 辜[] A_1, int A_2, int A_3)
	{
		if (A_0 != (翷)null)
		{
			Point[] points = GeometryHelper.ToPoints(A_1, A_2, A_3);
			GeometryHelper.AsPaint(A_0).FillPolygon(this, points);
		}
	}

	/// <summary>
	/// Converts the points once and shares them between the fill and the outline; does nothing when
	/// both are null.
	/// </summary>
	internal override void 閅(翷 A_0, Stroke A_1, 辜[] A_2, int A_3, int A_4)
	{
		if (!(A_0 == (翷)null) || !(A_1 == (Stroke)null))
		{
			Point[] points = GeometryHelper.ToPoints(A_2, A_3, A_4);
			if (A_0 != (翷)null)
			{
				GeometryHelper.AsPaint(A_0).FillPolygon(this, points);
			}
			if (A_1 != (Stroke)null)
			{
				Pen pen = GeometryHelper.GetPen(A_1);
				Canvas().DrawPolygon(pen, points);
			}
		}
	}

	internal override void 闞(Stroke A_0, 辜[] A_1, int A_2, int A_3)
	{
		if (A_0 != (Stroke)null)
		{
			Point[] points = GeometryHelper.ToPoints(A_1, A_2, A_3);
			Pen pen = GeometryHelper.GetPen(A_0);
			Canvas().DrawPolygon(pen, points);
		}
	}

	internal override void 阷(翷 A_0, 鄀 A_1)
	{
		if (A_0 != (翷)null)
		{
			Rectangle rectangle = GeometryHelper.ToRectangle(A_1);
			GeometryHelper.AsPaint(A_0).FillRectangle(this, rectangle);
		}
	}

	internal override void 隐(翷 A_0, int A_1, int A_2, int A_3, int A_4)
	{
		if (A_0 != (翷)null)
		{
			GeometryHelper.AsPaint(A_0).FillRectangle(this, A_1, A_2, A_3, A_4);
		}
	}

	internal override void 雩(翷 A_0, Stroke A_1, 鄀 A_2)
	{
		this.阷(A_0, A_2);
		this.鞛(A_1, A_2);
	}

	internal override void 靂(翷 A_0, Stroke A_1, int A_2, int A_3, int A_4, int A_5)
	{
		隐(A_0, A_2, A_3, A_4, A_5);
		this.韴(A_1, A_2, A_3, A_4, A_5);
	}

	internal override void 鞛(Stroke A_0, 鄀 A_1)
	{
		if (A_0 != (Stroke)null)
		{
			Rectangle rectangle = GeometryHelper.ToRectangle(A_1);
			GeometryHelper.AsPen(A_0).DrawRectangle3(this, rectangle);
		}
	}

	internal override void 韴(Stroke A_0, int A_1, int A_2, int A_3, int A_4)
	{
		if (A_0 != (Stroke)null)
		{
			GeometryHelper.AsPen(A_0).DrawRectangle2(this, A_1, A_2, A_3, A_4);
		}
	}

	/// <summary>
	/// True when any part of the rectangle falls inside the current Graphics clip.
	/// </summary>
	internal override bool 鉤(鄀 A_0)
	{
		return Canvas().IsVisible(GeometryHelper.ToRectangle(A_0));
	}

	/// <summary>
	/// Saves the current clip, then intersects it, so nested clips only narrow. Each call must be
	/// undone by one 飿.
	/// </summary>
	internal override void 醲(鄀 A_0)
	{
		PushClip();
		Canvas().IntersectClip(GeometryHelper.ToRectangle(A_0));
		UpdateClipBounds();
	}

	/// <summary>
	/// With several rectangles, builds their union as one region. MakeEmpty is needed because a new
	/// Region is infinite. The list needs at least one rectangle, since an empty list reaches
	/// A_0[0].
	/// </summary>
	internal override void 鈋(System.Collections.Generic.List<鄀> A_0)
	{
		int count = A_0.Count;
		if (count > 1)
		{
			using (Region region = new Region())
			{
				region.MakeEmpty();
				for (int i = 0; i < count; i++)
				{
					region.Union(GeometryHelper.ToRectangle(A_0[i]));
				}
				PushRegionClip(region);
			}
		}
		else
		{
			醲(A_0[0]);
		}
	}

	/// <summary>
	/// If this pop undoes the region clip, the depth is reset first so IsClipped can hold again.
	/// For example, depth 3 with three entries resets to -1 and leaves two. Popping an empty stack
	/// throws InvalidOperationException.
	/// </summary>
	internal override void 飿()
	{
		if (regionClipDepth == clipStack.Count)
		{
			regionClipDepth = -1;
		}
		Region clip = (Region)clipStack.Pop();
		Canvas().Clip = clip;
		UpdateClipBounds();
	}

	internal override void 驣(鄀 A_0)
	{
		醲(A_0);
	}

	/// <summary>
	/// Refreshes the clip bounds because Graphics.ClipBounds is reported in the translated
	/// coordinates.
	/// </summary>
	internal override void 鯇(double A_0, double A_1)
	{
		Canvas().TranslateTransform(蛫.__nd4fe012e34da90638e4e5613(A_0), 蛫.__nd4fe012e34da90638e4e5613(A_1));
		UpdateClipBounds();
	}

	/// <summary>
	/// Does nothing when no transform was saved.
	/// </summary>
	internal override void 饘()
	{
		if (transformStack.Count > 0)
		{
			Matrix transform = (Matrix)transformStack.Pop();
			Canvas().Transform = transform;
		}
	}

	/// <summary>
	/// Saves the current transform, installs the new matrix, then appends the old translation so
	/// the previous offset is kept. For example, an offset of 100,50 and a scale-by-2 matrix scale
	/// points first and then shift them by 100,50.
	/// </summary>
	internal override void 魮(躑 A_0)
	{
		Matrix value = ((TransformState)(object)A_0).GetMatrix();
		Matrix transform = Canvas().Transform;
		float offsetX = transform.OffsetX;
		float offsetY = transform.OffsetY;
		transformStack.Push(transform);
		Canvas().Transform = value;
		Canvas().TranslateTransform(offsetX, offsetY, MatrixOrder.Append);
	}

	[SpecialName]
	internal Brush ForegroundBrush()
	{
		return foregroundBrush;
	}

	[SpecialName]
	internal void SetForegroundBrush(Brush A_0)
	{
		foregroundBrush = A_0;
	}

	[SpecialName]
	internal Brush BackgroundBrush()
	{
		return backgroundBrush;
	}

	[SpecialName]
	internal void SetBackgroundBrush(Brush A_0)
	{
		backgroundBrush = A_0;
	}

	[SpecialName]
	internal Brush BorderBrush()
	{
		return borderBrush;
	}

	[SpecialName]
	internal void SetBorderBrush(Brush A_0)
	{
		borderBrush = A_0;
	}

	[SpecialName]
	internal Brush HighlightBrush()
	{
		return highlightBrush;
	}

	[SpecialName]
	internal void SetHighlightBrush(Brush A_0)
	{
		highlightBrush = A_0;
	}

	[SpecialName]
	internal SolidBrush ShadowSolidBrush()
	{
		return shadowSolidBrush;
	}

	[SpecialName]
	internal void SetShadowBrush(SolidBrush A_0)
	{
		shadowSolidBrush = A_0;
	}

	[SpecialName]
	internal Brush GradientBrush()
	{
		return gradientBrush;
	}

	[SpecialName]
	internal void SetGradientBrush(Brush A_0)
	{
		gradientBrush = A_0;
	}

	[SpecialName]
	internal Brush AccentBrush()
	{
		return accentBrush;
	}

	[SpecialName]
	internal void SetAccentBrush(Brush A_0)
	{
		accentBrush = A_0;
	}

	[SpecialName]
	internal Brush HatchBrush()
	{
		return hatchBrush;
	}

	[SpecialName]
	internal void SetHatchBrush(Brush A_0)
	{
		hatchBrush = A_0;
	}

	[SpecialName]
	internal Brush TextureBrush()
	{
		return textureBrush;
	}

	[SpecialName]
	internal void SetTextureBrush(Brush A_0)
	{
		textureBrush = A_0;
	}

	[SpecialName]
	internal Brush PictureBrush()
	{
		return pictureBrush;
	}

	[SpecialName]
	internal void SetPictureBrush(Brush A_0)
	{
		pictureBrush = A_0;
	}

	[SpecialName]
	internal Brush OutlineBrush()
	{
		return outlineBrush;
	}

	[SpecialName]
	internal void SetOutlineBrush(Brush A_0)
	{
		outlineBrush = A_0;
	}

	[SpecialName]
	internal Brush GlowBrush()
	{
		return glowBrush;
	}

	[SpecialName]
	internal void SetGlowBrush(Brush A_0)
	{
		glowBrush = A_0;
	}

	[SpecialName]
	internal Brush LinearBrush()
	{
		return linearBrush;
	}

	[SpecialName]
	internal void SetLinearBrush(Brush A_0)
	{
		linearBrush = A_0;
	}

	[SpecialName]
	internal Brush RadialBrush()
	{
		return radialBrush;
	}

	[SpecialName]
	internal void SetRadialBrush(Brush A_0)
	{
		radialBrush = A_0;
	}

	[SpecialName]
	internal SolidBrush SelectionSolidBrush()
	{
		return selectionSolidBrush;
	}

	[SpecialName]
	internal void SetSelectionSolidBrush(SolidBrush A_0)
	{
		selectionSolidBrush = A_0;
	}

	/// <summary>
	/// Returns the selection brush color as a SpreadsheetGear color, or Colors.Empty when that
	/// brush is unset.
	/// </summary>
	[SpecialName]
	internal Color WindowColor()
	{
		if (SelectionSolidBrush() != (SolidBrush)null)
		{
			return SpreadsheetGear.Drawing.Color.GetSpreadsheetGearColor(SelectionSolidBrush().Color);
		}
		return SpreadsheetGear.Colors.Empty;
	}

	[SpecialName]
	internal SolidBrush OverlaySolidBrush()
	{
		return overlaySolidBrush;
	}

	[SpecialName]
	internal void SetShadowSolidBrush(SolidBrush A_0)
	{
		overlaySolidBrush = A_0;
	}

	/// <summary>
	/// Returns the overlay brush color, or Colors.Empty when that brush is unset.
	/// </summary>
	[SpecialName]
	internal Color WindowTextColor()
	{
		if (OverlaySolidBrush() != (SolidBrush)null)
		{
			return SpreadsheetGear.Drawing.Color.GetSpreadsheetGearColor(OverlaySolidBrush().Color);
		}
		return SpreadsheetGear.Colors.Empty;
	}

	[SpecialName]
	internal bool HasCurrentState()
	{
		return CurrentState() != null;
	}

	/// <summary>
	/// True only when clipping is enabled and no region clip is active.
	/// </summary>
	[SpecialName]
	internal bool IsClipped()
	{
		return clipEnabled && regionClipDepth == -1;
	}

	/// <summary>
	/// Refreshes at once so clipBounds matches the current Graphics when clipping turns on.
	/// </summary>
	[SpecialName]
	internal void SetClipEnabled(bool A_0)
	{
		clipEnabled = A_0;
		UpdateClipBounds();
	}

	[SpecialName]
	internal Graphics Canvas()
	{
		return graphics;
	}

	/// <summary>
	/// The argument must not be null, because its text hint is set here; ownership is left to
	/// BeginRender.
	/// </summary>
	internal void SetGraphics(Graphics A_0)
	{
		graphics = A_0;
		A_0.TextRenderingHint = TextRenderingHint.AntiAlias;
		UpdateClipBounds();
	}

	[SpecialName]
	internal コ CurrentState()
	{
		return currentState;
	}

	[SpecialName]
	internal void SetCurrentState(コ A_0)
	{
		currentState = A_0;
	}

	/// <summary>
	/// When clipped, replaces the clip with the rectangle intersected with clipBounds, pushing
	/// nothing; for example, 0,0,100,100 against 50,50,200,200 gives 50,50,50,50. Otherwise it
	/// pushes through 醲, so ClearClip must run while IsClipped still has the same value to take the
	/// matching path.
	/// </summary>
	internal void SetClip2(鄀 A_0)
	{
		if (IsClipped())
		{
			Rectangle rect = new Rectangle(A_0.__nc7445d8d9791d5c6b618d16d(), A_0.__nb1fc52e581a17bb45e0b942f(), A_0.__nc2d5df78c1455fd4954029ed(), A_0.__na51d692a2a39900fb89d01f7());
			rect.Intersect(clipBounds);
			Canvas().SetClip(rect);
		}
		else
		{
			醲(A_0);
		}
	}

	internal void ClearClip()
	{
		if (IsClipped())
		{
			Canvas().SetClip(clipBounds);
		}
		else
		{
			飿();
		}
	}

	[SpecialName]
	private ㅘ Cache()
	{
		return cache;
	}

	/// <summary>
	/// Themes apply only when the base flag is false and a current state is set.
	/// </summary>
	[SpecialName]
	private bool UsesThemeColors()
	{
		return !base.__nc2d5df78c1455fd4954029ed() && HasCurrentState();
	}

	/// <summary>
	/// The float bounds are truncated by the casts, so an X of 10.7 becomes 10. While not clipped,
	/// the last stored value is kept.
	/// </summary>
	private void UpdateClipBounds()
	{
		if (IsClipped())
		{
			RectangleF bounds = Canvas().ClipBounds;
			clipBounds.X = (int)bounds.X;
			clipBounds.Y = (int)bounds.Y;
			clipBounds.Width = (int)bounds.Width;
			clipBounds.Height = (int)bounds.Height;
		}
	}

	private 翷 CreateFill(IFillFormat A_0, 軪.__nd3d5aef8d9089b9a45e08a37 A_1, bool A_2)
	{
		return CreateFill(A_0, false, A_1, A_2);
	}

	/// <summary>
	/// Invisible fills give null. Solid fills give plain white when both base flags are set;
	/// otherwise the fill's gradient style picks a cached gradient brush. The Path style uses the
	/// shape path gradient only when the geometry check passes and always calls the geometry's
	/// follow-up method afterward.
	/// </summary>
	private 翷 CreateFill(IFillFormat A_0, bool A_1, 軪.__nd3d5aef8d9089b9a45e08a37 A_2, bool A_3)
	{
		if (A_0.Visible)
		{
			FillType fillType = A_0.Type;
			if (fillType == FillType.Solid)
			{
				if (base.__nc2d5df78c1455fd4954029ed() && base.__nb1fc52e581a17bb45e0b942f())
				{
					return this.邧(SpreadsheetGear.Colors.White, A_3);
				}
				switch (((__nf775e23a631e9b5ed3bb5475)(object)A_0).샺())
				{
				case __nfc41353bf854edaa82a9c178.__n3acd49dc108b274cd968b1cf.Linear:
					return Cache().GetBrush(new LinearGradientFill.LinearGradientFactory(A_0, A_1, A_2));
				case __nfc41353bf854edaa82a9c178.__n3acd49dc108b274cd968b1cf.Rectangular:
					return Cache().GetBrush(new PathGradientFill.PathGradientFactory(A_0, A_1, A_2));
				case __nfc41353bf854edaa82a9c178.__n3acd49dc108b274cd968b1cf.Radial:
					return Cache().GetBrush(new PathFill.EllipsePathFill(A_0, A_1, A_2));
				case __nfc41353bf854edaa82a9c178.__n3acd49dc108b274cd968b1cf.Path:
					if (A_2.__n3acd49dc108b274cd968b1cf())
					{
						try
						{
							return Cache().GetBrush(new PathGradientAlternateFill.ShapePathGradientFactory(base.__n31bf2dd0fe11c38dfb1669b9(), A_0, A_1, A_2));
						}
						finally
						{
							((dynamic)A_2).__nd3d5aef8d9089b9a45e08a37();
						}
					}
					return Cache().GetBrush(new PathFill.EllipsePathFill(A_0, A_1, A_2));
				}
			}
			else if (fillType < FillType.Patterned || fillType > FillType.Picture)
			{
				return null;
			}
			Color color;
			// A_1 chooses which of two helpers reads the fill color; a fully transparent result
			// gives null.
			if (!A_1)
			{
				color = global::韴.__nd3d5aef8d9089b9a45e08a37(A_0);
			}
			else
			{
				color = global::韴.__nd4fe012e34da90638e4e5613(A_0);
			}
			if (color.A > 0)
			{
				return this.邧(color, A_3);
			}
		}
		return null;
	}

	/// <summary>
	/// Returning null lets every drawing method's null check skip the fill.
	/// </summary>
	private 翷 CreatePaint(Brush A_0)
	{
		if (A_0 != (Brush)null)
		{
			return new BrushPaint(A_0);
		}
		return null;
	}

	private Stroke CreateStroke(Brush A_0)
	{
		return CreateStroke(A_0, 1.0);
	}

	private Stroke CreateStroke(Brush A_0, double A_1)
	{
		if (A_0 != (Brush)null)
		{
			return new PenStroke(A_0, A_1);
		}
		return null;
	}

	private Stroke CreateStroke(Pen A_0)
	{
		if (A_0 != (Pen)null)
		{
			return new PenStroke(A_0);
		}
		return null;
	}

	private Pen CreatePen(Color A_0)
	{
		return CreatePen(A_0, 1.0);
	}

	private Pen CreatePen(Color A_0, double A_1)
	{
		// Defaults to flat caps, miter joins and a solid dash.
		return CreatePen(A_0, A_1, LineCap.Flat, LineJoin.Miter, SpreadsheetGear.Shapes.LineDashStyle.Solid);
	}

	private Pen CreatePen(Color A_0, double A_1, LineCapKind A_2, LineJoinKind A_3, SpreadsheetGear.Shapes.LineDashStyle A_4)
	{
		return CreatePen(A_0, A_1, GeometryHelper.ToLineCap(A_2), GeometryHelper.ToLineJoin(A_3), A_4);
	}

	private Pen CreatePen(Color A_0, double A_1, LineCap A_2, LineJoin A_3, SpreadsheetGear.Shapes.LineDashStyle A_4)
	{
		if (A_0.IsEmptyOrTransparent)
		{
			return null;
		}
		// The color is mapped with the second flag true before the cached pen is fetched.
		return Cache().GetPen(SpreadsheetGear.Drawing.Color.GetDrawingColor(ὄ(A_0, A_1: true)), A_1, A_2, A_3, A_4);
	}

	private Pen CreatePen(SpreadsheetGear.Shapes.ILineFormat A_0)
	{
		// Caps the line weight at 1584 before conversion.
		return CreatePen(A_0, 1584.0, LineCap.Flat, LineJoin.Miter);
	}

	private Pen CreatePen(SpreadsheetGear.Shapes.ILineFormat A_0, double A_1, LineCap A_2, LineJoin A_3)
	{
		if (A_0.Visible)
		{
			Color color = global::韴.__nd3d5aef8d9089b9a45e08a37(A_0, false);
			if (color.A > 0)
			{
				// The width is the smaller of the cap and the line weight, converted by a
				// base-provided object. For example, a weight of 3 under the 1584 cap converts 3.
				double num = Math.Min(A_1, A_0.Weight);
				double penWidth = base.__n31bf2dd0fe11c38dfb1669b9().__nd4fe012e34da90638e4e5613(num);
				SpreadsheetGear.Shapes.LineDashStyle dashStyle = A_0.DashStyle;
				return CreatePen(color, penWidth, A_2, A_3, dashStyle);
			}
		}
		return null;
	}

	/// <summary>
	/// Records the depth after the push, so it equals the stack count that 飿 sees when popping this
	/// entry.
	/// </summary>
	private void PushRegionClip(Region A_0)
	{
		PushClip();
		Canvas().IntersectClip(A_0);
		regionClipDepth = clipStack.Count;
		UpdateClipBounds();
	}

	/// <summary>
	/// Graphics.Clip returns a new Region, so later intersections leave the saved copy unchanged.
	/// </summary>
	private void PushClip()
	{
		clipStack.Push(Canvas().Clip);
	}

	/// <summary>
	/// A null paint draws no text; drawing goes through the paint wrapper with this renderer.
	/// </summary>
	internal void DrawString(string unformattedText, Font font, 翷 brush, RectangleF bounds, StringFormat stringFormat)
	{
		if (brush != (翷)null)
		{
			GeometryHelper.AsPaint(brush).DrawString2(unformattedText, font, this, bounds, stringFormat);
		}
	}

	internal void DrawStringXY(string unformattedText, Font font, 翷 brush, double x, double y, StringFormat stringFormat)
	{
		if (brush != (翷)null)
		{
			GeometryHelper.AsPaint(brush).DrawStringAt(unformattedText, font, this, x, y, stringFormat);
		}
	}
}
