using System;
using System.Globalization;
using System.Text;

namespace GfxUIHotKeyMenu
{
    /// <summary>
    /// The kernel32 calls of the same names, answered through the framework so that they also run
    /// where kernel32 is not there.
    /// </summary>
    class Win32API
    {
        public static uint GetSystemDirectory(StringBuilder lpBuffer, int uSize)
        {
            lpBuffer.Append(Environment.SystemDirectory);
            return (uint)lpBuffer.Length;
        }

        public static ushort GetSystemDefaultLangID()
        {
            return (ushort)CultureInfo.InstalledUICulture.LCID;
        }
    }
}
