using UIElement = System.Windows.UIElement;
#nullable disable

namespace SpreadsheetGear.Windows.Controls
{
    public partial class ActiveTabChangingEventArgs : WorkbookViewEventArgs
    {
        #region Constructor
        internal ActiveTabChangingEventArgs(UIJob uiJob, WorkbookView workbookView, SpreadsheetGear.ISheet sheet, int activeTabIndex) : base(uiJob, workbookView) 
        { 
            _sheet = sheet;
            _activeTabIndex = activeTabIndex;
        }
        
        #endregion

        #region Public Properties

        /// <summary>
        /// Set this to true to cancel the event.
        /// </summary>
        public bool Cancel 
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        public SpreadsheetGear.ISheet Sheet
        {
            get { return _sheet; }
        }

        public int TabIndex
        {
            get { return _activeTabIndex; }
        }
        #endregion
    }

    public partial class CalculateEventArgs : WorkbookViewEventArgs
    {
        #region Constructor
        internal CalculateEventArgs(UIJob uiJob, WorkbookView workbookView) 
            : base(uiJob, workbookView) {}
        #endregion // Constructor
    }

    public partial class CellBeginEditEventArgs : WorkbookViewEventArgs
    {
        #region Constructor
        internal CellBeginEditEventArgs(UIJob uiJob, WorkbookView workbookView, CellBeginEditReason reason) 
            : base(uiJob, workbookView) 
        {
            _reason = reason;
        }
        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// Set this to true to cancel the event.
        /// </summary>
        public bool Cancel 
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        /// <summary>
        /// Provides access to the text entry control defaulted to the active cells current formula.
        /// </summary>
        public string Entry
        {
            // Reads of an unset or null entry return an empty string, never null.
            get { return _entry != null ? _entry : ""; }
            set { _entry = value; }
        }

        /// <summary>
        /// Indicates how the user is starting cell editing such as F2, mouse double click, etc.
        /// </summary>
        public CellBeginEditReason Reason 
        {
            get { return _reason; }
        }
        #endregion
    }

    public partial class CellCancelEditEventArgs : WorkbookViewEventArgs
    {
        #region Constructor
        internal CellCancelEditEventArgs(UIJob uiJob, WorkbookView workbookView, SpreadsheetGear.IRange rangeSelection, SpreadsheetGear.IRange activeCell) 
            : base(uiJob, workbookView) 
        { 
            _rangeSelection = rangeSelection;
            _activeCell = activeCell;
        }
        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// The current workbookView's ActiveSheet's ActiveRange.
        /// </summary>
        public SpreadsheetGear.IRange ActiveCell { get { return _activeCell; } }

        /// <summary>
        /// The ActiveSheet's ActiveRange.
        /// </summary>
        public SpreadsheetGear.IRange RangeSelection { get { return _rangeSelection; } }

        /// <summary>
        /// Set this to true to cancel the event.
        /// </summary>
        public bool Cancel 
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        /// <summary>
        /// Provides access to the text entry defaulted to the ActiveCell's current formula.
        /// </summary>
        public string Entry
        {
            // Unlike the begin edit args, this may return null, since no empty string default is
            // applied.
            get { return _entry; }
            set { _entry = value; }
        }
        #endregion // Public Properties
    }

    public partial class CellEndEditEventArgs : WorkbookViewEventArgs
    {
        #region Constructor
        internal CellEndEditEventArgs(UIJob uiJob, WorkbookView workbookView, SpreadsheetGear.IRange rangeSelection, SpreadsheetGear.IRange activeCell) 
            : base(uiJob, workbookView) 
        { 
            _rangeSelection = rangeSelection;
            _activeCell = activeCell;
        }
        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// The current workbookView's ActiveSheet's ActiveRange.
        /// </summary>
        public SpreadsheetGear.IRange ActiveCell { get { return _activeCell; } }

        /// <summary>
        /// ActiveSheet's ActiveRange.
        /// </summary>
        public SpreadsheetGear.IRange RangeSelection { get { return _rangeSelection; } }

        /// <summary>
        /// Set this to true to cancel the event.
        /// </summary>
        public bool Cancel 
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        /// <summary>
        /// Provides access to current cell edit value.
        /// </summary>
        public string Entry
        {
            // This may return null; no empty string default is applied.
            get { return _entry; }
            set { _entry = value; }
        }
        #endregion

    }

    public partial class RangeChangedEventArgs : WorkbookViewEventArgs
    {
        #region Constructor
        internal RangeChangedEventArgs(UIJob uiJob, WorkbookView workbookView, SpreadsheetGear.IRange range) 
            : base(uiJob, workbookView) 
        { 
            _range = range;
        }
        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// This is the range that was changed.
        /// </summary>
        public SpreadsheetGear.IRange Range { get { return _range; } }
        #endregion
    }

