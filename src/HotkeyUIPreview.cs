/*
 * Declares the user32 and gdi32 entry points, sequential-layout structs and constants needed to
 * read the cursor and copy screen pixels into a bitmap. Nothing here runs by itself. A caller gets
 * a screen DC, makes a compatible DC and bitmap, selects the bitmap, copies pixels with BitBlt,
 * and then releases or deletes each handle it obtained.
 */
using System;
using System.Drawing;

using System.Runtime.InteropServices;

namespace GfxUIHotKeyMenu
{
    class HotkeyUIPreview
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public Int32 x;
            public Int32 y;
        }

        /// <summary>
        /// Before GetCursorInfo is called, cbSize must hold Marshal.SizeOf of this struct or the
        /// call fails. On success, flags is tested against CURSOR_SHOWING and hCursor holds the
        /// current cursor.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CURSORINFO
        {
            public Int32 cbSize;
            public Int32 flags;
            public IntPtr hCursor;
            public POINT ptScreenPos;
        }

        /// <summary>
        /// GetIconInfo fills hbmMask and hbmColor with new bitmaps that the caller owns and frees
        /// with DeleteObject.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ICONINFO
        {
            public bool fIcon;
            public int xHotspot;
            public int yHotspot;
            public IntPtr hbmMask;
            public IntPtr hbmColor;
        }

        /// <summary>
        /// BitBlt raster operation that copies source pixels unchanged. The SM_ values index
        /// GetSystemMetrics for the primary screen's width and height.
        /// </summary>
        public const int SRCCOPY = 0x00CC0020;
        public const int SM_CXSCREEN = 0;
        public const int SM_CYSCREEN = 1;
        public const int CURSOR_SHOWING = 0x00000001;

        [DllImport("user32.dll")]
        public static extern bool GetCursorInfo(out CURSORINFO pci);

        [DllImport("user32.dll")]
        public static extern IntPtr CopyIcon(IntPtr hIcon);

        [DllImport("user32.dll")]
        public static extern bool GetIconInfo(IntPtr hIcon, out ICONINFO piconinfo);

        /// <summary>
        /// Returns nonzero on success. SetLastError lets Marshal.GetLastWin32Error report why a
        /// call returned zero.
        /// </summary>
        [DllImport("user32", EntryPoint = "GetCursorPos", SetLastError = true)]
        public static extern Int32 GetCursorPos(ref Point lpPoint);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, string lpInitData);

        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(int nIndex);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr bmp);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// A DC from GetDC goes back through ReleaseDC, while DCs from CreateDC or
        /// CreateCompatibleDC are freed with DeleteDC.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(Int32 hWnd);

        [DllImport("gdi32.dll")]
        public static extern IntPtr DeleteDC(IntPtr hDc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int wDest, int hDest, IntPtr hdcSource, int xSrc, int ySrc, int RasterOp);

        [DllImport("user32.dll")]
        public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDc);
    }
}
