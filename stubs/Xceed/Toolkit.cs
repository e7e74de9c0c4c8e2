// Stand-in for the third-party WPF toolkit library (no package registry serves it), not the library itself:
// only the members the theme parts and the session (AlbeTix.APL64WpfSession: its code and its xctk: XAML) call, written from those
// callers as plain working WPF controls.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Xceed.Wpf.Toolkit.Primitives;

[assembly: XmlnsDefinition( "http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit" )]

namespace Xceed.Wpf.Toolkit
{
  /// <summary>
  /// Holds the licence key. No key is made here and none is valid: VerifyLicense always fails.
  /// </summary>
  public static class Licenser
  {
    public static string LicenseKey { get; set; }

    public static void VerifyLicense()
    {
      throw new LicenseException( typeof( Licenser ), null, "The licence key could not be verified." );
    }
  }

  /// <summary>
  /// These up-down classes have empty bodies, so each is only a text box with ShowButtonSpinner.
  /// The toolkit's up-downs of the same names hold a typed Value with Minimum and Maximum.
  /// </summary>
  public class SByteUpDown : UpDownBase<sbyte?> { }

  public class UShortUpDown : UpDownBase<ushort?> { }

  public class UIntegerUpDown : UpDownBase<uint?> { }

  public class ULongUpDown : UpDownBase<ulong?> { }

  /// <summary>
  /// A text box holding a whole number kept within Minimum..Maximum (empty text is no value). The Up and
  /// Down keys and the mouse wheel step it by one; on leaving, the text shows the value kept.
  /// </summary>
  public class IntegerUpDown : UpDownBase<int?>
  {
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register( "Value", typeof( int? ), typeof( IntegerUpDown ),
      new FrameworkPropertyMetadata( null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue ) );

    public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register( "Minimum", typeof( int ), typeof( IntegerUpDown ),
      new PropertyMetadata( int.MinValue, ( d, e ) => d.CoerceValue( ValueProperty ) ) );

    public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register( "Maximum", typeof( int ), typeof( IntegerUpDown ),
      new PropertyMetadata( int.MaxValue, ( d, e ) => d.CoerceValue( ValueProperty ) ) );

    public int? Value
    {
      get { return ( int? )this.GetValue( ValueProperty ); }
      set { this.SetValue( ValueProperty, value ); }
    }

    public int Minimum
    {
      get { return ( int )this.GetValue( MinimumProperty ); }
      set { this.SetValue( MinimumProperty, value ); }
    }

    public int Maximum
    {
      get { return ( int )this.GetValue( MaximumProperty ); }
      set { this.SetValue( MaximumProperty, value ); }
    }

    private static object CoerceValue( DependencyObject d, object value )
    {
      IntegerUpDown upDown = ( IntegerUpDown )d;
      return value == null ? null : Math.Max( upDown.Minimum, Math.Min( upDown.Maximum, ( int )value ) );
    }

    private static void OnValueChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
    {
      IntegerUpDown upDown = ( IntegerUpDown )d;
      if( !upDown.IsKeyboardFocusWithin )
        upDown.Text = upDown.Value?.ToString( CultureInfo.CurrentCulture ) ?? string.Empty;
    }

    protected override void OnTextChanged( TextChangedEventArgs e )
    {
      base.OnTextChanged( e );
      if( string.IsNullOrWhiteSpace( this.Text ) )
        this.SetCurrentValue( ValueProperty, null );
      else if( int.TryParse( this.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out int value ) )
        this.SetCurrentValue( ValueProperty, value );
    }

    protected override void OnLostKeyboardFocus( KeyboardFocusChangedEventArgs e )
    {
      base.OnLostKeyboardFocus( e );
      this.Text = this.Value?.ToString( CultureInfo.CurrentCulture ) ?? string.Empty;
    }

    protected override void OnPreviewKeyDown( KeyEventArgs e )
    {
      base.OnPreviewKeyDown( e );
      if( e.Key == Key.Up || e.Key == Key.Down )
      {
        this.Step( e.Key == Key.Up ? 1 : -1 );
        e.Handled = true;
      }
    }

