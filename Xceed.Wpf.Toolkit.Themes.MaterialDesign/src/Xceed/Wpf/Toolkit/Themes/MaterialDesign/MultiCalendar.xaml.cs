using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Diagnostics;

namespace Xceed.Wpf.Toolkit.Themes.MaterialDesign {
  public class MultiCalendar : ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
    private bool _contentLoaded;

    public void OnCalendarLoaded( object sender, RoutedEventArgs e ) {
      var calendar = sender as Calendar;

      if( ( calendar != null ) && ( calendar.GetValue( CalendarConfig.ConfigObjectProperty ) == null ) ) {
        calendar.SetValue( CalendarConfig.ConfigObjectProperty, new CalendarConfig() );
      }

      var calendarDayButton = sender as CalendarDayButton;

      if( calendarDayButton != null && ( calendarDayButton.GetValue( CalendarDayButtonConfig.ConfigObjectProperty ) == null ) ) {
        calendarDayButton.SetValue( CalendarDayButtonConfig.ConfigObjectProperty, new CalendarDayButtonConfig() );
      }
    }

#region Generated Code
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute( "PresentationBuildTasks", "9.0.7.0" )]
    public void InitializeComponent() {
      if( _contentLoaded ) {
        return;
      }
      _contentLoaded = true;
      System.Uri resourceLocator = new System.Uri( "/Xceed.Wpf.Toolkit.Themes.MaterialDesign;component/controls/multicalendar.xaml", System.UriKind.Relative );
      
      System.Windows.Application.LoadComponent( this, resourceLocator );
    }
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute( "PresentationBuildTasks", "9.0.7.0" )]
    internal System.Delegate _CreateDelegate( System.Type delegateType, string handler ) {
      return System.Delegate.CreateDelegate( delegateType, this, handler );
    }
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute( "PresentationBuildTasks", "9.0.7.0" )]
    [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Never )]
    void System.Windows.Markup.IComponentConnector.Connect( int connectionId, object target ) {
      _contentLoaded = true;
    }
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute( "PresentationBuildTasks", "9.0.7.0" )]
    [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Never )]
    void System.Windows.Markup.IStyleConnector.Connect( int connectionId, object target ) {
      switch( connectionId )
      {
      case 1:
        {
          System.Windows.EventSetter _event = new System.Windows.EventSetter();
          _event.Event = System.Windows.FrameworkElement.LoadedEvent;
          _event.Handler = new System.Windows.RoutedEventHandler( this.OnCalendarLoaded );
          ((System.Windows.Style)(target)).Setters.Add( _event );
        }
        break;
      case 2:
        {
          System.Windows.EventSetter _event = new System.Windows.EventSetter();
          _event.Event = System.Windows.FrameworkElement.LoadedEvent;
          _event.Handler = new System.Windows.RoutedEventHandler( this.OnCalendarLoaded );
          ((System.Windows.Style)(target)).Setters.Add( _event );
        }
        break;
      default:
        break;
      }
    }
    #endregion
  }
}
