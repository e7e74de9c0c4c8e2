/*
 * Builds the GDI+ brush for a fill that has a list of gradient stops. BuildBrush maps the fill's
 * tiling mode to a WrapMode. It then either takes a two-colour radial shortcut through
 * CreateRadialBrush with a Blend, or expands the stops into a full ColorBlend for CreatePathBrush.
 * Both methods are left to subclasses, which supply the path. The static constructor prepares the
 * factor and position tables once, and three shared Blend objects built from them are handed to
 * every brush that hits the exact shortcut values.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using SpreadsheetGear.Shapes;

internal abstract partial class GradientBrushBase : ShapeFiller
{
	internal abstract partial class GradientStopsFill : 襚
	{
		/// <summary>
		/// These tables are shared by all instances. DefaultPositions and DefaultFactors are
		/// aliases of LinearPositions and SymmetricFactors, not copies, and the shared blends hold
		/// these same arrays, so writing to any element changes every brush that uses them.
		/// </summary>
		private static readonly float[] OpaqueFactors;
		private static readonly float[] LinearPositions;
		private static readonly float[] SymmetricFactors;
		private static readonly float[] FinePositions;
		private static readonly float[] ReverseFactors;
		private static readonly float[] DefaultPositions;
		private static readonly float[] DefaultFactors;
		/// <summary>
		/// BuildBrush returns these as they are for stop values 0, 0.5 and 1, so one Blend object
		/// may be held by many brushes at once.
		/// </summary>
		private static readonly Blend FullFadeBlend;
		private static readonly Blend HalfFadeBlend;
		private static readonly Blend CenteredFadeBlend;

		internal GradientStopsFill(IFillFormat fillFormat, 艦 rotateFlags, 軪.__nd3d5aef8d9089b9a45e08a37 forceNonIndexedColorSchemeForAutomaticFill)
			: base(fillFormat, rotateFlags, forceNonIndexedColorSchemeForAutomaticFill, false) {}

		internal GradientStopsFill(訌[] stops, 観 rect, 軪.__nd3d5aef8d9089b9a45e08a37 forceNonIndexedColorSchemeForAutomaticFill)
			: base(stops, rect, forceNonIndexedColorSchemeForAutomaticFill, true) {}

		protected abstract ShapeFiller CreatePathBrush(System.Drawing.Drawing2D.ColorBlend colorBlend, WrapMode wrapMode);

		protected abstract ShapeFiller CreateRadialBrush(System.Drawing.Color surround, System.Drawing.Color center, Blend blend, WrapMode wrapMode);

		internal override bool IsCustomGradient()
		{
			return true;
		}

		internal override 翷 BuildBrush()
		{
			WrapMode wrapMode;
			// Values other than the three listed fall through to plain Tile.
			switch (base.__nd3d5aef8d9089b9a45e08a37())
			{
				default:                    wrapMode = WrapMode.Tile; break;
				case __nfc41353bf854edaa82a9c178.__n21c46a61a5a1bff62d72788a.Flip   : wrapMode = WrapMode.TileFlipX; break;
				case __nfc41353bf854edaa82a9c178.__n21c46a61a5a1bff62d72788a.Reflect: wrapMode = WrapMode.TileFlipY; break;
				case __nfc41353bf854edaa82a9c178.__n21c46a61a5a1bff62d72788a.Repeat : wrapMode = WrapMode.TileFlipXY; break;
			}

			訌[] stops = base.__n3acd49dc108b274cd968b1cf();
			int blend_length = stops.Length;
			// stops[0] is read without a length check, so at least one stop is required. A first
			// stop not at 0, or a last stop not at 1, gets its colour repeated at that end, which
			// lengthens the blend; for stops at 0.2 and 0.7, blend_length goes from 2 to 4.
			bool addFirst = stops[0].__nd3d5aef8d9089b9a45e08a37() != 0;
			bool addLast = stops[blend_length - 1].__nd3d5aef8d9089b9a45e08a37() != 1;
			if (addFirst)
				++blend_length;
			if (addLast)
				++blend_length;

			// If brush_rect is automatic, and the blend length is 2, then the effect is exactly one of 
			// the predefined types, which should give us faster performance along with good results.
			// We can take this same shortcut when we see a three stop gradient where the first and last are 
			// the same color, and the middle is at 0.5.  If we make a Blend out of it that is symetrical about 
			// the center, we can use a facctor of 1 and center the rectangle in the gradient.
			観 gradientRect = base.__nd4fe012e34da90638e4e5613();
			Blend blend;
			// The shortcut needs the rectangle check to pass, no padding stops added, and either
			// two stops or three with equal outer colours. With two stops, addLast being false
			// means stops[1] sits at 1, so factor is 1 and CenteredFadeBlend is used.
			if (gradientRect.__nb1fc52e581a17bb45e0b942f() && blend_length == stops.Length 
				&& (blend_length == 2 || (blend_length == 3 && stops[0].__nd4fe012e34da90638e4e5613() == stops[2].__nd4fe012e34da90638e4e5613())))
			{
				float factor = stops[1].__nd3d5aef8d9089b9a45e08a37();
				// Exact values 1, 0.5 and 0 reuse the shared blends; any other value builds a new
				// one.
				if (factor == 1)
					blend = CenteredFadeBlend;
				else if (factor == 0.5f)
					blend = HalfFadeBlend;
				else if (factor == 0)
					blend = FullFadeBlend;
				else
				{
					// For any other factor, 63 positions are laid out: the first 32 rise evenly
					// from 0 to factor and the last 32 rise evenly from factor to 1, meeting at
					// index 31. With factor 0.25, positions[31] is 31/31*0.25 = 0.25 from the
					// first write and 1 - 0.75 = 0.25 from the second, so the peak of the 63
					// DefaultFactors lands at the middle stop's place.
					const int COUNT = 32;
					float[] positions = new float[COUNT*2-1];
					for (int i = 0; i < COUNT; ++i)
					{
						positions[i] = ((float)i)/((float)(COUNT-1.0f)) * factor;
						positions[2*COUNT-2-i] = 1.0f - ((float)i)/((float)(COUNT-1.0f)) * (1.0f - factor);
					}
					blend = new Blend(2 * COUNT -1)
						{Factors = DefaultFactors, Positions = positions};
				}
				// stops[0] colours the outer edge and stops[1] the centre; for three stops the
				// third colour is not read, because the shortcut required it to equal the first.
				System.Drawing.Color surround = SpreadsheetGear.Drawing.Color.GetDrawingColor(stops[0].__nd4fe012e34da90638e4e5613());
				System.Drawing.Color center   = SpreadsheetGear.Drawing.Color.GetDrawingColor(stops[1].__nd4fe012e34da90638e4e5613());
				return CreateRadialBrush(surround, center, blend, wrapMode);
			}

			// In the general path, colors and offsets are filled in parallel, with the stops
			// shifted one slot right when a leading copy was added. Stops at 0.2 red and 0.7 blue
			// give colors red, red, blue, blue and offsets 0, 0.2, 0.7, 1.
			System.Drawing.Color[] colors = new System.Drawing.Color[blend_length];
			float[] offsets = new float[blend_length];
			int index_offset = 0;
			if (addFirst)
			{
				colors[0] = SpreadsheetGear.Drawing.Color.GetDrawingColor(stops[0].__nd4fe012e34da90638e4e5613());
				offsets[0] = 0;
				++index_offset;
			}
			for (int i = 0; i < stops.Length; ++i)
			{
				colors[index_offset+i] = SpreadsheetGear.Drawing.Color.GetDrawingColor(stops[i].__nd4fe012e34da90638e4e5613());
				offsets[index_offset+i] = stops[i].__nd3d5aef8d9089b9a45e08a37();
			}
			if (addLast)
			{
				colors[blend_length-1] = SpreadsheetGear.Drawing.Color.GetDrawingColor(stops[stops.Length-1].__nd4fe012e34da90638e4e5613());
				offsets[blend_length-1] = 1;
			}

			// We may be able to share this within the drawing... sharing across shapes might cause thread 
			// related issues.
			System.Drawing.Drawing2D.ColorBlend colorBlend = new System.Drawing.Drawing2D.ColorBlend(blend_length) 
				{Colors = colors, Positions = offsets};
			// A new ColorBlend with local arrays is made on each call, so each brush owns its
			// arrays, unlike the shared blends of the shortcut.
			return CreatePathBrush(colorBlend, wrapMode);
		}

		/// <summary>
		/// Copies the same 観 value that BuildBrush reads as its gradient rectangle into the state
		/// field of the given shape; the cast throws if the shape is not a GradientBrushBase.
		/// </summary>
		internal override void AssignRelatedBrush(翷 graphics_shape)
		{
			((GradientBrushBase)graphics_shape).state = base.__nd4fe012e34da90638e4e5613();
		}

		/// <summary>
		/// Runs once before first use of the class. OpaqueFactors runs from 1 down to 0,
		/// ReverseFactors is the same 32 values in rising order, and SymmetricFactors is
		/// ReverseFactors followed by its mirror, 63 values with 1 in the middle. LinearPositions
		/// are i/31 for 32 points and FinePositions are i/62 for 63 points, so each blend pairs
		/// tables of equal length.
		/// </summary>
		static GradientStopsFill()
		{
			OpaqueFactors = new float[]
			{
				1,
				0.99607843f,
				0.99215686f,
				0.9843137f,
				0.9764706f,
				0.96862745f,
				0.95686275f,
				0.94509804f,
				0.92941177f,
				0.9098039f,
				0.8901961f,
				0.8666667f,
				0.8392157f,
				0.8117647f,
				0.78039217f,
				0.74509805f,
				0.7137255f,
				0.6745098f,
				0.63529414f,
				0.5921569f,
				0.5529412f,
				0.50980395f,
				0.46666667f,
				0.42352942f,
				0.38039216f,
				0.3372549f,
				0.29411766f,
				0.2509804f,
				0.21176471f,
				0.16862746f,
				0.11372549f,
				0
			};
			LinearPositions = new float[]
			{
				0,
				0.032258064f,
				0.06451613f,
				0.09677419f,
				0.12903225f,
				0.16129032f,
				0.19354838f,
				0.22580644f,
				0.2580645f,
				0.29032257f,
				0.32258064f,
				0.3548387f,
				0.38709676f,
				0.41935483f,
				0.4516129f,
				0.48387095f,
				0.516129f,
				0.5483871f,
				0.58064514f,
				0.61290324f,
				0.6451613f,
				0.67741936f,
				0.7096774f,
				0.7419355f,
				0.7741935f,
				0.8064516f,
				0.83870965f,
				0.87096775f,
				0.9032258f,
				0.9354839f,
				0.9677419f,
				1
			};
			SymmetricFactors = new float[]
			{
				0,
				0.11372549f,
				0.16862746f,
				0.21176471f,
				0.2509804f,
				0.29411766f,
				0.3372549f,
				0.38039216f,
				0.42352942f,
				0.46666667f,
				0.50980395f,
				0.5529412f,
				0.5921569f,
				0.63529414f,
				0.6745098f,
				0.7137255f,
				0.74509805f,
				0.78039217f,
				0.8117647f,
				0.8392157f,
				0.8666667f,
				0.8901961f,
				0.9098039f,
				0.92941177f,
				0.94509804f,
				0.95686275f,
				0.96862745f,
				0.9764706f,
				0.9843137f,
				0.99215686f,
				0.99607843f,
				1,
				0.99607843f,
				0.99215686f,
				0.9843137f,
				0.9764706f,
				0.96862745f,
				0.95686275f,
				0.94509804f,
				0.92941177f,
				0.9098039f,
				0.8901961f,
				0.8666667f,
				0.8392157f,
				0.8117647f,
				0.78039217f,
				0.74509805f,
				0.7137255f,
				0.6745098f,
				0.63529414f,
				0.5921569f,
				0.5529412f,
				0.50980395f,
				0.46666667f,
				0.42352942f,
				0.38039216f,
				0.3372549f,
				0.29411766f,
				0.2509804f,
				0.21176471f,
				0.16862746f,
				0.11372549f,
				0
			};
			FinePositions = new float[]
			{
				0,
				0.016129032f,
				0.032258064f,
				0.048387095f,
				0.06451613f,
				0.08064516f,
				0.09677419f,
				0.11290322f,
				0.12903225f,
				0.14516129f,
				0.16129032f,
				0.17741935f,
				0.19354838f,
				0.20967741f,
				0.22580644f,
				0.24193548f,
				0.2580645f,
				0.27419356f,
				0.29032257f,
				0.30645162f,
				0.32258064f,
				0.33870968f,
				0.3548387f,
				0.37096775f,
				0.38709676f,
				0.4032258f,
				0.41935483f,
				0.43548387f,
				0.4516129f,
				0.46774194f,
				0.48387095f,
				0.5f,
				0.516129f,
				0.5322581f,
				0.5483871f,
				0.5645161f,
				0.58064514f,
				0.5967742f,
				0.61290324f,
				0.62903225f,
				0.6451613f,
				0.66129035f,
				0.67741936f,
				0.6935484f,
				0.7096774f,
				0.7258065f,
				0.7419355f,
				0.7580645f,
				0.7741935f,
				0.7903226f,
				0.8064516f,
				0.82258064f,
				0.83870965f,
				0.8548387f,
				0.87096775f,
				0.88709676f,
				0.9032258f,
				0.91935486f,
				0.9354839f,
				0.9516129f,
				0.9677419f,
				0.983871f,
				1
			};
			ReverseFactors = new float[]
			{
				0,
				0.11372549f,
				0.16862746f,
				0.21176471f,
				0.2509804f,
				0.29411766f,
				0.3372549f,
				0.38039216f,
				0.42352942f,
				0.46666667f,
				0.50980395f,
				0.5529412f,
				0.5921569f,
				0.63529414f,
				0.6745098f,
				0.7137255f,
				0.74509805f,
				0.78039217f,
				0.8117647f,
				0.8392157f,
				0.8666667f,
				0.8901961f,
				0.9098039f,
				0.92941177f,
				0.94509804f,
				0.95686275f,
				0.96862745f,
				0.9764706f,
				0.9843137f,
				0.99215686f,
				0.99607843f,
				1
			};
			DefaultPositions = LinearPositions;
			DefaultFactors = SymmetricFactors;
			FullFadeBlend = new Blend(32) {Factors = OpaqueFactors, Positions = LinearPositions};
			HalfFadeBlend = new Blend(32) {Factors = SymmetricFactors, Positions = FinePositions};
			CenteredFadeBlend = new Blend(32) {Factors = ReverseFactors, Positions = DefaultPositions};
		}
	}
}
