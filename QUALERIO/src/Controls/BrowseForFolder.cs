namespace QUALERIO.Controls
{
    using System;
    using System.Windows.Forms;

    /// <summary>The folder picker used in the Windows preinstallation environment.</summary>
    public class BrowseForFolder
    {
        /// <summary>The chosen folder below rootFolder (any when null); empty when cancelled.</summary>
        public string SelectFolder(string description, string rootFolder, IntPtr ownerHandle)
        {
            using (var dialog = new FolderBrowserDialog { Description = description, ShowNewFolderButton = false })
            {
                if (!string.IsNullOrEmpty(rootFolder)) dialog.SelectedPath = rootFolder;
                IWin32Window owner = ownerHandle == IntPtr.Zero ? null : new NativeWindowHandle(ownerHandle);
                return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.SelectedPath : string.Empty;
            }
        }

        private class NativeWindowHandle : IWin32Window
        {
            internal NativeWindowHandle(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}
