/*
 * Resets ProgramPath from XenInstallerDLL when the application's startup event handler runs.
 */
using System.Windows;
using XenInstallerDLL;

namespace DorteVia
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            ProgramPath.ResetProgramPath();
        }
    }
}
