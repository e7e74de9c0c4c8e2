// The dialog result FactoryImpl.ShowModalDialog hands on from the WinForms factory of SpreadsheetGear.Windows.Forms.
global using DialogResult = global::System.Windows.Forms.DialogResult;
