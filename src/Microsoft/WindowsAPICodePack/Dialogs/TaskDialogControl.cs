using MS.WindowsAPICodePack.Internal;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>
    /// Represents a task dialog control.
    /// </summary>
    public abstract class TaskDialogControl : DialogControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskDialogControl" /> class.
        /// </summary>
        protected TaskDialogControl()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskDialogControl" /> class.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        protected TaskDialogControl(string name)
          : base(name)
        {
        }
    }
}
