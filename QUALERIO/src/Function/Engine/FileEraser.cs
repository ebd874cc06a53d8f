namespace QUALERIO.Function.Engine
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography;

    /// <summary>
    /// Overwrites a file's bytes with each pass of a method, then gives it a random name and
    /// removes it, so neither its content nor its name stays on the medium.
    /// </summary>
    internal class FileEraser
    {
        private const int BlockSize = 64 * 1024;

        private readonly IList<byte[]> _passes;
        private readonly RandomNumberGenerator _random = RandomNumberGenerator.Create();

        internal FileEraser(IList<byte[]> passes)
        {
            _passes = passes;
        }

        /// <summary>Called after each block with the pass (1 based) and the bytes written in it.</summary>
        internal Action<int, long> BlockWritten { get; set; }

        /// <summary>Called between blocks; true stops the erasing at once.</summary>
        internal Func<bool> StopRequested { get; set; }

        /// <summary>
        /// Overwrites and removes the file. With simulate only what would be written is counted and
        /// the file stays. False when it was stopped before the file was gone.
        /// </summary>
        internal bool Erase(string path, bool simulate)
        {
            var file = new FileInfo(path);
            long length = file.Length;
            if (simulate) return Count(length);

            if ((file.Attributes & FileAttributes.ReadOnly) != 0)
                file.Attributes &= ~FileAttributes.ReadOnly;

            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.None, BlockSize, FileOptions.WriteThrough))
            {
                if (!OverwriteWithAllPasses(stream, 0, length)) return false;
                // The length goes too, so the size of the old content is not left behind.
                stream.SetLength(0);
            }
            RemoveWithRandomName(file);
            return true;
        }

        /// <summary>What a simulation does instead of writing: each pass counts the length as written.</summary>
        internal bool Count(long length)
        {
            for (int pass = 1; pass <= _passes.Count; pass++)
                BlockWritten?.Invoke(pass, length);
            return true;
        }

        /// <summary>Writes each pass in turn over length bytes from offset; false when stopped.</summary>
        internal bool OverwriteWithAllPasses(Stream stream, long offset, long length)
        {
            for (int pass = 0; pass < _passes.Count; pass++)
            {
                if (!Overwrite(stream, offset, length, _passes[pass], pass + 1)) return false;
            }
            return true;
        }

        /// <summary>Writes the pass's pattern over length bytes from offset; false when stopped.</summary>
        internal bool Overwrite(Stream stream, long offset, long length, byte[] pattern, int passNumber)
        {
            byte[] buffer = CreateBuffer(pattern);
            stream.Position = offset;
            long written = 0;
            while (written < length)
            {
                MessageChannel.WaitWhilePaused();
                if (StopRequested != null && StopRequested()) return false;
                if (pattern == null) _random.GetBytes(buffer);
                int count = (int)Math.Min(buffer.Length, length - written);
                stream.Write(buffer, 0, count);
                written += count;
                BlockWritten?.Invoke(passNumber, count);
            }
            stream.Flush();
            var fileStream = stream as FileStream;
            if (fileStream != null) fileStream.Flush(true);
            return true;
        }

        /// <summary>A block filled with the pattern; its length is a multiple of the pattern's, so the pattern runs on across blocks.</summary>
        private static byte[] CreateBuffer(byte[] pattern)
        {
            if (pattern == null) return new byte[BlockSize];
            var buffer = new byte[BlockSize - BlockSize % pattern.Length];
            for (int i = 0; i < buffer.Length; i++)
                buffer[i] = pattern[i % pattern.Length];
            return buffer;
        }

        /// <summary>Renames the file to a random name in its folder, then deletes it.</summary>
        internal static void RemoveWithRandomName(FileSystemInfo item)
        {
            string folder = Path.GetDirectoryName(item.FullName.TrimEnd(Path.DirectorySeparatorChar));
            string randomPath = Path.Combine(folder, Path.GetRandomFileName());
            if (item is FileInfo)
            {
                File.Move(item.FullName, randomPath);
                File.Delete(randomPath);
            }
            else
            {
                Directory.Move(item.FullName, randomPath);
                Directory.Delete(randomPath, false);
            }
        }
    }
}
