/*
 * An attached property that makes an element an enhanced focus scope. The element becomes a WPF
 * focus scope, and whenever keyboard focus lands inside it, the newly focused element is recorded
 * as the focused element of the nearest enclosing focus scope. While those scopes are enhanced, it
 * is recorded in further outer scopes too. SetFocusOnActiveElementInScope later restores keyboard
 * focus from that record.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace AlbeTix.APL64WpfSession {
    public static class FocusExtensions
    {
        public static readonly DependencyProperty IsEnhancedFocusScopeProperty = DependencyProperty.RegisterAttached( "IsEnhancedFocusScope", typeof( bool ), typeof( FocusExtensions ), new UIPropertyMetadata( false, OnIsEnhancedFocusScopeChanged ) );

        /// <summary>
        /// Set while this code writes FocusedElement, so any keyboard focus events raised by that
        /// write are ignored rather than handled again.
        /// </summary>
        private static bool SettingKeyboardFocus { get; set; }

        /// <summary>
        /// Prefers the scope's remembered focused element, then the given target, and otherwise
        /// moves to the first focusable element in tab order.
        /// </summary>
        public static void SetFocusOnActiveElementInScope( UIElement scope, UIElement focusTarget = null ) {
            IInputElement focusElement = FocusManager.GetFocusedElement( scope );

            if ( focusElement != null ) {
                Keyboard.Focus( focusElement );
            } else if ( focusTarget != null ) {
                Keyboard.Focus( focusTarget );
            } else {
                scope.MoveFocus( new TraversalRequest( FocusNavigationDirection.First ) );
            }
        }

        public static bool GetIsEnhancedFocusScope( DependencyObject element ) { return( (bool)element.GetValue( IsEnhancedFocusScopeProperty ) ); }

        public static void SetIsEnhancedFocusScope( DependencyObject element, bool value ) { element.SetValue( IsEnhancedFocusScopeProperty, value ); }

        private static void OnIsEnhancedFocusScopeChanged( DependencyObject depObj, DependencyPropertyChangedEventArgs e ) {
            if ( !( depObj is UIElement element ) ) {
                return;
            }

            if ( (bool)e.NewValue ) {
                FocusManager.SetIsFocusScope( element, true );
                element.GotKeyboardFocus += OnGotKeyboardFocus;
            } else {
                FocusManager.SetIsFocusScope( element, false );
                element.GotKeyboardFocus -= OnGotKeyboardFocus;
            }
        }

        private static void OnGotKeyboardFocus( object sender, KeyboardFocusChangedEventArgs e ) {
            if ( SettingKeyboardFocus ) {
                // Do not handle internal updates triggered while we set focus on a target element
                return;
            }

            Visual newFocusScope = e.NewFocus as Visual;
            // Walks up the visual tree from the newly focused element and stores it in each focus
            // scope it meets. The walk stops after the first scope that is not enhanced.
            for ( Visual ancestor = newFocusScope ; ancestor != null ; ancestor = VisualTreeHelper.GetParent( ancestor ) as Visual ) {
                if ( FocusManager.GetIsFocusScope( ancestor ) ) {
                    SettingKeyboardFocus = true;
                    try {
                        ancestor.SetValue( FocusManager.FocusedElementProperty, newFocusScope );
                    } finally {
                        SettingKeyboardFocus = false;
                    }

                    bool enhancedFocusScope = (bool)ancestor.GetValue( IsEnhancedFocusScopeProperty );
                    if ( !enhancedFocusScope ) {
                        break;
                    }
                }
            }
        }
    }
}
