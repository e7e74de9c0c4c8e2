// Stand-in (generated from the compiler's errors over the spreadsheet fragments, then mended by hand): the engine is absent;
// these types and members only let the fragments compile and run: properties store what is set, methods return default.
#pragma warning disable
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Drawing")]
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows.Forms")]
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows.Forms.Integration")]
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows")]
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows.WPF")]
public class Shapes2
{
	public Shapes2() { }
public class ShapeImpl : global::SpreadsheetGear.Shapes.IShape
{
	public ShapeImpl() { }
	public virtual dynamic Chart { get; set; }
	public virtual dynamic HasChart { get; set; }
	public virtual dynamic Height { get; set; }
	public virtual dynamic Line { get; set; }
	public virtual dynamic Width { get; set; }
	public virtual dynamic Worksheet { get; set; }
public class GraphicShape
{
	public GraphicShape() { }
	public virtual dynamic CheckPictureData() => default;
	public virtual dynamic PictureData { get; set; }
}
public class PictureFormatImpl
{
	public PictureFormatImpl() { }
	public virtual dynamic CheckPictureData() => default;
	public virtual dynamic PictureData { get; set; }
}
}
public class __n21c46a61a5a1bff62d72788a
{
	public __n21c46a61a5a1bff62d72788a() { }
	public static explicit operator global::Shapes2.__n21c46a61a5a1bff62d72788a(int value) => default;
}
}
public class Utils
{
	public Utils() { }
	public static dynamic ToFloat(object p0) => default;
}
public class __n0e98ba545f06a3ec2e6dadca
{
	public __n0e98ba545f06a3ec2e6dadca() { }
}
public class 観
{
	public 観() { }
	public static dynamic Empty { get; set; }
	public virtual dynamic __n3acd49dc108b274cd968b1cf() => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7() => default;
	public virtual dynamic __nb1fc52e581a17bb45e0b942f() => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public virtual dynamic __nc7445d8d9791d5c6b618d16d() => default;
}
public class 诉
{
	public 诉() { }
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
}
public class 躑
{
	public 躑() { }
}
public class 酙
{
	public 酙() { }
	public virtual dynamic GetHeight() => default;
	public virtual dynamic GetWidth() => default;
	public virtual dynamic Inflate(object p0, object p1) => default;
	public virtual dynamic __n21c46a61a5a1bff62d72788a() => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf() => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7() => default;
	public virtual dynamic __nb1fc52e581a17bb45e0b942f() => default;
	public virtual dynamic __nc2d5df78c1455fd4954029ed() => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
	public 酙(object p0) { }
	public 酙(object p0, object p1, object p2, object p3) { }
}
public class 鉤
{
	public 鉤() { }
	public virtual dynamic __n21c46a61a5a1bff62d72788a() => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37() => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
}
public class 鏈
{
	public 鏈() { }
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
}
public class 됝
{
	public 됝() { }
	public static explicit operator global::됝(int value) => default;
}
public class 뗚
{
	public 뗚() { }
	public virtual dynamic __nbc0b6466571a030ee443aeda(object p0, ref int p1, ref double p2) => default;
}
public class 뛥
{
	public 뛥() { }
}
public enum HatchKind { LightDownwardDiagonal, LightUpwardDiagonal, Percent5, Percent10, Percent20, Percent30, Percent40, Percent50, Percent60, Percent70, Percent75, Percent80, Percent90, DarkHorizontal, DarkVertical, DarkDownwardDiagonal, DarkUpwardDiagonal, SmallCheck, Trellis, LightHorizontal, LightVertical, NarrowHorizontal, NarrowVertical, SmallGrid, OpenDiamond, Horizontal, Vertical }
public enum LineCapKind { Round, Square }
public enum LineJoinKind { Miter, Round }
public enum 葼 { None, AntiAlias }
public class 閅 : global::匑
{
	public 閅() { }
	public virtual dynamic __n03bc9369f9184ab0da6a86e4() => default;
	public virtual dynamic __n21c46a61a5a1bff62d72788a(object p0) => default;
	public virtual dynamic __n26105a95c99d4febb64daa02() => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf(object p0) => default;
	public virtual dynamic __n40a026786c1a62c84ba842b8() => default;
	public virtual dynamic __n796d19cfee394d00c0e2d24e() => default;
	public virtual dynamic __n7f1d77d5e38baf25638efc9d() => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7(object p0) => default;
	public virtual dynamic __nb1fc52e581a17bb45e0b942f(object p0) => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c(object p0) => default;
	public virtual dynamic __nc4a40ea8fe35627476f7f8cb() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(ref global::SpreadsheetGear.硑 p0, object p1, object p2) => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
	public virtual dynamic __nd7c2d6609dfc1f24263e80b6() => default;
	public virtual dynamic __nd8d2aadf63aa358978a23c34() => default;
	public virtual dynamic __nf948e5fa7573f70eb0bf311f(object p0) => default;
	public virtual dynamic ⲇ() => default;
	public virtual dynamic ⴹ() => default;
	public virtual dynamic ず() => default;
	public virtual dynamic ㄌ() => default;
	public virtual dynamic 㐭() => default;
	public virtual dynamic 㒆() => default;
	public virtual dynamic 㓟() => default;
	public virtual dynamic 㔸() => default;
	public virtual dynamic 㗪() => default;
	public virtual dynamic 㚜() => default;
	public virtual dynamic 㞧() => default;
	public virtual dynamic 㥤() => default;
	public virtual dynamic 㨖() => default;
	public virtual dynamic 㩯() => default;
	public virtual dynamic 㫈() => default;
	public virtual dynamic 㬡() => default;
	public virtual dynamic 㭺() => default;
	public virtual dynamic 菊(object p0, out int p1, out int p2, out int p3, out int p4) { p1 = default; p2 = default; p3 = default; p4 = default; return default; }
}
public class 翷
{
	public 翷() { }
public class __nd3d5aef8d9089b9a45e08a37
{
	public __nd3d5aef8d9089b9a45e08a37() { }
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
}
	internal virtual void Dispose() { }
	public virtual dynamic ᝅ() => default;
}
public class 딨 : global::閅
{
	public 딨() { }
	internal virtual global::蚒 __n3acd49dc108b274cd968b1cf() => default;
	internal virtual global::蚒 㣾() => default;
	internal virtual void 楞() { }
	public virtual dynamic __nb1fc52e581a17bb45e0b942f(object p0) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1) => default;
	public virtual dynamic 㞧() => default;
	public virtual dynamic 椅(object p0) => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
public class __nbc987b8a2ef6c371173c3c4c
{
	public __nbc987b8a2ef6c371173c3c4c() { }
	public virtual dynamic __n3dbd8a0ced0f8fcadc81d608() => default;
	public virtual dynamic __n8ef59e451053c3625cb5d1c4() => default;
	public virtual dynamic Ⱞ() => default;
	public virtual dynamic ⲇ() => default;
}
}
public class AlertResult
{
	public AlertResult() { }
}
public class AsyncHelper
{
	public AsyncHelper() { }
	public static dynamic Await(object p0, object p1) => default;
	public static dynamic Await<T0>(object p0, object p1) => default;
	public static dynamic Completed { get; set; }
	public static dynamic Ensure(object p0) => default;
	public static dynamic Ensure(object p0, object p1) => default;
	public static dynamic EnsureTask(object p0, object p1) => default;
	public static dynamic FromResult(object p0) => default;
	public static dynamic Run(object p0) => default;
	public static dynamic Run(object p0, object p1) => default;
	public static dynamic Run<T0>(object p0, object p1) => default;
	public static dynamic RunSync(object p0) => default;
	public static dynamic RunSync(object p0, object p1) => default;
	public static dynamic Wait(object p0) => default;
}
public class ColorValue
{
	public ColorValue() { }
}
public class CommandManagerSource
{
	public CommandManagerSource() { }
	public virtual dynamic CommandManager { get; set; }
}
public class EventContext
{
	public EventContext() { }
	public static dynamic EventKind { get; set; }
}
public class HandleHit
{
	public HandleHit() { }
	public static dynamic None { get; set; }
	public virtual dynamic GetPosition() => default;
	public virtual dynamic IsNone() => default;
}
public class MouseEventData
{
	public MouseEventData() { }
	public virtual dynamic GetEventKind() => default;
	public virtual dynamic GetPane() => default;
	public virtual dynamic GetX() => default;
	public virtual dynamic GetY() => default;
	public virtual dynamic SetHandled(object p0) => default;
}
public class ShapeList
{
	public ShapeList() { }
}
public class ShapeReference
{
	public ShapeReference() { }
}
public class ShapeTracker
{
	public ShapeTracker() { }
	internal virtual bool CanBegin(global::MouseEventData args) => default;
	internal virtual bool CanContinue(global::MouseEventData args) => default;
	internal virtual global::ShapeCursor GetCursor(global::MouseEventData args) => default;
	internal virtual global::System.Threading.Tasks.Task EndAsync(global::EventContext context, bool cancel) => default;
	internal virtual global::System.Threading.Tasks.Task MouseMoveAsync(global::EventContext context, global::MouseEventData args) => default;
	internal virtual global::System.Threading.Tasks.Task TimerTickAsync(global::EventContext context, global::MouseEventData args, int ticks) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> BeginAsync(global::EventContext context, global::MouseEventData args) => default;
	internal virtual global::System.Threading.Tasks.Task<global::Tracker> MouseDownAsync(global::EventContext context, global::MouseEventData args) => default;
	internal virtual global::System.Threading.Tasks.Task<global::Tracker> MouseUpAsync(global::EventContext context, global::MouseEventData args) => default;
	public ShapeTracker(object p0, object p1) { }
	public virtual dynamic AutoScroller() => default;
	public virtual dynamic EndTrackingAsync(object p0) => default;
	public virtual dynamic GetChildTracker() => default;
	public virtual dynamic GetDeltaX() => default;
	public virtual dynamic GetDeltaY() => default;
	public virtual dynamic GetPermissions() => default;
	public virtual dynamic GetView() => default;
	public virtual dynamic GetWorksheet() => default;
	public virtual dynamic HasMoved() => default;
	public virtual dynamic HitTester() => default;
	public virtual dynamic MouseDownAsync(object p0, object p1) => default;
	public virtual dynamic MouseUpAsync(object p0, object p1) => default;
	public virtual dynamic MoveShapes(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic RefreshView() => default;
	public virtual dynamic SetChildTracker(object p0) => default;
}
public class Tracker
{
	public Tracker() { }
	public static dynamic NullResult { get; set; }
}
public class TrackerHost
{
	public TrackerHost() { }
}
public class UpdateScope
{
	public UpdateScope() { }
	public static dynamic Get(object p0) => default;
}
public class __n03bc9369f9184ab0da6a86e4
{
	public __n03bc9369f9184ab0da6a86e4() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
}
public partial class __n26105a95c99d4febb64daa02
{
	public __n26105a95c99d4febb64daa02() { }
}
public class __n30738468fd556124814cc12a
{
	public __n30738468fd556124814cc12a() { }
}
public class __n566b823c79b794cab1345857
{
	public __n566b823c79b794cab1345857() { }
	public static explicit operator global::__n566b823c79b794cab1345857(int value) => default;
}
public class __n9751e458f18fc0b93525a7e5
{
	public __n9751e458f18fc0b93525a7e5() { }
	public virtual dynamic 뾖(object p0) => default;
}
public class __nd7c2d6609dfc1f24263e80b6
{
	public __nd7c2d6609dfc1f24263e80b6() { }
	public static dynamic All { get; set; }
	public static dynamic Layout { get; set; }
	public static dynamic None { get; set; }
}
public class __ne2c4a7e98e584d0e1f7442a7
{
	public __ne2c4a7e98e584d0e1f7442a7() { }
	public static dynamic Shapes { get; set; }
}
public class __nfc41353bf854edaa82a9c178
{
	public __nfc41353bf854edaa82a9c178() { }
public class __na51d692a2a39900fb89d01f7
{
	public __na51d692a2a39900fb89d01f7() { }
}
public class __nb1fc52e581a17bb45e0b942f
{
	public __nb1fc52e581a17bb45e0b942f() { }
}
public enum __n21c46a61a5a1bff62d72788a { Flip, Reflect, Repeat }
public enum __n3acd49dc108b274cd968b1cf { Linear, Rectangular, Radial, Path }
}
public class ᡐ
{
	public ᡐ() { }
	internal virtual global::System.Threading.Tasks.Task 寂(global::ᡐ.__nd4fe012e34da90638e4e5613 mode) => default;
	internal virtual global::System.Threading.Tasks.Task 尛() => default;
	public static dynamic Kind { get; set; }
	public virtual dynamic __n31bf2dd0fe11c38dfb1669b9() => default;
	public virtual dynamic __n6e5d7e7008e69f84254b6691 { get; set; }
	public virtual dynamic 寂(object p0) => default;
	public ᡐ(object p0, object p1, object p2) { }
public class __nd3d5aef8d9089b9a45e08a37
{
	public __nd3d5aef8d9089b9a45e08a37() { }
	public static dynamic Activate { get; set; }
	public static dynamic Press { get; set; }
	public static explicit operator global::ᡐ.__nd3d5aef8d9089b9a45e08a37(int value) => default;
	public static global::SpreadsheetGear.UIJobBase.UIJobType Modal { get; set; }
	public static global::SpreadsheetGear.UIJobBase.UIJobType VerticalScrollbarsArrange { get; set; }
	public static global::SpreadsheetGear.UIJobBase.UIJobType VerticalScrollbarsMeasure { get; set; }
}
public enum __nd4fe012e34da90638e4e5613 { Exclusive, Auto, Force, Wait }
}
public class Ẓ
{
	public Ẓ() { }
	public virtual dynamic 쁈(object p0) => default;
	public virtual dynamic 셓(object p0) => default;
	public virtual dynamic 쉞(object p0) => default;
	public virtual dynamic 슷(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic 쌐() => default;
	public virtual dynamic 썩(object p0) => default;
}
public class Ⱞ
{
	public Ⱞ() { }
	public static dynamic __n3acd49dc108b274cd968b1cf(object p0) => default;
}
public enum ㅥ { None, OK, Cancel, Abort, Retry, Ignore, Yes, No }
public class ㆾ
{
	public ㆾ() { }
}
public partial class 㑹
{
	public 㑹() { }
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1) => default;
	public static dynamic __nd3d5aef8d9089b9a45e08a37<T0>(object p0) => default;
	public static dynamic sl(object p0) => default;
}
public partial class 㒆
{
	public 㒆() { }
}
public partial class 㓟
{
	public 㓟() { }
}
public partial class 㙃 : global::爂
{
	public 㙃() { }
	public virtual dynamic __nb1fc52e581a17bb45e0b942f() => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public virtual dynamic __nc2d5df78c1455fd4954029ed() => default;
	public virtual dynamic __nc7445d8d9791d5c6b618d16d() => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
	public virtual dynamic __nf948e5fa7573f70eb0bf311f() => default;
}
public class 㛵
{
	public 㛵() { }
	public virtual dynamic __nbc0b6466571a030ee443aeda() => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c(object p0) => default;
	public virtual dynamic __nbcf23ff3fc4f10c0ccc7715e() => default;
	public virtual dynamic __nc2d5df78c1455fd4954029ed() => default;
	public virtual dynamic __nc7445d8d9791d5c6b618d16d() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1) => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
}
public partial class 㞚
{
	public 㞚() { }
	public virtual dynamic aks() => default;
	public virtual dynamic akw() => default;
	public virtual dynamic akx() => default;
	public virtual dynamic Ⱞ() => default;
	public virtual dynamic 㥤() => default;
	public virtual dynamic 㨖() => default;
	public virtual dynamic 㯓() => default;
	public virtual dynamic 㺛() => default;
	public virtual dynamic 㻴() => default;
	public virtual dynamic 㽍() => default;
	public virtual dynamic 㾦() => default;
	public virtual dynamic 䝌() => default;
	public virtual dynamic 䰪() => default;
}
public class 㡌 : global::System.Exception
{
	public 㡌() { }
	public virtual dynamic __n19a22875ceb4fec195e1c9f4() => default;
	public virtual dynamic __n34d5b3a92c5953377f06d6ed() => default;
	public virtual dynamic __n6b49bb17c50ab5582a7850ca() => default;
	public virtual dynamic __n79a5cc9e1f289e75c5410e07() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
}
public class 㭭
{
	public 㭭() { }
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public virtual dynamic bwq() => default;
	public virtual dynamic bwr() => default;
	public virtual dynamic bws() => default;
	public virtual dynamic bwv() => default;
	public virtual dynamic bwv(object p0) => default;
	public 㭭(object p0, object p1, object p2, object p3, object p4, object p5) { }
}
public class 㰟
{
	public 㰟() { }
	public virtual dynamic __n3acd49dc108b274cd968b1cf() => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf(object p0) => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7(object p0) => default;
	public virtual dynamic __nc7445d8d9791d5c6b618d16d() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public virtual dynamic bya() => default;
	public virtual dynamic bya(object p0) => default;
	public virtual dynamic byb() => default;
	public virtual dynamic byc() => default;
	public virtual dynamic bye() => default;
	public virtual dynamic byh() => default;
	public virtual dynamic byi() => default;
	public virtual dynamic byk() => default;
	public virtual dynamic byl() => default;
	public virtual dynamic bym() => default;
	public virtual dynamic byn() => default;
	public virtual dynamic byo() => default;
	public virtual dynamic Ⳡ() => default;
	public 㰟(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7) { }
}
public partial class 㴪
{
	public 㴪() { }
}
public partial class 㶃
{
	public 㶃() { }
}
public class 䘴
{
	public 䘴() { }
}
public enum 䬒 { Sheet, Grid, Cells, Shapes, Selection, Overlay }
public partial class 伾
{
	public 伾() { }
	public static dynamic __n21c46a61a5a1bff62d72788a(object p0) => default;
	public static dynamic __n26105a95c99d4febb64daa02 { get; set; }
	public static dynamic __n6e5d7e7008e69f84254b6691 { get; set; }
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1) => default;
	public static dynamic cjs(object p0, object p1) => default;
	public static dynamic cjs(object p0, object p1, object p2) => default;
	public static dynamic 㰬 { get; set; }
	public static dynamic 㲅 { get; set; }
}
public partial class 剟
{
	public 剟() { }
}
public class 劸
{
	public 劸() { }
	public virtual dynamic cvs() => default;
	public virtual dynamic cvw() => default;
	public virtual dynamic cvx(object p0) => default;
	public virtual dynamic cwb() => default;
	public virtual dynamic cwc() => default;
	public virtual dynamic cwc(object p0) => default;
	public virtual dynamic cwd() => default;
	public virtual dynamic cwg() => default;
	public virtual dynamic cwi() => default;
	public virtual dynamic cwk() => default;
	public virtual dynamic ず() => default;
	public virtual dynamic 㡌() => default;
}
public partial class 匑 : global::阷
{
	public 匑() { }
	public virtual dynamic __n3dbd8a0ced0f8fcadc81d608() => default;
	public virtual dynamic __n9139585261fde91a8abefa0e() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37() => default;
	public virtual dynamic cyy(object p0) => default;
}
public class 卪
{
	public 卪() { }
}
public class 埯
{
	public 埯() { }
	public static dynamic doe(object p0) => default;
}
public class PlatformServices
{
	public PlatformServices() { }
	public virtual dynamic __nc2d5df78c1455fd4954029ed(object p0) => default;
	public virtual dynamic fe { get; set; }
}
public class 媷
{
	public 媷() { }
	public virtual dynamic hv { get; set; }
}
public partial class ColorChoice
{
	public ColorChoice() { }
}
public class 忮
{
	public 忮() { }
	internal virtual global::System.Threading.Tasks.Task 二(global::ᡐ context, global::㭭 keyArgs) => default;
	internal virtual global::System.Threading.Tasks.Task 伾(global::ᡐ context, global::㭭 keyArgs) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> __na76f8f2885f33adedcfefeee(global::ᡐ context, global::㭭 keyArgs) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> 丳(global::ᡐ context, global::㭭 keyArgs) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> 侗(global::ᡐ context, global::㭭 keyArgs) => default;
	public virtual dynamic __n6e5d7e7008e69f84254b6691 { get; set; }
	public virtual dynamic __na76f8f2885f33adedcfefeee(object p0, object p1) => default;
	public virtual dynamic __nd7c2d6609dfc1f24263e80b6 { get; set; }
	public virtual dynamic dor(object p0, object p1) => default;
	public virtual dynamic doz(object p0, object p1) => default;
	public virtual dynamic 丳(object p0, object p1) => default;
	public virtual dynamic 侗(object p0, object p1) => default;
	public 忮(object p0) { }
}
public class 憫
{
	public 憫() { }
}
public class 我
{
	public 我() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public virtual dynamic 㓟() => default;
	public virtual dynamic 㖑() => default;
	public virtual dynamic 㗪() => default;
}
public class 扝
{
	public 扝() { }
	public virtual dynamic ebe { get; set; }
	public virtual dynamic ebf { get; set; }
}
public class 攥 : global::SpreadsheetGear.Commands.枔
{
	public 攥() { }
	public static dynamic eby { get; set; }
	public static implicit operator global::System.Threading.Tasks.Task<global::攥>(global::攥 value) => default;
	public virtual dynamic eca(object p0) => default;
	public virtual dynamic ecg() => default;
	public virtual dynamic eci() => default;
	public virtual dynamic ecl(object p0) => default;
	public virtual dynamic 俰(object p0) => default;
	public virtual dynamic 偉(object p0) => default;
	public virtual dynamic 傢() => default;
	public virtual dynamic 兔(object p0, object p1) => default;
	public virtual dynamic 冭(object p0, object p1) => default;
	public virtual dynamic 分(object p0, object p1) => default;
	public virtual dynamic 剟(object p0, object p1) => default;
	public virtual dynamic 劸(object p0, object p1) => default;
	public virtual dynamic 匑(object p0, object p1) => default;
	public virtual dynamic 卪(object p0) => default;
	public virtual dynamic 參() => default;
	public virtual dynamic 吜(object p0, object p1, object p2) => default;
	public virtual dynamic 呵(object p0, object p1) => default;
	public virtual dynamic 哎(object p0) => default;
	public virtual dynamic 唧(object p0) => default;
	public virtual dynamic 喀(object p0, object p1) => default;
	public virtual dynamic 嗙(object p0, object p1) => default;
	public virtual dynamic 嘲(object p0, object p1) => default;
}
public partial class 枡
{
	public 枡() { }
	public virtual dynamic __n21c46a61a5a1bff62d72788a(object p0) => default;
}
public partial class 椅
{
	public 椅() { }
}
public class 歧
{
	public 歧() { }
	public virtual dynamic exl() => default;
	public virtual dynamic exm() => default;
}
public partial class 毀
{
	public 毀() { }
	public virtual dynamic exz() => default;
	public virtual dynamic eya(object p0, object p1) => default;
	public virtual dynamic eya(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic eyh() => default;
	public virtual dynamic eyp() => default;
	public virtual dynamic eyq() => default;
	public virtual dynamic eyt() => default;
	public virtual dynamic ⲇ() => default;
	public virtual dynamic ㄌ() => default;
	public virtual dynamic ㆾ() => default;
	public virtual dynamic 㢲() => default;
	public virtual dynamic 㤋() => default;
	public virtual dynamic 㰬() => default;
	public virtual dynamic 㲅() => default;
}
public partial class 汲
{
	public 汲() { }
}
public class 浽
{
	public 浽() { }
	public virtual dynamic fdq(object p0, object p1, object p2, object p3, object p4) => default;
}
public partial class 澓
{
	public 澓() { }
	public virtual dynamic fsc() => default;
	public virtual dynamic fsh() => default;
	public virtual dynamic fsi(object p0) => default;
	public virtual dynamic fsj(object p0, object p1) => default;
	public virtual dynamic Ⱞ() => default;
	public virtual dynamic ⲇ() => default;
	public virtual dynamic Ⳡ() => default;
	public virtual dynamic ꌇ() => default;
}
public class 炞
{
	public 炞() { }
}
public partial class 爂
{
	public 爂() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37 { get; set; }
	public virtual dynamic fzf() => default;
	public virtual dynamic fzk() => default;
	public virtual dynamic fzn() => default;
	public virtual dynamic ⴹ() => default;
	public virtual dynamic 㙃() => default;
	public virtual dynamic 棸(object p0) => default;
}
public partial class 牛
{
	public 牛() { }
	public virtual dynamic aez() => default;
	public virtual dynamic ggm() => default;
	public virtual dynamic ㄌ() => default;
	public virtual dynamic 㯓() => default;
}
public partial class 皔
{
	public 皔() { }
	public virtual dynamic __n3acd49dc108b274cd968b1cf(object p0) => default;
	public virtual dynamic __n3dbd8a0ced0f8fcadc81d608() => default;
	public virtual int __n9139585261fde91a8abefa0e() => default;
	public virtual int __n9585c29cb665133719204cff() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37 { get; set; }
	public virtual dynamic ⶒ() => default;
}
public class 蘹
{
	public 蘹() { }
	public static explicit operator global::蘹(int value) => default;
}
public class 褁
{
	public 褁() { }
	public virtual dynamic __n3acd49dc108b274cd968b1cf() => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7() => default;
	public virtual dynamic __nb1fc52e581a17bb45e0b942f() => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c(object p0) => default;
	public virtual dynamic __nc7445d8d9791d5c6b618d16d() => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
public class __nd3d5aef8d9089b9a45e08a37
{
	public __nd3d5aef8d9089b9a45e08a37() { }
	public virtual dynamic __n21c46a61a5a1bff62d72788a(object p0) => default;
	public virtual dynamic __n31bf2dd0fe11c38dfb1669b9() => default;
	public virtual dynamic __nb1fc52e581a17bb45e0b942f() => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public virtual dynamic __nc2d5df78c1455fd4954029ed() => default;
	public virtual dynamic __nc7445d8d9791d5c6b618d16d() => default;
}
}
public partial class PathShape
{
	public PathShape() { }
	internal virtual bool ḹ(int A_0, int A_1) => default;
	internal virtual bool Ẓ(int A_0, int A_1, int A_2) => default;
	internal virtual global::酙 __n9751e458f18fc0b93525a7e5() => default;
	internal virtual void __n30738468fd556124814cc12a(global::辜 A_0, global::辜 A_1) { }
	internal virtual void __n5ac5b054237e513837879f02(global::鄀 A_0) { }
	internal virtual void __n68cb57dc8c9958685fb72ef7(global::辜[] A_0) { }
	internal virtual void __nf775e23a631e9b5ed3bb5475(double A_0, double A_1, double A_2) { }
	internal virtual void ᦴ(int A_0, int A_1, int A_2, int A_3, float A_4, float A_5) { }
	internal virtual void ᨍ(global::辜[] A_0) { }
	internal virtual void ᬘ(global::辜[] A_0, bool A_1) { }
	internal virtual void ᯊ(global::酙 A_0) { }
	internal virtual void ᰣ(global::鄀 A_0) { }
	internal virtual void ᱼ(global::酙 A_0) { }
	internal virtual void ᴮ(double A_0, double A_1) { }
	internal virtual void ᶇ() { }
	internal virtual void ừ() { }
	internal virtual global::酙 GetBounds2() => default;
	internal virtual void AddEllipse2(global::鄀 rect) { }
	internal virtual void AddEllipseF(global::酙 rect) { }
	internal virtual void AddLine2(global::辜 start, global::辜 end) { }
	internal virtual void AddLines2(global::辜[] points) { }
	internal virtual void AddPie2(int x, int y, int width, int height, float startAngle, float sweepAngle) { }
	internal virtual void AddPolygon2(global::辜[] points) { }
	internal virtual void AddPolyline(global::辜[] points, bool closed) { }
	internal virtual void AddRectangle2(global::鄀 rect) { }
	internal virtual void AddRectangleF(global::酙 rect) { }
	internal virtual void Rotate(double angle, double centerX, double centerY) { }
	internal virtual void Translate(double offsetX, double offsetY) { }
}
public partial class 議 : global::쑧, global::System.IDisposable
{
	public 議() { }
	public virtual dynamic __n31bf2dd0fe11c38dfb1669b9() => default;
	public virtual dynamic __nc9f6b6a204f9322f702088b6(object p0) => default;
	public virtual dynamic ῶ(object p0) => default;
	public virtual dynamic 詥(object p0, object p1, object p2) => default;
	public virtual dynamic 銽(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual void Dispose() { }
	internal virtual bool 鉤(global::鄀 A_0) => default;
	internal virtual double 趆(global::딨 A_0) => default;
	internal virtual global::SpreadsheetGear.Color ὄ(global::SpreadsheetGear.Color A_0, bool A_1) => default;
	internal virtual global::翷 ῶ(global::薇 A_0) => default;
	internal virtual global::翷 诉(global::SpreadsheetGear.Shapes.IFillFormat A_0, global::PathShape A_1, bool A_2) => default;
	internal virtual global::翷 谢(global::SpreadsheetGear.Shapes.IFillFormat A_0, global::SpreadsheetGear.Shapes.軪 A_1, bool A_2) => default;
	internal virtual global::翷 豻(global::SpreadsheetGear.Shapes.IFillFormat A_0, global::辜[] A_1, bool A_2, bool A_3) => default;
	internal virtual global::翷 賔(global::SpreadsheetGear.Shapes.IFillFormat A_0, global::鄀 A_1, bool A_2, bool A_3, bool A_4, bool A_5) => default;
	internal virtual global::翷 购(global::__nfc41353bf854edaa82a9c178.__n3acd49dc108b274cd968b1cf A_0, global::SpreadsheetGear.Shapes.訌[] A_1, global::観 A_2, global::SpreadsheetGear.Shapes.軪.__nd3d5aef8d9089b9a45e08a37 A_3) => default;
	internal virtual global::翷 踸(global::HatchKind A_0, global::SpreadsheetGear.Color A_1, global::SpreadsheetGear.Color A_2) => default;
	internal virtual global::翷 邧(global::SpreadsheetGear.Color A_0, bool A_1) => default;
	internal virtual global::芿 跟(global::阷 A_0) => default;
	internal virtual global::PathShape 躑() => default;
	internal virtual global::Stroke CreateStrokeForKind(global::蔮 A_0) => default;
	internal virtual global::Stroke 軪(global::SpreadsheetGear.Color A_0) => default;
	internal virtual global::Stroke 轃(global::SpreadsheetGear.Color A_0, double A_1) => default;
	internal virtual global::Stroke 辜(global::SpreadsheetGear.Color A_0, double A_1, global::LineCapKind A_2, global::LineJoinKind A_3, global::SpreadsheetGear.Shapes.LineDashStyle A_4) => default;
	internal virtual global::Stroke 迵(global::SpreadsheetGear.Shapes.ILineFormat A_0) => default;
	internal virtual global::Stroke 過(global::SpreadsheetGear.Shapes.ILineFormat A_0, double A_1, global::LineCapKind A_2, global::LineJoinKind A_3) => default;
	internal virtual int 鄀() => default;
	internal virtual void DrawCurve2(global::Stroke A_0, global::辜[] A_1, int A_2, int A_3, float A_4, global::鄀 A_5) { }
	internal virtual void 褁(global::阷 A_0) { }
	internal virtual void 襚(global::阷 A_0, global::翷 A_1, global::Stroke A_2) { }
	internal virtual void 観(global::翷 A_0, global::鄀 A_1) { }
	internal virtual void 訌(global::翷 A_0, int A_1, int A_2, int A_3, int A_4) { }
	internal virtual void 詥(global::翷 A_0, global::Stroke A_1, global::鄀 A_2) { }
	internal virtual void 誾(global::翷 A_0, global::Stroke A_1, int A_2, int A_3, int A_4, int A_5) { }
	internal virtual void 謗(global::Stroke A_0, global::鄀 A_1) { }
	internal virtual void 酙(int A_0, global::阷 A_1) { }
	internal virtual void 醲(global::鄀 A_0) { }
	internal virtual void 鈋(global::System.Collections.Generic.List<global::鄀> A_0) { }
	internal virtual void 銽(global::Stroke A_0, int A_1, int A_2, int A_3, int A_4) { }
	internal virtual void 錖(global::Stroke A_0, global::鉤 A_1) { }
	internal virtual void 鍯(global::Stroke A_0, global::辜[] A_1, int A_2, int A_3) { }
	internal virtual void 鏈(global::딨 A_0) { }
	internal virtual void 鐡(global::翷 A_0, global::PathShape A_1) { }
	internal virtual void 鑺(global::翷 A_0, global::Stroke A_1, global::PathShape A_2) { }
	internal virtual void 铓(global::Stroke A_0, global::PathShape A_1) { }
	internal virtual void 锬(global::翷 A_0, global::辜[] A_1, int A_2, int A_3) { }
	internal virtual void 閅(global::翷 A_0, global::Stroke A_1, global::辜[] A_2, int A_3, int A_4) { }
	internal virtual void 闞(global::Stroke A_0, global::辜[] A_1, int A_2, int A_3) { }
	internal virtual void 阷(global::翷 A_0, global::鄀 A_1) { }
	internal virtual void 隐(global::翷 A_0, int A_1, int A_2, int A_3, int A_4) { }
	internal virtual void 雩(global::翷 A_0, global::Stroke A_1, global::鄀 A_2) { }
	internal virtual void 靂(global::翷 A_0, global::Stroke A_1, int A_2, int A_3, int A_4, int A_5) { }
	internal virtual void 鞛(global::Stroke A_0, global::鄀 A_1) { }
	internal virtual void 韴(global::Stroke A_0, int A_1, int A_2, int A_3, int A_4) { }
	internal virtual void 額(global::阷 A_0) { }
	internal virtual void 颦() { }
	internal virtual void 饘() { }
	internal virtual void 馱() { }
	internal virtual void 騊(global::阷 A_0) { }
	internal virtual void 驣(global::鄀 A_0) { }
	internal virtual void 骼(global::阷 A_0) { }
	internal virtual void 鬕(object A_0) { }
	internal virtual void 魮(global::躑 A_0) { }
	internal virtual void 鯇(double A_0, double A_1) { }
	protected virtual void ᾝ(global::葼 A_0) { }
	public virtual dynamic CreateStrokeForKind(object p0) => default;
	public virtual dynamic __nb1fc52e581a17bb45e0b942f() => default;
	public virtual dynamic __nc2d5df78c1455fd4954029ed() => default;
	public virtual dynamic __nc7445d8d9791d5c6b618d16d() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2) => default;
	public virtual dynamic __nf948e5fa7573f70eb0bf311f() => default;
	public virtual dynamic ὄ(object p0, object p1) => default;
	public virtual dynamic 뷌(object p0, object p1, object p2) => default;
}
public class 趆 : global::阷
{
	public 趆() { }
public class __nd3d5aef8d9089b9a45e08a37
{
	public __nd3d5aef8d9089b9a45e08a37() { }
}
	public virtual dynamic __na51d692a2a39900fb89d01f7() => default;
}
public class 踸
{
	public 踸() { }
	public virtual dynamic __n21c46a61a5a1bff62d72788a(object p0) => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf() => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c(object p0) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
	public 踸(object p0, object p1, object p2, object p3) { }
}
public class Stroke
{
	public Stroke() { }
	internal virtual bool IsEquivalentTo(global::Stroke other) => default;
	internal virtual float __nfc41353bf854edaa82a9c178() => default;
	internal virtual global::SpreadsheetGear.Color Color() => default;
	internal virtual void Dispose() { }
	internal virtual void Finish() { }
}
public class 辜
{
	public 辜() { }
	public 辜(int x, int y) { }
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1) => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37() => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
}
public class 迵
{
	public 迵() { }
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
}
public class 鄀 : global::SpreadsheetGear.IntRect
{
	public 鄀() { }
	public static dynamic __n3acd49dc108b274cd968b1cf { get; set; }
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic __n21c46a61a5a1bff62d72788a() => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7() => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7(object p0) => default;
	public virtual dynamic __nb1fc52e581a17bb45e0b942f() => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c(object p0, object p1) => default;
	public virtual dynamic __nc2d5df78c1455fd4954029ed() => default;
	public virtual dynamic __nc7445d8d9791d5c6b618d16d() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1) => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0, object p1) => default;
	public 鄀(object p0, object p1, object p2, object p3) { }
}
public partial class 阷 : global::SpreadsheetGear.Commands.雩
{
	public 阷() { }
	public virtual dynamic __n3acd49dc108b274cd968b1cf() => default;
	public virtual dynamic __nbc0b6466571a030ee443aeda() => default;
	public virtual dynamic 㣾() => default;
	public virtual dynamic 萣() => default;
public class UIList<T0>
{
	public UIList() { }
	public virtual dynamic Count { get; set; }
	public virtual dynamic RemoveUIElements(object p0, object p1) => default;
	public virtual dynamic Reset(object p0) => default;
	public virtual dynamic this[params object[] index] { get => default; set { } }
}
public class __nd3d5aef8d9089b9a45e08a37
{
	public __nd3d5aef8d9089b9a45e08a37() { }
	internal virtual void 渼(global::議 A_0, global::蘹 A_1) { }
	internal virtual void 茘() { }
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0, object p1) => default;
	public virtual dynamic aek { get; set; }
	public virtual dynamic ael { get; set; }
	public virtual dynamic aem { get; set; }
	public virtual dynamic aen { get; set; }
	public virtual dynamic cnr { get; set; }
	public virtual dynamic cns { get; set; }
	public virtual dynamic cnt { get; set; }
	public virtual dynamic cnu { get; set; }
	public virtual dynamic cnv { get; set; }
	public virtual dynamic cnw { get; set; }
	public virtual dynamic cnx { get; set; }
	public virtual dynamic 琘() => default;
}
	public virtual dynamic __n21c46a61a5a1bff62d72788a() => default;
}
public class 鞛
{
	public 鞛() { }
}
public class 韴
{
	public 韴() { }
	public static dynamic __nc7445d8d9791d5c6b618d16d(object p0) => default;
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1) => default;
	public static dynamic __nd4fe012e34da90638e4e5613(object p0, object p1) => default;
	public static dynamic __nbc987b8a2ef6c371173c3c4c(object p0) => default;
	public static dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
}
public partial class 骼 : global::SpreadsheetGear.Commands.雩
{
	public 骼() { }
	public static explicit operator global::阷(global::骼 value) => default;
	public virtual dynamic __n03bc9369f9184ab0da6a86e4() => default;
	public virtual dynamic __n796d19cfee394d00c0e2d24e() => default;
	public virtual dynamic __n9139585261fde91a8abefa0e() => default;
	public virtual dynamic __nb41abe4c845720c436dd2e2b() => default;
	public virtual dynamic __nbc0b6466571a030ee443aeda() => default;
	public virtual dynamic __nd7c2d6609dfc1f24263e80b6() => default;
	public virtual dynamic __nddb00664ff8c7c4d4cb34d6e() => default;
	public virtual dynamic __ne2c4a7e98e584d0e1f7442a7() => default;
	public virtual dynamic Ⱞ() => default;
	public virtual dynamic ⲇ() => default;
	public virtual dynamic Ⳡ() => default;
	public virtual dynamic ⴹ() => default;
	public virtual dynamic 潇() => default;
public class __nd3d5aef8d9089b9a45e08a37
{
	public __nd3d5aef8d9089b9a45e08a37() { }
	public virtual dynamic __nbcf23ff3fc4f10c0ccc7715e() => default;
}
}
public class 鳒
{
	public 鳒() { }
	public virtual dynamic __n26105a95c99d4febb64daa02() => default;
	public virtual dynamic __n3dbd8a0ced0f8fcadc81d608() => default;
	public virtual dynamic __n7f1d77d5e38baf25638efc9d() => default;
	public virtual dynamic ㆾ() => default;
}
public class 齁
{
	public 齁() { }
}
public class 곐
{
	public 곐() { }
}
public class 궂
{
	public 궂() { }
	public static dynamic __nbc987b8a2ef6c371173c3c4c(object p0) => default;
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public static dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
	public static dynamic __nd4fe012e34da90638e4e5613(object p0, object p1) => default;
}
public class 꼲
{
	public 꼲() { }
	public static dynamic ga(object p0) => default;
	public static dynamic gb(object p0) => default;
	public static dynamic gb(object p0, object p1) => default;
	public static dynamic gb(object p0, object p1, object p2) => default;
	public static dynamic gb(object p0, object p1, object p2, object p3) => default;
}
public partial class SheetGrid
{
	public SheetGrid() { }
	public virtual dynamic ColumnScrollFor(object p0, object p1) => default;
	public virtual dynamic FirstColumn() => default;
	public virtual dynamic LastColumn() => default;
	public virtual dynamic RowScrollFor(object p0, object p1) => default;
	public virtual dynamic __n21c46a61a5a1bff62d72788a(object p0, object p1) => default;
	public virtual dynamic __n26105a95c99d4febb64daa02() => default;
	public virtual dynamic __nddb00664ff8c7c4d4cb34d6e() => default;
	public virtual dynamic Ⱞ() => default;
	public virtual dynamic ず() => default;
	public virtual dynamic コ() => default;
	public virtual dynamic ㆾ() => default;
	public virtual dynamic 㞧() => default;
	public virtual dynamic 㠀() => default;
public enum __nd3d5aef8d9089b9a45e08a37 { Clipped }
}
public class 뇺 : global::剟
{
	public 뇺() { }
	public 뇺(object p0) { }
}
public class 덞 : global::卪
{
	public 덞() { }
	public 덞(object p0) { }
}
public class 뚌
{
	public 뚌() { }
}
public class 뱵
{
	public 뱵() { }
	public virtual dynamic __nc4a40ea8fe35627476f7f8cb() => default;
public class __nd4fe012e34da90638e4e5613
{
	public __nd4fe012e34da90638e4e5613() { }
	public virtual dynamic __n3dbd8a0ced0f8fcadc81d608() => default;
	public virtual dynamic __n9139585261fde91a8abefa0e() => default;
}
}
public class 샭
{
	public 샭() { }
	public virtual dynamic ri() => default;
	public virtual dynamic rj() => default;
	public virtual dynamic rj(object p0) => default;
	public virtual dynamic rj(object p0, object p1, object p2) => default;
	public virtual dynamic rj(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic rj(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public virtual dynamic rl() => default;
	public virtual dynamic rl(object p0) => default;
}
public class 셆
{
	public 셆() { }
	public static dynamic sc(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic sc(object p0, object p1) => default;
	public virtual dynamic sc(object p0, out double p1, out double p2, object p3) { p1 = default; p2 = default; return default; }
	public virtual dynamic sl() => default;
public class am
{
	public am() { }
	public virtual dynamic sq() => default;
	public virtual dynamic sq(object p0) => default;
	public virtual dynamic ss() => default;
	public virtual dynamic st(object p0) => default;
}
}
public class 쉑
{
	public 쉑() { }
	public static dynamic sw() => default;
	public static dynamic sw(object p0) => default;
	public static dynamic sw(object p0, global::System.Func<dynamic> p1) => default;
	public static dynamic sw(object p0, object p1) => default;
	public static dynamic sw(object p0, object p1, object p2) => default;
	public static dynamic sw(object p0, object p1, object p2, object p3) => default;
	public static dynamic sw(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic sw(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public static dynamic sx(object p0) => default;
	public static dynamic sx(object p0, object p1) => default;
	public static dynamic sy(object p0) => default;
	public static dynamic sy(object p0, object p1, object p2) => default;
}
public class 쑧 : global::System.IDisposable
{
	public 쑧() { }
	public virtual dynamic uq() => default;
	public virtual dynamic ur() => default;
	public virtual dynamic uu() => default;
	public virtual dynamic uv() => default;
	public virtual dynamic uy(object p0) => default;
	public virtual dynamic uy(object p0, object p1) => default;
	public virtual dynamic uz(object p0) => default;
	public virtual dynamic 褁(object p0) => default;
	public virtual dynamic 醲(object p0) => default;
	public virtual dynamic 隐(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic 韴(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic 額(object p0) => default;
	public virtual void Dispose() { }
	internal virtual void 飿() { }
}
public class 엋 : global::躑
{
	public 엋() { }
	public virtual dynamic vl() => default;
	public virtual dynamic 蛫(object p0) => default;
	public virtual dynamic 蝄(object p0, object p1, object p2) => default;
	public virtual dynamic 螝(object p0, object p1) => default;
	public virtual dynamic 蟶(object p0, object p1, out double p2, out double p3) { p2 = default; p3 = default; return default; }
}
public class 윯
{
	public 윯() { }
public class av : global::윯
{
	public av() { }
	public virtual dynamic xq() => default;
	public virtual dynamic xr() => default;
}
}
public class 죬
{
	public 죬() { }
	public virtual dynamic ye(object p0) => default;
}
public partial class 쿭
{
	public 쿭() { }
}
public partial class 힓
{
	public 힓() { }
	public static global::힓 __nd4fe012e34da90638e4e5613(object p0) => default;
	public virtual dynamic ⴹ(object p0) => default;
	public virtual dynamic ⶒ(object p0) => default;
}
public enum AlertButtons { OKCancel, YesNoCancel, RetryCancel }
public enum AlertDefaultButton { Button2, Button1 }
public enum AlertIcon { Information, Warning, Error }
public enum HandlePosition { TopLeft, BottomRight, TopRight, BottomLeft, Top, Bottom, Left, Right }
public enum ShapeCursor { SizeAll, SizeNWSE, SizeNESW, SizeNS, SizeWE, Hand }
public enum ㄌ { Next, Previous }
public enum 㷜 { Left, Touch }
public enum 䐞 { Reference, Area, ListBox, GroupBox }
public enum 䛦 { Back, Delete, D, F6, C, V, X, Y, Z, Tab, Enter, Escape, PageUp, PageDown, Left, Up, Right, Down, ProcessKey, F2, F3, F5, F9, F12, None }
public enum 䜿 { Click, Clickable }
public enum 䞘 { fresh, cf_colors, cf_fcolors }
public enum 䟱 { Button1 }
public enum 楞 { None, Color, Angle, Direction, Position, Style, Transparency }
public enum 榷 { UpdateSettings, Reset, Custom, Preset, DeleteStop, InsertStop, UpdateStop }
public enum 樐 { Unchanged, Automatic, NoFill, Gradient, Solid }
public enum 芿 { Drawing, Element, Outer, Skip }
public enum 蔮 { SelectionGripper, HeaderResizeHandle, Pressed, Highlight, HighlightAlt, Focus, FocusAlt, Hover, ThickHighlight, Hatched, Overlay, Selection, OverlayAlt }
public enum 薇 { SelectionGripper, Linear, Radial, Glow, Hatch, DownwardPattern, DownwardPatternAlt, UpwardPattern, UpwardPatternAlt, Foreground, Background, Frame, Border, Grid, Gradient, Shadow, Accent, Texture, Picture, Outline, Selection }
public enum 蚒 { Formula, FormulaReference, FormulaArea, FormulaValue, ColumnHeader, RowHeader, SheetTab, SelectAllButton, FormControl, TextBox, Line, Connector, Picture, Shape, Rectangle, Label, Bracket, Button }
public interface EditorHost
{
	bool AutomationPeerEnabled { get => default; }
	bool AutomationPeersLoaded { get => default; }
	global::SpreadsheetGear.Drawing.SizeF ActualSize { get => default; set { } }
	void SetKeyboardFocus() { }
}
public interface IClickTarget
{
	dynamic Activate() => default;
}
public partial interface コ
{
	dynamic 㠀(object p0) => default;
	dynamic 㠀(object p0, object p1) => default;
	dynamic 㤋(object p0) => default;
	dynamic 㰬() => default;
	dynamic 㺛() => default;
	dynamic 㻴() => default;
	dynamic 㾦() => default;
	dynamic 䈕() => default;
}
public partial interface 尛
{
	bool Checked { get => default; set { } }
	bool IsEnabled { get => default; set { } }
	bool Visible { get => default; set { } }
	dynamic __nbc0b6466571a030ee443aeda(object p0) => default;
	object Tag { get => default; set { } }
	string Name { get => default; set { } }
	string Text { get => default; set { } }
	void Dispose() { }
}
public interface 巘
{
	dynamic __nb1fc52e581a17bb45e0b942f(object p0) => default;
}
public partial interface 廣
{
	dynamic get_IsMouseCaptured() => default;
	dynamic 㠀(object p0, object p1) => default;
	dynamic 㠀(object p0, object p1, object p2) => default;
	dynamic 㡙(object p0, object p1) => default;
	dynamic 㡙<T0>(object p0, object p1) => default;
	dynamic 㦽(object p0) => default;
	dynamic 剬() => default;
	dynamic 埼() => default;
	dynamic 塕() => default;
	dynamic 奠() => default;
	dynamic 娒() => default;
	dynamic 婫() => default;
	dynamic 孶() => default;
	dynamic 寏() => default;
	dynamic 嶌() => default;
	dynamic 彉() => default;
}
namespace RENNOTIA.Windows.Controls
{
public interface ICellEditHost
{
}
public class TagEx
{
	public TagEx() { }
	public virtual dynamic GetIcon() => default;
}
public interface IKnowsMenuItem
{
}
}
namespace RENNOTIA.Windows.Xaml
{
public class __nddb00664ff8c7c4d4cb34d6e
{
	public __nddb00664ff8c7c4d4cb34d6e() { }
}
public class 㔫
{
	public 㔫() { }
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
}
public class 罅
{
	public 罅() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, ref global::鄀 p1) => default;
}
public class 뙿 : global::尛
{
	public 뙿() { }
}
}
namespace SpreadsheetGear
{
partial class SortKey { 
	public dynamic DataOption { get; set; }
	public dynamic Order { get; set; }
} 
partial class Workbook { 
	public dynamic ActiveSheet { get; set; }
	public dynamic BeginRangeState(object p0) => default;
	public dynamic Sheets { get; set; }
	public dynamic WorkbookSet { get; set; }
	public static implicit operator global::SpreadsheetGear.Workbook(global::SpreadsheetGear.勅 value) => default;
} 
partial class WorkbookSet { 
	public dynamic BackgroundCalculation { get; set; }
	public dynamic BeginUpdate() => default;
	public dynamic CheckNotLocked() => default;
	public dynamic Count { get; set; }
	public dynamic EndUpdate() => default;
	public dynamic IsTrial { get; set; }
	public dynamic Lock() => default;
	public dynamic Lookup(object p0) => default;
	public dynamic Prepare() => default;
	public dynamic RewindLock(object p0) => default;
	public dynamic Unlock() => default;
	public dynamic Unlock(object p0) => default;
	public dynamic UnwindLock() => default;
	public dynamic this[params object[] index] { get => default; set { } }
	public static dynamic DesignLicenseState { get; set; }
	public static dynamic EmptyString { get; set; }
	public static dynamic GetFactory() => default;
	public static dynamic Initialize(object p0, object p1) => default;
	public static implicit operator global::SpreadsheetGear.WorkbookSet(global::SpreadsheetGear.InternalWorkbookSet value) => default;
	public static implicit operator global::SpreadsheetGear.WorkbookSet(global::SpreadsheetGear.緡 value) => default;
} 
partial class Worksheet { 
	public dynamic GetMinimumColumnWidthPixels(object p0, object p1, object p2) => default;
	public dynamic GetMinimumRowHeightPixels(object p0, object p1, object p2) => default;
	public dynamic GetWindowInfo() => default;
	public dynamic GetWorkbook() => default;
	public dynamic GetWorkbookSet() => default;
public class RangeImpl
{
	public RangeImpl() { }
	public virtual dynamic Column { get; set; }
	public virtual dynamic ColumnCount { get; set; }
	public virtual dynamic GetWorksheet() => default;
	public virtual dynamic Row { get; set; }
	public virtual dynamic RowCount { get; set; }
}
} 
partial interface IChartSheet { 
	dynamic Chart { get => default; set { } }
	dynamic Protect(object p0, object p1, object p2, object p3) => default;
	dynamic Unprotect(object p0) => default;
} 
partial interface IHyperlinks { 
	dynamic this[params object[] index] { get => default; set { } }
} 
partial interface IRange { 
	dynamic Activate() => default;
	dynamic Borders { get => default; set { } }
	dynamic Clear() => default;
	dynamic ClearContents() => default;
	dynamic ClearFormats() => default;
	dynamic Copy(object p0, object p1, object p2, object p3, object p4) => default;
	dynamic Delete() => default;
	dynamic Delete(object p0) => default;
	dynamic EndDown { get => default; set { } }
	dynamic EndLeft { get => default; set { } }
	dynamic EndRight { get => default; set { } }
	dynamic EndUp { get => default; set { } }
	dynamic EntireColumn { get => default; set { } }
	dynamic EntireRow { get => default; set { } }
	dynamic Font { get => default; set { } }
	dynamic GetHPageBreakAtOrAfter() => default;
	dynamic GetVPageBreakAtOrAfter() => default;
	dynamic HasValidation { get => default; set { } }
	dynamic HorizontalAlignment { get => default; set { } }
	dynamic HorizontalAlignmentDefined { get => default; set { } }
	dynamic Insert() => default;
	dynamic Insert(object p0) => default;
	dynamic Interior { get => default; set { } }
	dynamic IsDisposed { get => default; set { } }
	dynamic IsEntireColumns { get => default; set { } }
	dynamic IsEntireRows { get => default; set { } }
	dynamic Locked { get => default; set { } }
	dynamic MergeArea { get => default; set { } }
	dynamic MergeCells { get => default; set { } }
	dynamic MergeCellsDefined { get => default; set { } }
	dynamic Name { get => default; set { } }
	dynamic NumberFormatDefined { get => default; set { } }
	dynamic Orientation { get => default; set { } }
	dynamic OrientationDefined { get => default; set { } }
	dynamic Replace(object p0, object p1, object p2, object p3, object p4) => default;
	dynamic Select() => default;
	dynamic Validation { get => default; set { } }
	dynamic VerticalAlignment { get => default; set { } }
	dynamic VerticalAlignmentDefined { get => default; set { } }
	dynamic Worksheet { get => default; set { } }
	dynamic WrapText { get => default; set { } }
	dynamic WrapTextDefined { get => default; set { } }
	global::SpreadsheetGear.IWorkbookSet WorkbookSet { get => default; set { } }
} 
partial interface ISheet { 
	dynamic CopyAfter(object p0) => default;
	dynamic CopyBefore(object p0) => default;
	dynamic Delete() => default;
	dynamic IsDisposed { get => default; set { } }
	dynamic MoveAfter(object p0) => default;
	dynamic MoveBefore(object p0) => default;
	dynamic Name { get => default; set { } }
	dynamic Tab { get => default; set { } }
	dynamic Visible { get => default; set { } }
	dynamic Windows { get => default; set { } }
	dynamic WorkbookSet { get => default; set { } }
} 
partial interface IWorkbook { 
	dynamic ActiveSheet { get => default; set { } }
	dynamic ChartSheets { get => default; set { } }
	dynamic Close() => default;
	dynamic CustomDocumentProperties { get => default; set { } }
	dynamic Date1904 { get => default; set { } }
	dynamic FullName { get => default; set { } }
	dynamic IsModified { get => default; set { } }
	dynamic Names { get => default; set { } }
	dynamic PrecisionAsDisplayed { get => default; set { } }
	dynamic Protect(object p0, object p1, object p2) => default;
	dynamic ProtectStructure { get => default; set { } }
	dynamic ProtectWindows { get => default; set { } }
	dynamic Save() => default;
	dynamic Sheets { get => default; set { } }
	dynamic Unprotect(object p0) => default;
} 
partial interface IWorkbookSet { 
	dynamic Culture { get => default; set { } }
	dynamic _CheckWorkbookWriteProtection(object p0) => default;
} 
partial interface IWorkbooks { 
	dynamic Count { get => default; set { } }
	dynamic Open(object p0, object p1) => default;
	dynamic this[params object[] index] { get => default; set { } }
} 
partial interface IWorksheet { 
	dynamic EnableSelection { get => default; set { } }
	dynamic EvaluateRange(object p0) => default;
	dynamic GetPageSetup() => default;
	dynamic HPageBreaks { get => default; set { } }
	dynamic Outline { get => default; set { } }
	dynamic PageSetup { get => default; set { } }
	dynamic Protect(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8, object p9, object p10, object p11, object p12, object p13, object p14, object p15) => default;
	dynamic ProtectContents { get => default; set { } }
	dynamic Shapes { get => default; set { } }
	dynamic StandardWidth { get => default; set { } }
	dynamic Unprotect(object p0) => default;
	dynamic VPageBreaks { get => default; set { } }
	dynamic WorkbookSet { get => default; set { } }
	global::SpreadsheetGear.IWorkbook Workbook { get => default; set { } }
} 
partial interface IWorksheets { 
	dynamic AddBefore(object p0) => default;
} 
public class ActiveCommandManagerVerified
{
	public ActiveCommandManagerVerified() { }
}
public class ActiveSheetPainterVerified
{
	public ActiveSheetPainterVerified() { }
}
public class ActiveUIManagerInternal
{
	public ActiveUIManagerInternal() { }
}
public partial class ActiveValidator
{
	public ActiveValidator() { }
	public virtual dynamic GetWorksheet() => default;
	public virtual dynamic IsValid() => default;
}
public class ActiveView
{
	public ActiveView() { }
}
public class ActiveWorkbookSetInternal
{
	public ActiveWorkbookSetInternal() { }
	public virtual dynamic Count { get; set; }
	public virtual dynamic FindWorkbook(object p0) => default;
	public virtual dynamic this[params object[] index] { get => default; set { } }
}
public class AppHost
{
	public AppHost() { }
	public virtual dynamic Actions { get; set; }
	public virtual dynamic CommandManager { get; set; }
	public virtual dynamic ExecAsync(object p0, object p1, global::System.Func<dynamic, dynamic> p2) => default;
	public virtual dynamic HandleExceptionAsync(object p0, object p1) => default;
	public virtual dynamic ShowDialog(object p0, object p1) => default;
}
public class AppHostContext
{
	public AppHostContext() { }
	public static implicit operator global::SpreadsheetGear._UIJob(global::SpreadsheetGear.AppHostContext value) => default;
public enum Origin { ContextMenu }
}
public partial class Application
{
	public Application() { }
	public virtual dynamic AllowChartExplorer { get; set; }
	public virtual dynamic AllowEditCommands { get; set; }
	public virtual dynamic AllowRangeExplorer { get; set; }
	public virtual dynamic AllowShapeExplorer { get; set; }
	public virtual dynamic AllowWorkbookDesigner { get; set; }
	public virtual dynamic AllowWorkbookExplorer { get; set; }
	public virtual dynamic CopyAsync(object p0) => default;
	public virtual dynamic CutAsync(object p0) => default;
	public virtual dynamic ExecAsync(object p0, object p1) => default;
	public virtual dynamic ExecuteCommandAsync(object p0, object p1) => default;
	public virtual dynamic ExecutePasteSpecialAsync(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic GetSheetStateAsync(object p0) => default;
	public virtual dynamic Host { get; set; }
	public virtual dynamic Owner { get; set; }
	public virtual dynamic PasteAsync(object p0) => default;
	public virtual dynamic ToolWindows { get; set; }
	public virtual dynamic ViewState { get; set; }
}
public class ArgsExtensions
{
	public ArgsExtensions() { }
	public static dynamic FromArgs(object p0, object p1, object p2) => default;
}
public class AsyncContext
{
	public AsyncContext() { }
	public static implicit operator global::SpreadsheetGear._UIJob(global::SpreadsheetGear.AsyncContext value) => default;
}
public class AsyncScope
{
	public AsyncScope() { }
}
public class AutoShapeGeometry
{
	public AutoShapeGeometry() { }
	public static dynamic GetPoints(object p0) => default;
}
public class AuxiliaryWindow
{
	public AuxiliaryWindow() { }
	public virtual dynamic BeginInvoke(object p0, object p1) => default;
	public virtual dynamic OnStateChangeAsync(object p0, object p1, object p2) => default;
	public virtual dynamic SetStatus(object p0) => default;
}
public class BaseCustomDocumentProperty
{
	public BaseCustomDocumentProperty() { }
}
public class BaseCustomDocumentPropertyCollection
{
	public BaseCustomDocumentPropertyCollection() { }
	public virtual dynamic GetUniqueName() => default;
	public virtual dynamic IndexOf(object p0) => default;
	public virtual dynamic InsertSorted(object p0) => default;
}
public class Bounds
{
	public Bounds() { }
	public static dynamic CreateFromCoords(object p0, object p1, object p2, object p3) => default;
	public static dynamic Empty { get; set; }
	public static dynamic Height { get; set; }
	public static dynamic Left { get; set; }
	public static dynamic Top { get; set; }
	public virtual dynamic Bottom { get; set; }
	public virtual dynamic Contains(object p0, object p1) => default;
	public virtual dynamic Inflate(object p0, object p1) => default;
	public virtual dynamic IsEmpty { get; set; }
	public virtual dynamic Right { get; set; }
	public virtual dynamic Width { get; set; }
}
public class CalculationInfo
{
	public CalculationInfo() { }
}
public class CanvasBrush
{
	public CanvasBrush() { }
}
public class CanvasPen
{
	public CanvasPen() { }
}
public partial class CellBounds
{
	public CellBounds() { }
	public virtual dynamic Extend(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic GetFirstColumn() => default;
	public virtual dynamic GetFirstRow() => default;
	public virtual dynamic GetLastColumn() => default;
	public virtual dynamic GetLastRow() => default;
	public virtual dynamic Set(object p0, object p1, object p2, object p3) => default;
}
public class CellEditManager
{
	public CellEditManager() { }
	public virtual dynamic BeginEditAsync(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic FinishFinalEditAsync(object p0, object p1) => default;
	public virtual dynamic GetEditor() => default;
	public virtual dynamic HandleKeyDownAsync(object p0, object p1, object p2) => default;
	public virtual dynamic HandleKeyPressAsync(object p0, object p1, object p2) => default;
	public virtual dynamic HandleKeyUp(object p0, object p1) => default;
	public virtual dynamic HandleMouseDownAsync(object p0, object p1, object p2) => default;
	public virtual dynamic IsEditing { get; set; }
	public virtual dynamic OnTextChanged(object p0, object p1) => default;
	public virtual dynamic PendingEdit { get; set; }
	public virtual dynamic StopClipboardMode(object p0) => default;
	public virtual dynamic StopImmediateEditAsync(object p0) => default;
}
public class CellFont : global::SpreadsheetGear.ICellFont
{
	public CellFont() { }
}
public class CellFormat
{
	public CellFormat() { }
}
public class CellHandler
{
	public CellHandler() { }
	internal virtual bool CanRelease(global::SpreadsheetGear.CellMouseEvent A_0) => default;
	internal virtual bool IsBusy(global::SpreadsheetGear.CellMouseEvent A_0) => default;
	internal virtual global::SpreadsheetGear.HitKind HitTest(global::SpreadsheetGear.CellMouseEvent A_0) => default;
	internal virtual global::System.Threading.Tasks.Task CancelAsync(global::SpreadsheetGear.UiContext A_0, bool A_1) => default;
	internal virtual global::System.Threading.Tasks.Task DragAsync(global::SpreadsheetGear.UiContext A_0, global::SpreadsheetGear.CellMouseEvent A_1) => default;
	internal virtual global::System.Threading.Tasks.Task HoverAsync(global::SpreadsheetGear.UiContext A_0, global::SpreadsheetGear.CellMouseEvent A_1) => default;
	internal virtual global::System.Threading.Tasks.Task TickAsync(global::SpreadsheetGear.UiContext A_0, global::SpreadsheetGear.CellMouseEvent A_1, int A_2) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> MouseMoveAsync(global::SpreadsheetGear.UiContext A_0, global::SpreadsheetGear.CellMouseEvent A_1) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.MouseHandler> MouseDownAsync(global::SpreadsheetGear.UiContext A_0, global::SpreadsheetGear.CellMouseEvent A_1) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.MouseHandler> MouseUpAsync(global::SpreadsheetGear.UiContext A_0, global::SpreadsheetGear.CellMouseEvent A_1) => default;
	public CellHandler(object p0, object p1) { }
	public virtual dynamic HoverAsync(object p0, object p1) => default;
	public virtual dynamic MouseDownAsync(object p0, object p1) => default;
	public virtual dynamic MouseUpAsync(object p0, object p1) => default;
}
public class CellIconResult
{
	public CellIconResult() { }
	public static dynamic Empty { get; set; }
	public virtual dynamic Icon { get; set; }
}
public class CellIconSource
{
	public CellIconSource() { }
	public virtual dynamic GetIcon() => default;
}
public class CellLayout
{
	public CellLayout() { }
	public virtual dynamic ColumnHeaderHeight { get; set; }
	public virtual dynamic Columns { get; set; }
	public virtual dynamic ColumnsWidth { get; set; }
	public virtual dynamic ContentHeight { get; set; }
	public virtual dynamic ContentWidth { get; set; }
	public virtual dynamic FirstColumn { get; set; }
	public virtual dynamic FirstRow { get; set; }
	public virtual dynamic GetNextColumn(object p0, object p1) => default;
	public virtual dynamic GetNextRow(object p0, object p1) => default;
	public virtual dynamic GetPreviousColumn(object p0, object p1) => default;
	public virtual dynamic GetPreviousRow(object p0, object p1) => default;
	public virtual dynamic GetVisibleRange(ref global::SpreadsheetGear.CellRange p0, object p1) => default;
	public virtual dynamic Index { get; set; }
	public virtual dynamic LastColumn { get; set; }
	public virtual dynamic LastRow { get; set; }
	public virtual dynamic Pane { get; set; }
	public virtual dynamic RowHeaderWidth { get; set; }
	public virtual dynamic Rows { get; set; }
	public virtual dynamic RowsHeight { get; set; }
	public virtual dynamic Sizes { get; set; }
	public virtual dynamic TotalHeight { get; set; }
	public virtual dynamic TotalWidth { get; set; }
	public virtual dynamic UpdateColumns(object p0) => default;
	public virtual dynamic UpdateRows(object p0) => default;
	public virtual dynamic UsedBottom { get; set; }
	public virtual dynamic UsedRight { get; set; }
public class RangeKind
{
	public RangeKind() { }
}
}
public class CellMouseEvent
{
	public CellMouseEvent() { }
	public virtual dynamic GetActionType() => default;
	public virtual dynamic GetClickCount() => default;
	public virtual dynamic GetColumn() => default;
	public virtual dynamic GetHitColumn() => default;
	public virtual dynamic GetHitRow() => default;
	public virtual dynamic GetRow() => default;
	public virtual dynamic IsControlDown() => default;
	public virtual dynamic IsShiftDown() => default;
	public virtual dynamic SetHandled(object p0) => default;
}
public class CellPosition
{
	public CellPosition() { }
	public virtual dynamic Column { get; set; }
	public virtual dynamic Row { get; set; }
	public virtual dynamic SetColumn(object p0) => default;
	public virtual dynamic SetRow(object p0) => default;
}
public class CellRange
{
	public CellRange() { }
	public virtual dynamic FirstColumn { get; set; }
	public virtual dynamic FirstRow { get; set; }
	public virtual dynamic LastColumn { get; set; }
	public virtual dynamic LastRow { get; set; }
	public virtual dynamic Union(object p0) => default;
}
public class CellRect
{
	public CellRect() { }
	public CellRect(object p0, object p1) { }
	public CellRect(object p0, object p1, object p2, object p3) { }
	public virtual dynamic Bottom() => default;
	public virtual dynamic Column() => default;
	public virtual dynamic ColumnCount() => default;
	public virtual dynamic Contains(object p0) => default;
	public virtual dynamic FirstColumn { get; set; }
	public virtual dynamic FirstRow { get; set; }
	public virtual dynamic IsEntireColumns() => default;
	public virtual dynamic IsEntireRows() => default;
	public virtual dynamic IsSame(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic IsSingleCell() => default;
	public virtual dynamic LastColumn() => default;
	public virtual dynamic LastRow() => default;
	public virtual dynamic Left() => default;
	public virtual dynamic Normalize() => default;
	public virtual dynamic Right() => default;
	public virtual dynamic Row() => default;
	public virtual dynamic RowCount() => default;
	public virtual dynamic Set(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic Start { get; set; }
	public virtual dynamic Union(object p0) => default;
}
public class CellRectList
{
	public CellRectList() { }
	public virtual dynamic Count { get; set; }
	public virtual dynamic First { get; set; }
}
public class CellTextEditor
{
	public CellTextEditor() { }
public class StartArgs
{
	public StartArgs() { }
	public StartArgs(object p0, object p1, object p2, object p3, object p4) { }
}
}
public class CellTips
{
	public CellTips() { }
	public static dynamic HitsStickyTip(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic HitsTip(object p0, object p1, object p2) => default;
	public static dynamic HitsTip(object p0, object p1, object p2, object p3, object p4) => default;
}
public class CharInput
{
	public CharInput() { }
}
public class ChartChange
{
	public ChartChange() { }
}
public class ChartSourceValidator
{
	public ChartSourceValidator() { }
	public static dynamic Validate(object p0) => default;
}
public class CheckActiveScrollHandler
{
	public CheckActiveScrollHandler() { }
	public static dynamic OnScrollAsync(object p0, object p1, object p2, object p3, object p4) => default;
}
public class ClipboardHelper
{
	public ClipboardHelper() { }
	public ClipboardHelper(object p0) { }
}
public partial class Color
{
	public Color() { }
	public static dynamic FromArgb(object p0) => default;
	public static dynamic FromArgb(object p0, object p1, object p2, object p3) => default;
	public static implicit operator global::SpreadsheetGear.Color(global::SpreadsheetGear.Colors value) => default;
	public static implicit operator global::SpreadsheetGear.Color(global::SpreadsheetGear.SystemColors value) => default;
	public virtual dynamic A { get; set; }
	public virtual dynamic B { get; set; }
	public virtual dynamic G { get; set; }
	public virtual dynamic IsEmpty { get; set; }
	public virtual dynamic IsEmptyOrTransparent { get; set; }
	public virtual dynamic IsKnownColor { get; set; }
	public virtual dynamic KnownColorValue { get; set; }
	public virtual dynamic R { get; set; }
	public virtual dynamic ToArgb() => default;
	public static dynamic FromArgb(object p0, object p1, object p2) => default;
	public static dynamic FromKnownColor(object p0) => default;
	public virtual dynamic IsSystemColor { get; set; }
public enum KnownColor { Black, Blue, Brown, Cyan, DarkGray, Gray, Green, LightGray, Lime, Magenta, Orange, Purple, Red, White, Yellow, ActiveCaption, ActiveCaptionText, Control, ControlLight, ControlDark, GradientActiveCaption, GradientInactiveCaption, ControlLightLight, ControlLightestLight, ControlText, GrayText, Highlight, HighlightText, InactiveCaption, InactiveCaptionText, Info, InfoText, Menu, MenuText, ScrollBar, Window, WindowFrame, WindowText, Transparent, ButtonFace, ButtonHighlight, ButtonShadow }
}
public class CommandActions
{
	public CommandActions() { }
	public virtual dynamic BringForwardAsync(object p0) => default;
	public virtual dynamic BringToFrontAsync(object p0) => default;
	public virtual dynamic CanAddHyperlink(object p0) => default;
	public virtual dynamic CanDelete(object p0) => default;
	public virtual dynamic CanDeleteComments(object p0) => default;
	public virtual dynamic CanEditComment(object p0) => default;
	public virtual dynamic CanGroup(object p0) => default;
	public virtual dynamic CanHideComments(object p0) => default;
	public virtual dynamic CanInsert(object p0) => default;
	public virtual dynamic CanInsertComment(object p0) => default;
	public virtual dynamic CanShowComments(object p0) => default;
	public virtual dynamic CanUngroup(object p0) => default;
	public virtual dynamic DeleteCommentsAsync(object p0) => default;
	public virtual dynamic DeleteEntireColumnsAsync(object p0, object p1) => default;
	public virtual dynamic DeleteEntireRowsAsync(object p0, object p1) => default;
	public virtual dynamic EditCommentAsync(object p0) => default;
	public virtual dynamic GetDeleteText(object p0) => default;
	public virtual dynamic GetInsertText(object p0) => default;
	public virtual dynamic GroupAsync(object p0) => default;
	public virtual dynamic InsertCommentAsync(object p0) => default;
	public virtual dynamic InsertEntireColumnsAsync(object p0, object p1) => default;
	public virtual dynamic InsertEntireRowsAsync(object p0, object p1) => default;
	public virtual dynamic SendBackwardAsync(object p0) => default;
	public virtual dynamic SendToBackAsync(object p0) => default;
	public virtual dynamic ShowCommentsAsync(object p0, object p1) => default;
	public virtual dynamic ShowDeleteDialogAsync(object p0, object p1) => default;
	public virtual dynamic ShowHyperlinkDialog(object p0) => default;
	public virtual dynamic ShowInsertDialogAsync(object p0, object p1) => default;
	public virtual dynamic UngroupAsync(object p0) => default;
}
public class CommandContext
{
	public CommandContext() { }
	public static implicit operator global::SpreadsheetGear._UIJob(global::SpreadsheetGear.CommandContext value) => default;
	public virtual dynamic BeginUpdateAsync(object p0) => default;
	public virtual dynamic EndUpdateAsync() => default;
}
public class CommandFactory
{
	public CommandFactory() { }
	public static dynamic CreateCommandClearContents(object p0) => default;
}
public class CommandInput
{
	public CommandInput() { }
	public virtual dynamic Kind() => default;
	public virtual dynamic State() => default;
}
public class CommandManagerRibbonTab
{
	public CommandManagerRibbonTab() { }
	public virtual dynamic InvalidateUndoState() => default;
	public virtual dynamic ValidateUndoState() => default;
}
public class CommandPermissions
{
	public CommandPermissions() { }
	public virtual dynamic AutoFilter { get; set; }
	public virtual dynamic CanAddAutoFilter { get; set; }
	public virtual dynamic CanReapplyAutoFilter { get; set; }
	public virtual dynamic CanRemoveAutoFilter { get; set; }
}
public class CommentHelper
{
	public CommentHelper() { }
	public static dynamic SetDisplayMode(object p0, object p1) => default;
}
public class CommentPopup
{
	public CommentPopup() { }
	public static dynamic CanShow(object p0) => default;
	public static dynamic SetState(object p0, object p1) => default;
}
public class ConditionalFormatEvaluator
{
	public ConditionalFormatEvaluator() { }
	public virtual dynamic Evaluate(object p0, object p1, ref global::SpreadsheetGear.CellFormatResult p2, ref global::SpreadsheetGear.CellIconResult p3, ref bool p4, ref bool p5) => default;
}
public class ContextMenuManager
{
	public ContextMenuManager() { }
	public static dynamic OnContextMenuOpeningAsync(object p0) => default;
	public static dynamic UpdateMenu() => default;
}
public class ContextTask
{
	public ContextTask() { }
	public static dynamic Track(object p0, object p1) => default;
}
public partial class ControlHelper
{
	public ControlHelper() { }
	public static dynamic CreateArgs(object p0) => default;
	public static dynamic CreateArgs(object p0, object p1) => default;
	public static dynamic Focus(object p0) => default;
	public static dynamic GoToState(object p0, object p1, object p2) => default;
	public static dynamic GoToState(object p0, object p1, object p2, object p3) => default;
	public static dynamic IsFocusable(object p0) => default;
	public static dynamic IsTabStop(object p0) => default;
	public static dynamic SetItems(object p0, object p1) => default;
	public static dynamic UpdateArgs(object p0, object p1) => default;
}
public class Controller
{
	public Controller() { }
	internal virtual global::SpreadsheetGear.IEditorSurface SuggestedEditShape { get; set; }
	internal virtual global::SpreadsheetGear.MenuMode MenuMode { get; set; }
	internal virtual global::System.Threading.Tasks.Task StartAsync(global::SpreadsheetGear.UIJob job) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.EditorState> GetEditorStateAsync(global::SpreadsheetGear.UIJob job, global::SpreadsheetGear.ViewRect rect) => default;
	internal virtual void ActivateDefaultContextMenu(bool isNull) { }
	internal virtual void UpdateEditorState(object sender, global::SpreadsheetGear.EditorState state) { }
	public Controller(object p0) { }
	public virtual dynamic IsActive { get; set; }
	public virtual dynamic IsSuppressed(object p0) => default;
	public virtual dynamic Session { get; set; }
	public virtual dynamic StartAsync(object p0) => default;
	public virtual dynamic Target { get; set; }
	public virtual dynamic WorkbookView { get; set; }
public class ShapeSite : global::SpreadsheetGear.EditSource.Site
{
	public ShapeSite() { }
	public virtual dynamic ShapeName { get; set; }
}
}
public class CoordinateFlags
{
	public CoordinateFlags() { }
}
public class Core
{
	public Core() { }
}
public class DefaultSystemColors
{
	public DefaultSystemColors() { }
	public static dynamic Window { get; set; }
	public static dynamic WindowText { get; set; }
}
public class DesignerForm : global::SpreadsheetGear.IDesignerForm
{
	public DesignerForm() { }
	public virtual dynamic CloseBlankWorkbook() => default;
	public virtual dynamic GetDialogService() => default;
	public virtual dynamic OnStateChange(object p0, object p1) => default;
	public virtual dynamic PrepareForView() => default;
	public virtual dynamic SetStatus(object p0) => default;
	public virtual dynamic ShowOpenFailed(object p0) => default;
	public virtual dynamic ShowView(object p0) => default;
}
public class DialogRequest
{
	public DialogRequest() { }
}
public class DialogService
{
	public DialogService() { }
	public virtual dynamic CreateDesigner(object p0, object p1) => default;
	public virtual dynamic CreateDesigner(object p0, object p1, object p2) => default;
	public virtual dynamic PromptPasswordAsync(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic ShowDialogAsync(object p0) => default;
	public virtual dynamic ShowError(object p0) => default;
	public virtual dynamic ShowErrorAsync(object p0, object p1) => default;
	public virtual dynamic ShowMessage(object p0, object p1) => default;
	public virtual dynamic ShowMessageAsync(object p0, object p1, object p2) => default;
	public virtual dynamic ShowSaveAsDialogAsync(object p0, object p1) => default;
}
public class DirtyRegion
{
	public DirtyRegion() { }
	public virtual dynamic AddRect(object p0, object p1, object p2, object p3) => default;
}
public class DisplaySettings
{
	public DisplaySettings() { }
}
public class DrawContext
{
	public DrawContext() { }
	public virtual dynamic GetAspect() => default;
	public virtual dynamic GetCanvas() => default;
	public virtual dynamic Scale(object p0) => default;
}
public class DrawingImpl
{
	public DrawingImpl() { }
public class ShapeImpl
{
	public ShapeImpl() { }
	public virtual dynamic GetId() => default;
}
}
public class DrawingObject
{
	public DrawingObject() { }
}
public class EditHelper
{
	public EditHelper() { }
	public EditHelper(object p0) { }
}
public class EditHost
{
	public EditHost() { }
	public virtual dynamic EditModeChanged() => default;
	public virtual dynamic EditorChanged() => default;
	public virtual dynamic Settings() => default;
}
public class EditInteractionKind
{
	public EditInteractionKind() { }
	public static implicit operator global::SpreadsheetGear.Commands.EditReason(global::SpreadsheetGear.EditInteractionKind value) => default;
}
public class EditLayout
{
	public EditLayout() { }
	public virtual dynamic IsPending { get; set; }
	public virtual dynamic PositionChanged { get; set; }
	public virtual dynamic RequestedStage { get; set; }
	public virtual dynamic Stage { get; set; }
	public virtual dynamic TextChanged { get; set; }
}
public class EditLocation
{
	public EditLocation() { }
}
public class EditManager
{
	public EditManager() { }
	public virtual dynamic ActiveView { get; set; }
	public virtual dynamic Editor { get; set; }
	public virtual dynamic IsEditingShape { get; set; }
	public virtual dynamic IsFocusSuspended { get; set; }
	public virtual dynamic IsValidEditMode() => default;
	public virtual dynamic ProcessKeyDownAsync(object p0, object p1, object p2) => default;
	public virtual dynamic ProcessKeyUp(object p0, object p1) => default;
	public virtual dynamic ProcessMouseDownAsync(object p0, object p1, object p2) => default;
	public virtual dynamic ProcessSelectionChanged(object p0) => default;
	public virtual dynamic ProcessTextChanged(object p0, object p1) => default;
	public virtual dynamic ProcessTextInputAsync(object p0, object p1, object p2) => default;
	public virtual dynamic RunJob(object p0, global::System.Func<dynamic, dynamic> p1) => default;
	public virtual dynamic Site { get; set; }
	public virtual dynamic Source { get; set; }
	public virtual dynamic TemporarilyDisableRecalcIfAutomatic() => default;
}
public class EditPainter
{
	public EditPainter() { }
	public virtual dynamic GetCaretPosition() => default;
	public virtual dynamic HasCaretPosition() => default;
}
public class EditSessionBase
{
	public EditSessionBase() { }
	internal virtual bool IsCommitting() => default;
	internal virtual bool IsDirty() => default;
	internal virtual bool IsEditing() => default;
	internal virtual global::System.Threading.Tasks.Task<bool> CancelEditForViewAsync(global::SpreadsheetGear.UiContext A_0, global::SpreadsheetGear.IView A_1) => default;
}
public class EditSettings
{
	public EditSettings() { }
}
public class EditSnapshot
{
	public EditSnapshot() { }
}
public class EditSource
{
	public EditSource() { }
	public static dynamic Keyboard { get; set; }
	public virtual dynamic GetEditorStateAsync(object p0, object p1) => default;
	public virtual dynamic Worksheet { get; set; }
public class Site
{
	public Site() { }
	public virtual dynamic Cell { get; set; }
	public virtual dynamic Content { get; set; }
	public virtual dynamic SetContent(object p0) => default;
	public virtual dynamic Worksheet { get; set; }
}
}
public class EditTrigger
{
	public EditTrigger() { }
}
public class EditingData
{
	public EditingData() { }
	public virtual dynamic ContainsInput(object p0) => default;
	public virtual dynamic CreateSnapshot() => default;
	public virtual dynamic CurrentPane { get; set; }
	public virtual dynamic Host { get; set; }
	public virtual dynamic IsReadOnly { get; set; }
	public virtual dynamic Options { get; set; }
	public virtual dynamic Range { get; set; }
	public virtual dynamic Restore() => default;
	public virtual dynamic Source { get; set; }
	public virtual dynamic StartPane { get; set; }
	public virtual dynamic Target { get; set; }
	public virtual dynamic Worksheet { get; set; }
}
public class Editor
{
	public Editor() { }
	public static dynamic AcceptEditAsync(object p0) => default;
	public static dynamic CancelEditAsync(object p0) => default;
	public static dynamic CommitToSelectionAsync(object p0, object p1, object p2) => default;
	public static dynamic EnsureCaretVisible() => default;
	public static dynamic ExitEditModeAsync(object p0) => default;
	public static dynamic FocusAsync(object p0) => default;
	public static dynamic StartEditAsync(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic Font() => default;
	public virtual dynamic IsDirty() => default;
	public virtual dynamic StartAsync(object p0, object p1) => default;
	public virtual dynamic WorkbookView { get; set; }
public class TextState
{
	public TextState() { }
}
}
public class EditorContext
{
	public EditorContext() { }
	public EditorContext(object p0, object p1) { }
	public virtual dynamic ApplyContent(object p0, object p1) => default;
	public virtual dynamic Commit(object p0) => default;
	public virtual dynamic GetContent() => default;
	public virtual dynamic GetOwner() => default;
	public virtual dynamic GetView() => default;
	public virtual dynamic GetZoom() => default;
	public virtual dynamic IsEditing() => default;
	public virtual dynamic OnEditorGotFocus() => default;
	public virtual dynamic OnTextEditing(object p0) => default;
	public virtual dynamic UpdateStyle(object p0) => default;
}
public class EditorFactory
{
	public EditorFactory() { }
	public virtual dynamic CreateCellEditor() => default;
	public virtual dynamic CreateShapeEditor() => default;
}
public class EditorState
{
	public EditorState() { }
	public virtual dynamic AlignmentChanged { get; set; }
	public virtual dynamic Apply(object p0) => default;
	public virtual dynamic CaretPosition { get; set; }
	public virtual dynamic Clear() => default;
	public virtual dynamic CopyFrom(object p0) => default;
	public virtual dynamic DirtyRect { get; set; }
	public virtual dynamic HasChanges() => default;
	public virtual dynamic HasSelection { get; set; }
	public virtual dynamic IsPositioned { get; set; }
	public virtual dynamic IsSameText(object p0) => default;
	public virtual dynamic SelectionChanged() => default;
	public virtual dynamic SetSource(object p0) => default;
	public virtual dynamic Update(object p0, object p1) => default;
}
public class EditorVisual : global::SpreadsheetGear.EditorState
{
	public EditorVisual() { }
	public virtual dynamic Control { get; set; }
	public virtual dynamic Dispose() => default;
	public virtual dynamic HasControl { get; set; }
	public virtual dynamic Hide(object p0, object p1) => default;
	public virtual dynamic IsOverlay { get; set; }
	public virtual dynamic Paint(object p0, object p1, object p2) => default;
	public virtual dynamic Reset() => default;
}
public class EventQueue<T0>
{
	public EventQueue() { }
	public virtual dynamic AddFirst(object p0) => default;
	public virtual dynamic AddLast(object p0) => default;
	public virtual dynamic Initialize() => default;
	public virtual dynamic IsEmpty() => default;
	public virtual dynamic PeekLast() => default;
	public virtual dynamic RemoveFirst() => default;
}
public partial class ExplorerForm
{
	public ExplorerForm() { }
}
public class ExplorerManager
{
	public ExplorerManager() { }
	public ExplorerManager(object p0) { }
	public virtual dynamic OnStateChangeAsync(object p0, object p1, object p2) => default;
	public virtual dynamic Show(object p0, object p1) => default;
	public virtual dynamic Show(object p0, object p1, object p2) => default;
	public virtual dynamic Show(object p0, object p1, object p2, object p3) => default;
}
public class ExplorerOptions
{
	public ExplorerOptions() { }
	public static dynamic Create(object p0, object p1, object p2, object p3, object p4, object p5) => default;
}
public class FillRect
{
	public FillRect() { }
	public virtual dynamic GetHeight() => default;
	public virtual dynamic GetLeft() => default;
	public virtual dynamic GetTop() => default;
	public virtual dynamic GetWidth() => default;
	public virtual dynamic Inflate(object p0, object p1) => default;
public class Collection
{
	public Collection() { }
	public virtual dynamic Add(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public virtual dynamic RemoveUIElements(object p0, object p1) => default;
	public virtual dynamic Reset(object p0) => default;
}
}
public class FontColor
{
	public FontColor() { }
	public static dynamic FromColor(object p0, object p1) => default;
	public virtual dynamic ToColor(object p0, object p1) => default;
}
public class FontHelper
{
	public FontHelper() { }
	public static dynamic ReadFont(object p0, object p1, object p2) => default;
	public static dynamic ToFontFamily(object p0) => default;
	public static dynamic ToMediaColor(object p0) => default;
	public static dynamic ToTextDecorations(object p0, object p1) => default;
}
public class FontInfo
{
	public FontInfo() { }
	public virtual dynamic Bold { get; set; }
	public virtual dynamic Color { get; set; }
	public virtual dynamic Italic { get; set; }
	public virtual dynamic Name { get; set; }
	public virtual dynamic Size { get; set; }
	public virtual dynamic Strikethrough { get; set; }
	public virtual dynamic Underline { get; set; }
}
public class FontUpdateOptions
{
	public FontUpdateOptions() { }
	public virtual dynamic ForceUpdate { get; set; }
	public virtual dynamic SkipFontFamily { get; set; }
	public virtual dynamic SkipFontSize { get; set; }
	public virtual dynamic SkipFontStyle { get; set; }
	public virtual dynamic SkipFontWeight { get; set; }
}
public class FormattedContent
{
	public FormattedContent() { }
}
public class FormattedTextImpl
{
	public FormattedTextImpl() { }
	public virtual dynamic CharCellFontFlags { get; set; }
	public virtual dynamic CharColor { get; set; }
	public virtual dynamic CharFontFamily { get; set; }
	public virtual dynamic CharSize { get; set; }
	public virtual dynamic CharString { get; set; }
	public virtual dynamic Text { get; set; }
public class Iterator
{
	public Iterator() { }
	public virtual dynamic Char { get; set; }
	public virtual dynamic Current { get; set; }
	public virtual dynamic Cursor { get; set; }
	public virtual dynamic First { get; set; }
	public virtual dynamic GetLine(object p0) => default;
	public virtual dynamic LineCount { get; set; }
	public virtual dynamic MoveToFirstLine() => default;
	public virtual dynamic Text { get; set; }
}
}
public class FormulaHelper
{
	public FormulaHelper() { }
	public static dynamic GetUniqueName(object p0, object p1) => default;
}
public class Globals
{
	public Globals() { }
	public static dynamic Copy_Execute(object p0, object p1) => default;
	public static dynamic CutCommand_GetClipboardRange() => default;
	public static dynamic CutCommand_Restore(object p0) => default;
	public static dynamic Cut_Execute(object p0, object p1) => default;
	public static dynamic PasteSpecial_Execute(object p0, object p1, object p2, object p3, object p4, object p5, object p6) => default;
}
public class GraphicsSettings
{
	public GraphicsSettings() { }
	public static dynamic SetChartRenderer(object p0) => default;
}
public class HandlerOwner
{
	public HandlerOwner() { }
}
public class HashHelper
{
	public HashHelper() { }
	public static dynamic Combine(object p0, object p1) => default;
}
public class HeaderHitTester
{
	public HeaderHitTester() { }
	public virtual dynamic IsColumnEdge(object p0, object p1) => default;
	public virtual dynamic IsColumnHeader(object p0, object p1) => default;
	public virtual dynamic IsCorner(object p0, object p1) => default;
	public virtual dynamic IsRowEdge(object p0, object p1) => default;
	public virtual dynamic IsRowHeader(object p0, object p1) => default;
}
public class HeaderItem
{
	public HeaderItem() { }
	public virtual dynamic Index { get; set; }
	public virtual dynamic Size { get; set; }
public class Collection
{
	public Collection() { }
}
}
public class Headers
{
	public Headers() { }
	public static dynamic HitTestBoundaryAsync(object p0, object p1, object p2, object p3, object p4) => default;
}
public class HitTester
{
	public HitTester() { }
	public static dynamic HitTestColumnBoundaryAsync(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public static dynamic HitTestRowBoundaryAsync(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public virtual dynamic HitTest(object p0, object p1, object p2, object p3) => default;
}
public class HyperlinkFinder
{
	public HyperlinkFinder() { }
	public static dynamic Find(object p0, object p1, object p2) => default;
}
public class HyperlinkImpl
{
	public HyperlinkImpl() { }
	public virtual dynamic IsEmpty() => default;
}
public class IKeyListener
{
	public IKeyListener() { }
	internal virtual global::System.Threading.Tasks.Task KeyDownAsync(global::SpreadsheetGear.AsyncScope context, global::SpreadsheetGear.IKey key) => default;
	internal virtual global::System.Threading.Tasks.Task KeyUpAsync(global::SpreadsheetGear.AsyncScope context, global::SpreadsheetGear.IKey key) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> ProcessCommandKeyAsync(global::SpreadsheetGear.AsyncScope context, global::SpreadsheetGear.IKey key) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> ProcessFunctionKeyAsync(global::SpreadsheetGear.AsyncScope context, global::SpreadsheetGear.IKey key) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> ProcessPageKeyAsync(global::SpreadsheetGear.AsyncScope context, global::SpreadsheetGear.IKey key) => default;
	public IKeyListener(object p0) { }
	public virtual dynamic ProcessCommandKeyAsync(object p0, object p1) => default;
	public virtual dynamic ProcessFunctionKeyAsync(object p0, object p1) => default;
	public virtual dynamic ProcessPageKeyAsync(object p0, object p1) => default;
}
public enum Icon { NoCellIcon = -1 }
public class ImageData
{
	public ImageData() { }
	public virtual dynamic GetDataType() => default;
}
public class ImplAccessor
{
	public ImplAccessor() { }
	public static dynamic Get(object p0) => default;
}
public class ImplUtil
{
	public ImplUtil() { }
	public static dynamic ToImpl(object p0) => default;
}
public class InputContext
{
	public InputContext() { }
	public static dynamic Gesture { get; set; }
	public static dynamic InputKind { get; set; }
}
public class InputEventArgs
{
	public InputEventArgs() { }
	public virtual dynamic ClickCount { get; set; }
	public virtual dynamic Gesture { get; set; }
	public virtual dynamic Handled { get; set; }
	public virtual dynamic X { get; set; }
	public virtual dynamic Y { get; set; }
}
public class InputHelper
{
	public InputHelper() { }
	public static dynamic CanFocus(object p0) => default;
	public static dynamic CopyHandled(object p0, object p1) => default;
	public static dynamic HasFocus(object p0) => default;
	public static dynamic ToMouseArgs(object p0, object p1) => default;
}
public class InputTransform
{
	public InputTransform() { }
	public static dynamic Apply(object p0, object p1) => default;
}
public class IntPoint
{
	public IntPoint() { }
	public IntPoint(object p0, object p1) { }
}
public class IntRect
{
	public IntRect() { }
	public IntRect(object p0, object p1, object p2, object p3) { }
	public static dynamic Empty { get; set; }
	public static dynamic FromLTRB(object p0, object p1, object p2, object p3) => default;
	public static dynamic Union(object p0, object p1) => default;
	public static implicit operator global::SpreadsheetGear.IntRect(global::SpreadsheetGear.Advanced.GUIComponent value) => default;
	public static implicit operator global::SpreadsheetGear.IntRect(global::SpreadsheetGear.ViewRect value) => default;
	public virtual dynamic Bottom { get; set; }
	public virtual dynamic BottomEdge { get; set; }
	public virtual dynamic Contains(object p0, object p1) => default;
	public virtual dynamic Height { get; set; }
	public virtual dynamic IsEmpty { get; set; }
	public virtual dynamic Left { get; set; }
	public virtual dynamic Offset(object p0, object p1) => default;
	public virtual dynamic Right { get; set; }
	public virtual dynamic RightEdge { get; set; }
	public virtual dynamic SetBottom(object p0) => default;
	public virtual dynamic SetRight(object p0) => default;
	public virtual dynamic Top { get; set; }
	public virtual dynamic Width { get; set; }
	public virtual dynamic X { get; set; }
	public virtual dynamic Y { get; set; }
}
public class IntSize
{
	public IntSize() { }
	public IntSize(object p0, object p1) { }
	public static implicit operator global::鏈(global::SpreadsheetGear.IntSize value) => default;
	public virtual dynamic Height { get; set; }
	public virtual dynamic Width { get; set; }
}
public class Interior
{
	public Interior() { }
	public virtual dynamic GetUColors() => default;
}
public class InteriorHelper
{
	public InteriorHelper() { }
	public static dynamic GetColor(object p0) => default;
	public static dynamic GetPatternColor(object p0) => default;
}
public class InternalWorkbookSet
{
	public InternalWorkbookSet() { }
}
public class InvalidateGUIFlags
{
	public InvalidateGUIFlags() { }
	public static implicit operator global::SpreadsheetGear.InvalidateGUIFlags(global::SpreadsheetGear.Advanced.ReentrantFlags value) => default;
	public static implicit operator global::SpreadsheetGear.InvalidateGUIFlags(global::SpreadsheetGear.Commands.InvalidateFlags value) => default;
	public static implicit operator global::SpreadsheetGear.InvalidateGUIFlags(global::SpreadsheetGear.InvalidateOptions value) => default;
}
public class KeyArgs
{
	public KeyArgs() { }
	public KeyArgs(object p0, object p1, object p2, object p3, object p4, object p5) { }
	public virtual dynamic Control { get; set; }
	public virtual dynamic Handled { get; set; }
	public virtual dynamic Key { get; set; }
	public virtual dynamic Shift { get; set; }
	public virtual dynamic SuppressKeyPress { get; set; }
}
public class KeyInfo
{
	public KeyInfo() { }
}
public class KeyInput
{
	public KeyInput() { }
}
public class KeyPressArgs
{
	public KeyPressArgs() { }
}
public class LayoutDetail
{
	public LayoutDetail() { }
	public virtual dynamic IsLayoutActive() => default;
	public virtual dynamic Layout(object p0) => default;
}
public class LayoutState
{
	public LayoutState() { }
	public virtual dynamic ColumnsDirty { get; set; }
	public virtual dynamic RowsDirty { get; set; }
}
public class LayoutTab
{
	public LayoutTab() { }
	public virtual dynamic ActivateAsync(object p0, object p1) => default;
	public virtual dynamic EndsAbovePane(object p0) => default;
	public virtual dynamic EndsLeftOfPane(object p0) => default;
	public virtual dynamic IsHidden(object p0) => default;
	public virtual dynamic Workbook { get; set; }
}
public class MathHelper
{
	public MathHelper() { }
	public static dynamic Clamp(object p0, object p1, object p2) => default;
}
public class MathUtil
{
	public MathUtil() { }
	public static dynamic Clamp(object p0, object p1, object p2) => default;
	public static dynamic Round(object p0) => default;
	public static dynamic ToPngStream(object p0) => default;
	public static dynamic ToSingle(object p0) => default;
}
public class MenuItem
{
	public MenuItem() { }
	public virtual dynamic AddSubItems(object p0) => default;
	public virtual dynamic Enabled { get; set; }
	public virtual dynamic Name { get; set; }
	public virtual dynamic Tag { get; set; }
	public virtual dynamic Text { get; set; }
	public virtual dynamic Visible { get; set; }
}
public class MenuMode
{
	public MenuMode() { }
	public virtual dynamic Modeless { get; set; }
}
public class MouseArgs
{
	public MouseArgs() { }
	public virtual dynamic GetClickKind() => default;
}
public class MouseDownInfo
{
	public MouseDownInfo() { }
	public virtual dynamic Handled { get; set; }
}
public class MouseHandler
{
	public MouseHandler() { }
	public static dynamic Unhandled { get; set; }
}
public class MouseInput
{
	public MouseInput() { }
}
public class MouseMoveInput
{
	public MouseMoveInput() { }
}
public class NeedsViewport
{
	public NeedsViewport() { }
}
public class Padding
{
	public Padding() { }
	public virtual dynamic Bottom { get; set; }
	public virtual dynamic Left { get; set; }
	public virtual dynamic Right { get; set; }
	public virtual dynamic Top { get; set; }
}
public class PaintContext
{
	public PaintContext() { }
	public virtual dynamic DisplaySettings { get; set; }
	public virtual dynamic GetSheetScale(object p0) => default;
	public virtual dynamic GetTextFont(object p0, object p1) => default;
}
public class PaneCells
{
	public PaneCells() { }
}
public class PaneGrid
{
	public PaneGrid() { }
	public PaneGrid(object p0) { }
	public virtual dynamic Arrange(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic Drawings { get; set; }
	public virtual dynamic HeaderHitTester { get; set; }
	public virtual dynamic Layout { get; set; }
	public virtual dynamic Metrics { get; set; }
	public virtual dynamic OffsetX { get; set; }
	public virtual dynamic OffsetY { get; set; }
	public virtual dynamic Prepare(object p0) => default;
	public virtual dynamic Release(object p0) => default;
	public virtual dynamic RenderAsync(object p0, object p1) => default;
	public virtual dynamic Reset() => default;
	public virtual dynamic State { get; set; }
	public virtual dynamic ToGlobalX(object p0) => default;
	public virtual dynamic ToGlobalY(object p0) => default;
	public virtual dynamic ToLocalX(object p0) => default;
	public virtual dynamic ToLocalY(object p0) => default;
	public virtual dynamic UpdateAsync(object p0, object p1) => default;
	public virtual dynamic ViewportHeight { get; set; }
	public virtual dynamic ViewportWidth { get; set; }
}
public class PaneInfo
{
	public PaneInfo() { }
	public virtual dynamic Cells { get; set; }
	public virtual dynamic Layout { get; set; }
	public virtual dynamic Region { get; set; }
	public virtual dynamic Transform { get; set; }
	public virtual dynamic Window { get; set; }
}
public class PaneLayout
{
	public PaneLayout() { }
	public virtual dynamic Contains(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic LeftEdge { get; set; }
	public virtual dynamic TopEdge { get; set; }
public enum Region { Visible }
}
public class PaneMetrics
{
	public PaneMetrics() { }
	public static dynamic FindVisibleColumnBackward(object p0, object p1, object p2, object p3, out int p4, out int p5) { p4 = default; p5 = default; return default; }
	public static dynamic FindVisibleColumnForward(object p0, object p1, object p2, object p3, out int p4, out int p5) { p4 = default; p5 = default; return default; }
	public static dynamic FindVisibleRowBackward(object p0, object p1, object p2, object p3, out int p4, out int p5) { p4 = default; p5 = default; return default; }
	public static dynamic FindVisibleRowForward(object p0, object p1, object p2, object p3, out int p4, out int p5) { p4 = default; p5 = default; return default; }
	public static dynamic OutlineLevelSize(object p0) => default;
	public static dynamic OutlinePadding(object p0) => default;
}
public class PaneOverlay
{
	public PaneOverlay() { }
	public PaneOverlay(object p0) { }
	public virtual dynamic DrawSelection(object p0) => default;
	public virtual dynamic Prepare(object p0) => default;
	public virtual dynamic RenderAsync(object p0, object p1) => default;
	public virtual dynamic Selection { get; set; }
	public virtual dynamic Shapes { get; set; }
}
public class PaneReference
{
	public PaneReference() { }
}
public class PaneRegion
{
	public PaneRegion() { }
}
public class PaneRenderer
{
	public PaneRenderer() { }
}
public class PaneTransform
{
	public PaneTransform() { }
}
public class PaneView
{
	public PaneView() { }
	public virtual dynamic GetBounds(object p0, object p1) => default;
	public virtual dynamic HitTester { get; set; }
	public virtual dynamic Layout { get; set; }
	public virtual dynamic Options { get; set; }
	public virtual dynamic Window { get; set; }
}
public class PasswordEventArgs
{
	public PasswordEventArgs() { }
	public virtual dynamic Cancel { get; set; }
	public virtual dynamic GetPassword() => default;
}
public class PasswordValidator
{
	public PasswordValidator() { }
	public PasswordValidator(global::System.Func<global::SpreadsheetGear.UIContext, object, global::SpreadsheetGear.PasswordEventArgs, global::System.Threading.Tasks.Task> p0) { }
}
public class PixelPoint
{
	public PixelPoint() { }
	public PixelPoint(object p0, object p1) { }
	public static dynamic Empty { get; set; }
	public virtual dynamic X { get; set; }
	public virtual dynamic Y { get; set; }
}
public class PurchaseLink
{
	public PurchaseLink() { }
	public static dynamic Open() => default;
}
public class RangeAddress
{
	public RangeAddress() { }
	public RangeAddress(object p0, object p1) { }
	public RangeAddress(object p0, object p1, object p2, object p3) { }
	public virtual dynamic Column { get; set; }
	public virtual dynamic LastColumn { get; set; }
	public virtual dynamic LastRow { get; set; }
	public virtual dynamic Row { get; set; }
}
public class RangeConverter
{
	public RangeConverter() { }
	public static dynamic ToAddress(object p0) => default;
	public static dynamic ToRange(object p0, object p1) => default;
}
public partial class RangeHelper
{
	public RangeHelper() { }
	public static dynamic AddAreas(object p0, object p1) => default;
	public static dynamic AddressText(object p0, object p1) => default;
	public static dynamic AddressText(object p0, object p1, object p2, object p3) => default;
	public static dynamic ExpandToMergedCells(object p0, object p1) => default;
	public static dynamic GetCell(object p0, object p1) => default;
	public static dynamic GetEditText(object p0, object p1) => default;
	public static dynamic GetFont(object p0) => default;
	public static dynamic GetRange(object p0, object p1) => default;
	public static dynamic GetRangeFromAreas(object p0, object p1) => default;
	public static dynamic GetValue(object p0) => default;
	public static dynamic IsNameOfSheet(object p0, object p1) => default;
	public static dynamic IsSheetScopedName(object p0) => default;
	public static dynamic NameText(object p0) => default;
	public static dynamic ReferenceText(object p0) => default;
	public static dynamic ToArea(object p0) => default;
	public static dynamic ToCellRect(object p0) => default;
}
public class RangeProps
{
	public RangeProps() { }
	public RangeProps(object p0) { }
	public RangeProps(object p0, object p1, object p2, object p3) { }
}
public class RangeUtil
{
	public RangeUtil() { }
	public static dynamic CheckSingleRange(object p0) => default;
}
public class RectF
{
	public RectF() { }
}
public partial class RenderContext
{
	public RenderContext() { }
	public virtual dynamic GetBrush(object p0) => default;
	public virtual dynamic PopSurface(object p0) => default;
	public virtual dynamic PushSurface(object p0) => default;
	public virtual dynamic SetTransform(object p0) => default;
	public virtual dynamic Translate(object p0, object p1) => default;
}
public partial class RenderRequest
{
	public RenderRequest() { }
	public virtual dynamic Context { get; set; }
	public virtual dynamic Layer { get; set; }
}
public class Resolver
{
	public Resolver() { }
	public static dynamic OnKeyReleasedAsync(object p0) => default;
}
public class RichFont
{
	public RichFont() { }
}
public class RichFontImpl : global::SpreadsheetGear.RichFont
{
	public RichFontImpl() { }
	public virtual dynamic FontFamily { get; set; }
	public virtual dynamic FontSize { get; set; }
	public virtual dynamic FontStyle { get; set; }
	public virtual dynamic FontWeight { get; set; }
	public virtual dynamic TextDecorations { get; set; }
}
public class RichText
{
	public RichText() { }
public class Runs
{
	public Runs() { }
}
}
public class SaveAsRequest
{
	public SaveAsRequest() { }
	public virtual dynamic SetClosing(object p0) => default;
	public virtual dynamic SetWorkbook(object p0) => default;
}
public class SaveInfo
{
	public SaveInfo() { }
}
public class ScaleInfo
{
	public ScaleInfo() { }
public class ForControl
{
	public ForControl() { }
}
}
public class ScrollArgs
{
	public ScrollArgs() { }
}
public class ScrollBarInfo
{
	public ScrollBarInfo() { }
	public virtual dynamic GetVisible() => default;
	public virtual dynamic Height { get; set; }
	public virtual dynamic LargeChange { get; set; }
	public virtual dynamic Left { get; set; }
	public virtual dynamic Maximum { get; set; }
	public virtual dynamic Minimum { get; set; }
	public virtual dynamic SetMinMaxSmallChangeLargeChangeValue(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public virtual dynamic SetVisibleBoundsValue(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic SmallChange { get; set; }
	public virtual dynamic Top { get; set; }
	public virtual dynamic Value { get; set; }
	public virtual dynamic ViewportSize { get; set; }
	public virtual dynamic Visible { get; set; }
	public virtual dynamic Width { get; set; }
}
public class ScrollHandler
{
	public ScrollHandler() { }
}
public class Scroller
{
	public Scroller() { }
	public static dynamic Animated { get; set; }
	public static dynamic ScrollAsync(object p0, object p1, object p2, object p3, object p4) => default;
}
public class Selection
{
	public Selection() { }
	public static dynamic IsColumnSelected(object p0) => default;
	public static dynamic IsRowSelected(object p0) => default;
}
public class SelectionHelper
{
	public SelectionHelper() { }
	public SelectionHelper(object p0) { }
	public static dynamic IsEntireColumn(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic IsEntireRow(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic IsEntireSheet(object p0, object p1, object p2) => default;
}
public class SelectionInfo
{
	public SelectionInfo() { }
	public virtual dynamic GetOwner() => default;
	public virtual dynamic GetShapes() => default;
	public virtual dynamic IsShapeSelection() => default;
}
public class SelectionMode
{
	public SelectionMode() { }
}
public class SelectionOverlay
{
	public SelectionOverlay() { }
}
public class SelectionState
{
	public SelectionState() { }
	public virtual dynamic ActiveAreaIndex() => default;
	public virtual dynamic ActiveCell() => default;
	public virtual dynamic AddArea(object p0) => default;
	public virtual dynamic AreaCount() => default;
	public virtual dynamic Areas() => default;
	public virtual dynamic Blocks() => default;
	public virtual dynamic ExtendActiveArea(object p0) => default;
	public virtual dynamic LoadFrom(object p0) => default;
	public virtual dynamic Matches(object p0) => default;
	public virtual dynamic PaneIndex() => default;
	public virtual dynamic Reset() => default;
	public virtual dynamic SetActiveArea(object p0) => default;
	public virtual dynamic SetActiveAreaIndex(object p0) => default;
	public virtual dynamic SetActiveCell(object p0) => default;
	public virtual dynamic SetPaneIndex(object p0) => default;
	public virtual dynamic SetSheetIndex(object p0) => default;
	public virtual dynamic SetSingleArea(object p0) => default;
	public virtual dynamic SheetIndex() => default;
}
public class ShapeAdorner
{
	public ShapeAdorner() { }
}
public class ShapeContainer
{
	public ShapeContainer() { }
	public virtual dynamic Shapes { get; set; }
}
public class ShapeElement
{
	public ShapeElement() { }
public class Layer
{
	public Layer() { }
	public virtual dynamic Annotations { get; set; }
	public virtual dynamic Find(object p0) => default;
	public virtual dynamic FindById(object p0) => default;
	public virtual dynamic GetBounds(object p0) => default;
	public virtual dynamic IsSelectable(object p0) => default;
	public virtual dynamic Prepare(object p0) => default;
	public virtual dynamic RenderAsync(object p0, object p1) => default;
	public virtual dynamic UpdateAsync(object p0, object p1) => default;
}
}
public class ShapeHandler
{
	public ShapeHandler() { }
	public virtual dynamic GetShapeObject(object p0) => default;
}
public class ShapeHelper
{
	public ShapeHelper() { }
	public static dynamic CanHoldText(object p0) => default;
	public static dynamic CanMove(object p0) => default;
	public static dynamic GetFormControlKind(object p0) => default;
	public static dynamic GetKind(object p0) => default;
	public static dynamic IsFlippable(object p0) => default;
	public static dynamic IsFormControl(object p0) => default;
	public static dynamic IsReadOnly(object p0) => default;
}
public class ShapeModel
{
	public ShapeModel() { }
	public static dynamic ShapeKind { get; set; }
public class ShapeImpl
{
	public ShapeImpl() { }
	public virtual dynamic Kind() => default;
}
}
public class ShapeSelection
{
	public ShapeSelection() { }
	public virtual dynamic BeginTextEdit() => default;
	public virtual dynamic EndTextEdit() => default;
	public virtual dynamic GetTextBounds(object p0, object p1, out global::SpreadsheetGear.Shapes.PixelRect p2, out global::SpreadsheetGear.Shapes.PixelRect p3) { p2 = default; p3 = default; return default; }
	public virtual dynamic GetTextLayoutAsync(object p0, object p1, object p2) => default;
	public virtual dynamic Parent() => default;
	public virtual dynamic Shapes() => default;
	public virtual dynamic TransformableShapeRange { get; set; }
}
public class ShapeTextEditor
{
	public ShapeTextEditor() { }
public class StartArgs
{
	public StartArgs() { }
	public StartArgs(object p0, object p1, object p2, object p3, object p4, object p5) { }
}
}
public class ShapeTextTarget
{
	public ShapeTextTarget() { }
	public virtual dynamic CanEdit() => default;
	public virtual dynamic GetOwner() => default;
	public virtual dynamic GetShapes() => default;
}
public class ShapesImpl
{
	public ShapesImpl() { }
	public virtual dynamic GetShape(object p0) => default;
}
public class SheetLimits
{
	public SheetLimits() { }
	public virtual dynamic FirstColumn { get; set; }
	public virtual dynamic FirstRow { get; set; }
	public virtual dynamic LastColumn { get; set; }
	public virtual dynamic LastRow { get; set; }
}
public class SheetPaintContext
{
	public SheetPaintContext() { }
	public virtual dynamic DisplaySettings { get; set; }
	public virtual dynamic GetFontFace(object p0) => default;
	public virtual dynamic GetScaling() => default;
	public virtual dynamic Zoom { get; set; }
}
public class SheetPanel
{
	public SheetPanel() { }
	public virtual dynamic Draw(object p0, object p1) => default;
	public virtual dynamic HasObjectsToPaint() => default;
	public virtual dynamic Layout(object p0) => default;
	public virtual dynamic OpenDrawingContext() => default;
	public virtual dynamic UnregisterListener() => default;
}
public class SheetScale
{
	public SheetScale() { }
}
public class SheetState
{
	public SheetState() { }
	public virtual dynamic CanEdit { get; set; }
}
public class SheetTab
{
	public SheetTab() { }
	public virtual dynamic Foreground { get; set; }
	public virtual dynamic HasLeftSectionElement { get; set; }
	public virtual dynamic HasRightSectionElement { get; set; }
	public virtual dynamic LeftSectionElement { get; set; }
	public virtual dynamic Measure(object p0) => default;
	public virtual dynamic RightSectionElement { get; set; }
	public virtual dynamic SetColor(object p0) => default;
	public virtual dynamic Style { get; set; }
}
public class SheetWindow
{
	public SheetWindow() { }
	public virtual dynamic GetSelection() => default;
	public virtual dynamic Tab { get; set; }
}
public class SizeCommands
{
	public SizeCommands() { }
public class ColumnWidth
{
	public ColumnWidth() { }
	public ColumnWidth(object p0, object p1, object p2) { }
	public virtual dynamic ReselectOnUndoRedo { get; set; }
}
public class RowHeight
{
	public RowHeight() { }
	public RowHeight(object p0, object p1, object p2) { }
	public virtual dynamic ReselectOnUndoRedo { get; set; }
}
}
public class State
{
	public State() { }
	internal virtual bool CanInteract { get; set; }
	internal virtual bool ContainsInput(global::SpreadsheetGear.ViewInputArgs args) => default;
	internal virtual global::SpreadsheetGear.ViewInputArgs TransformInput(global::SpreadsheetGear.ViewInputArgs args) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.State> MouseDownAsync(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.ViewInputArgs args) => default;
	public State(object p0) { }
	public virtual dynamic MouseDownAsync(object p0, object p1) => default;
}
public class StyleInfo
{
	public StyleInfo() { }
	public virtual dynamic EnsureStyleInfo() => default;
}
public class SyncRunner
{
	public SyncRunner() { }
	public static dynamic Wait(object p0, object p1) => default;
}
public class SyncUIContext : global::SpreadsheetGear.UIContext
{
	public SyncUIContext() { }
	public SyncUIContext(object p0) { }
	public virtual dynamic Enter(object p0) => default;
	public virtual dynamic Exit(object p0) => default;
}
public class Synchronization
{
	public Synchronization() { }
	public static dynamic ContinueOnUI(object p0, object p1) => default;
	public static dynamic ContinueOnUIWithResult(object p0, object p1) => default;
}
public class T
{
	public T() { }
public class UIJob
{
	public UIJob() { }
	public static implicit operator global::SpreadsheetGear.T.UIJob(global::SpreadsheetGear._UIJob value) => default;
	public virtual dynamic AwaitAsync(object p0) => default;
}
}
public class TabBar
{
	public TabBar() { }
	public virtual dynamic Draw(object p0) => default;
	public virtual dynamic SetVisibleBounds(object p0, object p1) => default;
	public virtual dynamic UnregisterListener() => default;
}
public class TabsInternal
{
	public TabsInternal() { }
}
public class TaskCache
{
	public TaskCache() { }
	public static dynamic Completed { get; set; }
}
public partial class TaskHelper
{
	public TaskHelper() { }
	public static dynamic Completed { get; set; }
	public static dynamic CompletedTask { get; set; }
	public static dynamic FireAndForget(object p0, object p1) => default;
	public static dynamic Forget(object p0, object p1) => default;
	public static dynamic FromResult(object p0) => default;
	public static dynamic FromResult<T0>(object p0) => default;
	public static dynamic GetMessage(object p0) => default;
	public static dynamic Observe(object p0, object p1) => default;
	public static dynamic Observe<T0>(object p0, object p1) => default;
	public static dynamic RunDetached(object p0, object p1) => default;
	public static dynamic RunInBackground(object p0) => default;
	public static dynamic Track(object p0, object p1) => default;
	public static dynamic Track<T0>(object p0) => default;
	public static dynamic Track<T0>(object p0, object p1) => default;
	public static dynamic WithContext(object p0, object p1) => default;
	public static dynamic WithContext<T0>(object p0, object p1) => default;
	public static dynamic Wrap(object p0, object p1) => default;
}
public class TaskRunner
{
	public TaskRunner() { }
	public static dynamic Wait(object p0, object p1) => default;
	public static dynamic WaitResult<T0>(object p0) => default;
}
public class TaskTracker
{
	public TaskTracker() { }
	public static dynamic Completed(object p0) => default;
	public static dynamic FromResult(object p0) => default;
	public static dynamic Track(object p0, object p1) => default;
	public static dynamic TrackResult(object p0, object p1) => default;
}
public class TaskUtil
{
	public TaskUtil() { }
	public static dynamic ConvertToSync<T0>(object p0, object p1) => default;
	public static dynamic ResumeOn(object p0, object p1) => default;
}
public class TextCompositionArgs
{
	public TextCompositionArgs() { }
}
public class TextFont
{
	public TextFont() { }
public class Face
{
	public Face() { }
}
}
public class TextInputInfo
{
	public TextInputInfo() { }
}
public class TextLayout
{
	public TextLayout() { }
	public virtual dynamic CopyFrom(object p0) => default;
	public virtual dynamic FirstColumn { get; set; }
	public virtual dynamic FirstLine { get; set; }
	public virtual dynamic GetSpan(object p0, object p1) => default;
	public virtual dynamic HitTest(object p0, object p1, object p2) => default;
	public virtual dynamic LastColumn { get; set; }
	public virtual dynamic LastLine { get; set; }
	public virtual dynamic SetCaretIndex(object p0) => default;
public enum HitTestMode { Character }
}
public class TextState : global::SpreadsheetGear.EditorState
{
	public TextState() { }
	public virtual dynamic Runs { get; set; }
	public virtual dynamic WordWrap { get; set; }
}
public class TextUtility
{
	public TextUtility() { }
	public static dynamic Normalize(object p0, object p1) => default;
}
public class ToolWindow
{
	public ToolWindow() { }
	public virtual dynamic AttachAsync(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic Close(object p0) => default;
	public virtual dynamic CloseAsync(object p0) => default;
	public virtual dynamic IsDisposed() => default;
	public virtual dynamic IsVisible() => default;
	public virtual dynamic OnStateChange(object p0, object p1) => default;
}
public class ToolWindowService
{
	public ToolWindowService() { }
	public virtual dynamic ShowAbout(object p0) => default;
	public virtual dynamic ShowDesigner(object p0, object p1) => default;
}
public class TrackHit
{
	public TrackHit() { }
	public virtual dynamic Index { get; set; }
	public virtual dynamic Size { get; set; }
}
public class Transformer
{
	public Transformer() { }
	public virtual dynamic Identity(object p0, object p1) => default;
	public virtual dynamic Multiply(object p0) => default;
	public virtual dynamic Scale(object p0) => default;
	public virtual dynamic ToTransform() => default;
	public virtual dynamic Translate(object p0, object p1) => default;
}
public class UColors
{
	public UColors() { }
}
public class UIContext
{
	public UIContext() { }
	public static implicit operator global::SpreadsheetGear._UIJob(global::SpreadsheetGear.UIContext value) => default;
	public virtual dynamic EnterAsync(object p0) => default;
	public virtual dynamic ExitAsync() => default;
public enum LockKind { Exclusive }
public enum Mode { Locked }
public enum Operation { General, ProcessEvents, SaveWorkbook, MenuCommand }
public enum Priority { Input }
}
public class UIControl : global::SpreadsheetGear.DesignerForm
{
	public UIControl() { }
	public virtual dynamic BeginInvoke(object p0, object p1) => default;
	public virtual dynamic CanInvoke() => default;
	public virtual dynamic InvokeRequired { get; set; }
}
public class UIEvent : global::SpreadsheetGear._WorkbookChangedEventArgs
{
	public UIEvent() { }
	public virtual dynamic GetKind() => default;
	public virtual dynamic GetRange() => default;
	public virtual dynamic GetRangeChange() => default;
	public virtual dynamic GetSheetChange() => default;
	public virtual dynamic GetWorkbookChange() => default;
	public virtual dynamic IsUrgent() => default;
	public virtual dynamic Set(object p0) => default;
	public virtual dynamic Set(object p0, object p1) => default;
	public virtual dynamic SetTarget(object p0) => default;
}
public class UIEventDispatcher : global::SpreadsheetGear.IUIEventDispatcher
{
	public UIEventDispatcher() { }
	public UIEventDispatcher(object p0) { }
	public virtual dynamic OnStateChangeAsync(object p0, object p1, object p2) => default;
}
public class UIIntegration : global::SpreadsheetGear.Shapes.犴
{
	public UIIntegration() { }
	public virtual dynamic FindFormulaBar(object p0) => default;
}
public class UIJob : global::SpreadsheetGear.UIJobBase, global::SpreadsheetGear.IUIJob
{
	public UIJob() { }
	public static global::SpreadsheetGear.UIJobBase.UIJobType Layout { get; set; }
	public static global::SpreadsheetGear.UIJobBase.UIJobType Measure { get; set; }
	public static implicit operator global::SpreadsheetGear.Shapes.ControlUIJob(global::SpreadsheetGear.UIJob value) => default;
	public static implicit operator global::SpreadsheetGear.T.UIJob(global::SpreadsheetGear.UIJob value) => default;
	public static implicit operator global::SpreadsheetGear.Windows.Controls.Threading.UIJob(global::SpreadsheetGear.UIJob value) => default;
	public virtual dynamic CheckLayoutActive(object p0) => default;
	public virtual dynamic Dependency { get; set; }
	public virtual dynamic GetLock(object p0) => default;
	public virtual dynamic ReleaseHandOverAsync() => default;
	public virtual dynamic ReleaseLock(object p0) => default;
	public virtual dynamic ReserveAndCheckAcquireLock(object p0) => default;
	public virtual dynamic UILocked { get; set; }
	public virtual dynamic UpdateUIJobDependency(object p0) => default;
	public virtual dynamic WaitAsync(object p0) => default;
	public virtual dynamic WithLock(object p0, object p1) => default;
	public virtual global::SpreadsheetGear.UIJobBase.UIJobType Execute { get; set; }
public enum BeginBlockLockType { ArrangeOverride, ContextMenuOpening, GotKeyboardFocus, KeyDown, KeyUp, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp, TextInput, MouseWheel, Scroll }
public enum Kind { KeyDown, MouseDown, TextInput }
public enum LOCK { WORKBOOK_LOCK, NO_WORKBOOK_LOCK }
public enum Priority { Focus, KeyDown, KeyPress, MouseDown, TextChanged, Navigate }
public enum Type { Default }
public enum USAGE { DEFAULT_LOCK, UI_COMMAND, ACTIVE_WORKBOOKSET_SET, WORKBOOKVIEW_TO_UIMANAGER_CONTROLS, UIMANAGER_TO_CONTROLS }
}
public class UIJobBase : global::SpreadsheetGear.Shapes.熩, global::SpreadsheetGear.IUIJob
{
	public UIJobBase() { }
	public virtual dynamic CheckLayoutActive(object p0) => default;
public class FireStateChangedMode
{
	public FireStateChangedMode() { }
	public static dynamic FireStateChanged { get; set; }
	public static dynamic NoFiring { get; set; }
	public static implicit operator global::SpreadsheetGear.UIJobBase.FireStateChangedMode(global::SpreadsheetGear.Drawing.Text.UIJobException value) => default;
	public static implicit operator global::SpreadsheetGear.UIJobBase.FireStateChangedMode(global::SpreadsheetGear.UIJob.LOCK value) => default;
}
public class UIJobType
{
	public UIJobType() { }
	public static global::SpreadsheetGear.UIJobBase.UIJobType Sync { get; set; }
	public static implicit operator global::SpreadsheetGear.UIJobBase.UIJobType(global::SpreadsheetGear.Drawing.Renderer.UIJobAccess value) => default;
	public static implicit operator global::SpreadsheetGear.UIJobBase.UIJobType(global::SpreadsheetGear.IUIJob.LockImportance value) => default;
	public static implicit operator global::SpreadsheetGear.UIJobBase.UIJobType(global::SpreadsheetGear.UIJob.BeginBlockLockType value) => default;
	public static implicit operator global::SpreadsheetGear.UIJobBase.UIJobType(global::SpreadsheetGear.UIJob.USAGE value) => default;
}
}
public class UIJobRunner
{
	public UIJobRunner() { }
	public static dynamic Run(object p0, object p1) => default;
}
public class UIJobTasks
{
	public UIJobTasks() { }
	public static dynamic CompletedTask { get; set; }
	public static dynamic RunAsync(object p0, object p1) => default;
	public static dynamic Track(object p0, object p1) => default;
	public static dynamic TrackResult<T0>(object p0, object p1) => default;
	public static dynamic Wrap(object p0, object p1) => default;
}
public class UILock
{
	public UILock() { }
	public static dynamic Acquire(object p0) => default;
}
public class UIManagerEventArgs
{
	public UIManagerEventArgs() { }
	public virtual dynamic EventType { get; set; }
}
public class UITask
{
	public UITask() { }
	public static dynamic Completed { get; set; }
	public static dynamic Forget(object p0, object p1) => default;
	public static dynamic Guard(object p0) => default;
	public static dynamic Guard(object p0, object p1) => default;
	public static dynamic GuardJob(object p0, object p1) => default;
}
public class UIThreadOnlyAttribute : global::System.Attribute
{
	public UIThreadOnlyAttribute() { }
}
public partial class UiContext
{
	public UiContext() { }
	public virtual dynamic EnterAsync(object p0) => default;
	public virtual dynamic ExitAsync() => default;
public enum InputKind { PrimaryDown, SecondaryDown }
public enum LockKind { Exclusive }
public enum LockMode { Write }
public class Phase
{
	public Phase() { }
}
}
public class UiQueue
{
	public UiQueue() { }
	public static global::SpreadsheetGear.UiQueue For(object p0) => default;
	public virtual dynamic Post(global::System.Func<dynamic> p0) => default;
}
public partial class UiTask
{
	public UiTask() { }
	public static dynamic Completed { get; set; }
	public static dynamic Track(object p0, object p1) => default;
	public static dynamic Track<T0>(object p0, object p1) => default;
	public static dynamic Wrap(object p0, object p1) => default;
	public static dynamic Wrap<T0>(object p0, object p1) => default;
}
public class Validation
{
	public Validation() { }
	public static dynamic RequireNonNull(object p0, object p1) => default;
}
public enum ValidationOperator { Between, NotBetween, Equal, NotEqual, Greater, Less, GreaterEqual, LessEqual, GreaterThan = Greater, LessThan = Less, GreaterThanOrEqual = GreaterEqual, LessThanOrEqual = LessEqual }
public enum ValidationType { AnyValue, WholeNumber, Decimal, List, Date, Time, TextLength, Custom, Integer = WholeNumber }
public class Validator
{
	public Validator() { }
	public virtual dynamic CanClear { get; set; }
	public virtual dynamic CanCopy { get; set; }
	public virtual dynamic CanCut { get; set; }
	public virtual dynamic CanFindReplace { get; set; }
	public virtual dynamic CanPasteAsync() => default;
	public virtual dynamic CanPasteSpecialAsync() => default;
	public virtual dynamic IsChartSelection { get; set; }
	public virtual dynamic IsShapeSelection { get; set; }
	public virtual dynamic Range { get; set; }
	public virtual dynamic Workbook { get; set; }
	public virtual dynamic Worksheet { get; set; }
}
public class ValidatorState
{
	public ValidatorState() { }
	public virtual dynamic ActiveCell { get; set; }
	public virtual dynamic ActiveComment { get; set; }
	public virtual dynamic ActiveView { get; set; }
	public virtual dynamic ActiveWorksheet { get; set; }
	public virtual dynamic CanDeleteCells { get; set; }
	public virtual dynamic CanDeleteColumns { get; set; }
	public virtual dynamic CanDeleteRows { get; set; }
	public virtual dynamic CanGroupShapes { get; set; }
	public virtual dynamic CanInsertCells { get; set; }
	public virtual dynamic CanInsertColumns { get; set; }
	public virtual dynamic CanInsertRows { get; set; }
	public virtual dynamic CanMoveBackward { get; set; }
	public virtual dynamic CanMoveForward { get; set; }
	public virtual dynamic HasClipboardData { get; set; }
	public virtual dynamic HasComment { get; set; }
	public virtual dynamic HasFormattableSelection { get; set; }
	public virtual dynamic HasHyperlink { get; set; }
	public virtual dynamic HasShapes { get; set; }
	public virtual dynamic IsCellEditing { get; set; }
	public virtual dynamic IsChartSelected { get; set; }
	public virtual dynamic IsChartSheet { get; set; }
	public virtual dynamic IsCommandReady { get; set; }
	public virtual dynamic IsEditing { get; set; }
	public virtual dynamic IsEntireColumnSelected { get; set; }
	public virtual dynamic IsEntireRowSelected { get; set; }
	public virtual dynamic IsGroupSelected { get; set; }
	public virtual dynamic IsRangeSelected { get; set; }
	public virtual dynamic IsRowOriented { get; set; }
	public virtual dynamic IsShapeSelected { get; set; }
	public virtual dynamic IsShapeTextEditing { get; set; }
	public virtual dynamic IsSheetProtected { get; set; }
	public virtual dynamic IsSingleShapeSelected { get; set; }
	public virtual dynamic IsWorksheetActive { get; set; }
	public virtual dynamic RangeSelection { get; set; }
	public virtual dynamic SelectedChart { get; set; }
	public virtual dynamic SelectedShapes { get; set; }
	public virtual dynamic WorksheetWindowInfo { get; set; }
}
public partial class ValueList<T0>
{
	public ValueList() { }
	public virtual dynamic Add(object p0) => default;
	public virtual dynamic Count { get; set; }
	public virtual dynamic Items { get; set; }
}
public class View
{
	public View() { }
	public static dynamic AllowEditCommands { get; set; }
	public static dynamic AllowRangeExplorer { get; set; }
	public static dynamic Notifications { get; set; }
}
public class ViewArea
{
	public ViewArea() { }
	public virtual dynamic BottomRightColumn { get; set; }
	public virtual dynamic BottomRightRow { get; set; }
	public virtual dynamic BottomRow { get; set; }
	public virtual dynamic Bounds { get; set; }
	public virtual dynamic EndColumn { get; set; }
	public virtual dynamic EndRow { get; set; }
	public virtual dynamic FirstFullColumn { get; set; }
	public virtual dynamic FirstFullRow { get; set; }
	public virtual dynamic LastFullColumn { get; set; }
	public virtual dynamic LastFullRow { get; set; }
	public virtual dynamic LeftColumn { get; set; }
	public virtual dynamic RightColumn { get; set; }
	public virtual dynamic TopLeftColumn { get; set; }
	public virtual dynamic TopLeftRow { get; set; }
	public virtual dynamic TopRow { get; set; }
}
public class ViewHost
{
	public ViewHost() { }
}
public class ViewInputArgs
{
	public ViewInputArgs() { }
	public virtual dynamic ClickCount { get; set; }
	public virtual dynamic Handled { get; set; }
	public virtual dynamic X { get; set; }
	public virtual dynamic Y { get; set; }
}
public class ViewNotifier
{
	public ViewNotifier() { }
}
public class ViewOptions
{
	public ViewOptions() { }
	public virtual dynamic AllowEditCommands { get; set; }
	public virtual dynamic EditMode { get; set; }
}
public class ViewPane
{
	public ViewPane() { }
	public virtual dynamic Arrange(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public virtual dynamic CanScrollHorizontally() => default;
	public virtual dynamic CanScrollVertically() => default;
	public virtual dynamic Cells() => default;
	public virtual dynamic ExpandHitCell(object p0, ref global::SpreadsheetGear.CellRect p1, object p2, object p3) => default;
	public virtual dynamic FirstScrollableColumn { get; set; }
	public virtual dynamic FirstScrollableRow { get; set; }
	public virtual dynamic GridColumn() => default;
	public virtual dynamic GridRow() => default;
	public virtual dynamic Headers() => default;
	public virtual dynamic HitTestHeaders(object p0, object p1, object p2, out bool p3, out bool p4, out bool p5) { p3 = default; p4 = default; p5 = default; return default; }
	public virtual dynamic HitTestOutlines(object p0, object p1, out bool p2, out bool p3, out bool p4, out bool p5, out bool p6) { p2 = default; p3 = default; p4 = default; p5 = default; p6 = default; return default; }
	public virtual dynamic Index() => default;
	public virtual dynamic LayerState() => default;
	public virtual dynamic Layout() => default;
	public virtual dynamic Metrics { get; set; }
	public virtual dynamic Outlines() => default;
	public virtual dynamic Shapes() => default;
	public virtual dynamic UpdateLayout() => default;
	public virtual dynamic Viewport() => default;
	public virtual dynamic VisibleArea { get; set; }
	public virtual dynamic VisibleColumnCount() => default;
	public virtual dynamic VisibleRowCount() => default;
public class Builder
{
	public Builder() { }
	public virtual dynamic Build(object p0, object p1) => default;
	public virtual dynamic Build(object p0, object p1, object p2, object p3) => default;
}
public class Collection
{
	public Collection() { }
	public Collection(object p0) { }
	public virtual dynamic AddUIElement(object p0) => default;
	public virtual dynamic ApplyChangeAsync(object p0, object p1, object p2) => default;
	public virtual dynamic Count { get; set; }
	public virtual dynamic FindAt(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic FindForCell(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic FindShapeLayerAsync(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic Get(object p0) => default;
	public virtual dynamic GetLayer(object p0) => default;
	public virtual dynamic ResetLayout() => default;
	public virtual dynamic SetCount(object p0) => default;
	public virtual dynamic this[params object[] index] { get => default; set { } }
}
public class Region
{
	public Region() { }
}
}
public class ViewState
{
	public ViewState() { }
}
public class ViewTheme
{
	public ViewTheme() { }
}
public class WindowController
{
	public WindowController() { }
	public virtual dynamic FindBinding(object p0, object p1) => default;
}
public class WindowInfoChange
{
	public WindowInfoChange() { }
}
public class WorkbookLock
{
	public WorkbookLock() { }
}
public class WorkbookSetBase
{
	public WorkbookSetBase() { }
}
public class WorkbookSetChange
{
	public WorkbookSetChange() { }
}
public class WorkbookSetEvent
{
	public WorkbookSetEvent() { }
	public virtual dynamic ActionFlags { get; set; }
	public virtual dynamic ActionTarget { get; set; }
	public virtual dynamic ChangedApplication { get; set; }
	public virtual dynamic ChangedSheet { get; set; }
	public virtual dynamic ChangedWorkbook { get; set; }
	public virtual dynamic ChangedWorkbookWindowInfo { get; set; }
	public virtual dynamic ChangedWorksheetWindowInfo { get; set; }
	public virtual dynamic Kind { get; set; }
	public virtual dynamic Range { get; set; }
	public virtual dynamic UpdateKind { get; set; }
	public virtual dynamic WorkbookAction { get; set; }
	public virtual dynamic WorkbookWindowAction { get; set; }
	public virtual dynamic WorksheetWindowAction { get; set; }
}
public class WorkbookSetImpl : global::SpreadsheetGear.IWorkbookSet
{
	public WorkbookSetImpl() { }
	global::SpreadsheetGear.IWorkbooks global::SpreadsheetGear.IWorkbookSet.Workbooks { get => default; }
	public static dynamic Initialize() => default;
	public virtual dynamic AcquireLock() => default;
	public virtual dynamic BackgroundCalculation { get; set; }
	public virtual dynamic Current { get; set; }
	public virtual dynamic DoAsync(object p0, global::System.Action p1) => default;
	public virtual dynamic DoSerializedAsync(object p0, global::System.Action p1) => default;
	public virtual dynamic ExecuteUIJobAsync(object p0, global::System.Action p1) => default;
	public virtual dynamic ExecuteUIJobAsync(object p0, global::System.Func<dynamic> p1) => default;
	public virtual dynamic GetStatusText() => default;
	public virtual dynamic GetUI() => default;
	public virtual dynamic GetWorkbooks() => default;
	public virtual dynamic InvokeAsync(object p0, global::System.Action p1) => default;
	public virtual dynamic InvokeAsync(object p0, global::System.Func<global::SpreadsheetGear.SheetVisibility> p1) => default;
	public virtual dynamic InvokeAsync(object p0, object p1) => default;
	public virtual dynamic ReleaseLock() => default;
	public virtual dynamic ReleaseLockInternal() => default;
	public virtual dynamic RewindLock(object p0) => default;
	public virtual dynamic RunLockedAsync(object p0, global::System.Action p1) => default;
	public virtual dynamic SetUI(object p0) => default;
	public virtual dynamic SynchronizeAsync(object p0, global::System.Func<dynamic> p1) => default;
	public virtual dynamic Undo(object p0) => default;
	public virtual dynamic UnwindLock() => default;
	public virtual dynamic Workbooks { get; set; }
	void global::SpreadsheetGear.IWorkbookSet.GetLock() { }
	void global::SpreadsheetGear.IWorkbookSet.ReleaseLock() { }
	public static dynamic IncUsage(object p0, object p1) => default;
	public virtual dynamic CheckLock() => default;
	public virtual dynamic IsTrial { get; set; }
	public virtual dynamic ReleaseCheckLock() => default;
}
public class WorkbookSetState2
{
	public WorkbookSetState2() { }
	public WorkbookSetState2(object p0) { }
	public virtual dynamic Load(object p0) => default;
	public virtual dynamic Save() => default;
}
public class WorkbookSetUIBase
{
	public WorkbookSetUIBase() { }
	internal virtual T0 Invoke<T0>(global::SpreadsheetGear.UIContext.Operation operation, global::System.Func<global::SpreadsheetGear.UIContext, T0> action) => default;
	internal virtual bool FlushPendingChanges() => default;
	internal virtual bool IsInvokeRequired() => default;
	internal virtual global::SpreadsheetGear.IDesignerForm GetDesignerForm() => default;
	internal virtual global::SpreadsheetGear.IUIEventDispatcher GetDispatcher() => default;
	internal virtual global::System.Threading.Tasks.Task ProcessEventsAsync(global::SpreadsheetGear.UIContext ctx, bool flush, bool force) => default;
	internal virtual global::System.Threading.Tasks.Task RaiseEventAsync(global::SpreadsheetGear.UIContext ctx, global::SpreadsheetGear.IViewControl view, global::SpreadsheetGear.UIEventKind kind) => default;
	internal virtual global::System.Threading.Tasks.Task ReportErrorAsync(global::SpreadsheetGear.UIContext ctx, global::System.Exception exception) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.MessageResult> ShowMessageAsync(global::SpreadsheetGear.UIContext ctx, string text, global::SpreadsheetGear.MessageButtons buttons) => default;
	internal virtual string GetUserName() => default;
	internal virtual void AcquireLock() { }
	internal virtual void BeginLock() { }
	internal virtual void ClearUndo() { }
	internal virtual void EndLock() { }
	internal virtual void MarkWarned() { }
	internal virtual void OnBeforeClose(global::SpreadsheetGear.IWorkbook workbook, ref bool cancel) { }
	internal virtual void OnBeforeSave(global::SpreadsheetGear.IWorkbook workbook, global::SpreadsheetGear.SaveInfo info) { }
	internal virtual void OnCalculation(global::SpreadsheetGear.CalculationInfo info) { }
	internal virtual void OnCalculationStatusChanged(bool calculating) { }
	internal virtual void OnCellChanged(global::SpreadsheetGear.IWorksheet worksheet, int row, int column, bool asValues) { }
	internal virtual void OnCellsChanged(global::SpreadsheetGear.IWorksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn, bool asValues) { }
	internal virtual void OnChartChanged(global::SpreadsheetGear.Charts.IChart chart, global::SpreadsheetGear.ChartChange change) { }
	internal virtual void OnRangeChanged(global::SpreadsheetGear.IRange range, global::SpreadsheetGear.RangeChange change) { }
	internal virtual void OnRefresh() { }
	internal virtual void OnRowsChanged(global::SpreadsheetGear.IWorksheet worksheet, int firstRow, int lastRow) { }
	internal virtual void OnShapeChanged(global::SpreadsheetGear.ShapesImpl shapes, global::SpreadsheetGear.ShapeChange change) { }
	internal virtual void OnSheetChanged(global::SpreadsheetGear.ISheet sheet, global::SpreadsheetGear.SheetChange change) { }
	internal virtual void OnUpdate(bool reset) { }
	internal virtual void OnWindowInfoChanged(global::SpreadsheetGear.IWorkbookWindowInfo windowInfo, global::SpreadsheetGear.WindowInfoChange change) { }
	internal virtual void OnWorkbookChanged(global::SpreadsheetGear.IWorkbook workbook, global::SpreadsheetGear.WorkbookChange change) { }
	internal virtual void OnWorkbookClosed(global::SpreadsheetGear.IWorkbook workbook) { }
	internal virtual void OnWorkbookOpened(global::SpreadsheetGear.IWorkbook workbook) { }
	internal virtual void OnWorkbookSaved(global::SpreadsheetGear.IWorkbook workbook) { }
	internal virtual void OnWorkbookSetChanged(global::SpreadsheetGear.WorkbookSetChange change) { }
	internal virtual void OnWorksheetWindowInfoChanged(global::SpreadsheetGear.IWorksheetWindowInfo windowInfo, global::SpreadsheetGear.WorksheetWindowInfoChange change) { }
	internal virtual void RefreshActiveView() { }
	internal virtual void ReleaseIfUnused() { }
	internal virtual void ShowError(string message) { }
	public WorkbookSetUIBase(object p0, object p1) { }
}
public class WorkbookSetUtility
{
	public WorkbookSetUtility() { }
	public static dynamic GetInternal(object p0, object p1) => default;
}
public class WorkbookUIManager
{
	public WorkbookUIManager() { }
	public static dynamic Initialize() => default;
	public virtual dynamic ActiveFormulaBar { get; set; }
	public virtual dynamic GetAddressBoxHandler() => default;
	public virtual dynamic GetDefaultWorkbookView() => default;
	public virtual dynamic GetEditManager() => default;
	public virtual dynamic GetNames(object p0) => default;
	public virtual dynamic GetValidationManager() => default;
	public virtual dynamic GotoAsync(object p0, object p1, object p2) => default;
	public virtual dynamic QueueJob(object p0, global::System.Action<dynamic> p1) => default;
	public virtual dynamic QueueJob(object p0, global::System.Func<dynamic, dynamic> p1) => default;
	public virtual dynamic QueueJob(object p0, global::System.Func<dynamic, global::System.Threading.Tasks.Task> p1) => default;
	public virtual dynamic ShowPasswordDialogAsync(object p0, object p1, global::System.Func<global::SpreadsheetGear.UIJob, object, global::SpreadsheetGear.PasswordEventArgs, global::System.Threading.Tasks.Task> p2, object p3, object p4) => default;
}
public class WorkbookUtil
{
	public WorkbookUtil() { }
	public static dynamic GetLocalName(object p0) => default;
	public static dynamic HasFileName(object p0) => default;
	public static dynamic IsLocalTo(object p0, object p1) => default;
	public static dynamic IsSheetLocal(object p0) => default;
	public static dynamic VerifyNonMultiSelect(object p0) => default;
}
public partial class WorkbookView
{
	public WorkbookView() { }
	public static bool operator !=(global::SpreadsheetGear.WorkbookView a, global::SpreadsheetGear._WorkbookView b) => default;
	public static bool operator ==(global::SpreadsheetGear.WorkbookView a, global::SpreadsheetGear._WorkbookView b) => default;
	public static dynamic IsReadOnly { get; set; }
	public virtual dynamic ActivateAsync(object p0, object p1) => default;
	public virtual dynamic ActiveLayoutView { get; set; }
	public virtual dynamic AllowEditCommands { get; set; }
	public virtual dynamic AllowWorkbookDesigner { get; set; }
	public virtual dynamic AllowWorkbookExplorer { get; set; }
	public virtual dynamic CommandExecuter { get; set; }
	public virtual dynamic CopyAsync(object p0) => default;
	public virtual dynamic CutAsync(object p0) => default;
	public virtual dynamic DesignerContext { get; set; }
	public virtual dynamic DesignerLauncher { get; set; }
	public virtual dynamic EditManager { get; set; }
	public virtual dynamic EditorPainter { get; set; }
	public virtual dynamic ElementRoot { get; set; }
	public virtual dynamic FireShapeAction(object p0, object p1, object p2) => default;
	public virtual dynamic GetLock() => default;
	public virtual dynamic HandleMouseWheel(object p0) => default;
	public virtual dynamic InvokeTryMaybeAsync(object p0, global::System.Func<dynamic, global::System.Threading.Tasks.Task<dynamic>> p1) => default;
	public virtual dynamic InvokeUIStateChangeSafe(object p0) => default;
	public virtual dynamic PasteAsync(object p0) => default;
	public virtual dynamic ReleaseLock() => default;
	public virtual dynamic SheetPanel { get; set; }
	public virtual dynamic SheetTabs { get; set; }
	public virtual dynamic UIContext { get; set; }
	public virtual dynamic ViewModel { get; set; }
	public virtual dynamic WindowTextBrush { get; set; }
	public virtual dynamic WithUIJob(object p0, global::System.Action<dynamic> p1) => default;
}
public class WorkbookViewAdapter
{
	public WorkbookViewAdapter() { }
	public virtual dynamic ActivateObjectAsync(object p0, object p1) => default;
	public virtual dynamic CommandHandler { get; set; }
	public virtual dynamic GetObjectAt(object p0) => default;
	public virtual dynamic SelectObjectAsync(object p0, object p1) => default;
	public virtual dynamic SelectObjectAsync(object p0, object p1, object p2, object p3, object p4, object p5, object p6) => default;
	public virtual dynamic TransformInput(object p0) => default;
}
public class WorkbookViewCommandHandler
{
	public WorkbookViewCommandHandler() { }
	public virtual dynamic ContainsInput(object p0) => default;
	public virtual dynamic HandleObjectInputAsync(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic TransformInput(object p0) => default;
}
public class Workbookview
{
	public Workbookview() { }
	public virtual dynamic ActiveAreaIndex { get; set; }
	public virtual dynamic ActiveCell { get; set; }
	public virtual dynamic ActiveCellAddress { get; set; }
	public virtual dynamic ActivePane { get; set; }
	public virtual dynamic ActiveWorksheet { get; set; }
	public virtual dynamic CompleteSelectionAsync(object p0, object p1) => default;
	public virtual dynamic FirstVisibleColumnFrom(object p0) => default;
	public virtual dynamic FirstVisibleRowFrom(object p0) => default;
	public virtual dynamic GetMergeArea(object p0) => default;
	public virtual dynamic IsColumnFrozen(object p0) => default;
	public virtual dynamic IsRowFrozen(object p0) => default;
	public virtual dynamic LastUsedColumn { get; set; }
	public virtual dynamic LastUsedRow { get; set; }
	public virtual dynamic LastVisibleColumnUpTo(object p0) => default;
	public virtual dynamic LastVisibleRowUpTo(object p0) => default;
	public virtual dynamic Model { get; set; }
	public virtual dynamic NextVisibleColumn(object p0) => default;
	public virtual dynamic NextVisibleRow(object p0) => default;
	public virtual dynamic PaneBuilder { get; set; }
	public virtual dynamic PreviousVisibleColumn(object p0) => default;
	public virtual dynamic PreviousVisibleRow(object p0) => default;
	public virtual dynamic ScrollToActiveCellAsync(object p0, object p1) => default;
	public virtual dynamic SelectAsync(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic Selection { get; set; }
	public virtual dynamic SelectionRange { get; set; }
	public virtual dynamic ShowCutCopyMarquee(object p0) => default;
}
public partial class WorksheetImpl : global::SpreadsheetGear.IWorksheet
{
	public WorksheetImpl() { }
	public virtual dynamic Cells { get; set; }
	public virtual dynamic HasCommentOrHyperlink(object p0, object p1) => default;
public class PageSetupImpl
{
	public PageSetupImpl() { }
	public virtual dynamic PaperSize { get; set; }
	public virtual dynamic PrintQuality { get; set; }
	public virtual dynamic SetOrientation(object p0) => default;
}
	global::SpreadsheetGear.IHyperlinks global::SpreadsheetGear.IWorksheet.Hyperlinks { get => default; }
	global::SpreadsheetGear.IRange global::SpreadsheetGear.IWorksheet.Cells { get => default; }
	global::SpreadsheetGear.IRange global::SpreadsheetGear.IWorksheet.Range { get => default; }
	global::SpreadsheetGear.IRange global::SpreadsheetGear.IWorksheet.UsedRange { get => default; }
	public virtual dynamic GetColumnLeft(object p0, object p1, object p2) => default;
	public virtual dynamic GetRowTop(object p0, object p1, object p2) => default;
	public virtual dynamic WindowInfo { get; set; }
	public virtual dynamic Workbook { get; set; }
	public virtual dynamic WorkbookSet { get; set; }
	string global::SpreadsheetGear.IWorksheet.Name { get => default; set { } }
	void global::SpreadsheetGear.IWorksheet.Delete() { }
public class RangeImpl
{
	public RangeImpl() { }
	public virtual dynamic Column { get; set; }
	public virtual dynamic ColumnCount { get; set; }
	public virtual dynamic Row { get; set; }
	public virtual dynamic RowCount { get; set; }
	public virtual dynamic Worksheet { get; set; }
}
public class WindowInfoView : global::SpreadsheetGear.IWorksheetWindowInfo
{
	public WindowInfoView() { }
	public virtual dynamic DisplayFormulas { get; set; }
	public virtual dynamic DisplayZeros { get; set; }
	public virtual dynamic Zoom { get; set; }
}
}
public class WorksheetModel
{
	public WorksheetModel() { }
	public virtual dynamic ColumnOutlineLevels() => default;
	public virtual dynamic ColumnsWidth(object p0, object p1, object p2) => default;
	public virtual dynamic EnableSelection { get; set; }
	public virtual dynamic GetAnchorOffset(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic IsCellVisible(object p0, object p1) => default;
	public virtual dynamic IsLockedRange(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic NextUnlockedCell(object p0, object p1) => default;
	public virtual dynamic NextVisibleColumn(object p0, object p1) => default;
	public virtual dynamic NextVisibleRow(object p0, object p1) => default;
	public virtual dynamic PreviousUnlockedCell(object p0, object p1) => default;
	public virtual dynamic PreviousVisibleColumn(object p0, object p1) => default;
	public virtual dynamic PreviousVisibleRow(object p0, object p1) => default;
	public virtual dynamic ProtectContents { get; set; }
	public virtual dynamic ResetOutlineCache(object p0) => default;
	public virtual dynamic ResetScrollCache(object p0) => default;
	public virtual dynamic RowHeight(object p0, object p1) => default;
	public virtual dynamic RowOutlineLevels() => default;
	public virtual dynamic RowsHeight(object p0, object p1, object p2) => default;
	public virtual dynamic UnlockedCellAbove(object p0, object p1) => default;
	public virtual dynamic UnlockedCellBelow(object p0, object p1) => default;
public class Window
{
	public Window() { }
	public virtual dynamic ColumnToPoints(object p0) => default;
	public virtual dynamic FrozenColumnCount() => default;
	public virtual dynamic FrozenRowCount() => default;
	public virtual dynamic Pane(object p0) => default;
	public virtual dynamic PointsToColumn(object p0) => default;
	public virtual dynamic PointsToRow(object p0) => default;
	public virtual dynamic RowToPoints(object p0) => default;
	public virtual dynamic SelectShapes(object p0) => default;
	public virtual dynamic SetRowHeaderLength(object p0) => default;
	public virtual dynamic SetSelection(object p0, object p1, object p2, object p3) => default;
}
}
public class WorksheetView : global::SpreadsheetGear.Advanced.Cells.SpreadsheetGearTextBoxImpl.IPointTarget
{
	public WorksheetView() { }
	public virtual dynamic AcquireGraphics() => default;
	public virtual dynamic EditRange { get; set; }
	public virtual dynamic HasColumnSplit { get; set; }
	public virtual dynamic HasRowSplit { get; set; }
	public virtual dynamic IsFrozen { get; set; }
	public virtual dynamic Layout { get; set; }
	public virtual dynamic NextVisibleColumn(object p0) => default;
	public virtual dynamic NextVisibleRow(object p0) => default;
	public virtual dynamic Panes { get; set; }
	public virtual dynamic PreviousVisibleColumn(object p0) => default;
	public virtual dynamic PreviousVisibleRow(object p0) => default;
	public virtual dynamic ReleaseGraphics() => default;
	public virtual dynamic Selection { get; set; }
	public virtual dynamic TrackLeft { get; set; }
	public virtual dynamic TrackTop { get; set; }
	public virtual dynamic UpdateAsync(object p0, object p1) => default;
	public virtual dynamic Worksheet { get; set; }
	public virtual object Owner { get; set; }
}
public class WorksheetWindowInfo : global::SpreadsheetGear.IWorksheetWindowInfo
{
	public WorksheetWindowInfo() { }
	public virtual dynamic GetHorizontalOffset(object p0) => default;
	public virtual dynamic GetPane(object p0) => default;
	public virtual dynamic GetVerticalOffset(object p0) => default;
	public virtual dynamic Panes { get; set; }
	public virtual dynamic SetHorizontalOffset(object p0, object p1) => default;
	public virtual dynamic SetVerticalOffset(object p0, object p1) => default;
	public virtual dynamic WorkbookWindowInfo { get; set; }
public class Pane
{
	public Pane() { }
	public virtual dynamic ScrollColumn { get; set; }
	public virtual dynamic ScrollRow { get; set; }
}
}
public class WorksheetWindowInfoChange
{
	public WorksheetWindowInfoChange() { }
}
public class WpfCellFont
{
	public WpfCellFont() { }
	public static dynamic Shared { get; set; }
	public virtual dynamic GetWpfFont(object p0) => default;
}
public class WpfEvents
{
	public WpfEvents() { }
	public static dynamic ApplyHandled(object p0, object p1) => default;
	public static dynamic Focus(object p0) => default;
	public static dynamic ToKeyInfo(object p0) => default;
	public static dynamic ToMouseDown(object p0, object p1) => default;
	public static dynamic ToTextInput(object p0) => default;
}
public class WpfFont
{
	public WpfFont() { }
	public virtual dynamic FontFamily { get; set; }
	public virtual dynamic FontSize { get; set; }
	public virtual dynamic FontStyle { get; set; }
	public virtual dynamic FontWeight { get; set; }
	public virtual dynamic TextDecorations { get; set; }
public class List
{
	public List() { }
	public virtual dynamic GetFont(object p0) => default;
}
}
public class WpfHelper
{
	public WpfHelper() { }
	public static dynamic ApplyText(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public static dynamic GetAutomationPeerEnabled(object p0) => default;
	public static dynamic GetAutomationPeersLoaded(object p0) => default;
	public static dynamic GetFormulaBar(object p0) => default;
	public static dynamic IsVisible(object p0) => default;
	public static dynamic ReadText(object p0, object p1, object p2) => default;
	public static dynamic SetAlignment(object p0, object p1) => default;
	public static dynamic SetVisible(object p0, object p1) => default;
	public static dynamic SetWrap(object p0, object p1) => default;
}
public class WpfPen
{
	public WpfPen() { }
	public virtual dynamic MediaPen { get; set; }
	public virtual dynamic Pen { get; set; }
}
public class WpfPen2
{
	public WpfPen2() { }
}
public class WpfUtils
{
	public WpfUtils() { }
	public static dynamic Convert(object p0) => default;
	public static dynamic Convert(object p0, object p1, object p2) => default;
	public static dynamic FontFamily(object p0) => default;
	public static dynamic FontStyle(object p0) => default;
	public static dynamic FontWeight(object p0) => default;
	public static dynamic InitializePageSetup(object p0) => default;
	public static dynamic KnownColorToArgb(object p0) => default;
	public static dynamic Rect(object p0, object p1, object p2, object p3) => default;
	public static dynamic TextDecorations(object p0, object p1) => default;
	public static dynamic TransformShapePath(object p0, object p1, object p2, object p3, object p4) => default;
}
public class WpfWorkbookSet : global::SpreadsheetGear.WorkbookSetBase
{
	public WpfWorkbookSet() { }
}
public class _ActiveValidator : global::SpreadsheetGear.Charts.CommandValidator, global::SpreadsheetGear.Advanced.Cells.IValidator
{
	public _ActiveValidator() { }
	public _ActiveValidator(object p0) { }
	public static implicit operator global::SpreadsheetGear.ActiveValidator(global::SpreadsheetGear._ActiveValidator value) => default;
	public static implicit operator global::SpreadsheetGear.Validator(global::SpreadsheetGear._ActiveValidator value) => default;
	public static implicit operator global::SpreadsheetGear.ValidatorState(global::SpreadsheetGear._ActiveValidator value) => default;
	public static implicit operator global::㞚(global::SpreadsheetGear._ActiveValidator value) => default;
	public virtual dynamic Clear() => default;
	public virtual dynamic GetAsync(object p0) => default;
	public virtual dynamic Validator { get; set; }
}
public class _UIManager
{
	public _UIManager() { }
	public static dynamic _GetUIManager(object p0, object p1) => default;
	public virtual dynamic CommandManagerDelegate { get; set; }
	public virtual dynamic CommandManagerRibbonTab { get; set; }
	public virtual dynamic EditManager { get; set; }
	public virtual dynamic GetLock() => default;
	public virtual dynamic Invoke(object p0, global::System.Func<dynamic, global::System.Threading.Tasks.Task<dynamic>> p1) => default;
	public virtual dynamic InvokeAsync(object p0, global::System.Func<dynamic, global::System.Threading.Tasks.Task<dynamic>> p1) => default;
	public virtual dynamic IsInteractiveMode { get; set; }
	public virtual dynamic IsUIJobThread(object p0) => default;
	public virtual dynamic ReleaseLock() => default;
	public virtual dynamic WorkbookSet { get; set; }
	public virtual dynamic _CreateCommandManager(object p0) => default;
public class _CommandManagerDelegate
{
	public _CommandManagerDelegate() { }
	public virtual dynamic CreateCommandPrint(object p0, object p1, object p2) => default;
	public virtual dynamic CreateCommandPrint(object p0, object p1, object p2, object p3) => default;
}
}
public class _WDrawn
{
	public _WDrawn() { }
	public static dynamic IsDrawnWithoutRowColumnInfo(object p0) => default;
}
public class _WorkbookChangedEventArgs
{
	public _WorkbookChangedEventArgs() { }
	public virtual dynamic ChangeType { get; set; }
	public virtual dynamic FormatChangeSourceRanges { get; set; }
	public virtual dynamic FormatChangeType { get; set; }
	public virtual dynamic RangeChangeType { get; set; }
	public virtual dynamic UndoableChangeType { get; set; }
}
public class _WorkbookSet
{
	public _WorkbookSet() { }
	public virtual dynamic _Execute(object p0, object p1, object p2) => default;
}
public class _WorkbookView
{
	public _WorkbookView() { }
}
public class __n6a5abaa672b663831646373f
{
	public __n6a5abaa672b663831646373f() { }
}
public class ⱺ
{
	public ⱺ() { }
	public static dynamic __nd4fe012e34da90638e4e5613(object p0, object p1) => default;
}
public class 㠀
{
	public 㠀() { }
	public static dynamic __nd3d5aef8d9089b9a45e08a37() => default;
}
public partial class 㯆
{
	public 㯆() { }
	public virtual dynamic __n21c46a61a5a1bff62d72788a() => default;
	public 㯆(object p0, object p1, object p2, object p3, object p4) { }
}
public class 䉡
{
	public 䉡() { }
}
public class 䊺
{
	public 䊺() { }
	public static bool operator !=(global::SpreadsheetGear.䊺 a, int b) => default;
	public static bool operator ==(global::SpreadsheetGear.䊺 a, int b) => default;
	public static explicit operator global::SpreadsheetGear.䊺(int value) => default;
}
public class 䏅
{
	public 䏅() { }
}
public class 䑷
{
	public 䑷() { }
}
public class 䓐
{
	public 䓐() { }
}
public class 䚚
{
	public 䚚() { }
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	// Two lists are equal when they are as long and each pair of items is equal by the given test.
	public static bool __nd3d5aef8d9089b9a45e08a37<T0>(global::System.Collections.Generic.IList<T0> first, global::System.Collections.Generic.IList<T0> second, global::System.Func<T0, T0, bool> equal)
	{
		if (first == null || second == null)
			return first == second;
		if (first.Count != second.Count)
			return false;
		for (int i = 0; i < first.Count; i++)
			if (!equal(first[i], second[i]))
				return false;
		return true;
	}
}
public class 䦻 : global::System.IO.MemoryStream
{
	public 䦻() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1) => default;
}
public class 䳏
{
	public 䳏() { }
	public static explicit operator global::SpreadsheetGear.䳏(int value) => default;
}
public class 亙
{
	public 亙() { }
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
}
public class 佋
{
	public 佋() { }
	public static dynamic __nd4fe012e34da90638e4e5613(object p0, object p1, object p2, object p3) => default;
}
public partial class 勅
{
	public 勅() { }
	public virtual dynamic FullName { get; set; }
	public virtual dynamic SaveToStream(object p0, object p1) => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7 { get; set; }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public virtual dynamic ㆾ { get; set; }
public class __nc2d5df78c1455fd4954029ed
{
	public __nc2d5df78c1455fd4954029ed() { }
	public virtual dynamic __nd4fe012e34da90638e4e5613 { get; set; }
}
}
public class 妬
{
	public 妬() { }
}
public class 榪
{
	public 榪() { }
	public static explicit operator global::攥(global::SpreadsheetGear.榪 value) => default;
	public virtual dynamic eqh { get; set; }
	public virtual dynamic eqi { get; set; }
	public virtual dynamic eqm(object p0) => default;
}
public class 港
{
	public 港() { }
	public virtual dynamic fmd() => default;
	public virtual dynamic fme() => default;
	public virtual dynamic fmf() => default;
	public virtual dynamic fmg() => default;
	public virtual dynamic fmh() => default;
	public virtual dynamic fmh(object p0, object p1) => default;
}
public class 煝
{
	public 煝() { }
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
}
public class 爏
{
	public 爏() { }
}
public partial class 瘻
{
	public 瘻() { }
	public virtual dynamic __n21c46a61a5a1bff62d72788a() => default;
	public virtual dynamic __nc2d5df78c1455fd4954029ed() => default;
}
public class 硑
{
	public 硑() { }
	public 硑(object p0) { }
public class __nd3d5aef8d9089b9a45e08a37
{
	public __nd3d5aef8d9089b9a45e08a37() { }
	public __nd3d5aef8d9089b9a45e08a37(object p0, object p1) { }
}
}
public class 碪
{
	public 碪() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, ref global::皔 p2, object p3, object p4, object p5) => default;
	public 碪(object p0, object p1) { }
}
public class 緡
{
	public 緡() { }
	public static dynamic 㗪 { get; set; }
	public static dynamic 䋇() => default;
	public virtual dynamic __n796d19cfee394d00c0e2d24e() => default;
}
public class 舍
{
	public 舍() { }
}
public class 蛫
{
	public 蛫() { }
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public static dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
	public static dynamic __nd4fe012e34da90638e4e5613(object p0, object p1, object p2) => default;
	public static dynamic __nd4fe012e34da90638e4e5613(object p0, ref double p1, ref double p2) => default;
}
public class FontMetrics
{
	public FontMetrics() { }
	internal virtual void 藠() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37 { get; set; }
}
public class 袨
{
	public 袨() { }
}
public class 谢
{
	public 谢() { }
}
public class ImageServices
{
	public ImageServices() { }
}
public class 귛
{
	public 귛() { }
	public virtual dynamic __na51d692a2a39900fb89d01f7() => default;
	public virtual dynamic __nb41abe4c845720c436dd2e2b() => default;
	public virtual dynamic __nbc0b6466571a030ee443aeda() => default;
	public virtual dynamic __nc4a40ea8fe35627476f7f8cb() => default;
	public virtual dynamic __nddb00664ff8c7c4d4cb34d6e() => default;
	public virtual dynamic Ⱞ() => default;
	public virtual dynamic ⲇ() => default;
	public virtual dynamic Ⳡ() => default;
	public virtual dynamic ず() => default;
}
public class 낣
{
	public 낣() { }
	public virtual dynamic __n21c46a61a5a1bff62d72788a(object p0) => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf(object p0) => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7(object p0) => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c(object p0) => default;
}
public class 녕
{
	public 녕() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1) => default;
}
public class 놮
{
	public 놮() { }
	public virtual dynamic __n21c46a61a5a1bff62d72788a() => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
}
public class 뿢
{
	public 뿢() { }
	public virtual dynamic Owner { get; set; }
	public virtual dynamic ShowDialog() => default;
	public virtual dynamic Title { get; set; }
	public virtual dynamic WindowStartupLocation { get; set; }
}
public class 솟
{
	public 솟() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public 솟(object p0) { }
}
public class 쓀
{
	public 쓀() { }
	public static dynamic vf(object p0) => default;
}
public class 씙 : global::SpreadsheetGear.ImageServices
{
	public 씙() { }
}
public enum ActionFlags { Undo, Redo }
public enum ActionSource { Keyboard }
public enum ActivationState { Inactive }
public enum AxAlign { General }
public enum BoundsScope { AllPanes, Pane }
public enum BrushKind { FillHandle, EatenBorder, EatenFill }
public enum CellFontFlags { Italic, Bold, Underline, Strikethrough }
public enum CellFormatResult { Empty }
public enum CellIconKind { NoIcon, Icon }
public enum ChartSheetProtectionFlags { Contents, DrawingObjects, UserInterfaceOnly }
public enum ClipboardStopReason { Focus }
public enum Colors { Empty, LightBlue, LightGray, White, Transparent, Red, Green, Blue }
public enum CommandKind { Activated, Closing }
public enum CommentDisplayMode { Editing }
public enum CommitMode { ArrayFormula, AllSelectedCells }
public enum ComponentKind { Image }
public enum ConfirmationButtons { OKCancel, OK, Delete }
public enum ConfirmationResult { OK, Delete }
public enum ContainerKind { None }
public enum CursorType { ColumnResize, ColumnUnhide, Default, RowResize, RowUnhide }
public enum DeleteShiftDirection { Left, Up }
public enum EditCancelMode { Default }
public enum EditCaret { End }
public enum EditEntry { Edit }
public enum EditKey { Enter, Tab, Escape, None }
public enum EditMode { ShapeText, Point, None, Ready, Edit, Enter }
public enum EditOptions { None, InCell }
public enum EditStart { DoubleClick }
public enum EditState { Point, Enter, Edit, Ready, Editing, None, EditByValue }
public enum EditTarget { Shape, Cell }
public enum EditorKind { None, InCell, FormulaBar, Cell }
public enum EditorMode { Default }
public enum EnableSelection { AllCells, UnlockedCells, NoSelection, NoRestrictions }
public enum EndEditOptions { None, RespectProtection, Quiet, CheckPending }
public enum EndEditResult { Cancelled, StillEditing, NotEditing, Pending }
public enum EndEditTrigger { None }
public enum EnvironmentInfo { FrameworkVersion }
public enum FinishEditMode { Commit }
public enum Flags { SheetInfo, DocInfo, RangeListClear, RangeListText }
public enum FormControlKind { Button, ComboBox }
public enum FormulaBarFlags { AddressBoxEnabled, None }
public enum GeometryEndCap { Round, Square }
public enum GeometryJoin { Miter, Round }
public enum GotoMode { Control, Extend, Default }
public enum HAlign { Justify, Center, Left, General, Right, CenterAcrossSelection, Distributed, Fill }
public enum HideReason { Ended }
public enum HitKind { IsOnHyperlink, IsOnStickyToolTip, IsOnToolTip, IsOnThreadedComment, IsOnCell, IsOnEditCell, None, Cell }
public enum ImageDataType { Emf, Wmf }
public enum InsertShiftDirection { Right, Down }
public enum InvalidateGUIType { InvalidateAll, ActiveSheetChanged, VerticalScrollbarChanged }
public enum InvalidateKind { Editor }
public enum InvalidateOptions { None }
public enum LayoutActivation { Full }
public enum LayoutDetailState { Complete }
public enum LayoutMode { FromCell }
public enum LayoutRegions { All }
public enum LayoutStage { Dirty, Sized, Hidden }
public enum MenuItemType { Normal, Popup, SubItem }
public enum MessageButtons { YesNoCancel, OKCancel }
public enum MessageResult { OK, Cancel, Yes, Process, None }
public enum MouseResult { Unhandled }
public enum NavigationMode { Select }
public enum NotificationButtons { Ok }
public enum NotificationIcon { Information }
public enum ObjectDragMode { None }
public enum ObjectHitKind { Body }
public enum ObjectSelectMode { Single }
public enum PageOrientation { Landscape, Portrait }
public enum PaneMode { Normal, PageLayout }
public enum PaneRole { Hot, Current, Active }
public enum PaperSize { Letter, Tabloid, Legal, Statement, Executive, A3, A4, A5, B4, Folio, Quarto, Note, Envelope9, Envelope10, Envelope11, Envelope12, Envelope14, CSheet, DSheet, ESheet, EnvelopeDL, EnvelopeC5, EnvelopeC3, EnvelopeC4, EnvelopeC6, EnvelopeC65, EnvelopeB4, EnvelopeB5, EnvelopeItaly, EnvelopeMonarch, EnvelopePersonal, FanfoldStdGerman, FanfoldLegalGerman, LetterSmall, Ledger, A4Small, B5, Standard10x14, Standard11x17, Number9Envelope, Number10Envelope, Number11Envelope, Number12Envelope, Number14Envelope, DLEnvelope, C5Envelope, C3Envelope, C4Envelope, C6Envelope, C65Envelope, B4Envelope, B5Envelope, B6Envelope, ItalyEnvelope, MonarchEnvelope, PersonalEnvelope, USStandardFanfold, GermanStandardFanfold, GermanLegalFanfold }
public enum PasteOperation { None, Add, Subtract, Multiply, Divide }
public enum PasteType { Formats, All, ColumnWidths, Comments, Validation, FormulasAndNumberFormats, ValuesAndNumberFormats, Formulas, Values, AllExceptBorders }
public enum Pattern { None, Automatic, Solid, LinearGradient, RectangularGradient }
public enum PenKind { FillHandleBorder }
public enum PendingFlags { ClearRecentRanges, None }
public enum ProductInfo { Version }
public enum RangeChange { Values }
public enum RangeSelectionChangedReason { RangeEditor }
public enum RemoveMode { Unmarked, Unrendered }
public enum RenderLayer { Cells, Overlay, Shapes, Annotations, Selection }
public enum ScrollAction { None, ScrollTo, LineBack, LineForward }
public enum ScrollDirection { Down, Up, Forward, Backward, EndScroll, First, Last, LargeDecrement, LargeIncrement, SmallDecrement, SmallIncrement, ThumbPosition, ThumbTrack }
public enum ScrollNotification { Changing, Changed, Completed }
public enum SelectFlags { None, Toggle, RevealOnChange, RevealAlways, RevealFromStart, ShowSize, Secondary, ScrollIntoView, Protected, Extend }
public enum SelectMode { Extend, Block, Single, None, AnchorAtEnd, Anchor, AnchorAtStart, Add, Replace, ExtendLast, MoveActiveCell, ExtendSelection, MoveWithinSelection, ExtendSelectionToCell }
public enum SelectSource { Mouse, Anchor, Release }
public enum ShapeChange { Added, Restored, Duplicated }
public enum SheetChange { Deleted }
public enum SheetType { Chart, ChartSheet }
public enum SheetViewFlags { Layout }
public enum SheetVisibility { Hidden, VeryHidden, Visible }
public enum SystemBrush { AppWorkspace }
public enum SystemColors { Window, WindowText }
public enum TipAnchor { Below }
public enum TipKind { Hyperlink }
public enum ToolLevel { Standard, None }
public enum UIElementKind { WorksheetPane }
public enum UIEventKind { Idle, Calculation, Redraw, Refresh, RangeChanged, ShapeChanged, ChartChanged, SheetChanged, WorkbookOpened, WorkbookChanged, WorkbookClosed, WorkbookSaved, WorkbookSetChanged, WindowInfoChanged, WorksheetWindowInfoChanged, RowsChanged, CellsChanged, ControlDisposed }
public enum UIManagerEventType { UpdateFinished, EditModeChanged }
public enum UIResult { OK }
public enum UIState { All, Refresh }
public enum UIStateChange { EditControlSizeChanged, Brush, SheetStyle, SheetTabStyle }
public enum UnderlineStyle { Single, None, Double, DoubleAccounting, SingleAccounting }
public enum UpdateFlags { Layout, Painter, Layout_CheckLayout, Layout_WorkbookSetChanged, Layout_WorkbookChanged, CalculateGraphics }
public enum UpdateMode { Deferred }
public enum VAlign { Center, Distributed, Bottom, Top, Justify }
public enum ValidationAlertStyle { Warning, Information, Stop }
public enum ViewCursor { Arrow }
public enum ViewRect { All }
public enum ViewUpdate { Content, Selection, Background, Overlay, Rulers, ScrollBars, ScrollPosition, ActiveCell }
public enum VirtualKeys { B, I, U, D, R, F, H, Delete, S, F2, F5, F6, Back, Tab, Enter, Escape, Space, A, PageUp, PageDown, End, Home, Left, Up, Right, Down, C, J, V, X, Y, Z, L, ProcessKey, F3, F7, F9, F12, ShiftKey }
public enum WorkbookAction { Changed, Reloaded, DocumentPropertiesChanged, StylesChanged, DefinedNamesChanged, Reset, NameChanged, Saved, ProtectionChanged, FullNameChanged }
public enum WorkbookChange { Activated, NamesChanged, SheetsChanged }
public enum WorkbookSetEventKind { ScreenUpdating, LayoutChanged, RangeChanged, LockingUIChanged, WorkbookSetUpdate, UpAndRunning, DisplayReferenceChanged, Workbook, WorkbookRemoved, WorkbookSetChanged, WorkbookWindow, WorksheetWindow, ShapeTypeMorph, ActiveCell, RangeSelection, ShapesDeleted, ShapeSelection, SheetPainterChanged, ChartSheetRefresh, ThemeChanged, Refresh, ActiveSheetRenamed }
public enum WorkbookSetUpdateKind { Application, ActiveTab, ActiveSheet, Workbook }
public enum WorkbookWindowAction { Opened, Closed, Repositioned }
public enum WorksheetWindowAction { DisplayHeadings, DisplayGridlines, Selection, ViewArea, DisplayFormulas }
public enum _FormatChangeType { Name, NameBoolean, Window, WorkbookCollection, BuiltinName, NameWithListColumnIndex, Shape }
public enum _RangeChangeType { Clear, Cut, Delete, Insert, InsertLeft }
public enum _UIJob { Execute, Invoke }
public enum _UndoableChangeType { CalculationSettingsChanged, CultureInfo }
public enum _WorkbookChangeType { CellCut, CellValueChanged, DataSeriesChanged, ExternalChange, FormatChanged, PreValidateUndoableChange, RangeChanged, UndoableChange, Saved, SheetCopied, WorkbookRenamed, WorkbookPropertiesChanged, SheetSelectionChanged, SheetActivated, SheetInserted, CalculationProgressComplete, CalculationProgressStarted, AutomaticUndoExpansion, WorkbookProtection, WorkbookProtectionOfWindows }
public enum ⳓ { __n3dbd8a0ced0f8fcadc81d608 }
public enum 䈈 { Undo, ハ, フ, ア, ス, Default, Arrow, Hand, IBeam, SizeAll, SizeNESW, SizeNS, SizeNWSE, SizeWE, AutoFill, Cell, ColumnHeader, ResizeColumn, ResizeRow, RowHeader, SheetTab, SheetTabScrollButton, TopLeftCorner, UnhideColumn, UnhideRow }
public enum 䌓 { 饐, 禨, RichText }
public enum 䍬 { Shape }
public enum 䢣 { LeftButton, RightButton, MiddleButton, XButton1, XButton2 }
public enum 䥕 { None, StartGripper, EndGripper }
public enum 䭫 { None, Success }
public enum 䯄 { Information }
public enum 䰝 { Notification }
public enum 丳 { Calculate, None }
public enum 抶 { Default }
public enum 擌 { Pressed, Dragging, None }
public interface IBorders
{
	dynamic this[params object[] index] { get => default; set { } }
}
public interface ICalculationListener
{
}
public interface ICell
{
}
public interface ICellFont
{
	dynamic FormatText(object p0, object p1, object p2) => default;
	dynamic GetRichFont(object p0) => default;
	dynamic Initialize(object p0, object p1, object p2, object p3) => default;
	dynamic InitializeForSheetDefaults(object p0, object p1, object p2) => default;
	dynamic UsesRichFont { get => default; set { } }
}
public interface ICellPosition
{
	dynamic InitCellStyle(object p0, object p1, ref global::SpreadsheetGear.AxAlign p2, ref global::SpreadsheetGear.UnderlineStyle p3, ref global::SpreadsheetGear.Color p4, ref bool p5, ref bool p6) => default;
	dynamic InitCellStyle(object p0, object p1, ref global::SpreadsheetGear.Pattern p2, ref global::SpreadsheetGear.Color p3, ref global::SpreadsheetGear.Color p4, ref global::SpreadsheetGear.UColors p5, ref bool p6) => default;
}
public partial interface IChartSheetWindowInfo
{
	dynamic ChartSheet { get => default; set { } }
	dynamic ShapeSelection { get => default; set { } }
	dynamic Zoom { get => default; set { } }
}
public interface IColors
{
}
public interface ICommandDialog
{
}
public interface ICommandTarget
{
}
public interface IComment
{
	dynamic Shape { get => default; set { } }
	dynamic Visible { get => default; set { } }
}
public interface IComputeDetailEventSink
{
}
public interface IContainerParent
{
}
public interface ICoreControlInfo
{
}
public interface IDesignerForm
{
}
public interface IDocumentProperty
{
	dynamic Delete() => default;
	dynamic Name { get => default; set { } }
	dynamic Value { get => default; set { } }
}
public interface IEditController
{
	dynamic BeginEditAsync(object p0, object p1) => default;
}
public interface IEditDetail
{
	dynamic TryCommitEditAsync(object p0, object p1) => default;
}
public interface IEditDetailEventSink
{
}
public interface IEditHost
{
	dynamic ActiveView() => default;
	dynamic CanEdit() => default;
	dynamic DesignerTarget { get => default; set { } }
	dynamic EditorFactory() => default;
	dynamic EndCellEditAsync(object p0) => default;
	dynamic IsEditing { get => default; set { } }
	dynamic ShowMessageAsync(object p0, object p1) => default;
}
public interface IEditStatus
{
	dynamic IsEditing() => default;
}
public interface IEditText
{
	dynamic GetText() => default;
}
public interface IEditTextBox
{
	bool SelectionEmpty { get => default; }
	global::SpreadsheetGear.IFont Font { get => default; }
	int SelectionLength { get => default; }
	int SelectionStart { get => default; }
	void Copy() { }
	void Cut() { }
	void Highlight(int start, int count) { }
	void Paste() { }
	void Select(int start, int length) { }
	void SelectAll() { }
	void SelectEnd() { }
	void SetText(global::SpreadsheetGear.EditPainter editPainter) { }
}
public interface IEditorControl
{
	bool CanFocus { get => default; }
	bool HasFocus { get => default; }
	global::SpreadsheetGear.EditorMode Mode { get => default; set { } }
	void Commit() { }
}
public interface IEditorSurface
{
	dynamic Select(object p0, object p1) => default;
	dynamic SelectAll() => default;
	dynamic SetState(object p0) => default;
}
public interface IExecutorAppInfo
{
	dynamic CommandManager { get => default; set { } }
	dynamic EditController { get => default; set { } }
	dynamic FormControlSizes { get => default; set { } }
	dynamic IsReadOnly() => default;
	dynamic ShowChartDialog(object p0, object p1, object p2, object p3, object p4) => default;
	dynamic ShowRangeDialog(object p0, object p1, object p2, object p3, object p4) => default;
	dynamic ShowShapeDialog(object p0, object p1, object p2, object p3, object p4) => default;
	dynamic ShowWorksheetDialog(object p0, object p1) => default;
	dynamic ShowWorksheetDialog(object p0, object p1, object p2, object p3, object p4) => default;
}
public partial interface IFindReplaceDialog
{
	dynamic SelectFindTab() => default;
	dynamic SelectReplaceTab() => default;
}
public interface IFont
{
	bool Bold { get => default; set { } }
	bool BoldDefined { get => default; }
	bool ColorDefined { get => default; }
	bool Italic { get => default; set { } }
	bool ItalicDefined { get => default; }
	bool NameDefined { get => default; }
	bool OutlineFont { get => default; set { } }
	bool OutlineFontDefined { get => default; }
	bool Shadow { get => default; set { } }
	bool ShadowDefined { get => default; }
	bool SizeDefined { get => default; }
	bool Strikethrough { get => default; set { } }
	bool StrikethroughDefined { get => default; }
	bool Subscript { get => default; set { } }
	bool SubscriptDefined { get => default; }
	bool Superscript { get => default; set { } }
	bool SuperscriptDefined { get => default; }
	bool UnderlineDefined { get => default; }
	double Size { get => default; set { } }
	double TintAndShade { get => default; set { } }
	global::SpreadsheetGear.Color Color { get => default; set { } }
	global::SpreadsheetGear.IWorkbookSet WorkbookSet { get => default; }
	global::SpreadsheetGear.Themes.ColorSchemeIndex ThemeColor { get => default; set { } }
	global::SpreadsheetGear.UnderlineStyle Underline { get => default; set { } }
	int ColorIndex { get => default; set { } }
	string Name { get => default; set { } }
}
public partial interface IFormatCondition
{
	dynamic Borders { get => default; set { } }
	dynamic Font { get => default; set { } }
	dynamic Interior { get => default; set { } }
	dynamic NumberFormat { get => default; set { } }
}
public interface IFormattedText
{
	dynamic GetIterator() => default;
}
public interface IFormulaBarView
{
	bool IsDisposed { get => default; }
	global::SpreadsheetGear.WorkbookUIManager UIManager { get => default; }
	global::System.Threading.Tasks.Task ConnectUIManagerAsync(global::SpreadsheetGear.UIJob uiJob, global::SpreadsheetGear.WorkbookUIManager uiManager, bool setActive, bool updateEntries) => default;
	global::System.Threading.Tasks.Task UpdateEntriesAsync(global::SpreadsheetGear.UIJob uiJob) => default;
	string Address { get => default; }
	string Entry { get => default; set { } }
	void DisconnectUIManager(bool clear) { }
	void MoveCaretToEnd() { }
	void OnUIManagerEvent(object sender, global::SpreadsheetGear.UIManagerEventArgs e) { }
	void SetText(global::SpreadsheetGear.EditPainter editPainter) { }
}
public interface IGraphics
{
}
public interface IHyperlink
{
	dynamic Address { get => default; set { } }
	dynamic Delete() => default;
	dynamic EmailSubject { get => default; set { } }
	dynamic Range { get => default; set { } }
	dynamic ScreenTip { get => default; set { } }
	dynamic SubAddress { get => default; set { } }
	dynamic TextToDisplay { get => default; set { } }
}
public partial interface IInterior
{
	dynamic Pattern { get => default; set { } }
}
public interface IInvalidatable
{
	dynamic InvalidateAll() => default;
}
public interface IKey
{
	dynamic Alt { get => default; set { } }
	dynamic Control { get => default; set { } }
	dynamic Handled { get => default; set { } }
	dynamic IsSelectionKey { get => default; set { } }
	dynamic ScrollLock { get => default; set { } }
	dynamic Shift { get => default; set { } }
	dynamic VKey { get => default; set { } }
}
public interface IKeyResolver
{
}
public interface ILicenseState
{
	dynamic IsEvaluation { get => default; set { } }
}
public interface IMouseHandler
{
}
public partial interface IName
{
	dynamic Delete() => default;
	dynamic Name { get => default; set { } }
	dynamic RefersToRange { get => default; set { } }
	dynamic Visible { get => default; set { } }
}
public partial interface INames
{
	dynamic Add(object p0, object p1) => default;
	dynamic Count { get => default; set { } }
	dynamic this[params object[] index] { get => default; set { } }
}
public partial interface IPageSetup
{
	dynamic BlackAndWhite { get => default; set { } }
	dynamic PrintArea { get => default; set { } }
	dynamic PrintTitleColumns { get => default; set { } }
	dynamic PrintTitleRows { get => default; set { } }
	dynamic Orientation { get => default; set { } }
	dynamic PaperSize { get => default; set { } }
}
public interface IPaneScrollHandler
{
	dynamic PaneScrolledAsync(object p0, object p1) => default;
}
public interface IParentController
{
}
public interface IPen
{
}
public interface IPreloaded
{
}
public interface IPrintDetailSink
{
}
public interface IPrintable
{
}
public interface IScrollNotifier
{
	dynamic IsScrollLocked { get => default; set { } }
	dynamic Raise(object p0) => default;
}
public interface ISelectionColor
{
	global::SpreadsheetGear.FontColor SelectionColor { get => default; set { } }
}
public interface ISheetTabSelectionHost
{
	dynamic SelectionController { get => default; set { } }
}
public interface ISheetView
{
}
public interface ISheetViewLayout
{
	dynamic Left { get => default; set { } }
	dynamic Scroller { get => default; set { } }
	dynamic Theme { get => default; set { } }
	dynamic Top { get => default; set { } }
}
public partial interface ITextEditor
{
	bool IsEditing { get => default; }
	global::SpreadsheetGear.IFont Font { get => default; }
	int SelectionLength { get => default; }
	int SelectionStart { get => default; }
	void Copy() { }
	void Cut() { }
	void InsertLineBreak() { }
	void MoveToEnd() { }
	void Paste() { }
	void Select(int start, int length) { }
	void SetContent(global::SpreadsheetGear.FormattedContent content) { }
	void UpdateRange(int start, int length) { }
}
public interface IUIEventDispatcher
{
}
public interface IUIJob
{
	dynamic Dispose(object p0) => default;
	dynamic IsLocked { get => default; set { } }
	dynamic LoseAndCheckReleaseLock(object p0) => default;
	dynamic LoseAndCheckReleaseLockAsync() => default;
	dynamic RequestExclusiveUIAccess(object p0) => default;
	dynamic ReserveAndCheckAcquireLockAsync(object p0) => default;
public enum LockFlags { Reserve, None }
public enum LockImportance { EndEdit, Normal }
}
public interface IUIJobHost
{
	dynamic SetUIJob(object p0) => default;
}
public interface IUIManagerServices
{
	dynamic GetViewRegistry() => default;
	dynamic IsEditing() => default;
	dynamic ShowErrorAsync(object p0, object p1) => default;
}
public interface IValidation
{
	dynamic AlertStyle { get => default; set { } }
	dynamic ErrorMessage { get => default; set { } }
	dynamic ErrorTitle { get => default; set { } }
	dynamic Formula1 { get => default; set { } }
	dynamic Formula2 { get => default; set { } }
	dynamic IgnoreBlank { get => default; set { } }
	dynamic InCellDropdown { get => default; set { } }
	dynamic InputMessage { get => default; set { } }
	dynamic InputTitle { get => default; set { } }
	dynamic Operator { get => default; set { } }
	dynamic ShowError { get => default; set { } }
	dynamic ShowInputMessage { get => default; set { } }
	dynamic Type { get => default; set { } }
}
public interface IView
{
	dynamic PrepareForEditAsync(object p0) => default;
}
public interface IViewControl
{
	dynamic GetAttachedWindow() => default;
}
public interface IViewElement
{
	bool IsVisible { get => default; }
	global::SpreadsheetGear.IEditTextBox EditTextBox { get => default; }
	global::System.Threading.Tasks.Task RefreshAsync(global::SpreadsheetGear.UIJob uiJob) => default;
	object Control { get => default; }
}
public interface IViewParent
{
}
public interface IWorkbookParent
{
}
public interface IWorkbookSetImpl
{
}
public interface IWorkbookSetWatcher
{
	void EventHandler(global::SpreadsheetGear.IUIJob uiJob, object sender, global::SpreadsheetGear.WorkbookSetEvent e) { }
}
public interface IWorkbookViewJobs
{
	dynamic ActivateAsync(object p0, object p1) => default;
	dynamic IsActive() => default;
	dynamic LockAsync(object p0) => default;
}
public partial interface IWorkbookWindowInfo
{
	dynamic ActiveSheet { get => default; set { } }
	dynamic Workbook { get => default; set { } }
}
public interface IWorksheetPane
{
	global::SpreadsheetGear.IWorksheet Worksheet { get => default; }
	global::SpreadsheetGear.IWorksheetWindowInfo WindowInfo { get => default; }
	global::SpreadsheetGear.PaneReference CurrentPane { get => default; }
	global::SpreadsheetGear.WorkbookLock AcquireLock() => default;
	int OffsetX { get => default; }
	int OffsetY { get => default; }
	int Zoom { get => default; }
	void ReleaseLock() { }
	void ResetOffsetX() { }
	void ResetOffsetY() { }
}
public interface IWorksheetWindowInfo
{
	dynamic ActiveCell { get => default; set { } }
	dynamic ActiveCellAreaIndex { get => default; set { } }
	dynamic ActivePane { get => default; set { } }
	dynamic ColumnToPoints(object p0) => default;
	dynamic DisplayFormulas { get => default; set { } }
	dynamic DisplayGridlines { get => default; set { } }
	dynamic DisplayHeadings { get => default; set { } }
	dynamic DisplayOutline { get => default; set { } }
	dynamic DisplayZeros { get => default; set { } }
	dynamic FreezePanes { get => default; set { } }
	dynamic GridlineColor { get => default; set { } }
	dynamic GridlineColorIndex { get => default; set { } }
	dynamic Panes { get => default; set { } }
	dynamic RangeSelection { get => default; set { } }
	dynamic RowToPoints(object p0) => default;
	dynamic ScrollColumn { get => default; set { } }
	dynamic ScrollRow { get => default; set { } }
	dynamic SetSelection(object p0, object p1) => default;
	dynamic ShapeSelection { get => default; set { } }
	dynamic SplitColumns { get => default; set { } }
	dynamic SplitHorizontal { get => default; set { } }
	dynamic SplitRows { get => default; set { } }
	dynamic SplitVertical { get => default; set { } }
	dynamic Worksheet { get => default; set { } }
	dynamic Zoom { get => default; set { } }
}
public interface IZoomDetailSink
{
}
public interface __nb41abe4c845720c436dd2e2b
{
	dynamic 㤋() => default;
}
public interface __nbcf23ff3fc4f10c0ccc7715e
{
}
}
namespace SpreadsheetGear.Advanced
{
public class ActiveKeyHandlerVerified
{
	public ActiveKeyHandlerVerified() { }
}
public class ActiveWorksheetPainterVerified
{
	public ActiveWorksheetPainterVerified() { }
}
public class LicenseInfo
{
	public LicenseInfo() { }
	public static dynamic Instance { get; set; }
	public static dynamic State { get; set; }
}
public class ShapeSelectionState
{
	public ShapeSelectionState() { }
}
public class SheetPainter
{
	public SheetPainter() { }
}
public class Tab
{
	public Tab() { }
}
public class ThreadHelper
{
	public ThreadHelper() { }
	public static dynamic GetCurrentThreadId() => default;
}
public class UIJobSync
{
	public UIJobSync() { }
	public static dynamic Wait(object p0, object p1) => default;
}
public class UIJobTask
{
	public UIJobTask() { }
	public static dynamic Await(object p0, object p1) => default;
	public static dynamic AwaitResult(object p0, object p1) => default;
}
public class WorkbookSetCast
{
	public WorkbookSetCast() { }
	public static dynamic ToWorkbookSet(object p0) => default;
}
public class WorkbookViewDesign
{
	public WorkbookViewDesign() { }
}
public enum ApplyToWhom { Custom, All }
public enum AssemblyVersion { Version }
public enum ComponentFlags { ComponentFlagChanged, None }
public enum EventFlags { Calculate, None }
public enum GUIComponent { SheetPanel }
public enum ReentrantFlags { Reentrant, None }
public enum ToolTipIcon { Warning, Information }
public enum ToolTipKey { LockingMessage, TrialMessage }
public enum UIStateChangeFlags { SetActiveCellPosition }
public enum VSFlags { CreateDefaultDisplay, CheckLayout, SetVisibility, UpdateSheetPanelGraphicsCore }
public enum VSPainterFlags { SheetPainterInvalid }
public enum VSTabBarFlags { InvalidateTabBarStandardWhenDone }
public enum WVUpdateFlags { DefaultSystemColors, ThemeColors, None }
public interface IChartHolder
{
	dynamic GetChart() => default;
}
public interface IChartSheetPainter
{
}
public interface ITabBar
{
	dynamic Invalidate(object p0) => default;
	dynamic LayoutDisplayed { get => default; set { } }
}
public partial interface IUIManager
{
	dynamic IsAnyInitiators { get => default; set { } }
	dynamic IsInTrialMode { get => default; set { } }
	dynamic IsInTrialModeAfter30Days { get => default; set { } }
}
public interface IUIManagerClient
{
}
public interface IWorksheetPainter
{
}
}
namespace SpreadsheetGear.Advanced.Cells
{
public class AlignmentPropertyTab
{
	public AlignmentPropertyTab() { }
	public static dynamic CellHorizontalAlignments { get; set; }
	public static dynamic DefaultHorizontalAlignments { get; set; }
	public static dynamic DefaultVerticalAlignments { get; set; }
}
public class BookBase
{
	public BookBase() { }
	public virtual dynamic GetCellTextFormatter(object p0, object p1, ref global::SpreadsheetGear.Advanced.Cells.CellTextFormatter p2) => default;
	public virtual dynamic Workbook { get; set; }
}
public class BorderWeight
{
	public BorderWeight() { }
}
public class Cell
{
	public Cell() { }
	public static dynamic GetAvailableBounds(object p0, object p1, object p2, object p3, out int p4, out int p5, out int p6, out int p7) { p4 = default; p5 = default; p6 = default; p7 = default; return default; }
	public static dynamic GetBounds(object p0, object p1) => default;
	public static dynamic HitTest(object p0, object p1, object p2) => default;
	public static dynamic TextBox { get; set; }
}
public class CellArea
{
	public CellArea() { }
	public virtual dynamic FirstColumn { get; set; }
	public virtual dynamic FirstRow { get; set; }
	public virtual dynamic LastColumn { get; set; }
	public virtual dynamic LastRow { get; set; }
}
public class CellTextFormatter
{
	public CellTextFormatter() { }
	public virtual dynamic Format() => default;
}
public class ChartElementType
{
	public ChartElementType() { }
}
public class ChartGroup : global::SpreadsheetGear.Charts.IChartGroup
{
	public ChartGroup() { }
}
public partial class ChartSeries
{
	public ChartSeries() { }
	public virtual dynamic ChartGroup { get; set; }
}
public class ChartTextElement
{
	public ChartTextElement() { }
	public static global::SpreadsheetGear.Advanced.Cells.ChartTextElement Create(object p0) => default;
	public virtual dynamic GetOrientation(object p0, out int p1, out bool p2) { p1 = default; p2 = default; return default; }
}
public class CommitTarget
{
	public CommitTarget() { }
}
public class DefaultCell
{
	public DefaultCell() { }
	internal virtual bool CanPoint { get; set; }
	internal virtual global::SpreadsheetGear.Advanced.Cells.GridElement GridElement { get; set; }
	internal virtual global::System.Threading.Tasks.Task FocusEditorAsync(global::SpreadsheetGear.UIContext context) => default;
	internal virtual global::System.Threading.Tasks.Task OnKeyDownAsync(global::SpreadsheetGear.UIContext context, object sender, global::SpreadsheetGear.Advanced.Cells.GridKeyEventArgs e) => default;
	internal virtual global::System.Threading.Tasks.Task OnKeyPressAsync(global::SpreadsheetGear.UIContext context, object sender, global::SpreadsheetGear.Advanced.Cells.GridKeyPressEventArgs e) => default;
	internal virtual global::System.Threading.Tasks.Task OnMouseDownAsync(global::SpreadsheetGear.UIContext context, object sender, global::SpreadsheetGear.Advanced.Cells.GridMouseEventArgs e) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> BeginEditAsync(global::SpreadsheetGear.UIContext context, global::SpreadsheetGear.Advanced.Cells.DefaultCell.CellRectangle info) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> EndEditAsync(global::SpreadsheetGear.UIContext context, global::SpreadsheetGear.Advanced.Cells.EndEditFlags flags) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> TryBeginPointAsync(global::SpreadsheetGear.UIContext context) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.Advanced.Cells.CommitResult> CommitEditAsync(global::SpreadsheetGear.UIContext context, global::SpreadsheetGear.Advanced.Cells.CommitTarget target, global::SpreadsheetGear.Advanced.Cells.EndEditFlags flags) => default;
	internal virtual void OnPreviewKeyDown(object sender, global::SpreadsheetGear.Advanced.Cells.GridKeyEventArgs e) { }
	public DefaultCell(object p0) { }
	public virtual dynamic ApplyTextLayout(object p0, object p1) => default;
	public virtual dynamic EditText { get; set; }
	public virtual dynamic GridView { get; set; }
	public virtual dynamic HasFocus { get; set; }
	public virtual dynamic IsAttached { get; set; }
	public virtual dynamic IsEditMode { get; set; }
	public virtual dynamic IsEditing { get; set; }
	public virtual dynamic IsPointMode { get; set; }
	public virtual dynamic IsTextBoxActive { get; set; }
	public virtual dynamic OnEditEnded() => default;
	public virtual dynamic Rect { get; set; }
	public virtual dynamic SetRect(object p0) => default;
	public virtual dynamic ShowAsync(object p0) => default;
	public virtual dynamic State { get; set; }
	public virtual dynamic TextBox { get; set; }
	public virtual dynamic TextBoxText { get; set; }
public class CellRectangle
{
	public CellRectangle() { }
	internal virtual bool CanEdit { get; set; }
	internal virtual global::SpreadsheetGear.Advanced.Cells.DrawingFont Font { get; set; }
	internal virtual global::SpreadsheetGear.Color BackColor { get; set; }
	internal virtual global::SpreadsheetGear.Color BorderColor { get; set; }
	internal virtual global::SpreadsheetGear.Color ForeColor { get; set; }
	internal virtual void Detach() { }
	internal virtual void GetCorners(out global::SpreadsheetGear.Advanced.Cells.GridPoint[] corners) { corners = default; }
	internal virtual void OnTextLayoutChanged(global::SpreadsheetGear.TextLayout layout) { }
	public CellRectangle(object p0, object p1) { }
	public virtual dynamic Host { get; set; }
	public virtual dynamic OnTextLayoutChanged(object p0) => default;
	public virtual dynamic Options { get; set; }
	public virtual dynamic State { get; set; }
	public virtual dynamic Target { get; set; }
	public virtual dynamic Text { get; set; }
}
}
public class DefaultSetup
{
	public DefaultSetup() { }
}
public class DrawingFont
{
	public DrawingFont() { }
}
public class GridDrawing
{
	public GridDrawing() { }
	public static dynamic GetCellCorners(object p0, object p1, object p2, out global::SpreadsheetGear.Advanced.Cells.GridPoint[] p3) { p3 = default; return default; }
	public static dynamic ToColor(object p0) => default;
}
public class GridElement
{
	public GridElement() { }
	public virtual dynamic EditModeCell { get; set; }
}
public class GridKeyEventArgs
{
	public GridKeyEventArgs() { }
	public GridKeyEventArgs(object p0) { }
	public virtual dynamic Alt { get; set; }
	public virtual dynamic Control { get; set; }
	public virtual dynamic Handled { get; set; }
	public virtual dynamic KeyCode { get; set; }
	public virtual dynamic Shift { get; set; }
	public virtual dynamic SuppressKeyPress { get; set; }
}
public class GridKeyPressEventArgs
{
	public GridKeyPressEventArgs() { }
	public virtual dynamic Handled { get; set; }
	public virtual dynamic KeyChar { get; set; }
}
public class GridMouseEventArgs
{
	public GridMouseEventArgs() { }
}
public class GridPoint
{
	public GridPoint() { }
}
public class LayoutBase
{
	public LayoutBase() { }
	public virtual dynamic Invalidate() => default;
	public virtual dynamic SetBounds(object p0, object p1, object p2, object p3) => default;
}
public partial class Messages
{
	public Messages() { }
	public static dynamic CanPrompt(object p0) => default;
	public static dynamic ShowMessageAsync(object p0, object p1) => default;
}
public class NumberHelpers
{
	public NumberHelpers() { }
	public static dynamic IsSerialDate(object p0, object p1) => default;
}
public class NumberParser
{
	public NumberParser() { }
	public NumberParser(object p0, object p1) { }
	public virtual dynamic IsAtEnd { get; set; }
	public virtual dynamic TryParse(ref double p0) => default;
}
public class Owner
{
	public Owner() { }
	public static dynamic Window { get; set; }
}
public class RichTextLayout : global::SpreadsheetGear.TextLayout
{
	public RichTextLayout() { }
	public virtual dynamic Height { get; set; }
	public virtual dynamic LineCount { get; set; }
	public virtual dynamic MaxWidth { get; set; }
	public virtual dynamic RichText { get; set; }
	public virtual dynamic SetAlignment(object p0) => default;
	public virtual dynamic Text { get; set; }
	public virtual dynamic Width { get; set; }
	public virtual dynamic WordWrap { get; set; }
}
public class Sound
{
	public Sound() { }
	public static dynamic Beep() => default;
}
public class SpreadsheetGearTextBoxImpl
{
	public SpreadsheetGearTextBoxImpl() { }
	public SpreadsheetGearTextBoxImpl(object p0) { }
	public virtual dynamic Attach(object p0) => default;
	public virtual dynamic Attach(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public virtual dynamic Detach() => default;
	public virtual dynamic ToggleReference() => default;
public interface IPointTarget
{
}
public interface ISpreadsheetGearEditModeCellImpl
{
	void PutFormula(string text, int selectionStart, int selectionLength) { }
}
}
public class TextMeasurer
{
	public TextMeasurer() { }
	public virtual dynamic Measure(object p0) => default;
}
public class TextOrientationConverter
{
	public TextOrientationConverter() { }
	public static dynamic ToDegrees(object p0) => default;
}
public class ValueError
{
	public ValueError() { }
	public static bool operator <(global::SpreadsheetGear.Advanced.Cells.ValueError a, global::SpreadsheetGear.Advanced.Cells.ValueError b) => default;
	public static bool operator >(global::SpreadsheetGear.Advanced.Cells.ValueError a, global::SpreadsheetGear.Advanced.Cells.ValueError b) => default;
}
public partial class Window : global::SpreadsheetGear.IWorksheetWindowInfo
{
	public Window() { }
	public static dynamic WindowInfo { get; set; }
	public static dynamic Worksheet { get; set; }
}
public class WindowsPropertyPage
{
	public WindowsPropertyPage() { }
	public virtual dynamic CommandManager { get; set; }
}
public class WorksheetCore
{
	public WorksheetCore() { }
}
public enum BorderEdgeFlags { Top, Right, Left, Bottom, InsideHorizontal, InsideVertical }
public enum BordersIndex { EdgeTop, EdgeRight, EdgeLeft, EdgeBottom, InsideHorizontal, InsideVertical }
public enum CellLookup { MergedArea }
public enum CommandErrorKind { Canceled }
public enum CommitResult { NotEditing, Invalid, Committed, Canceled }
public enum EndEditFlags { Silent }
public enum FieldType { Date, Text, Number }
public enum GridKey { Enter, Tab, Escape, PageUp, PageDown, End, Home, Left, Up, Right, Down, Space, F2, F4, F5 }
public enum LineStyle { None }
public enum ShapeSelectionFlags { Text }
public enum ValueType { Number, Logical, Error, Text }
public interface IBorder
{
}
public interface IColor
{
}
public interface IGridHost
{
	dynamic CreateMeasurer() => default;
}
public interface IMeasurable
{
}
public partial interface IValidator
{
	dynamic CanEditChart() => default;
	dynamic CanEditShapes() => default;
	dynamic Chart { get => default; set { } }
	dynamic Colors { get => default; set { } }
	dynamic Range { get => default; set { } }
	dynamic ShapeRange { get => default; set { } }
	dynamic ShapeSelection { get => default; set { } }
	dynamic ValidateChartData() => default;
	dynamic ValidateData() => default;
	dynamic ValidateRangeData() => default;
	dynamic ValidateShapeData() => default;
}
public interface IValue
{
	dynamic Error { get => default; set { } }
	dynamic HasFormula { get => default; set { } }
	dynamic Logical { get => default; set { } }
	dynamic Number { get => default; set { } }
	dynamic Type { get => default; set { } }
}
}
namespace SpreadsheetGear.Advanced.Formatting
{
public interface IDocumentUIManager
{
	dynamic UnbindFromWorkbookViewAsync(object p0, object p1) => default;
}
}
namespace SpreadsheetGear.Advanced.Ink
{
public class CanvasGraphicsUI : global::System.IDisposable
{
	public CanvasGraphicsUI() { }
	public virtual dynamic EndPaint() => default;
	public virtual dynamic SetContent(object p0) => default;
	public virtual void Dispose() { }
}
public class FakeGraphics
{
	public FakeGraphics() { }
	public virtual dynamic ConvertPointsToPixels(object p0) => default;
	public virtual dynamic IsTextLayoutGlyphRuns { get; set; }
}
public class FakeGraphics2 : global::SpreadsheetGear.Advanced.Ink.FakeGraphics
{
	public FakeGraphics2() { }
	public virtual dynamic SetTextFormattingMode(object p0) => default;
}
public class GraphicsUI
{
	public GraphicsUI() { }
	public virtual dynamic EndPaint() => default;
	public virtual dynamic LogicalDpiX { get; set; }
	public virtual dynamic LogicalDpiY { get; set; }
	public virtual dynamic SetContent(object p0) => default;
	public virtual dynamic SetViewportOrgEx(object p0, object p1) => default;
}
public partial class PaintState
{
	public PaintState() { }
}
public class PainterBase : global::SpreadsheetGear.Wpf.IconPainter
{
	public PainterBase() { }
	public virtual dynamic Flush(object p0) => default;
	public virtual dynamic Reset() => default;
public interface IPaintState
{
	dynamic Begin(object p0, object p1) => default;
	dynamic End(object p0, object p1) => default;
	dynamic Save(object p0) => default;
}
}
public class PointD
{
	public PointD() { }
}
}
namespace SpreadsheetGear.Advanced.Ranges
{
public class PaintResult
{
	public PaintResult() { }
	public static dynamic Verify(object p0) => default;
}
public class RangePainter
{
	public RangePainter() { }
	public RangePainter(object p0) { }
	public virtual dynamic GetPaintOptions() => default;
	public virtual dynamic GetPaintRowsCols() => default;
	public virtual dynamic Init(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic PaintCells(object p0, object p1) => default;
	public virtual dynamic PaintOutlines(object p0, object p1) => default;
	public virtual dynamic UnInit(object p0) => default;
	public virtual dynamic Categories { get; set; }
	public virtual dynamic Dispose(object p0) => default;
	public virtual dynamic Draw(object p0, object p1) => default;
	public virtual dynamic DrawFrozenPanes(object p0, object p1) => default;
	public virtual dynamic Initialize(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic ViewportRectPainter { get; set; }
}
public enum ColumnParts { All }
public enum PaintParts { All }
public enum RowParts { All }
}
namespace SpreadsheetGear.Advanced.Viewing
{
public class Border
{
	public Border() { }
}
public class FloatState
{
	public FloatState() { }
}
public class TextMeasureState
{
	public TextMeasureState() { }
}
public enum Zooming { Fixed }
public interface IPaintContext
{
	global::SpreadsheetGear.Advanced.Ink.FakeGraphics GetFakeGraphics() => default;
	global::SpreadsheetGear.Advanced.Viewing.Border Selection { get => default; }
	global::SpreadsheetGear.IWorksheet ActiveSheet { get => default; }
	global::SpreadsheetGear.IWorksheetWindowInfo ActiveWindowInfo { get => default; }
	int FirstXInWorld { get => default; }
	int FirstYInWorld { get => default; }
	int Zoom { get => default; }
	void Reinit() { }
	void SetWindowInfo() { }
	void SetZoomAndDisplayMode() { }
}
}
namespace SpreadsheetGear.Advanced.Windows
{
public interface IWorkbookViewCommands
{
}
}
namespace SpreadsheetGear.Charts
{
partial interface IChart { 
	dynamic Axes { get => default; set { } }
	dynamic ChartTitle { get => default; set { } }
	dynamic ChartType { get => default; set { } }
	dynamic DisplayBlanksAs { get => default; set { } }
	dynamic GapDepth { get => default; set { } }
	dynamic HasAxis { get => default; set { } }
	dynamic HasLegend { get => default; set { } }
	dynamic HasTitle { get => default; set { } }
	dynamic Legend { get => default; set { } }
	dynamic PageSetup { get => default; set { } }
	dynamic PlotVisibleOnly { get => default; set { } }
	dynamic SeriesCollection { get => default; set { } }
	dynamic SetSourceData(object p0, object p1) => default;
	dynamic Shapes { get => default; set { } }
} 
public class AsyncUtil
{
	public AsyncUtil() { }
	public static dynamic CompletedTask { get; set; }
	public static dynamic FromResult(object p0) => default;
	public static dynamic Track(object p0, object p1) => default;
}
public enum AxisGroup { Primary, Secondary }
public class AxisImpl
{
	public AxisImpl() { }
public class AxisTitleImpl
{
	public AxisTitleImpl() { }
	public virtual dynamic SetText(object p0) => default;
}
}
public enum AxisType { Category, Series, Value }
public class CanvasElement : global::SpreadsheetGear.Charts.PageBackground
{
	public CanvasElement() { }
	public virtual dynamic DrawAsync(object p0, object p1) => default;
	public virtual dynamic DrawOverlay(object p0) => default;
	public virtual dynamic Fill(object p0, object p1, object p2) => default;
public interface IClip
{
	dynamic Apply(object p0, object p1) => default;
	dynamic Begin(object p0) => default;
	dynamic End(object p0, object p1) => default;
}
}
public enum CategoryType { AutomaticScale, CategoryScale, TimeScale }
public class ChangeSource
{
	public ChangeSource() { }
}
public class ChartAction
{
	public ChartAction() { }
}
public enum ChartElement { Chart, PlotArea, PlotAreaMargin, Legend, Layout, ManualLayout, Series, Label, Axes, AxisTitle, FillFormat, LineFormat, Trendlines, ChartGroups, SeriesCollection, Culture }
public class ChartElementKind
{
	public ChartElementKind() { }
}
public class ChartElementNames
{
	public ChartElementNames() { }
	public static dynamic GetName(object p0) => default;
}
public class ChartElementPath
{
	public ChartElementPath() { }
	public static global::SpreadsheetGear.Charts.ChartElementPath FromKind(object p0) => default;
	public virtual dynamic GetFormat(object p0) => default;
	public virtual dynamic GetNumberFormat(object p0, out string p1, out bool p2, out bool p3) { p1 = default; p2 = default; p3 = default; return default; }
}
public class ChartFormat
{
	public ChartFormat() { }
	public virtual dynamic GetLineWidthMultiplier() => default;
	public virtual dynamic IsLineAutomatic() => default;
public class SeriesFormat
{
	public SeriesFormat() { }
	public virtual dynamic GetSeriesLineWidthMultiplier() => default;
	public virtual dynamic IsSeriesLineAutomatic() => default;
	public virtual dynamic IsSeriesLineDefined() => default;
}
}
public class ChartFormatImpl
{
	public ChartFormatImpl() { }
	public virtual dynamic SetFillIsAutomatic(object p0) => default;
	public virtual dynamic SetLineIsAutomatic(object p0) => default;
public class PointFormat
{
	public PointFormat() { }
	public virtual dynamic SetAutomaticFill(object p0) => default;
	public virtual dynamic SetAutomaticLine(object p0) => default;
}
}
public partial class ChartImpl : global::SpreadsheetGear.Charts.IChart
{
	public ChartImpl() { }
	public virtual dynamic GetPageSize() => default;
	public virtual dynamic GetSelection() => default;
public class ChartTitleImpl
{
	public ChartTitleImpl() { }
	public virtual dynamic SetText(object p0) => default;
}
public class PageSize
{
	public PageSize() { }
	public virtual dynamic Height() => default;
	public virtual dynamic Width() => default;
}
public class SelectionInfo
{
	public SelectionInfo() { }
	public virtual dynamic SelectedElement() => default;
}
}
public class ChartPageManager
{
	public ChartPageManager() { }
	public virtual dynamic ChartPage() => default;
	public virtual dynamic GetAction(object p0) => default;
	public virtual dynamic GetActionAsync(object p0, object p1, object p2) => default;
	public virtual dynamic Invalidate() => default;
	public virtual dynamic IsChartAvailable() => default;
	public virtual dynamic IsChartPageActive() => default;
	public virtual dynamic IsEditingElement() => default;
	public virtual dynamic UpdateViewAsync(object p0, object p1, object p2, object p3, object p4, object p5) => default;
}
public class ChartPageState
{
	public ChartPageState() { }
}
public class ChartSheetWindowInfoImpl
{
	public ChartSheetWindowInfoImpl() { }
	public virtual dynamic GetWorksheetWindowInfo() => default;
}
public class ChartView
{
	public ChartView() { }
	public virtual dynamic GetSelection() => default;
}
public partial class CommandValidator
{
	public CommandValidator() { }
	public virtual dynamic ActiveChart { get; set; }
	public virtual dynamic CanFormatCells { get; set; }
	public virtual dynamic CanFormatChartLine { get; set; }
	public virtual dynamic CanFormatChartNumber { get; set; }
	public virtual dynamic CanFormatShapes { get; set; }
	public virtual dynamic HasActiveChart { get; set; }
	public virtual dynamic HasRange { get; set; }
	public virtual dynamic HasShapeSelection { get; set; }
	public virtual dynamic Range { get; set; }
	public virtual dynamic SelectedObjectTypes { get; set; }
	public virtual dynamic ShapeSelection { get; set; }
}
public class DataLabelFramingPanel
{
	public DataLabelFramingPanel() { }
public class Settings
{
	public Settings() { }
	public virtual dynamic GetAlignment() => default;
	public virtual dynamic GetDisplayText() => default;
	public virtual dynamic GetText() => default;
	public virtual dynamic HasAlignment() => default;
	public virtual dynamic HasText() => default;
}
}
public class DataLabelOptionsPanel
{
	public DataLabelOptionsPanel() { }
public class Settings
{
	public Settings() { }
	public virtual dynamic GetDisplayText() => default;
	public virtual dynamic GetOptions() => default;
	public virtual dynamic HasChanges() => default;
}
}
public class DataLabelsImpl
{
	public DataLabelsImpl() { }
	public virtual dynamic Apply(object p0, object p1) => default;
	public virtual dynamic Apply(object p0, object p1, object p2) => default;
}
public enum DisplayBlanksAs { NotPlotted, Zero, Interpolated }
public class DisplayInfo
{
	public DisplayInfo() { }
	public virtual dynamic DpiX() => default;
	public virtual dynamic DpiY() => default;
	public virtual dynamic PointsToPixelsX(object p0) => default;
	public virtual dynamic PointsToPixelsY(object p0) => default;
	public virtual dynamic TwipsToPixelsX(object p0) => default;
	public virtual dynamic TwipsToPixelsY(object p0) => default;
}
public class DrawingObjectEditorControl : global::SpreadsheetGear.Charts.CanvasElement
{
	public DrawingObjectEditorControl() { }
	public DrawingObjectEditorControl(object p0) { }
	public virtual dynamic Draw(object p0) => default;
	public virtual dynamic GetManager() => default;
	public virtual dynamic GetSelection() => default;
	public virtual dynamic GetState() => default;
	public virtual dynamic IsLoaded() => default;
	public virtual dynamic SetCanvas(object p0) => default;
	public virtual dynamic SetPageSize(object p0, object p1) => default;
}
public class DrawingObjectRange
{
	public DrawingObjectRange() { }
}
public partial class EndStyleCap
{
	public EndStyleCap() { }
}
public enum ErrorBarDirection { X, Y }
public enum ErrorBarInclude { Both, Plus, Minus, None }
public class FillFormatPanel
{
	public FillFormatPanel() { }
public class Settings
{
	public Settings() { }
	public virtual dynamic ApplyTo(object p0) => default;
	public virtual dynamic GetDisplayText() => default;
	public virtual dynamic IsAutomatic() => default;
}
}
public class FontFormatPanel
{
	public FontFormatPanel() { }
public class Settings
{
	public Settings() { }
	public virtual dynamic ApplyTo(object p0) => default;
	public virtual dynamic GetDisplayText() => default;
}
}
public class LegendPosition
{
	public LegendPosition() { }
}
public class LineFormatPanel
{
	public LineFormatPanel() { }
public class Settings
{
	public Settings() { }
	public virtual dynamic ApplyTo(object p0) => default;
	public virtual dynamic GetDisplayText() => default;
	public virtual dynamic IsAutomatic() => default;
}
}
public class PageBackground
{
	public PageBackground() { }
	public virtual dynamic SetBounds(object p0, object p1, object p2, object p3) => default;
}
public class PageFrame
{
	public PageFrame() { }
	public virtual dynamic Bounds { get; set; }
}
public class RectangleI
{
	public RectangleI() { }
	public RectangleI(object p0, object p1, object p2, object p3) { }
	public static dynamic Empty { get; set; }
	public static dynamic FromLTRB(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic Height() => default;
	public virtual dynamic IsEmpty() => default;
	public virtual dynamic Left() => default;
	public virtual dynamic Top() => default;
	public virtual dynamic Width() => default;
}
public class ResizeViewAttributes : global::SpreadsheetGear.Charts.ViewAttributes
{
	public ResizeViewAttributes() { }
	public ResizeViewAttributes(object p0, object p1) { }
}
public class SelectionIndicator : global::SpreadsheetGear.Charts.CanvasElement
{
	public SelectionIndicator() { }
}
public class SeriesImpl
{
	public SeriesImpl() { }
	public virtual dynamic SetCategoryValuesSource(object p0) => default;
	public virtual dynamic SetChartType(object p0, object p1) => default;
	public virtual dynamic SetNameSource(object p0) => default;
	public virtual dynamic SetValuesSource(object p0) => default;
	public virtual dynamic SetXValuesSource(object p0) => default;
public class TrendlineImpl
{
	public TrendlineImpl() { }
	public virtual dynamic SetType(object p0, object p1) => default;
}
}
public class ServerCanvas
{
	public ServerCanvas() { }
}
public class ShapeContext
{
	public ShapeContext() { }
}
public class ShapeRangeHelper
{
	public ShapeRangeHelper() { }
	public static dynamic ToShapeRange(object p0) => default;
}
public enum SizeRepresents { Area, Width }
public partial class TickLabelPosition
{
	public TickLabelPosition() { }
}
public partial class TickMark
{
	public TickMark() { }
}
public partial class TimeUnit
{
	public TimeUnit() { }
}
public class ViewAttributes
{
	public ViewAttributes() { }
	public virtual dynamic UpdateAsync(object p0, object p1) => default;
}
public class ViewerControl
{
	public ViewerControl() { }
	internal virtual bool HasEditorChanges { get; set; }
	internal virtual global::SpreadsheetGear.IWorksheetWindowInfo WorksheetWindowInfo { get; set; }
	internal virtual global::System.Threading.Tasks.Task DrawAsync(global::SpreadsheetGear.Charts.ChangeSource source, global::SpreadsheetGear.DrawContext context, bool force) => default;
	internal virtual global::System.Threading.Tasks.Task RefreshAsync(global::SpreadsheetGear.Charts.ChangeSource source) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.Charts.ChartAction> GetActionAsync(global::SpreadsheetGear.Charts.ChangeSource source) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.Charts.ViewAttributes> UpdateViewAsync(global::SpreadsheetGear.Charts.ChangeSource source, global::SpreadsheetGear.Shapes.ViewChange change) => default;
	internal virtual string ControlTypeName { get; set; }
	internal virtual string StatusText { get; set; }
	internal virtual void HideSelection() { }
	internal virtual void OnEditorAction(global::SpreadsheetGear.Charts.Modifiers modifiers, global::SpreadsheetGear.Charts.EditorAction action, global::SpreadsheetGear.Charts.EditorElements elements) { }
	internal virtual void OnIdle() { }
	internal virtual void QueueUpdate(global::SpreadsheetGear.ViewUpdate update) { }
	internal virtual void RefreshLayout() { }
	internal virtual void ReleaseCanvas() { }
	internal virtual void ResetEditor() { }
	internal virtual void SetBounds(global::SpreadsheetGear.Charts.ServerCanvas canvas, global::SpreadsheetGear.Charts.RectangleI bounds) { }
	internal virtual void UpdateLayout(global::SpreadsheetGear.DrawContext context) { }
	public ViewerControl(object p0) { }
	public virtual dynamic AcquireDisplayInfo() => default;
	public virtual dynamic CreateChartPageManager() => default;
	public virtual dynamic CreateShapeAdapter(object p0, object p1) => default;
	public virtual dynamic CreateShapeEditor(object p0, object p1) => default;
	public virtual dynamic CreateViewAttributes() => default;
	public virtual dynamic GetChartHost() => default;
	public virtual dynamic GetShapeHost() => default;
	public virtual dynamic GetUpdateQueue() => default;
	public virtual dynamic GetWindow() => default;
	public virtual dynamic GetWorkbookView() => default;
	public virtual dynamic IsReadOnly() => default;
	public virtual dynamic RefreshShapes(object p0, object p1) => default;
	public virtual dynamic ReleaseDisplayInfo() => default;
	public virtual dynamic SetBounds(object p0, object p1) => default;
	public virtual dynamic ViewHeight { get; set; }
	public virtual dynamic ViewLeft { get; set; }
	public virtual dynamic ViewTop { get; set; }
	public virtual dynamic ViewWidth { get; set; }
}
public class WorksheetWindowInfoImpl : global::SpreadsheetGear.IWorksheetWindowInfo
{
	public WorksheetWindowInfoImpl() { }
	public virtual dynamic PrintScale { get; set; }
	public virtual dynamic SetShapeSelection(object p0) => default;
	public virtual dynamic SizeWithWindow() => default;
	public virtual dynamic Zoom { get; set; }
}
public enum ActivationRequest { Deactivate, Activate }
public enum AxisCrosses { Custom, Automatic, Maximum, Minimum }
public enum CanvasColor { Workspace }
public enum ChartType { Combination, BarClustered, BarStacked, BarStacked100, ColumnClustered, ColumnStacked, ColumnStacked100, Line, LineMarkers, LineMarkersStacked, LineMarkersStacked100, LineStacked, LineStacked100, Pie, PieExploded, Area, AreaStacked, AreaStacked100, XYScatter, XYScatterLines, XYScatterLinesNoMarkers, XYScatterSmooth, XYScatterSmoothNoMarkers, StockHLC, StockOHLC, StockVHLC, StockVOHLC, Bubble, Radar, RadarFilled, RadarMarkers, XYScatterLinesMarkers, XYScatterSmoothLinesMarkers, XYScatterSmoothLines, Bubble3DEffect, Column3D }
public enum DrawingAspect { Display, Screen, Print }
public enum EditorAction { Layout, All, Selection, None, Scale }
public enum EditorElements { None, All, Handles, Outline, Text, Fill, Line, Font, Selection, Size }
public enum ErrorBarType { Custom, Fixed, Percentage, StandardDeviation, StandardError }
public enum Modifiers { None }
public enum ObjectType { LineDrawing }
public enum PageAlignment { Near, Justify, Far }
public enum PageScroll { Auto, Decrease, Increase }
public enum ScaleType { Logarithmic, Linear }
public enum ShapeSelectMode { Clear }
public enum StatusUpdate { PrintScale }
public enum TrendlineType { Undefined, Polynomial, Linear, Exponential, Logarithmic, Power, MovingAverage, MovingAvg }
public enum ViewInvalidation { Layout }
public interface IAxis
{
	dynamic AxisBetweenCategories { get => default; set { } }
	dynamic AxisGroup { get => default; set { } }
	dynamic AxisTitle { get => default; set { } }
	dynamic BaseUnit { get => default; set { } }
	dynamic BaseUnitIsAuto { get => default; set { } }
	dynamic Crosses { get => default; set { } }
	dynamic CrossesAt { get => default; set { } }
	dynamic HasMajorGridlines { get => default; set { } }
	dynamic HasMinorGridlines { get => default; set { } }
	dynamic HasTitle { get => default; set { } }
	dynamic LogBase { get => default; set { } }
	dynamic MajorTickMark { get => default; set { } }
	dynamic MajorUnit { get => default; set { } }
	dynamic MajorUnitIsAuto { get => default; set { } }
	dynamic MajorUnitScale { get => default; set { } }
	dynamic MaximumScale { get => default; set { } }
	dynamic MaximumScaleIsAuto { get => default; set { } }
	dynamic MinimumScale { get => default; set { } }
	dynamic MinimumScaleIsAuto { get => default; set { } }
	dynamic MinorTickMark { get => default; set { } }
	dynamic MinorUnit { get => default; set { } }
	dynamic MinorUnitIsAuto { get => default; set { } }
	dynamic MinorUnitScale { get => default; set { } }
	dynamic ReversePlotOrder { get => default; set { } }
	dynamic ScaleType { get => default; set { } }
	dynamic TickLabelPosition { get => default; set { } }
	dynamic TickLabelSpacing { get => default; set { } }
	dynamic TickLabelSpacingIsAuto { get => default; set { } }
	dynamic TickMarkSpacing { get => default; set { } }
	dynamic Type { get => default; set { } }
}
public interface IChartFormat
{
	dynamic Fill { get => default; set { } }
	dynamic Line { get => default; set { } }
}
public interface IChartGroup
{
	dynamic BubbleScale { get => default; set { } }
	dynamic DoughnutHoleSize { get => default; set { } }
	dynamic FirstSliceAngle { get => default; set { } }
	dynamic GapWidth { get => default; set { } }
	dynamic HasDropLines { get => default; set { } }
	dynamic HasHiLoLines { get => default; set { } }
	dynamic HasRadarAxisLabels { get => default; set { } }
	dynamic HasUpDownBars { get => default; set { } }
	dynamic Overlap { get => default; set { } }
	dynamic ShowNegativeBubbles { get => default; set { } }
	dynamic SizeRepresents { get => default; set { } }
	dynamic VaryByCategories { get => default; set { } }
	global::SpreadsheetGear.Charts.IChart Chart { get => default; set { } }
}
public interface IChartPage
{
	dynamic GetSelectionText() => default;
	dynamic GetState() => default;
	dynamic ResetSelection() => default;
	dynamic SelectShapesAsync(object p0, object p1, object p2) => default;
}
public interface IChartViewHost
{
	bool IsViewChangeHandled(global::SpreadsheetGear.Shapes.ViewChange change) => default;
	global::SpreadsheetGear.Charts.DisplayInfo GetDisplayInfo() => default;
	global::SpreadsheetGear.Charts.DrawingObjectEditorControl GetEditor(global::SpreadsheetGear.Charts.ChangeSource source, int index) => default;
	global::SpreadsheetGear.Shapes.IShapeRange GetShapeSelection() => default;
	global::SpreadsheetGear.Shapes.ViewChange AdjustViewChange(global::SpreadsheetGear.Shapes.ViewChange change) => default;
	global::System.Threading.Tasks.Task ActivateAsync(global::SpreadsheetGear.Charts.ChangeSource source) => default;
	global::System.Threading.Tasks.Task CommitAsync(global::SpreadsheetGear.Charts.ChangeSource source) => default;
	global::System.Threading.Tasks.Task CommitShapeChangesAsync(global::SpreadsheetGear.Charts.ChangeSource source, global::SpreadsheetGear.Charts.IShapeChangeHelper helper) => default;
	global::System.Threading.Tasks.Task DeactivateAsync(global::SpreadsheetGear.Charts.ChangeSource source) => default;
	global::System.Threading.Tasks.Task<bool> ClearSelectionAsync(global::SpreadsheetGear.Charts.ChangeSource source, global::SpreadsheetGear.Charts.DrawingObjectEditorControl editor) => default;
	global::System.Threading.Tasks.Task<bool> TryEditAsync(global::SpreadsheetGear.Charts.ChangeSource source) => default;
	global::System.Threading.Tasks.Task<global::System.Tuple<bool, global::SpreadsheetGear.Charts.ViewAttributes>> HandleViewChangeAsync(global::SpreadsheetGear.Charts.ChangeSource source, global::SpreadsheetGear.Charts.DrawingObjectEditorControl editor, global::SpreadsheetGear.Shapes.ViewChange change, global::SpreadsheetGear.Charts.ViewAttributes attributes, bool force) => default;
	void ReleaseDisplayInfo() { }
	void SetShapeSelection(global::SpreadsheetGear.Shapes.IShapeRange range) { }
}
public interface IDisplayInfoProvider
{
	global::SpreadsheetGear.Charts.DisplayInfo AcquireDisplayInfo() => default;
	void ReleaseDisplayInfo() { }
}
public interface IErrorBars
{
	dynamic EndStyle { get => default; set { } }
}
public partial interface ISeries
{
	dynamic AxisGroup { get => default; set { } }
	dynamic ChartType { get => default; set { } }
	dynamic Delete() => default;
	dynamic ErrorBar(object p0, object p1, object p2, object p3) => default;
	dynamic ErrorBar(object p0, object p1, object p2, object p3, object p4) => default;
	dynamic Explosion { get => default; set { } }
	dynamic Smooth { get => default; set { } }
	dynamic Trendlines { get => default; set { } }
}
public interface IShapeChangeHelper
{
}
public partial interface ITrendline
{
	dynamic Backward { get => default; set { } }
	dynamic Delete() => default;
	dynamic DisplayEquation { get => default; set { } }
	dynamic DisplayRSquared { get => default; set { } }
	dynamic Forward { get => default; set { } }
	dynamic Intercept { get => default; set { } }
	dynamic InterceptIsAuto { get => default; set { } }
	dynamic Name { get => default; set { } }
	dynamic NameIsAuto { get => default; set { } }
	dynamic Order { get => default; set { } }
	dynamic Period { get => default; set { } }
}
}
namespace SpreadsheetGear.Charts.Advanced
{
public interface IChartImpl
{
	dynamic GetShape() => default;
}
}
namespace SpreadsheetGear.Commands
{
internal interface IWorkbookViewInternal2
{
	bool HasLock { get => default; }
	bool HasWorkbookSet { get => default; }
	bool IsActiveView { get => default; }
	bool IsDesignMode { get => default; }
	bool IsDisposedView { get => default; }
	bool IsDisposing { get => default; }
	global::SpreadsheetGear.Commands.IActiveUIManagerWpf ActiveUIManagerInternal { get => default; }
	global::SpreadsheetGear.Commands.ILayoutDetail LayoutDetail { get => default; }
	global::SpreadsheetGear.Commands.ISheetTabInternalCollectionWpf TabsInternal { get => default; }
	global::SpreadsheetGear.Shapes.GraphicsCoreImpl GetCoreGraphics() => default;
	global::SpreadsheetGear.WorkbookSet CheckActiveWorkbookSetOfInternal { get => default; }
	global::System.Threading.Tasks.Task ActivateAsync(global::SpreadsheetGear.UIJob uiJob, bool activateDesignerWindow) => default;
	global::System.Threading.Tasks.Task FireUIStateChangeAsync(global::SpreadsheetGear.UIJob uiJob, global::SpreadsheetGear.Commands.SourceType cause) => default;
	global::System.Threading.Tasks.Task OnSourceEventAsync(global::SpreadsheetGear.UIJob uiJob, object sender, global::SpreadsheetGear.Commands.SourceEventArgs e) => default;
	global::System.Threading.Tasks.Task ReAcquireUIJobAndLock(global::SpreadsheetGear.UIJob uiJob) => default;
	global::System.Threading.Tasks.Task ReleaseUIJobAndLock(global::SpreadsheetGear.UIJob uiJob) => default;
	global::System.Threading.Tasks.Task SetActiveWorkbookInternalAsync(global::SpreadsheetGear.UIJob uiJob, global::SpreadsheetGear.IWorkbook workbook) => default;
	global::System.Threading.Tasks.Task<bool> OnActivateTabBeginAsync(global::SpreadsheetGear.UIJob uiJob, global::SpreadsheetGear.ISheet sheet, int activeTabIndex) => default;
	void FireUIStateChange(global::SpreadsheetGear.Commands.UIStateChangeCause cause) { }
	void ForceRepaintInternal() { }
	void ZoomTo(global::SpreadsheetGear.ISheet sheet) { }
}
public class ClipboardValidator
{
	public ClipboardValidator() { }
	public virtual dynamic CanPasteAsync() => default;
}
public class CommandExecuter
{
	public CommandExecuter() { }
	public virtual dynamic ExecuteCommand(object p0) => default;
	public virtual dynamic ExecuteCommandAsync(object p0, object p1, object p2) => default;
}
public class CommandType
{
	public CommandType() { }
}
public class FillFormat
{
	public FillFormat() { }
	public virtual dynamic DisplayText { get; set; }
	public virtual dynamic Update(object p0) => default;
}
public class FontFormat
{
	public FontFormat() { }
	public virtual dynamic DisplayText { get; set; }
	public virtual dynamic Update(object p0) => default;
}
public class InputStateManager
{
	public InputStateManager() { }
	public virtual dynamic IsInputSuspended { get; set; }
}
public class KeyEventHandlerBase
{
	public KeyEventHandlerBase() { }
	internal virtual global::System.Threading.Tasks.Task OnKeyDown(global::SpreadsheetGear.Commands.WorkbookLockContext context, global::SpreadsheetGear.Commands.KeyEventState keyState) => default;
	internal virtual global::System.Threading.Tasks.Task OnKeyUp(global::SpreadsheetGear.Commands.WorkbookLockContext context, global::SpreadsheetGear.Commands.KeyEventState keyState) => default;
	internal virtual global::System.Threading.Tasks.Task OnTextInput(global::SpreadsheetGear.Commands.WorkbookLockContext context, global::SpreadsheetGear.Commands.TextInputState textState) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> ProcessEditKey(global::SpreadsheetGear.Commands.WorkbookLockContext context, global::SpreadsheetGear.Commands.KeyEventState keyState) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> ProcessFunctionKey(global::SpreadsheetGear.Commands.WorkbookLockContext context, global::SpreadsheetGear.Commands.KeyEventState keyState) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> ProcessPageKey(global::SpreadsheetGear.Commands.WorkbookLockContext context, global::SpreadsheetGear.Commands.KeyEventState keyState) => default;
	public KeyEventHandlerBase(object p0) { }
	public virtual dynamic ExecuteCommandAsync(object p0, object p1, object p2) => default;
	public virtual dynamic FindExtension(object p0) => default;
	public virtual dynamic GetSelectedRangeAsync(object p0) => default;
	public virtual dynamic GetWindowNavigator() => default;
	public virtual dynamic GetWorkbookView() => default;
	public virtual dynamic ProcessEditKey(object p0, object p1) => default;
	public virtual dynamic ProcessFunctionKey(object p0, object p1) => default;
	public virtual dynamic ProcessPageKey(object p0, object p1) => default;
	public virtual dynamic m_windowCursor { get; set; }
}
public class KeyEventState
{
	public KeyEventState() { }
	public virtual dynamic IsAltPressed { get; set; }
	public virtual dynamic IsCtrlPressed { get; set; }
	public virtual dynamic IsHandled { get; set; }
	public virtual dynamic IsShiftPressed { get; set; }
	public virtual dynamic Key { get; set; }
}
public class LineFormat
{
	public LineFormat() { }
	public virtual dynamic DisplayText { get; set; }
	public virtual dynamic Update(object p0) => default;
}
public class ModifyShapeState : global::SpreadsheetGear.Advanced.ShapeSelectionState
{
	public ModifyShapeState() { }
}
public class PasswordPrompt
{
	public PasswordPrompt() { }
	public virtual dynamic Cancel { get; set; }
	public virtual dynamic Password { get; set; }
}
public class Placement
{
	public Placement() { }
}
public class RangeSelection
{
	public RangeSelection() { }
	public virtual dynamic ActiveArea { get; set; }
	public virtual dynamic Count { get; set; }
	public virtual dynamic GetArea() => default;
	public virtual dynamic GetArea(object p0) => default;
	public virtual dynamic GetRange() => default;
	public virtual dynamic HasCells() => default;
}
public class RangeSelectionInfo
{
	public RangeSelectionInfo() { }
}
public class ScrollManager
{
	public ScrollManager() { }
	public virtual dynamic ScrollAsync(object p0, object p1, object p2, object p3, object p4) => default;
}
public class ShapeEnumMapping
{
	public ShapeEnumMapping() { }
	public static dynamic GetInternal(object p0) => default;
}
public partial class ShapeInfo
{
	public ShapeInfo() { }
	public virtual dynamic Parts { get; set; }
	public virtual dynamic Text { get; set; }
}
public class ShapePartInfo
{
	public ShapePartInfo() { }
	public virtual dynamic Bold { get; set; }
	public virtual dynamic FontColor { get; set; }
	public virtual dynamic FontName { get; set; }
	public virtual dynamic FontSize { get; set; }
	public virtual dynamic Italic { get; set; }
	public virtual dynamic Strikethrough { get; set; }
	public virtual dynamic Text { get; set; }
	public virtual dynamic Underline { get; set; }
public class Collection
{
	public Collection() { }
	public virtual dynamic Count { get; set; }
	public virtual dynamic this[params object[] index] { get => default; set { } }
}
}
public class ShapePartSet
{
	public ShapePartSet() { }
}
public class ShapeRangeClipboard
{
	public ShapeRangeClipboard() { }
	public static dynamic Copy(object p0) => default;
	public static dynamic Cut(object p0) => default;
	public static dynamic Paste(object p0) => default;
}
public class SourceEventArgs
{
	public SourceEventArgs() { }
	public virtual dynamic AllCellValuesChangedType { get; set; }
	public virtual dynamic Range { get; set; }
	public virtual dynamic Sender { get; set; }
	public virtual dynamic SourceType { get; set; }
	public virtual dynamic WindowInfo { get; set; }
	public virtual dynamic WindowInfoChangedType { get; set; }
	public virtual dynamic Workbook { get; set; }
	public virtual dynamic WorkbookChangedType { get; set; }
	public virtual dynamic WorkbookSet { get; set; }
	public virtual dynamic WorkbookSetChanged { get; set; }
	public virtual dynamic WorkbookSetChangedType { get; set; }
	public virtual dynamic WorksheetWindowInfo { get; set; }
	public virtual dynamic WorksheetWindowInfoChangedType { get; set; }
}
public class StageTasks
{
	public StageTasks() { }
	public static dynamic Wrap(object p0, object p1) => default;
}
public class TabBarElement
{
	public TabBarElement() { }
	public static dynamic EnsureSheetStateVisible(object p0, object p1) => default;
}
public class TaskContext
{
	public TaskContext() { }
	public static dynamic CompletedTask { get; set; }
	public static dynamic Wrap(object p0, object p1) => default;
	public static dynamic WrapAction(object p0, object p1) => default;
}
public class TaskUtility
{
	public TaskUtility() { }
	public static dynamic CompletedTask { get; set; }
	public static dynamic WaitAsync(object p0, object p1) => default;
}
public class TextFormat
{
	public TextFormat() { }
	public virtual dynamic DisplayText { get; set; }
	public virtual dynamic IsOrientationSet() => default;
	public virtual dynamic IsShapeAutoSizeSet() => default;
	public virtual dynamic IsShapeHAlignmentSet() => default;
	public virtual dynamic IsShapeVAlignmentSet() => default;
	public virtual dynamic ShapeAutoSize { get; set; }
	public virtual dynamic ShapeHAlignment { get; set; }
	public virtual dynamic ShapeOrientation { get; set; }
	public virtual dynamic ShapeVAlignment { get; set; }
}
public class TextInputState
{
	public TextInputState() { }
}
public class UIManager : global::SpreadsheetGear.WorkbookUIManager
{
	public UIManager() { }
	public virtual dynamic ActiveWorkbookView { get; set; }
	public virtual dynamic BeginSynchronize() => default;
	public virtual dynamic CommandManager { get; set; }
	public virtual dynamic CommandManagerDelegate { get; set; }
	public virtual dynamic DoRetVal<T0>(object p0, global::System.Func<dynamic, dynamic> p1) => default;
	public virtual dynamic EndSynchronize() => default;
	public virtual dynamic GetUIManager(object p0, object p1) => default;
	public virtual dynamic HandleExceptionAsync(object p0, object p1) => default;
	public virtual dynamic OpenWorkbookAsync(object p0, object p1) => default;
	public virtual dynamic ShowConfirmationWithEventAsync(object p0, object p1, object p2) => default;
	public virtual dynamic UnprotectWorksheetAsync(object p0, object p1, global::System.Func<global::SpreadsheetGear.IUIJob, object, global::SpreadsheetGear.Commands.PasswordPrompt, global::System.Threading.Tasks.Task> p2, object p3, object p4) => default;
	public virtual dynamic WorkbookSetImpl { get; set; }
	public virtual global::System.Threading.Tasks.Task<(dynamic, dynamic)> GetPasswordAsync(object p0, object p1, global::System.Func<dynamic, dynamic> p2, object p3, object p4) => default;
	public virtual global::System.Threading.Tasks.Task<(dynamic, dynamic)> GetPasswordAsync(object p0, object p1, object p2, object p3, object p4) => default;
}
public class UnderlyingCommand
{
	public UnderlyingCommand() { }
	public virtual dynamic DisplayText { get; set; }
	public virtual dynamic Execute(object p0) => default;
}
public class UndoState
{
	public UndoState() { }
	public UndoState(object p0, object p1) { }
	public virtual dynamic Dispose() => default;
	public virtual dynamic Undo() => default;
public enum UndoPriority { NoQuickSavePoint }
}
public class ViewElement
{
	public ViewElement() { }
}
public class WindowItem
{
	public WindowItem() { }
	public virtual dynamic GetSelection() => default;
}
public class WorkbookDesignerLauncher
{
	public WorkbookDesignerLauncher() { }
	public virtual dynamic Show(object p0, object p1) => default;
}
public class WorkbookLockContext
{
	public WorkbookLockContext() { }
}
public class WorkbookViewModel
{
	public WorkbookViewModel() { }
	public virtual dynamic CellEditor { get; set; }
	public virtual dynamic CommandManager { get; set; }
	public virtual dynamic FindElement(object p0, object p1) => default;
	public virtual dynamic WorkbookSet { get; set; }
}
public class __n1df259ec4faa8152dc7a1df8
{
	public __n1df259ec4faa8152dc7a1df8() { }
}
public class __nc4a40ea8fe35627476f7f8cb : global::SpreadsheetGear.Commands.屴
{
	public __nc4a40ea8fe35627476f7f8cb() { }
}
public class __nc9f6b6a204f9322f702088b6 : global::SpreadsheetGear.Commands.__n1df259ec4faa8152dc7a1df8
{
	public __nc9f6b6a204f9322f702088b6() { }
}
public class ᥛ
{
	public ᥛ() { }
public class ShapeImpl
{
	public ShapeImpl() { }
	public virtual dynamic 㒆() => default;
public class __nd4fe012e34da90638e4e5613
{
	public __nd4fe012e34da90638e4e5613() { }
	public virtual dynamic __nc2d5df78c1455fd4954029ed() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
}
}
}
public partial class 屴
{
	public 屴() { }
	public virtual dynamic __n3acd49dc108b274cd968b1cf(object p0) => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf(object p0, object p1) => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf(object p0, object p1, object p2, object p3, object p4, object p5, object p6) => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf(object p0, object p1, ref int p2, ref int p3) => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7() => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7(object p0) => default;
	public virtual dynamic __nb1fc52e581a17bb45e0b942f() => default;
	public virtual dynamic __nc2d5df78c1455fd4954029ed() => default;
	public virtual dynamic __nc7445d8d9791d5c6b618d16d() => default;
}
public class 枔
{
	public 枔() { }
	public 枔(object p0, object p1) { }
	public virtual dynamic ehd() => default;
	public virtual dynamic ehf(object p0, object p1) => default;
}
public class 梟
{
	public 梟() { }
	internal virtual global::SpreadsheetGear.䈈 僻(global::㰟 set) => default;
	internal virtual global::System.Threading.Tasks.Task 剟(global::ᡐ stage, bool redo) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> 兔(global::ᡐ stage, global::㰟 set) => default;
	internal virtual global::System.Threading.Tasks.Task<global::攥> 冭(global::ᡐ stage, global::㰟 set) => default;
	internal virtual global::System.Threading.Tasks.Task<global::攥> 分(global::ᡐ stage, global::㰟 set) => default;
	public virtual dynamic 冭(object p0, object p1) => default;
	public virtual dynamic 分(object p0, object p1) => default;
	public 梟(object p0, object p1) { }
}
public class 雩
{
	public 雩() { }
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
}
public class 驣
{
	public 驣() { }
}
public class Ꚏ
{
	public Ꚏ() { }
	public virtual dynamic __n21c46a61a5a1bff62d72788a() => default;
}
public class 꾘
{
	public 꾘() { }
public class ViewportChange
{
	public ViewportChange() { }
	public virtual dynamic ed() => default;
	public virtual dynamic emf() => default;
public class RowColChange
{
	public RowColChange() { }
	public virtual dynamic eca() => default;
	public virtual dynamic gpp() => default;
	public virtual dynamic gpq() => default;
	public virtual dynamic Ⱞ() => default;
	public virtual dynamic Ⳡ() => default;
}
}
}
public class 발
{
	public 발() { }
	public virtual dynamic 㫈() => default;
}
public class 퍧
{
	public 퍧() { }
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
}
public enum ButtonID { Yes }
public enum CaretPosition { End }
public enum DialogResult { OK }
public enum EditReason { FormulaBar, KeyEvent, MouseEvent }
public enum InvalidateFlags { Grid }
public enum Key { Delete, F6, Escape, Left, Right, Up, Down, PageUp, PageDown, C, V, X, Y, Z, F2, F3, F9, F12 }
public enum PageDirection { Down, Up }
public enum ProtectionTypes { AllowDeletingColumns, AllowDeletingRows, AllowFiltering, AllowFormattingCells, AllowFormattingColumns, AllowFormattingRows, AllowInsertingColumns, AllowInsertingRows, AllowInsertingHyperlinks, AllowSorting, AllowUsingPivotTables, Contents, DrawingObjects, Scenarios, UserInterfaceOnly }
public enum ScrollMode { Default }
public enum ScrollTarget { ActiveCell }
public enum SelectionKind { Range }
public enum SelectionUpdateKind { Full }
public enum SourceType { BindingCancelEdit, DataChanged, RangeChanged, CalculationStateChanged, WorkbookSetProperty, SelectedTemplateChanged, DisplayReferenceSupportedChanged, WorkbookProperty, WorkbookClosed, WorkbookOpened, WorkbookWindowInfoProperty, WorksheetWindowInfoProperty, WindowInfoChanged, ExcelFormulaTypeChanged, RangeSelectionChanged, ShapeSelectionChanged, ActiveSheetChanged, DisplayReferenceChanged, SheetStateChanged, ThemeColorsChanged, ApplyTemplate, AfterAllCellValuesChangedAfterEvaluate }
public enum UIStateChangeCause { ScrollHandler }
public enum WindowInfoChangedType { None, TabColor, TabVisible }
public enum WorkbookChangedType { None, DisplayReference }
public enum WorkbookSetChangedType { None, AutoFilterChanged, CustomPropertyChanged, FunctionRegistered }
public enum WorksheetWindowInfoChangedType { AddedRemovedRows, Scroll, Selection, Pane, DisplayReference }
public enum 㔸 { SelectionChanged, SelectionRejected, File, New, Open, CloseWindow, AppActivated, DialogActivated, SheetActivated, Undo, SelectRange, EnsureVisible, Refresh }
public enum 㖑 { Suspended, Normal }
public enum 䚍 { Moved }
public enum 䨇 { Base, Chart, Leading, Shape, Trailing, Standard, Compact, Expanded, Reserved, Custom }
public enum 膴 { First }
public enum 錖 { __n21c46a61a5a1bff62d72788a }
public interface IActiveUIManager
{
}
public interface IActiveUIManagerWpf
{
}
public interface IChartSheetInternal
{
	dynamic WorkbookSet { get => default; set { } }
}
public interface IControlFormat
{
	dynamic DropDownLines { get => default; set { } }
	dynamic LargeChange { get => default; set { } }
	dynamic LinkedCell { get => default; set { } }
	dynamic ListFillRange { get => default; set { } }
	dynamic Max { get => default; set { } }
	dynamic Min { get => default; set { } }
	dynamic SmallChange { get => default; set { } }
	dynamic Value { get => default; set { } }
}
public interface ILayoutDetail
{
}
public partial interface IOutline
{
	dynamic ShowLevels(object p0, object p1) => default;
}
public interface IRect
{
}
public interface IScrollHandler
{
}
public interface ISheetPanel
{
}
public interface ISheetTabBar
{
}
public interface ISheetTabInternalCollectionWpf
{
}
public interface IToolTipManager
{
}
public interface IWindowCursor
{
	dynamic ActivateItemAsync(object p0, object p1) => default;
	dynamic GetActiveItem(object p0) => default;
	dynamic ScrollToItemAsync(object p0, object p1, object p2, object p3, object p4, object p5, object p6) => default;
}
public interface IWorkbookViewInternal3
{
}
public interface IWorkbookViewInternal4
{
}
public interface IWorksheetWindowInfoInternal
{
	dynamic Panes { get => default; set { } }
	dynamic Worksheet { get => default; set { } }
}
}
namespace SpreadsheetGear.Controls
{
public class ArrangeContext
{
	public ArrangeContext() { }
}
public class CellAddress
{
	public CellAddress() { }
	public virtual dynamic Column() => default;
	public virtual dynamic Row() => default;
	public virtual dynamic SetColumn(object p0) => default;
	public virtual dynamic SetRow(object p0) => default;
}
public class CellEditingHost
{
	public CellEditingHost() { }
	public virtual dynamic IsActive() => default;
	public virtual dynamic IsEditingCell() => default;
	public virtual dynamic NotifyAsync(object p0, object p1) => default;
	public virtual dynamic SetHistoryMode(object p0) => default;
}
public class CellHitTarget
{
	public CellHitTarget() { }
	public CellHitTarget(object p0, object p1) { }
}
public class ContentSize
{
	public ContentSize() { }
	public ContentSize(object p0, object p1) { }
}
public class CursorInfo
{
	public CursorInfo() { }
}
public class DirtyTracker
{
	public DirtyTracker() { }
	public virtual dynamic IsLayoutDirty() => default;
	public virtual dynamic IsSelectionDirty() => default;
	public virtual dynamic IsShapeLayoutDirty() => default;
	public virtual dynamic Set(object p0) => default;
}
public class HeaderLayout
{
	public HeaderLayout() { }
	public virtual dynamic ColumnHeaderY() => default;
	public virtual dynamic RowHeaderX() => default;
	public virtual dynamic ShowsColumnHeader() => default;
	public virtual dynamic ShowsRowHeader() => default;
}
public class HitTarget
{
	public HitTarget() { }
}
public class ItemList<T0>
{
	public ItemList() { }
}
public class MeasureContext
{
	public MeasureContext() { }
	public virtual dynamic ColumnHeaderHeight() => default;
	public virtual dynamic ColumnSpanToPixels(object p0, object p1, object p2, object p3, ref int p4, ref int p5) => default;
	public virtual dynamic ColumnToPixel(object p0, object p1, object p2) => default;
	public virtual dynamic HorizontalPointsToPixels(object p0) => default;
	public virtual dynamic PixelToColumn(object p0, object p1, object p2) => default;
	public virtual dynamic PixelToRow(object p0, object p1, object p2) => default;
	public virtual dynamic RowHeaderWidth(object p0) => default;
	public virtual dynamic RowSpanToPixels(object p0, object p1, object p2, object p3, ref int p4, ref int p5) => default;
	public virtual dynamic RowToPixel(object p0, object p1, object p2) => default;
	public virtual dynamic Scale(object p0) => default;
	public virtual dynamic VerticalPointsToPixels(object p0) => default;
}
public class ObjectSelection
{
	public ObjectSelection() { }
	public virtual dynamic AddressText() => default;
	public virtual dynamic Anchor() => default;
	public virtual dynamic GetCursorAsync(object p0, object p1) => default;
	public virtual dynamic HitTestAsync(object p0, object p1, object p2) => default;
	public virtual dynamic IsActive() => default;
	public virtual dynamic NameText() => default;
	public virtual dynamic Refresh() => default;
	public virtual dynamic Reset() => default;
}
public class OutlineLayout
{
	public OutlineLayout() { }
	public virtual dynamic ColumnOutlineY() => default;
	public virtual dynamic RowOutlineX() => default;
	public virtual dynamic ShowsColumnOutline() => default;
	public virtual dynamic ShowsRowOutline() => default;
}
public class PaneCellLayout
{
	public PaneCellLayout() { }
	public virtual dynamic CellAtPixel(object p0, object p1) => default;
	public virtual dynamic ExtentX() => default;
	public virtual dynamic ExtentY() => default;
	public virtual dynamic FirstColumn() => default;
	public virtual dynamic FirstRow() => default;
	public virtual dynamic FirstVisibleColumn() => default;
	public virtual dynamic FirstVisibleRow() => default;
	public virtual dynamic GetVisibleCells(ref global::SpreadsheetGear.CellRect p0, object p1) => default;
	public virtual dynamic Height() => default;
	public virtual dynamic HitOverflow(object p0) => default;
	public virtual dynamic HitTest(object p0, object p1, object p2) => default;
	public virtual dynamic InvalidateOverflow(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public virtual dynamic InvalidateOverflowRows(object p0, object p1, object p2) => default;
	public virtual dynamic IsVisible(object p0, object p1) => default;
	public virtual dynamic LastVisibleColumn() => default;
	public virtual dynamic LastVisibleRow() => default;
	public virtual dynamic OriginX() => default;
	public virtual dynamic OriginY() => default;
	public virtual dynamic ScrollColumnFor(object p0, object p1) => default;
	public virtual dynamic ScrollOffsetX() => default;
	public virtual dynamic ScrollOffsetY() => default;
	public virtual dynamic ScrollRowFor(object p0, object p1) => default;
	public virtual dynamic UnscrolledExtentX() => default;
	public virtual dynamic UnscrolledFirstColumn() => default;
	public virtual dynamic UnscrolledFirstRow() => default;
	public virtual dynamic UnscrolledOriginX() => default;
	public virtual dynamic UnscrolledOriginY() => default;
	public virtual dynamic Width() => default;
public enum Visibility { Full, Partial }
}
public class PaneLayer
{
	public PaneLayer() { }
public class State
{
	public State() { }
	public virtual dynamic ColumnsChanged() => default;
	public virtual dynamic OriginX() => default;
	public virtual dynamic OriginY() => default;
	public virtual dynamic RowsChanged() => default;
}
}
public class PaneViewport
{
	public PaneViewport() { }
	public virtual dynamic Bottom() => default;
	public virtual dynamic Clip() => default;
	public virtual dynamic Invalidator() => default;
	public virtual dynamic Left() => default;
	public virtual dynamic OverflowLayout() => default;
	public virtual dynamic Right() => default;
	public virtual dynamic ShowsGridText() => default;
	public virtual dynamic TextOverflow() => default;
	public virtual dynamic ToLocalX(object p0) => default;
	public virtual dynamic ToLocalY(object p0) => default;
	public virtual dynamic ToViewX(object p0) => default;
	public virtual dynamic ToViewY(object p0) => default;
	public virtual dynamic Top() => default;
	public virtual dynamic UpdateTextOverflow(object p0) => default;
}
public class PointerInfo
{
	public PointerInfo() { }
	public virtual dynamic IsTouch() => default;
	public virtual dynamic X() => default;
	public virtual dynamic Y() => default;
}
public class RenderOptions
{
	public RenderOptions() { }
}
public class ScrollAnchor
{
	public ScrollAnchor() { }
	public virtual dynamic Update(object p0) => default;
}
public class SelectionAdjuster
{
	public SelectionAdjuster() { }
	public virtual dynamic SetAnchorFixed(object p0) => default;
	public virtual dynamic SetAreas(object p0) => default;
	public virtual dynamic SetExtending(object p0) => default;
	public virtual dynamic SetHighlight(object p0) => default;
	public virtual dynamic SetRemote(object p0) => default;
public interface ITarget
{
	global::SpreadsheetGear.IWorksheet Worksheet { get => default; }
	void ClearAdjuster() { }
	void SetAdjuster(global::SpreadsheetGear.Controls.SelectionAdjuster adjuster) { }
}
}
public class SelectionHitTarget
{
	public SelectionHitTarget() { }
	public virtual dynamic Reset() => default;
public class Touch
{
	public Touch() { }
	public virtual dynamic IsDragging() => default;
}
}
public class ShapeBounds
{
	public ShapeBounds() { }
	public ShapeBounds(object p0, object p1, object p2, object p3, object p4) { }
	public virtual dynamic Bottom() => default;
	public virtual dynamic BottomPoints() => default;
	public virtual dynamic FlipHorizontal() => default;
	public virtual dynamic FlipVertical() => default;
	public virtual dynamic Left() => default;
	public virtual dynamic LeftPoints() => default;
	public virtual dynamic Right() => default;
	public virtual dynamic RightPoints() => default;
	public virtual dynamic Top() => default;
	public virtual dynamic TopPoints() => default;
}
public class ShapeDragOptions
{
	public ShapeDragOptions() { }
	public virtual dynamic IsMove() => default;
}
public class ShapeGroupInfo
{
	public ShapeGroupInfo() { }
	public virtual dynamic IsLocked() => default;
}
public class ShapeLayer
{
	public ShapeLayer() { }
	public virtual dynamic Adorners() => default;
	public virtual dynamic AffectsCells() => default;
	public virtual dynamic AffectsOutline() => default;
	public virtual dynamic AffectsShapes() => default;
	public virtual dynamic HasPendingChanges() => default;
	public virtual dynamic Invalidate(object p0, object p1, object p2) => default;
	public virtual dynamic NeedsAdornerUpdate() => default;
}
public class ShapeRangeImpl
{
	public ShapeRangeImpl() { }
	public virtual dynamic GetGroupInfo() => default;
}
public class SplitBarLayout
{
	public SplitBarLayout() { }
	public SplitBarLayout(object p0) { }
	public virtual dynamic Apply(object p0) => default;
	public virtual dynamic Attach(object p0) => default;
	public virtual dynamic Update(object p0, object p1, object p2, object p3, object p4) => default;
}
public class TextOverflow
{
	public TextOverflow() { }
	public virtual dynamic HasEntries() => default;
	public virtual dynamic IsValid() => default;
	public virtual dynamic Touch() => default;
}
public class UiDispatcher
{
	public UiDispatcher() { }
	public static dynamic For(object p0) => default;
}
public class Validate
{
	public Validate() { }
	public static dynamic Column(object p0) => default;
	public static dynamic Row(object p0) => default;
}
public class VisualLayer
{
	public VisualLayer() { }
	public virtual dynamic Dispose() => default;
}
public enum ChangeKind { RangeSelector }
public enum DirtyFlags { Layout, Selection, Panes, Cells, Highlight, Shapes, Outline, Headers, Overlay, Scroll }
public enum DirtyScope { Bounds }
public enum EditNotification { PaneActivated, SelectionChanged, SelectionRejected, ShapesDeselected }
public enum HistoryMode { Transient, Off }
public enum HitTargetKind { Selection, TouchSelection, RowHeader, TouchRowHeader, Outline, TouchOutline, ColumnHeader, TouchColumnHeader, Corner }
public enum LayoutParts { All, Cells }
public enum PaneLookup { Active }
public enum RevealMode { Refresh, EnsureVisible, None }
public enum ScrollStep { Back, Forward }
public enum ShapeChanges { All, None, Outline }
public enum ShapeKind { Comment }
public enum ShapeParts { All, Text, Position }
public enum TooltipIcon { None }
public enum TooltipKind { InputMessage }
public interface IInputMessageHost
{
	dynamic ShowsInputMessages() => default;
}
public interface IPaneHost
{
	bool CanHandlePointer(global::SpreadsheetGear.Controls.PointerInfo point) => default;
	bool MoveShapes(global::SpreadsheetGear.Shapes.IShapeRange shapes, global::System.Collections.Generic.List<global::SpreadsheetGear.Controls.ShapeBounds> boundsList, int deltaLeft, int deltaTop, int deltaRight, int deltaBottom, global::SpreadsheetGear.Controls.ShapeDragOptions options) => default;
	global::SpreadsheetGear.Controls.MeasureContext AcquireMeasureContext() => default;
	global::SpreadsheetGear.Controls.PaneLayer GetPaneLayer(global::SpreadsheetGear.UiContext context, int index) => default;
	global::SpreadsheetGear.Controls.PointerInfo ClampToPane(global::SpreadsheetGear.Controls.PointerInfo point) => default;
	global::SpreadsheetGear.Shapes.IShapeRange ShapeSelection { get => default; }
	global::SpreadsheetGear.Shapes.IShapes Shapes { get => default; }
	global::SpreadsheetGear.Shapes.PixelRect GetShapeAnchorRect(global::SpreadsheetGear.Shapes.IShape shape, int paneIndex, bool unscrolled, out int anchorOffset) { anchorOffset = default; return default; }
	global::System.Collections.Generic.List<global::SpreadsheetGear.Controls.ShapeBounds> GetShapeBounds(global::SpreadsheetGear.Shapes.IShapeRange shapes) => default;
	global::System.Threading.Tasks.Task ApplyActivePaneSelectionAsync(global::SpreadsheetGear.UiContext context) => default;
	global::System.Threading.Tasks.Task AutoScrollAsync(global::SpreadsheetGear.UiContext context, global::SpreadsheetGear.Controls.PointerInfo point) => default;
	global::System.Threading.Tasks.Task CapturePaneAtAsync(global::SpreadsheetGear.UiContext context, global::SpreadsheetGear.Controls.PointerInfo point) => default;
	global::System.Threading.Tasks.Task CompleteSelectionAsync(global::SpreadsheetGear.UiContext context, global::SpreadsheetGear.Controls.RevealMode mode) => default;
	global::System.Threading.Tasks.Task RevealShapeAsync(global::SpreadsheetGear.UiContext context, global::SpreadsheetGear.Shapes.IShape shape) => default;
	global::System.Threading.Tasks.Task<global::System.Tuple<global::SpreadsheetGear.Controls.PaneLayer, global::SpreadsheetGear.ViewPane>> FindShapeLayerAsync(global::SpreadsheetGear.UiContext context, global::SpreadsheetGear.Controls.VisualLayer target, global::SpreadsheetGear.Shapes.IShape shape, bool create) => default;
	void ReleaseMeasureContext() { }
	void ReleasePane() { }
	void SelectShapes(global::SpreadsheetGear.Shapes.IShapeRange shapes) { }
	void ToViewCoordinates(global::SpreadsheetGear.Controls.PaneLayer layer, int paneIndex, ref int x, ref int y) { }
}
public interface ISheetPaneHost
{
}
}
namespace SpreadsheetGear.Data
{
public class AutofitCached
{
	public AutofitCached() { }
	public AutofitCached(object p0) { }
}
}
namespace SpreadsheetGear.Drawing
{
public class AbstractShapeHelper
{
	public AbstractShapeHelper() { }
	internal virtual global::SpreadsheetGear.Drawing.MouseWorkbookCursor Cursor { get; set; }
	internal virtual void OnCreateUIElement(global::SpreadsheetGear.Shapes.IShape newShape) { }
	internal virtual void OnInitAndUpdate(global::SpreadsheetGear.Drawing.FormulaUpdateFeedback feedback) { }
	internal virtual void OnUpdate(global::SpreadsheetGear.Drawing.FormulaUpdateFeedback feedback, global::SpreadsheetGear.Drawing.Update updateFeedback) { }
	internal virtual void OnUpdateUIElement(global::SpreadsheetGear.Drawing.InternalRectangle bounds) { }
	public AbstractShapeHelper(object p0, object p1, object p2) { }
	public virtual dynamic AllowShapeEvents(object p0) => default;
	public virtual dynamic Bounds() => default;
	public virtual dynamic CheckAccess(object p0, global::System.Action<dynamic> p1) => default;
	public virtual dynamic CursorView { get; set; }
	public virtual dynamic FormControl { get; set; }
	public virtual dynamic FormControlDrawingPanel { get; set; }
	public virtual dynamic FormControlValueChanged(object p0, object p1) => default;
	public virtual dynamic GetCellBounds(object p0, ref int p1) => default;
	public virtual dynamic GetSelectedIndex() => default;
	public virtual dynamic HasFormControlDrawing { get; set; }
	public virtual dynamic Height { get; set; }
	public virtual dynamic Inc() => default;
	public virtual dynamic IsDeleted { get; set; }
	public virtual dynamic IsEditable { get; set; }
	public virtual dynamic IsInUpdate { get; set; }
	public virtual dynamic IsMouseCaptured { get; set; }
	public virtual dynamic ListSource() => default;
	public virtual dynamic Max() => default;
	public virtual dynamic Min() => default;
	public virtual dynamic OnCreateUIElement(object p0) => default;
	public virtual dynamic OnUpdate(object p0, object p1) => default;
	public virtual dynamic OnUpdateUIElement(object p0) => default;
	public virtual dynamic Shape { get; set; }
	public virtual dynamic Width { get; set; }
}
public class AutoFilterState
{
	public AutoFilterState() { }
	public virtual dynamic IsFiltered { get; set; }
	public virtual dynamic Refresh() => default;
}
public class Characters
{
	public Characters() { }
	public virtual dynamic DangerousGetFont() => default;
}
public class ChartRenderer
{
	public ChartRenderer() { }
}
public class ColorHelper
{
	public ColorHelper() { }
	public static dynamic GetFillColor(object p0) => default;
	public static dynamic GetFontColor(object p0) => default;
}
public class DesktopHelper
{
	public DesktopHelper() { }
	public static dynamic GetHorizontalAlignment(object p0) => default;
	public static dynamic GetVerticalAlignment(object p0) => default;
	public static dynamic SetAlignment(object p0, object p1, object p2) => default;
	public static dynamic SetCachingForFormControl(object p0, object p1) => default;
	public static dynamic SetCanvasBounds(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic SetFont(object p0, object p1, object p2) => default;
	public static dynamic SetFont(object p0, object p1, object p2, object p3) => default;
	public static dynamic SetForegroundChecked(object p0, object p1) => default;
	public static dynamic SetValueParamsChecked(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public static dynamic SetValueParamsChecked(object p0, object p1, object p2, object p3, object p4, object p5, object p6) => default;
	public static dynamic ShapeFontToInternalShapeFont(object p0, object p1, out global::SpreadsheetGear.Drawing.InternalShapeFont p2, out global::SpreadsheetGear.Drawing.InternalColor p3) { p2 = default; p3 = default; return default; }
}
public class DropDownButtonEvents
{
	public DropDownButtonEvents() { }
	public virtual dynamic ReplaceClickHandler(object p0, object p1) => default;
}
public class FormControlBackground
{
	public FormControlBackground() { }
	public virtual dynamic SetBounds(object p0) => default;
}
public class FormControlBackgroundBase : global::SpreadsheetGear.Drawing.FormControlBackground
{
	public FormControlBackgroundBase() { }
	public virtual dynamic SetFormControlStyle(object p0, object p1, object p2) => default;
	public virtual dynamic UIElement { get; set; }
}
public class FormControlFormulaUpdateFeedback : global::SpreadsheetGear.Drawing.FormulaUpdateFeedback
{
	public FormControlFormulaUpdateFeedback() { }
	public virtual dynamic AddFormControl(object p0) => default;
}
public class FormControlShapesManager
{
	public FormControlShapesManager() { }
}
public class FormulaUpdateFeedback
{
	public FormulaUpdateFeedback() { }
	public virtual dynamic GetBaseFont() => default;
	public virtual dynamic GetFormControlBrush(object p0, object p1) => default;
	public virtual dynamic GetLinePen(object p0) => default;
}
public class GlyphInfo
{
	public GlyphInfo() { }
	public virtual dynamic Found { get; set; }
	public virtual dynamic IsSpace { get; set; }
	public virtual dynamic character { get; set; }
	public virtual dynamic glyphIndex { get; set; }
	public virtual dynamic widthFontUnits { get; set; }
}
public class HotSpotArgs
{
	public HotSpotArgs() { }
	public virtual dynamic Handled { get; set; }
	public virtual dynamic HotSpot { get; set; }
}
public class ImageInternal
{
	public ImageInternal() { }
	internal virtual void Dispose() { }
}
public class InternalBrush
{
	public InternalBrush() { }
}
public class InternalColor
{
	public InternalColor() { }
}
public class InternalFont
{
	public InternalFont() { }
}
public class InternalPen
{
	public InternalPen() { }
}
public class InternalRectangle
{
	public InternalRectangle() { }
	public InternalRectangle(object p0, object p1, object p2, object p3) { }
	public virtual dynamic Bottom { get; set; }
	public virtual dynamic Left { get; set; }
	public virtual dynamic Right { get; set; }
	public virtual dynamic Top { get; set; }
}
public class InternalShapeFont
{
	public InternalShapeFont() { }
}
public class Matrix
{
	public Matrix() { }
	public virtual dynamic M11 { get; set; }
	public virtual dynamic M12 { get; set; }
	public virtual dynamic M21 { get; set; }
	public virtual dynamic M22 { get; set; }
	public virtual dynamic OffsetX { get; set; }
	public virtual dynamic OffsetY { get; set; }
}
public class MouseWorkbookCursor
{
	public MouseWorkbookCursor() { }
}
public class Painters
{
	public Painters() { }
public class EditorPainter
{
	public EditorPainter() { }
	public virtual dynamic Draw(object p0, object p1) => default;
	public virtual dynamic HasObjectsToPaint() => default;
	public virtual dynamic Layout(object p0) => default;
}
}
public class PenInternal
{
	public PenInternal() { }
	internal virtual bool IsEqual(global::SpreadsheetGear.Drawing.PenInternal other) => default;
	internal virtual float Thickness { get; set; }
	internal virtual global::SpreadsheetGear.Color Color { get; set; }
	internal virtual void Dispose() { }
	internal virtual void Initialize() { }
}
public class Picture
{
	public Picture() { }
}
public class PointF
{
	public PointF() { }
	public PointF(object p0, object p1) { }
	public virtual dynamic X { get; set; }
	public virtual dynamic Y { get; set; }
}
public class PrintArea
{
	public PrintArea() { }
	public virtual dynamic GetPageSetup() => default;
	public virtual dynamic GetPrintableSize() => default;
	public virtual dynamic IsPrinting() => default;
	public virtual dynamic Settings() => default;
	public virtual dynamic Sheets() => default;
}
public class PrintableJob
{
	public PrintableJob() { }
	public PrintableJob(object p0) { }
	public virtual dynamic BeginPrint() => default;
	public virtual dynamic BeginPrintPrintSetup(object p0) => default;
	public virtual dynamic CollectScatteredPrintables(object p0) => default;
	public virtual dynamic CollectSheetPages(object p0, object p1) => default;
	public virtual dynamic EndPrint() => default;
	public virtual dynamic GetFirstPrintArea() => default;
	public virtual dynamic GetFirstPrintSetup() => default;
	public virtual dynamic GetPageCount() => default;
	public virtual dynamic GetPageSetupInitialized() => default;
	public virtual dynamic GetPrintSetup(object p0) => default;
	public virtual dynamic GetPrintSetupCount() => default;
	public virtual dynamic GetScatteredPrintablesCount() => default;
	public virtual dynamic PrintPrintSetup(object p0) => default;
	public virtual dynamic ResetPageNumber() => default;
}
public class Rectangle
{
	public Rectangle() { }
	public Rectangle(object p0, object p1, object p2, object p3) { }
	public static implicit operator global::SpreadsheetGear.Drawing.Rectangle(global::System.Drawing.Rectangle value) => default;
	public static implicit operator global::System.Drawing.Rectangle(global::SpreadsheetGear.Drawing.Rectangle value) => default;
	public virtual dynamic Height { get; set; }
	public virtual dynamic Width { get; set; }
	public virtual dynamic X { get; set; }
	public virtual dynamic Y { get; set; }
}
public class RectangleF
{
	public RectangleF() { }
	public RectangleF(object p0, object p1, object p2, object p3) { }
	public static dynamic FromLTRB(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic Bottom { get; set; }
	public virtual dynamic Height { get; set; }
	public virtual dynamic Left { get; set; }
	public virtual dynamic Right { get; set; }
	public virtual dynamic Top { get; set; }
	public virtual dynamic Width { get; set; }
}
public class RendererFactory
{
	public RendererFactory() { }
	internal virtual dynamic NewRenderer(global::SpreadsheetGear.Drawing.Rectangle clipRect, global::SpreadsheetGear.Drawing.Size size, bool printing) => default;
	internal virtual global::SpreadsheetGear.Drawing.ChartRenderer ChartRenderer() => default;
	internal virtual global::SpreadsheetGear.Drawing.IMatrix NewMatrix() => default;
	internal virtual global::SpreadsheetGear.Drawing.Picture NewPicture(global::SpreadsheetGear.Printing.IGraphic graphic) => default;
	internal virtual global::SpreadsheetGear.Drawing.Picture NewPicture(global::SpreadsheetGear.Shapes.IPictureFormat pictureFormat) => default;
	internal virtual global::SpreadsheetGear.Drawing.ShapePath NewShapePath() => default;
	internal virtual global::SpreadsheetGear.Drawing.ShapePath NewShapePath(global::SpreadsheetGear.Shapes.AutoShapeType autoShapeType) => default;
	internal virtual global::SpreadsheetGear.Drawing.ShapePath NewShapePath(global::SpreadsheetGear.Shapes.AutoShapeType autoShapeType, bool flag) => default;
	internal virtual global::SpreadsheetGear.Drawing.ShapePath NewShapePath(global::SpreadsheetGear.Shapes.ShapeType shapeType) => default;
	internal virtual int KnownColorToArgb(global::SpreadsheetGear.Color.KnownColor knownColor) => default;
	internal virtual void InitializePageSetup(global::SpreadsheetGear.IPageSetup pageSetup) { }
	internal virtual void TransformShapePath(global::SpreadsheetGear.Drawing.ShapePath path, global::SpreadsheetGear.RectF bounds, double rotation, bool flipHorizontal, bool flipVertical) { }
	public RendererFactory(object p0) { }
}
public class ShapeDictionary
{
	public ShapeDictionary() { }
}
public class ShapePath : global::PathShape
{
	public ShapePath() { }
}
public class Size
{
	public Size() { }
	public static implicit operator global::SpreadsheetGear.Drawing.Size(global::System.Drawing.Size value) => default;
	public virtual dynamic Height { get; set; }
	public virtual dynamic Width { get; set; }
}
public class SizeF
{
	public SizeF() { }
	public SizeF(object p0, object p1) { }
	public virtual dynamic Height { get; set; }
	public virtual dynamic Width { get; set; }
}
public class TextLine
{
	public TextLine() { }
}
public class ThreadAssert
{
	public ThreadAssert() { }
public enum Source { FormControlValueChanged, FormControlSelectionChanged, FormControlButtonClick, FormControlMouseDown, FormControlPreviewMouseDown, FormControlCheckStateChanged }
}
public class ThreadAssertHelper
{
	public ThreadAssertHelper() { }
	public static dynamic GetValue<T0>(object p0) => default;
	public static dynamic GetValue<T0>(object p0, object p1) => default;
	public static dynamic SetData(object p0, object p1) => default;
}
public class TransformInternal
{
	public TransformInternal() { }
	internal virtual void Dispose() { }
	internal virtual void Reset() { }
	internal virtual void Rotate(double angle) { }
	internal virtual void Rotate(double angle, double x, double y) { }
	internal virtual void Transform(double sourceX, double sourceY, out double x, out double y) { x = default; y = default; }
	internal virtual void Transform(global::SpreadsheetGear.Drawing.PointF[] points) { }
	internal virtual void Translate(double x, double y) { }
}
public class UIElementHelper
{
	public UIElementHelper() { }
	public static dynamic CreateContent(object p0) => default;
	public static dynamic FillItems(object p0, object p1) => default;
	public static dynamic GetHotSpot(object p0, object p1) => default;
	public static dynamic GetHotSpot(object p0, object p1, object p2) => default;
	public static dynamic GetWpfCursor(object p0, object p1) => default;
	public static dynamic IsUIElementAncestorOfKeyboardFocus(object p0) => default;
	public static dynamic SetHandled(object p0, object p1) => default;
	public static dynamic SetOrientationChecked(object p0, object p1) => default;
	public static dynamic SetToggleButtonSettings(object p0, object p1, object p2, object p3) => default;
}
public partial class UIHelper
{
	public UIHelper() { }
	public static dynamic GetExcelDrawingMLType(object p0) => default;
	public static dynamic IsDynamicExcelDrawingML(object p0) => default;
}
public class 㗝
{
	public 㗝() { }
	public virtual dynamic __nb1fc52e581a17bb45e0b942f() => default;
	public virtual dynamic __nf948e5fa7573f70eb0bf311f() => default;
	public 㗝(object p0) { }
public interface __nd3d5aef8d9089b9a45e08a37
{
}
}
public class 嬐
{
	public 嬐() { }
}
public partial interface 寂
{
}
public enum ExcelDrawingMLType { Dropdown, Combo }
public enum HOTSPOT { Text, DoubleClick }
public enum RendererType { Wpf }
public enum Update { Text, Data }
public enum Worksheet { ProtectContents }
public interface IBrush
{
	dynamic CreateBrushInternal() => default;
	dynamic IsShareable() => default;
	dynamic SetBrushInternal(object p0) => default;
}
public interface ICharacters
{
	dynamic Font { get => default; set { } }
	dynamic Text { get => default; set { } }
}
public interface IGradientBrush
{
}
public interface IMatrix
{
}
public interface IPrintCallback
{
	bool ProvidesPageNumber { get => default; }
	bool ProvidesPageRect { get => default; }
	global::SpreadsheetGear.IGraphics Graphics { get => default; }
	int ScatteredPrintablesCount { get => default; }
	int SheetPrintablesCount { get => default; }
	void GetPageInfo(out global::SpreadsheetGear.RectF bounds, out int hardMarginX, out int hardMarginY) { bounds = default; hardMarginX = default; hardMarginY = default; }
	void ResetGraphics() { }
}
public interface IPrintableSource
{
	dynamic GetObject() => default;
}
public interface IWorksheetReadOnly
{
	dynamic RefreshChartDataFunctionValues() => default;
}
}
namespace SpreadsheetGear.Drawing.Charts
{
public class WpfPicture
{
	public WpfPicture() { }
	public static dynamic Create(object p0) => default;
}
}
namespace SpreadsheetGear.Drawing.Charts.CellValues
{
public class WpfShapePath
{
	public WpfShapePath() { }
	public static dynamic Create() => default;
	public static dynamic Create(object p0) => default;
	public static dynamic Create(object p0, object p1) => default;
}
}
namespace SpreadsheetGear.Drawing.Renderer
{
public enum UIJobAccess { ReadWrite }
}
namespace SpreadsheetGear.Drawing.Text
{
public enum UIJobException { ThrowOnInvalidThread }
}
namespace SpreadsheetGear.Events
{
public class 暉
{
	public 暉() { }
	internal virtual bool 傢() => default;
	internal virtual bool 卪(global::㰟 A_0) => default;
	internal virtual global::SpreadsheetGear.䈈 僻(global::㰟 A_0) => default;
	internal virtual global::System.Threading.Tasks.Task 剟(global::ᡐ A_0, bool A_1) => default;
	internal virtual global::System.Threading.Tasks.Task 劸(global::ᡐ A_0, global::㰟 A_1) => default;
	internal virtual global::System.Threading.Tasks.Task 匑(global::ᡐ A_0, global::㰟 A_1) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> 兔(global::ᡐ A_0, global::㰟 A_1) => default;
	internal virtual global::System.Threading.Tasks.Task<global::攥> 冭(global::ᡐ A_0, global::㰟 A_1) => default;
	internal virtual global::System.Threading.Tasks.Task<global::攥> 分(global::ᡐ A_0, global::㰟 A_1) => default;
	public virtual dynamic __n6e5d7e7008e69f84254b6691 { get; set; }
	public virtual dynamic __nd7c2d6609dfc1f24263e80b6 { get; set; }
	public virtual dynamic eca() => default;
	public virtual dynamic eca(object p0) => default;
	public virtual dynamic ecf() => default;
	public virtual dynamic ecg() => default;
	public virtual dynamic ecj() => default;
	public virtual dynamic ecl(object p0) => default;
	public virtual dynamic edu() => default;
	public virtual dynamic edv() => default;
	public virtual dynamic edw() => default;
	public virtual dynamic 冭(object p0, object p1) => default;
	public virtual dynamic 分(object p0, object p1) => default;
	public virtual dynamic 劸(object p0, object p1) => default;
	public virtual dynamic 匑(object p0, object p1) => default;
	public 暉(object p0, object p1) { }
}
}
namespace SpreadsheetGear.Formatting
{
public class WorkbookViewImpl
{
	public WorkbookViewImpl() { }
public interface IParent
{
}
public interface IParent2
{
}
}
}
namespace SpreadsheetGear.Interop
{
public class Rect
{
	public Rect() { }
	public Rect(object p0, object p1, object p2, object p3) { }
}
public enum LayoutUpdateLocations { Viewport }
public interface IDrawingContextInternal
{
	dynamic ResetUIElementSurface() => default;
	dynamic SetUIElementSurface(object p0) => default;
}
}
namespace SpreadsheetGear.Layout
{
public class ActionType
{
	public ActionType() { }
	public static implicit operator global::SpreadsheetGear.InvalidateGUIType(global::SpreadsheetGear.Layout.ActionType value) => default;
}
}
namespace SpreadsheetGear.Printing
{
public enum PrintWhat { ActiveSheet, Selection, Worksheet, Sheet, Workbook, CurrentSelection, EntireWorkbook }
public partial interface IGraphic
{
}
}
namespace SpreadsheetGear.Shapes
{
partial interface IShape { 
	dynamic BottomRightCell { get => default; set { } }
	dynamic Chart { get => default; set { } }
	dynamic Fill { get => default; set { } }
	dynamic FormControlType { get => default; set { } }
	dynamic HasChart { get => default; set { } }
	dynamic ID { get => default; set { } }
	dynamic IsDisposed { get => default; set { } }
	dynamic Left { get => default; set { } }
	dynamic Line { get => default; set { } }
	dynamic Name { get => default; set { } }
	dynamic TextFrame { get => default; set { } }
	dynamic Top { get => default; set { } }
	dynamic TopLeftCell { get => default; set { } }
	dynamic Type { get => default; set { } }
	dynamic Visible { get => default; set { } }
} 
partial interface IShapeRange { 
	dynamic AutoShapeType { get => default; set { } }
	dynamic BringForward() => default;
	dynamic BringToFront() => default;
	dynamic Count { get => default; set { } }
	dynamic Delete() => default;
	dynamic Fill { get => default; set { } }
	dynamic Group() => default;
	dynamic Height { get => default; set { } }
	dynamic IsDisposed { get => default; set { } }
	dynamic Left { get => default; set { } }
	dynamic Line { get => default; set { } }
	dynamic LockAspectRatio { get => default; set { } }
	dynamic Locked { get => default; set { } }
	dynamic Placement { get => default; set { } }
	dynamic PrintObject { get => default; set { } }
	dynamic SendBackward() => default;
	dynamic SendToBack() => default;
	dynamic ShapeType { get => default; set { } }
	dynamic TextFrame { get => default; set { } }
	dynamic Top { get => default; set { } }
	dynamic Ungroup() => default;
	dynamic Width { get => default; set { } }
	dynamic this[params object[] index] { get => default; set { } }
} 
partial interface IShapes { 
	dynamic AddChart(object p0, object p1, object p2, object p3) => default;
	dynamic AddFormControl(object p0, object p1, object p2, object p3, object p4) => default;
	dynamic AddLine(object p0, object p1, object p2, object p3) => default;
	dynamic AddPicture(object p0, object p1, object p2) => default;
	dynamic AddPicture(object p0, object p1, object p2, object p3, object p4) => default;
	dynamic AddShape(object p0, object p1, object p2, object p3, object p4) => default;
	dynamic AddTextBox(object p0, object p1, object p2, object p3) => default;
	dynamic Count { get => default; set { } }
	dynamic GetShapeRange(object p0) => default;
	dynamic this[params object[] index] { get => default; set { } }
} 
public class AbstractBorder
{
	public AbstractBorder() { }
	public virtual dynamic LineStyle { get; set; }
	public virtual dynamic SetBorderColor(object p0) => default;
	public virtual dynamic Weight { get; set; }
}
public class ArgumentHelper
{
	public ArgumentHelper() { }
	public static dynamic SetArgument(object p0, object p1) => default;
}
public partial class ArrowheadStyle
{
	public ArrowheadStyle() { }
}
public class AutoShape
{
	public AutoShape() { }
}
public class BrushInternal
{
	public BrushInternal() { }
	public virtual dynamic Initialize() => default;
}
public class CellRefEventArgs
{
	public CellRefEventArgs() { }
	public CellRefEventArgs(object p0) { }
	public virtual dynamic Exclusive { get; set; }
	public virtual dynamic Handled { get; set; }
	public virtual dynamic Key { get; set; }
}
public partial class ColorFormat
{
	public ColorFormat() { }
	public virtual dynamic SetColor(object p0) => default;
}
public class ColumnResizeTrackerImp
{
	public ColumnResizeTrackerImp() { }
	public ColumnResizeTrackerImp(object p0, object p1) { }
}
public class ControlUIJob : global::SpreadsheetGear.UIJobBase
{
	public ControlUIJob() { }
	public static implicit operator global::SpreadsheetGear.UIJob(global::SpreadsheetGear.Shapes.ControlUIJob value) => default;
	public virtual dynamic GetUsageLocks() => default;
	public virtual dynamic UsageLocksToAdd(object p0) => default;
}
public class Dialogs
{
	public Dialogs() { }
	public static dynamic ShowMessageAsync(object p0, object p1) => default;
}
public class EditedTextBox
{
	public EditedTextBox() { }
}
public class EditorDispatcher
{
	public EditorDispatcher() { }
	public static global::SpreadsheetGear.Shapes.EditorDispatcher From(object p0) => default;
	public virtual dynamic InvokeAsync(object p0) => default;
}
public class FormattedText
{
	public FormattedText() { }
}
public class GraphicsCoreImpl
{
	public GraphicsCoreImpl() { }
}
public class GraphicsInternal
{
	public GraphicsInternal() { }
	internal virtual byte[] ResizePicturePreservingAspectRatio(byte[] bytes) => default;
	internal virtual void GetImageSizeRotationClip(global::SpreadsheetGear.Shapes.IPictureFormat format, out double actualWidthInPoints, out double actualHeightInPoints, out double rotationInDegrees, out double clipPcnt) { actualWidthInPoints = default; actualHeightInPoints = default; rotationInDegrees = default; clipPcnt = default; }
	public virtual dynamic SetImageData(object p0) => default;
}
public class MouseEventInfo
{
	public MouseEventInfo() { }
	public MouseEventInfo(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7) { }
	public virtual dynamic Alt { get; set; }
	public virtual dynamic Button { get; set; }
	public virtual dynamic Clicks { get; set; }
	public virtual dynamic Control { get; set; }
	public virtual dynamic Delta { get; set; }
	public virtual dynamic Shift { get; set; }
	public virtual dynamic X { get; set; }
	public virtual dynamic Y { get; set; }
}
public class OwnerTasks
{
	public OwnerTasks() { }
	public static dynamic Completed { get; set; }
	public static dynamic Track(object p0, object p1) => default;
}
public partial class PixelRect
{
	public PixelRect() { }
	public PixelRect(object p0, object p1, object p2, object p3) { }
	public virtual dynamic Bottom { get; set; }
	public virtual dynamic IsEmpty() => default;
	public virtual dynamic Left { get; set; }
	public virtual dynamic Right { get; set; }
	public virtual dynamic Top { get; set; }
}
public enum PresetGradientType { Mixed, EarlySunset, LateSunset, CalmWater, GoldII, ChromeII, RainbowII }
public class RenderingsParent
{
	public RenderingsParent() { }
}
public class RowResizeTrackerImp
{
	public RowResizeTrackerImp() { }
	public RowResizeTrackerImp(object p0, object p1) { }
}
public class ScrollTrackerImp
{
	public ScrollTrackerImp() { }
	internal virtual global::SpreadsheetGear.Shapes.MouseEventInfo AdjustMouse(global::SpreadsheetGear.Shapes.MouseEventInfo info) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> HandleMouse(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.Shapes.MouseEventInfo info) => default;
	public ScrollTrackerImp(object p0) { }
	public virtual dynamic HandleMouse(object p0, object p1) => default;
	public virtual dynamic Layout { get; set; }
	public virtual dynamic WorkbookViewBase { get; set; }
}
public class SelectionTrackerImp
{
	public SelectionTrackerImp() { }
	public SelectionTrackerImp(object p0, object p1) { }
}
public class ShapeActionTrackerImp
{
	public ShapeActionTrackerImp() { }
	internal virtual global::System.Threading.Tasks.Task FireShapeAction(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.Shapes.IShape shape, bool singleClick) => default;
	public ShapeActionTrackerImp(object p0, object p1) { }
	public virtual dynamic WorkbookViewBase { get; set; }
}
public class ShapeAdjustTrackerImp
{
	public ShapeAdjustTrackerImp() { }
	public ShapeAdjustTrackerImp(object p0, object p1) { }
}
public class ShapeData
{
	public ShapeData() { }
public class Part
{
	public Part() { }
}
}
public class ShapeFormatting
{
	public ShapeFormatting() { }
	public static dynamic GetColor(object p0) => default;
	public static dynamic GetFontColor(object p0) => default;
	public static dynamic GetTextRuns(object p0, ref global::SpreadsheetGear.Shapes.TextRunBuilder p1, out global::SpreadsheetGear.Shapes.TextRunBuilder.Run[] p2) { p2 = default; return default; }
}
public class ShapeHost
{
	public ShapeHost() { }
}
public class ShapeMoveTrackerImp
{
	public ShapeMoveTrackerImp() { }
	public ShapeMoveTrackerImp(object p0, object p1) { }
}
public class ShapeProtection
{
	public ShapeProtection() { }
	public static dynamic IsLocked(object p0) => default;
}
public class ShapeRange : global::SpreadsheetGear.Shapes.IShapeRange
{
	public ShapeRange() { }
	public virtual dynamic Sheet { get; set; }
}
public class ShapeResizeTrackerImp
{
	public ShapeResizeTrackerImp() { }
	public ShapeResizeTrackerImp(object p0, object p1) { }
}
public class ShapeRotateTrackerImp
{
	public ShapeRotateTrackerImp() { }
	public ShapeRotateTrackerImp(object p0, object p1) { }
}
public class ShapeSelectTrackerImp
{
	public ShapeSelectTrackerImp() { }
	public ShapeSelectTrackerImp(object p0, object p1) { }
}
public class ShapeState
{
	public ShapeState() { }
	internal virtual bool CanEdit { get; set; }
	internal virtual global::SpreadsheetGear.Color InputColor { get; set; }
	internal virtual global::SpreadsheetGear.Color InputLineColor { get; set; }
	internal virtual global::SpreadsheetGear.Color TextColor { get; set; }
	internal virtual global::SpreadsheetGear.Shapes.FormattedText Text { get; set; }
	internal virtual void Dispose() { }
	internal virtual void GetTextRuns(out global::SpreadsheetGear.Shapes.TextRunBuilder.Run[] runs) { runs = default; }
	public ShapeState(object p0, object p1) { }
	public virtual dynamic EditedText { get; set; }
}
public partial class ShapeView
{
	public ShapeView() { }
	public virtual dynamic GetScale() => default;
}
public class ShapeViewHostImp
{
	public ShapeViewHostImp() { }
	internal virtual bool IsStatic { get; set; }
	internal virtual global::SpreadsheetGear.Shapes.ShapeVisual CreateFillVisual(global::SpreadsheetGear.Shapes.ShapeData.Part part, global::SpreadsheetGear.Shapes.IShape shape) => default;
	internal virtual global::SpreadsheetGear.Shapes.ShapeVisual CreateLineVisual(global::SpreadsheetGear.Shapes.ShapeData.Part part, global::SpreadsheetGear.Shapes.IShape shape) => default;
	public ShapeViewHostImp(object p0) { }
	public virtual dynamic Owner { get; set; }
	public virtual dynamic Scale { get; set; }
}
public class ShapeVisual
{
	public ShapeVisual() { }
}
public class ShapeVisualFactory
{
	public ShapeVisualFactory() { }
	public static dynamic CreateFill(object p0, object p1, object p2, object p3) => default;
	public static dynamic CreateLine(object p0, object p1, object p2, object p3) => default;
}
public class Sheet : global::SpreadsheetGear.ISheet
{
	public Sheet() { }
	public virtual dynamic GetWorkbookSet() => default;
public class Range : global::SpreadsheetGear.IRange
{
	public Range() { }
	global::SpreadsheetGear.IHyperlinks global::SpreadsheetGear.IRange.Hyperlinks { get => default; }
	global::SpreadsheetGear.IRange global::SpreadsheetGear.IRange.Columns { get => default; }
	global::SpreadsheetGear.IRange global::SpreadsheetGear.IRange.Find(object what, global::SpreadsheetGear.IRange after, global::SpreadsheetGear.FindLookIn lookIn, global::SpreadsheetGear.LookAt lookAt, global::SpreadsheetGear.SearchOrder searchOrder, global::SpreadsheetGear.SearchDirection searchDirection, bool matchCase) => default;
	global::SpreadsheetGear.IRange global::SpreadsheetGear.IRange.Rows { get => default; }
	global::SpreadsheetGear.IRange global::SpreadsheetGear.IRange.this[int row, int column] { get => default; }
	global::SpreadsheetGear.IRange global::SpreadsheetGear.IRange.this[int row1, int column1, int row2, int column2] { get => default; }
	global::SpreadsheetGear.IRange global::SpreadsheetGear.IRange.this[string address] { get => default; }
	global::SpreadsheetGear.IStyle global::SpreadsheetGear.IRange.Style { get => default; }
	global::SpreadsheetGear.NumberFormatType global::SpreadsheetGear.IRange.NumberFormatType { get => default; }
	global::SpreadsheetGear.ValueType global::SpreadsheetGear.IRange.ValueType { get => default; }
	int global::SpreadsheetGear.IRange.Column { get => default; }
	int global::SpreadsheetGear.IRange.ColumnCount { get => default; }
	int global::SpreadsheetGear.IRange.Row { get => default; }
	int global::SpreadsheetGear.IRange.RowCount { get => default; }
	object global::SpreadsheetGear.IRange.Value { get => default; set { } }
	public virtual dynamic GetWorkbookSet() => default;
	string global::SpreadsheetGear.IRange.Address { get => default; }
	string global::SpreadsheetGear.IRange.GetAddress(bool rowAbsolute, bool columnAbsolute, global::SpreadsheetGear.ReferenceStyle referenceStyle, bool external, global::SpreadsheetGear.IRange relativeTo) => default;
	string global::SpreadsheetGear.IRange.NumberFormat { get => default; set { } }
	string global::SpreadsheetGear.IRange.Text { get => default; }
	void global::SpreadsheetGear.IRange.AutoFit() { }
	void global::SpreadsheetGear.IRange.Sort(global::SpreadsheetGear.SortOrientation sortOrientation, bool matchCase, params global::SpreadsheetGear.SortKey[] keys) { }
}
}
public class SplitterTrackerImp
{
	public SplitterTrackerImp() { }
	public SplitterTrackerImp(object p0) { }
}
public class TextEditFormat
{
	public TextEditFormat() { }
	public virtual dynamic ApplyTo(object p0) => default;
}
public class TextEditOptions
{
	public TextEditOptions() { }
}
public class TextRunBuilder
{
	public TextRunBuilder() { }
public class Run
{
	public Run() { }
}
}
public class UIElement
{
	public UIElement() { }
public class Container
{
	public Container() { }
	internal virtual global::SpreadsheetGear.UIElementKind Kind { get; set; }
	internal virtual void Release(global::SpreadsheetGear.RenderContext renderContext, global::SpreadsheetGear.RemoveMode mode) { }
	public virtual dynamic CreateAdorner(object p0, object p1) => default;
	public virtual dynamic CreateTracker(object p0, object p1) => default;
	public virtual dynamic PopTransform(object p0, object p1) => default;
	public virtual dynamic Prepare(object p0) => default;
	public virtual dynamic PushTransform(object p0, object p1) => default;
	public virtual dynamic Release(object p0, object p1) => default;
}
public class UIList<T0>
{
	public UIList() { }
public class SurfaceList
{
	public SurfaceList() { }
	internal virtual global::SpreadsheetGear.Shapes.UIElement CreateUIElement() => default;
	public virtual dynamic Count { get; set; }
	public virtual dynamic First { get; set; }
	public virtual dynamic RemoveUIElements(object p0, object p1) => default;
	public virtual dynamic ResetUIElementSurface(object p0, object p1) => default;
	public virtual dynamic SetUIElementSurface(object p0, object p1) => default;
	public virtual dynamic Surface { get; set; }
}
}
}
public class UIManagerRegistry
{
	public UIManagerRegistry() { }
	public static dynamic GetUIManager(object p0) => default;
}
public class ViewChange
{
	public ViewChange() { }
	public virtual dynamic IsResize() => default;
	public virtual dynamic Kind() => default;
	public virtual dynamic Selector() => default;
}
public class 婞
{
	public 婞() { }
	public virtual dynamic __n6e5d7e7008e69f84254b6691 { get; set; }
	public virtual dynamic gj { get; set; }
}
public partial interface 床 : global::SpreadsheetGear.Shapes.DesignerResult
{
}
public class 熩 : global::ᡐ, global::SpreadsheetGear.IUIJob
{
	public 熩() { }
}
public class 犴
{
	public 犴() { }
	public virtual dynamic ShowWorkbookDesigner(object p0, object p1, object p2, object p3, object p4, object p5, object p6) => default;
	public virtual dynamic 뉓(object p0) => default;
	public virtual dynamic 덞(object p0) => default;
	public virtual dynamic 뎷(object p0) => default;
	public virtual dynamic 됐(object p0, object p1, object p2, object p3, object p4, out string p5) { p5 = default; return default; }
}
public class 馱
{
	public 馱() { }
	public virtual dynamic __n31bf2dd0fe11c38dfb1669b9() => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf() => default;
	public virtual dynamic __n3dbd8a0ced0f8fcadc81d608() => default;
	public virtual dynamic __n9139585261fde91a8abefa0e() => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7() => default;
	public virtual dynamic __nb1fc52e581a17bb45e0b942f() => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c(object p0) => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c(object p0, object p1) => default;
	public virtual dynamic __nc2d5df78c1455fd4954029ed() => default;
	public virtual dynamic __nc7445d8d9791d5c6b618d16d() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1) => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0, object p1) => default;
}
public enum ArrowheadLength { Short, Medium, Long }
public enum ArrowheadSize { NarrowShort, NarrowMedium, NarrowLong, MediumShort, MediumLong, WideShort, WideMedium, WideLong }
public enum ArrowheadWidth { Narrow, Medium, Wide }
public enum AutoShapeType { Arc, Oval, FlowchartConnector, Parallelogram, Trapezoid, Diamond, IsoscelesTriangle, RightTriangle, Octagon, Hexagon, RegularPentagon, Cross, Rectangle, FlowchartOffpageConnector, FlowchartPreparation, FlowchartProcess, FlowchartDecision, FlowchartData, FlowchartManualOperation, FlowchartExtract, FlowchartMerge, FlowchartCollate, FlowchartSort, FlowchartManualInput, LeftArrow, UpArrow, DownArrow, LeftRightArrow, UpDownArrow, RightArrowCallout, LeftArrowCallout, UpArrowCallout, DownArrowCallout, LeftRightArrowCallout, UpDownArrowCallout, RightArrow, Mixed }
public enum CommitOptions { Quiet }
public enum EditorCreationFlags { StartTextEdit, Normal }
public enum FormControlType { Button, CheckBox, DropDown, GroupBox, Label, ListBox, OptionButton, ScrollBar, Spinner }
public enum Keys { Tab, Escape }
public enum LineDashStyle { Solid, SystemDot, SystemDash, SystemDashDot, DashDotDot, Dash, DashDot, LongDash, LongDashDot, LongDashDotDot }
public enum LineOuterMode { Unchanged, Automatic, Invisible, Modified }
public enum ShapeCommandLineOptions { None, ForeColor, DashStyle, Transparency, Weight, BeginArrowheadStyle, BeginArrowheadLength, EndArrowheadStyle, EndArrowheadLength }
public enum ShapeType { AutoShape, Comment, TextBox, FreeForm, Chart, Line, Picture, FormControl }
public enum ShapeZOrder { AboveChart, FloatingOnly, CellAnchoredFloatingBelowCellContents, CellAnchoredFloatingAboveCellContents }
public enum UI_STATE { ACTIVE_WORKBOOK_CHANGED }
public enum UndoableActionContext { UserInteraction }
public enum ValidationResult { KeepEditing, Accepted, Cancelled }
public enum 䩠 { NoScroll, ScrollIntoView, None, Reveal, DeferRefresh, Deferred }
public enum 䪹 { Clear, Replace, None, Single, Add, Locked, All, Toggle }
public interface ICustomControlFactory
{
	dynamic _uiManager { get => default; set { } }
}
public partial interface IFillFormat
{
	dynamic ForeColor { get => default; set { } }
	dynamic GradientStops { get => default; set { } }
	dynamic Solid() => default;
	dynamic Transparency { get => default; set { } }
	dynamic TypeDefined { get => default; set { } }
	dynamic Visible { get => default; set { } }
	dynamic VisibleDefined { get => default; set { } }
	dynamic Type { get => default; set { } }
}
public interface IFormattedTextSource
{
	dynamic GetFormattedText() => default;
}
public interface IGradientStop
{
	dynamic Color { get => default; set { } }
	dynamic Position { get => default; set { } }
	dynamic Transparency { get => default; set { } }
}
public partial interface IGradientStops
{
	dynamic InsertAt(object p0, object p1, object p2) => default;
	dynamic this[params object[] index] { get => default; set { } }
}
public partial interface ILineFormat
{
	dynamic BeginArrowheadLength { get => default; set { } }
	dynamic BeginArrowheadStyle { get => default; set { } }
	dynamic BeginArrowheadWidth { get => default; set { } }
	dynamic DashStyle { get => default; set { } }
	dynamic EndArrowheadLength { get => default; set { } }
	dynamic EndArrowheadStyle { get => default; set { } }
	dynamic EndArrowheadWidth { get => default; set { } }
	dynamic ForeColor { get => default; set { } }
	dynamic Transparency { get => default; set { } }
	dynamic Visible { get => default; set { } }
	dynamic VisibleDefined { get => default; set { } }
	dynamic Weight { get => default; set { } }
}
public interface IPictureFormat
{
	dynamic CropBottom { get => default; set { } }
	dynamic CropLeft { get => default; set { } }
	dynamic CropRight { get => default; set { } }
	dynamic CropTop { get => default; set { } }
}
public interface ITextFrame
{
	dynamic Characters { get => default; set { } }
	dynamic GetCharacters(object p0, object p1) => default;
	dynamic HorizontalAlignment { get => default; set { } }
	dynamic VerticalAlignment { get => default; set { } }
}
}
namespace SpreadsheetGear.Shapes.Advanced
{
public class AreaList
{
	public AreaList() { }
	public AreaList(object p0) { }
	public virtual dynamic Add(object p0) => default;
	public virtual dynamic Count() => default;
	public virtual dynamic Get(object p0) => default;
	public virtual dynamic Last() => default;
}
public class ShapeImpl : global::SpreadsheetGear.Shapes.IShape
{
	public ShapeImpl() { }
	public static dynamic PopupState { get; set; }
	public virtual dynamic Chart { get; set; }
	public virtual dynamic GetHeight() => default;
	public virtual dynamic GetLeft() => default;
	public virtual dynamic GetTop() => default;
	public virtual dynamic GetWidth() => default;
	public virtual dynamic GetWorksheet() => default;
	public virtual dynamic HasChart { get; set; }
	public virtual dynamic HorizontalPageUnits { get; set; }
	public virtual dynamic Line { get; set; }
	public virtual dynamic SetBounds(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7) => default;
	public virtual dynamic VerticalPageUnits { get; set; }
public class ExportRectType
{
	public ExportRectType() { }
}
public class GraphicImpl
{
	public GraphicImpl() { }
	public virtual dynamic GetImageData() => default;
	public virtual dynamic Update() => default;
}
public class PictureFormatImpl
{
	public PictureFormatImpl() { }
	public virtual dynamic GetImageData() => default;
	public virtual dynamic Reset() => default;
	public virtual dynamic Update() => default;
}
}
}
namespace SpreadsheetGear.Shapes.Internal
{
public class CellBlock
{
	public CellBlock() { }
	public CellBlock(object p0, object p1) { }
	public virtual dynamic BottomRow() => default;
	public virtual dynamic End { get; set; }
	public virtual dynamic LeftColumn() => default;
	public virtual dynamic RightColumn() => default;
	public virtual dynamic SetBottomRow(object p0) => default;
	public virtual dynamic SetLeftColumn(object p0) => default;
	public virtual dynamic SetRightColumn(object p0) => default;
	public virtual dynamic SetTopRow(object p0) => default;
	public virtual dynamic Start { get; set; }
	public virtual dynamic TopRow() => default;
}
}
namespace SpreadsheetGear.Shapes.Layout
{
public enum AllCellValuesChangedType { CellFormatAndControlType, UIChangeOnly }
}
namespace SpreadsheetGear.Themes
{
public enum ColorSchemeIndex { None, Light1, Dark1, Light2, Dark2, Accent1, Accent2, Accent3, Accent4, Accent5, Accent6 }
}
namespace SpreadsheetGear.Windows
{
public class Delegates
{
	public Delegates() { }
public class CommandManagerDelegate
{
	public CommandManagerDelegate() { }
}
}
public class MenuCommand
{
	public MenuCommand() { }
}
public class MenuContext
{
	public MenuContext() { }
}
public class MenuGroup
{
	public MenuGroup() { }
}
public class MenuItemModel
{
	public MenuItemModel() { }
	public MenuItemModel(object p0, object p1) { }
}
public class MenuModel
{
	public MenuModel() { }
	public MenuModel(object p0) { }
}
public class MenuSeparatorModel
{
	public MenuSeparatorModel() { }
	public MenuSeparatorModel(object p0) { }
}
public class MenuToggle
{
	public MenuToggle() { }
}
public class MenuToggleModel
{
	public MenuToggleModel() { }
	public MenuToggleModel(object p0, object p1) { }
}
public class SubMenuModel
{
	public SubMenuModel() { }
	public SubMenuModel(object p0, object p1) { }
}
public class WorkbookImpl : global::SpreadsheetGear.IWorkbook
{
	public WorkbookImpl() { }
	double global::SpreadsheetGear.IWorkbook.DateTimeToNumber(global::System.DateTime dateTime) => default;
	global::SpreadsheetGear.IWorksheets global::SpreadsheetGear.IWorkbook.Worksheets { get => default; }
	global::System.DateTime global::SpreadsheetGear.IWorkbook.NumberToDateTime(double serialDate) => default;
	public virtual dynamic _workbookSet { get; set; }
	void global::SpreadsheetGear.IWorkbook.SaveAs(string filename, global::SpreadsheetGear.FileFormat fileFormat) { }
}
public partial class WorkbookViewHost
{
	public WorkbookViewHost() { }
	public virtual dynamic InputState { get; set; }
	public virtual dynamic Scroller { get; set; }
	public virtual dynamic Window { get; set; }
	public virtual dynamic WorkbookView { get; set; }
}
public interface IMenuElement
{
	bool Checked { get => default; set { } }
	bool IsEnabled { get => default; set { } }
	bool Visible { get => default; set { } }
	object Image { get => default; set { } }
	object Tag { get => default; set { } }
	string Name { get => default; set { } }
	string Text { get => default; set { } }
	void Dispose() { }
	void SetItems(global::SpreadsheetGear.Windows.IMenuElement[] items) { }
}
public partial interface IPane
{
	dynamic ScrollColumn { get => default; set { } }
	dynamic ScrollRow { get => default; set { } }
}
}
namespace SpreadsheetGear.Windows.Commands
{
public class BindingScope
{
	public BindingScope() { }
	public virtual dynamic Owner { get; set; }
}
public class CommandMessage
{
	public CommandMessage() { }
}
public class CommandMessageArgs
{
	public CommandMessageArgs() { }
}
public class CommandPresenter
{
	public CommandPresenter() { }
	public virtual dynamic ActivateCommandAsync(object p0, object p1, object p2) => default;
	public virtual dynamic FromDisplayIndex(object p0) => default;
	public virtual dynamic ProcessMessage(object p0) => default;
	public virtual dynamic ProcessMessage(object p0, object p1) => default;
	public virtual dynamic ToDisplayIndex(object p0) => default;
}
public class ContextController
{
	public ContextController() { }
	public virtual dynamic BindingScope { get; set; }
	public virtual dynamic BoundedFrameOrigin { get; set; }
	public virtual dynamic CommandPresenter { get; set; }
	public virtual dynamic IsCurrentState { get; set; }
	public virtual dynamic IsForGroup { get; set; }
	public virtual dynamic SetMessageResult(object p0) => default;
	public virtual dynamic StartColumn { get; set; }
	public virtual dynamic StartRow { get; set; }
	public virtual dynamic WindowController { get; set; }
}
public class ContextPanelController
{
	public ContextPanelController() { }
	public virtual dynamic Attach() => default;
	public virtual dynamic DeactivateAsync(object p0) => default;
	public virtual dynamic PanelControl { get; set; }
	public virtual dynamic PerformAttach(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic StateTracker { get; set; }
}
public class FrameOrigin
{
	public FrameOrigin() { }
}
public class InputBinding
{
	public InputBinding() { }
}
public class MathUtility
{
	public MathUtility() { }
	public static dynamic Abs(object p0) => default;
}
public class PanelPlacement
{
	public PanelPlacement() { }
}
public class PanelStateTracker
{
	public PanelStateTracker() { }
	public virtual dynamic Allows(object p0) => default;
	public virtual dynamic Normalize() => default;
	public virtual dynamic Normalize(object p0) => default;
}
public class Panels
{
	public Panels() { }
public class PanelControl
{
	public PanelControl() { }
}
}
public enum MessageKind { KeyDown, KeyUp }
public interface ICommandManager
{
}
}
namespace SpreadsheetGear.Windows.Controls
{
public class CachedFill
{
	public CachedFill() { }
}
public class CalculatingFillBuilder
{
	public CalculatingFillBuilder() { }
	internal virtual bool IsSolid { get; set; }
	internal virtual global::SpreadsheetGear.Windows.Controls.CachedFill CreateFill() => default;
	internal virtual void ApplyTo(global::SpreadsheetGear.Windows.Controls.CachedFill fill) { }
	public CalculatingFillBuilder(object p0, object p1, object p2, object p3) { }
	public virtual dynamic CreateBrush(object p0) => default;
	public virtual dynamic GetFillColors() => default;
	public virtual dynamic GetFillRect() => default;
	public virtual dynamic GetGradientInfo() => default;
}
public class CalculatingFillCache
{
	public CalculatingFillCache() { }
public class Context
{
	public Context() { }
}
}
public class CellTypeTimerImp
{
	public CellTypeTimerImp() { }
	internal virtual global::SpreadsheetGear.IRange Cell { get; set; }
	internal virtual void DisposeOf() { }
	internal virtual void ResetRest() { }
	internal virtual void StartTimer() { }
	internal virtual void StopRestTimer() { }
	internal virtual void StopTimer() { }
	public CellTypeTimerImp(object p0) { }
}
public partial class ControlUtils
{
	public ControlUtils() { }
	public static dynamic GoToState(object p0, object p1, object p2) => default;
	public static dynamic GoToState(object p0, object p1, object p2, object p3) => default;
	public static dynamic SetStyle(object p0, object p1) => default;
}
public class CoreImp
{
	public CoreImp() { }
	protected virtual void UpdateView() { }
	public CoreImp(object p0) { }
	public virtual dynamic Editor { get; set; }
}
public class CoreTextImp
{
	public CoreTextImp() { }
	public CoreTextImp(object p0) { }
}
public class CursorImp
{
	public CursorImp() { }
}
public class DeviceType
{
	public DeviceType() { }
}
public class DropDownMenu
{
	public DropDownMenu() { }
	public virtual dynamic AddHandlers(object p0, object p1) => default;
	public virtual dynamic AddItem(object p0, object p1) => default;
	public virtual dynamic GetDefaultItem() => default;
	public virtual dynamic GetItem(object p0) => default;
	public virtual dynamic IsOpen { get; set; }
}
public class DropDownMenuItem
{
	public DropDownMenuItem() { }
	public virtual dynamic Name { get; set; }
	public virtual dynamic Text { get; set; }
}
public class EditorImp
{
	public EditorImp() { }
}
public class EnsureVisibleMode
{
	public EnsureVisibleMode() { }
}
public class FillColor
{
	public FillColor() { }
	public virtual dynamic GetColor() => default;
	public virtual dynamic GetPosition() => default;
}
public class Geometry
{
	public Geometry() { }
	public static dynamic Clamp(object p0, object p1) => default;
	public static dynamic Clamp(object p0, object p1, object p2) => default;
}
public class GradientInfo
{
	public GradientInfo() { }
	public virtual dynamic GetAngle() => default;
	public virtual dynamic GetShapeRect() => default;
}
public class GraphicsUtil
{
	public GraphicsUtil() { }
	public static dynamic GetCenter(object p0) => default;
	public static dynamic RotatedRectangle(object p0, object p1, ref global::SpreadsheetGear.Windows.Controls.RotationCenter p2) => default;
	public static dynamic ScaleToShape(object p0, object p1) => default;
}
public class HeaderCorner
{
	public HeaderCorner() { }
}
public class MediaConvert
{
	public MediaConvert() { }
	public static dynamic ToMedia(object p0) => default;
}
public enum MenuItemKind { Check, Option, Caption }
public class Pane
{
	public Pane() { }
	public virtual dynamic GetLeftColumn(object p0) => default;
	public virtual dynamic GetTopRow(object p0) => default;
	public virtual dynamic Invalidation { get; set; }
	public virtual dynamic Scroller { get; set; }
	public virtual dynamic SetAnimating(object p0) => default;
	public virtual dynamic Viewport { get; set; }
public class PaneCollection
{
	public PaneCollection() { }
	public virtual dynamic Collect(object p0, object p1) => default;
	public virtual dynamic Collect(object p0, object p1, object p2) => default;
	public virtual dynamic Count { get; set; }
	public virtual dynamic GetPane(object p0, object p1) => default;
	public virtual dynamic SetRedraw(object p0) => default;
	public virtual dynamic this[params object[] index] { get => default; set { } }
}
}
public class PaneBounds
{
	public PaneBounds() { }
	public virtual dynamic Bottom { get; set; }
	public virtual dynamic HasArea { get; set; }
	public virtual dynamic Left { get; set; }
	public virtual dynamic Right { get; set; }
	public virtual dynamic Top { get; set; }
}
public class PrintPreviewDocumentViewer
{
	public PrintPreviewDocumentViewer() { }
	public virtual dynamic AddClickHandler(global::System.EventHandler p0) => default;
	public virtual dynamic Document { get; set; }
	public virtual dynamic addDocument(object p0) => default;
}
public class Printables
{
	public Printables() { }
}
public class RotationCenter
{
	public RotationCenter() { }
	public virtual dynamic GetX() => default;
	public virtual dynamic GetY() => default;
}
public class ScaleSource
{
	public ScaleSource() { }
	public virtual dynamic HorizontalTwips { get; set; }
	public virtual dynamic VerticalTwips { get; set; }
}
public class ScrollBars
{
	public ScrollBars() { }
	public static dynamic IsVisible(object p0, object p1) => default;
	public static dynamic SetLayout(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8, object p9) => default;
	public static dynamic SetTabs(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic SetValues(object p0, object p1, object p2, object p3, object p4, object p5, object p6) => default;
}
public class ShapeRect
{
	public ShapeRect() { }
}
public class SheetLayout
{
	public SheetLayout() { }
	internal virtual global::System.Threading.Tasks.Task<bool> ScrollAsync(global::SpreadsheetGear.AsyncContext context, bool vertical, global::SpreadsheetGear.ScrollAction action, bool absolute, int position, bool userInitiated) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> ScrollPaneAsync(global::SpreadsheetGear.AsyncContext context, bool first, bool vertical, global::SpreadsheetGear.ScrollAction action, bool absolute, int position, bool userInitiated, bool animate) => default;
	internal virtual int AdjustToVisible(bool first, bool rows, bool forward, int index) => default;
	internal virtual void Arrange(double tabRatio, int verticalScrollBarWidth, int horizontalScrollBarHeight, bool showTabs, bool showHorizontalScrollBar, bool showVerticalScrollBar) { }
	internal virtual void UpdateScrollBar(bool first, bool vertical) { }
	public SheetLayout(object p0) { }
	public virtual dynamic AnimateScrollAsync(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public virtual dynamic Arrange(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public virtual dynamic CanScroll { get; set; }
	public virtual dynamic EndAnimationAsync(object p0, object p1) => default;
	public virtual dynamic EnsureVisibleAsync(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic Invalidate() => default;
	public virtual dynamic IsAnimating { get; set; }
	public virtual dynamic RefreshScrollBars() => default;
	public virtual dynamic ScrollAsync(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public virtual dynamic ScrollBarsVisible { get; set; }
	public virtual dynamic View { get; set; }
}
public class SlideTransform
{
	public SlideTransform() { }
	public virtual dynamic SetRotate(object p0, object p1, object p2) => default;
	public virtual dynamic SetScale(object p0, object p1) => default;
	public virtual dynamic SetTranslate(object p0, object p1) => default;
	public virtual dynamic ToTransform() => default;
}
public partial class SpreadsheetControl
{
	public SpreadsheetControl() { }
	public static dynamic AllowWorkbookExplorer { get; set; }
	public static dynamic GetActiveView() => default;
	public static dynamic GetExplorerHost() => default;
	public static dynamic GetOwnerWindow() => default;
}
public class SpreadsheetControlEvents
{
	public SpreadsheetControlEvents() { }
}
public class SpreadsheetControlLayer : global::SpreadsheetGear.Windows.Controls.SpreadsheetControlView
{
	public SpreadsheetControlLayer() { }
	public virtual dynamic GetLayoutInfo() => default;
	public virtual dynamic GetResizeInfo() => default;
public class LayoutInfo
{
	public LayoutInfo() { }
	public virtual dynamic GetObjectAt(object p0, object p1) => default;
	public virtual dynamic HitTest(object p0, object p1) => default;
}
public class ResizeInfo
{
	public ResizeInfo() { }
	public virtual dynamic ClearSelection() => default;
	public virtual dynamic HandleMouseMovePoint(object p0, object p1) => default;
	public virtual dynamic HitTest(object p0, object p1) => default;
	public virtual dynamic UpdateStartPointAndCapturePoint(object p0, object p1) => default;
}
}
public class SpreadsheetControlState
{
	public SpreadsheetControlState() { }
	internal virtual bool ClearSelectionOnEdit { get; set; }
	internal virtual global::SpreadsheetGear.Windows.Controls.HitInfo GetHitInfo(global::SpreadsheetGear.Windows.Controls.WindowsHitEventArgs args) => default;
	internal virtual global::System.Threading.Tasks.Task CancelAsync(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.Windows.Controls.WindowsHitEventArgs args) => default;
	internal virtual global::System.Threading.Tasks.Task ProcessMouseMoveAsync(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.Windows.Controls.WindowsHitEventArgs args, int count) => default;
	internal virtual global::System.Threading.Tasks.Task UpdateCursorAsync(global::SpreadsheetGear.InputContext context, bool mouseMoved) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> CanClearAsync(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.Windows.Controls.WindowsHitEventArgs args) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.Windows.Controls.SpreadsheetControlState> EndAsync(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.Windows.Controls.WindowsHitEventArgs args) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.Windows.Controls.SpreadsheetControlState> ProcessMouseDownAsync(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.Windows.Controls.WindowsHitEventArgs args) => default;
	internal virtual void ProcessMouseCapture(global::System.EventArgs args) { }
	public SpreadsheetControlState(object p0) { }
	public static dynamic UnhandledTask { get; set; }
	public virtual dynamic CanEditObjects() => default;
	public virtual dynamic CanSelectObjects() => default;
	public virtual dynamic EndAsync(object p0, object p1) => default;
	public virtual dynamic GetCellEditor() => default;
	public virtual dynamic ProcessMouseCapture(object p0) => default;
	public virtual dynamic ProcessMouseDownAsync(object p0, object p1) => default;
}
public class SpreadsheetControlView
{
	public SpreadsheetControlView() { }
	public virtual dynamic GetObjectSelection() => default;
	public virtual dynamic HasObjectSelection() => default;
}
public class SpreadsheetObject
{
	public SpreadsheetObject() { }
	public virtual dynamic CanSelectWhileEditing() => default;
	public virtual dynamic GetModel() => default;
	public virtual dynamic IsSelected() => default;
	public virtual dynamic SelectAsync(object p0, object p1) => default;
}
public class Threading
{
	public Threading() { }
public class SgUIJob : global::SpreadsheetGear.Windows.Controls.Threading.UIJob
{
	public SgUIJob() { }
	public virtual dynamic GetWorkbookView() => default;
	public virtual dynamic WaitForCompletionAsync() => default;
	public virtual dynamic _workbookView { get; set; }
}
public class UIJob
{
	public UIJob() { }
	public virtual dynamic _workbookView { get; set; }
}
}
public class ToolTipKind
{
	public ToolTipKind() { }
}
public class ToolTipSource
{
	public ToolTipSource() { }
}
public class UIJobAwaiter
{
	public UIJobAwaiter() { }
	public static dynamic Await(object p0, object p1) => default;
}
public class UserFeedback
{
	public UserFeedback() { }
	public static dynamic Beep() => default;
}
public class VSM
{
	public VSM() { }
	public static dynamic CreateDropDownMenu() => default;
	public static dynamic GoToState(object p0, object p1, object p2) => default;
	public static dynamic GoToState(object p0, object p1, object p2, object p3) => default;
}
public class WindowsHitEventArgs
{
	public WindowsHitEventArgs() { }
	public virtual dynamic ClickCount { get; set; }
	public virtual dynamic Handled { get; set; }
	public virtual dynamic InputKind { get; set; }
	public virtual dynamic Location { get; set; }
	public virtual dynamic Modifiers { get; set; }
}
public class WorkbookWindow
{
	public WorkbookWindow() { }
	public virtual dynamic ActiveSheet { get; set; }
}
public class Xaml
{
	public Xaml() { }
public class ContextMenu
{
	public ContextMenu() { }
}
public class TreeView
{
	public TreeView() { }
}
}
public class 㱸
{
	public 㱸() { }
	public 㱸(object p0, object p1) { }
}
public class 㳑 : global::SpreadsheetGear.ScrollBarInfo
{
	public 㳑() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2, object p3, object p4, object p5) => default;
}
public class 䂤
{
	public 䂤() { }
}
public partial class ContextMenuBase
{
	public ContextMenuBase() { }
	protected virtual global::尛 盠(global::䞘 A_0, global::䜿 A_1, string A_2, string A_3) => default;
	protected virtual global::尛 眹() => default;
	protected virtual void 皇(global::尛[] A_0) { }
	public virtual dynamic __n31bf2dd0fe11c38dfb1669b9() => default;
	public virtual dynamic __nc7445d8d9791d5c6b618d16d() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public ContextMenuBase(object p0) { }
}
public class 額
{
	public 額() { }
}
public class 듂 : global::忮
{
	public 듂() { }
	public 듂(object p0, object p1) { }
}
public class 뛘
{
	public 뛘() { }
	public static dynamic nu(object p0, object p1, object p2, object p3, object p4, object p5) => default;
}
public class 뜱 : global::攥
{
	public 뜱() { }
	public 뜱(object p0, object p1) { }
}
public class 랊 : global::攥
{
	public 랊() { }
	public 랊(object p0) { }
}
public class 볁 : global::汲
{
	public 볁() { }
	public 볁(object p0) { }
}
public class 뷌
{
	public 뷌() { }
	public 뷌(object p0, object p1) { }
}
public enum BeginEditMode { Default }
public enum FormulaContentUpdate { Refresh }
public enum GradientVariant { Reversed, Normal }
public enum HitInfo { ResizeRowHeader, ResizeColumnHeader, None }
public enum MenuItemOptions { Clickable }
public enum MessageDialogButtons { OKCancel, RetryCancel, YesNo, YesNoCancel }
public enum MessageDialogDefaultResult { Button1, Button2, Button3 }
public enum MessageDialogIcon { Stop, Warning, Information }
public enum MessageDialogResult { Cancel, OK, Retry, Yes, No }
public enum PaintArea { Cells }
public enum PaintFlags { None }
public enum PaintReason { Scroll }
public enum ScaleMode { None }
public enum 䡊 { Warning, Error }
public enum 䦮 { SmallIncrement }
public enum 萣 { 곬靐, 뽾溶, 뿕铷, 쌎湪 }
public interface IEditManager
{
	dynamic CancelEditAsync(object p0, object p1) => default;
	dynamic IsAnyEditVerifiedAsync { get => default; set { } }
}
public interface IKeyHandler
{
}
public interface INotifier
{
}
public interface IViewState
{
	dynamic IsBusy() => default;
}
public interface IWorkbookViewHost : global::廣
{
}
public interface 塈
{
	string Name { get => default; set { } }
}
}
namespace SpreadsheetGear.Windows.Controls.ControlSupport
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Windows.Controls.Formulas
{
public class EditorPanel
{
	public EditorPanel() { }
	public virtual dynamic SetSelection(object p0) => default;
}
public class EditorTextView
{
	public EditorTextView() { }
	public virtual dynamic SetSelection(object p0) => default;
}
public class FormulaEditorHost
{
	public FormulaEditorHost() { }
}
public class FormulaEditorPlacement
{
	public FormulaEditorPlacement() { }
	public virtual dynamic TopRight { get; set; }
}
public class LayoutPoint
{
	public LayoutPoint() { }
}
public class TextPosition
{
	public TextPosition() { }
}
public class TextViewport
{
	public TextViewport() { }
	public virtual dynamic ColumnCount { get; set; }
	public virtual dynamic Layout { get; set; }
	public virtual dynamic LineCount { get; set; }
}
}
namespace SpreadsheetGear.Windows.Core
{
public enum HitArea { None }
}
namespace SpreadsheetGear.Windows.Drawing.Charts
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Windows.EntryPane
{
public class LockHelper
{
	public LockHelper() { }
	public static dynamic Completed { get; set; }
	public static dynamic FromResult(object p0) => default;
	public static dynamic Unlocked(object p0, object p1) => default;
}
public class ViewKeyEventArgs
{
	public ViewKeyEventArgs() { }
	public virtual dynamic Alt { get; set; }
	public virtual dynamic CanScroll { get; set; }
	public virtual dynamic Control { get; set; }
	public virtual dynamic Handled { get; set; }
	public virtual dynamic IsInputKey { get; set; }
	public virtual dynamic Key { get; set; }
	public virtual dynamic Shift { get; set; }
}
public class ViewTextInputEventArgs
{
	public ViewTextInputEventArgs() { }
	public virtual dynamic Handled { get; set; }
	public virtual dynamic OriginalSource { get; set; }
	public virtual dynamic Source { get; set; }
	public virtual dynamic Text { get; set; }
}
public class WorkbookSetLock
{
	public WorkbookSetLock() { }
	public static implicit operator global::SpreadsheetGear._UIJob(global::SpreadsheetGear.Windows.EntryPane.WorkbookSetLock value) => default;
}
}
namespace SpreadsheetGear.Windows.Integration
{
public enum DisplayState { Zoomed }
}
namespace SpreadsheetGear.Windows.Internal
{
public class LayoutItem
{
	public LayoutItem() { }
}
}
namespace SpreadsheetGear.Windows.Media
{
public class AppManipulationState
{
	public AppManipulationState() { }
}
public class ElementUtil
{
	public ElementUtil() { }
	public static dynamic GetUseLayoutRounding(object p0) => default;
	public static dynamic SetUseLayoutRounding(object p0, object p1) => default;
	public static dynamic ToPointF(object p0) => default;
}
public class TaskSync
{
	public TaskSync() { }
	public static dynamic Wait(object p0) => default;
	public static dynamic Wait(object p0, object p1) => default;
	public static dynamic Wait<T0>(object p0) => default;
}
public class global
{
	public global() { }
}
public enum WindowMode { UserControl }
public interface EditorControl
{
}
public interface IJob
{
public enum LockKind { Exclusive }
}
public interface TaskDispatcher
{
	bool CanInvoke { get => default; }
	bool InvokeRequired { get => default; }
	void BeginInvoke(global::System.Delegate method, object[] args) { }
}
}
namespace SpreadsheetGear.Windows.RowColumn
{
public class AsyncGuard
{
	public AsyncGuard() { }
	public static dynamic Run(object p0, object p1) => default;
}
public class MouseOperation
{
	public MouseOperation() { }
	internal virtual bool KeepsCapture(global::SpreadsheetGear.InputEventArgs e) => default;
	internal virtual global::System.Threading.Tasks.Task EndAsync(global::SpreadsheetGear.InputContext context, bool keepTracking) => default;
	internal virtual global::System.Threading.Tasks.Task OnMouseMoveAsync(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.InputEventArgs e) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> CanStartAsync(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.InputEventArgs e) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.MouseResult> OnMouseDownAsync(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.InputEventArgs e) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.MouseResult> OnMouseUpAsync(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.InputEventArgs e) => default;
	public MouseOperation(object p0, object p1) { }
	public virtual dynamic AcquireUnitConverter() => default;
	public virtual dynamic ApplyAsync(object p0, object p1) => default;
	public virtual dynamic DeltaX { get; set; }
	public virtual dynamic DeltaY { get; set; }
	public virtual dynamic ExecuteCommandAsync(object p0, object p1, object p2) => default;
	public virtual dynamic HitTestAsync(object p0, object p1) => default;
	public virtual dynamic Invalidate(object p0, object p1) => default;
	public virtual dynamic IsEnabled { get; set; }
	public virtual dynamic OnMouseDownAsync(object p0, object p1) => default;
	public virtual dynamic OnMouseUpAsync(object p0, object p1) => default;
	public virtual dynamic ReleaseUnitConverter() => default;
	public virtual dynamic SelectedRange { get; set; }
	public virtual dynamic UpdateTrackPosition() => default;
	public virtual dynamic View { get; set; }
	public virtual dynamic ViewContext { get; set; }
	public virtual dynamic trackOptions { get; set; }
	public virtual dynamic trackStyle { get; set; }
}
public enum RefreshFlags { TrackLine }
public enum RefreshScope { View }
}
namespace SpreadsheetGear.Windows.Wpf
{
public class WpfUtilsInternal
{
	public WpfUtilsInternal() { }
	public static dynamic Convert(object p0) => default;
	public static dynamic CreateBitmapSource(object p0) => default;
	public static dynamic GetImageSizeRotationClip(object p0, out double p1, out double p2, out double p3, out double p4) { p1 = default; p2 = default; p3 = default; p4 = default; return default; }
	public static dynamic ResizePicturePreservingAspectRatio(object p0) => default;
}
}
namespace SpreadsheetGear.Wpf
{
public class IconPainter
{
	public IconPainter() { }
	public IconPainter(object p0) { }
	public virtual dynamic DrawIcon(object p0, object p1, object p2) => default;
public interface IOwner
{
}
public enum IconMode { Normal }
}
public class WpfHelpers
{
	public WpfHelpers() { }
	public static dynamic CreateGraphics(object p0, object p1, object p2) => default;
	public static dynamic SetBounds(object p0, object p1) => default;
	public static dynamic SetBounds(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic ToGdi(object p0) => default;
	public static dynamic ToRect(object p0, object p1, object p2, object p3) => default;
	public static dynamic ToWpf(object p0) => default;
}
}

namespace SpreadsheetGear.Advanced.Ranges
{
public class ClipType
{
	public ClipType() { }
}
public class GzipCompression
{
	public GzipCompression() { }
	public static dynamic Decompress(object p0) => default;
}
public class RectMapping
{
	public RectMapping() { }
public class RectType
{
	public RectType() { }
}
}
public class ShapePainter
{
	public ShapePainter() { }
	public ShapePainter(object p0) { }
	public virtual dynamic Dispose() => default;
	public virtual dynamic Paint(object p0, object p1, object p2) => default;
}
public class TextFrame
{
	public TextFrame() { }
public class WatermarkStyle : global::SpreadsheetGear.Advanced.Ranges.ITextBounds, global::SpreadsheetGear.Advanced.Ranges.ITextStyle
{
	public WatermarkStyle() { }
	public virtual dynamic Layout(object p0, object p1) => default;
	public virtual dynamic Paint(object p0, object p1) => default;
}
}
public class TextLayoutCache
{
	public TextLayoutCache() { }
}
public class Val
{
	public Val() { }
	public static dynamic CheckNonNull(object p0, object p1) => default;
}
public class Verify
{
	public Verify() { }
	public static dynamic NotNull(object p0) => default;
}
public class WinRect
{
	public WinRect() { }
}
public enum CategoryOptions { All }
public enum ColumnCategoryTypes { All }
public enum LeftToRightStyle { FormulasOnly }
public enum RowCategoryTypes { All }
public enum UsageTypes { Image }
public interface IDisplayCanvas
{
}
public interface IGraphicsUI
{
	dynamic HorizontalResolution { get => default; set { } }
	dynamic SetTransform(object p0, object p1) => default;
	dynamic VerticalResolution { get => default; set { } }
}
public interface IGridPainterCore
{
}
public interface IShapePainter
{
}
public interface ITextBounds
{
	dynamic SetLeft(object p0) => default;
	dynamic SetRect(object p0) => default;
	dynamic SetTop(object p0) => default;
	dynamic TextHeight { get => default; set { } }
	dynamic TextWidth { get => default; set { } }
}
public interface ITextStyle
{
	dynamic Bold { get => default; set { } }
	dynamic Color { get => default; set { } }
	dynamic FontName { get => default; set { } }
	dynamic Size { get => default; set { } }
	dynamic Text { get => default; set { } }
}
}
namespace SpreadsheetGear.Drawing.Printing
{
public class 㳞
{
	public 㳞() { }
	public virtual dynamic ⲇ() => default;
	public virtual dynamic ⴹ() => default;
	public virtual dynamic ⶒ() => default;
}
public class 㴷
{
	public 㴷() { }
	public virtual dynamic __n3acd49dc108b274cd968b1cf() => default;
	public virtual dynamic __n3dbd8a0ced0f8fcadc81d608() => default;
	public virtual dynamic __n8ef59e451053c3625cb5d1c4() => default;
	public virtual dynamic __n9139585261fde91a8abefa0e() => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7() => default;
	public virtual dynamic __nbc0b6466571a030ee443aeda() => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public virtual dynamic __nc2d5df78c1455fd4954029ed() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0, object p1) => default;
	public virtual dynamic __nf948e5fa7573f70eb0bf311f() => default;
	public 㴷(object p0) { }
}
public interface 㲅
{
	bool Cancel { get => default; }
	bool IsPreview { get => default; }
	global::議 Graphics { get => default; }
	int CurrentPage { get => default; }
	int PageCount { get => default; }
	void GetPrintTargetInfo(out global::鄀 bounds, out int hardMarginX, out int hardMarginY) { bounds = default; hardMarginX = default; hardMarginY = default; }
	void SetPageGraphicsClipAndTransform() { }
}
}
namespace SpreadsheetGear.Shapes
{
public class CellRef
{
	public CellRef() { }
}
public enum FillType { Solid, Patterned, Gradient, Picture }
public class __nf775e23a631e9b5ed3bb5475
{
	public __nf775e23a631e9b5ed3bb5475() { }
	public virtual dynamic 샺() => default;
}
public class ㅘ
{
	public ㅘ() { }
	public virtual dynamic Dispose() => default;
	public virtual dynamic GetBrush(object p0) => default;
	public virtual dynamic GetHatchBrush(object p0, object p1, object p2) => default;
	public virtual dynamic GetPen(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic GetSolidBrush(object p0) => default;
	public ㅘ(object p0) { }
}
public class 襚
{
	public 襚() { }
	internal virtual bool IsCustomGradient() => default;
	internal virtual global::翷 BuildBrush() => default;
	internal virtual void AssignRelatedBrush(global::翷 graphics_shape) { }
	public virtual dynamic GetFillContext() => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37() => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
	public 襚(object p0, object p1, object p2, object p3) { }
}
public class 訌
{
	public 訌() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37() => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
}
public class 軪
{
	public 軪() { }
public class __nd3d5aef8d9089b9a45e08a37
{
	public __nd3d5aef8d9089b9a45e08a37() { }
	public __nd3d5aef8d9089b9a45e08a37(object p0) { }
	public __nd3d5aef8d9089b9a45e08a37(object p0, object p1) { }
	public __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2) { }
	public virtual dynamic CreatePath(object p0) => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf() => default;
}
}
public enum 艦 { 絃, 魧 }
public interface IGraphicsCore
{
	dynamic ConvertToPixels(object p0) => default;
}
}