using System;
using JetBrains.Annotations;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using BrideTo.Data;

namespace AlbeTix.APL64WpfSession
{
  /// <summary>
  /// An editor for editing cell values in <see cref="UCVEdit"/>
  /// </summary>
  public class VEditCellEditor : DependencyObject, System.ComponentModel.INotifyPropertyChanged
  {
    //================================== Properties ==================================//
    private UCVEdit Grid { get; }
    /// <summary>
    /// Plane is captured at edit start and cleared when the edit ends; OnCellEditEnding writes back
    /// and restores the look only while it is non-null.
    /// </summary>
    private VEditPlane Plane { get; set; }
    /// <summary>
    /// The cell's value as it stood when the edit began; its Type and rank decide how the new text
    /// is parsed on commit.
    /// </summary>
    private Aval        WasAval  { get; set; }
    /// <summary>
    /// WasNum, WasScalar and WasString are fixed in OnBeginningEdit and decide both the live
    /// validation and the shape of the committed value.
    /// </summary>
    private bool        WasScalar{ get; set; }
    private bool        WasNum   { get; set; }
    private bool        WasString{ get; set; }
    private string      WasText  { get; set; }

    private TextBox TextBox { get; set; }
    private DataGridCell DataGridCell { get; set; }
    /// <summary>
    /// The brushes and thickness are saved when editing starts, so clearing the error or
    /// scalar-change highlight can put the cell back exactly as it was.
    /// </summary>
    private Brush BackgroundWas { get; set; }
    private Brush ForegroundWas { get; set; }
    private Brush BorderBrushWas { get; set; }
    private Thickness BorderThicknessWas { get;set; }

    //================================== Constructors ==================================//

    internal VEditCellEditor(UCVEdit grid)
    {
      Grid = grid;
    }

    //================================== Methods ==================================//

    /// <summary>
    /// Gets the displayed value of the cell at row <code>rowIndex</code> in column <code>colIndex</code>.
    /// Parameters are zero based.
    /// </summary>
    public string GetDisplayValue(int rowIndex, int colIndex)
    {
      return CurrentText;
    }

    /// <summary>
    /// Set the displayed value of the cell at row <code>rowIndex</code> in column <code>colIndex</code>.
    /// Parameters are zero based.
    /// Will be called on every keypress while editing the cell.
    /// </summary>
    public void SetDisplayValue(int rowIndex, int colIndex, string text)
    {
      // Calls for any cell other than the one being edited are ignored, so bindings from other
      // cells cannot overwrite the text of this one.
      if (rowIndex == Row &&
          colIndex == Col) {
        CurrentText = text;

        if (CurrentText != OriginalText) {
          // Now we want to check if what we're entering is valid

          if (WasNum) {
            Aval a = Num.ParseNums(text);
            if (a != null) {
              IsError = false;
              // A numeric scalar that now parses to any count other than one element must become a
              // vector, so the cell is flagged as changing shape.
              IsScalarChange = WasScalar && a.Nelm != 1;
            }
            else {
              // Not a valid number, check if the text box is empty, in that case we also go  back to a zilde
              if (text.Trim().Length == 0) {
                IsError = false;
                // Blank text becomes an empty vector on commit, which is only a shape change if
                // the cell held a scalar.
                IsScalarChange = WasScalar;
              }
              else {
                IsError = true;
                IsScalarChange = false;
              }
            }
          }
          else {
            if (!WasString) {
              // For character cells a scalar stays a scalar only while exactly one character is
              // typed; both an empty text and longer text turn it into a vector.
              IsScalarChange = WasScalar  && CurrentText.Length != 1;
            }
          }
        }
        else {
          // We're back to the beginning, reset error dans scalar flags
          IsError = false;
          IsScalarChange = false;
        }
      }
    }

    internal void OnBeginningEdit(int rowIndex,
                                  int colIndex,
                                  DataGridBeginningEditEventArgs e)
    {
      Plane = Grid.GridPlane;
      // The editor is detached here and only attached again in OnPreparingCellForEdit, so a
      // cancelled edit leaves no editor on the plane.
      Plane.CellEditor = null; // The decode msg from the session will make new editors when needed. If an editor exists already we completely break the decoding process

      WasAval = Plane.AvalValue(rowIndex, colIndex);

      WasNum = false;
      WasScalar = WasAval.IsSimpleScalar;
      WasString = false;
      WasText = null;

      // Only simple numeric scalars, character data of rank 0 or 1, and single strings are
      // editable; every other case cancels the edit before any text box is prepared.
      switch (WasAval.Type) {
        case DT.Aval:
          e.Cancel = true;
          return;
        case DT.Bool:
        case DT.Int:
        case DT.Double:
          if (WasAval.Rank > 0) {
            e.Cancel = true;
            return;
          }
          WasNum = true;
          break;
        case DT.Zc:
        case DT.Char:
        case DT.Ucs:
          // A character value longer than MaxLen cancels the edit.
          if (WasAval.Rank > 1 || WasAval.Nelm > MaxLen) {
            e.Cancel = true;
            return;
          }
          WasText = UCVEdit.AvalToText(WasAval);
          break;
        case DT.String:
          if (WasAval.Rank > 1 || WasAval.Nelm != 1 || WasAval.StringValues[0].Length > MaxLen) {
            e.Cancel = true;
            return;
          }
          // A string cell is never treated as a scalar, so typing can never trigger the
          // scalar-change highlight for it.
          WasScalar = false;
          WasString = true;
          WasText = UCVEdit.AvalToText(WasAval);
          break;

        default:
          e.Cancel = true;
          break;
      }
    }

