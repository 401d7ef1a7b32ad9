using System;
using System.Linq;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>
    /// Provides data for link click event raised on a task dialog.
    /// </summary>
    public class TaskDialogHyperlinkClickedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Instantiates a new Microsoft.WindowsAPICodePack.Dialogs.TaskDialogHyperlinkClickedEventArgs class.
        /// </summary>
        /// <param name="linkText">This str is the hypervlink string clicked on the taskdialog form</param>
        public TaskDialogHyperlinkClickedEventArgs(string linkText)
        {
            // The text is stored as given, including null or empty. The setter is public, so
            // handlers can replace it.
            this.LinkText = linkText;
        }
        /// <summary>
        /// This attribute stores the str to be referenced from several funtion parts
        /// </summary>
        public string LinkText { get; set; }
    }
}
