/*
 * Defines two attached properties that hold DataTemplate values, one for a normal icon and one for
 * a mouse-over icon, read and written through the static Get and Set pairs.
 */
using System.ComponentModel;
using System.Windows;

namespace Xceed.Wpf.ListBox.Themes.Metro
{
  [EditorBrowsable( EditorBrowsableState.Never )]
  public class MetroThemeHelper : DependencyObject
  {
    /// <summary>
    /// The default is one empty DataTemplate created at registration and shared by every object
    /// that has not set its own value.
    /// </summary>
    public static readonly DependencyProperty MetroIconTemplateProperty
      = DependencyProperty.RegisterAttached( "MetroIconTemplate", typeof( DataTemplate ), typeof( MetroThemeHelper ), new PropertyMetadata( new DataTemplate() ) );

    public static DataTemplate GetMetroIconTemplate( DependencyObject obj )
    {
      return ( DataTemplate )obj.GetValue( MetroIconTemplateProperty );
    }

    public static void SetMetroIconTemplate( DependencyObject obj, DataTemplate value )
    {
      obj.SetValue( MetroIconTemplateProperty, value );
    }

    /// <summary>
    /// Same shared empty-template default as the normal icon; an object that sets only one of the
    /// two keeps the empty template for the other.
    /// </summary>
    public static readonly DependencyProperty MetroMouseOverIconTemplateProperty
      = DependencyProperty.RegisterAttached( "MetroMouseOverIconTemplate", typeof( DataTemplate ), typeof( MetroThemeHelper ), new PropertyMetadata( new DataTemplate() ) );

    public static DataTemplate GetMetroMouseOverIconTemplate( DependencyObject obj )
    {
      return ( DataTemplate )obj.GetValue( MetroMouseOverIconTemplateProperty );
    }

    public static void SetMetroMouseOverIconTemplate( DependencyObject obj, DataTemplate value )
    {
      obj.SetValue( MetroMouseOverIconTemplateProperty, value );
    }
  }
}
