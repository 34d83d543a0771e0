/*
 * Every public method forwards to the private extern of the same name and signature in Native. The
 * runtime binds each extern only on its first call, so a missing library or entry point surfaces
 * at that call as DllNotFoundException or EntryPointNotFoundException. The filter catches only
 * those two, and any other exception still reaches the caller.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Keyboard
{
    /// <summary>
    /// Shell, list view and theme calls of Frm_Dialog. Where shell32, user32, comctl32 or
    /// uxtheme do not exist, the calls still answer: the display name is the file or folder name
    /// (the path itself for a root), there is no icon, and the other calls do nothing.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Bit flags OR-ed into uFlags of SHGetFileInfo; the fallback reads only SHGFI_DISPLAYNAME,
        /// to decide whether to fill szDisplayName.
        /// </summary>
        public const uint SHGFI_SYSICONINDEX = 0x4000;
        public const uint SHGFI_SMALLICON = 0x1;
        public const uint SHGFI_DISPLAYNAME = 0x200;
        public const uint LVM_SETIMAGELIST = 0x1003;
        public const int LVSIL_SMALL = 1;

        /// <summary>
        /// Marshaled by value, so the field order and the fixed lengths of 260 and 80 characters
        /// must match the native structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        /// <summary>
        /// pszPath must not be null, because the fallback calls TrimEnd on it.
        /// </summary>
        public static IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags)
        {
            try
            {
                return Native.SHGetFileInfo(pszPath, dwFileAttributes, ref psfi, cbFileInfo, uFlags);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // The icon fields are cleared so that no icon is used; the return value is
                // IntPtr.Zero either way.
                psfi.hIcon = IntPtr.Zero;
                psfi.iIcon = 0;
                if ((uFlags & SHGFI_DISPLAYNAME) != 0)
                {
                    // Separators are trimmed first: for "parts/" the name becomes "parts", while
                    // for "/" the trimmed string is empty, the name is empty and the display name
                    // stays "/".
                    string name = Path.GetFileName(pszPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                    psfi.szDisplayName = String.IsNullOrEmpty(name) ? pszPath : name;
                }
                return IntPtr.Zero;
            }
        }

        public static IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            try
            {
                return Native.SendMessage(hWnd, msg, wParam, lParam);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return IntPtr.Zero;
            }
        }

        public static bool ImageList_Destroy(IntPtr himl)
        {
            try
            {
                return Native.ImageList_Destroy(himl);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return false;
            }
        }

        public static int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList)
        {
            try
            {
                return Native.SetWindowTheme(hWnd, pszSubAppName, pszSubIdList);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Private, so callers reach the externs only through the wrappers above.
        /// </summary>
        private static class Native
        {
            [DllImport("shell32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

            /// <summary>
            /// The Win32 BOOL is four bytes, so the return is marshaled explicitly as Bool.
            /// </summary>
            [DllImport("comctl32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool ImageList_Destroy(IntPtr himl);

            /// <summary>
            /// SetWindowTheme exists only with wide-character strings, hence CharSet.Unicode rather
            /// than Auto.
            /// </summary>
            [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
            public static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);
        }
    }
}
