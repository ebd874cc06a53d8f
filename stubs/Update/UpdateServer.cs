// Stand-in for the vendor's update server, which can't be had here. It answers with the newest
// version written in a file (one line, e.g. 5.1.0.0) that the setting UpdateServerFile names;
// when that file can't be read, or holds no version, the server counts as unreachable.
namespace Stubs.Update
{
    using System;
    using System.IO;

    internal static class UpdateServer
    {
        /// <summary>The newest version the server offers; null when it can't be reached.</summary>
        internal static Version NewestVersion(string serverFile)
        {
            try
            {
                return Version.Parse(File.ReadAllText(serverFile).Trim());
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
