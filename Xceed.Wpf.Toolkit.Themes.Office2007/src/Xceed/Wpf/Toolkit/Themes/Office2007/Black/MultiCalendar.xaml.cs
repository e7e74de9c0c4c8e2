/*
 * Loaded handler for a Calendar or CalendarDayButton sender that attaches a fresh config object
 * through its attached property when none is present yet.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Xceed.Wpf.Toolkit.Themes.Office2007.Black
{
  public partial class MultiCalendar : ResourceDictionary
  {
    public void OnCalendarLoaded( object sender, RoutedEventArgs e )
    {
      var calendar = sender as Calendar;
      if( calendar is not null )
      {
        // Checking for null first keeps a config that is already assigned, and stops a repeated
        // Loaded event from replacing it with a new instance.
        if( calendar.GetValue( CalendarConfig.ConfigObjectProperty ) is null )
        {
          calendar.SetValue( CalendarConfig.ConfigObjectProperty, new CalendarConfig() );
        }
      }

      // Both casts are tried independently, so a sender of any other type passes both checks and
      // is left unchanged.
      var calendarDayButton = sender as CalendarDayButton;
      if( calendarDayButton is not null )
      {
        if( calendarDayButton.GetValue( CalendarDayButtonConfig.ConfigObjectProperty ) is null )
        {
          calendarDayButton.SetValue( CalendarDayButtonConfig.ConfigObjectProperty, new CalendarDayButtonConfig() );
        }
      }
    }
  }
}
