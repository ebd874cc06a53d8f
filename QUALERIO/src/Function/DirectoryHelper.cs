namespace QUALERIO.Function
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using QUALERIO.Function.Xml;

    public static class DirectoryHelper
    {
        /// <summary>Folders whose loss breaks the system or the program; see XmlFileSystemObject.CanBeSafelyDeleted.</summary>
        internal static IEnumerable<string> ProtectedFolders
        {
            get
            {
                yield return Constants.ProgramFolder;
                yield return Environment.GetFolderPath(Environment.SpecialFolder.Windows);
                yield return Environment.GetFolderPath(Environment.SpecialFolder.System);
                yield return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                yield return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                if (Path.DirectorySeparatorChar == '/')
                {
                    foreach (string folder in new[] { "/bin", "/boot", "/dev", "/etc", "/lib", "/proc", "/sbin", "/sys", "/usr", "/var" })
                        yield return folder;
                }
            }
        }

        /// <summary>
        /// Turns a folder into the objects to erase: the folder itself with the size of all it holds;
        /// or, when some of its content can't be read, what can be erased of it, folder by folder, so
        /// the unreadable part is left out.
        /// </summary>
        public static XmlFileSystemObject[] ResolveDirectoryToXmlFileSystemObjects(DirectoryInfo directory)
        {
            var objects = new List<XmlFileSystemObject>();
            Resolve(directory, objects);
            return objects.ToArray();
        }

        private static bool Resolve(DirectoryInfo directory, List<XmlFileSystemObject> objects)
        {
            long size;
            if (TryGetSize(directory, out size))
            {
                objects.Add(new XmlFileSystemObject { ObjectType = XmlFileSystemObjectType.Directory, ObjectPath = directory.FullName, Size = size });
                return true;
            }
            try
            {
                foreach (FileInfo file in directory.GetFiles())
                    objects.Add(new XmlFileSystemObject { ObjectType = XmlFileSystemObjectType.File, ObjectPath = file.FullName, Size = file.Length });
                foreach (DirectoryInfo subDirectory in directory.GetDirectories())
                    Resolve(subDirectory, objects);
            }
            catch (UnauthorizedAccessException ex)
            {
                LogClass.LogException(ex);
            }
            return false;
        }

        /// <summary>The size of all files below the folder; false when a part of it can't be read.</summary>
        private static bool TryGetSize(DirectoryInfo directory, out long size)
        {
            size = 0;
            try
            {
                foreach (FileInfo file in GetFiles(directory))
                    size += file.Length;
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>Every file below the folder; linked folders are not followed.</summary>
        internal static IEnumerable<FileInfo> GetFiles(DirectoryInfo directory)
        {
            foreach (FileInfo file in directory.GetFiles())
                yield return file;
            foreach (DirectoryInfo subDirectory in directory.GetDirectories().Where(d => (d.Attributes & FileAttributes.ReparsePoint) == 0))
                foreach (FileInfo file in GetFiles(subDirectory))
                    yield return file;
        }
    }
}
