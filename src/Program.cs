/*
 * Binds the ArcGIS runtime to the Desktop product, checks for a license through
 * Utilities.IsLicensed, and only then runs MainForm. A bind, license or form failure is reported
 * in a message box rather than left unhandled.
 */
using System;
using System.Windows.Forms;

using ESRI.ArcGIS;
using JTXPostInstallation.Properties;

namespace JTXPostInstallation
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            bool bAOLicence = false;
            // Binding must succeed before the license check or any ArcGIS call, so a failed bind
            // exits here without a license check.
            bool productOK = ESRI.ArcGIS.RuntimeManager.Bind(ESRI.ArcGIS.ProductCode.Desktop);
            if (!productOK)
            {
                MessageBox.Show(null,
                    Resources.MsgDesktopBindError,
                    Resources.MsgFailed,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                bAOLicence = Utilities.IsLicensed();
            }
            catch (Exception e)
            {
                // A license check that throws counts as unlicensed, so MainForm is not shown after
                // the warning.
                bAOLicence = false;
                MessageBox.Show(null,
                    e.Message,
                    Resources.MsgLicenseFailure,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (bAOLicence)
            {
                try
                {
                               Application.Run(new MainForm());            
                }
                catch (Exception ex)
                {
                    // An exception that escapes the form's message loop ends the program after
                    // this error box.
                    MessageBox.Show(null,
                             ex.Message,
                             Resources.MsgFailed,
                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }

    }
}
