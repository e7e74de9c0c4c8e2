/*
 * Dialog that inserts or deletes a run of slices along one axis of the array shown in a UCVEdit
 * grid. The constructor reads the grid plane's selection as start and end coordinates, the array's
 * shape and rank, and lists each axis in a combo box, preselecting the view's row or column axis.
 * Setting SelectedAxis derives the 1-based SelectedIndex, the SelectedCount and the upper bound
 * MaxIndex from those coordinates. OK converts the index back to zero-based and passes a
 * VEditInsertAction to Grid.Do, which carries out the change.
 */
using BrideTo.Data;
using AlbeTix.WpfDialogs;
using System;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;

namespace AlbeTix.APL64WpfSession
{
    public partial class WinVEditInsert : Window
    {
        public enum Mode
        {
            InsertBefore,
            InsertAfter,
            Delete
        }

        /// <summary>
        /// Registered as dependency properties so the XAML bindings, with DataContext set to this
        /// window, follow changes made in code.
        /// </summary>
        public static readonly DependencyProperty ArrayValueProperty =
            DependencyProperty.Register("ArrayValue", typeof(string), typeof(WinVEditInsert), new PropertyMetadata(""));
        public static readonly DependencyProperty ViewPlaneProperty =
            DependencyProperty.Register("VEditViewPlane", typeof(string), typeof(WinVEditInsert), new PropertyMetadata(null));
        public static readonly DependencyProperty SelectedAxisProperty =
            DependencyProperty.Register("SelectedAxis", typeof(int), typeof(WinVEditInsert), new PropertyMetadata(0));
        public static readonly DependencyProperty MaxIndexProperty =
            DependencyProperty.Register("MaxIndex", typeof(int), typeof(WinVEditInsert), new PropertyMetadata(0));
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(WinVEditInsert), new PropertyMetadata(0));
        public static readonly DependencyProperty SelectedCountProperty =
            DependencyProperty.Register("SelectedCount", typeof(int), typeof(WinVEditInsert), new PropertyMetadata(0));
        public static readonly DependencyProperty FillExpressionProperty =
            DependencyProperty.Register("FillExpression", typeof(string), typeof(WinVEditInsert), new PropertyMetadata(null));       // expression to compute fill values

        UCVEdit Grid;
        Aval Aval;
        /// <summary>
        /// Shape is the array's length on each axis; Start and End are the per-axis coordinates of
        /// the selection's first and last cells.
        /// </summary>
        int[] Shape;
        int[] Start, End;
        bool DoInsert;
        bool InsertAfter;

        /// <summary>
        /// The key is assigned to Licenser before InitializeComponent creates the Xceed toolkit
        /// controls. Delete clears both flags; InsertAfter only matters when inserting.
        /// </summary>
        public WinVEditInsert(UCVEdit grid, bool doRows, Mode mode, string XLK)
        {
            Licenser.LicenseKey = XLK;
            switch (mode)
            {
                case Mode.InsertAfter:
                    DoInsert = true;
                    InsertAfter = true;
                    break;
                case Mode.InsertBefore:
                    DoInsert = true;
                    InsertAfter = false;
                    break;
                case Mode.Delete:
                    DoInsert = false;
                    InsertAfter = false;
                    break;
            }
            Grid = grid;
            var plane = grid.GridPlane;
            // Setup continues only when the selection yields a start and end cell index.
            if (!plane.Selection.StartEndIndexes(plane, out var startIndex, out var endIndex))
                return;
            Start = plane.Coordinates(startIndex);
            End = plane.Coordinates(endIndex);
            Aval = plane.Aval;
            Shape = Aval.Shape;
            // Rank is held at least 1 so a scalar still lists one axis in the combo box.
            int rank = Math.Max(1, Aval.Rank);
            ArrayValue = Aval.GridString(50, true);
            ViewPlane = plane.FormatPlane;
            // A transposed view is labelled with a leading ⍉ so the shown plane matches what the
            // user sees.
            if (plane.Transpose)
                ViewPlane = "⍉ " + ViewPlane;
            InitializeComponent();
            if (DoInsert)
                Dialog.Title = "Insert";
            else
            {
                // Deleting needs no fill values, so the fill label and box are hidden.
                Dialog.Title = "Delete";
                FillLabel.Visibility = FillBox.Visibility = Visibility.Hidden;
            }
            DataContext = this;
            // populate combo box
            int irow = plane.RowAxis;           // current row axis
            int icolumn = plane.ColAxis;        // current column axis
            AxisCombo.Items.Clear();
            int selectedAxis = 0;
            // Axes are listed 1-based, e.g. rank 3 with RowAxis 1 and ColAxis 2 gives "[1]", "[2]
            // Rows of View Plane", "[3] Columns of View Plane"; with doRows true axis 1 is chosen.
            // If neither marked axis applies, axis 0 stays chosen.
            for (int i = 0; i < rank; i++)
            {
                string s = $"[{i + 1}]";
                if (i == irow)
                {
                    if (doRows)
                        selectedAxis = i;   // if rows are the current axis
                    s += " Rows of View Plane";
                }
                else if (i == icolumn)
                {
                    if (!doRows)
                        selectedAxis = i;
                    s += " Columns of View Plane";
                }
                AxisCombo.Items.Add(new TextBlock { Text = s });
            }
            // Going through the property setter computes MaxIndex, SelectedCount and SelectedIndex
            // for the chosen axis.
            SelectedAxis = selectedAxis;
            // place input focus in Count box
            CountBox.Focus();
        }

