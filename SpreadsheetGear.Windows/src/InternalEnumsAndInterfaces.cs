/*
 * Declares the internal enumerations, a callback delegate, a set of interfaces and one value
 * struct that other parts of the Windows layer share. None of them contains executable logic. The
 * interfaces let controller, host and view roles be swapped: callers hold an interface and the
 * implementing class supplies the behavior, often in synchronous and Task-returning pairs such as
 * GetValue and GetValueAsync or Open and OpenAsync. Enumerations marked with the Flags attribute
 * are meant to be combined with bitwise OR. The others are single-choice values, and several of
 * them give two names to one number.
 */
using System;

/// <summary>
/// Callback that returns a Task, so the invoker can await its completion;
/// IFormControlHost.PromptAsync takes one as a parameter.
/// </summary>
internal delegate System.Threading.Tasks.Task TaskCallback(ᡐ context, object state, 㶃 args);

internal enum InternalOption01
{
	Value0 = 0, Value1, Value2
}
internal enum InternalOption02
{
	/// <summary>
	/// Numbering starts at 1, so default(InternalOption02), the value of an uninitialized field of
	/// this type, is 0 and matches no named member; Value9 is 9.
	/// </summary>
	Value1 = 1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9
}
internal enum InternalOption03
{
	Value0 = 0, Value1, Value2
}
internal enum InternalOption04
{
	Value0 = 0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9, Value10, Value11, Value12
}
internal enum InternalOption05
{
	Value0 = 0, Value1, Value2, Value3
}
internal enum InternalOption06
{
	Value0 = 0, Value1
}
internal enum InternalOption07
{
	Value0 = 0, Value1, Value2
}
[System.FlagsAttribute]
internal enum InternalFlags01 : int
{
	/// <summary>
	/// Low = 15 is Flag1|Flag2|Flag4|Flag8, High = 48 is Flag16|Flag32, and All = 63 is Low|High,
	/// so testing (value &amp; High) != 0 detects either of the two upper bits.
	/// </summary>
	None = 0, Flag1 = 1, Flag2 = 2, Flag4 = 4, Flag8 = 8, Flag16 = 16, Flag32 = 32, Low = 15, High = 48, All = 63
}
internal enum InternalOption08
{
	/// <summary>
	/// Single member, so every value of this type other than 0 is unnamed.
	/// </summary>
	Value0 = 0
}
[System.FlagsAttribute]
internal enum InternalFlags02 : int
{
	None = 0
}
internal enum InternalOption09
{
	Value0 = 0, Value1, Value2
}
[System.FlagsAttribute]
internal enum InternalFlags03 : int
{
	/// <summary>
	/// Flag1 takes the implicit value 1, and All = 65535 sets the low 16 bits, so All also covers
	/// bits that have no named member; (All &amp; ~Flag1) is 65534.
	/// </summary>
	None = 0, Flag1, All = 65535
}
internal enum InternalOption10
{
	Value0 = 0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9, Value10, Value11, Value12, Value13, Value14, Value15, Value16, Value17, Value18, Value19, Value20
}
internal enum InternalOption11
{
	/// <summary>
	/// Value4 is explicitly 4, which leaves 3 without a name; the cast (InternalOption11)3 is
	/// legal, but Enum.IsDefined returns false for it.
	/// </summary>
	Value0 = 0, Value1, Value2, Value4 = 4
}
internal enum InternalOption12
{
	Value0 = 0, Value1, Value2, Value3
}
internal enum InternalOption13
{
	Value0 = 0, Value1, Value2
}
internal enum InternalOption14
{
	Value0 = 0, Value1, Value2, Value3, Value4
}
internal enum InternalOption15
{
	Value0 = 0, Value1, Value2, Value3, Value4
}
internal enum InternalOption16
{
	Value0 = 0, Value1, Value2, Value3
}
internal enum InternalOption17
{
	Value0 = 0, Value1, Value2, Value3
}
internal enum InternalOption18
{
	Value0 = 0, Value1, Value2
}
[System.FlagsAttribute]
internal enum InternalFlags04 : int
{
	None = 0, Flag1 = 1, Flag2 = 2, Flag4 = 4, Flag8 = 8, Flag16 = 16, Flag32 = 32, Flag64 = 64, Flag128 = 128
}
internal enum InternalOption19
{
	Value0 = 0, Value1, Value2, Value3
}
[System.FlagsAttribute]
internal enum InternalFlags05 : int
{
	/// <summary>
	/// Flag1Alias shares the value 1 with Flag1, so the two cannot both appear as case labels in
	/// one switch, and ToString on 1 returns one of the two names with no guaranteed choice.
	/// </summary>
	None = 0, Flag1 = 1, Flag1Alias = 1
}
internal enum InternalOption20
{
	Value0 = 0, Value1, Value2, Value3, Value4
}
internal enum InternalOption21
{
	Value0 = 0, Value1, Value2
}
internal enum KeyCode
{
	None = 0,
	Back = 2,
	Tab = 3,
	Enter = 6,
	/// <summary>
	/// Several keys have two names for one value: Enter and Return are 6, ShiftKey and Shift are
	/// 16, PageUp and Prior are 19, and PageDown and Next are 20. Only one name per value can be a
	/// switch case label.
	/// </summary>
	Return = 6,
	Escape = 13,
	ShiftKey = 16, Shift = 16,
	Space = 18,
	PageUp = 19, Prior = 19,
	PageDown = 20, Next = 20,
	End = 21,
	Home = 22,
	Left = 23,
	Up = 24,
	Right = 25,
	Down = 26,
	Delete = 32,
	A = 44,
	B = 45,
	C = 46,
	D = 47,
	F = 49,
	H = 51,
	I = 52,
	J = 53,
	L = 55,
	R = 61,
	S = 62,
	U = 64,
	V = 65,
	X = 67,
	Y = 68,
	Z = 69,
	/// <summary>
	/// The values 97, 99 and 100, which lie between F7 and F12, have no name in this enum.
	/// </summary>
	F1 = 90,
	F2 = 91,
	F3 = 92,
	F4 = 93,
	F5 = 94,
	F6 = 95,
	F7 = 96,
	F9 = 98,
	F12 = 101,
	LeftShift = 116,
	RightShift = 117,
	ProcessKey = 229,
}
[System.FlagsAttribute]
internal enum InternalFlags06 : int
{
	None = 0, Flag1 = 1
}
internal enum InternalOption22
{
	Value0 = 0, Value1, Value2, Value3, Value4, Value5
}
internal enum InternalOption23
{
	/// <summary>
	/// The members are 0, 256 and 512 with nothing between them, so the named values differ only in
	/// bits 8 and 9.
	/// </summary>
	Value0 = 0, Value256 = 256, Value512 = 512
}
internal enum InternalOption24
{
	/// <summary>
	/// Value16, Value16B and Value16C are all 16, Value48 and Value48B are both 48, and Value64 and
	/// Value64B are both 64, so a switch can use only one name per value.
	/// </summary>
	Value0 = 0, Value16 = 16, Value16B = 16, Value16C = 16, Value32 = 32, Value48 = 48, Value48B = 48, Value64 = 64, Value64B = 64
}
internal enum InternalOption25
{
	/// <summary>
	/// Each named non-zero value is a single bit, from 2^20 (1048576) to 2^24 (16777216). The enum
	/// has no Flags attribute, so ToString on a combination such as 3145728 prints the number
	/// rather than a list of names.
	/// </summary>
	Value0 = 0, Value1048576 = 1048576, Value2097152 = 2097152, Value4194304 = 4194304, Value8388608 = 8388608, Value16777216 = 16777216
}
[System.FlagsAttribute]
internal enum InternalFlags07 : int
{
	/// <summary>
	/// The bit values 16, 32 and 64 are skipped and Flag128 sits at bit 7, so ORing all members
	/// together gives 143.
	/// </summary>
	None = 0, Flag1 = 1, Flag2 = 2, Flag4 = 4, Flag8 = 8, Flag128 = 128
}
internal enum InternalOption26
{
	Value0 = 0, Value1, Value2, Value3, Value4, Value5, Value6, Value7
}
internal enum ScrollEventKind
{
	/// <summary>
	/// EndScroll is 0 and is therefore the default value; the remaining members are numbered 1
	/// through 8 in declaration order, with ThumbTrack at 8.
	/// </summary>
	EndScroll = 0, First, LargeDecrement, LargeIncrement, Last, SmallDecrement, SmallIncrement, ThumbPosition, ThumbTrack
}
internal enum InternalOption27
{
	Value0 = 0, Value1, Value2, Value3, Value4
}
[System.FlagsAttribute]
internal enum InternalFlags08 : int
{
	/// <summary>
	/// Flag1 is implicitly 1 and Flag2 is explicitly 2, so the two combine into 3 without overlap.
	/// </summary>
	None = 0, Flag1, Flag2 = 2
}
internal enum InternalOption28
{
	Value0 = 0, Value1, Value2, Value3, Value4
}
internal enum InternalOption29
{
	Value0 = 0, Value1, Value2, Value3, Value4, Value5, Value6
}
internal enum InternalOption30
{
	Value0 = 0, Value1
}
internal enum InternalOption31
{
	Value0 = 0, Value1, Value2, Value3
}
internal enum InternalOption32
{
	Value0 = 0, Value1, Value2, Value3, Value4
}
[System.FlagsAttribute]
internal enum InternalFlags09 : int
{
	/// <summary>
	/// Same aliasing as InternalFlags05: Flag1 and Flag1Alias are both 1.
	/// </summary>
	None = 0, Flag1 = 1, Flag1Alias = 1
}
internal enum InternalOption33
{
	Value0 = 0, Value1, Value2, Value3
}
internal enum InternalOption34
{
	Value0 = 0, Value1, Value2
}
internal enum InternalOption35
{
	Value0 = 0, Value1, Value2, Value3
}
[System.FlagsAttribute]
internal enum InternalFlags10 : int
{
	None = 0, Flag1 = 1
}
[System.FlagsAttribute]
internal enum InternalFlags11 : int
{
	None = 0, Flag1 = 1
}
[System.FlagsAttribute]
internal enum InternalFlags12 : int
{
	/// <summary>
	/// Value1 and Value2 are implicitly 1 and 2, but Value3 becomes 3, which equals Value1|Value2
	/// rather than a separate bit, and Value4 is 4. HasFlag(Value3) is therefore true only when
	/// both bit 0 and bit 1 are set, for example for 7 but not for 5.
	/// </summary>
	None = 0, Value1, Value2, Value3, Value4, Value8 = 8
}
internal enum InternalOption36
{
	Value0 = 0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8
}

