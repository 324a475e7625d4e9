using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;
using System.Windows.Controls;
using Fiesta_Client.API;
using Fiesta_Client.Panels;

namespace Fiesta_Client.Panels {
    public partial class InstallLocation : UserControl {
        private MainWindow MainHandle;

        public InstallLocation(MainWindow MW) {
            this.InitializeComponent();

            MainHandle = MW;

            // The box starts with the Default-Install-Location setting.
            Location.Text = Web.Settings()["Default-Install-Location"];
        }

        private void Explorer_Click(object sender, RoutedEventArgs e) {
            System.Windows.Forms.FolderBrowserDialog Browser = new System.Windows.Forms.FolderBrowserDialog();

            Browser.Description = string.Format("Select a location to install {0} to.", Web.Settings()["Server-Name"]);
            Browser.SelectedPath = Location.Text;
            Browser.ShowNewFolderButton = true;
            // RootFolder is Desktop Only.
        
            if (Browser.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                // The Server-Name setting is added as a subfolder, so the client gets its own
                // folder under the one the user picked.
                Location.Text = string.Format("{0}\\{1}\\", Browser.SelectedPath, Web.Settings()["Server-Name"]);
            }
        }

        private void Install_Client_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            if(!Directory.Exists(string.Format("{0}\\Launcher\\", Location.Text))) {
                Directory.CreateDirectory(string.Format("{0}\\Launcher\\", Location.Text));
            }
            
            // The chosen location is remembered in a text file at the root of C: named after the
            // server. Without admin rights that write is denied, and the install goes on without it.
            try {
                File.WriteAllLines(string.Format("C:\\{0}InstallLocation.txt", Web.Settings()["Server-Name"]), new string[] { Location.Text });
            } catch (UnauthorizedAccessException) {
            }

            if (!Directory.Exists(Location.Text)) {
                Directory.CreateDirectory(Location.Text);
            }

            // File.Copy overwrites a launcher left by an earlier install at the target.
            File.Copy(string.Format("{0}\\{1} Launcher.exe", AppDomain.CurrentDomain.BaseDirectory, Web.Settings()["Server-Name"]), string.Format("{0}\\{1} Launcher.exe", Location.Text, Web.Settings()["Server-Name"]), true);
            Process.Start(string.Format("{0}\\{1} Launcher.exe", Location.Text, Web.Settings()["Server-Name"]));

            // The installer exits once the launcher is running as its own process.
            Environment.Exit(0);
        }
    }
}
