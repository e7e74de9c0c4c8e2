// This part's files import System.Drawing, System.Windows.Forms and SpreadsheetGear namespaces side by side (and the
// SDK adds System.Threading); the names below mean the WinForms/GDI+ types there, and FillType the shapes' fill type.
global using Size = global::System.Drawing.Size;
global using SizeF = global::System.Drawing.SizeF;
global using SystemColors = global::System.Drawing.SystemColors;
global using Timer = global::System.Windows.Forms.Timer;
global using FillType = global::SpreadsheetGear.Shapes.FillType;
