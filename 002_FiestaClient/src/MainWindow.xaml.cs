/*
 * Main window that, once its XAML loads, replaces its content with an InstallLocation panel
 * holding a reference back to this window.
 */
using System.Windows;
using Fiesta_Client.Panels;

namespace Fiesta_Client {
    public partial class MainWindow : Window {
        public MainWindow() {
            this.InitializeComponent();

            Content = new InstallLocation(this);
        }
    }
}
