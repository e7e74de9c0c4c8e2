// Stand-in: engine base types of this part's classes, as the overrides, conversions and casts of DrawingWrappers.cs and
// SpreadsheetGear.Drawing.cs show: GdiRenderer's base is an engine renderer (詥), TransformState's a saved
// transform (躑); the picture shape is a shape (阷) and a rectangle shape (鈋, an interface of the stand-in).
internal partial class GdiRendererBase : 詥
{
	internal GdiRendererBase(됝 kind) { }
}

internal partial class TransformStateBase : 躑 { }

namespace SpreadsheetGear.Shapes
{
	internal partial class PictureShape : 阷, 鈋 { }
}

// The button shape (㗪.__n21c46a61a5a1bff62d72788a) is a rectangle shape too.
public partial class 㗪
{
	internal partial class __n21c46a61a5a1bff62d72788a : 阷, 鈋 { }
}
