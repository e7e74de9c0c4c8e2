/*
 * Tracks the shape of an array being edited: the committed shape and a pending shape typed as
 * text. Assigning Aval commits a shape through CurrentShape, which resets the pending shape, the
 * text and the flags. Writing PendingShapeString parses the text and sets IsChanged or IsError by
 * comparing it with the committed shape. Text and shape round-trip: [2,3] formats as "2 3", an
 * empty shape as ⍬ and null as " ? ", and each parses back to the same value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using BrideTo.Data;
using JetBrains.Annotations;

namespace AlbeTix.APL64WpfSession
{
  #pragma warning disable CA1416

  public class VEditShapeEditor : DependencyObject, INotifyPropertyChanged
  {
    /// <summary>
    /// The default text " ? " is what FormatShape returns for a null shape.
    /// </summary>
    public static readonly DependencyProperty DisplayShapeProperty = DependencyProperty.Register("DisplayShape", typeof(string), typeof(VEditShapeEditor), new PropertyMetadata(" ? "));

    public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(VEditShapeEditor), new PropertyMetadata(false));

    public static readonly DependencyProperty IsChangedProperty = DependencyProperty.Register("IsChanged", typeof(bool), typeof(VEditShapeEditor), new PropertyMetadata(false));

    public static readonly DependencyProperty IsSimpleScalarProperty = DependencyProperty.Register("IsSimpleScalar", typeof(bool), typeof(VEditShapeEditor), new PropertyMetadata(false));

    public static readonly DependencyProperty IsErrorProperty = DependencyProperty.Register("IsError", typeof(bool), typeof(VEditShapeEditor), new PropertyMetadata(false));

    #pragma warning disable

    private Aval _aval;

    internal Aval Aval
    {
      get => _aval;
      set
      {
        _aval = value;
        // A null value counts as a simple scalar with no shape, and the null shape also disables
        // editing through CurrentShape.
        if(value is null)
        {
          IsSimpleScalar=true;
          CurrentShape = null;
        }
        else
        {
          IsSimpleScalar = _aval.IsSimpleScalar;
          CurrentShape = _aval.Shape;
        }
      }
    }

    /// <summary>
    /// Recommitting the current shape runs the CurrentShape setter, which discards pending text and
    /// clears IsChanged and IsError.
    /// </summary>
    internal void Restore()
    {
      CurrentShape = _currentShape;
    }


    private int[] _currentShape;

    internal int[] CurrentShape
    {
      get => _currentShape;
      private set
      {
        _currentShape = PendingShape = value;
        IsEnabled = value != null;
        IsChanged = IsError = false;
        // Setting an empty string first gives the dependency property a new value, so bindings are
        // notified even when the formatted text equals what is already shown, for example after an
        // edited shape is restored.
        DisplayShape = "";
        DisplayShape = _pendingShapeString = FormatShape(value);
      }
    }

    internal int[] PendingShape { get; private set; }

   private string _pendingShapeString = string.Empty;
    internal string PendingShapeString
    {
      get => _pendingShapeString;
      set
      {
        _pendingShapeString = value;
        PendingShape = ParseShape(value);
        // For a committed [2,3], "2  3" parses to the same shape and clears both flags, "2 x"
        // parses to null and is an error, and "4" is a valid change.
        if(IsSame(PendingShape, CurrentShape))IsChanged = IsError = false;
        else if(PendingShape == null)
        {
          IsError = true;
          IsChanged = false;
        }
        else
        {
          IsError = false;
          IsChanged = true;
        }
      }
    }

    private static int[] ParseShape(string s)
    {
      s = s.Trim();
      int sl = s.Length;
      // A lone ? gives null, which makes PendingShapeString report an error.
      if(sl == 0)return new int[0];
      if(sl == 1)
        if(s[0] == '⍬') return new int[0];
      else if(s[0] == '?') return null;

      Chars chars = new(s, 0, -1);
      int i = 0;

      // Reads one run of digits starting at i and leaves i just past it. A sign, any other
      // character, or a number too large for int throws, so "-1" makes the whole parse return
      // null.
      int ScanShapeInt() // using i
      {
        int from = i;
        if(chars[i].IsDigit())
        {
          do ++i; while(chars[i].IsDigit());
          if(i > from && int.TryParse(chars.Substring(from, i - from), out int ii) && ii >= 0) return ii;
        }
        throw new SyntaxError("");
      }

      List<int> sp = new();
      try
      {
        // The reader yields 0 past the end of the text, which ends the loop. Spaces between
        // numbers are skipped after each number.
        while(chars[i] != 0)
        {
          sp.Add(ScanShapeInt());
          chars.SkipWhite(ref i);
        }
        return sp.ToArray();
      }
      catch(SyntaxError) { return null; }
    }

    internal static string FormatShape(int[] shape)
    {
      if(shape == null)return " ? ";
      if(shape.Length == 0)return new string('⍬', 1);
      System.Text.StringBuilder sb = new();
      foreach(int i in shape) sb.Append($"{i} ");
      // Drops the space after the last number; the shape is non-empty here.
      sb.Length--;
      return sb.ToString();
    }

    private bool IsSame(int[] a, int[] b)
    {
      // Two nulls compare equal, so a null pending shape against a null committed shape counts as
      // unchanged.
      if(a == null || b == null) return a == null && b == null;
      if(a.Length != b.Length) return false;
      for(int i = 0; i < a.Length; i++) if(a[i] != b[i]) return false;
      return true;
    }

    #pragma warning restore

    public string DisplayShape
    {
      get => (string)GetValue(DisplayShapeProperty);
      private set => SetValue(DisplayShapeProperty, value);
    }

    public bool IsEnabled
    {
      get => (bool)GetValue(IsEnabledProperty);
      private set => SetValue(IsEnabledProperty, value);
    }

    public bool IsChanged
    {
      get => (bool)GetValue(IsChangedProperty);
      private set => SetValue(IsChangedProperty, value);
    }

    public bool IsSimpleScalar
    {
      get => (bool)GetValue(IsSimpleScalarProperty);
      private set => SetValue(IsSimpleScalarProperty, value);
    }

    // the value for this property is set in the XAML
    public bool IsError
    {
      get => (bool)GetValue(IsErrorProperty);
      set => SetValue(IsErrorProperty, value);
    }

    public event PropertyChangedEventHandler PropertyChanged;
    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
