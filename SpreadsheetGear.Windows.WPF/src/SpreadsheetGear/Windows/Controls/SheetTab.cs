/*
 * A templated sheet tab whose visual state follows selection and mouse hover, with optional left
 * and right template parts looked up by name. Init attaches the WorkbookView, applies its
 * SheetTabStyle and sets a TextBlock as content for TextBlockContent. OnApplyTemplate is where
 * LeftSection and RightSection are found, so HasLeftSectionElement and HasRightSectionElement
 * depend on a template having been applied.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;

namespace SpreadsheetGear.Windows.Controls
{
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Selected", GroupName = "SelectionStates")]
    [TemplateVisualState(Name = "Unselected", GroupName = "SelectionStates")]
    public partial class SheetTab : ContentControl
    {
        public SheetTab()
            : base()
        {
            this.DefaultStyleKey = typeof(SheetTab);
        }

        /// <summary>
        /// Identifies the IsSelected dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(
                "IsSelected",
                typeof(bool),
                typeof(SheetTab),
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

        /// <summary>
        /// Identifies the Overlap dependency property.
        /// </summary>
        public static readonly DependencyProperty OverlapProperty =
            DependencyProperty.Register(
                "Overlap",
                typeof(double),
                typeof(SheetTab),
                new PropertyMetadata(OnOverlapPropertyChanged));

        /// <summary>
        /// Gets or sets the overlap of this tab.
        /// </summary>
        public double Overlap
        {
            get
            {
                // The metadata gives no default, so WPF supplies 0.0 until a value is set.
                return Convert.ToDouble(GetValue(OverlapProperty));
            }
            set
            {
                SetValue(OverlapProperty, value);
            }
        }

        /// <summary>
        /// States are applied without transitions when the template is first applied. The section
        /// parts are cast with as, so a template lacking them, or using other element types, leaves
        /// them null. A cursor set by the template or style is handed to
        /// WorkbookView.SheetTabCursor and cleared here.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ChangeStates(false);

            this.LeftSectionElement = base.GetTemplateChild("LeftSection") as Border;
            this.RightSectionElement = base.GetTemplateChild("RightSection") as Path;

            if (HasWorkbookView && this.Cursor != null)
            {
                WorkbookView.SheetTabCursor = this.Cursor;
                this.Cursor = null;
            }
        }

        /// <summary>
        /// Hover changes only the common states, and only while the tab is unselected.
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

        internal bool HasWorksheetTabFill
        {
            get;
            set;
        }

        internal bool HasLeftSectionElement
        {
            get
            {
                return LeftSectionElement != null;
            }
        }

        internal bool HasRightSectionElement
        {
            get
            {
                return RightSectionElement != null;
            }
        }

        internal Border LeftSectionElement { get; set; }
        internal Path RightSectionElement { get; set; }

        internal TextBlock TextBlockContent
        {
            get
            {
                return this.Content as TextBlock;
            }
        }

        /// <summary>
        /// When the view's tab style changes from A to B, calling with previousStyle A moves a tab
        /// still on A to B, while a tab on some custom style C keeps C. A tab with no style, or one
        /// already on the view's current style, always gets the view's style.
        /// </summary>
        internal void EnsureStyle(Style previousStyle)
        {
            if (this.Style != null)
            {
                if (this.WorkbookView == null || this.Style != this.WorkbookView.SheetTabStyle)
                {
                    if (this.Style != previousStyle)
                        return;
                }
            }

            Style newStyle = null;
            if (this.WorkbookView != null)
                newStyle = this.WorkbookView.SheetTabStyle;
            this.SetBestCurrentStyleSafe(newStyle);
        }

        /// <summary>
        /// The view is stored first so EnsureStyle finds SheetTabStyle; each call creates a new
        /// TextBlock as content.
        /// </summary>
        internal void Init(WorkbookView workbookView)
        {
            this.WorkbookView = workbookView;
            EnsureStyle(null);
            Content = new TextBlock();
        }

        /// <summary>
        /// For a selected tab CommonStates is not touched, so it keeps whichever common state it
        /// had when selected; SelectionStates is set on every call.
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

        private static void OnOverlapPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WorkbookView wb = d as WorkbookView;
            if (wb != null)
            {
                double oldValue = Convert.ToDouble(e.OldValue);
                double newValue = Convert.ToDouble(e.NewValue);
            }
        }

        /// <summary>
        /// Ignores senders that are not SheetTab and changes where the old and new values match.
        /// </summary>
        private static void OnIsSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SheetTab st = d as SheetTab;
            if (st != null)
            {
                bool oldValue = (bool)e.OldValue;
                bool newValue = (bool)e.NewValue;
                if (oldValue != newValue)
                    st.ChangeStates(true);
            }
        }
    }
}
