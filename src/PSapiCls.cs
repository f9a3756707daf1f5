/*
 * Declares four psapi.dll functions for inspecting a process: listing its module handles and
 * reading a module's full path, a module's base name, or the process image file name.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace QIOutlookAddIn
{
    class PSapiCls
    {
        /// <summary>
        /// needed receives the number of bytes that all handles need, so a caller compares it with
        /// size to learn whether the array was big enough.
        /// </summary>
        [DllImport("psapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool EnumProcessModules(IntPtr processHandle, IntPtr[] moduleHandles, int size, ref int needed);
        /// <summary>
        /// With SetLastError set, a failure can be read through Marshal.GetLastWin32Error; the int
        /// results are character counts written into the StringBuilder, and zero means failure.
        /// </summary>
        [DllImport("psapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetModuleFileNameEx(IntPtr processHandle, IntPtr moduleHandle, [Out] StringBuilder lpBaseName, [In][MarshalAs(UnmanagedType.U4)] int nSize);
        [DllImport("psapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetModuleBaseName(IntPtr processHandle, IntPtr moduleHandle, StringBuilder lpBaseName, int size);
        [DllImport("psapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetProcessImageFileName(IntPtr processHandle, StringBuilder lpImageFileName, int size);
    }
}
