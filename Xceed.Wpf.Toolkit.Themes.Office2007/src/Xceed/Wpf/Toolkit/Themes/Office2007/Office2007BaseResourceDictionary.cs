/*
 * Shared base for the Office 2007 color dictionaries: it keeps two license keys in step and leaves
 * loading of the styles to AssignSource, which subclasses override to set Source. AssignSource
 * runs from the constructor and again from the UpdateResources override. After loading implicit
 * styles, a subclass calls AddInternalNumericUpDownStyles to add type-keyed styles for the numeric
 * up/down controls, derived from one base style.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit.Primitives;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using Xceed.Wpf.Themes;

namespace Xceed.Wpf.Toolkit.Themes.Office2007
{
  public class Office2007BaseResourceDictionary : ThemeResourceDictionary
  {
    public Office2007BaseResourceDictionary()
    {
      // Copies this toolkit's key into the themes licenser only when that one is still empty and
      // ours is set, so a key already present there is never overwritten.
      if( string.IsNullOrEmpty( Xceed.Wpf.Themes.Office2007.Licenser.LicenseKey ) && !string.IsNullOrEmpty( Licenser.LicenseKey ) )
      {
        //Update our dependencies each other access one

        Xceed.Wpf.Themes.Office2007.Licenser.LicenseKey = Licenser.LicenseKey;
      }

      // This virtual call runs the subclass override before the subclass constructor body, so
      // overrides must not depend on fields that constructor sets.
      this.AssignSource();
    }

    public override string LicenseKey
    {
      get
      {
        return Licenser.LicenseKey;
      }

      // The key is written to both licensers before verification, so they hold the same value;
      // VerifyLicense runs on every assignment.
      set
      {
        Licenser.LicenseKey = value;

        Xceed.Wpf.Themes.Office2007.Licenser.LicenseKey = value;
        Licenser.VerifyLicense();
      }
    }

    protected override void UpdateResources()
    {
      this.AssignSource();
    }

    protected virtual void AssignSource()
    {
    }

    /// <summary>
    /// Adds eight styles, each keyed by its target type so it applies implicitly; a null base style
    /// gives styles with no BasedOn. ResourceDictionary.Add throws if a style for the same type is
    /// already in the dictionary.
    /// </summary>
    protected void AddInternalNumericUpDownStyles( Style baseStyle )
    {
      this.AddInternalNumericUpDownStyle( typeof( Xceed.Wpf.Toolkit.UShortUpDown ), baseStyle );
      this.AddInternalNumericUpDownStyle( typeof( Xceed.Wpf.Toolkit.ULongUpDown ), baseStyle );
      this.AddInternalNumericUpDownStyle( typeof( Xceed.Wpf.Toolkit.UIntegerUpDown ), baseStyle );
      this.AddInternalNumericUpDownStyle( typeof( Xceed.Wpf.Toolkit.SByteUpDown ), baseStyle );

      this.AddInternalPropertyGridNumericUpDownStyle( typeof( PropertyGridEditorSByteUpDown ), baseStyle );
      this.AddInternalPropertyGridNumericUpDownStyle( typeof( PropertyGridEditorUIntegerUpDown ), baseStyle );
      this.AddInternalPropertyGridNumericUpDownStyle( typeof( PropertyGridEditorULongUpDown ), baseStyle );
      this.AddInternalPropertyGridNumericUpDownStyle( typeof( PropertyGridEditorUShortUpDown ), baseStyle );
    }

    private void AddInternalNumericUpDownStyle( Type type, Style baseStyle )
    {
      Style newStyle = new Style( type, baseStyle );
      this.Add( newStyle.TargetType, newStyle );
    }

    /// <summary>
    /// Only the four property grid editors handled by GetShowButtonSpinnerProperty may be passed,
    /// since any other type yields a null property for the second setter.
    /// </summary>
    private void AddInternalPropertyGridNumericUpDownStyle( Type type, Style baseStyle )
    {
      Style newStyle = new Style( type, baseStyle );
      MultiTrigger multiTrigger = new MultiTrigger();

      // The trigger fires only when both conditions hold: no keyboard focus inside the control and
      // the mouse not over it.
      Condition condition = new Condition( UIElement.IsKeyboardFocusWithinProperty, false );
      Condition condition2 = new Condition( UIElement.IsMouseOverProperty, false );

      multiTrigger.Conditions.Add( condition );
      multiTrigger.Conditions.Add( condition2 );

      // In that idle state the border turns transparent and the spinner is hidden; once focus or
      // the mouse enters, the style's own values return.
      Setter setter = new Setter( Control.BorderBrushProperty, new System.Windows.Media.SolidColorBrush( System.Windows.Media.Colors.Transparent ) );
      Setter setter2 = new Setter( this.GetShowButtonSpinnerProperty( type ), false );

      multiTrigger.Setters.Add( setter );
      multiTrigger.Setters.Add( setter2 );

      newStyle.Triggers.Add( multiTrigger );
      this.Add( newStyle.TargetType, newStyle );
    }

    /// <summary>
    /// Each closed UpDownBase type has its own static field, so the editor must map to the
    /// instantiation for its value type, e.g. PropertyGridEditorUShortUpDown to
    /// UpDownBase&lt;UInt16?&gt;.
    /// </summary>
    private DependencyProperty GetShowButtonSpinnerProperty( Type type )
    {
      if( object.Equals( type, typeof( PropertyGridEditorSByteUpDown ) ) )
      {
        return UpDownBase<SByte?>.ShowButtonSpinnerProperty;
      }
      else if( object.Equals( type, typeof( PropertyGridEditorUIntegerUpDown ) ) )
      {
        return UpDownBase<UInt32?>.ShowButtonSpinnerProperty;
      }
      else if( object.Equals( type, typeof( PropertyGridEditorULongUpDown ) ) )
      {
        return UpDownBase<UInt64?>.ShowButtonSpinnerProperty;
      }
      else if( object.Equals( type, typeof( PropertyGridEditorUShortUpDown ) ) )
      {
        return UpDownBase<UInt16?>.ShowButtonSpinnerProperty;
      }

      return null;
    }
  }
}