    protected override void OnMouseWheel( MouseWheelEventArgs e )
    {
      base.OnMouseWheel( e );
      if( this.IsKeyboardFocusWithin )
      {
        this.Step( Math.Sign( e.Delta ) );
        e.Handled = true;
      }
    }

    /// <summary>
    /// The step is a fixed one. The toolkit's up-downs step by their Increment property, which this
    /// stub lacks.
    /// </summary>
    private void Step( int delta )
    {
      int value = this.Value ?? Math.Max( this.Minimum, Math.Min( this.Maximum, 0 ) );
      this.SetCurrentValue( ValueProperty, ( int )Math.Max( this.Minimum, Math.Min( this.Maximum, ( long )value + delta ) ) );
      this.Text = this.Value?.ToString( CultureInfo.CurrentCulture );
      this.CaretIndex = this.Text.Length;
    }
  }

  /// <summary>
  /// A text box that shows its Watermark, greyed, while it is empty and has no keyboard focus.
  /// </summary>
  public class WatermarkTextBox : TextBox
  {
    public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register( "Watermark", typeof( object ), typeof( WatermarkTextBox ),
      new PropertyMetadata( null, ( d, e ) => ( ( WatermarkTextBox )d ).UpdateWatermark() ) );

    private WatermarkAdorner _adorner;

    public WatermarkTextBox()
    {
      this.Loaded += ( s, e ) =>
      {
        AdornerLayer layer = AdornerLayer.GetAdornerLayer( this );
        if( _adorner == null && layer != null )
          layer.Add( _adorner = new WatermarkAdorner( this ) );
      };
    }

    public object Watermark
    {
      get { return this.GetValue( WatermarkProperty ); }
      set { this.SetValue( WatermarkProperty, value ); }
    }

    protected override void OnTextChanged( TextChangedEventArgs e )
    {
      base.OnTextChanged( e );
      this.UpdateWatermark();
    }

    protected override void OnIsKeyboardFocusWithinChanged( DependencyPropertyChangedEventArgs e )
    {
      base.OnIsKeyboardFocusWithinChanged( e );
      this.UpdateWatermark();
    }

    private void UpdateWatermark()
    {
      _adorner?.InvalidateVisual();
    }

    private sealed class WatermarkAdorner : Adorner
    {
      public WatermarkAdorner( WatermarkTextBox box ) : base( box )
      {
        this.IsHitTestVisible = false;
      }

      protected override void OnRender( DrawingContext drawingContext )
      {
        WatermarkTextBox box = ( WatermarkTextBox )this.AdornedElement;
        if( box.Watermark == null || box.Text.Length > 0 || box.IsKeyboardFocusWithin )
          return;

        FormattedText text = new FormattedText( box.Watermark.ToString(), CultureInfo.CurrentCulture, box.FlowDirection,
          new Typeface( box.FontFamily, box.FontStyle, box.FontWeight, box.FontStretch ), box.FontSize, Brushes.Gray,
          VisualTreeHelper.GetDpi( this ).PixelsPerDip );
        drawingContext.DrawText( text, new Point( box.BorderThickness.Left + box.Padding.Left + 2, ( box.ActualHeight - text.Height ) / 2 ) );
      }
    }
  }

  /// <summary>
  /// A drop-down of colour swatches (the named colours, and any other colour given to SelectedColor). Picking
  /// a swatch sets SelectedColor; Closed is raised each time the drop-down closes.
  /// </summary>
  public class ColorPicker : ComboBox
  {
    /// <summary>
    /// This picker is a ComboBox holding a flat list of named swatches. The toolkit's ColorPicker
    /// is a Control whose popup offers standard, available and recent colours.
    /// </summary>
    public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register( "SelectedColor", typeof( Color? ), typeof( ColorPicker ),
      new FrameworkPropertyMetadata( null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ( d, e ) => ( ( ColorPicker )d ).ShowColor( ( Color? )e.NewValue ) ) );

    public static readonly RoutedEvent ClosedEvent =
      EventManager.RegisterRoutedEvent( "Closed", RoutingStrategy.Bubble, typeof( RoutedEventHandler ), typeof( ColorPicker ) );

