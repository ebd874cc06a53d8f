// Stand-in for the file manager's context-menu extension, a host program: it hands a command and
// a list of objects over to the program, as the context menu does, and starts the program for the
// hand-over. The hand-over lies in the file QUALERIO.HandOver in the temporary folder, where the
// engine's EAL reads it: the command on the first line (1 files and folders, 2 recycle bin, 3 disk,
// 4 free space, 5 secure move), the move target on the second, then one object per line.
//   ShellExtension.exe <command> [--target <folder>] <object> ...
namespace Stubs.ShellExtension
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;

    internal static class HandOver
    {
        internal static string FileName
        {
            get { return Path.Combine(Path.GetTempPath(), "QUALERIO.HandOver"); }
        }

        internal static void Write(int command, string target, IEnumerable<string> objects)
        {
            File.WriteAllLines(FileName, new[] { command.ToString(), target ?? string.Empty }.Concat(objects.Select(Path.GetFullPath)));
        }

        private static int Main(string[] args)
        {
            int command;
            if (args.Length < 1 || !int.TryParse(args[0], out command))
            {
                Console.WriteLine("ShellExtension.exe <command 1-5> [--target <folder>] <object> ...");
                return 1;
            }
            List<string> rest = args.Skip(1).ToList();
            string target = null;
            int index = rest.IndexOf("--target");
            if (index >= 0 && index + 1 < rest.Count)
            {
                target = Path.GetFullPath(rest[index + 1]);
                rest.RemoveRange(index, 2);
            }
            Write(command, target, rest);
            // The program lies beside this command and is started from its folder, as installed.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            Process.Start(new ProcessStartInfo(Path.Combine(folder, "QUALERIO.exe"), "/handover") { WorkingDirectory = folder, UseShellExecute = false });
            return 0;
        }
    }
}
