// Stand-in, written by hand: types SpreadsheetGear.Windows.WPF's sources name that the absent engine and its WPF layer hold. They do no
// drawing or measuring: properties store what is set, methods do nothing or return default.
#pragma warning disable
namespace SpreadsheetGear.Builtin
{
internal static class ImageMetrics
{
	internal static void Initialize() { }
}
}
namespace SpreadsheetGear.Windows
{
internal class ChartRenderer : global::SpreadsheetGear.Drawing.ChartRenderer
{
}
namespace Wpf
{
partial class Utility
{
	internal class FormattedText
	{
		internal double FontSize { get; set; }
		internal int PaintWidth { get; set; }
		internal int PaintHeight { get; set; }
		internal int PaintX { get; set; }
		internal int PaintY { get; set; }
		internal void SetForeColor(global::SpreadsheetGear.Color color) { }
		internal void SetTypeface(string name) { }
		internal void SetBold(bool bold) { }
		internal void SetText(string text) { }
		internal void SetPaintBounds(object bounds) { }
		internal void Measure(object graphics, object measureState) { }
		internal void Draw(object graphics, object measureState) { }
	}
}
}
}
namespace SpreadsheetGear.Windows.Controls
{
// The factory hands itself to the child factories as their parent.
partial class ControlsFactory : global::墡
{
}
}
// Members the fragments call on stand-in types of stubs/SpreadsheetGear and SpreadsheetGear.Windows in a shape those lack.
internal static class WpfFragmentCallExtensions
{
	extension(global::伾) { public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default; }
	public static dynamic __na51d692a2a39900fb89d01f7(this global::閅 self) => default;
	public static dynamic __n21c46a61a5a1bff62d72788a(this global::閅 self) => default;
}
namespace SpreadsheetGear.Windows.Controls
{
partial class ToolTipManager : global::SpreadsheetGear.Commands.IToolTipManager
{
}
partial class WorkbookView
{
	internal ToolTipManager ToolTipManager { get { return _toolTipManager; } }
}
}
namespace SpreadsheetGear
{
// The version of the assembly that holds T, which the trial message shows.
internal static class AssemblyVersion<T>
{
	internal static global::System.Version Version { get { return typeof(T).Assembly.GetName().Version; } }
}
}
namespace SpreadsheetGear.Windows.Controls
{
partial class WorkbookView
{
	// The obfuscated callers take the job as their own job type: the action gets it when it is one.
	internal void WithUIJobAndLock(UIJobBase.UIJobType type, Action<global::ᡐ> action) { WithUIJobAndLock(type, (UIJobBase uiJob) => action((object)uiJob as global::ᡐ)); }
	// The lock kind of the other dump has no counterpart here: the lock is taken as the default kind.
	internal Task WithUIJobAndLockAsync(global::SpreadsheetGear.Windows.Media.IJob.LockKind kind, Action<UIJobBase> action) { return WithUIJobAndLockAsync(default(UIJobBase.UIJobType), action); }
	// The other dump's signature: a reserved lock is taken as the lock this dump's GetUIJobAsync gets.
	internal Task<UIJob> GetUIJobAsync(UIJobBase.UIJobType type, bool reserveLock, bool fireSetActiveCellPositionChangedIfWait, IUIJob.LockFlags flags) { return GetUIJobAsync(type, reserveLock, false); }
}
}
namespace SpreadsheetGear.Windows
{
// The engine's WPF graphics that the renderer and the print document draw through: a drawing context at a DPI.
internal class Graphics : global::SpreadsheetGear.IGraphics, global::System.IDisposable
{
	internal global::System.Windows.Media.DrawingContext DrawingContext { get; set; }
	internal double Dpi { get; set; }
	internal void Reset(global::SpreadsheetGear.GraphicsSettings settings, bool printing, bool blackAndWhite) { }
	internal dynamic SolidColorBrush(object color) => default;
	public void Dispose() { DrawingContext = null; }
}
}
// Two types that only SpreadsheetGear.Windows.WPF uses, with the WPF brush these WPF brushes hand out.
namespace SpreadsheetGear.Drawing
{
public class BrushInternalWindowsWpf
{
	public BrushInternalWindowsWpf() { }
	public BrushInternalWindowsWpf(object p0) { }
	internal virtual global::System.Windows.Media.Brush Brush { get; set; }
}
}
namespace SpreadsheetGear.Windows.Wpf.Drawing
{
public class SolidColorBrushInternal
{
	public SolidColorBrushInternal() { }
	internal virtual bool IsEqual(global::System.Windows.Media.Brush other) => default;
	internal virtual global::System.Windows.Media.Brush Brush { get; set; }
	internal virtual global::SpreadsheetGear.Color Color { get; set; }
}
}
// CalculatingFill with the relation its callers need: a calculating fill is the cached fill it builds; the gradient
// fills keep the brush and gradient they were built with.
namespace SpreadsheetGear.Windows.Controls
{
public class CalculatingFill : global::SpreadsheetGear.Windows.Controls.CachedFill
{
	public CalculatingFill() { }
}
partial class CalculatingFillSlide
{
	internal global::System.Windows.Media.Brush Brush { get; set; }
}
partial class CalculatingFillLinear
{
	internal CalculatingFillLinear(global::System.Windows.Media.Brush brush, GradientInfo gradientInfo) { Brush = brush; AppliedGradientInfo = gradientInfo; }
}
partial class CalculatingFillPath
{
	internal CalculatingFillPath(global::System.Windows.Media.Brush brush, GradientInfo gradientInfo) { Brush = brush; AppliedGradientInfo = gradientInfo; }
}
}
// Two types that only SpreadsheetGear.Windows.WPF uses, as the WPF elements the view finds among its visual children.
namespace SpreadsheetGear
{
public class HeaderPanel : global::System.Windows.Controls.Panel
{
	public HeaderPanel() { }
	public virtual dynamic Invalidate(object p0) => default;
}
}
namespace SpreadsheetGear.Shapes.ModifyUIWrappers
{
public class ControlPresenter : global::System.Windows.Controls.ContentPresenter
{
	public ControlPresenter() { }
	public virtual dynamic TryRefreshSheetControl(object p0) => default;
}
}
namespace SpreadsheetGear.Windows.Wpf.Drawing
{
// The dash pattern of a line dash style, which the engine's pattern table holds (SpreadsheetGear.Drawing's GeometryHelper reads it there too).
internal static class DashStyles
{
	internal static float[] GetDashStyle(global::SpreadsheetGear.Shapes.LineDashStyle lineDashStyle) { return global::SpreadsheetGear.蛫.__nd3d5aef8d9089b9a45e08a37(lineDashStyle); }
}
}
// The engine's clipboard format names (its hidden strings), as SetData takes a format name. Without the engine none is
// set.
internal static class ClipboardFormatNames
{
	internal static string __nd3d5aef8d9089b9a45e08a37 { get; set; }
	internal static string __nd4fe012e34da90638e4e5613 { get; set; }
}
namespace SpreadsheetGear.Windows.Forms.Dialogs
{
// The trial's expiry dialog the view shows once per reset: a plain window with the message as its title.
internal class EvaluationExpiredDialog : global::System.Windows.Window
{
}
}
