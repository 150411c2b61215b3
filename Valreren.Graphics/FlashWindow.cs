using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Valreren.Graphics
{
    /// <summary>
    /// Static helpers that flash a window's caption and taskbar button.
    /// </summary>
    public sealed class FlashWindow
    {
        // prevent creation, this class only holds static util methods
        private FlashWindow()
        {
        }


        /// <summary>
        /// P/Invoke declarations for User32, kept private to this class.
        /// </summary>
        private class NativeMethods
        {
            /// <summary>
            /// FlashWindow is simpler than FlashWindowEx
            /// </summary>
            [DllImport("User32.dll")]
            public static extern Int32 FlashWindow(IntPtr hwnd, Int32 bInvert);


            /// <summary>
            /// structure used to set the flash info
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct FLASHWINFO
            {
                /// <summary>
                /// Field order and types follow the native FLASHWINFO layout that sequential
                /// marshalling copies, so reordering them breaks the call.
                /// </summary>
                public UInt32 cbSize;
                public IntPtr hwnd;
                public Int32 dwFlags;
                public UInt32 uCount;
                public Int32 dwTimeout;
            }


            private NativeMethods()
            {
            }


            /// <summary>
            /// flashes the window as described by the given flash info
            /// </summary>
            [DllImport("User32.dll")]
            public static extern Int32 FlashWindowEx(ref FLASHWINFO pfwi);
        }


        /// <summary>Will flash one time to the given window</summary>
        public static void FlashOnce(IntPtr handle)
        {
            // A non-zero bInvert toggles the caption once.
            NativeMethods.FlashWindow(handle, 1);
        }


        /// <summary>Start  flash to an infinity time.</summary>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public static void StartFlash(IntPtr handle)
        {
            NativeMethods.FLASHWINFO info = new NativeMethods.FLASHWINFO();

            // FlashWindowEx needs cbSize set to the marshalled size of the structure.
            info.cbSize = Convert.ToUInt32(Marshal.SizeOf(typeof(NativeMethods.FLASHWINFO)));
            info.hwnd = handle;

            // start flashing all of it
            info.dwFlags = (Int32)FLASHWINFOFLAGS.FLASHW_ALL + (Int32)FLASHWINFOFLAGS.FLASHW_TIMERNOFG;

            // stop it when the form is focused
            info.dwTimeout = 0;
            // dwFlags is 3 + 12 = 15, so caption and taskbar button flash until the window comes
            // to the foreground. A dwTimeout of 0 uses the default cursor blink rate.
            NativeMethods.FlashWindowEx(ref info);
        }


        /// <summary>Stop flashing n the given window</summary>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public static void StopFlash(IntPtr handle)
        {
            NativeMethods.FLASHWINFO info = new NativeMethods.FLASHWINFO();

            info.cbSize = Convert.ToUInt32(Marshal.SizeOf(typeof(NativeMethods.FLASHWINFO)));
            info.hwnd = handle;

            // prepare to stop flashing
            info.dwFlags = (Int32)FLASHWINFOFLAGS.FLASHW_STOP;
            info.dwTimeout = 0;

            // do it
            NativeMethods.FlashWindowEx(ref info);
        }


        private enum FLASHWINFOFLAGS
        {
            FLASHW_STOP, // 0
            FLASHW_CAPTION, // 1
            FLASHW_TRAY, // 2
            FLASHW_ALL, // 3
            FLASHW_TIMER, // 4
            /// <summary>
            /// These are bit flags. 3 and 12 share no bits, so adding them equals OR-ing them.
            /// </summary>
            FLASHW_TIMERNOFG = 12,
        }
    }
}
