namespace QUALERIO.Function
{
    /// <summary>
    /// The states a run leaves in SettingsClass.LastAnalysisState; they are values of
    /// Analyser.AnalyserState, kept as int like the setting.
    /// </summary>
    public static class EProcessingState
    {
        /// <summary>Something was erased since the last analysis.</summary>
        public const int NotAnalyzed = (int)Analyser.AnalyserState.NotCleanedSinceLastAnalyze;

        /// <summary>The analysis was cancelled.</summary>
        public const int OnCancel = (int)Analyser.AnalyserState.UserAbort;

        /// <summary>The analysis broke off with an error.</summary>
        public const int StateBreak = (int)Analyser.AnalyserState.Error;
    }

    /// <summary>Flags for NativeMethods.CheckForUpdates.</summary>
    [System.Flags]
    public enum CheckForUpdatesType
    {
        /// <summary>Asks without showing anything unless a newer version exists.</summary>
        Silent = 0,
        /// <summary>Shows the answer in a window caption only, without a progress window.</summary>
        CaptionWithoutProgressWindow = 8,
        /// <summary>The check at start: silent, and tells the user only about a newer version.</summary>
        DoWork = 64
    }
}
