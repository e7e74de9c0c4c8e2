/*
 * Commands that each act on one shape. The base class keeps the shape and hands its sheet's
 * workbook to the command base. EntryShape replaces the shape's text and then formats it run by
 * run from a list of parts, and Rename sets the shape's name. Both nested commands report undo
 * support as Ignore.
 */
using SpreadsheetGear.Commands;

namespace SpreadsheetGear.Windows.Commands.Shapes
{
    abstract class ShapeCommand : SpreadsheetGear.Commands.Command
    {
        SpreadsheetGear.Shapes.IShape shape;

        /// <summary>
        /// The shape must be non-null, since its sheet's workbook is read before the constructor
        /// body runs.
        /// </summary>
        internal ShapeCommand(SpreadsheetGear.Shapes.IShape shape) :
            base(shape.Sheet.Workbook)
        {
            this.shape = shape;
        }

        protected SpreadsheetGear.Shapes.IShape Shape { get { return this.shape; } }

        internal class EntryShape : ShapeCommand
        {
            private ShapeInfo info;
            private ShapePartSet parts;

            internal EntryShape(SpreadsheetGear.Shapes.IShape shape, 
                ShapeInfo info, ShapePartSet parts) :
                base(shape)
            {
                this.info = info;
                this.parts = parts;
            }


            public override string DisplayText => "Shape Entry";
            public override CommandUndoSupport UndoSupport => CommandUndoSupport.Ignore;

            protected override bool Execute()
            {
                SpreadsheetGear.Shapes.IShape shape = this.Shape;
                SpreadsheetGear.Shapes.ITextFrame textFrame = shape.TextFrame;
                var shapeInfo = this.info;
                ShapePartInfo.Collection partList = shapeInfo.Parts;
                string? text = shapeInfo.Text;
                // Null or empty text clears the characters instead of assigning an empty string.
                if ((text?.Length ?? 0) > 0)
                    textFrame.Characters.Text = text;
                else
                    textFrame.Characters.Delete();

                // pos is where the next part starts, so the parts are laid end to end. For parts
                // "Ab" and "cde", the ranges are (0, 2) and then (2, 3).
                int pos = 0;
                for (int i = 0; i < partList.Count; i++)
                {
                    ShapePartInfo part = partList[i];
                    string? partText = part.Text;
                    int len = partText?.Length ?? 0;
                    // A part with null or empty text is skipped and does not move pos.
                    if (len > 0)
                    {
                        var ch = textFrame.GetCharacters(pos, len);
                        var font = ch.Font;

                        // The part's text overwrites this range, and then each font attribute from
                        // the part is copied onto it.
                        ch.Text = partText!;
                        font.Bold = part.Bold;
                        font.Italic = part.Italic;
                        font.Name = part.FontName;
                        font.Size = part.FontSize;
                        font.Strikethrough = part.Strikethrough;
                        font.Underline = part.Underline;
                        font.Color = part.FontColor;
                        pos += len;
                    }
                }

                return true;
            }
        }

        internal class Rename : ShapeCommand
        {
            private string name;
            internal Rename(SpreadsheetGear.Shapes.IShape shape, string name) :
                base(shape)
            {
                this.name = name;
            }

            public override string DisplayText => "Rename Shape";
            public override CommandUndoSupport UndoSupport => CommandUndoSupport.Ignore;

            protected override bool Execute()
            {
                // The name is assigned as given, with no checks here.
                this.Shape.Name = this.name;
                return true;
            }
        }
    }
}
