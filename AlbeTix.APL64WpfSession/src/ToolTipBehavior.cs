/*
 * Defines three inheritable attached properties that carry the session's tooltip options down a
 * WPF element tree and turn them into ToolTipService settings. SetToolTipBehavior copies the
 * display mode, show duration and initial delay from AplSessionOptions onto an element. Each
 * property's change callback then writes the matching ToolTipService value on every element whose
 * inherited value changes. The Reset methods make those callbacks run again on an element whose
 * values have not changed.
 */
using AlbeTix.SessionConfigOpts;
using System;
using System.Windows;
using System.Windows.Controls;
using static AlbeTix.SessionConfigOpts.AplSessionOptions;
using static AlbeTix.WpfVisualTreeTools.VTreeTools;

namespace AlbeTix.APL64WpfSession
{
  public class ToolTipBehavior
  {
    /// <summary>
    /// Does nothing for null options. A BetweenShowDelay of 0 means every tooltip waits its full
    /// initial delay, even right after another tooltip closed.
    /// </summary>
    public static void SetToolTipBehavior( FrameworkElement fe, AplSessionOptions aplSessionOptions)
    {
      if (aplSessionOptions != null)
      {
        fe.SetValue(ToolTipsDisplayOptionsProperty, aplSessionOptions.ToolTipsDisplayOption);
        fe.SetValue(ToolTipDurationProperty, aplSessionOptions.ToolTipDuration);
        fe.SetValue(ToolTipInitialShowDelayProperty, aplSessionOptions.ToolTipInitialShowDelay);
        fe.SetValue(ToolTipService.BetweenShowDelayProperty, 0);
      }
    }

    /// <summary>
    /// Each reset sets a different value and then the original one. WPF calls a
    /// PropertyChangedCallback only when the effective value changes, so setting the same value
    /// again would not re-evaluate, for example, whether fe now sits under a ToolBar. These
    /// SetValue calls leave local values on fe, so fe stops inheriting later changes from its
    /// ancestors.
    /// </summary>
    public static void ResetToolTipBehavior( FrameworkElement fe)
    {
      ResetToolTipDuration( fe );
      ResetToolTipsDisplayOption( fe );
      ResetToolTipInitialShowDelay( fe );
      fe.SetValue(ToolTipService.BetweenShowDelayProperty, 0);
    }


    /// <summary>
    /// Returns the first enum value that differs from the current one, only so the reset has a
    /// value to swap through. All is returned only if the enum has a single member.
    /// </summary>
    public static ToolTipsDisplayOptions GetNonCurrentToolTipsDisplayOption( ToolTipsDisplayOptions currentToolTipsDisplayOption)
    {
      foreach ( var itm in Enum.GetValues(typeof( AplSessionOptions.ToolTipsDisplayOptions)))
      {
        if (currentToolTipsDisplayOption != (ToolTipsDisplayOptions)itm)
          return (ToolTipsDisplayOptions)itm;
      }
      return ToolTipsDisplayOptions.All;
    }

    public static void ResetToolTipsDisplayOption(FrameworkElement fe)
    {
      ToolTipsDisplayOptions currentToolTipsDisplayOption = (ToolTipsDisplayOptions)fe.GetValue(ToolTipsDisplayOptionsProperty);
      ToolTipsDisplayOptions alternateToolTipsDisplayOption = GetNonCurrentToolTipsDisplayOption(currentToolTipsDisplayOption);

      fe.SetValue(ToolTipsDisplayOptionsProperty, alternateToolTipsDisplayOption );

      // Setting the value back triggers the change callback, which reapplies the proper settings.
      fe.SetValue(ToolTipsDisplayOptionsProperty, currentToolTipsDisplayOption);
    }

    public static ToolTipsDisplayOptions GetToolTipsDisplayOptions(FrameworkElement obj)
    {
      return (ToolTipsDisplayOptions)obj.GetValue(ToolTipsDisplayOptionsProperty);
    }

    public static void SetToolTipsDisplayOptions(FrameworkElement obj, ToolTipsDisplayOptions value)
    {
      obj.SetValue(ToolTipsDisplayOptionsProperty, value);
    }

