/*
 * A templated header cell for one sheet row, whose visual state follows selection and mouse hover.
 * Init attaches the WorkbookView, applies its row header style and sets a TextBlock as content,
 * which TextBlockContent then reads. SetRowIndex raises PropertyChanged only on a real change, and
 * changes of IsSelected or mouse enter and leave drive ChangeStates.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SpreadsheetGear.Windows.Controls
{
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Selected", GroupName = "SelectionStates")]
    [TemplateVisualState(Name = "Unselected", GroupName = "SelectionStates")]
    public partial class RowHeader : ContentControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Row index shown by this header; starts at 0 and changes only through SetRowIndex.
        /// </summary>
        private int _index = 0;

        public RowHeader()
        {
            this.DefaultStyleKey = typeof(RowHeader);
        }

        /// <summary>
        /// Identifies the IsSelected dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(
                "IsSelected",
                typeof(bool),
                typeof(RowHeader),
                new PropertyMetadata(OnIsSelectedPropertyChanged));

        /// <summary>
        /// Gets or sets a value indicating whether this object is selected
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }
            internal set
            {
                SetValue(IsSelectedProperty, value);
            }
        }

        public int RowIndex
        {
            get
            {
                return _index;
            }
        }

        public WorkbookView WorkbookView
        {
            get
            {
                return _workbookView;
            }
        }

        /// <summary>
        /// The visual states are applied without transitions when the template is first applied. A
        /// cursor set by the template or style is handed to WorkbookView.RowHeaderCursor and
        /// cleared here, so the view holds it; without a view the cursor stays on this control.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ChangeStates(false);

            if (HasWorkbookView && this.Cursor != null)
            {
                WorkbookView.RowHeaderCursor = this.Cursor;
                this.Cursor = null;
            }
        }

        /// <summary>
        /// Hover changes only the common states, and only while the header is unselected.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            ChangeStates(true);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            ChangeStates(true);
        }

        internal bool HasWorkbookView
        {
            get
            {
                return WorkbookView != null;
            }
        }

        internal TextBlock TextBlockContent
        {
            get
            {
                return this.Content as TextBlock;
            }
        }

        /// <summary>
        /// A style is replaced only when the header has none, already uses the view's
        /// RowHeaderStyle, or still equals previousStyle; any other style is left alone. Init
        /// passes null, so a header that already has its own style keeps it.
        /// </summary>
        internal void EnsureStyle(Style previousStyle)
        {
            if (this.Style != null)
            {
                if (this.WorkbookView == null || this.Style != this.WorkbookView.RowHeaderStyle)
                {
                    if (this.Style != previousStyle)
                        return;
                }
            }

            Style newStyle = null;
            if (this.WorkbookView != null)
                newStyle = this.WorkbookView.RowHeaderStyle;
            this.SetBestCurrentStyleSafe(newStyle);
        }

        /// <summary>
        /// The view is stored before EnsureStyle so the style lookup can see it.
        /// </summary>
        internal void Init(WorkbookView workbookView)
        {
            _workbookView = workbookView;
            EnsureStyle(null);
            Content = new TextBlock();
        }

        internal void SetRowIndex(int index)
        {
            if (_index != index)
            {
                _index = index;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("RowIndex"));
            }
        }

        /// <summary>
        /// The two state groups are set separately: CommonStates is updated only when unselected,
        /// so a selected header keeps its last common state, while SelectionStates always follows
        /// IsSelected.
        /// </summary>
        private void ChangeStates(bool useTransitions)
        {
            if (!IsSelected)
            {
                if (IsMouseOver)
                    this.GoToStateSafe(useTransitions, "MouseOver", "Normal");
                else
                    this.GoToStateSafe(useTransitions, "Normal");
            }
            if (IsSelected)
                this.GoToStateSafe(useTransitions, "Selected", "Unselected");
            else
                this.GoToStateSafe(useTransitions, "Unselected");
        }

        /// <summary>
        /// Ignores senders that are not RowHeader and changes where the old and new values match.
        /// </summary>
        private static void OnIsSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RowHeader rh = d as RowHeader;
            if (rh != null)
            {
                bool oldValue = (bool)e.OldValue;
                bool newValue = (bool)e.NewValue;
                if (oldValue != newValue)
                    rh.ChangeStates(true);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