    internal void OnPreparingCellForEdit(int rowIndex,
                                         int colIndex,
                                         TextBox textBox,
                                         string immediateText = null)
    {
      Plane = Grid.GridPlane;
      Plane.CellEditor = this;
      Row = rowIndex;
      Col = colIndex;
      TextBox = textBox;
      DataGridCell = textBox.Parent as DataGridCell;

      if (immediateText != null) {
        // Typed text that started the edit replaces the cell, and the caret goes to the end so the
        // user keeps typing instead of overwriting a selection.
        TextBox.Text = OriginalText = immediateText;
        TextBox.Select(immediateText.Length, 0);
      }
      else if (WasText != null) {
        TextBox.Text = OriginalText = WasText;
        TextBox.SelectAll();
      }
      else {
        OriginalText = Plane.GetDisplayValue(rowIndex, colIndex, false);
      }
      CurrentText = textBox.Text;

      // The backing fields are reset before the properties, so the setters see a change only
      // against false and do not repaint from brushes left over from an earlier cell.
      _isScalarChange = false;
      IsScalarChange = false;
      _isError = false;
      IsError = false;

      // These must be captured before any setter can recolour the box, because the setters use
      // them to restore the look.
      BackgroundWas = textBox.Background;
      ForegroundWas = textBox.Foreground;

      if (DataGridCell != null) {
        BorderBrushWas = DataGridCell.BorderBrush;
        BorderThicknessWas = DataGridCell.BorderThickness;
      }
    }

    internal void OnCellEditEnding(int rowIndex, int colIndex, bool commit, TextBox textBox)
    {
      if (Plane != null) {
        // Nothing is committed when the text is unchanged, so a cell that was only opened and
        // closed does not produce an undo step.
        if (commit && CurrentText != OriginalText) {
          Aval newAval;
          if (WasNum) {
            newAval = Num.ParseNums(CurrentText);
            if (newAval != null) {
              // A single number typed into a cell that was a vector is reshaped to a one-element
              // vector, so its rank is kept.
              if (!WasScalar && newAval.IsSimpleScalar) {
                // Make sure single value is kept as an array
                newAval.Shape = new int[] { 1 };
              }
            }
            else if (CurrentText.Trim().Length == 0) {
              // Blank input becomes an empty vector of the old type; for example, clearing "5"
              // gives a value with zero elements.
              newAval = new Aval(WasAval.Type, 0);
            }
            else {
              newAval = new Aval(CurrentText); // This will create a DOMAIN ERROR when trying to save
            }
          }
          else if (WasString) {
            newAval = new Aval(UCVEdit.DecodeSpecialChars(CurrentText, 0, CurrentText.Length));
          }
          else {
            newAval = Aval.MakeChars(UCVEdit.DecodeSpecialChars(CurrentText, 0, CurrentText.Length), WasAval.Type == DT.Zc);
            if (WasScalar && newAval.Nelm == 1) {
              // A single character typed over a character scalar stays a scalar; longer text
              // becomes a vector.
              newAval.Shape = Aval.ScalarShape;
            }
          }

          // The change goes through Grid.Do so it lands on the undo stack instead of being written
          // into the plane directly.
          Grid.Do(new VEditCellAction(Row, Col, newAval));
        }

        Plane.CellEditor = null;
        Plane = null;
      }

      // Restore WPF's stuff
      TextBox.Background  = BackgroundWas;
      TextBox.Foreground  = ForegroundWas;

      if (DataGridCell != null) {
        DataGridCell.BorderBrush = BorderBrushWas;
        DataGridCell.BorderThickness = BorderThicknessWas;
      }

      // Forget what we were editing
      WasAval = null;
      TextBox = null;
      DataGridCell = null;
    }

    //================================== Dependency Properies ==================================//

