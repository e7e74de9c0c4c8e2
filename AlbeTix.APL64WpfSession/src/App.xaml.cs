using System.Windows;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Starts the session: the main window is made with the command line arguments and shown, unless its licence
    /// check refused (the window then has no session, and the program ends).
    /// </summary>
    public partial class App : Application
    {
        private void App_OnStartup(object sender, StartupEventArgs e)
        {
            MainWindow mainWindow = new MainWindow();
            if (mainWindow.OnApl == null)
                return;
            this.MainWindow = mainWindow;
            mainWindow.Show();
        }
    }
}
