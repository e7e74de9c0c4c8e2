// Stand-in, written by hand from the callers: a component (a dialog of the WinForms part) that the UI manager's
// registry ComponentRegistry creates, reuses, refreshes, closes and notifies. The dialogs implement it under their own member names;
// the registry's calls name the same acts otherwise and are handed on to them here.
internal interface IDialogComponent
{
	void __na049ac2bc94715c1e3d90728();
	void __nf3ea6c421ce6e82f5490499d();
	void __n1e136004583ba358ce91993f(int width, int height);
	void __n185b9370ab94fba5da8906fe(out int x, out int y, out int width, out int height,
		out int defaultWidth, out int defaultHeight, out bool scaleDPI);
	void __n1c218a44867c26e3f7bdc61c(object sender, 炞 e);
	void __n558542c6cddd8f055b83eb2d();
	void __n02a8b70eb48c247004a43894(object owner);
	void __n02a8b70eb48c247004a43894();
	void __n898be670c7b6f30adb24fb30(UiJob uiJob, object sender, 㓟 e);
	ComponentOptions __n80d0ef8d5329105c9cdcde91();
	void __n9f0c27d0ec6f43f89beae433(ComponentOptions value);
	string __n46883c2d195aa99271477bbd();
	int __nd0b324b150ca768164f4bb22();
	int __n51237a2301164099147c862f();
	void __ndccf000fd0d202cf5c15d3ea(int value);
	int __na6a1ac219eb6c4786575d94c();
	void __n9b0bc6712ad1aa2acf9243fb(int value);
	int __n32bf07464c6df2912148a44a();
	int __n8296c8ad2b9182235e8c959b();
	void __nda4624456f833e5553c0402b(int value);
	int __n7e54ea50a38fd18c5ac81b2c();
	void __nebf04c9312747753f5a98056(int value);

	/// <summary>Closes the component (the registry closes all of them).</summary>
	void __nc7445d8d9791d5c6b618d16d() => __na049ac2bc94715c1e3d90728();
	/// <summary>The component's type name, which the registry lists.</summary>
	string __nb1fc52e581a17bb45e0b942f() => __n46883c2d195aa99271477bbd();
	/// <summary>Hands the options over; a new component gets them before its target.</summary>
	void __nd3d5aef8d9089b9a45e08a37(ComponentOptions options) => __n9f0c27d0ec6f43f89beae433(options);
	/// <summary>Shows the component for its target (the owner window).</summary>
	void __nd3d5aef8d9089b9a45e08a37(object target) => __n02a8b70eb48c247004a43894(target);
	/// <summary>Brings an existing component back to the front.</summary>
	void __n31bf2dd0fe11c38dfb1669b9() => __n558542c6cddd8f055b83eb2d();
	void __nd3d5aef8d9089b9a45e08a37(object sender, 炞 args) => __n1c218a44867c26e3f7bdc61c(sender, args);
	/// <summary>A state change of the job's workbook set.</summary>
	void __nd3d5aef8d9089b9a45e08a37(ᡐ context, object sender, 㓟 args) => __n898be670c7b6f30adb24fb30(context as UiJob, sender, args);
}

namespace SpreadsheetGear.Commands
{
	// The stand-in commands the WinForms part's dialogs, panels and designer build and run through the command manager.
	partial class Command
	{
		public static implicit operator Command(global::RENNOTIA.Windows.Forms.ApplyFilterCommand value) => default;
		public static implicit operator Command(global::RENNOTIA.Windows.Forms.AutoFilterToggleCommand value) => default;
		public static implicit operator Command(global::RENNOTIA.Windows.Forms.AutoFitColumnCommand value) => default;
		public static implicit operator Command(global::RENNOTIA.Windows.Forms.ClearOutlineCommand value) => default;
		public static implicit operator Command(global::RENNOTIA.Windows.Forms.GroupCommand value) => default;
		public static implicit operator Command(global::RENNOTIA.Windows.Forms.RowHeightCommand value) => default;
		public static implicit operator Command(global::RENNOTIA.Windows.Forms.RowHideCommand value) => default;
		public static implicit operator Command(global::RENNOTIA.Windows.Forms.RowUnhideCommand value) => default;
		public static implicit operator Command(global::RENNOTIA.Windows.Forms.UngroupCommand value) => default;
		public static implicit operator Command(global::SpreadsheetGear.AxisScaleCommand value) => default;
		public static implicit operator Command(global::SpreadsheetGear.FillCommands.Down value) => default;
		public static implicit operator Command(global::SpreadsheetGear.FillCommands.Left value) => default;
		public static implicit operator Command(global::SpreadsheetGear.FillCommands.Right value) => default;
		public static implicit operator Command(global::SpreadsheetGear.FillCommands.Up value) => default;
		public static implicit operator Command(global::SpreadsheetGear.ProtectSheetCommand value) => default;
		public static implicit operator Command(global::SpreadsheetGear.SheetTabColorCommand value) => default;
		public static implicit operator Command(global::SpreadsheetGear.Windows.Forms.AutoFilterCommand value) => default;
	}
}

namespace SpreadsheetGear
{
	partial class WorkbookViewBase
	{
		public dynamic SupportsPrintPreview() => default;
	}
}