internal interface INamedItem
{
	string Name { get; set; }
}

/// <summary>
/// Implementers supply three Run overloads, two Check overloads and two Finish overloads. The
/// five-argument Run returns a bool paired with a value of the same type as its result argument,
/// and GetSelection and SetSelection exchange the same IShapeRange type.
/// </summary>
internal interface IShapeController
{
	System.Threading.Tasks.Task Run(ᡐ context);
	System.Threading.Tasks.Task<bool> Check(ᡐ context);
	System.Threading.Tasks.Task Finish(ᡐ context);
	System.Threading.Tasks.Task Reset(ᡐ context);
	詥 GetState();
	System.Threading.Tasks.Task<Tuple<bool, 攥>> Run(ᡐ context, 鳒 target, 㰟 shape, 攥 result, bool flag);
	鳒 GetTarget(ᡐ context, int index);
	SpreadsheetGear.Shapes.IShapeRange GetSelection();
	void SetSelection(SpreadsheetGear.Shapes.IShapeRange shapes);
	void Finish();
	㰟 Resolve(㰟 shape);
	System.Threading.Tasks.Task<bool> Run(ᡐ context, 鳒 target);
	bool Check(㰟 shape);
}

internal interface ICommandHost
{
	[System.Runtime.CompilerServices.SpecialName]
	bool GetOption1();
	[System.Runtime.CompilerServices.SpecialName]
	bool GetOption2();
	[System.Runtime.CompilerServices.SpecialName]
	bool GetOption3();
	/// <summary>
	/// The two CreatePrintCommand overloads take the same arguments as the two CommandPrint
	/// constructors: one takes a single sheet with a PrintWhat choice, and the other takes a
	/// collection of printables.
	/// </summary>
	SpreadsheetGear.Commands.Command CreatePrintCommand(SpreadsheetGear.ISheet sheet, SpreadsheetGear.Printing.PrintWhat printWhat, bool printPreview, bool showPrintDialog);
	SpreadsheetGear.Commands.Command CreatePrintCommand(System.Collections.Generic.ICollection<SpreadsheetGear.IPrintable> printables, bool printPreview, bool showPrintDialog);
	void Start();
	void Stop();
	/// <summary>
	/// GetValueAsync and GetValue take the same name argument; the first returns its object through
	/// a Task, and the second returns it directly.
	/// </summary>
	System.Threading.Tasks.Task<object> GetValueAsync(string name);
	object GetValue(string name);
	System.Threading.Tasks.Task<string> GetTextAsync();
	void SetValue(object target, string name, string value);
}

