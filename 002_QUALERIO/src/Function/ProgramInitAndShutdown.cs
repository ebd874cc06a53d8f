namespace QUALERIO.Function
{
    using System.Drawing;
    using System.Windows.Forms;
    using QUALERIO.Services;

    public static class ProgramInitAndShutdown
    {
        /// <summary>Reads the command line; false ends the start quietly.</summary>
        public static bool InitProgram(string[] args)
        {
            return true;
        }

        /// <summary>
        /// Asks the licence service. A program that is neither registered nor in a running trial tells
        /// the user and answers false, and the caller closes the window.
        /// </summary>
        public static bool CheckRegistration()
        {
            Constants.RegistrationData = NativeMethods.CheckForRegistration(false, true);
            if (Constants.RegistrationData.MayRun) return true;

            LogClass.WriteToLog("registration refused");
            MessageBox.Show(QUALERIO.Strings.TrailEndProgrammWillBeExited, Constants.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return false;
        }

        /// <summary>Releases the engine and ends the message loop.</summary>
        public static void DeInitProgramm()
        {
            NativeMethods.EAL.DeinitEal();
            Application.Exit();
        }

        /// <summary>Also keeps the window's size for the next start.</summary>
        public static void DeInitProgramm(Size normalSize, bool maximized)
        {
            SettingsClassGUI.MainFormSize = normalSize;
            SettingsClassGUI.MainFormMaximized = maximized;
            DeInitProgramm();
        }
    }
}
