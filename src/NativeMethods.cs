using System;

using System.Runtime.InteropServices;

namespace GfxUIHotKeyMenu
{
    class NativeMethods
    {
        /// <summary>
        /// Returns IntPtr.Zero when no window has this class and window name.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindowW(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool PostMessageW(int hWnd, int Msg, int wParam, int lParam);
    }
}
