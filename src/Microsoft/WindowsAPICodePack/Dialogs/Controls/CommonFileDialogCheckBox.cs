using System;
using MS.WindowsAPICodePack.Internal;

namespace Microsoft.WindowsAPICodePack.Dialogs.Controls
{
    /// <summary>
    /// Represents a check button control.
    /// </summary>
    public class CommonFileDialogCheckBox : CommonFileDialogProminentControl
    {
        /// <summary>
        /// This is the managed copy of the state. It supplies the initial value when the control is
        /// added to the dialog.
        /// </summary>
        bool isChecked;

        /// <summary>
        /// Event raised when the IsChecked property value is changed
        /// </summary>
        public event EventHandler CheckedChanged = delegate { };

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonFileDialogCheckBox"/> class.
        /// </summary>
        public CommonFileDialogCheckBox()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonFileDialogCheckBox"/> class.
        /// </summary>
        /// <param name="text">The text of the control.</param>
        public CommonFileDialogCheckBox(string text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonFileDialogCheckBox"/> class.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="text">The text of the control.</param>
        public CommonFileDialogCheckBox(string name, string text)
            : base(name, text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonFileDialogCheckBox"/> class.
        /// </summary>
        /// <param name="text">The text of the control.</param>
        /// <param name="isChecked">Indicates the IsChecked property value.</param>
        public CommonFileDialogCheckBox(string text, bool isChecked)
            : base(text)
        {
            this.isChecked = isChecked;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonFileDialogCheckBox"/> class.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="text">The text of the control.</param>
        /// <param name="isChecked">Indicates the IsChecked property value.</param>
        public CommonFileDialogCheckBox(string name, string text, bool isChecked)
            : base(name, text)
        {
            this.isChecked = isChecked;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the check box is currently checked.
        /// </summary>
        /// <value><b>true</b> if the button is checked; otherwise, <b>false</b>.</value>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                // Only a real change is forwarded through ApplyPropertyChange. Setting the same
                // value again does nothing.
                if (isChecked != value)
                {
                    isChecked = value;
                    ApplyPropertyChange("IsChecked");
                }
            }
        }

        /// <summary>
        /// The event is raised only while the control is enabled. CheckedChanged starts as an empty
        /// delegate, so invoking it never meets null.
        /// </summary>
        internal void RaiseCheckedChangedEvent()
        {
            if (Enabled)
            {
                CheckedChanged(this, EventArgs.Empty);
            }
        }

        internal override void Attach(IFileDialogCustomize dialog)
        {
            // The check button must be added under Id first. MakeProminent and the property
            // updates below refer to that Id.
            dialog.AddCheckButton(Id, Text, isChecked);

            if (IsProminent)
            {
                dialog.MakeProminent(Id);
            }

            // This pushes the current IsChecked to the dialog again now that the control exists
            // there, then syncs the remaining properties.
            ApplyPropertyChange("IsChecked");

            SyncUnmanagedProperties();
        }
    }
}
