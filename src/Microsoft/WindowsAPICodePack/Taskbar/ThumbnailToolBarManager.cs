using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Microsoft.WindowsAPICodePack.Shell.Resources;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>
    /// A manager class for adding thumbnail toolbar buttons on Windows 7 Taskbar Program's tab preview. 
    /// There is only one instance per process.
    /// </summary>
    public class ThumbnailToolBarManager        
    {
        #region constructor
        /// <summary>
        /// Internal, so instances can only be created inside this library.
        /// </summary>
        internal ThumbnailToolBarManager() {}
        #endregion

        #region public methods
        /// <summary>
        /// Add custom thumbnail toolbar buttons for the specified window.
        /// </summary>
        /// <param name="windowHandle">Handle of the window to add custom thumbnail buttons.</param>
        /// <param name="buttons">Custom thumbnail toolbar buttons to add.</param>
        /// <exception cref="System.ComponentModel.Win32Exception">
        /// Failed to add thumbnail toolbar to the specified window.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="buttons"/> or one of the items in the <paramref name="buttons"/> is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <para><paramref name="buttons"/> contains more than 7 items.</para>
        /// <para>-or-</para> 
        /// <para>One of the items in <paramref name="buttons"/> is invalid.</para>
        /// </exception>
        ///<exception cref="System.ObjectDisposedException">
        ///One of the items in the <paramref name="buttons"/> is disposed.
        ///</exception>
        ///<exception cref="System.InvalidOperationException">
        ///<para>Specified window already has custom thumbnail toolbar buttons.</para>
        ///<para>-or-</para> 
        ///<para>There is already a thumbnail button with the same ID.</para>
        ///</exception>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Button")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void AddButtons(IntPtr windowHandle, params ThumbnailToolBarButton[] buttons)
        {
            // Verify window handle.
            if (windowHandle == IntPtr.Zero)
            {
                // A zero handle is rejected before the buttons are checked. When both arguments
                // are bad, the handle error is the one reported.
                throw new ArgumentException(LocalizedMessages.ThumbnailManagerInvalidHandle, "windowHandle");
            }

            // Verify thumbnail buttons.
            VerifyButtons(buttons);

            // Try adding the buttons.
            TaskbarWindowManager.AddThumbnailButtons(windowHandle, buttons);            
        }

        /// <summary>
        /// Adds custom thumbnail toolbar buttons for the window that the specified control is on.
        /// </summary>
        /// <param name="control">A control on the window to add custom thumbnail buttons.</param>
        /// <param name="buttons">Custom thumbnail toolbar buttons to add.</param>
        /// <exception cref="System.ComponentModel.Win32Exception">
        /// Failed to add thumbnail toolbar to the specified window.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="control"/> is null.</para>
        /// <para>-or-</para> 
        /// <paramref name="buttons"/> or one of the items in the <paramref name="buttons"/> is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <para><paramref name="buttons"/> contains more than 7 items.</para>
        /// <para>-or-</para> 
        /// <para>One of the items in <paramref name="buttons"/> is invalid.</para>
        /// </exception>
        ///<exception cref="System.ObjectDisposedException">
        ///One of the items in the <paramref name="buttons"/> is disposed.
        ///</exception>
        ///<exception cref="System.InvalidOperationException">
        ///<para>Specified window already has custom thumbnail toolbar buttons.</para>
        ///<para>-or-</para> 
        ///<para>There is already a thumbnail button with the same ID.</para>
        ///</exception>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Button")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void AddButtons(UIElement control, params ThumbnailToolBarButton[] buttons)
        {
            // The control is checked before the buttons, so a null control is reported even when
            // the button array is also invalid.
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            VerifyButtons(buttons);

            // Both overloads run VerifyButtons first, so TaskbarWindowManager never receives an
            // empty array or more than seven buttons.
            TaskbarWindowManager.AddThumbnailButtons(control, buttons);            
        }
        #endregion

        #region private methods
        /// <summary>
        /// Only the array itself is checked here. Null and empty fail with the same
        /// ArgumentException, and too many items fail with a different message.
        /// </summary>
        private static void VerifyButtons(params ThumbnailToolBarButton[] buttons)
        {
            if (buttons == null || buttons.Length == 0)
            {
                throw new ArgumentException(LocalizedMessages.ThumbnailToolbarManagerNullEmptyArray, "buttons");
            }

            // Seven is the most buttons a taskbar preview holds. Eight or more fail before any
            // button is added.
            if (buttons.Length > 7)
            {
                throw new ArgumentException(LocalizedMessages.ThumbnailToolbarManagerMaxButtons, "buttons");
            }
        }
        #endregion
    }
}
