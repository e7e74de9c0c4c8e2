/*
 * Hosts the edit UI as a ContentControl. Its content is a Canvas holding a clip rectangle and a
 * clip canvas, and the clip canvas holds whichever editor, TextBox or RichTextBox, is active.
 * SetActiveControl picks the editor from the state's runs and swaps it into the clip canvas, and
 * LocalPaint, focus and mouse handling are routed to that editor's listener. Initialize creates
 * every element and binds the WorkbookView whose lock LockView and UnlockView take, so it has to
 * run before the other members are used.
 */
using TextBoxEditor = SpreadsheetGear.Windows.Controls.Shapes.TextBoxEditor;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using SpreadsheetGear.Windows;
using SpreadsheetGear.Windows.Controls;
using Object = System.Object;

namespace SpreadsheetGear.Windows
{
    /// <summary>
    /// Internal ContentControl we use to host our edit UI.
    /// </summary>
    partial class EditControl : ContentControl
    {
        Canvas myPanel;
        Canvas myClipCanvas;
        Rectangle myClipRect;
        Control myActiveControl;

        internal Canvas Panel { get { return myPanel; } set { myPanel = value; } }
        internal Canvas ClipCanvas { get { return myClipCanvas; } set { myClipCanvas = value; } }
        internal Rectangle ClipRect { get { return myClipRect; } set { myClipRect = value; } }
        internal Control ActiveControl { get { return myActiveControl; } set { myActiveControl = value; } }
        /// <summary>
        /// Depends on the editor last chosen by SetActiveControl.
        /// </summary>
        internal bool IsRichText { get { return ActiveControl == RichTextEditControl; } }
        internal WorkbookView WorkbookView { get { return myWorkbookView; } set { myWorkbookView = value; } }

        RichTextBoxEditor RichTextEditControl { get { return myRichTextEditControl; } set { myRichTextEditControl = value; } }
        TextBoxEditor TextEditControl { get { return myTextEditControl; } set { myTextEditControl = value; } }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // Keyboard focus on the host is forwarded, forced, to the active editor.
            SetFocus(true);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            MouseDownInfo info = WpfEvents.ToMouseDown(e, this);
            HandleMouseDown(e, info);
            // Copies the handled flag set by the listener back onto the WPF event.
            WpfEvents.ApplyHandled(e, info);
        }

        // Special logic to focus into the TextBox when we click in the lower right and grab their Focus().
        void HandleMouseDown(MouseButtonEventArgs e, MouseDownInfo info)
        {
            // Acts only when the click hit the host, its panel, its clip canvas or its clip
            // rectangle, and not the active editor itself.
            if (IsAttachedChild(e) && !ReferenceEquals(e.OriginalSource, ActiveControl))
            {
                var pos = e.GetPosition(ActiveControl);
                // The position is relative to the editor's top-left corner, and both coordinates
                // must be positive to count. Example: (12, 5) keeps focus, while (-3, 5) or (12,
                // 0) stops keeping it.
                var controlContainsMousePoint = pos.X > 0 && pos.Y > 0;

                if (IsRichText)
                {
                    if (controlContainsMousePoint)
                        RichTextEditControl.KeepFocus();
                    else
                        RichTextEditControl.StopKeepingFocus();

                    RichTextEditControl.EditorListener.HandleMouseDown(info);
                }
                else
                {
                    if (controlContainsMousePoint)
                        TextEditControl.KeepFocus();
                    else
                        TextEditControl.StopKeepingFocus();

                    TextEditControl.EditorListener.HandleMouseDown(info);
                }
            }
        }

        /// <summary>
        /// Both listener passes run on the active editor: text first, then alignment and focus.
        /// </summary>
        internal void LocalPaint(SheetPaintContext context, EditorState state, TextAlignment hAlign)
        {
            if (IsRichText)
            {
                var rt = RichTextEditControl;
                rt.EditorListener.LocalPaint(context, state);
                rt.EditorListener.LocalPaint(context, state, hAlign);
            }
            else
            {
                var tb = TextEditControl;
                tb.EditorListener.LocalPaint(context, state);
                tb.EditorListener.LocalPaint(context, state, hAlign);
            }
        }

