/*
 * Lets the user pick drives and partitions to erase and syncs that choice into the DiskErase
 * singleton and the shared task list. RefreshControl fills the drive list and restores a stored
 * selection while _isLoading keeps selection events from marking the control dirty. Each selection
 * change marks it dirty and re-enables or disables the execute buttons. ApplyChanges copies the
 * selection into DiskErase and adds or removes DiskEraseTask; the add, execute and refresh
 * handlers build on it.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Forms;
using QUALERIO.Function;
using QUALERIO.Function.Task;
using QUALERIO.Function.Xml;
using QUALERIO.NavigationAction;
using DiskEraseTask = QUALERIO.Function.Task.DiskEraseTask;

namespace QUALERIO.Controls
{
    public partial class DiskEraseControl : SEUserControl
    {
        /// <summary>
        /// True only inside RefreshControl, so selection events raised while the list is
        /// repopulated do not set IsDirty.
        /// </summary>
        private bool _isLoading;

        public DiskEraseControl()
        {
            InitializeComponent();
            
            seHeaderAndDescriptionUserControl1.NameText = DiskErase.Instance.Name;

            // With a limit of 1 the plain task description shows; with a limit of, say, 4 the
            // parallel-actions text is shown with 4 filled in.
            if (Constants.GetMaxActionPossibleOneTime() == 1)
                seHeaderAndDescriptionUserControl1.DescriptionText = DiskErase.Instance.Description;
            else
                seHeaderAndDescriptionUserControl1.DescriptionText =
                    string.Format(Strings.TheCurrentHardwareAllowXActionsParallel,
                                  Constants.GetMaxActionPossibleOneTime());

            drivesUserControl1.SelectionChanged += DrivesUserControl1SelectionChanged;
            
            // Only one execute button stays visible; the split button carries the menu item that
            // adds the task without running it.
            if (SettingsClass.EnableDeleteLists) btnExecute.Hide();
            else splitBtnExecute.Hide();
        }

        public override string StatusString
        {
            get
            {
                // Checks run in order: a disabled engine wins even if the task is marked. Each
                // branch also sets the bold flag as a side effect.
                if (DiskErase.Instance.EngineTask.Enabled == false)
                {
                    _statusStringIsBold = true;
                    return DiskErase.Instance.EngineTask.ReasonForNotAvailible;
                }
                else if (TasksToExecute.MarkedForExecution.Contains(QUALERIO.Function.Task.DiskEraseTask.Instance) == false)
                {
                    _statusStringIsBold = false;
                    return string.Empty;
                }
                else
                {
                    _statusStringIsBold = true;
                    // A count of 1 gives "1" plus the singular text; 0 or 3 give the plural text.
                    return DiskErase.Instance.UserSelectedItemCount == 1
                               ? string.Format(CultureInfo.CurrentCulture, "{0} {1}",
                                               DiskErase.Instance.UserSelectedItemCount,
                                               Strings.ObjectSelected)
                               : string.Format(CultureInfo.CurrentCulture, "{0} {1}",
                                               DiskErase.Instance.UserSelectedItemCount,
                                               Strings.ObjectsSelected);
                }
            }
        }

        public override bool ApplyChanges()
        {
            Cursor.Current = Cursors.WaitCursor;

            // Cleared first so the control's selection replaces, rather than adds to, what
            // DiskErase held.
            DiskErase.Instance.ClearUserSelectedItems();

            foreach (XmlFileSystemObject fileSystemObject in drivesUserControl1.UserSelectedFileSystemObjects)
            {
                DiskErase.Instance.AddUserSelectedFileSystemObject(fileSystemObject);
            }

            if (DiskErase.Instance.UserSelectedItemCount > 0)
            {
                // If the task list refuses the task, the copied selection is dropped and false is
                // returned with IsDirty unchanged, so callers can skip navigation.
                if (TasksToExecute.Add(QUALERIO.Function.Task.DiskEraseTask.Instance) == false)
                {
                    DiskErase.Instance.ClearUserSelectedItems();
                    Cursor.Current = Cursors.Default;
                    return false;
                }
            }
            else if (DiskErase.Instance.UserSelectedFileSystemObjects.Count == 0)
            {
                // Reached when nothing is selected: the erase task is taken off the list.
                TasksToExecute.Remove(QUALERIO.Function.Task.DiskEraseTask.Instance);
            }

            IsDirty = false;
            Cursor.Current = Cursors.Default;
            return true;
        }

       

        public override void RefreshControl()
        {
            _isLoading = true;
            
            
            // The policy flags are passed negated; cmdRefresh_Click makes the same call with true
            // as the first argument.
            drivesUserControl1.RefreshMe(false, !SettingsClass.Policy_AllowDriveErase, !SettingsClass.Policy_AllowVolumeErase );

            // A stored selection is restored only when the erase task is already marked.
            if (TasksToExecute.MarkedForExecution.Contains(DiskEraseTask.Instance))
            {
                drivesUserControl1.SelectDrivesAndPartitions(DiskErase.Instance.UserSelectedFileSystemObjects);
            }


            EnableExecuteNowButton();
            _isLoading = false;

        }

        private void SetDirty()
        {
            if (_isLoading == false)
            {
                IsDirty = true;
            }
        }

        void DrivesUserControl1SelectionChanged(object sender, EventArgs e)
        {
            SetDirty();
            EnableExecuteNowButton();
        }

        private void EnableExecuteNowButton()
        {
            // Both buttons follow the same rule, so whichever one is visible is enabled only with
            // at least one selected object.
            splitBtnExecute.Enabled = drivesUserControl1.UserSelectedFileSystemObjects.Count > 0;
            btnExecute.Enabled = drivesUserControl1.UserSelectedFileSystemObjects.Count > 0;
        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ApplyChanges();
            // The result of ApplyChanges is not checked; this returns to the start menu rather
            // than starting execution.
            Controller.ActionOnChanged(ShowStartMenu.Instance);
        }

        private void btnExecute_Click(object sender, EventArgs e)
        { 
            // Execution is only reached when ApplyChanges succeeds; the reload runs either way.
            if (ApplyChanges()) Controller.ActionOnChanged(ExecuteTasks.Instance);
            SEMethodChooser.SEMethodChooser_Reload();
        }

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            // The selection is copied before RefreshMe so the same objects can be reselected
            // afterwards.
            Collection<XmlFileSystemObject> userSelectedFileSystemObjects = new Collection<XmlFileSystemObject>();
            foreach (XmlFileSystemObject fileSystemObject in drivesUserControl1.UserSelectedFileSystemObjects)
            {
                userSelectedFileSystemObjects.Add(fileSystemObject);
            }
            drivesUserControl1.RefreshMe(true, !SettingsClass.Policy_AllowDriveErase, !SettingsClass.Policy_AllowVolumeErase );
            drivesUserControl1.SelectDrivesAndPartitions(userSelectedFileSystemObjects);
            
            EnableExecuteNowButton();
            Cursor = Cursors.Default;

        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            // Leaves without ApplyChanges, so unapplied selection changes are not stored in
            // DiskErase.
            Controller.ActionOnChanged(ShowStartMenu.Instance);
        }
    }
}
