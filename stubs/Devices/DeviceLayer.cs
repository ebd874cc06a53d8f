// Stand-in for the disk and partition device layer the engine reads and writes drives through.
// The machine's own disks are never used: each disk is an image file, described with its
// partitions in a small XML file that a setting (SettingsClass.DiskImagesDescription) points to.
// A partition's mounted file system is a folder of real files. Relative paths in the description
// are taken from the description's folder.
namespace Stubs.Devices
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>The description file: &lt;Disks&gt;&lt;Disk Image="..."&gt;&lt;Partition .../&gt;&lt;/Disk&gt;&lt;/Disks&gt;.</summary>
    [XmlRoot("Disks")]
    public class DiskDescription
    {
        [XmlElement("Disk")]
        public List<DiskEntry> Disks { get; set; } = new List<DiskEntry>();
    }

    public class DiskEntry
    {
        /// <summary>The image file holding the disk's bytes; its length is the disk's size.</summary>
        [XmlAttribute] public string Image { get; set; }
        [XmlAttribute] public string Name { get; set; }
        /// <summary>A bus name such as SATA, USB or FireWire.</summary>
        [XmlAttribute] public string BusType { get; set; }
        /// <summary>HardDisk, SSD, Floppy or Removable.</summary>
        [XmlAttribute] public string DiskType { get; set; }

        [XmlElement("Partition")]
        public List<PartitionEntry> Partitions { get; set; } = new List<PartitionEntry>();
    }

    public class PartitionEntry
    {
        [XmlAttribute] public long Offset { get; set; }
        [XmlAttribute] public long Length { get; set; }
        [XmlAttribute] public string FileSystem { get; set; }
        [XmlAttribute] public string Label { get; set; }
        /// <summary>The folder whose files stand for what the partition's file system holds.</summary>
        [XmlAttribute] public string Folder { get; set; }
        [XmlAttribute] public bool System { get; set; }
        [XmlAttribute] public bool Boot { get; set; }
        [XmlAttribute] public bool PageFile { get; set; }
        [XmlAttribute] public bool Uneraseable { get; set; }
        /// <summary>Partitions of one volume spread over several disks share a region number; 0 = none.</summary>
        [XmlAttribute] public int Region { get; set; }
    }

    internal static class DeviceLayer
    {
        /// <summary>The disks described in the file; none when there is no such file.</summary>
        internal static DiskDescription Load(string descriptionFile)
        {
            if (string.IsNullOrEmpty(descriptionFile) || !File.Exists(descriptionFile)) return new DiskDescription();
            DiskDescription description;
            using (XmlReader reader = XmlReader.Create(descriptionFile))
                description = (DiskDescription)new XmlSerializer(typeof(DiskDescription)).Deserialize(reader);
            string folder = Path.GetDirectoryName(Path.GetFullPath(descriptionFile));
            foreach (DiskEntry disk in description.Disks)
            {
                disk.Image = Path.Combine(folder, disk.Image);
                foreach (PartitionEntry partition in disk.Partitions)
                    if (!string.IsNullOrEmpty(partition.Folder)) partition.Folder = Path.Combine(folder, partition.Folder);
            }
            description.Disks.RemoveAll(disk => !File.Exists(disk.Image));
            return description;
        }

        /// <summary>Opens a disk's bytes for reading and writing, as a raw device would be.</summary>
        internal static Stream OpenDisk(string image)
        {
            return new FileStream(image, FileMode.Open, FileAccess.ReadWrite, FileShare.Read, 64 * 1024, FileOptions.WriteThrough);
        }
    }
}
