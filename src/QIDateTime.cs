/*
 * Parses a date-time string into a DateTime plus a display string in the current culture, and
 * separately reads the link timestamp from an assembly's PE file header. The constructor trims the
 * fractional seconds, parses the fixed pattern, and shows midnight values as a date only.
 * GetBuildDateTime follows the offset in the DOS header to the COFF header and converts its
 * seconds-since-1970 stamp to local time.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace QIOutlookAddIn
{
    /// <summary>
    /// Datumový objekt
    /// </summary>
    internal class QIDateTime
    {
        public DateTime DT;
        public String Str;

        public QIDateTime(string sDateTime)
        {
            if (!string.IsNullOrEmpty(sDateTime))
            {
                // Everything from the last dot on is removed, so a value ending in 14:03:07.250
                // ends in 14:03:07.
                int iSide = sDateTime.LastIndexOf('.');
                if (iSide >= 0)
                    sDateTime = sDateTime.Remove(iSide); //6.5.2025 zatím zkracuju na sekundy
                Str = sDateTime;
                // Throws FormatException when the rest does not match the pattern exactly; a null
                // or empty input skips parsing, which leaves DT at MinValue and Str null.
                DT = DateTime.ParseExact(sDateTime, "yyyy-MM-dd HH:mm:ss", null);
                // A time of exactly 00:00:00 is shown with the short date pattern only; any other
                // time uses the general pattern with long time.
                if (DT.Hour == 0 && DT.Minute == 0 && DT.Second == 0)
                    Str = DT.ToString("d"); //encja plugin neumí přijímat čas 0:0:0 ale jenom datum 
                else
                    Str = DT.ToString("G"); //v jiné kultuře si neví vyhrknout jinak - local format
            }
            else
                DT = DateTime.MinValue;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct IMAGE_FILE_HEADER
        {
            public ushort Machine;
            public ushort NumberOfSections;
            public uint TimeDateStamp;
            public uint PointerToSymbolTable;
            public uint NumberOfSymbols;
            public ushort SizeOfOptionalHeader;
            public ushort Characteristics;
        };

        public static System.DateTime GetBuildDateTime(Assembly assembly)
        {
            if (System.IO.File.Exists(assembly.Location))
            {
                // At least four bytes, because the same buffer first receives the 32-bit header
                // offset.
                var buffer = new byte[Math.Max(Marshal.SizeOf(typeof(IMAGE_FILE_HEADER)), 4)];
                using (var fileStream = new System.IO.FileStream(assembly.Location, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // Offset 0x3C of the DOS header holds the file offset of the PE signature.
                    fileStream.Position = 0x3C;
                    fileStream.Read(buffer, 0, 4);
                    fileStream.Position = BitConverter.ToUInt32(buffer, 0); // COFF header offset
                    // Reading past the four signature bytes makes the next read start at the COFF
                    // file header.
                    fileStream.Read(buffer, 0, 4); // "PE\0\0"
                    fileStream.Read(buffer, 0, buffer.Length);
                }
                // Pinning keeps the array in place while PtrToStructure reads it through a raw
                // address.
                var pinnedBuffer = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                try
                {
                    // Get Header Struture
                    var coffHeader = (IMAGE_FILE_HEADER)Marshal.PtrToStructure(pinnedBuffer.AddrOfPinnedObject(), typeof(IMAGE_FILE_HEADER));

                    // Extract Information
                    var t = new DateTime(1970, 1, 1) + new TimeSpan(coffHeader.TimeDateStamp * TimeSpan.TicksPerSecond);
                    // The stamp counts seconds since 1970 and is treated as UTC, so a value of
                    // 86400 gives one day after the epoch before this shift to local time.
                    return TimeZone.CurrentTimeZone.ToLocalTime(t);
                }
                finally
                {
                    pinnedBuffer.Free();
                }
            }
            // When no file exists at the assembly's location, for example when Location is empty,
            // the epoch itself is returned.
            return new System.DateTime(1970, 1, 1);
        }
    }
}