internal interface IGridView
{
	[System.Runtime.CompilerServices.SpecialName]
	ComponentOptions GetSource();
	[System.Runtime.CompilerServices.SpecialName]
	void SetSource(ComponentOptions value);
	[System.Runtime.CompilerServices.SpecialName]
	int GetIndex1();
	[System.Runtime.CompilerServices.SpecialName]
	int GetIndex2();
	[System.Runtime.CompilerServices.SpecialName]
	void SetIndex1(int value);
	[System.Runtime.CompilerServices.SpecialName]
	int GetIndex3();
	[System.Runtime.CompilerServices.SpecialName]
	void SetIndex2(int value);
	[System.Runtime.CompilerServices.SpecialName]
	int GetIndex4();
	[System.Runtime.CompilerServices.SpecialName]
	int GetIndex5();
	[System.Runtime.CompilerServices.SpecialName]
	void SetIndex3(int value);
	[System.Runtime.CompilerServices.SpecialName]
	int GetIndex6();
	[System.Runtime.CompilerServices.SpecialName]
	void SetIndex4(int value);
	[System.Runtime.CompilerServices.SpecialName]
	string GetCaption();
	void Initialize();
	/// <summary>
	/// Reports the layout through seven out parameters, six ints and one bool. Because they are out
	/// parameters, every implementation must assign all seven before returning, and callers need
	/// not initialize them.
	/// </summary>
	void GetLayout(out int value1, out int value2, out int value3, out int value4, out int value5, out int value6, out bool flag);
	void Suspend();
	void Resume();
	void Refresh();
	void MoveTo(int x, int y);
	void Invalidate();
	void Update(object state);
	void Update(object state, 炞 options);
	void Post(ᡐ context, object state, 㓟 callback);
}

