/*
 * Defines commands that each add one kind of drawing object (auto shape, chart, form control,
 * line, picture or text box) to a sheet's shape collection. The abstract base keeps the target
 * IShapes and hands that sheet's workbook to the Command base. Each nested command copies its
 * placement arguments in the constructor and only touches the collection inside Execute. After
 * Execute, the created shape is kept in a field and exposed through Shape, which stays null until
 * then. Every nested command reports CommandUndoSupport.None and a fixed DisplayText.
 */
using System;
using SpreadsheetGear;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Windows.Controls;

internal abstract class ShapeCommand : Command
{
    private IShapes shapes;

    /// <summary>
    /// shapes is dereferenced to reach the workbook before the field is set, so a null collection
    /// throws NullReferenceException here rather than later in Execute.
    /// </summary>
    internal ShapeCommand(IShapes shapes)
        : base(shapes.Sheet.Workbook)
    {
        this.shapes = shapes;
    }

    protected IShapes Shapes
    {
        get
        {
            return shapes;
        }
    }

    internal class InsertAutoShapeCommand : ShapeCommand
    {
        private IShape shape;
        private AutoShapeType shapeType;
        private double left;
        private double top;
        private double width;
        private double height;

        public override string DisplayText
        {
            get
            {
                return "Insert AutoShape";
            }
        }

        /// <summary>
        /// Left and top give the position and width and height the size; they are stored unchanged
        /// and are passed to AddShape only when Execute runs.
        /// </summary>
        internal InsertAutoShapeCommand(IShapes shapes, AutoShapeType shapeType, double left, double top, double width, double height)
            : base(shapes)
        {
            this.shapeType = shapeType;
            this.left = left;
            this.top = top;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Returns null until Execute has run; afterwards it is the shape that AddShape returned.
        /// </summary>
        internal IShape Shape
        {
            get
            {
                return shape;
            }
        }

        /// <summary>
        /// Running Execute a second time calls AddShape again and overwrites the stored reference
        /// with the newer shape.
        /// </summary>
        protected override bool Execute()
        {
            shape = Shapes.AddShape(shapeType, left, top, width, height);
            return true;
        }

        public override CommandUndoSupport UndoSupport
        {
            get
            {
                return CommandUndoSupport.None;
            }
        }
    }

    internal class InsertChartCommand : ShapeCommand
    {
        private ChartType chartType;
        private IRange sourceRange;
        private IShape shape;
        private double left;
        private double top;
        private double width;
        private double height;

        public override string DisplayText
        {
            get
            {
                return "Insert Chart";
            }
        }

        public override CommandUndoSupport UndoSupport
        {
            get
            {
                return CommandUndoSupport.None;
            }
        }

        internal InsertChartCommand(IShapes shapes, IRange sourceRange, ChartType chartType, double left, double top, double width, double height)
            : base(shapes)
        {
            this.sourceRange = sourceRange;
            this.chartType = chartType;
            this.left = left;
            this.top = top;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Reads through Shape, so calling this before Execute has assigned the shape throws
        /// NullReferenceException.
        /// </summary>
        internal IChart Chart
        {
            get
            {
                return Shape.Chart;
            }
        }

        internal IShape Shape
        {
            get
            {
                return shape;
            }
        }

        protected override bool Execute()
        {
            // Validation runs before AddChart, so if it throws, Execute stops before any chart
            // shape is created.
            ChartSourceValidator.Validate(sourceRange);
            shape = Shapes.AddChart(left, top, width, height);
            IChart chart = shape.Chart;
            chart.ChartType = chartType;
            // Series follow the longer side of the range: a 10-row by 3-column range gives
            // RowCol.Columns, while 3 by 3 or 2 by 5 gives RowCol.Rows, because a tie falls to the
            // else branch.
            RowCol by;
            if (sourceRange.RowCount > sourceRange.ColumnCount)
            {
                by = RowCol.Columns;
            }
            else
            {
                by = RowCol.Rows;
            }
            chart.SetSourceData(sourceRange, by);
            // Landscape is set on the chart's own page setup, after the source data has been
            // attached.
            chart.PageSetup.Orientation = PageOrientation.Landscape;
            return true;
        }
    }

    internal class InsertFormControlCommand : ShapeCommand
    {
        private IShape shape;
        private FormControlType controlType;
        private double left;
        private double top;
        private double width;
        private double height;

