// Stand-in, written by hand: this part's view imports the engine's SpreadsheetGear.Calculation as a namespace for its
// shape clipboard, while the engine's Calculation is the calculation-mode enum the WinForms part compares with; the
// namespace is declared here, where only this part sees it (the compiler then uses it in place of the enum, CS0435).
#pragma warning disable
namespace SpreadsheetGear.Calculation
{
	internal static class ShapeClipboard
	{
		internal static dynamic Copy(object p0) => default;
		internal static dynamic Cut(object p0) => default;
	}
}