        internal Control SetActiveControl(EditorState state)
        {
            // Runs that need rich text select the RichTextBox; all other runs use the plain
            // TextBox.
            if (((TextState)state).Runs.NeedsRichText())
                ActiveControl = RichTextEditControl;
            else
                ActiveControl = TextEditControl;

            UIElementCollection children = ClipCanvas.Children;
            // The clip canvas holds only the active editor. It is rebuilt only when its first
            // child is not already that editor, so repeated calls with the same choice leave the
            // tree untouched.
            if (children.Count == 0 || !ReferenceEquals(children[0], ActiveControl))
            {
                children.Clear();
                children.Add(ActiveControl);
            }
            return ActiveControl;
        }

        internal void Initialize(WorkbookView workbookView)
        {
            WorkbookView = workbookView;
            Panel = new Canvas();
            ClipCanvas = new Canvas();
            ClipRect = new Rectangle();
            // Both editors are created once here and reused; SetActiveControl only switches which
            // one is parented.
            TextEditControl = new TextBoxEditor(this);
            RichTextEditControl = new RichTextBoxEditor(this);
            Background = null;
            Cursor = Cursors.IBeam;
            Foreground = WorkbookView.WindowTextBrush;

            Panel.Background = null;
            Panel.HorizontalAlignment = HorizontalAlignment.Left;
            Panel.VerticalAlignment = VerticalAlignment.Top;
            // ClipRect is added before ClipCanvas, so the canvas and its editor are drawn over the
            // rectangle.
            Panel.Children.Add(ClipRect);
            Panel.Children.Add(ClipCanvas);

            ClipCanvas.Background = null;
            ClipCanvas.HorizontalAlignment = HorizontalAlignment.Left;
            ClipCanvas.VerticalAlignment = VerticalAlignment.Top;

            ClipRect.HorizontalAlignment = HorizontalAlignment.Left;
            ClipRect.VerticalAlignment = VerticalAlignment.Top;
            TextEditControl.HorizontalAlignment = HorizontalAlignment.Left;
            TextEditControl.VerticalAlignment = VerticalAlignment.Top;
            RichTextEditControl.HorizontalAlignment = HorizontalAlignment.Left;
            RichTextEditControl.VerticalAlignment = VerticalAlignment.Top;

            Content = Panel;

            // Both editors are parented for one Arrange with an empty rectangle and then removed,
            // which leaves the clip canvas empty until SetActiveControl adds one.
            ClipCanvas.Children.Add(TextEditControl);
            ClipCanvas.Children.Add(RichTextEditControl);
            Arrange(new Rect());
            ClipCanvas.Children.Clear();

            UseLayoutRounding = false;
            SnapsToDevicePixels = false;
        }

        internal bool IsAttachedChild(RoutedEventArgs e)
        {
            Object os = e.OriginalSource;
            // True for events whose original source is the host, its panel, its clip canvas, its
            // clip rectangle or the active editor; elements inside the editor do not match by
            // reference.
            return ReferenceEquals(os, this) || ReferenceEquals(os, Panel) ||
                   ReferenceEquals(os, ClipCanvas) || ReferenceEquals(os, ClipRect) ||
                   ReferenceEquals(os, ActiveControl);
        }

        internal void SetFocus(bool force)
        {
            if (IsRichText)
                RichTextEditControl.EditorListener.Focus(force);
            else
                TextEditControl.EditorListener.Focus(force);
        }

        void LockView()
        {
            // The listener pairs this call with UnlockView in a finally block.
            WorkbookView.GetLock();
        }

        void UnlockView()
        {
            WorkbookView.ReleaseLock();
        }
    }
}