    /// <summary>
    /// Runs on each element whose inherited value changes, so each element decides for itself. All
    /// enables tooltips and None disables them. Toolbars enables them only when FindUpVisualTree
    /// finds a ToolBar, and ToolBarsAndMenus when it finds a ToolBar or a MenuItem. Any other value
    /// leaves them enabled, and the result goes to ToolTipService.IsEnabled.
    /// </summary>
    public static readonly DependencyProperty ToolTipsDisplayOptionsProperty =
                            DependencyProperty.RegisterAttached("ToolTipsDisplayOptions", typeof(ToolTipsDisplayOptions), typeof(ToolTipBehavior),
                            new FrameworkPropertyMetadata(ToolTipsDisplayOptions.All, FrameworkPropertyMetadataOptions.Inherits, (sender, e) =>
                            {
                              var fe = sender as FrameworkElement;
                              if (fe != null)
                              {
                                bool enabled = true;
                                switch ((ToolTipsDisplayOptions)e.NewValue)
                                {
                                  case ToolTipsDisplayOptions.All:
                                    enabled = true;
                                    break;
                                  case ToolTipsDisplayOptions.None:
                                    enabled = false;
                                    break;
                                  case ToolTipsDisplayOptions.Toolbars:
                                    enabled = FindUpVisualTree<ToolBar>(fe) != null;
                                    break;
                                  case ToolTipsDisplayOptions.ToolBarsAndMenus:
                                    enabled = (FindUpVisualTree<ToolBar>(fe) != null) || (FindUpVisualTree<MenuItem>(fe) != null);
                                    break;
                                  default:
                                    break;
                                }

                                fe.SetValue(ToolTipService.IsEnabledProperty, enabled);
                              }
                            }));

    /// <summary>
    /// The default of 5000 milliseconds passes straight to ToolTipService.ShowDuration.
    /// </summary>
    public static readonly DependencyProperty ToolTipDurationProperty =
                            DependencyProperty.RegisterAttached("ToolTipDuration", typeof(int), typeof(ToolTipBehavior),
                            new FrameworkPropertyMetadata(5000, FrameworkPropertyMetadataOptions.Inherits, (sender, e) =>
                            {
                              var fe = sender as FrameworkElement;
                              if (fe != null)
                              {
                                fe.SetValue(ToolTipService.ShowDurationProperty, e.NewValue);
                              }
                            }));
    /// <summary>
    /// Any different value will do. In an unchecked context int.MaxValue wraps to int.MinValue,
    /// which still differs.
    /// </summary>
    public static int GetNonCurrentToolTipDuration( int currentToolTipDuration)
    {
      return currentToolTipDuration + 1;
    }

    public static void ResetToolTipDuration(FrameworkElement fe)
    {
      int currentToolTipDuration     = (int)fe.GetValue(ToolTipDurationProperty);
      int alternateToolTipsDuration  = GetNonCurrentToolTipDuration( currentToolTipDuration);

      fe.SetValue(ToolTipDurationProperty, alternateToolTipsDuration);

      // Setting the value back triggers the change callback, which reapplies the proper settings.
      fe.SetValue(ToolTipDurationProperty, currentToolTipDuration);
    }

    public static int GetToolTipDuration(FrameworkElement obj)
    {
      return (int)obj.GetValue(ToolTipDurationProperty);
    }

    public static void SetToolTipDuration(FrameworkElement obj, int value)
    {
      obj.SetValue(ToolTipDurationProperty, value);
    }

    /// <summary>
    /// The default of 0 shows tooltips at once unless the options set a delay; the value is copied
    /// to ToolTipService.InitialShowDelay.
    /// </summary>
    public static readonly DependencyProperty ToolTipInitialShowDelayProperty =
                            DependencyProperty.RegisterAttached("ToolTipInitialShowDelay", typeof( int ), typeof(ToolTipBehavior),
                            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.Inherits, (sender, e) =>
                            {
                              var fe = sender as FrameworkElement;
                              if (fe != null)
                              {
                                fe.SetValue(ToolTipService.InitialShowDelayProperty, e.NewValue);
                              }
                            }));
    public static int GetNonCurrentToolTipInitialShowDelay(int currentToolTipInitialShowDelay)
    {
      return currentToolTipInitialShowDelay + 1;
    }

    public static void ResetToolTipInitialShowDelay(FrameworkElement fe)
    {
      int currentToolTipIniialShowDelay     = (int)fe.GetValue(ToolTipInitialShowDelayProperty);
      int alternateToolTipInitialShowDelay  = GetNonCurrentToolTipInitialShowDelay(currentToolTipIniialShowDelay);

      fe.SetValue(ToolTipInitialShowDelayProperty,alternateToolTipInitialShowDelay);

      // Setting the value back triggers the change callback, which reapplies the proper settings.
      fe.SetValue(ToolTipInitialShowDelayProperty, currentToolTipIniialShowDelay);
    }

    public static int GetToolTipInitialShowDelay(FrameworkElement obj)
    {
      return (int)obj.GetValue(ToolTipInitialShowDelayProperty);
    }

    public static void SetToolTipInitialShowDelay(FrameworkElement obj, int value)
    {
      obj.SetValue(ToolTipInitialShowDelayProperty, value);
    }
  }
}
