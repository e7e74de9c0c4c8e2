// Stand-in for the third-party WPF toolkit library (no package registry serves it): only the members the
// theme parts call.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit.Primitives;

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

  public class SByteUpDown : UpDownBase<sbyte?> { }

  public class UShortUpDown : UpDownBase<ushort?> { }

  public class UIntegerUpDown : UpDownBase<uint?> { }

  public class ULongUpDown : UpDownBase<ulong?> { }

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
  public abstract class UpDownBase<T> : Control
  {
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
