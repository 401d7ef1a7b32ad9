// Platzhalter (Stand-in) für die Taskleiste der Windows-Shell: er merkt sich die
// Vorschauschaltflächen je Fenster, zeigt aber weder sie noch einen Fortschritt an.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using Microsoft.WindowsAPICodePack.Shell.Resources;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState
    {
        NoProgress,
        Indeterminate,
        Normal,
        Error,
        Paused
    }

    public class TaskbarManager
    {
        private static TaskbarManager instance;
        private ThumbnailToolBarManager thumbnailToolBars;

        public static TaskbarManager Instance
        {
            get { return instance ?? (instance = new TaskbarManager()); }
        }

        /// <summary>
        /// Vorschauschaltflächen gibt es ab Windows 7.
        /// </summary>
        public static bool IsPlatformSupported
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 1); }
        }

        public ThumbnailToolBarManager ThumbnailToolBars
        {
            get { return thumbnailToolBars ?? (thumbnailToolBars = new ThumbnailToolBarManager()); }
        }

        /// <summary>
        /// Empty body, as in SetProgressValue: the Code Pack shows the state and value on the
        /// window's taskbar button, this stub drops every argument.
        /// </summary>
        public void SetProgressState(TaskbarProgressBarState state, IntPtr windowHandle)
        {
        }

        public void SetProgressValue(int currentValue, int maximumValue, IntPtr windowHandle)
        {
        }
    }

    public class ThumbnailButtonClickedEventArgs : EventArgs
    {
    }

    public sealed class ThumbnailToolBarButton
    {
        public ThumbnailToolBarButton(Icon icon, string tooltip)
        {
            Icon = icon;
            Tooltip = tooltip;
            Enabled = true;
        }

#pragma warning disable 67 // nur die Shell löst Click aus, und die fehlt hier
        public event EventHandler<ThumbnailButtonClickedEventArgs> Click;
#pragma warning restore 67

        public Icon Icon { get; set; }

        public string Tooltip { get; set; }

        public bool Enabled { get; set; }
    }

    internal static class TaskbarWindowManager
    {
        private static readonly Dictionary<object, ThumbnailToolBarButton[]> Schaltflächen = new Dictionary<object, ThumbnailToolBarButton[]>();

        internal static void AddThumbnailButtons(IntPtr windowHandle, ThumbnailToolBarButton[] buttons)
        {
            Hinzufügen(windowHandle, buttons);
        }

        internal static void AddThumbnailButtons(UIElement control, ThumbnailToolBarButton[] buttons)
        {
            Hinzufügen((object)Window.GetWindow(control) ?? control, buttons);
        }

        private static void Hinzufügen(object fenster, ThumbnailToolBarButton[] buttons)
        {
            if (Schaltflächen.ContainsKey(fenster))
            {
                throw new InvalidOperationException(LocalizedMessages.ThumbnailManagerButtonsAlreadyAdded);
            }
            Schaltflächen.Add(fenster, buttons);
        }
    }
}

namespace Microsoft.WindowsAPICodePack.Shell.Resources
{
    internal static class LocalizedMessages
    {
        internal const string ThumbnailManagerInvalidHandle = "The window handle is not valid.";
        internal const string ThumbnailToolbarManagerNullEmptyArray = "At least one thumbnail toolbar button is needed.";
        internal const string ThumbnailToolbarManagerMaxButtons = "A window can hold at most seven thumbnail toolbar buttons.";
        internal const string ThumbnailManagerButtonsAlreadyAdded = "The window already has thumbnail toolbar buttons.";
    }
}
