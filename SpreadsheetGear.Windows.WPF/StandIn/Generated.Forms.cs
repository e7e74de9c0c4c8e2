// Stand-in (generated from the compiler's errors over the spreadsheet fragments, then mended by hand): the engine is absent;
// these types and members only let the fragments compile and run: properties store what is set, methods return default.
#pragma warning disable
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows.Forms.Integration")]
