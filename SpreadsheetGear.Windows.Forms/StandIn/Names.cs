// This part's files import System.Drawing, System.Windows.Forms and SpreadsheetGear namespaces side by side (and the
// SDK adds System.Threading); the names below mean the WinForms/GDI+ types there, and FillType the shapes' fill type.
global using Size = global::System.Drawing.Size;
global using SizeF = global::System.Drawing.SizeF;
global using SystemColors = global::System.Drawing.SystemColors;
global using Timer = global::System.Windows.Forms.Timer;
global using FillType = global::SpreadsheetGear.Shapes.FillType;
// The padding and dialog result of this WinForms part (the engine's stand-in has types of the same names).
global using Padding = global::System.Windows.Forms.Padding;
global using DialogResult = global::System.Windows.Forms.DialogResult;
global using Keys = global::System.Windows.Forms.Keys;
// The numeric validator's kinds: one enum, which the panels name NumberKind and the engine 腎.
global using NumberKind = global::SpreadsheetGear.Windows.Forms.NumberType;
global using 腎 = global::SpreadsheetGear.Windows.Forms.NumberType;
// The kind of panel an explorer shows: the explorers name it WindowContentType, the panels LayoutPanelType.
global using WindowContentType = global::SpreadsheetGear.Windows.Forms.LayoutPanelType;
// The chart explorer's nodes: the explorer names their base ChartExplorerNode, the nodes' own files ChartNodeBase.
global using ChartExplorerNode = global::ChartNodeBase;
// A panel imports the namespace of the WPF view's print document (SpreadsheetGear.Windows.WPF), which this part does not reference.
namespace SpreadsheetGear.Windows.Printing { }
