using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace TORTEZA.Writer.SysWriterCommon
{
    public enum Mode
    {
        CREATE,
        APPEND
    }

    /// <summary>
    /// How a writer is made: the output path (its folder is the destination), whether to create
    /// or append, the size limit and the output flavour.
    /// </summary>
    public class CreateWriterParams
    {
        public string p_strPath { get; set; }
        public Mode objMode { get; set; }
        public long SizeLimit { get; set; }
        public bool IsHtml { get; set; }
        public bool UseMboxWriterForThunderbird { get; set; }
    }

    /// <summary>
    /// Opens files through the Windows API, which takes "\\?\" paths longer than MAX_PATH.
    /// Elsewhere the call throws, and callers handle that.
    /// </summary>
    public static class FilePathCreation
    {
        [Flags]
        public enum EFileAccess : uint
        {
            GenericWrite = 0x40000000
        }

        [Flags]
        public enum EFileShare : uint
        {
            None = 0
        }

        public enum ECreationDisposition : uint
        {
            CreateAlways = 2,
            OpenAlways = 4
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern SafeFileHandle CreateFile(string lpFileName, EFileAccess dwDesiredAccess, EFileShare dwShareMode,
            IntPtr lpSecurityAttributes, ECreationDisposition dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);
    }
}
