/*
 * Sends the docking manager's navigator-window request to the MainWindow found above it in the
 * visual tree.
 */
using AlbeTix.WpfVisualTreeTools;

using Xceed.Wpf.AvalonDock;

namespace AlbeTix.APL64WpfSession {
    public class DockingManagerEx : DockingManager {
        protected override void ShowNavigatorWindow() {
            MainWindow mainWindow = VTreeTools.FindUpVisualTree<MainWindow>( this );
            mainWindow.ShowNavigatorWindowEx();
        }
    }
}
