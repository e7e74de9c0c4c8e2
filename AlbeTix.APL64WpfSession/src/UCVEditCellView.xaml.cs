/*
 * A WPF user control that shows one VEditCell in a child AvalonEdit text editor. Setting Cell
 * copies the cell's display text into the editor and picks a border by cell kind. Each size change
 * stretches the editor to the control and calls UpdateDisplay. For enclosed cells, UpdateDisplay
 * replaces the text with a block of 'X' characters that fills the visible area. It also adds an
 * ellipsis button to LayoutRoot the first time and then shows it.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BrideTo.Data;
using ICSharpCode.AvalonEdit;

namespace AlbeTix.APL64WpfSession;

public partial class UCVEditCellView
{
   #region Dependency Properties

   public static readonly DependencyProperty CellProperty =
      DependencyProperty.Register(nameof(Cell), typeof(VEditCell), typeof(UCVEditCellView),
         new PropertyMetadata(null, OnCellChanged));

   public VEditCell Cell
   {
      get => (VEditCell) GetValue(CellProperty);
      set => SetValue(CellProperty, value);
   }

   private static void OnCellChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
   {
      (d as UCVEditCellView)?.OnCellChanged(e);
   }

   /// <summary>
   /// Type and IsEnclosed are read once here and cached in fields, which UpdateDisplay later
   /// consults. Nothing here redraws the X block: UpdateDisplay runs only from SizeChanged.
   /// </summary>
   private void OnCellChanged(DependencyPropertyChangedEventArgs e)
   {
      // The new value is null when Cell is cleared; the rest is then skipped.
      _cell = (VEditCell) e.NewValue;
      if (_cell == null)
      {
         return;
      }
      _type = _cell.Type;
      _isEnclosed = _cell.IsEnclosed;

      ChildTextEditor.Text = _cell.DisplayValue;

      switch (_type)
      {
         case VEditTypes.Zc:
            break;
         case VEditTypes.Char:
            break;
         case VEditTypes.Ucs:
            break;
         case VEditTypes.String:
            break;
         case VEditTypes.Bool:
            break;
         case VEditTypes.Int:
            break;
         case VEditTypes.Double:
            break;
         case VEditTypes.Aval:
            break;
      }

      // The branches are checked in order, so an enclosed numeric cell still gets the red 2-pixel
      // border, not the gray one.
      if (_isEnclosed)
      {
         BorderThickness = new Thickness(2);
         BorderBrush = Brushes.Red;
      }
      else if (_cell.IsNum)
      {
         BorderThickness = new Thickness(1);
         BorderBrush = Brushes.LightGray;
      }
      else
      {
         BorderThickness = new Thickness(1);
         BorderBrush = Brushes.Aqua;
      }
   }

   #endregion

   private VEditCell   _cell;
   private VEditTypes  _type;
   private bool        _isEnclosed;
   /// <summary>
   /// Stays null until UpdateDisplay first runs for an enclosed cell with a non-zero size. It is
   /// then created once and reused.
   /// </summary>
   private Button      EllipsisButton;

   public UCVEditCellView()
   {
      InitializeComponent();
      SizeChanged += UcAvalEditCell_SizeChanged;
   }

   protected override Size ArrangeOverride(Size arrangeBounds)
   {
      return base.ArrangeOverride(arrangeBounds);
   }

   private void UcAvalEditCell_SizeChanged(object sender, SizeChangedEventArgs e)
   {
      // The editor is sized from the control's own ActualHeight and ActualWidth, so it tracks
      // every resize of the control.
      ChildTextEditor.Height = ActualHeight;
      ChildTextEditor.Width = ActualWidth;
      UpdateDisplay();
   }

   private void UpdateDisplay()
   {
      VEditCell cell = _cell;
      // Cells that are not enclosed keep the display text set in OnCellChanged; only enclosed
      // cells get the filler block.
      if (_isEnclosed && cell != null)
      {
         TextEditor tb = ChildTextEditor;

         double actualHeight = ActualHeight;
         double actualWidth = ActualWidth;
         Size actualSize = new Size(actualWidth, actualHeight);
         // A zero width or height, as before the first layout, skips the fill and leaves the
         // button hidden or absent.
         if (actualHeight > 0 && actualWidth > 0)
         {
            const string glyphs = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstufwxyz";
            TextBlock tblock = new TextBlock
            {
               Text = glyphs,
               FontFamily = tb.FontFamily,
               FontStyle = tb.FontStyle,
               FontWeight = tb.FontWeight,
               FontStretch = tb.FontStretch,
               FontSize = tb.FontSize
            };
            // Measuring the whole letter string at unlimited size gives its natural width, which
            // is divided by the letter count below to get an average character width.
            tblock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Size measured = tblock.DesiredSize;

            // For example, a measured width of 416 over 52 letters gives 8 per character. With a
            // height of 16 and a 100×50 control, that yields 3 lines of 12 columns.
            double width = measured.Width / glyphs.Length;
            double height = measured.Height;

            int nLines = (int) (actualHeight / height);
            int nCols = (int) (actualWidth / width);

            string line = new string('X', nCols);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < nLines; i++)
            {
               sb.Append(line);
               sb.Append('\n');
            }

            // The loop puts a newline after every line, so the last one is cut off. When nLines is
            // 0 the builder stays empty and the editor gets empty text.
            if (sb.Length > 0)
            {
               sb.Length -= 1;
            }
            tb.Text = sb.ToString();

            // The button is added to LayoutRoot only once. Later calls just make it visible again.
            if (EllipsisButton == null)
            {
               EllipsisButton = new Button {Content = " ⋯ ", Visibility = Visibility.Collapsed};
               EllipsisButton.Measure(actualSize);
               EllipsisButton.VerticalAlignment = VerticalAlignment.Bottom;
               EllipsisButton.HorizontalAlignment = HorizontalAlignment.Right;
               LayoutRoot.Children.Add(EllipsisButton);
               EllipsisButton.Click += EllipsisButton_Click;
            }

            EllipsisButton.Visibility = Visibility.Visible;
         }
      }
   }

   private void EllipsisButton_Click(object sender, RoutedEventArgs e)
   {
      MessageBox.Show("FIXME: Ellipsis click handler not yet implemented");
   }
}
