namespace QUALERIO.Function
{
    using System;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Writes the GUI log, QUALERIO_GUI.log in SettingsClass.LogDirectory, while GUI logging is on.
    /// Logging never throws: a log that cannot be written is skipped.
    /// </summary>
    public static class LogClass
    {
        private static readonly object LockObject = new object();

        public static bool GuiLoggingEnabled { get; set; }

        public static void WriteToLog(string message)
        {
            if (!GuiLoggingEnabled) return;
            lock (LockObject)
            {
                try
                {
                    Directory.CreateDirectory(SettingsClass.LogDirectory);
                    File.AppendAllText(Path.Combine(SettingsClass.LogDirectory, "QUALERIO_GUI.log"),
                        string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1}{2}", DateTime.Now, message, Environment.NewLine));
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        public static void LogException(Exception ex)
        {
            WriteToLog(ex.ToString());
        }
    }
}
