using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QUALERIO.Function;
using QUALERIO.Function.Helper;
using QUALERIO.Function.Xml;
using QUALERIO.NavigationAction;
using QUALERIO.Properties;
using QUALERIO.Services;

namespace QUALERIO.Controls
{
    using System.Globalization;

    /// <summary>
    /// Delete files and folders action user UserControl.
    /// </summary>
    public partial class DeleteFilesFoldersControl : SEUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteFilesFoldersControl"/> class.
        /// </summary>
        public DeleteFilesFoldersControl()
        {
            this.InitializeComponent();
            this.ActionDescription.NameText = DeleteFilesFolders.Instance.Name;
            this.ActionDescription.DescriptionText = DeleteFilesFolders.Instance.Description;

            // Only one of the two execute buttons stays visible. The split button adds a drop-down
            // that queues the task instead of running it at once, and it is offered only when
            // delete lists are enabled.
            if (SettingsClass.EnableDeleteLists)
            {
                this.btnExecute.Hide();
            }
            else
            {
                this.splitBtnExecute.Hide();
            }
        }

        /// <summary>
        /// Gets the StatusString.
        /// </summary>
        public override string StatusString
        {
            get
            {
                // The status text depends on whether the engine task is marked for execution, not
                // on the grid contents. Rows that have not been applied yet do not show here.
                if (!TasksToExecute.MarkedForExecution.Contains(DeleteFilesFolders.Instance.EngineTask))
                {
                    this._statusStringIsBold = false;
                    return string.Empty;
                }
                else
                {
                    this._statusStringIsBold = true;
                    // The singular label is used only for exactly one item. Zero items cannot
                    // reach this branch through ApplyChanges, because an empty selection removes
                    // the task.
                    int itemCount = DeleteFilesFolders.Instance.UserSelectedItemCount;

                    return itemCount == 1 ? string.Format(CultureInfo.CurrentCulture, "{0} {1}", itemCount, Strings.ObjectSelected) : string.Format(CultureInfo.CurrentCulture, "{0} {1}", itemCount, Strings.ObjectsSelected);
                }
            }
        }

        /// <summary>
        /// Applied changes.
        /// </summary>
        /// <returns>Returns as bool.</returns>
        public override bool ApplyChanges()
        {
            Cursor.Current = Cursors.WaitCursor;
            // The grid is the single source of truth. The stored selection is rebuilt from scratch
            // each time, so rows removed from the grid also disappear from the selection.
            DeleteFilesFolders.Instance.ClearUserSelectedItems();

            foreach (FileSystemObjectDataGridViewRow fileSystemObjectDatagrid in this.gridFiles.Rows)
            {
                // Path.Combine returns its second argument when that argument is rooted. Directory
                // rows hold the full path as their name, so they come back unchanged, for example
                // ("C:\Data", "C:\Data\Old") gives "C:\Data\Old". File rows hold only the file
                // name, so ("C:\Data", "a.txt") gives "C:\Data\a.txt".
                XmlFileSystemObject fileSystemObject = new XmlFileSystemObject
                {
                    ObjectType = fileSystemObjectDatagrid.ObjectType,
                    ObjectPath = Path.Combine(fileSystemObjectDatagrid.FileSystemObjectPath, fileSystemObjectDatagrid.FileSystemObjectName),
                    Size = fileSystemObjectDatagrid.FileSystemObjectSize
                };

                DeleteFilesFolders.Instance.AddUserSelectedFileSystemObject(fileSystemObject);
            }

            if (DeleteFilesFolders.Instance.UserSelectedItemCount > 0)
            {
                // If the task list refuses the task, the selection just built is discarded. This
                // keeps the stored selection from describing a task that was never queued. The
                // false result leaves IsDirty set.
                if (!TasksToExecute.Add(DeleteFilesFolders.Instance.EngineTask))
                {
                    DeleteFilesFolders.Instance.ClearUserSelectedItems();
                    Cursor.Current = Cursors.Default;
                    return false;
                }
            }
            else if (DeleteFilesFolders.Instance.UserSelectedFileSystemObjects.Count == 0)
            {
                // An empty grid unqueues the task, so applying an emptied list cancels the pending
                // deletion.
                TasksToExecute.Remove(DeleteFilesFolders.Instance.EngineTask);
            }

            // IsDirty is cleared only after the selection has been stored and queuing has
            // succeeded or been skipped.
            this.IsDirty = false;
            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Refreshes controls.
        /// </summary>
        public override void RefreshControl()
        {
            // Buttons are updated before the rows are rebuilt. After that, RowsAdded and
            // RowsRemoved keep them in step.
            this.EnableButtons();
            // The grid is cleared first, so refreshing never duplicates rows that are already
            // shown.
            this.gridFiles.Rows.Clear();

            foreach (XmlFileSystemObject temporaryFileSystemObject in DeleteFilesFolders.Instance.UserSelectedFileSystemObjects)
            {
                this.AddObjectToGrid(temporaryFileSystemObject);
            }
        }

        /// <summary>
        /// Adds file system object to the grid.
        /// </summary>
        /// <param name="fileSystemObject">File system object to add.</param>
        private void AddObjectToGrid(XmlFileSystemObject fileSystemObject)
        {
            // Directory rows keep the full path in the name column and the parent folder in the
            // location column. A directory without a parent gets an empty location.
            if (fileSystemObject.ObjectType == XmlFileSystemObjectType.Directory)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(fileSystemObject.ObjectPath);
                string directoryPath = string.Empty;

                if (directoryInfo.Parent != null)
                {
                    directoryPath = directoryInfo.Parent.FullName;
                }

                this.gridFiles.Rows.Add(new FileSystemObjectDataGridViewRow(AdditionalResources.GetBitmap(ImageResourceNames.FolderClosed_16), fileSystemObject.ObjectPath, fileSystemObject.Size, Strings.Folder, directoryPath, fileSystemObject.ObjectType));
            }

            // File rows split the stored path into the name and the containing directory.
            // ApplyChanges later joins them back together.
            if (fileSystemObject.ObjectType == XmlFileSystemObjectType.File)
            {
                this.gridFiles.Rows.Add(new FileSystemObjectDataGridViewRow(AdditionalResources.GetBitmap(ImageResourceNames.File_16), Path.GetFileName(fileSystemObject.ObjectPath), fileSystemObject.Size, Strings.File, Path.GetDirectoryName(fileSystemObject.ObjectPath), fileSystemObject.ObjectType));
            }
        }

