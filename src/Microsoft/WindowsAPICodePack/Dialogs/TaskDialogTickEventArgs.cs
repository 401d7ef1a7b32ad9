using System;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>
    /// Provides data for the Tick event of a <see cref="TaskDialog"/>.
    /// </summary>
    public class TaskDialogTickEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskDialogTickEventArgs"/> class.
        /// </summary>
        /// <param name="ticks">A tick count that specifies the elapsed time from when the Timer 
        /// started, in milliseconds.</param>
        public TaskDialogTickEventArgs(int ticks)
        {
            // Set properties.
            this.Ticks = ticks;
        }

        /// <summary>
        /// Gets the tick count (milliseconds) for this notification.
        /// </summary>
        public int Ticks { get; private set; }
    }
}
