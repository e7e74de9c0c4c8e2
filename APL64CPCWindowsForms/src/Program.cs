/*
 * Applies application configuration, then runs Form1 as the main window until it closes.
 */
namespace APL64_CPC_WindowsForms
{
    internal static class Program
    {
        [STAThread]

        private static void Main()
        {
            ApplicationConfiguration.Initialize();
            Application.Run(new Form1());
        }
    }
}
