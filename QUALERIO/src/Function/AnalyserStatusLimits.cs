/*
 * Deserializes the four warning-level thresholds from an XML file in the program folder, and
 * returns null for the I/O, access and XML errors it catches.
 */
namespace QUALERIO.Function
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// The ages, in whole days, past which the last analysis reaches each warning level; read from
    /// AnalyserStatusLimits.xml beside the program.
    /// </summary>
    public class AnalyserStatusLimits
    {
        /// <summary>
        /// The parameterless Load combines this name with Constants.ProgramFolder.
        /// </summary>
        internal const string FileName = "AnalyserStatusLimits.xml";

        public class Limit
        {
            /// <summary>
            /// Each level is written as an attribute, as in &lt;WarningLevelOne
            /// TimeThreshold="7"/&gt;; if the attribute is missing, the value stays 0.
            /// </summary>
            [XmlAttribute]
            public int TimeThreshold { get; set; }
        }

        public Limit WarningLevelZero { get; set; }
        public Limit WarningLevelOne { get; set; }
        public Limit WarningLevelTwo { get; set; }
        public Limit WarningLevelThree { get; set; }

        /// <summary>Null when the file is missing, broken or lacks a level.</summary>
        internal static AnalyserStatusLimits Load()
        {
            return Load(Path.Combine(Constants.ProgramFolder, FileName));
        }

        internal static AnalyserStatusLimits Load(string file)
        {
            try
            {
                AnalyserStatusLimits limits;
                using (XmlReader reader = XmlReader.Create(file))
                    limits = (AnalyserStatusLimits)new XmlSerializer(typeof(AnalyserStatusLimits)).Deserialize(reader);
                // XmlSerializer leaves the property of an absent element null, so a partial file
                // becomes a null result rather than a half-filled object.
                if (limits.WarningLevelZero == null || limits.WarningLevelOne == null || limits.WarningLevelTwo == null || limits.WarningLevelThree == null)
                    return null;
                return limits;
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is XmlException || ex is UnauthorizedAccessException)
            {
                // XmlSerializer throws InvalidOperationException for malformed content; the error
                // is logged and swallowed.
                LogClass.LogException(ex);
                return null;
            }
        }
    }
}
