// Stand-in: engine base types of this part's classes, as the overrides, conversions and casts of DrawingWrappers.cs and
// SpreadsheetGear.Drawing.cs show: GdiRenderer (륔) is the engine's renderer (詥), TransformState (롉) its saved
// transform (躑); the picture shape (賔) is a shape (阷) and a rectangle shape (鈋, an interface of the stand-in).
internal partial class 륔 : 詥
{
	internal 륔(됝 kind) { }
}

internal partial class 롉 : 躑 { }

namespace SpreadsheetGear.Shapes
{
	internal partial class 賔 : 阷, 鈋 { }
}

// The button shape (㗪.__n21c46a61a5a1bff62d72788a) is a rectangle shape too.
public partial class 㗪
{
	internal partial class __n21c46a61a5a1bff62d72788a : 阷, 鈋 { }
}