    /// <summary>
    /// The row index the editor is editing
    /// </summary>
    public int Row {
      get => (int)GetValue(RowProperty);
      set => SetValue(RowProperty, value);
    }
    /// <summary>
    /// The column index the editor is editing
    /// </summary>
    public int Col {
      get => (int)GetValue(ColProperty);
      set => SetValue(ColProperty, value);
    }

    /// <summary>
    /// The original text that is shown in the cell before editing the cell.
    /// </summary>
    public string OriginalText {
      get => (string)GetValue(OriginalTextProperty);
      set => SetValue(OriginalTextProperty, value);
    }

    /// <summary>
    /// The text that is rendered in the cell. Can be set to change the value displayed in the cell during editing.
    /// </summary>
    public string CurrentText {
      get => (string)GetValue(CurrentTextProperty);
      set => SetValue(CurrentTextProperty, value);
    }

    /// <summary>
    /// Indicates whether the cell is being edited.
    /// </summary>
    public bool IsEditing {
      get => (bool)GetValue(IsEditingProperty);
      set => SetValue(IsEditingProperty, value);
    }

    /// <summary>
    /// Indicates that the content of the cell can no longer be a lonely scalar, but now is an arry later.
    /// </summary>
    public bool IsScalarChange {
      get => (bool)GetValue(IsScalarChangeProperty);
      // The dependency property always takes the value, but the background is only repainted while
      // a text box is attached, that is, only for changes made during an edit.
      private set {
        SetValue(IsScalarChangeProperty, value);
        if (value != _isScalarChange) {
          // Interpreter may have set this, but we only want to set the cell BG color when the user has made a difference
          if (TextBox != null) {
            _isScalarChange = value;
            if (value)
              TextBox.Background = ChangeBrush;
            else
              TextBox.Background = BackgroundWas;
          }
        }
      }
    }

    bool _isScalarChange;

    /// <summary>
    /// Set to true when, while editing, the input can not be parsed - i.e. the cell will show as having an error.
    /// </summary>
    public bool IsError {
      get => (bool)GetValue(IsErrorProperty);
      set {
        SetValue(IsErrorProperty, value);
        // The foreground and border are changed together with the error state and restored from
        // the values saved when editing began; DataGridCell is used without a null check here.
        if (value != _isError) {
          // Interpreter may have set this, but we only want to set the cell BG color when the user has made a difference
          if (TextBox != null) {
            _isError = value;
            if (value) {
              TextBox.Foreground = ErrorBrush;
              DataGridCell.BorderBrush = ErrorBrush;
              DataGridCell.BorderThickness =ErrorThickness;
            }
            else {
              TextBox.Foreground = ForegroundWas;
              TextBox.Background = BackgroundWas;
              DataGridCell.BorderBrush = BorderBrushWas;
              DataGridCell.BorderThickness = BorderThicknessWas;
            }
          }
        }
      }
    }
    bool _isError;

    //================================== Data members ==================================//

    internal static Brush ErrorBrush = Brushes.Red;
    /// <summary>
    /// The error border is 2 units wide on every side of the cell.
    /// </summary>
    internal static Thickness ErrorThickness = new Thickness(2);
    internal static Brush ChangeBrush = Brushes.Yellow;


    //================================== Dependency Properties data ==================================//

    public static readonly DependencyProperty RowProperty =
      DependencyProperty.Register("Row",
                                        typeof(int),
                                        typeof(VEditCellEditor),
                                        new PropertyMetadata(-1));

    public static readonly DependencyProperty ColProperty =
      DependencyProperty.Register("Col",
                                  typeof(int),
                                  typeof(VEditCellEditor),
                                  new PropertyMetadata(-1));

    public static readonly DependencyProperty OriginalTextProperty =
      DependencyProperty.Register("OriginalText",
                                  typeof(string),
                                  typeof(VEditCellEditor),
                                  new PropertyMetadata(null));

    public static readonly DependencyProperty CurrentTextProperty =
      DependencyProperty.Register("CurrentText",
                                  typeof(string),
                                  typeof(VEditCellEditor),
                                  new PropertyMetadata(null));

    public static readonly DependencyProperty IsEditingProperty =
        DependencyProperty.Register("IsEditing",
                                    typeof(bool),
                                    typeof(VEditCellEditor),
                                    new PropertyMetadata(false));

    public static readonly DependencyProperty IsScalarChangeProperty =
      DependencyProperty.Register("IsScalarChange",
                                  typeof(bool),
                                  typeof(VEditCellEditor),
                                  new PropertyMetadata(false));

    public static readonly DependencyProperty IsErrorProperty =
      DependencyProperty.Register("IsError",
                                  typeof(bool),
                                  typeof(VEditCellEditor),
                                  new PropertyMetadata(false));

    //================================== Dependency Properties Finito! ==================================//


    internal static int MaxLen = 30;

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
      PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

  } // VEditCellEditor
} // AlbeTix.APL64WpfSession
