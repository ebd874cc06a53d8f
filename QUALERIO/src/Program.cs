/*
 * Starts the application. It applies the configured UI language and registers a handler for
 * unhandled UI-thread exceptions. When GUI logging is on, it points the disk-image engine's log at
 * the log directory through the registry. It then logs the start arguments, checks for the Tahoma
 * font and runs ProgramInitAndShutdown.InitProgram behind a splash screen. Only if that succeeds
 * does StartProgram choose between offering an installer repair through msiexec and running the
 * interactive or the silent main form. Error paths after initialization hand shutdown to
 * ProgramInitAndShutdown.DeInitProgramm.
 */
using QUALERIO.Controls;
using QUALERIO.Function;
using static QUALERIO.Function.Constants;
using QUALERIO.Function.Helper;
using QUALERIO.Services;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace QUALERIO
{
    internal class Program
    {
        /// <summary>
        /// Holds whichever form StartProgram passes to Application.Run; it stays null on the repair
        /// branch.
        /// </summary>
        private static Form _mainForm;

        [STAThread]
        private static void Main(string[] args)
        {
            // Sets the UI culture before any form or Strings resource is loaded, so messages
            // appear in the language from SettingsClass.Language.
            if(System.Threading.Thread.CurrentThread.CurrentUICulture != Program.CurrentCulture)
                System.Threading.Thread.CurrentThread.CurrentUICulture = Program.CurrentCulture;

            // Registered before any window exists, so exceptions in UI-thread event handlers go to
            // ShowErrorFormAndExit instead of the default WinForms error dialog.
            Application.ThreadException += Application_ThreadException;
            Application.EnableVisualStyles();
            // Must run before the first window is created; WinForms throws if it is called later.
            Application.SetCompatibleTextRenderingDefault(false);
            // The GUI logging switch is read from settings once, and the DiskImageBase registry
            // setup depends on it.
            LogClass.GuiLoggingEnabled = SettingsClass.LogGui;
            if (LogClass.GuiLoggingEnabled)
                InitDiskImageBaseLog();

            LogClass.WriteToLog("init");

            WriteStartParameterToLog(args);
        
            // A missing font only produces a warning; startup continues.
            TestIfFontIsInstalled("Tahoma");

            // A false result ends Main at once, without StartProgram and without DeInitProgramm.
            if (!InitProgram(args))
                return;
            StartProgram();
        }

        private static void StartProgram()
        {
            string installerId;
            // A product version above 6.1 leads to the repair offer unless Helper.AmIBlueCon()
            // returns true. For example, 6.2 passes through major == 6 && minor > 1, and 10.0
            // passes through major > 6. Version 6.1 or lower goes straight to the main form.
            FileVersionInfo ntdllVersionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(Environment.SystemDirectory, "ntdll.dll"));
            if (((ntdllVersionInfo.ProductMajorPart == 6 && ntdllVersionInfo.ProductMinorPart > 1) ||
                ntdllVersionInfo.ProductMajorPart > 6) &&
                !Helper.AmIBlueCon())
            {
                // Both answers end the program without opening the main form: Yes launches a
                // repair, and No only shuts down.
                var dialogResult = MessageBox.Show(Strings.UIChangeWarning,"ALRITRA SafeErase",MessageBoxButtons.YesNo);
                
                if(dialogResult == DialogResult.Yes){
                    // The bitness of the operating system, not of the process, picks the product
                    // code. Braces are added because msiexec expects product codes in that form.
                    if(Environment.Is64BitOperatingSystem == true){
                        installerId = "{" + ooseconstant.WIX_PRODUCT_ID_X64 + "}";
                    }else{
                        installerId = "{" + ooseconstant.WIX_PRODUCT_ID_WIN32 + "}";
                    }
                    try{
                        ProgramInitAndShutdown.DeInitProgramm();
                        Process childproc = new Process();

                        childproc.StartInfo.FileName = "msiexec";
                        // /fa repairs the product by reinstalling all of its files; /qb limits
                        // msiexec to a basic progress UI.
                        childproc.StartInfo.Arguments = "/fa " + installerId + " /qb";
                        childproc.Start();
                    }catch{
                        // If the first launch throws, it is retried without /qb, so msiexec shows
                        // its full UI; DeInitProgramm runs again before the retry.
                        try{
                            ProgramInitAndShutdown.DeInitProgramm();
                            Process childproc = new Process();

                            childproc.StartInfo.FileName = "msiexec";
                            childproc.StartInfo.Arguments = "/fa " + installerId;
                            childproc.Start();
                        }catch(Exception ex){
                            MessageBox.Show(ex.Message);
                            ProgramInitAndShutdown.DeInitProgramm();
                        }
                    }
                }else{
                    ProgramInitAndShutdown.DeInitProgramm();
                }
            }
            else
            {
                // Silent mode swaps the interactive MainForm for MainFormCommandLine; both get the
                // same message loop and error handling.
                if (!CommandLineArgs.StartInSilentMode)
                    {
                        _mainForm = new MainForm();
                        try
                        {
                            // Blocks until the form closes; an exception escaping the loop is sent
                            // to the error form and shutdown.
                            Application.Run(_mainForm);
                        }
                        catch (Exception ex)
                        {
                            ShowErrorFormAndExit(ex);
                        }
                    }
                    else
                    {
                        _mainForm = new MainFormCommandLine();
                        try
                        {
                            Application.Run(_mainForm);
                        }
                        catch (Exception ex)
                        {
                            ShowErrorFormAndExit(ex);
                        }
                    }
            }
        }

        /// <summary>
        /// Returns true only if ProgramInitAndShutdown.InitProgram returns true, with the splash
        /// screen shown while it runs. Exceptions are logged, shown with their stack trace and
        /// rethrown, so they still end Main.
        /// </summary>
        private static bool InitProgram(string[] args)
        {
            try
            {
                LogClass.WriteToLog("ProgramInitAndShutdown.InitProgram start ");
                SplashForm.ShowSplash(true);
                if (false == ProgramInitAndShutdown.InitProgram(args))
                {
                    LogClass.WriteToLog("ProgramInitAndShutdown.InitProgram failed");
                    return false;
                }
                LogClass.WriteToLog("ProgramInitAndShutdown.InitProgram end");
                return true;
            }
            catch (Exception ex)
            {
                LogClass.LogException(ex);
                MessageBox.Show(ex.Message + ex.StackTrace);
                throw;
            }
        }

        private static void TestIfFontIsInstalled(string fontName)
        {
            if (IsFontInstalled(fontName))
                return;

            MessageBox.Show(Strings.FontIsMissingMessage, Strings.FontIsMissingCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Logs nothing when there are no arguments; otherwise each argument gets its own log line
        /// between start and end markers.
        /// </summary>
        private static void WriteStartParameterToLog(string[] args)
        {
            if (args.Length == 0) return;

            LogClass.WriteToLog("StartParameter start ");
            foreach (var s in args)
                LogClass.WriteToLog(s);
            LogClass.WriteToLog("StartParameter end");
        }

        private static void InitDiskImageBaseLog()
        {
            //ALRITRA DiskImageBase log requires RegistryBaseKey, so this steps need to be started before we call ALRITRA DiskImageBase functions
            Environment.SetEnvironmentVariable("ProcessRegistryBaseKey", @"SOFTWARE\ALRITRA\ALRITRA SafeErase\OODILogging", EnvironmentVariableTarget.Process);
            try
            {
                // Needs write access to HKLM. On failure the message is shown and startup
                // continues without the engine log path.
                using (var loggingKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ALRITRA\ALRITRA SafeErase\OODILogging"))
                    // The value is a path with no extension, e.g. <LogDirectory>\QUALERIO_DI_Engine.
                    loggingKey.SetValue("LogFile", Path.Combine(SettingsClass.LogDirectory, "QUALERIO_DI_Engine"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        


        /// <summary>
        /// GDI+ falls back to another family when the named one is missing, so the reported name
        /// differs. The comparison ignores case, so "tahoma" against "Tahoma" still counts as
        /// installed.
        /// </summary>
        private static bool IsFontInstalled(string fontName)
        {
            using (var testFont = new Font(fontName, 8))
            {
                return 0 == string.Compare(fontName, testFont.Name, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Used both for exceptions escaping Application.Run and for those raised through
        /// Application.ThreadException. The error form is modal, so shutdown starts only after the
        /// user closes it.
        /// </summary>
        private static void ShowErrorFormAndExit(Exception ex)
        {
            LogClass.LogException(ex);
            using( var ef = new ErrorForm(ex) )
            {
			    ef.ShowDialog();
            }
			ProgramInitAndShutdown.DeInitProgramm();
        }

		static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
			ShowErrorFormAndExit(e.Exception);
        }

        /// <summary>
        /// An unknown culture name in SettingsClass.Language makes the CultureInfo constructor
        /// throw.
        /// </summary>
        private static readonly CultureInfo CurrentCulture = new CultureInfo(SettingsClass.Language);

    }


    /// <summary>
    /// Product codes without braces that StartProgram passes to msiexec, one for each
    /// operating-system bitness.
    /// </summary>
    public class ooseconstant{

        public static string WIX_PRODUCT_ID_WIN32 = "C40ECCC6-2648-4864-85B7-14F91423F1B5";
        public static string WIX_PRODUCT_ID_X64 = "D7D646D9-2849-498B-914D-F1FCC7BB5FC3";
    }
}
