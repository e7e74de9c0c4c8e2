// Stand-in, written by hand from the WinForms part's calls: the WinForms rich cell editor derives from the cell editor
// CellEditor and names some of its members otherwise; those hand on to CellEditor's own where one matches, else return default.
using System.Threading.Tasks;
using SpreadsheetGear;

partial class CellEditor
{
	internal virtual Task RefreshAsync(UiJob job) => default;
	/// <summary>A key press while editing.</summary>
	internal virtual Task ProcessKeyAsync(UiJob job, object sender, 㯆 args) => __n3dac7213e3077230f2d8a2c2(job, sender, args);
	internal virtual Task 穚(UiJob job) => 穚((ᡐ)job);
	/// <summary>The editor's workbook set.</summary>
	internal 爂 __nc2d5df78c1455fd4954029ed() => cqc();
	/// <summary>The item being edited.</summary>
	internal gp __nc4a40ea8fe35627476f7f8cb() => cpm();
	/// <summary>Whether A_0 is the formula bar the editor mirrors.</summary>
	internal bool __nd3d5aef8d9089b9a45e08a37(object candidate) => cpr(candidate);
	internal bool __nc7445d8d9791d5c6b618d16d() => default;
	internal bool __nf948e5fa7573f70eb0bf311f() => default;
	internal void __nd4fe012e34da90638e4e5613() { }
	internal void __nd3d5aef8d9089b9a45e08a37() { }

	partial class gp
	{
		/// <summary>The edited block.</summary>
		internal 匑 __nbc0b6466571a030ee443aeda() => cqp();
	}
}

namespace SpreadsheetGear
{
	partial class 孩
	{
		/// <summary>The formula bar's text box.</summary>
		public virtual ICellEditorTextBox __nd4fe012e34da90638e4e5613() => default;
		public virtual void __nd3d5aef8d9089b9a45e08a37(匑 block) { }
	}
}

namespace SpreadsheetGear.Commands
{
	// The WinForms part's data-bar and date-axis panels hand the library's commands to the command runner, which takes
	// a Command.
	partial class Command
	{
		public static implicit operator Command(global::FormatConditionCommands.ConditionValueCommand value) => default;
		public static implicit operator Command(global::SpreadsheetGear.DataBarOptionCommand value) => default;
		public static implicit operator Command(global::SpreadsheetGear.DataBarColorCommand value) => default;
		public static implicit operator Command(global::SpreadsheetGear.Charts.AxisOptionCommand value) => default;
		public static implicit operator Command(global::SpreadsheetGear.AxisDateScaleCommand value) => default;
		public static implicit operator Command(global::SpreadsheetGear.Charts.AxisCrossesCommand value) => default;
	}
}
