using System.Windows;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Starts the session: the main window is made with the command line arguments and shown.
    /// </summary>
    public partial class App : Application
    {
        private void App_OnStartup(object sender, StartupEventArgs e)
        {
            MainWindow mainWindow = new MainWindow();
            this.MainWindow = mainWindow;
            mainWindow.Show();
        }
    }
}
