/*
 * Settings page that loads persisted values into its controls in RefreshControl and writes them
 * back in Save once validation passes. Every change handler goes through SetDirty, and the
 * _isLoading flag keeps the control writes made by RefreshControl from marking the page dirty.
 * ApplyChanges and the OK button both go through Save. OK and Abort then hand navigation to the
 * Controller with the start-menu action, and Abort writes nothing.
 */
using QUALERIO.Function;
using QUALERIO.Function.Helper;
using QUALERIO.Function.Task;
using QUALERIO.NavigationAction;
using QUALERIO.Properties;
using QUALERIO.Services;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace QUALERIO.Controls
{
	/// <summary>
	/// Form - User control for the application's settings GUI.
	/// </summary>
	public partial class Options : SEUserControl
	{
		#region "Public members"

		/// <summary>
		/// Initializes a new instance of the Options class.
		/// </summary>
		public Options()
		{
			InitializeComponent();
			// In the designer the constructor stops here, so no handlers are attached and no
			// settings are read.
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
				return;

			Load += Options_Load;
			// Both handlers are attached through the type names, not through the cmbSelectMethod
			// and analyzeOptions fields.
			SESelectMethod.SelectedMethodChanged += SESelectMethod_SelectedMethodChanged;
			AnalyzeOptions.IsDirtyChanged += AnalyzeOptions_IsDirtyChanged;
			// When Helper.AmIBlueCon() returns true, the analyze options panel is hidden, and
			// cmdBrowseFolder_Click uses the BrowseForFolder picker instead.
			if(Helper.AmIBlueCon())
				analyzeOptions.Visible = false;
			if (!SettingsClass.EnableDeleteLists)
				chkLoadLastDeleteListAtStart.Visible = false;
		}

		private void Options_Load(object sender, EventArgs e)
		{
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
				return;
			chkAutomaticCloseToolTip.SetToolTip(pctInfoBoxAutoClose, QUALERIO.Strings.DisabledBecauseAutoSaveReportsDisabled);
			pctInfoBoxAutoClose.Image = AdditionalResources.GetBitmap(Properties.ImageResourceNames.Info_16);
			chkFreeSpaceEraseClusterTipsToolTip.SetToolTip(pctBoxClusterTipIgnoreOnClean, QUALERIO.Strings.WillBeIgnoredOnClean);
			pctBoxClusterTipIgnoreOnClean.Image = AdditionalResources.GetBitmap(Properties.ImageResourceNames.Info_16);
		}

		/// <summary>
		/// Refresh the GUI.
		/// </summary>
		public override void RefreshControl()
		{
			// Set before any Checked or Text assignment, because each one raises a change event
			// that would otherwise call SetDirty. It is cleared only after IsDirty is reset.
			_isLoading = true;
			errorProvider1.SetError(txtFolderPath, string.Empty);
			chkAutoSaveReports.Checked = SettingsClassGUI.AutomaticSaveReports;
			cmbSelectMethod.SetMethod(SettingsClass.StdMethod);

			chkAnonymizeReports.Checked = SettingsClass.AnonymizeReports;
			chkAutomaticClose.Checked = SettingsClassGUI.AutomaticClose;

			chkFreeSpaceEraseClusterTips.Checked = SettingsClass.EraseClusterTips;
			chkFreeSpaceFreeSpace.Checked = SettingsClass.EraseFreeSpace;
			chkFreeSpaceMFTRecords.Checked = SettingsClass.EraseMFTRecords;

			chkShowLocationAndSignatureOnReport.Checked = SettingsClass.ShowLocationAndSignatureOnReports;

			chkMinimizedToTray.Checked = SettingsClassGUI.MinimizedToTray;

			txtFolderPath.Text = SettingsClass.ReportsFolder;
			chkLoadLastDeleteListAtStart.Checked = SettingsClassGUI.LoadLastDeleteListAtStart;

			chkAutoCheckForUpdates.Checked = SettingsClass.StartLiveUpdateOnStart;

			analyzeOptions.RefreshControl();

			// Runs after the checkboxes hold their loaded values, so the gray state and info icons
			// match them. If auto-save is off, this also unchecks automatic close.
			SetVisibleControls();
			base.RefreshControl();
			IsDirty = false;
			_isLoading = false;
		}

		/// <summary>
		/// Validate and save the user control's data.
		/// </summary>
		/// <returns>True if the user control's data is valid and was saved; otherwise, False.</returns>
		public override bool ApplyChanges()
		{
			Cursor.Current = Cursors.WaitCursor;
			// Save validates before writing, so on failure nothing is stored and the method
			// returns false.
			if (Save())
			{
				IsDirty = false;
				Cursor.Current = Cursors.Default;
				return true;
			}
			return false;
		}
		#endregion

		#region "Private members"
		private bool _isLoading;

		private void cmdAbort_Click(object sender, System.EventArgs e)
		{
			Controller.ActionOnChanged(ShowStartMenu.Instance);
		}

		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			if (!Save())
				return;

			IsDirty = false;
			Controller.ActionOnChanged(ShowStartMenu.Instance);
		}

		/// <summary>
		/// Nothing is written unless both this page and analyzeOptions validate. Each of the three
		/// free-space flags goes both to SettingsClass and to FreeSpaceWipingTask.Parameter.
		/// </summary>
		private bool Save()
		{
			if (!ValidateControl())
				return false;
			if (!analyzeOptions.ValidateControl())
				return false;

			SettingsClassGUI.AutomaticSaveReports = chkAutoSaveReports.Checked;
			SettingsClass.StdMethod = cmbSelectMethod.SelectedMethod;
			SettingsClass.AnonymizeReports = chkAnonymizeReports.Checked;
			SettingsClassGUI.AutomaticClose = chkAutomaticClose.Checked;

			SettingsClass.EraseClusterTips = chkFreeSpaceEraseClusterTips.Checked;
			FreeSpaceWipingTask.Parameter.EraseClusterTips = chkFreeSpaceEraseClusterTips.Checked;
			SettingsClass.EraseFreeSpace = chkFreeSpaceFreeSpace.Checked;
			FreeSpaceWipingTask.Parameter.EraseFreeSpace = chkFreeSpaceFreeSpace.Checked;
			SettingsClass.EraseMFTRecords = chkFreeSpaceMFTRecords.Checked;
			FreeSpaceWipingTask.Parameter.EraseMFTRecords = chkFreeSpaceMFTRecords.Checked;

			SettingsClass.ShowLocationAndSignatureOnReports = chkShowLocationAndSignatureOnReport.Checked;


			SettingsClass.ReportsFolder = txtFolderPath.Text;

			SettingsClassGUI.MinimizedToTray = chkMinimizedToTray.Checked;
			SettingsClassGUI.LoadLastDeleteListAtStart = chkLoadLastDeleteListAtStart.Checked;

			SettingsClass.StartLiveUpdateOnStart = chkAutoCheckForUpdates.Checked;

			analyzeOptions.Save();

			IsDirty = false;


			return true;
		}


		private bool ValidateControl()
		{
			errorProvider1.Clear();
			errorProvider1.SetError(txtFolderPath, string.Empty);

			// Directory.Exists returns false for empty text, so an empty path is rejected just
			// like a folder that does not exist.
			if (!Directory.Exists(txtFolderPath.Text))
			{
				errorProvider1.SetError(txtFolderPath, QUALERIO.Strings.PleaseEnterAValidFolder);
				return false;
			}
			// At least one of the three free-space options must stay checked. The error icon is
			// shown on all three.
			if (!chkFreeSpaceEraseClusterTips.Checked && !chkFreeSpaceFreeSpace.Checked && !chkFreeSpaceMFTRecords.Checked)
			{
				errorProvider1.SetError(chkFreeSpaceEraseClusterTips, QUALERIO.Strings.PleaseChooseOneOption);
				errorProvider1.SetError(chkFreeSpaceMFTRecords, QUALERIO.Strings.PleaseChooseOneOption);
				errorProvider1.SetError(chkFreeSpaceFreeSpace, QUALERIO.Strings.PleaseChooseOneOption);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Example: when auto-save is unchecked, automatic close turns gray, its info icon appears,
		/// and it is forced off. Because the user's own click on it also runs this method through
		/// chk_CheckedChanged, it cannot stay checked until auto-save is on.
		/// </summary>
		private void SetVisibleControls()
		{
			if (chkAutoSaveReports.Checked)
			{
				chkAutomaticClose.ForeColor = System.Drawing.SystemColors.ControlText;
				pctInfoBoxAutoClose.Visible = false;
			}
			else
			{
				chkAutomaticClose.ForeColor = System.Drawing.Color.Gray;
				pctInfoBoxAutoClose.Visible = true;
			}
			// The cluster-tip info icon is shown only while that option is checked.
			pctBoxClusterTipIgnoreOnClean.Visible = chkFreeSpaceEraseClusterTips.Checked;
			if (!chkAutoSaveReports.Checked)
			{
				chkAutomaticClose.Checked = false;
			}
		}

		private void cmdBrowseFolder_Click(object sender, System.EventArgs e)
		{
			// If the user cancels either picker or gets an empty path, the text stays unchanged.
			// Otherwise the new text raises TextChanged, which marks the page dirty.
			if (Helper.AmIBlueCon())
			{
				var dlg = new BrowseForFolder();
				var path = dlg.SelectFolder("", null, IntPtr.Zero);
				if (string.IsNullOrEmpty(path))
					return;
				txtFolderPath.Text = path;
			}
			else
			{
				using (var dlg = new FolderBrowserDialog() { ShowNewFolderButton = false })
				{
					DialogResult ret = dlg.ShowDialog();
					if (ret != DialogResult.OK)
						return;
					txtFolderPath.Text = dlg.SelectedPath;
				}
			}
		}

		private void SetDirty()
		{
			// Ignored during RefreshControl, so loading values never counts as a user edit.
			if (!_isLoading)
				IsDirty = true;
		}

		private void SESelectMethod_SelectedMethodChanged(object sender, EventArgs e)
		{
			SetDirty();
		}

		private void chk_CheckedChanged(object sender, EventArgs e)
		{
			SetVisibleControls();
			SetDirty();
		}

		private void txtFolderPath_TextChanged(object sender, EventArgs e)
		{
			SetDirty();
		}

		private void AnalyzeOptions_IsDirtyChanged(object sender, EventArgs e)
		{
			SetDirty();
		}

		private void chkAutoCheckForUpdates_CheckedChanged(object sender, EventArgs e)
		{
			SetDirty();
		}

		#endregion
	}
}
