/*
 * Theme resource dictionary for the toolkit's MaterialDesign styles. It points Source at the
 * implicit or the explicit styles XAML according to StyleUsageMode, both when it is constructed
 * and whenever the base class calls UpdateResources. The license key is kept the same in the
 * toolkit licenser and the MaterialDesign themes licenser. AddInternalNumericUpDownStyles lets a
 * derived dictionary add a style for each of several up-down controls, all based on one given
 * style.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Resources;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace Xceed.Wpf.Toolkit.Themes.MaterialDesign {
  public class MaterialDesignResourceDictionary : Xceed.Wpf.Themes.ThemeResourceDictionary {
    public MaterialDesignResourceDictionary() {
      // Copies the toolkit key to the themes licenser only when the themes key is empty and the
      // toolkit key is set, so a key already set on the themes side is kept.
      if( string.IsNullOrEmpty( Xceed.Wpf.Themes.MaterialDesign.Licenser.LicenseKey ) && !string.IsNullOrEmpty( Licenser.LicenseKey ) ) {
        Xceed.Wpf.Themes.MaterialDesign.Licenser.LicenseKey = Licenser.LicenseKey;
      }

      AssignSource();
    }

    public override string LicenseKey {
      get {
        return Licenser.LicenseKey;
      }
      set {
        Licenser.LicenseKey = value;
        Xceed.Wpf.Themes.MaterialDesign.Licenser.LicenseKey = value;
        // Both licensers hold the new value before verification runs.
        Licenser.VerifyLicense();
      }
    }

    protected override void UpdateResources() {
      AssignSource();
    }

    /// <summary>
    /// A style keyed by one type is not applied implicitly to controls of another type, so each
    /// control type gets its own style built on baseStyle. The four PropertyGrid editors also get
    /// the focus and hover trigger.
    /// </summary>
    protected void AddInternalNumericUpDownStyles( Style baseStyle ) {
      AddInternalNumericUpDownStyle( typeof( Xceed.Wpf.Toolkit.UShortUpDown ), baseStyle );
      AddInternalNumericUpDownStyle( typeof( Xceed.Wpf.Toolkit.ULongUpDown ), baseStyle );
      AddInternalNumericUpDownStyle( typeof( Xceed.Wpf.Toolkit.UIntegerUpDown ), baseStyle );
      AddInternalNumericUpDownStyle( typeof( Xceed.Wpf.Toolkit.SByteUpDown ), baseStyle );

      AddInternalPropertyGridNumericUpDownStyle( typeof( Xceed.Wpf.Toolkit.PropertyGrid.Editors.PropertyGridEditorSByteUpDown ), baseStyle );
      AddInternalPropertyGridNumericUpDownStyle( typeof( Xceed.Wpf.Toolkit.PropertyGrid.Editors.PropertyGridEditorUIntegerUpDown ), baseStyle );
      AddInternalPropertyGridNumericUpDownStyle( typeof( Xceed.Wpf.Toolkit.PropertyGrid.Editors.PropertyGridEditorULongUpDown ), baseStyle );
      AddInternalPropertyGridNumericUpDownStyle( typeof( Xceed.Wpf.Toolkit.PropertyGrid.Editors.PropertyGridEditorUShortUpDown ), baseStyle );
    }

    private void AssignSource() {
      var assemblyName = "Xceed.Wpf.Toolkit.Themes.MaterialDesign";

      // Any mode other than Implicit loads the explicit styles file.
      if( StyleUsageMode == Xceed.Wpf.Themes.StyleUsageMode.Implicit ) {
        this.Source = new Uri( "/" + assemblyName + ";component\\Controls/ImplicitStyles.xaml", UriKind.RelativeOrAbsolute );
      } else {
        this.Source = new Uri( "/" + assemblyName + ";component\\Controls/ExplicitStyles.xaml", UriKind.RelativeOrAbsolute );
      }

    }

    private void AddInternalNumericUpDownStyle( Type type, Style baseStyle ) {
      var numericUpDownStyle = new Style( type, baseStyle );

      // The TargetType is the key, so adding a style for a type that already has one makes
      // ResourceDictionary.Add throw. Call this at most once per type on a dictionary.
      this.Add( numericUpDownStyle.TargetType, numericUpDownStyle );
    }

    private void AddInternalPropertyGridNumericUpDownStyle( Type type, Style baseStyle ) {
      var numericUpDownStyle = new Style( type, baseStyle );
      // The trigger fires only while the editor has neither keyboard focus within it nor the mouse
      // over it. It then makes the border transparent and hides the spinner buttons, and both come
      // back as soon as either condition turns true.
      var multiTrigger = new MultiTrigger();
      var conditionIsKeyboardFocusWithin = new Condition( UIElement.IsKeyboardFocusWithinProperty, false );
      var conditionIsMouseOver = new Condition( UIElement.IsMouseOverProperty, false );

      multiTrigger.Conditions.Add( conditionIsKeyboardFocusWithin );
      multiTrigger.Conditions.Add( conditionIsMouseOver );

      var setterBackground = new Setter( Control.BorderBrushProperty, new SolidColorBrush( Colors.Transparent ) );
      var setterShowButtonSpinner = new Setter( GetShowButtonSpinnerProperty( type ), false );

      multiTrigger.Setters.Add( setterBackground );
      multiTrigger.Setters.Add( setterShowButtonSpinner );

      numericUpDownStyle.Triggers.Add( multiTrigger );

      this.Add( numericUpDownStyle.TargetType, numericUpDownStyle );
    }

    /// <summary>
    /// Maps each editor type to the ShowButtonSpinnerProperty of UpDownBase closed over that
    /// editor's nullable value type. Any other type yields null.
    /// </summary>
    private DependencyProperty GetShowButtonSpinnerProperty( Type type ) {
      if( type.Equals( typeof( Xceed.Wpf.Toolkit.PropertyGrid.Editors.PropertyGridEditorSByteUpDown ) ) ) {
        return Xceed.Wpf.Toolkit.Primitives.UpDownBase<sbyte?>.ShowButtonSpinnerProperty;
      } else if( type.Equals( typeof( Xceed.Wpf.Toolkit.PropertyGrid.Editors.PropertyGridEditorUIntegerUpDown ) ) ) {
        return Xceed.Wpf.Toolkit.Primitives.UpDownBase<uint?>.ShowButtonSpinnerProperty;
      } else if( type.Equals( typeof( Xceed.Wpf.Toolkit.PropertyGrid.Editors.PropertyGridEditorULongUpDown ) ) ) {
        return Xceed.Wpf.Toolkit.Primitives.UpDownBase<ulong?>.ShowButtonSpinnerProperty;
      } else if( type.Equals( typeof( Xceed.Wpf.Toolkit.PropertyGrid.Editors.PropertyGridEditorUShortUpDown ) ) ) {
        return Xceed.Wpf.Toolkit.Primitives.UpDownBase<ushort?>.ShowButtonSpinnerProperty;
      }

      return null;
    }
    }
}