        public string ArrayValue
        {
            get { return (string)GetValue(ArrayValueProperty); }
            set { SetValue(ArrayValueProperty, value); }
        }
        public string ViewPlane
        {
            get { return (string)GetValue(ViewPlaneProperty); }
            set { SetValue(ViewPlaneProperty, value); }
        }
        public int SelectedAxis
        {
            get { return (int)GetValue(SelectedAxisProperty); }
            set
            {
                SetValue(SelectedAxisProperty, value);
                // MaxIndex is the axis length plus one so a new slice can be put after the last
                // one; an axis past the shape, as for a scalar, gives 1.
                MaxIndex = value < Shape.Length ? Shape[value] + 1 : 1;
                int first = Start[value];
                int last = End[value];
                // Example: Start 1 and End 2 on an axis of length 5 give count 2; insert before
                // yields index min(6, 2) = 2, insert after moves first to 3 and yields 4, delete
                // yields 2.
                SelectedCount = last - first + 1;
                // Only a non-empty axis moves the position past the selection; on an empty axis
                // the slot stays at the first position.
                if (InsertAfter && Shape.Length > 0 && Shape[value] > 0)
                    first = last + 1;
                SelectedIndex = Math.Min(MaxIndex, first + 1);
            }
        }
        public int MaxIndex
        {
            get { return (int)GetValue(MaxIndexProperty); }
            set { SetValue(MaxIndexProperty, value); }
        }
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }
        public int SelectedCount
        {
            get { return (int)GetValue(SelectedCountProperty); }
            set { SetValue(SelectedCountProperty, value); }
        }
        public string FillExpression
        {
            get { return (string)GetValue(FillExpressionProperty); }
            set { SetValue(FillExpressionProperty, value); }
        }

        private void OkButton_OnClick(object? sender, RoutedEventArgs e)
        {
            Aval? fillValue = null;
            if (FillExpression != null && FillExpression.Trim().Length > 0)
            {
                System.Windows.MessageBox.Show("Fill value evaluation not yet working... using Int 999");
                fillValue = new Aval(999);
            }
            // SelectedIndex is shown 1-based, so 1 is taken off for the action; fillValue stays
            // null when no fill expression was typed.
            Grid.Do(new VEditInsertAction(DoInsert, Grid, SelectedAxis, SelectedIndex - 1, SelectedCount, fillValue));
            Close();
        }

        private void CancelButton_OnClick(object? sender, RoutedEventArgs e)
        {
            Close();
        }

        private void AxisCombo_OnSelectionChanged(object? sender, SelectionChangedEventArgs e)
        {
            // The combo items were added in axis order, so the item index is the axis number.
            SelectedAxis = AxisCombo.SelectedIndex;
        }
    }
}
