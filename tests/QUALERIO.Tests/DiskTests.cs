/*
 * Drives the disk pages against disk images described in an XML file: two image files filled with
 * 0x41 act as an internal disk and a USB stick, and the folders c, d and e hold their partitions'
 * files. Describe writes that description, points SettingsClass.DiskImagesDescription at it and
 * refreshes the drive list, so the grid in DrivesUserControl shows these disks; Dispose empties
 * the setting and refreshes again. Tests tick rows in the grid's check column, run the page's
 * execute path with a chosen method, and wait until the engine is finished and the queue is empty.
 * They then compare image bytes, folder contents, log lines or reports. Clicks that raise modal
 * questions are posted with BeginInvoke so GuiHost can answer them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.Function.Task;
using QUALERIO.Function.Xml;
using QUALERIO.NavigationAction;
using Xunit;
using static QUALERIO.Function.NativeMethods;
using EngineController = QUALERIO.Function.Engine.Controller;

namespace QUALERIO.Tests
{
    /// <summary>Stand-in disks: an internal disk with a system and a data partition, and a USB stick.</summary>
    public class DiskTests : IDisposable
    {
        /// <summary>
        /// Image sizes and partition offsets below are whole or half multiples of this.
        /// </summary>
        private const int MiB = 1024 * 1024;
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DiskTests_" + Guid.NewGuid().ToString("N"))).FullName;

        public DiskTests()
        {
            // 4 MiB of 0x41, so any overwritten range shows up as bytes that differ from that
            // value.
            File.WriteAllBytes(Path.Combine(_folder, "internal.img"), Enumerable.Repeat((byte)0x41, 4 * MiB).ToArray());
            // 2 MiB for the stick image, filled the same way.
            File.WriteAllBytes(Path.Combine(_folder, "usb.img"), Enumerable.Repeat((byte)0x41, 2 * MiB).ToArray());
            foreach (string partition in new[] { "c", "d", "e" }) Directory.CreateDirectory(Path.Combine(_folder, partition));
            // 300000 zero bytes in the Data partition's folder: the one file that free-space
            // wiping must keep.
            File.WriteAllBytes(Path.Combine(_folder, "d", "kept.bin"), new byte[300000]);
            // Region 0 is set on both data partitions; the grid test describes the disks again
            // with 7 to join them.
            Describe(0);
        }

        public void Dispose()
        {
            // The description is emptied before the refresh, so the drive list drops the images
            // whose folder is deleted next.
            SettingsClass.DiskImagesDescription = string.Empty;
            EAL.Instance.RefreshDrives();
            Directory.Delete(_folder, true);
        }

        /// <summary>Writes the description; a region number spans Data and Stick.</summary>
        private void Describe(int region, string internalType = "HardDisk")
        {
            string path = Path.Combine(_folder, "Disks.xml");
            // The internal disk has System at 1 MiB and Data at 2 MiB, each 1 MiB long, leaving 1
            // MiB free before and after within its 4 MiB. The stick has 1 MiB at 512 KiB on 2 MiB,
            // leaving 512 KiB on each side. Single quotes become double quotes after the string is
            // joined.
            File.WriteAllText(path, ("<Disks><Disk Image='internal.img' Name='Internal disk' BusType='SATA' DiskType='" + internalType + "'>" +
                "<Partition Offset='1048576' Length='1048576' FileSystem='NTFS' Label='System' Folder='c' System='true' />" +
                "<Partition Offset='2097152' Length='1048576' FileSystem='NTFS' Label='Data' Folder='d' Region='" + region + "' /></Disk>" +
                "<Disk Image='usb.img' Name='USB stick' BusType='USB' DiskType='Removable'>" +
                "<Partition Offset='524288' Length='1048576' FileSystem='FAT32' Label='Stick' Folder='e' Region='" + region + "' /></Disk></Disks>").Replace('\'', '"'));
            SettingsClass.DiskImagesDescription = path;
            // The refresh makes the drive list read the new description.
            EAL.Instance.RefreshDrives();
        }

        private byte[] Image(string name)
        {
            return File.ReadAllBytes(Path.Combine(_folder, name));
        }

        private static C1FlexGrid Grid(DrivesUserControl drives)
        {
            return GuiHost.Field<C1FlexGrid>(drives, "gridDrives");
        }

        /// <summary>Clicks a row's check box, as the user does.</summary>
        private static void Click(DrivesUserControl drives, string name)
        {
            GuiHost.Run(() =>
            {
                C1FlexGrid grid = Grid(drives);
                // Row 0 is the header, so rows 1 to Count-1 are searched for the first whose
                // column 2 equals the name; First throws if no row matches.
                int row = Enumerable.Range(1, grid.Rows.Count - 1).First(r => name.Equals(grid[r, 2]));
                // Invokes the grid's non-public ToggleCheck on column 5, the check column, so the
                // control reacts as it does to a user's click, including any question it asks.
                grid.GetType().GetMethod("ToggleCheck", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { row, 5 });
            });
        }

        private static void ClickLater(DrivesUserControl drives, string name)
        {
            // Posted for rows whose click opens a modal question, so the test thread can answer
            // it.
            GuiHost.Run(() => GuiHost.MainForm.BeginInvoke((MethodInvoker)(() => Click(drives, name))));
        }

        private static string[] Selected(DrivesUserControl drives)
        {
            return GuiHost.Run(() => drives.UserSelectedFileSystemObjects.Select(o => o.ObjectName).ToArray());
        }

        private static void Execute(NavigationBase action, SEUserControl page, ESafeEraseMethode method)
        {
            // Execute replaces the main content panel's page; its first control is then taken as
            // the execute page.
            GuiHost.Run(() => GuiHost.Field<Button>(page, "splitBtnExecute").PerformClick());
            var execute = (ExecuteAction)GuiHost.Run(() => GuiHost.Field<Panel>(GuiHost.MainForm, "PanelMainContent").Controls[0]);
            GuiHost.Run(() => GuiHost.Field<SEMethodChooser>(execute, "methodeChooser").SetMethod(method));
            // Posted because the click can show the free-space warning modally.
            GuiHost.Run(() => GuiHost.MainForm.BeginInvoke((MethodInvoker)(() => GuiHost.Field<Button>(execute, "btnExecute").PerformClick())));
            // From major version 6 on, the free-space wiping warning comes first.
            if (action == FreeSpaceWiping.Instance && Environment.OSVersion.Version.Major >= 6)
                Assert.Contains(QUALERIO.Strings.FreeSpaceWipingWarningVistaCaption, GuiHost.AnswerDialog(DialogResult.OK));
            // The engine reports all tasks done and the queue is empty; 60 is the limit passed to
            // GuiHost.WaitFor.
            GuiHost.WaitFor(() => EngineController.AllTaksFinished && TasksToExecute.Count == 0, 60);
        }

        private static T Page<T>(NavigationBase action) where T : SEUserControl
        {
            // Dropping the cached control makes Navigate build a fresh page, which reads the
            // current disk description.
            action.NavigationControl = null;
            return (T)GuiHost.Navigate(action);
        }

        [Fact]
        public void DiskErase_OverwritesOnlyTheChosenPartition()
        {
            var page = Page<DiskEraseControl>(DiskErase.Instance);
            var drives = GuiHost.Field<DrivesUserControl>(page, "drivesUserControl1");
            string[] rows = GuiHost.Run(() => Enumerable.Range(1, Grid(drives).Rows.Count - 1).Select(r => Grid(drives)[r, 2] + "|" + Grid(drives)[r, 1] + "|" + Grid(drives)[r, 4]).ToArray());
            // Nine rows: each disk, then its gaps and partitions in offset order. For example, the
            // stick has 512 KiB gaps at 0 to 512 KiB and 1536 to 2048 KiB around its 1 MiB
            // partition.
            Assert.Equal(new[] { "Internal disk|HardDisk|4.00 MB", Function.Strings.UnpartitionedArea + "||1.00 MB", "System||1.00 MB", "Data||1.00 MB", Function.Strings.UnpartitionedArea + "||1.00 MB",
                                 "USB stick|Removable|2.00 MB", Function.Strings.UnpartitionedArea + "||512.00 KB", "Stick||1.00 MB", Function.Strings.UnpartitionedArea + "||512.00 KB" }, rows);

            Click(drives, "Data");
            Execute(DiskErase.Instance, page, ESafeEraseMethode.DoDNASOneRound);

            byte[] disk = Image("internal.img");
            // Bytes 2 MiB to 3 MiB are the Data partition; one zero pass leaves them all 0x00.
            Assert.True(disk.Skip(2 * MiB).Take(MiB).All(b => b == 0x00));
            // Every other byte of the internal image, including System and both gaps, keeps 0x41.
            Assert.True(disk.Take(2 * MiB).Concat(disk.Skip(3 * MiB)).All(b => b == 0x41));
            Assert.True(Image("usb.img").All(b => b == 0x41));
        }

        [Fact]
        public void SsdPartitions_CanOnlyBeErasedWithTheWholeDisk()
        {
            // The internal disk is described again with SSD as its type.
            Describe(0, "SSD");
            var page = Page<DiskEraseControl>(DiskErase.Instance);
            var drives = GuiHost.Field<DrivesUserControl>(page, "drivesUserControl1");
            // Only the disk can be ticked; each part of it says why not (the system partition says it is one).
            string ssd = QUALERIO.Strings.SSDPartitionsCannotBeDeletedWarning;
            Assert.Equal(new[] { "Internal disk", ssd, QUALERIO.Strings.SystemRegion, ssd, ssd },
                GuiHost.Run(() => Enumerable.Range(1, 5).Select(r => (string)Grid(drives)[r, Grid(drives).GetCellCheck(r, 5) == CheckEnum.None ? 6 : 2]).ToArray()));
            Click(drives, "Internal disk");
            Assert.Equal(new[] { "Internal disk" }, Selected(drives));
            // Added to the list and run from the start page, the disk gets the method forced for SSDs.
            GuiHost.Run(() => GuiHost.Field<ToolStripMenuItem>(page, "addToolStripMenuItem").PerformClick());
            // The start page's execute button leads to ExecuteTasks, whose method chooser is
            // checked next.
            GuiHost.Run(() => GuiHost.Field<SESplitButton>(ShowStartMenu.Instance.NavigationControl, "btnExecute").PerformClick());
            var chooser = GuiHost.Field<SEMethodChooser>(ExecuteTasks.Instance.NavigationControl, "methodeChooser");
            Assert.Same(ExecuteTasks.Instance, NavigationHistory.CurrentAction);
            // Ulffberg2Round is selected and the method slider is disabled, so the method cannot
            // be changed for this queue.
            Assert.Equal(new[] { "Ulffberg2Round", "False" }, GuiHost.Run(() => new[] { chooser.SelectedMethod.ToString(), GuiHost.Field<TrackBar>(chooser, "barMethods").Enabled.ToString() }));
            GuiHost.Run(() =>
            {
                // The selection and the queue are cleared so the free-space page starts from
                // nothing.
                DiskErase.Instance.ClearUserSelectedItems();
                TasksToExecute.Clear();
            });

            drives = GuiHost.Field<DrivesUserControl>(Page<FreeSpaceWipingControl>(FreeSpaceWiping.Instance), "drivesUserControl1");
            // Free-space wiping still allows a single partition of the SSD to be ticked.
            Click(drives, "Data");
            Assert.Equal(new[] { "Data" }, Selected(drives));
        }

        [Fact]
        public void FreeSpaceWiping_KeepsTheFilesAndLeavesNoWipeFile()
        {
            string kept = Path.Combine(_folder, "d", "kept.bin");
            var page = Page<FreeSpaceWipingControl>(FreeSpaceWiping.Instance);
            var drives = GuiHost.Field<DrivesUserControl>(page, "drivesUserControl1");
            Click(drives, "Data");
            Assert.Equal(new[] { "Data" }, Selected(drives));
            // A static parameter; the finally block turns it off again so a failed run cannot
            // leave cluster-tip erasing on for later tests.
            FreeSpaceWipingTask.Parameter.EraseClusterTips = true;
            try
            {
                Execute(FreeSpaceWiping.Instance, page, ESafeEraseMethode.DoD);
            }
            finally
            {
                FreeSpaceWipingTask.Parameter.EraseClusterTips = false;
            }

            // Only kept.bin remains in the Data folder, so no file created by the wipe is left
            // behind.
            Assert.Equal(new[] { kept }, Directory.GetFileSystemEntries(Path.Combine(_folder, "d")));
            Assert.Equal(new byte[300000], File.ReadAllBytes(kept));
            var execute = (ExecuteAction)ExecuteTasks.Instance.NavigationControl;
            var log = GuiHost.Run(() => GuiHost.Field<DataGridView>(GuiHost.Field<ExecuteActionProgress>(execute, "_myControl"), "gridLogMessages").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value).ToArray());
            // The last two log lines say that Data's free space was erased and that cluster tips
            // are not available on this device.
            Assert.Equal(new[] { string.Format(Function.Strings.FreeSpaceOf, "Data") + " - " + Function.Strings.Erased, string.Format(Function.Strings.ClusterTipsOf, "Data") + " - " + Function.Strings.NotAvailableOnThisDevice }, log.Skip(log.Length - 2));
        }

        [Fact]
        public void TotalErase_AsksForTheCodeAndErasesTheInternalDisksOnly()
        {
            var page = Page<TotalEraseControl>(TotalErase.Instance);
            // Total erase has no drive grid; its own button opens the execute page.
            GuiHost.Run(() => GuiHost.Field<Button>(page, "cmdExecuteNow").PerformClick());
            var execute = (ExecuteAction)GuiHost.Run(() => GuiHost.Field<Panel>(GuiHost.MainForm, "PanelMainContent").Controls[0]);
            GuiHost.Run(() => GuiHost.Field<SEMethodChooser>(execute, "methodeChooser").SetMethod(ESafeEraseMethode.DoDNASOneRound));
            GuiHost.Run(() => GuiHost.MainForm.BeginInvoke((MethodInvoker)(() => GuiHost.Field<Button>(execute, "btnExecute").PerformClick())));
            // Yes to the warning; the code dialog comes next.
            Assert.Contains(QUALERIO.Strings.TotalEraseWarningCaption, GuiHost.AnswerDialog(DialogResult.Yes));

            var captcha = GuiHost.WaitForDialog<TotalEraseCaptcha>();
            GuiHost.Run(() =>
            {
                string code = GuiHost.Field<Label>(captcha, "lblCaptchaText").Text;
                // The lower-cased code is expected to keep Continue disabled; the exact code is
                // entered after that.
                GuiHost.Field<TextBox>(captcha, "txtCaptcha").Text = code.ToLowerInvariant();
                Assert.False(GuiHost.Field<Button>(captcha, "cmdContinue").Enabled);
                GuiHost.Field<TextBox>(captcha, "txtCaptcha").Text = code;
            });
            GuiHost.AnswerDialog(DialogResult.OK);
            GuiHost.WaitFor(() => EngineController.AllTaksFinished && TasksToExecute.Count == 0, 60);

            // The whole internal image is zeroed and the stick is untouched, so total erase
            // covered only the internal disk.
            Assert.True(Image("internal.img").All(b => b == 0x00));
            Assert.True(Image("usb.img").All(b => b == 0x41));
            // The newest .txt report by last write time is taken as this run's report.
            string report = File.ReadAllText(Directory.GetFiles(SettingsClass.ReportsFolder, "*.txt").OrderBy(File.GetLastWriteTime).Last());
            Assert.Contains("Internal disk", report);
            Assert.DoesNotContain("USB stick", report);
        }

        [Fact]
        public void DriveGrid_SelectsDisksPartitionsAndSpannedRegions()
        {
            // Region 7 on both Data and Stick joins them into one spanned region.
            Describe(7);
            var drives = GuiHost.Run(() =>
            {
                // A separate grid in disk-erase mode is hosted on the main form for this test only
                // and removed in finally.
                var control = new DrivesUserControl { UsageMode = DrivesUserControl.ControlUsageMode.DiskErase };
                GuiHost.MainForm.Controls.Add(control);
                control.RefreshMe(false, false, false);
                return control;
            });
            try
            {
                // A system partition asks first; No leaves it unticked.
                ClickLater(drives, "System");
                Assert.Contains(QUALERIO.Strings.BootDriveForEraseSelectedWarningCaption, GuiHost.AnswerDialog(DialogResult.No));
                Assert.Empty(Selected(drives));

                // A spanned region takes its other part along; the disk of a partly chosen disk is grayed.
                Click(drives, "Data");
                Assert.Equal(new[] { "Data", "Stick" }, Selected(drives));
                // Row 1 is the internal disk; with only Data ticked, its check shows TSGrayed.
                Assert.Equal(CheckEnum.TSGrayed, GuiHost.Run(() => Grid(drives).GetCellCheck(1, 5)));

                // A whole disk stands for all its partitions; its system partition asks again.
                ClickLater(drives, "Internal disk");
                GuiHost.AnswerDialog(DialogResult.Yes);
                // The disk takes the place of its partitions in the selection, while Stick stays
                // as a separate entry.
                Assert.Equal(new[] { "Internal disk", "Stick" }, Selected(drives));
            }
            finally
            {
                GuiHost.Run(() => GuiHost.MainForm.Controls.Remove(drives));
            }
        }
    }
}