/// <summary>
/// Inherits every IGridView member, so an implementing class must provide both sets, and a
/// reference of this type can be passed wherever IGridView is expected.
/// </summary>
internal interface IGridViewExtended : IGridView
{
	[System.Runtime.CompilerServices.SpecialName]
	int GetIndex7();
	[System.Runtime.CompilerServices.SpecialName]
	string GetText1();
	[System.Runtime.CompilerServices.SpecialName]
	string GetText2();
	void SetIndex5(int value);
}

internal interface IUpdateTarget
{
	void BeginUpdate();
	void EndUpdate();
}

internal interface IFormControlHost
{
	/// <summary>
	/// Width and height come back as out doubles rather than as a return value, so an
	/// implementation must assign both for every FormControlType it receives.
	/// </summary>
	void GetDefaultSize(SpreadsheetGear.Shapes.FormControlType type, out double width, out double height);
	void Show(object state);
	System.Threading.Tasks.Task ShowAsync(ᡐ context, string text);
	/// <summary>
	/// OpenAsync has two overloads with different request types: one takes 㒆 together with a
	/// context, and the other takes 㡌 alone. Open is the synchronous form of the 㡌 overload and
	/// returns the same ㅥ type.
	/// </summary>
	System.Threading.Tasks.Task<ㅥ> OpenAsync(ᡐ context, 㒆 request);
	System.Threading.Tasks.Task<ㅥ> OpenAsync(㡌 request);
	void ShowMessage(string text);
	ㅥ Open(㡌 request);
	/// <summary>
	/// Returns the same ㅥ type as Open, paired with a string, and takes a TaskCallback alongside an
	/// object state.
	/// </summary>
	System.Threading.Tasks.Task<Tuple<ㅥ, string>> PromptAsync(ᡐ context, object state, TaskCallback callback, string text, bool flag);
}

