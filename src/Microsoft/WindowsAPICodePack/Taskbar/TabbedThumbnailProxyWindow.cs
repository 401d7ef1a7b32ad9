/*
 * A 1×1 pixel Windows Forms window gives a TabbedThumbnail a window handle to hand to the taskbar,
 * exposed through WindowToTellTaskbarAbout. Each incoming message is first offered to
 * TaskbarWindowManager.DispatchMessage with the preview's TaskbarWindow. Normal Form handling runs
 * only when that dispatch does not handle the message, except for destroy and close messages.
 * Disposing the window also disposes the TabbedThumbnail it holds.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <remarks/>
    internal sealed class TabbedThumbnailProxyWindow : Form, IDisposable
    {
        private const int WM_DESTROY = 0x0002;
        private const int WM_NCDESTROY = 0x0082;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_CLOSE = 0xF060;

        internal TabbedThumbnailProxyWindow(TabbedThumbnail preview)
        {
            TabbedThumbnail = preview;

            // arbitrary sizes that we're not going to ever make visible
            Size = new System.Drawing.Size(1, 1);

            if (!string.IsNullOrEmpty(preview.Title))
            {
                Text = preview.Title;
            }

            if (preview.WindowsControl != null)
            {
                WindowsControl = preview.WindowsControl;
            }
        }

        internal TabbedThumbnail TabbedThumbnail { get; private set; }

        internal UIElement WindowsControl { get; private set; }

        internal IntPtr WindowToTellTaskbarAbout { get { return Handle; } }

        /// <remarks/>
        protected override void WndProc(ref Message m)
        {
            // Stays false when no TabbedThumbnail is set, so every message then goes to the base
            // handler.
            bool msgHandled = false;

            if (TabbedThumbnail != null)
            {
                msgHandled = TaskbarWindowManager.DispatchMessage(ref m, TabbedThumbnail.TaskbarWindow);
            }

            // destroy, ncdestroy and close always go to the base class
            if (m.Msg == WM_DESTROY ||
                m.Msg == WM_NCDESTROY ||
                (m.Msg == WM_SYSCOMMAND && (int)m.WParam == SC_CLOSE))
            {
                // Runs even when DispatchMessage reported the message handled, so the Form still
                // tears down or closes its handle.
                base.WndProc(ref m);
                return;
            }

            // pass the original message along to its original window handler
            if (!msgHandled)
            {
                base.WndProc(ref m);
            }
        }

        /// <remarks/>
        ~TabbedThumbnailProxyWindow()
        {
            Dispose(false);
        }

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <remarks/>
        protected override void Dispose(bool disposing)
        {
            // The finalizer path passes false, so it leaves the TabbedThumbnail undisposed and
            // only calls the base class.
            if (disposing)
            {
                // Dispose managed objects
                if (TabbedThumbnail != null)
                {
                    TabbedThumbnail.Dispose();
                }
                // After this, WndProc stops dispatching later messages, such as WM_DESTROY, to the
                // taskbar manager.
                TabbedThumbnail = null;
                WindowsControl = null;
            }
            base.Dispose(disposing);
        }
    }
}