    public ColorPicker()
    {
      foreach( PropertyInfo color in typeof( Colors ).GetProperties( BindingFlags.Public | BindingFlags.Static ) )
        this.Items.Add( Swatch( ( Color )color.GetValue( null ), color.Name ) );
    }

    public Color? SelectedColor
    {
      get { return ( Color? )this.GetValue( SelectedColorProperty ); }
      set { this.SetValue( SelectedColorProperty, value ); }
    }

    public event RoutedEventHandler Closed
    {
      add { this.AddHandler( ClosedEvent, value ); }
      remove { this.RemoveHandler( ClosedEvent, value ); }
    }

    protected override void OnSelectionChanged( SelectionChangedEventArgs e )
    {
      base.OnSelectionChanged( e );
      if( this.SelectedItem is Border swatch )
        this.SetCurrentValue( SelectedColorProperty, ( Color )swatch.Tag );
    }

    protected override void OnDropDownClosed( EventArgs e )
    {
      base.OnDropDownClosed( e );
      this.RaiseEvent( new RoutedEventArgs( ClosedEvent, this ) );
    }

    private void ShowColor( Color? color )
    {
      if( color == null )
      {
        this.SelectedIndex = -1;
        return;
      }

      Border swatch = this.Items.OfType<Border>().FirstOrDefault( b => ( Color )b.Tag == color.Value );
      if( swatch == null )
        this.Items.Add( swatch = Swatch( color.Value, color.Value.ToString() ) );
      this.SelectedItem = swatch;
    }

    private static Border Swatch( Color color, string name )
    {
      return new Border { Background = new SolidColorBrush( color ), Width = 64, Height = 14, Tag = color, ToolTip = name };
    }
  }

  /// <summary>
  /// A slider that highlights SelectionRange, a span measured from Minimum, on its track.
  /// </summary>
  public class MaterialSlider : Slider
  {
    public static readonly DependencyProperty SelectionRangeProperty = DependencyProperty.Register( "SelectionRange", typeof( double ), typeof( MaterialSlider ),
      new PropertyMetadata( 0d, ( d, e ) => ( ( MaterialSlider )d ).ShowSelectionRange() ) );

    public double SelectionRange
    {
      get { return ( double )this.GetValue( SelectionRangeProperty ); }
      set { this.SetValue( SelectionRangeProperty, value ); }
    }

    private void ShowSelectionRange()
    {
      this.IsSelectionRangeEnabled = this.SelectionRange > 0;
      this.SelectionStart = this.Minimum;
      this.SelectionEnd = this.Minimum + this.SelectionRange;
    }
  }

  /// <summary>
  /// The configuration object a calendar theme attaches to each Calendar.
  /// </summary>
  public class CalendarConfig
  {
    public static readonly DependencyProperty ConfigObjectProperty =
      DependencyProperty.RegisterAttached( "ConfigObject", typeof( CalendarConfig ), typeof( CalendarConfig ) );
  }

  /// <summary>
  /// The configuration object a calendar theme attaches to each CalendarDayButton.
  /// </summary>
  public class CalendarDayButtonConfig
  {
    public static readonly DependencyProperty ConfigObjectProperty =
      DependencyProperty.RegisterAttached( "ConfigObject", typeof( CalendarDayButtonConfig ), typeof( CalendarDayButtonConfig ) );
  }
}

namespace Xceed.Wpf.Toolkit.Primitives
{
  public abstract class UpDownBase<T> : TextBox
  {
    /// <summary>
    /// Nothing reads this property, so no spinner buttons are ever drawn. The toolkit's up-downs
    /// show spinner buttons while it is true.
    /// </summary>
    public static readonly DependencyProperty ShowButtonSpinnerProperty =
      DependencyProperty.Register( "ShowButtonSpinner", typeof( bool ), typeof( UpDownBase<T> ), new PropertyMetadata( true ) );
  }
}

namespace Xceed.Wpf.Toolkit.PropertyGrid.Editors
{
  public class PropertyGridEditorSByteUpDown : SByteUpDown { }

  public class PropertyGridEditorUShortUpDown : UShortUpDown { }

  public class PropertyGridEditorUIntegerUpDown : UIntegerUpDown { }

  public class PropertyGridEditorULongUpDown : ULongUpDown { }
}
