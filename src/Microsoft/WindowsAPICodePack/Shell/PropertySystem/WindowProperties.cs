using System;
using System.Windows;
using System.Windows.Interop;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    /// <summary>
    /// Provides property setting operations on a window content
    /// </summary>
    public static class WindowProperties
    {
        /// <summary>
        /// Sets the given property value on the given property key.
        /// </summary>
        public static void SetWindowProperty(IntPtr windowHandle, PropertyKey propKey, String value)
        {
            TaskbarNativeMethods.SetWindowProperty(windowHandle, propKey, value);            
        }

        /// <summary>
        /// Sets the given property value on the given property key.
        /// </summary>
        public static void SetWindowProperty(Window window, PropertyKey propKey, String value)
        {
            // WindowInteropHelper.Handle is zero until the WPF window's source exists, so call
            // this only after the window has been initialized or shown.
            TaskbarNativeMethods.SetWindowProperty(new WindowInteropHelper(window).Handle, propKey, value);
        }
    }
}
