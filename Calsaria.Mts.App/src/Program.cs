using System;
using System.Windows.Forms;
using Calsaria.Mts.Database;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// The start: creates or updates the database, watches the ad-hoc SQL folder, checks the
    /// licence (device licences, dongle, CopyMinder) and runs the main menu.
    /// </summary>
    static class Program
    {
        /// <summary>The licence of this run; the menus read it to enable their jobs.</summary>
        public static CLicence lic = new CLicence();

        /// <summary>What the application is doing; FMenu sets it on load and on closing.</summary>
        public static enmApplicationState State = enmApplicationState.Starting;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FSplashScreen.ShowForm();

            // The database is created on the first start and brought to the current version.
            new CDatabase().UpdateDatabase();
            CAdHocFileProcessor objAdHocFileProcessor = new CAdHocFileProcessor();
            objAdHocFileProcessor.StartWatching();

            RunMenu();

            objAdHocFileProcessor.StopWatching();
            objAdHocFileProcessor.Dispose();
        }

        /// <summary>
        /// Checks the licence with the menu's device manager, which searches the devices, and runs
        /// the menu until the program closes.
        /// </summary>
        private static void RunMenu()
        {
            lic.DeviceManager(FMenu.DeviceManager);
            lic.CheckLicence(null, true);
            lic.StartCheckingLicence();
            FSplashScreen.CloseForm();

            Application.Run(new FMenu());

            lic.Dispose();
        }
    }
}
