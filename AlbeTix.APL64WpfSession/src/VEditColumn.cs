/*
 * Builds one column of the variable editor grid. Its cells bind to the DisplayValue of the row
 * item's element at the column's index. A cell style picks border colour, alignment and italics
 * through data triggers on that element's IsEnclosed, IsChar, IsString and IsNum flags. The same
 * style scales each cell with the session zoom option, and the column's MinWidth follows an editor
 * option. The brushes and setters are static, so every column built shares the same instances.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using AlbeTix.SessionConfigOpts;


namespace AlbeTix.APL64WpfSession
{
  public class VEditColumn : DataGridTextColumn
  {
    /// <summary>
    /// Char and string cells share one border colour; the string trigger tells them apart by adding
    /// the italic setter.
    /// </summary>
    static SolidColorBrush NestedBrush = Brushes.DarkGray ;
    static SolidColorBrush CharBrush   = Brushes.LightGreen ;
    static SolidColorBrush StringBrush = Brushes.LightGreen ;
    static SolidColorBrush NumBrush    = Brushes.LightGray ;

    static Setter seAlignLeft     = new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Left);
    static Setter seAlignRight    = new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Right);
    /// <summary>
    /// Unlike the two setters above, this aligns the cell element itself rather than its content.
    /// Numbers use it only when VarEdAlignCellValues is on.
    /// </summary>
    static Setter seAlignRightNum = new Setter(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right);
    static Setter seNestedBrush   = new Setter(Control.BorderBrushProperty, NestedBrush) ;
    static Setter seCharBrush     = new Setter(Control.BorderBrushProperty, CharBrush) ;
    static Setter seStringBrush   = new Setter(Control.BorderBrushProperty, StringBrush) ;
    static Setter seNumBrush      = new Setter(Control.BorderBrushProperty, NumBrush) ;
    static Setter seAcceptReturn  = new Setter(TextBoxBase.AcceptsReturnProperty, true) ;
    static Setter seItalic        = new Setter(Control.FontStyleProperty, FontStyles.Italic);

    static ValidationRule ValNum  = new ValidateNum();
    /// <summary>
    /// Zero-based index this column was created for; the header shows it shifted by axesIo.
    /// </summary>
    public int ColIndex;

    //=========================================================================//
    public static int axesIo { get; set; }

    /// <summary>
    /// Create reads this setter when it builds the triggers, so a replacement affects only columns
    /// created afterwards.
    /// </summary>
    public static Setter SeAlignLeft { get => seAlignLeft;
      set {
        seAlignLeft = value;
      }
    }

    public static VEditColumn Create(UCVEdit grid,
                                     int _axesIo,
                                     int colIndex,
                                     AplSessionOptions aplSessionOptions,
                                     AplEditorOptions aplEditorOptions)
    {
      // axesIo is static, so each call resets the origin for every later header; with axesIo 1,
      // column 0 gets header "1". Headers of columns already built keep the text they were given.
      axesIo = _axesIo;

      // Two-way with PropertyChanged, so every change of the editing TextBox text is pushed
      // straight to DisplayValue.
      Binding binding = new Binding($"[{colIndex}].DisplayValue") {
        Mode = BindingMode.TwoWay,
        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
      };

      Style cellStytel = new Style(typeof(DataGridCell));
      DataTrigger dataTrigger = new DataTrigger();

      // Nested cells I want to stand out
      dataTrigger.Binding = new Binding($"[{colIndex}].IsEnclosed");
      // Each trigger fires when its flag equals true. Where several match and set the same
      // property, the trigger added later takes precedence.
      dataTrigger.Value = true;
      dataTrigger.Setters.Add(seNestedBrush);
      dataTrigger.Setters.Add(seAlignLeft);
      cellStytel.Triggers.Add(dataTrigger);
 
      // Char cell isChar=true -> use a green border and a left align
      dataTrigger = new DataTrigger();
      dataTrigger.Binding = new Binding($"[{colIndex}].IsChar");
      dataTrigger.Value = true;
      dataTrigger.Setters.Add(seCharBrush);
      dataTrigger.Setters.Add(SeAlignLeft);
      cellStytel.Triggers.Add(dataTrigger);

      // String cell isString=true -> use an italic green border and a left align
      dataTrigger = new DataTrigger();
      dataTrigger.Binding = new Binding($"[{colIndex}].IsString");
      dataTrigger.Value = true;
      dataTrigger.Setters.Add(seStringBrush);
      dataTrigger.Setters.Add(seItalic);
      dataTrigger.Setters.Add(SeAlignLeft);
      cellStytel.Triggers.Add(dataTrigger);

      // Num cell isNum=true -> use a grey border and right align, or when the configured option is used, left align
      dataTrigger = new DataTrigger();
      dataTrigger.Binding = new Binding($"[{colIndex}].IsNum");
      dataTrigger.Value = true;
      dataTrigger.Setters.Add(seNumBrush);
      // With the option off, number cells fall back to the same left alignment as text cells.
      if (aplEditorOptions.VarEdAlignCellValues) {
        dataTrigger.Setters.Add(seAlignRightNum);
      }
      else {
        dataTrigger.Setters.Add(SeAlignLeft);
      }
      cellStytel.Triggers.Add(dataTrigger);

      // Zoom
      Binding zoomBinding = new Binding  {
        Path = new PropertyPath("ViewScale"),
        Source = aplSessionOptions,
        Mode = BindingMode.TwoWay,
        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
        Converter = new MultiplicativeConverter(),
        ConverterParameter = 0.01
      };

      // One binding drives both ScaleX and ScaleY, so zooming keeps each cell's proportions.
      ScaleTransform scaleTransform = new ScaleTransform();
      BindingOperations.SetBinding(scaleTransform, ScaleTransform.ScaleXProperty, zoomBinding);
      BindingOperations.SetBinding(scaleTransform, ScaleTransform.ScaleYProperty, zoomBinding);

      Setter setterLayout = new Setter
      {
        Value = scaleTransform,
        Property = FrameworkElement.LayoutTransformProperty
      };
      cellStytel.Setters.Add(setterLayout);

      // TextBox is used when editing a cell
      Style textBoxStyel = new Style(typeof(TextBox));

      // The column we are building
      VEditColumn dg = new VEditColumn() { 
        ColIndex = colIndex,
        Header = $"{colIndex + axesIo}",
        Binding = binding,
        CellStyle = cellStytel,
        EditingElementStyle = textBoxStyel,
      };

      // Because the binding is two-way, a change to the column's MinWidth is written back to the
      // shared option, which every column bound to it then picks up.
      Binding colWidthBinding = new Binding() {
        Path = new PropertyPath("EditorDataGridMinColWidth"),
        Source = aplEditorOptions,
        Mode = BindingMode.TwoWay,
        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
      };
      BindingOperations.SetBinding(dg, DataGridColumn.MinWidthProperty, colWidthBinding);
      return dg;
    }
  }
}
