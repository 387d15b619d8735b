using System;
using System.Windows.Forms;
namespace BraraRo {
    static class Program {
        [MTAThread]
        static void Main(string[] args) {
            try {
                // Any exception that escapes the main form ends up here and is shown to the user
                // as a message only.
                Application.Run(new FrmMain(args));
            } catch (Exception ex) {
            // Když se nepovede odchycení a zastavení chyb, zobrazí se chybová hláška...
                MessageBox.Show(ex.Message);
            }
        }
    }
}
