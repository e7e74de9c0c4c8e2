// Names some files of this part give to the engine's types that the others name as compiled (one type, two names).
global using FloatRect = global::酙;
global using GradientDefinition = global::観;
global using FillContext = global::観;
global using FillType = global::SpreadsheetGear.Shapes.FillType;
