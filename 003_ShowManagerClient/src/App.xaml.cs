using System.Windows;

namespace ShowManager.Client
{
    /// <summary>
    /// Starts the program: logging from App.config, then MainWindow (StartupUri).
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            log4net.Config.XmlConfigurator.Configure();
            base.OnStartup(e);
        }
    }
}