internal interface IInstanceProvider
{
	卪 GetInstance();
}

internal interface ITextHolder
{
	[System.Runtime.CompilerServices.SpecialName]
	string GetText();
	[System.Runtime.CompilerServices.SpecialName]
	void SetText(string value);
}

internal interface IIconSetHost
{
	[System.Runtime.CompilerServices.SpecialName]
	System.Collections.Generic.List<SpreadsheetGear.Icon> GetIcons();
	[System.Runtime.CompilerServices.SpecialName]
	void SetIcons(System.Collections.Generic.List<SpreadsheetGear.Icon> value);
	[System.Runtime.CompilerServices.SpecialName]
	string GetName();
	[System.Runtime.CompilerServices.SpecialName]
	void SetName(string value);
	[System.Runtime.CompilerServices.SpecialName]
	SpreadsheetGear.Icon GetIcon();
	[System.Runtime.CompilerServices.SpecialName]
	void SetIcon(SpreadsheetGear.Icon value);
}

internal interface IMenuItem
{
	[System.Runtime.CompilerServices.SpecialName]
	object GetTag();
	[System.Runtime.CompilerServices.SpecialName]
	void SetTag(object value);
	[System.Runtime.CompilerServices.SpecialName]
	bool GetFlag1();
	[System.Runtime.CompilerServices.SpecialName]
	void SetFlag1(bool value);
	/// <summary>
	/// IsEnabled is read-only here, and SetFlag2 has no matching getter in this interface.
	/// </summary>
	bool IsEnabled { get; }
	[System.Runtime.CompilerServices.SpecialName]
	void SetFlag2(bool value);
	[System.Runtime.CompilerServices.SpecialName]
	bool GetFlag3();
	[System.Runtime.CompilerServices.SpecialName]
	void SetFlag3(bool value);
	string Name { get; set; }
	[System.Runtime.CompilerServices.SpecialName]
	object GetData();
	[System.Runtime.CompilerServices.SpecialName]
	void SetData(object value);
	string Text { get; set; }
	/// <summary>
	/// Takes other IMenuItem instances, so items can nest to any depth.
	/// </summary>
	void SetItems(IMenuItem[] items);
	/// <summary>
	/// Dispose is declared directly rather than through IDisposable, so a using statement cannot
	/// take a variable of this interface type, and callers must call Dispose themselves.
	/// </summary>
	void Dispose();
}

internal interface IInvokeTarget
{
	void BeginInvoke(System.Delegate method, object[] args);
	System.Threading.Tasks.Task InvokeAsync(ᡐ context, object state, 㓟 callback);
	void Notify(string message);
}