        public override string DisplayText
        {
            get
            {
                return "Insert Control";
            }
        }

        /// <summary>
        /// Same shape as the auto shape command, except that the type argument selects a form
        /// control kind passed to AddFormControl.
        /// </summary>
        internal InsertFormControlCommand(IShapes shapes, FormControlType controlType, double left, double top, double width, double height)
            : base(shapes)
        {
            this.controlType = controlType;
            this.left = left;
            this.top = top;
            this.width = width;
            this.height = height;
        }

        internal IShape Shape
        {
            get
            {
                return shape;
            }
        }

        protected override bool Execute()
        {
            shape = Shapes.AddFormControl(controlType, left, top, width, height);
            return true;
        }

        public override CommandUndoSupport UndoSupport
        {
            get
            {
                return CommandUndoSupport.None;
            }
        }
    }

    internal class InsertLineCommand : ShapeCommand
    {
        private IShape shape;
        private double beginX;
        private double beginY;
        private double endX;
        private double endY;

        public override string DisplayText
        {
            get
            {
                return "Insert Line";
            }
        }

        /// <summary>
        /// Takes begin and end coordinates rather than a position and size, and passes them to
        /// AddLine in that order.
        /// </summary>
        internal InsertLineCommand(IShapes shapes, double beginX, double beginY, double endX, double endY)
            : base(shapes)
        {
            this.beginX = beginX;
            this.beginY = beginY;
            this.endX = endX;
            this.endY = endY;
        }

        internal IShape Shape
        {
            get
            {
                return shape;
            }
        }

        protected override bool Execute()
        {
            shape = Shapes.AddLine(beginX, beginY, endX, endY);
            return true;
        }

        public override CommandUndoSupport UndoSupport
        {
            get
            {
                return CommandUndoSupport.None;
            }
        }
    }

    internal class InsertPictureCommand : ShapeCommand
    {
        private IShape shape;
        private string fileName;
        private double left;
        private double top;
        private double width;
        private double height;

        public override string DisplayText
        {
            get
            {
                return "Insert Picture";
            }
        }

        /// <summary>
        /// Passes zero width and height, which UseNaturalSize treats as a request to use the
        /// picture's own size.
        /// </summary>
        internal InsertPictureCommand(IShapes shapes, string fileName, double left, double top)
            : this(shapes, fileName, left, top, 0.0, 0.0)
        {
        }

        internal InsertPictureCommand(IShapes shapes, string fileName, double left, double top, double width, double height)
            : base(shapes)
        {
            this.fileName = fileName;
            this.left = left;
            this.top = top;
            this.width = width;
            this.height = height;
        }

        internal IShape Shape
        {
            get
            {
                return shape;
            }
        }

        protected override bool Execute()
        {
            try
            {
                // Either dimension at zero or below selects the overload without size; for
                // example, width 120 with height 0 still inserts at natural size, and the 120 is
                // dropped.
                if (UseNaturalSize)
                {
                    shape = Shapes.AddPicture(fileName, left, top);
                }
                else
                {
                    shape = Shapes.AddPicture(fileName, left, top, width, height);
                }
            }
            catch (OutOfMemoryException)
            {
                throw new Exception("The file does not have a valid image format.");
            }
            return true;
        }

        private bool UseNaturalSize
        {
            get
            {
                return width <= 0.0 || height <= 0.0;
            }
        }

        public override CommandUndoSupport UndoSupport
        {
            get
            {
                return CommandUndoSupport.None;
            }
        }
    }

    internal class InsertTextBoxCommand : ShapeCommand
    {
        private IShape shape;
        private double left;
        private double top;
        private double width;
        private double height;

        public override string DisplayText
        {
            get
            {
                return "Insert TextBox";
            }
        }

        /// <summary>
        /// Follows the same pattern as the other commands, with only a position and size; the text
        /// box is created empty by AddTextBox in Execute.
        /// </summary>
        internal InsertTextBoxCommand(IShapes shapes, double left, double top, double width, double height)
            : base(shapes)
        {
            this.left = left;
            this.top = top;
            this.width = width;
            this.height = height;
        }

        internal IShape Shape
        {
            get
            {
                return shape;
            }
        }

        protected override bool Execute()
        {
            shape = Shapes.AddTextBox(left, top, width, height);
            return true;
        }

        public override CommandUndoSupport UndoSupport
        {
            get
            {
                return CommandUndoSupport.None;
            }
        }
    }
}
