/*
 * Wraps Win32 calls used by the program: P/Invoke declarations for kernel32, shell32, user32 and
 * gdi32, plus three helpers built on them. SetRedraw pauses and resumes painting of a control,
 * carrying the control's event mask between the two calls in an IntPtr owned by the caller.
 * GetFileTypeName asks the shell for a file's type description. WELDAREX_OpenHelp looks up a help
 * application in the registry and starts it elevated through ShellExecuteEx. The structs and the
 * flag enum mirror native layouts, so their field order and sizes must not change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using QUALERIO;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.Function.Helper;

namespace QUALERIO.Services
{
    public class NativeMethods
    {
        /// <summary>
        /// Messages that SetRedraw sends. The two EM_ values are WM_USER-based rich-edit messages:
        /// 1083 = 1024 + 59 and 1093 = 1024 + 69.
        /// </summary>
        private const int EM_GETEVENTMASK = 1083;
        private const int EM_SETEVENTMASK = 1093;
        private const int WM_SETREDRAW = 11;
        private const int WM_USER = 1024;
        /// <summary>
        /// Values for Win32.BLENDFUNCTION and the dwFlags argument of UpdateLayeredWindow;
        /// ULW_ALPHA makes that call use the blend function's alpha.
        /// </summary>
        internal const byte AC_SRC_OVER = 0x00;
        internal const byte AC_SRC_ALPHA = 0x01;
        internal const int ULW_ALPHA = 0x02;

        [DllImport("kernel32.dll", SetLastError=true)]
        public static extern uint WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);

        [DllImport("kernel32.dll", SetLastError=true)]
        private static extern bool CloseHandle(IntPtr hObject);

        [DllImport("shell32.dll", CharSet=CharSet.Auto)]
        public static extern bool ShellExecuteEx(ref NativeMethods.SHELLEXECUTEINFO lpExecInfo);

        [DllImport("user32.dll", SetLastError=false)]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        /// <summary>
        /// The return value carries message results, such as the event mask that SetRedraw stores.
        /// </summary>
        [DllImport("user32", CharSet=CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        /// <summary>
        /// CharSet.Auto here and on SHFILEINFO must agree, so the struct's text buffers match the
        /// ANSI or Unicode entry point that is chosen.
        /// </summary>
        [DllImport("shell32.dll", CharSet=CharSet.Auto)]
        private static extern int SHGetFileInfo(string pszPath, int dwFileAttributes, out NativeMethods.SHFILEINFO psfi, uint cbfileInfo, NativeMethods.SHGFI uFlags);

        /// <summary>
        /// Each handle from these imports has a matching release import: GetDC with ReleaseDC,
        /// CreateCompatibleDC with DeleteDC, and GDI objects with DeleteObject.
        /// </summary>
        [DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
        internal static extern Win32.Bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref Win32.Point pptDst, ref Win32.Size psize, IntPtr hdcSrc, ref Win32.Point pprSrc, int crKey, ref Win32.BLENDFUNCTION pblend, int dwFlags);

        [DllImport("gdi32.dll", ExactSpelling=true)]
        internal static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport("gdi32.dll", ExactSpelling=true, SetLastError=true)]
        internal static extern Win32.Bool DeleteObject(IntPtr hObject);

        [DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
        internal static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll", ExactSpelling=true)]
        internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll", ExactSpelling=true, SetLastError=true)]
        internal static extern IntPtr CreateCompatibleDC(IntPtr hDC);

        [DllImport("gdi32.dll", ExactSpelling=true, SetLastError=true)]
        internal static extern Win32.Bool DeleteDC(IntPtr hdc);

        /// <summary>
        /// Call with false first. It turns painting off and then stores the current event mask in
        /// eventPtr. Calling with true writes that saved mask back, turns painting on and forces an
        /// immediate repaint through Invalidate and Refresh. If true is passed with an eventPtr
        /// that never came from a false call, whatever the variable holds is written as the mask.
        /// </summary>
        public static void SetRedraw(bool shouldDraw, Control control, ref IntPtr eventPtr)
        {
            if (shouldDraw)
            {
                NativeMethods.SendMessage(control.Handle, EM_SETEVENTMASK, 0, eventPtr);
                NativeMethods.SendMessage(control.Handle, WM_SETREDRAW, 1, IntPtr.Zero);
                control.Invalidate();
                control.Refresh();
                return;
            }
            NativeMethods.SendMessage(control.Handle, WM_SETREDRAW, 0, IntPtr.Zero);
            eventPtr = NativeMethods.SendMessage(control.Handle, EM_GETEVENTMASK, 0, IntPtr.Zero);
        }

        public static string GetFileTypeName(string filename)
        {
            // cbfileInfo must be the marshaled size of SHFILEINFO, including its inline character
            // buffers. Only the TypeName flag is requested, so only szTypeName is read back.
            int fileInfoSize = Marshal.SizeOf(typeof(NativeMethods.SHFILEINFO));
            NativeMethods.SHFILEINFO fileInfo = new NativeMethods.SHFILEINFO();
            NativeMethods.SHGetFileInfo(filename, 0, out fileInfo, (uint)fileInfoSize, NativeMethods.SHGFI.TypeName);
            return fileInfo.szTypeName;
        }

        /// <summary>
        /// Returns false without launching anything when an argument is empty or negative, or when
        /// HelpApp or HelpAppArgs is missing or empty. Otherwise it returns the result of
        /// ShellExecuteEx.
        /// </summary>
        public static bool WELDAREX_OpenHelp(string sProductName, string sLanguage, int nMajorBuildNr, int nMinorBuildNr)
        {
            string helpKeyPath = "";
            string helpApp = "";
            string helpAppArgs = "";
            if (string.IsNullOrEmpty(sProductName) || string.IsNullOrEmpty(sLanguage) || nMajorBuildNr < 0 || nMinorBuildNr < 0)
            {
                return false;
            }
            // For example, product "P", build 5.2 and language "en" give
            // HKEY_LOCAL_MACHINE\SOFTWARE\ALRITRA\HelpSystem\P\5.2\en.
            helpKeyPath = string.Format("HKEY_LOCAL_MACHINE\\{0}\\{1}\\{2}.{3}\\{4}", new object[] { @"SOFTWARE\ALRITRA\HelpSystem", sProductName, nMajorBuildNr, nMinorBuildNr, sLanguage });
            // Registry.GetValue returns null when the key does not exist and the default "" when
            // the value is missing. The "as string" cast also gives null for a non-string value,
            // so IsNullOrEmpty covers all three cases.
            helpApp = Microsoft.Win32.Registry.GetValue(helpKeyPath, "HelpApp", "") as string;
            if (string.IsNullOrEmpty(helpApp))
            {
                return false;
            }
            helpAppArgs = Microsoft.Win32.Registry.GetValue(helpKeyPath, "HelpAppArgs", "") as string;
            if (string.IsNullOrEmpty(helpAppArgs))
            {
                return false;
            }
            NativeMethods.SHELLEXECUTEINFO shellExecuteInfo = new NativeMethods.SHELLEXECUTEINFO();
            // cbSize must hold the marshaled size of the struct, or ShellExecuteEx fails.
            shellExecuteInfo.cbSize = System.Runtime.InteropServices.Marshal.SizeOf(shellExecuteInfo);
            // "runas" requests elevation, so the user may see a consent prompt; nShow 1 opens the
            // window normally.
            shellExecuteInfo.lpVerb = "runas";
            shellExecuteInfo.lpFile = helpApp;
            shellExecuteInfo.lpParameters = helpAppArgs;
            shellExecuteInfo.nShow = 1;
            // 64 asks ShellExecuteEx to return the new process's handle in hProcess, which is why
            // that field is checked below.
            shellExecuteInfo.fMask = 64u;
            bool started = NativeMethods.ShellExecuteEx(ref shellExecuteInfo);
            // The process handle is not kept, so it is closed at once.
            if (shellExecuteInfo.hProcess != IntPtr.Zero) CloseHandle(shellExecuteInfo.hProcess);
            return started;
        }

        /// <summary>
        /// Fields are laid out sequentially in native order. The strings are marshaled as LPTStr
        /// pointers so their width matches the CharSet.Auto entry point of ShellExecuteEx.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SHELLEXECUTEINFO
        {
            public int cbSize;

            public uint fMask;

            public IntPtr hwnd;

            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpVerb;

            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpFile;

            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpParameters;

            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpDirectory;

            public int nShow;

            public IntPtr hInstApp;

            public IntPtr lpIDList;

            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpClass;

            public IntPtr hkeyClass;

            public uint dwHotKey;

            public IntPtr hIcon;

            public IntPtr hProcess;
        }

        /// <summary>
        /// Flag values for SHGetFileInfo; only TypeName is passed in this file.
        /// </summary>
        [Flags]
        private enum SHGFI
        {
            Icon = 256,

            TypeName = 1024,

            SmallIcon = 1
        }

        /// <summary>
        /// szDisplayName and szTypeName are fixed inline buffers of 260 and 80 characters, so
        /// Marshal.SizeOf counts them as part of the struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;

            public int iIcon;

            public uint dwAttributes;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
            public string szDisplayName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
            public string szTypeName;
        }
    }
}
