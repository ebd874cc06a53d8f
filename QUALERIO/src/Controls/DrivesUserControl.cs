/*
 * Shows disks and their partitions as a two-level tree in a C1FlexGrid with tri-state checkboxes,
 * and turns the user's ticks into a collection of XmlFileSystemObject for either free-space wiping
 * or whole-disk erase. RefreshMe loads objects through GetDrives, which disables or annotates them
 * according to the mode. It then writes each disk row followed by its partition rows, and every
 * row keeps its object in UserData and its type and disk id in hidden columns. The check cell in
 * column 5 is the shared state: None marks a disabled row. Edits spread from a disk to its
 * partitions, from a partition up to its disk, and across partitions that share a RegionId.
 * UserSelectedFileSystemObjects reads the ticks back, and SelectDrivesAndPartitions re-applies a
 * saved selection after a refresh.
 */
namespace QUALERIO.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Windows.Forms;
    using C1.Win.C1FlexGrid;
    using QUALERIO.Function;
    using QUALERIO.Function.Helper;
    using QUALERIO.Function.Xml;
    using QUALERIO.Properties;
    using Strings = QUALERIO.Strings;

    public class DrivesUserControl : SEUserControl
    {
        /// <summary>
        /// Column layout: 0 icon, 1 disk type, 2 name, 3 file system, 4 size, 5 checkbox, 6
        /// comment, 7 object type, 8 disk id, 9 disk type.
        /// </summary>
        private const int CheckBoxCol = 5;
        private const int DiskIdCol = 8;
        private const int ObjectTypeCol = 7;
        private const int DiskTypeCol = 9;

        /// <summary>
        /// Decides which objects GetDrives loads, which warnings appear, and how the selection is
        /// read back.
        /// </summary>
        private ControlUsageMode _controlUsageMode;
        /// <summary>
        /// Both hide flags are kept so that toggling the unpartitioned-areas checkbox can reload
        /// with the same filters.
        /// </summary>
        private bool _hideSelectionOfHardDisks;
        private bool _hideSelectionOfRegions;

        /// <summary>
        /// Raised after a user edit in the grid and after the unpartitioned-areas checkbox is
        /// toggled.
        /// </summary>
        internal event EventHandler<EventArgs> SelectionChanged;

        private System.ComponentModel.IContainer components = null;
        private CheckBox chkShowUnpartitionedAreas;
        private C1.Win.C1FlexGrid.C1FlexGrid gridDrives;


        public DrivesUserControl()
        {
            InitializeComponent();
            // The grid's AfterEdit handler is attached here because the designer code only wires
            // the checkbox.
            gridDrives.AfterEdit += drivesGrid_AfterEdit;
        }

        public enum ControlUsageMode
        {
            FreeSpaceWiping,
            DiskErase
        }

        [System.ComponentModel.DefaultValue(typeof(ControlUsageMode))]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Das Control wird dazu verwendet, um Partitionen löschen zu können")]
        public ControlUsageMode UsageMode
        {
            get { return _controlUsageMode; }
            set
            {
                _controlUsageMode = value;
                // GetDrives reads this checkbox only in DiskErase mode, so it is hidden in the
                // other mode.
                chkShowUnpartitionedAreas.Visible = _controlUsageMode == ControlUsageMode.DiskErase;
                if (DesignMode)
                    Invalidate();
            }
        }

        public Collection<XmlFileSystemObject> UserSelectedFileSystemObjects
        {
            // In DiskErase, a disk whose enabled partitions are all ticked is returned as one disk
            // object. Free-space wiping returns only partitions.
            get { return _controlUsageMode == ControlUsageMode.DiskErase ? SelectedDrivesAndPartitions : SelectedPartitions; }
        }

        Collection<XmlFileSystemObject> SelectedDrivesAndPartitions
        {
            get
            {
                var xmlFileSystemObjectCollection = new Collection<XmlFileSystemObject>();

                foreach (Row gridDrive in gridDrives.Rows)
                {
                    // Row 0 is the fixed header row. RefreshMe never removes it, and it holds no
                    // data.
                    if (gridDrive.Index < 1)
                        continue;
                    if (!RowIsChecked(gridDrive.Index))
                        continue;

                    // Example: disk 2 is ticked and has partition A ticked and partition B
                    // disabled. AllRegionsOfDiskSelected(2) is true, so the disk object is added,
                    // and A is skipped further down.
                    if (gridDrive[ObjectTypeCol].Equals(XmlFileSystemObjectType.Disk) && AllRegionsOfDiskSelected((int)gridDrive[DiskIdCol]))
                    {
                        xmlFileSystemObjectCollection.Add((XmlFileSystemObject)gridDrive.UserData);
                    }
                    else
                    {
                        if (gridDrive[ObjectTypeCol].Equals(XmlFileSystemObjectType.Partition))
                        {
                            // The disk row always comes before its partitions (RefreshMe adds them
                            // in that order), so the disk is already in the list when its
                            // partitions are reached.
                            bool diskAlreadyAdded = false;

                            foreach (var xmlFileSystemObject in xmlFileSystemObjectCollection)
                            {
                                if (xmlFileSystemObject.ObjectType == XmlFileSystemObjectType.Disk &&
                                    xmlFileSystemObject.DiskId == (int)gridDrive[DiskIdCol])
                                    diskAlreadyAdded = true;
                            }

                            if (diskAlreadyAdded == false)
                            xmlFileSystemObjectCollection.Add((XmlFileSystemObject)gridDrive.UserData);
                        }
                    }
                }

                return xmlFileSystemObjectCollection;
            }
        }

        /// <summary>
        /// Disk rows are ignored here. A ticked disk counts only through the ticks it copied down
        /// to its partitions.
        /// </summary>
        Collection<XmlFileSystemObject> SelectedPartitions
        {
            get
            {
                var xmlFileSystemObjectCollection = new Collection<XmlFileSystemObject>();

                foreach (Row gridDrive in gridDrives.Rows)
                {
                    if (gridDrive.Index < 1) 
                        continue;
                    if (!RowIsChecked(gridDrive.Index))
                        continue;

                    if (gridDrive[ObjectTypeCol].Equals(XmlFileSystemObjectType.Partition))
                        xmlFileSystemObjectCollection.Add((XmlFileSystemObject)gridDrive.UserData);
                }

                return xmlFileSystemObjectCollection;
            }
        }
        /// <summary>
        /// refreshEAL asks the native layer to rescan before reading. Without it, the drive list is
        /// rebuilt from the native layer's current state.
        /// </summary>
        internal void RefreshMe(bool refreshEAL, bool hideSelectionOfDrives, bool hideSelectionOfVolumes)
        {
            if (refreshEAL)
            {
                NativeMethods.EAL.Instance.RefreshDrives();
            }
            
            // Clears every row but the header. For example, with 7 rows, RemoveRange(1, 6) leaves
            // only row 0.
            if (gridDrives.Rows.Count > 1)
                gridDrives.Rows.RemoveRange(1, gridDrives.Rows.Count - 1);

            _hideSelectionOfHardDisks = hideSelectionOfDrives;
            _hideSelectionOfRegions = hideSelectionOfVolumes;

            List<XmlFileSystemObject> driveDataRows = GetDrives();

            // A style named "bold" is added again on every refresh; the font it held is disposed.
            var boldCellStyle = gridDrives.Styles.Add("bold");
            boldCellStyle.Font?.Dispose();
            boldCellStyle.Font = new Font(gridDrives.Font.FontFamily, gridDrives.Font.Size, FontStyle.Bold);

            //Filling of first hierarchical level (drives)
            foreach (var driveRow in driveDataRows.FindAll(d => d.ObjectType == XmlFileSystemObjectType.Disk))
            {
                // Rows.Count taken before Add is the index of the row being appended.
                int newRowIndex = gridDrives.Rows.Count;
                gridDrives.Rows.Add();

                // Level 0 makes the disk a tree parent. The level 1 partition rows appended right
                // after it fall under it in the tree.
                gridDrives.Rows[newRowIndex].IsNode = true;
                gridDrives.Rows[newRowIndex].Node.Level = 0;
                gridDrives[newRowIndex, 2] = driveRow.ObjectName;
                gridDrives[newRowIndex, 4] = Helper.GetReadableFileSize(driveRow.Size);

                if (driveRow.ObjectIsDisabled)
                {
                    // CheckEnum.None removes the checkbox. RowIsDisabled and GetParentRow test for
                    // exactly this state.
                    gridDrives.SetCellCheck(newRowIndex, CheckBoxCol, CheckEnum.None);
                    gridDrives.Rows[newRowIndex].AllowEditing = false;
                }
                else
                {
                    // The tri-state value lets the disk later show grayed when only some
                    // partitions are ticked.
                    gridDrives.SetCellCheck(newRowIndex, CheckBoxCol, CheckEnum.TSUnchecked);
                    gridDrives.Rows[newRowIndex].AllowEditing = true;
                }

                gridDrives[newRowIndex, 6] = driveRow.CommentText;
                // These hidden columns drive every lookup below. Rows are matched by disk id and
                // object type, not by their tree position.
                gridDrives[newRowIndex, ObjectTypeCol] = driveRow.ObjectType;
                gridDrives[newRowIndex, DiskIdCol] = driveRow.DiskId;
                gridDrives[newRowIndex, DiskTypeCol] = driveRow.DiskType;

                // UserData is what the selection properties return and what SelectDisks and
                // SelectRegions compare against.
                gridDrives.Rows[newRowIndex].UserData = driveRow;

                gridDrives[newRowIndex, 1] = driveRow.DiskType;

                SetCellImageOfRow(driveRow, newRowIndex);

                gridDrives.Rows[newRowIndex].Style = boldCellStyle;


                //Filling of second hierarchical level (volumes of each drive)
                AddChildRows(driveRow.ObjectPath, driveDataRows);
            }
            gridDrives.AutoSizeRows();
            gridDrives.AutoSizeCols();
        }

        void SetCellImageOfRow(XmlFileSystemObject driveRow, int row)
        {
            // Bus type is tested before disk type. A USB-attached SSD, for example, gets the USB
            // icon.
            if (driveRow.BusType == XmlBusType.USB)
                gridDrives.SetCellImage(row, 0, AdditionalResources.GetBitmap(ImageResourceNames.Usbdrive_16));
            else if (driveRow.BusType == XmlBusType.FireWire)
                gridDrives.SetCellImage(row, 0, AdditionalResources.GetBitmap(ImageResourceNames.Kartenleser_16));
            else
            {
                if (driveRow.DiskType == XmlDiskType.Floppy)
                    gridDrives.SetCellImage(row, 0, AdditionalResources.GetBitmap(ImageResourceNames.Floppy_16));
                else if(driveRow.DiskType == XmlDiskType.SSD)
                    gridDrives.SetCellImage(row, 0, AdditionalResources.GetBitmap(ImageResourceNames.SSD_16));
                else
                    gridDrives.SetCellImage(row, 0, AdditionalResources.GetBitmap(ImageResourceNames.Drive_16));
            }

        }

        /// <summary>
        /// Selection only adds ticks and never clears any. Partitions are ticked first and their
        /// disk rows set to checked or grayed. Then listed disks are ticked together with all their
        /// enabled partitions.
        /// </summary>
        public void SelectDrivesAndPartitions(Collection<XmlFileSystemObject> drivesToSelect)
        {
            List<XmlFileSystemObject> drivesToSelectAsList = new List<XmlFileSystemObject>(drivesToSelect);

            SelectRegions(drivesToSelectAsList);
            SelectDisks(drivesToSelectAsList);
        }
        /// <summary>
        /// Partitions are matched to the disk by ObjectPath, not by DiskId, and are added in list
        /// order.
        /// </summary>
        void AddChildRows(string masterRowDeviceId, List<XmlFileSystemObject> driveDataRows)
        {
            int newRowIndex;
            foreach (XmlFileSystemObject volumeRow in driveDataRows.FindAll(d => d.ObjectType == XmlFileSystemObjectType.Partition && d.ObjectPath == masterRowDeviceId))
            {
                newRowIndex = gridDrives.Rows.Count;
                gridDrives.Rows.Add();

                gridDrives.Rows[newRowIndex].UserData = volumeRow;
                gridDrives[newRowIndex, 2] = volumeRow.ObjectName;
                gridDrives[newRowIndex, 3] = volumeRow.FileSystem;
                gridDrives[newRowIndex, 4] = Helper.GetReadableFileSize(volumeRow.Size);
                gridDrives[newRowIndex, ObjectTypeCol] = volumeRow.ObjectType;
                gridDrives[newRowIndex, DiskIdCol] = volumeRow.DiskId;
                gridDrives[newRowIndex, DiskTypeCol] = volumeRow.DiskType;

                // System, active and page-file partitions get a warning icon in erase mode. Their
                // comment was set to SystemRegion in GetDrives, unless a later rule there replaced
                // it.
                if (_controlUsageMode == ControlUsageMode.DiskErase && (volumeRow.IsSystemDrive || volumeRow.IsActiv || volumeRow.IsPageFileDrive))
                {
                    gridDrives.SetCellImage(newRowIndex, 6, AdditionalResources.GetBitmap(ImageResourceNames.Warning_16));
                    gridDrives[newRowIndex, 6] = volumeRow.CommentText;
                }

                // A disabled partition always shows its comment, but gets the warning icon only
                // when uneraseable or on an SSD in erase mode. Enabled, non-system partitions
                // leave column 6 empty even when CommentText is set.
                if (volumeRow.ObjectIsDisabled)
                {
                    gridDrives.SetCellCheck(newRowIndex, CheckBoxCol, CheckEnum.None);
                    gridDrives.Rows[newRowIndex].AllowEditing = false;
               
                    if((volumeRow.IsUneraseable || volumeRow.DiskType == XmlDiskType.SSD) && UsageMode == ControlUsageMode.DiskErase)
                    {
                        gridDrives.SetCellImage(newRowIndex, 6, AdditionalResources.GetBitmap(ImageResourceNames.Warning_16));
                    }
                    gridDrives[newRowIndex, 6] = volumeRow.CommentText;
                }
                else
                {
                    gridDrives.SetCellCheck(newRowIndex, CheckBoxCol, CheckEnum.TSUnchecked);
                    gridDrives.Rows[newRowIndex].AllowEditing = true;
                }

                SetCellImageOfRow(volumeRow, newRowIndex);

                gridDrives.Rows[newRowIndex].IsNode = true;
                gridDrives.Rows[newRowIndex].Node.Level = 1;
            }
        }

        /// <summary>
        /// True unless some unchecked partition row that can be ticked carries this disk id. Disabled
        /// partitions (on a solid-state disk, or by policy) don't keep the disk from being selected whole.
        /// </summary>
        bool AllRegionsOfDiskSelected(int diskId)
        {
            foreach (Row gridDrive in gridDrives.Rows)
            {
                if (gridDrive.Index < 1)
                    continue;

                // Disk rows fail the partition test, so only partitions are checked. A disk with
                // no partition rows yields true.
                if ((int) gridDrive[DiskIdCol] != diskId || RowIsChecked(gridDrive.Index) || RowIsDisabled(gridDrive.Index)
                    || !gridDrive[ObjectTypeCol].Equals(XmlFileSystemObjectType.Partition))
                    continue;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Children are found by disk id and object type, scanning the whole grid, not through the
        /// tree nodes.
        /// </summary>
        List<Row> ChildRows(int diskId)
        {
            var childRows = new List<Row>();

            foreach (Row gridDrive in gridDrives.Rows)
            {
                if (gridDrive.Index < 1) 
                    continue;
                if (!gridDrive[ObjectTypeCol].Equals(XmlFileSystemObjectType.Partition) || (int) gridDrive[DiskIdCol] != diskId)
                    continue;

                childRows.Add(gridDrive);
            }

            return childRows;
        }

        /// <summary>
        /// Used when a partition is unticked to choose grayed or unchecked for its disk.
        /// </summary>
        int GetCheckedChildRowsCount(int diskId)
        {
            int checkedChildRowsCount = 0;
            for (int i = 1; i < gridDrives.Rows.Count; ++i)
            {
                // Level > 0 stands for "partition" here, while other methods test ObjectTypeCol
                // instead.
                if (gridDrives.Rows[i].Node.Level > 0 && RowIsChecked(gridDrives.Rows[i].Index) && (int)gridDrives.Rows[i][DiskIdCol] == diskId)
                {
                    checkedChildRowsCount++;
                }
            }
            return checkedChildRowsCount;
        }

        private List<XmlFileSystemObject> GetDrives()
        {
            var driveDataRows = new List<XmlFileSystemObject>();
            // The first flag is true only for free-space wiping. The second is false only in
            // DiskErase with the checkbox ticked.
            driveDataRows.AddRange(NativeMethods.GetDrivesAndRegions(
                _controlUsageMode == ControlUsageMode.FreeSpaceWiping, 
                _controlUsageMode != ControlUsageMode.DiskErase || !chkShowUnpartitionedAreas.Checked, 
                _hideSelectionOfHardDisks, 
                _hideSelectionOfRegions));

            // The rules run in order, and a later match overwrites CommentText. Example: an
            // uneraseable system partition in DiskErase first gets SystemRegion, then ends
            // disabled with UnerasablePartitionWarning.
            foreach (var systemObject in driveDataRows)
            {
                // An SSD partition's reason for being disabled (from GetDrivesAndRegions) is kept.
                if (systemObject.DiskType == XmlDiskType.SSD && systemObject.CommentText == null)
                {
                    systemObject.CommentText = Strings.SolidEraseSupported;
                }

                // Zero-size objects are disabled without changing their comment.
                if (systemObject.Size == 0)
                    systemObject.ObjectIsDisabled = true;

                // In free-space wiping, a disk with no partition entries sharing its ObjectPath
                // cannot be ticked.
                bool regionExistForDrive = _controlUsageMode != ControlUsageMode.FreeSpaceWiping ||
                                           systemObject.ObjectType != XmlFileSystemObjectType.Disk ||
                                           driveDataRows.FindAll(d => d.ObjectPath == systemObject.ObjectPath
                                                                        && d.ObjectType == XmlFileSystemObjectType.Partition).Count
                                           != 0;

                if (!regionExistForDrive)
                {
                    systemObject.ObjectIsDisabled = true;
                    systemObject.CommentText = Strings.NoRegionsWithFileSystemWarning;
                }      

                // In DiskErase, a disk is disabled as soon as any of its partitions is
                // uneraseable. The flag is true when that count is zero.
                bool eraseableRegionsExistForDrive = _controlUsageMode != ControlUsageMode.DiskErase || 
                                                     systemObject.ObjectType != XmlFileSystemObjectType.Disk ||
                                                      driveDataRows.FindAll(d => d.ObjectPath == systemObject.ObjectPath
                                                                                  && d.ObjectType == XmlFileSystemObjectType.Partition
                                                                                  && d.IsUneraseable).Count <= 0;
                if (!eraseableRegionsExistForDrive)
                {
                    systemObject.ObjectIsDisabled = true;
                    systemObject.CommentText = Strings.RegionsWithBootOrSystemExistWarning;
                }

                if (_controlUsageMode == ControlUsageMode.DiskErase
                    && systemObject.ObjectType == XmlFileSystemObjectType.Partition
                    && (systemObject.IsSystemDrive || systemObject.IsActiv || systemObject.IsPageFileDrive))
                {
                    systemObject.CommentText = Strings.SystemRegion;
                }

                if (_controlUsageMode == ControlUsageMode.DiskErase &&
                    systemObject.ObjectType == XmlFileSystemObjectType.Partition &&
                    systemObject.IsUneraseable)
                {
                    systemObject.ObjectIsDisabled = true;
                    systemObject.CommentText = Strings.UnerasablePartitionWarning;
                }
            }

            return driveDataRows;
        }

        Row GetParentRow(int diskId)
        {
            foreach (Row gridDrive in gridDrives.Rows)
            {
                if (gridDrive.Index < 1)
                    continue;

                // A disk row without a checkbox is not returned. Partition edits therefore never
                // change a disabled disk, and callers get null.
                if((int) gridDrive[DiskIdCol] == diskId && gridDrive[ObjectTypeCol].Equals(XmlFileSystemObjectType.Disk) && gridDrives.GetCellCheck(gridDrive.Index, CheckBoxCol) != CheckEnum.None)
                {
                    return gridDrive;
                }
            }
            return null;
        }

        List<Row> GetRowsWithSameRegionId(int regionIdToSearch)
        {
            var foundRows = new List<Row>();

            // RegionId 0 returns no rows, so partitions with that id are never linked to others.
            if (regionIdToSearch == 0)
                return foundRows;

            foreach (Row gridDrive in gridDrives.Rows)
            {
                if (gridDrive.Index < 1) 
                    continue;

                if (!gridDrive[ObjectTypeCol].Equals(XmlFileSystemObjectType.Partition)) 
                    continue;

                var xmlRow = (XmlFileSystemObject)gridDrives.Rows[gridDrive.Index].UserData;
                if (xmlRow.RegionId == regionIdToSearch)
                    foundRows.Add(gridDrive);
            }
            return foundRows;
        }

        /// <summary>
        /// The disk branch copies the disk's state to its enabled partitions. The partition branch
        /// first updates partitions that share the region id, then updates the parent disk.
        /// </summary>
        void SelectCheckboxesAfterEdit(int rowIndex, bool alsoSelectOtherSpannedRegionId)
        {
            if (gridDrives[rowIndex, ObjectTypeCol].Equals(XmlFileSystemObjectType.Disk))
            {
                // A grayed result after an edit is turned into checked, so a clicked disk ends
                // only checked or unchecked.
                if (gridDrives.GetCellCheck(rowIndex, CheckBoxCol) == CheckEnum.TSGrayed)
                    gridDrives.SetCellCheck(rowIndex, CheckBoxCol, CheckEnum.TSChecked);

                CheckEnum diskState = gridDrives.GetCellCheck(rowIndex, CheckBoxCol);
                foreach (Row childRow in ChildRows((int)gridDrives[rowIndex, DiskIdCol]))
                {
                    if(RowIsDisabled(childRow.Index))
                        continue;

                    // The copied state may also be unchecked, which clears every enabled partition
                    // of the disk.
                    gridDrives.SetCellCheck(childRow.Index, CheckBoxCol, diskState);
                    var xmlFsoRow = (XmlFileSystemObject)gridDrives.Rows[childRow.Index].UserData;

                    if (RowIsChecked(childRow.Index))
                    {
                        // The dialog may untick this partition again. It then calls back into this
                        // method with spanning enabled.
                        ShowSystemDriveWarning(childRow.Index);
                    }

                    // Recursive calls pass false. This stops partitions A and B of one region from
                    // re-triggering each other endlessly.
                    if (!alsoSelectOtherSpannedRegionId)
                        continue;

                    SelectSpannedRegionsOfDisk(childRow, xmlFsoRow);
                }
            }
            else
            {
                var xmlFsoRow = (XmlFileSystemObject)gridDrives.Rows[rowIndex].UserData;

                if (alsoSelectOtherSpannedRegionId)
                    SelectSpannedRegions(rowIndex, xmlFsoRow);

                Row parentRow = GetParentRow((int)gridDrives[rowIndex, DiskIdCol]);

                SelectDeSelectParentRowOfRegion(rowIndex, parentRow);
            }
        }

        /// <summary>
        /// Example: a disk has enabled partitions A and B. Ticking A makes the disk grayed, and
        /// ticking B makes it checked. Unticking A leaves one checked, so the disk is grayed.
        /// Unticking B then makes it unchecked.
        /// </summary>
        void SelectDeSelectParentRowOfRegion(int rowIndex, Row parentRow)
        {
            if(parentRow != null && !RowIsDisabled(parentRow.Index) && RowIsChecked(rowIndex))
            {
                if (AllRegionsOfDiskSelected((int)parentRow[DiskIdCol]))
                    gridDrives.SetCellCheck(parentRow.Index, CheckBoxCol, CheckEnum.TSChecked);
                else
                    gridDrives.SetCellCheck(parentRow.Index, CheckBoxCol, CheckEnum.TSGrayed);
            }
            else if (parentRow != null && !RowIsDisabled(parentRow.Index) && !RowIsChecked(rowIndex))
            {
                gridDrives.SetCellCheck(parentRow.Index, CheckBoxCol, GetCheckedChildRowsCount((int)gridDrives[parentRow.Index, DiskIdCol]) > 0 ? 
                    CheckEnum.TSGrayed : CheckEnum.TSUnchecked);
            }
        }

        /// <summary>
        /// Each other partition with the same region id takes this child's state. Then the
        /// recursive call with false updates that partition's own disk row.
        /// </summary>
        void SelectSpannedRegionsOfDisk(Row childRow, XmlFileSystemObject xmlFsoRow)
        {
            foreach (Row spannedRow in GetRowsWithSameRegionId(xmlFsoRow.RegionId))
            {
                if (spannedRow.Index == childRow.Index)
                    continue;

                if (RowIsChecked(childRow.Index))
                    gridDrives.SetCellCheck(spannedRow.Index, CheckBoxCol, CheckEnum.TSChecked);
                else
                    gridDrives.SetCellCheck(spannedRow.Index, CheckBoxCol, CheckEnum.TSUnchecked);

                SelectCheckboxesAfterEdit(spannedRow.Index, false);
            }
        }

        /// <summary>
        /// Same spreading as SelectSpannedRegionsOfDisk, keyed by the edited partition's row index.
        /// </summary>
        void SelectSpannedRegions(int rowIndex, XmlFileSystemObject xmlFsoRow)
        {
            foreach (Row spannedRow in GetRowsWithSameRegionId(xmlFsoRow.RegionId))
            {
                if (spannedRow.Index == rowIndex)
                    continue;

                if (RowIsChecked(rowIndex))
                    gridDrives.SetCellCheck(spannedRow.Index, CheckBoxCol, CheckEnum.TSChecked);
                else
                    gridDrives.SetCellCheck(spannedRow.Index, CheckBoxCol, CheckEnum.TSUnchecked);

                SelectCheckboxesAfterEdit(spannedRow.Index, false);
            }
        }

        public bool RowIsDisabled(int rowIndex)
        {
            // None in the check cell is the disabled marker set by RefreshMe and AddChildRows.
            return gridDrives.GetCellCheck(rowIndex, CheckBoxCol) == CheckEnum.None;
        }

        void SelectDisks(List<XmlFileSystemObject> fsoObjectsToSelect)
        {
            foreach (Row row in gridDrives.Rows)
            {
                if (row.Index < 1)
                    continue;

                if (!row[ObjectTypeCol].Equals(XmlFileSystemObjectType.Disk))
                    continue;

                // Matching uses XmlFileSystemObject.Equals against the row's UserData.
                if (fsoObjectsToSelect.FindAll(d => d.Equals(row.UserData)).Count <= 0)
                    continue;

                gridDrives.SetCellCheck(row.Index, CheckBoxCol, CheckEnum.TSChecked);
                foreach (Row childRow in ChildRows((int)row[DiskIdCol]))
                {
                    // Partitions without a checkbox are left untouched.
                    if (gridDrives.GetCellCheck(childRow.Index, CheckBoxCol) != CheckEnum.None)
                        gridDrives.SetCellCheck(childRow.Index, CheckBoxCol, CheckEnum.TSChecked);
                }
            }
        }

        void SelectRegions(List<XmlFileSystemObject> fsoObjectsToSelect)
        {
            foreach (Row row in gridDrives.Rows)
            {
                if (row.Index == 0)
                    continue;

                // Only partition rows whose UserData equals one of the given objects are ticked.
                bool supportedFsoFound = row[ObjectTypeCol].Equals(XmlFileSystemObjectType.Partition) && fsoObjectsToSelect.FindAll(d => d.Equals(row.UserData)).Count > 0;
                if (!supportedFsoFound)
                    continue;

                gridDrives.SetCellCheck(row.Index, CheckBoxCol, CheckEnum.TSChecked);

                Row parentRow = GetParentRow((int)row[DiskIdCol]);
                if (parentRow == null)
                    continue;

                // The disk becomes checked if every enabled partition is now ticked, otherwise
                // grayed.
                if(gridDrives.GetCellCheck(parentRow.Index, CheckBoxCol) != CheckEnum.None)
                    gridDrives.SetCellCheck(parentRow.Index, CheckBoxCol, AllRegionsOfDiskSelected((int)parentRow[DiskIdCol]) ? CheckEnum.TSChecked : CheckEnum.TSGrayed);
            }
        }

        void ShowSystemDriveWarning(int rowIndex)
        {
            var xmlFsoRow = (XmlFileSystemObject)gridDrives.Rows[rowIndex].UserData;
            // The dialog appears only in DiskErase, for a ticked row whose object is flagged
            // IsOnlyDestructableOffline.
            if (!xmlFsoRow.IsOnlyDestructableOffline || !RowIsChecked(rowIndex) || _controlUsageMode != ControlUsageMode.DiskErase)
                return;

            DialogResult result = MessageBox.Show(Strings.BootDriveForEraseSelectedWarning, Strings.BootDriveForEraseSelectedWarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes)
            {
                return;
            }
            // Answering No unticks the row and reruns propagation, so its disk and region partners
            // follow.
            gridDrives.SetCellCheck(rowIndex, CheckBoxCol, CheckEnum.TSUnchecked);
            SelectCheckboxesAfterEdit(rowIndex, true);
        }              

        private void chkShowUnpartitionedAreas_CheckedChanged(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            // The selection is copied first because RefreshMe clears the rows that the selection
            // is read from.
            var selectedFileSystemObjects = new Collection<XmlFileSystemObject>();
            foreach (var fso in UserSelectedFileSystemObjects)
                selectedFileSystemObjects.Add(fso);
            // Reloads without a native rescan, then restores the saved ticks on the new rows.
            RefreshMe(false, _hideSelectionOfHardDisks, _hideSelectionOfRegions);
            SelectDrivesAndPartitions(selectedFileSystemObjects);
            
            SelectionChanged(null, new EventArgs());
            Cursor = Cursors.Default;
        }

        private void drivesGrid_AfterEdit(object sender, RowColEventArgs e)
        {
            // Edits on the header row are ignored.
            if (e.Row == 0) 
                return;

            // Propagation runs before the warning. A No answer then undoes the row and everything
            // it had spread to.
            SelectCheckboxesAfterEdit(e.Row, true);

            if (RowIsChecked(e.Row))
            {
                ShowSystemDriveWarning(e.Row);
            }

            if (SelectionChanged != null)
            {
                SelectionChanged(this, new EventArgs());
            }
        }

        bool RowIsChecked(int rowIndex)
        {
            // Grayed does not count as checked, so a partly selected disk is not treated as
            // ticked.
            return gridDrives.GetCellCheck(rowIndex, CheckBoxCol) == CheckEnum.Checked ||
                   gridDrives.GetCellCheck(rowIndex, CheckBoxCol) == CheckEnum.TSChecked;
        }


        /// <summary>
        /// Ticks every row that has a checkbox. It raises no SelectionChanged event and shows no
        /// warnings.
        /// </summary>
        public void SelectAllDrivesAndPartitions()
        {
            foreach (Row gridRow in gridDrives.Rows)
            {
                if (gridRow.Index == 0)
                    continue;
                if (gridDrives.GetCellCheck(gridRow.Index, CheckBoxCol) != CheckEnum.None)
                    gridDrives.SetCellCheck(gridRow.Index, CheckBoxCol, CheckEnum.TSChecked);
            }
        }

        /// <summary>
        /// Counts non-disk rows that have a checkbox, whether ticked or not.
        /// </summary>
        public int GetCountOfSelectableRegions()
        {
            int count = 0;

            foreach (Row gridRow in gridDrives.Rows)
            {
                if (gridRow.Index == 0)
                    continue;

                if (gridRow[ObjectTypeCol].Equals(XmlFileSystemObjectType.Disk))
                    continue;

                if (gridDrives.GetCellCheck(gridRow.Index, CheckBoxCol) != CheckEnum.None)
                    ++count;
            }

            return count;
        }

        /// <summary>
        /// Frees the designer container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Rows.Count = 1 keeps only the header row. The checkbox is set to checked before
        /// CheckedChanged is attached, so the handler does not run during construction. In
        /// DiskErase, GetDrives therefore gets false as its second argument until the user unticks
        /// the checkbox.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrivesUserControl));
            this.chkShowUnpartitionedAreas = new System.Windows.Forms.CheckBox();
            this.gridDrives = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.gridDrives)).BeginInit();
            this.SuspendLayout();
            // 
            // chkShowUnpartitionedAreas
            // 
            resources.ApplyResources(this.chkShowUnpartitionedAreas, "chkShowUnpartitionedAreas");
            this.chkShowUnpartitionedAreas.Checked = true;
            this.chkShowUnpartitionedAreas.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowUnpartitionedAreas.Name = "chkShowUnpartitionedAreas";
            this.chkShowUnpartitionedAreas.UseVisualStyleBackColor = true;
            this.chkShowUnpartitionedAreas.CheckedChanged += new System.EventHandler(this.chkShowUnpartitionedAreas_CheckedChanged);
            // 
            // gridDrives
            // 
            this.gridDrives.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridDrives.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridDrives.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            resources.ApplyResources(this.gridDrives, "gridDrives");
            this.gridDrives.ExtendLastCol = true;
            this.gridDrives.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridDrives.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridDrives.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.gridDrives.Name = "gridDrives";
            this.gridDrives.Rows.Count = 1;
            this.gridDrives.Rows.DefaultSize = 16;
            this.gridDrives.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridDrives.ShowSort = false;
            this.gridDrives.StyleInfo = resources.GetString("gridDrives.StyleInfo");
            this.gridDrives.Tree.Column = 0;
            this.gridDrives.Tree.LineColor = System.Drawing.SystemColors.ControlDarkDark;
            this.gridDrives.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("gridDrives.Tree.NodeImageCollapsed")));
            this.gridDrives.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("gridDrives.Tree.NodeImageExpanded")));
            this.gridDrives.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.System;
            // 
            // DrivesUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridDrives);
            this.Controls.Add(this.chkShowUnpartitionedAreas);
            this.Name = "DrivesUserControl";
            ((System.ComponentModel.ISupportInitialize)(this.gridDrives)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