internal interface IStatusReporter
{
	void Reset();
	void Reset(InternalOption32 kind);
	void Show();
	void Hide();
	void Report(InternalOption32 kind, InternalOption31 position, string text, string caption, int value1, int value2, int value3, bool flag);
}

internal interface IHierarchyItem
{
	[System.Runtime.CompilerServices.SpecialName]
	bool GetFlag1();
	[System.Runtime.CompilerServices.SpecialName]
	void SetFlag1(bool value);
	[System.Runtime.CompilerServices.SpecialName]
	bool GetFlag2();
	[System.Runtime.CompilerServices.SpecialName]
	void SetFlag2(bool value);
	[System.Runtime.CompilerServices.SpecialName]
	int GetCount();
	[System.Runtime.CompilerServices.SpecialName]
	IHierarchyItem GetParent();
	[System.Runtime.CompilerServices.SpecialName]
	object GetTag();
	[System.Runtime.CompilerServices.SpecialName]
	void SetTag(object value);
	[System.Runtime.CompilerServices.SpecialName]
	string GetName();
	[System.Runtime.CompilerServices.SpecialName]
	void SetName(string value);
	/// <summary>
	/// Add, GetItem, GetCount and GetParent all work with IHierarchyItem itself, so items can form
	/// nested structures and be reached from either end.
	/// </summary>
	void Add(IHierarchyItem item);
	IHierarchyItem GetItem(int index);
}

internal interface IShapeAdapter
{
	/// <summary>
	/// Returns object, so callers must cast the wrapped result to whatever type they expect.
	/// </summary>
	object Wrap(SpreadsheetGear.Shapes.IShape shape);
}

internal interface IExecutable
{
	void Execute();
}

internal interface IActiveContext
{
	[System.Runtime.CompilerServices.SpecialName]
	SpreadsheetGear.IRange GetRange();
	[System.Runtime.CompilerServices.SpecialName]
	SpreadsheetGear.ISheet GetSheet();
	[System.Runtime.CompilerServices.SpecialName]
	SpreadsheetGear.IWorkbook GetWorkbook();
	[System.Runtime.CompilerServices.SpecialName]
	SpreadsheetGear.IWorksheet GetWorksheet();
	[System.Runtime.CompilerServices.SpecialName]
	SpreadsheetGear.IRange GetActiveCell();
	[System.Runtime.CompilerServices.SpecialName]
	SpreadsheetGear.Shapes.IShapeRange GetShapes();
	string Text { get; set; }
	[System.Runtime.CompilerServices.SpecialName]
	bool GetIsValid();
	void Open();
	void Close();
	/// <summary>
	/// Like IMenuItem's Dispose, this one is not tied to IDisposable, so a using statement cannot
	/// take a variable of this type.
	/// </summary>
	void Dispose();
}

/// <summary>
/// Mutable value type: assigning it or passing it by value copies all four fields, so changing
/// First on a copy leaves the original unchanged. default(InternalMeasure) has all three floats at
/// 0 and Unit at its own default.
/// </summary>
internal struct InternalMeasure
{
	internal float First; internal float Second;
	internal float Third; internal 迵 Unit;
}
internal enum InternalOption37 : int
{
	/// <summary>
	/// The named values are single bits from 1 to 256, plus 65535 (the low 16 bits all set) and
	/// 65536 (bit 16). Without the Flags attribute, a combination such as 3 formats as a number
	/// rather than as names.
	/// </summary>
	Value0 = 0, Value1 = 1, Value2 = 2, Value4 = 4, Value8 = 8, Value16 = 16, Value32 = 32, Value64 = 64, Value128 = 128, Value256 = 256, Value65535 = 65535, Value65536 = 65536
}
internal enum InternalOption38
{
	Value0 = 0, Value1, Value2
}
