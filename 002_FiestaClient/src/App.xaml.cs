/*
 * Starts the WPF application and shows a new main window once base startup has run.
 */
using System.Windows;

namespace Fiesta_Client {
    public partial class App : Application {
        protected override void OnStartup(StartupEventArgs e) {
            base.OnStartup(e);
            new MainWindow().Show();
        }
    }
}