        /// <summary>
        /// Add directory to the gird.
        /// </summary>
        /// <param name="path">Directory to add as string.</param>
        private void AddDirectoryToGrid(string path)
        {
            // Paths that no longer exist are ignored silently, without a message.
            if (!Directory.Exists(path))
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            string parentName;

            // A directory with no parent, such as a drive root, is never added and no message is
            // shown.
            if (directoryInfo.Parent != null)
            {
                parentName = directoryInfo.Parent.FullName ?? string.Empty;
            }
            else
            {
                Cursor.Current = Cursors.Default;
                return;
            }

            // This passes the full path as the name, which matches the name convention used for
            // directory rows.
            if (this.CheckForDuplicateGridRow(directoryInfo.FullName, parentName))
            {
                Cursor.Current = Cursors.Default;
                return;
            }

            XmlFileSystemObject tempFileSystemObject = new XmlFileSystemObject
            {
                ObjectType = XmlFileSystemObjectType.Directory,
                ObjectPath = path
            };

            // Directories the safety check rejects are refused with the check's message, and
            // nothing from them is added.
            if (!tempFileSystemObject.CanBeSafelyDeleted().CheckResult)
            {
                MessageBox.Show(tempFileSystemObject.CanBeSafelyDeleted().Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A directory is not added as a single row. It is expanded into the objects the helper
            // returns, and each of those becomes its own row.
            XmlFileSystemObject[] directoryFileSystemObjects = DirectoryHelper.ResolveDirectoryToXmlFileSystemObjects(directoryInfo);

            foreach (XmlFileSystemObject fileSystemObject in directoryFileSystemObjects)
            {
                this.AddObjectToGrid(fileSystemObject);
            }

            this.IsDirty = true;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Add file to the grid.
        /// </summary>
        /// <param name="fileName">File to add as string.</param>
        private void AddFileToGrid(string fileName)
        {
            // A missing file is skipped silently. This matches how missing directories are
            // handled.
            if (!File.Exists(fileName))
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            FileInfo fileInfo = new FileInfo(fileName);

            // Duplicates are matched on both name and location. The same file name in a different
            // folder is still accepted.
            if (this.CheckForDuplicateGridRow(fileInfo.Name, fileInfo.DirectoryName))
            {
                Cursor.Current = Cursors.Default;
                return;
            }

            XmlFileSystemObject tempFileSystemObject = new XmlFileSystemObject
            {
                ObjectType = XmlFileSystemObjectType.File,
                ObjectPath = fileInfo.FullName
            };

            // The safety check runs before the row is added, so a refused file never reaches the
            // grid or the stored selection.
            if (!tempFileSystemObject.CanBeSafelyDeleted().CheckResult)
            {
                MessageBox.Show(tempFileSystemObject.CanBeSafelyDeleted().Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The size is read from disk when the file is added. A file that grows afterwards
            // keeps the size it had at that moment.
            this.gridFiles.Rows.Add(new FileSystemObjectDataGridViewRow(AdditionalResources.GetBitmap(ImageResourceNames.File_16), fileInfo.Name, fileInfo.Length, Services.NativeMethods.GetFileTypeName(fileInfo.FullName), fileInfo.DirectoryName, XmlFileSystemObjectType.File));
            this.IsDirty = true;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Checks if grid row already exists.
        /// </summary>
        /// <param name="objectName">File system object name.</param>
        /// <param name="objectPath">File system object path.</param>
        /// <returns>Returns true or false.</returns>
        private bool CheckForDuplicateGridRow(string objectName, string objectPath)
        {
            // This is a linear scan over all rows, so each addition costs time in proportion to
            // the grid size.
            foreach (FileSystemObjectDataGridViewRow fileSystemObjectDatagrid in this.gridFiles.Rows)
            {
                if (fileSystemObjectDatagrid.FileSystemObjectName == objectName && fileSystemObjectDatagrid.FileSystemObjectPath == objectPath)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Enables or disables delete button based on number of grid rows.
        /// </summary>
        private void EnableButtons()
        {
            // The execute and clear buttons need at least one row. The remove button follows the
            // current selection.
            this.btnExecute.Enabled = this.gridFiles.Rows.Count > 0;
            this.splitBtnExecute.Enabled = this.gridFiles.Rows.Count > 0;
            this.cmdDeleteFile.Enabled = this.gridFiles.SelectedRows.Count > 0;
            this.cmdClearlist.Enabled = this.gridFiles.Rows.Count > 0;
        }

        /// <summary>
        /// Occurs when click in SplitButtonDropDown.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The start menu is shown only after the task has been queued. If queuing fails, the
            // user stays on this panel.
            if (this.ApplyChanges())
            {
                Controller.ActionOnChanged(ShowStartMenu.Instance);
            }
        }

        /// <summary>
        /// Occurs when clicks on Add file(s) button.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void cmdAddFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Multiselect = true;
                // The help button appears on the dialog only under the same condition that selects
                // the alternative folder browser below.
                openFileDialog.ShowHelp = Helper.AmIBlueCon();

                DialogResult dialogResult = openFileDialog.ShowDialog();

                if (dialogResult != DialogResult.OK)
                {
                    return;
                }

                // With multiselect on, every chosen file is checked separately. One refused file
                // does not stop the others from being added.
                foreach (string fileName in openFileDialog.FileNames)
                {
                    this.AddFileToGrid(fileName);
                }
            }
        }

        /// <summary>
        /// Occurs when clicks on Add directory(ies) button.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void cmdAddFolder_Click(object sender, EventArgs e)
        {
            // Under this condition a separate folder browser is used. An empty or null result is
            // treated as a cancel.
            if (Helper.AmIBlueCon())
            {
                BrowseForFolder folderSelect = new BrowseForFolder();
                string path = folderSelect.SelectFolder(string.Empty, null, IntPtr.Zero);

                if (string.IsNullOrEmpty(path))
                {
                    return;
                }
                    
                this.AddDirectoryToGrid(path);
                return;
            }

            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // The new-folder button is hidden because the dialog is used only to pick existing
                // folders for deletion.
                dialog.ShowNewFolderButton = false;

                DialogResult dialogResult = dialog.ShowDialog();

                if (dialogResult != DialogResult.OK)
                {
                    return;
                }

                this.AddDirectoryToGrid(dialog.SelectedPath);
            }
        }

        /// <summary>
        /// Occurs when clicks clear list button.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void cmdClearlist_Click(object sender, EventArgs e)
        {
            // The control is marked dirty only when rows actually existed, so clearing an empty
            // list does not ask for an apply.
            if (this.gridFiles.Rows.Count > 0)
            {
                this.IsDirty = true;
            }
            
            this.gridFiles.Rows.Clear();
        }

        /// <summary>
        /// Occurs when clicks on execute button.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void btnExecute_Click(object sender, EventArgs e)
        {
            // Changes are applied before the switch to task execution, so the run uses the current
            // grid. If queuing fails, the user stays on this panel.
            if (this.ApplyChanges())
            {
                Controller.ActionOnChanged(ExecuteTasks.Instance);
            }
        }

        /// <summary>
        /// Occurs when the control loads.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void DeleteFilesFoldersActionUserControl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Occurs when drop a file or directory in the grid.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void gridFiles_DragDrop(object sender, DragEventArgs e)
        {
            // With FileDrop data the value is a string array of paths. DragEnter accepts only that
            // format.
            string[] pathItems = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            for (int i = 0; i < pathItems.Length; i++)
            {
                // Each dropped path is sent to the file or directory handler by what exists on
                // disk now. Paths that are neither are skipped.
                if (File.Exists(pathItems[i]))
                {
                    this.AddFileToGrid(pathItems[i]);
                }
                else if (Directory.Exists(pathItems[i]))
                {
                    this.AddDirectoryToGrid(pathItems[i]);
                }
            }
        }

        /// <summary>
        /// Occurs when drag enter in the grid.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void gridFiles_DragEnter(object sender, DragEventArgs e)
        {
            // Any data without a file-drop format is refused at entry, so DragDrop never sees it.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.All : DragDropEffects.None;
        }

        /// <summary>
        /// Occurs when row is added in the grid.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void gridFiles_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            this.EnableButtons();
        }

        /// <summary>
        /// Occurs when clicks on delete button.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void cmdDeleteFile_Click(object sender, EventArgs e)
        {
            // Only the first selected row is removed, even when several rows are selected.
            if (this.gridFiles.SelectedRows.Count <= 0)
            {
               return;
            }

            this.IsDirty = true;
            this.gridFiles.Rows.Remove(this.gridFiles.SelectedRows[0]);
        }

        /// <summary>
        /// Occurs when a row is removed from the grid.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void gridFiles_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            this.EnableButtons();
        }

        /// <summary>
        /// Occurs when selection changed in the grid.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void gridFiles_SelectionChanged(object sender, EventArgs e)
        {
            // Only the remove button follows the selection here. The execute buttons change only
            // when rows are added or removed.
            this.cmdDeleteFile.Enabled = this.gridFiles.SelectedRows.Count > 0;
        }

        /// <summary>
        /// Occurs when the abort button is clicked.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void btnAbort_Click(object sender, EventArgs e)
        {
            // Leaving this way does not apply changes, so the stored selection stays as it was.
            Controller.ActionOnChanged(ShowStartMenu.Instance);
        }

        /// <summary>
        /// Data grid view row.
        /// </summary>
        private class FileSystemObjectDataGridViewRow : DataGridViewRow
        {
            /// <summary>
            /// File type.
            /// </summary>
            private readonly string _fileType;

            /// <summary>
            /// Initializes a new instance of the <see cref="FileSystemObjectDataGridViewRow"/> class.
            /// </summary>
            /// <param name="icon">Icon.</param>
            /// <param name="filename">File name.</param>
            /// <param name="filesize">File size.</param>
            /// <param name="filetype">File type.</param>
            /// <param name="path">Path.</param>
            /// <param name="objectType">File system object type.</param>
            public FileSystemObjectDataGridViewRow(Image icon, string filename, long filesize, string filetype, string path, XmlFileSystemObjectType objectType)
            {
                // The row keeps its own copies of name, size, type and location. ApplyChanges
                // reads these values rather than the cell text.
                this.FileSystemObjectName = filename;
                this.FileSystemObjectSize = filesize;
                this._fileType = filetype;
                this.FileSystemObjectPath = path;
                this.ObjectType = objectType;

                // The image cell must be added first, so that the cells line up with the
                // designer's column order: icon, name, size, type, path.
                DataGridViewImageCell imageCell = new DataGridViewImageCell
                {
                    Value = icon,
                    ToolTipText = filetype
                };
                this.Cells.Add(imageCell);
                this.AddColumns();
            }

            /// <summary>
            /// Gets FileSystemObjectName.
            /// </summary>
            public string FileSystemObjectName { get; private set; }

            /// <summary>
            /// Gets FileSystemObjectPath.
            /// </summary>
            public string FileSystemObjectPath { get; private set; }

            /// <summary>
            /// Gets FileSystemObjectSize.
            /// </summary>
            public long FileSystemObjectSize { get; private set; }

            /// <summary>
            /// Gets FileSystemObjectType.
            /// </summary>
            public XmlFileSystemObjectType ObjectType { get; private set; }
            
            /// <summary>
            /// Add grid columns.
            /// </summary>
            private void AddColumns()
            {
                DataGridViewCell nameCell = new DataGridViewTextBoxCell
                {
                    Value = this.FileSystemObjectName,
                    ToolTipText = this.FileSystemObjectName
                };
                this.Cells.Add(nameCell);

                // The size cell shows a readable form of the size, while the exact byte count
                // stays in FileSystemObjectSize.
                DataGridViewCell sizeCell = new DataGridViewTextBoxCell
                {
                    Value = Helper.GetReadableFileSize(this.FileSystemObjectSize),
                    ToolTipText = Helper.GetReadableFileSize(this.FileSystemObjectSize)
                };
                this.Cells.Add(sizeCell);

                DataGridViewCell typeCell = new DataGridViewTextBoxCell
                {
                    Value = this._fileType,
                    ToolTipText = this._fileType
                };
                this.Cells.Add(typeCell);

                DataGridViewCell pathCell = new DataGridViewTextBoxCell
                {
                    Value = this.FileSystemObjectPath,
                    ToolTipText = this.FileSystemObjectPath
                };
                this.Cells.Add(pathCell);
            }
        }
    }
}
