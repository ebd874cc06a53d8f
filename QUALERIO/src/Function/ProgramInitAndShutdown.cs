namespace QUALERIO.Function
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using QUALERIO.Services;

    public static class ProgramInitAndShutdown
    {
        /// <summary>The switches InitProgram knows, as the message about an unknown one lists them.</summary>
        internal const string Switches = "/silent /method:<name> /analyse /handover /?";

        /// <summary>
        /// Reads the command line: /silent runs the handed-over work in the small window,
        /// /method:&lt;name&gt; chooses the method and starts at once, /analyse starts the analysis,
        /// /handover takes the work the file manager handed over. An unknown switch, or /?, is
        /// answered with the list of switches and ends the start (false).
        /// </summary>
        public static bool InitProgram(string[] args)
        {
            bool silent = false, analyse = false, handOver = false;
            NativeMethods.ESafeEraseMethode? method = null;
            foreach (string arg in args)
            {
                string name = arg.ToLowerInvariant();
                NativeMethods.ESafeEraseMethode parsed;
                if (name == "/silent") silent = true;
                else if (name == "/analyse") analyse = true;
                else if (name == "/handover") handOver = true;
                else if (name.StartsWith("/method:", StringComparison.Ordinal) && Enum.TryParse(arg.Substring(8), true, out parsed) && Enum.IsDefined(typeof(NativeMethods.ESafeEraseMethode), parsed)) method = parsed;
                else
                {
                    MessageBox.Show(string.Format(Strings.UnknownSwitch, arg, Switches), Constants.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            Constants.CommandLineArgs.StartInSilentMode = silent;
            Constants.CommandLineArgs.DoAnalyseOnStart = analyse;
            Constants.QuickMethod = method;

            // The program was started for the file manager's hand-over: its work is queued.
            if (handOver && NativeMethods.EAL.Instance.GetSharedMemoryCommand() != 0)
                TasksToExecute.Add(SharedMemory.ReadFromSharedMemory());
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
