// Stand-in for the game server's launcher, which Fiesta Client installs and starts. It only
// says what it is and the folder it was started from.
using System;
using System.Windows.Forms;

namespace Launcher {
    class Launcher {
        static void Main() {
            MessageBox.Show("Stand-in launcher, started from " + AppDomain.CurrentDomain.BaseDirectory);
        }
    }
}