    public partial class RangeSelectionChangedEventArgs : WorkbookViewEventArgs
    {
        #region Constructor
        internal RangeSelectionChangedEventArgs(UIJob uiJob, WorkbookView workbookView, SpreadsheetGear.IRange range) 
            : base(uiJob, workbookView) 
        { 
            _range = range;
        }
        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// The changed ActiveSheet's ActiveRange.
        /// </summary>
        public SpreadsheetGear.IRange RangeSelection { get { return _range; } }
        #endregion
    }

    public partial class RangeSelectionChangingEventArgs : WorkbookViewEventArgs
    {
        #region Constructor
        internal RangeSelectionChangingEventArgs(UIJob uiJob, WorkbookView workbookView, SpreadsheetGear.IRange range) 
            : base(uiJob, workbookView) 
        { 
            _range = range;
        }
        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// Set Cancel to true to cancel the event.
        /// </summary>
        public bool Cancel 
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        /// <summary>
        /// The pending ActiveSheet's ActiveRange.
        /// </summary>
        public SpreadsheetGear.IRange RangeSelection { get { return _range; } }
        #endregion
    }    

    public partial class ShapeActionEventArgs : WorkbookViewEventArgs
    {
        #region Constructor
		internal ShapeActionEventArgs(UIJob uiJob, WorkbookView workbookView, SpreadsheetGear.Shapes.IShape shape, ShapeActionType shapeActionType, UIElement uiElement)
			: base(uiJob, workbookView)
        {
            _shape = shape;
            _shapeActionType = shapeActionType;
            _uiElement = uiElement;
        }
        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// The WPF element tied to the shape action, passed on as the view supplied it.
        /// </summary>
        public UIElement UIElement { get { return _uiElement; } }

        /// <summary>
        /// Read only property that retrieves the IShape.
        /// </summary>
        public SpreadsheetGear.Shapes.IShape Shape { get { return _shape; } }

        /// <summary>
        /// Read only property that indicates the actual shape action.
        /// </summary>
        public ShapeActionType ShapeActionType { get { return _shapeActionType; } }
        #endregion // Public Properties
    }

    public partial class ShapeSelectionChangedEventArgs : WorkbookViewEventArgs
    {
        #region Constructor
        internal ShapeSelectionChangedEventArgs(UIJob uiJob, WorkbookView workbookView, SpreadsheetGear.Shapes.IShapeRange shapeRange) 
            : base(uiJob, workbookView) 
        {
            _shapeRange = shapeRange;
        }
        #endregion // Constructor

        #region Public Properties
        /// <summary>
        /// The current ShapeRange selection.
        /// </summary>
        public SpreadsheetGear.Shapes.IShapeRange ShapeSelection { get { return _shapeRange; } }
        #endregion // Public Properties
    }

    public partial class ShapeSelectionChangingEventArgs : WorkbookViewEventArgs
    {
        #region Constructor
        internal ShapeSelectionChangingEventArgs(UIJob uiJob, WorkbookView workbookView, SpreadsheetGear.Shapes.IShapeRange shapeRange) 
            : base(uiJob, workbookView) 
        { 
            _shapeRange = shapeRange;
        }
        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// Cancel changing shape selection.
        /// </summary>
        public bool Cancel 
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        /// <summary>
        /// The pending ShapeRange selection.
        /// </summary>
        public SpreadsheetGear.Shapes.IShapeRange ShapeSelection { get { return _shapeRange; } }
        #endregion // Public Properties
    }

    public partial class ShowErrorEventArgs : WorkbookViewEventArgs
    {
        #region Constructor
        internal ShowErrorEventArgs(UIJob uiJob, WorkbookView workbookView) 
            : base(uiJob, workbookView) {}
        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// The Caption string.
        /// </summary>
        public string Caption
        {
            // Reads of an unset or null caption return an empty string, never null.
            get { return _caption != null ? _caption : ""; }
            set { _caption = value; }
        }

        /// <summary>
        /// Set this to true if you handled the error.
        /// </summary>
        public bool Handled
        {
            // When set, the view treats the error as dealt with by the host.
            get { return _handled; }
            set { _handled = value; }
        }


        /// <summary>
        /// The Message string.
        /// </summary>
        public string Message
        {
            // Reads of an unset or null message return an empty string, never null.
            get { return _message != null ? _message : ""; }
            set { _message = value; }
        }
        #endregion // Public Properties
    }
}
