/*
 * A multi-binding converter that decides whether a debugger menu item is enabled, based on the
 * current step flags and the menu item's Name. Some items are always enabled, and most are enabled
 * only when their matching flag is set. Unknown names or unexpected value types give false.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

using BrideTo.Core;

namespace AlbeTix.APL64WpfSession {
    public class StepFlagsToMenuItemEnabledConverter : IMultiValueConverter
    {
        public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture ) {
            bool enabled = false;

            // When either value has another type, no name is looked up and the result stays false.
            if ( values[ 0 ] is ExStepFlags && values[ 1 ] is MenuItem ) {
                ExStepFlags stepFlags = (ExStepFlags)values[ 0 ];
                MenuItem menuItem = (MenuItem)values[ 1 ];

                // Matching uses the exact Name string, so a renamed menu item falls to the default
                // case and stays disabled until this switch is updated.
                switch ( menuItem.Name ) {
                    case "mnuDebugEventStops":
                    case "mnuDebugSetWatchPoints":
                    case "mnuDebugPause":
                        enabled = true;
                        break;
                    case "mnuDebugRun":
                        // HasFlag is true only when every bit of the given flag is set. For
                        // example, flags holding Run and StepIntoFunction enable mnuDebugRun but
                        // not mnuDebugStepNextLine.
                        enabled = stepFlags.HasFlag( ExStepFlags.Run );
                        break;
                    case "mnuDebugRunEventStopsSuppressed":
                        enabled = stepFlags.HasFlag( ExStepFlags.RunEventStopsSuppressed );
                        break;
                    case "mnuDebugStepNextLine":
                        enabled = stepFlags.HasFlag( ExStepFlags.StepNextLine );
                        break;
                    case "mnuDebugStepNextStatement":
                        enabled = stepFlags.HasFlag( ExStepFlags.StepNextStatement );
                        break;
                    case "mnuDebugStepOverByPrimitive":
                        enabled = stepFlags.HasFlag( ExStepFlags.StepOverByPrimitive );
                        break;
                    case "mnuDebugStepIntoFunction":
                        enabled = stepFlags.HasFlag( ExStepFlags.StepIntoFunction );
                        break;
                    case "mnuDebugStepOutOfFunction":
                        enabled = stepFlags.HasFlag( ExStepFlags.StepOutOfFunction );
                        break;
                    case "mnuDebugStepIntoByPrimitive":
                        enabled = stepFlags.HasFlag( ExStepFlags.StepIntoByPrimitive );
                        break;
                    // Setting the next line shares the StepNextStatement flag with stepping by
                    // statement.
                    case "mnuDebugSetNextLine":
                        enabled = stepFlags.HasFlag( ExStepFlags.StepNextStatement );
                        break;
                    // Both run-to-cursor items depend on the same RunToCursor flag.
                    case "mnuDebugRunToCursorOrBelow":
                        enabled = stepFlags.HasFlag( ExStepFlags.RunToCursor );
                        break;
                    case "mnuDebugRunToCursor":
                        enabled = stepFlags.HasFlag( ExStepFlags.RunToCursor );
                        break;
                    // These items are enabled whatever the flags hold.
                    case "mnuSiBottomSILevel":
                    case "mnuDebugEditPendingFunction":
                    case "mnuDebugCopyPendingCodeToAPL":
                    case "mnuSiTopSILevel":
                    case "mnuSiUpOneSILevel":
                    case "mnuSiDownOneLevel":
                        enabled = true;
                        break;
                    default:
                        enabled = false;
                        break;
                }
            }

            return( enabled );
        }

        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture ) {
            throw new NotSupportedException();
        }
    }
}
