using System.Windows;
using System.Windows.Controls;

namespace Microsoft.WindowsAPICodePack.Dialogs.Controls
{
    /// <summary>
    /// Represents encapsulated text box control in the task dialog.
    /// </summary>
    public class CommonFileDialogTextBox : CommonFileDialogControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommonFileDialogTextBox"/> class.
        /// </summary>
        public CommonFileDialogTextBox() : base(string.Empty)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonFileDialogTextBox"/> class.
        /// </summary>
        /// <param name="text">Text of the control.</param>
        public CommonFileDialogTextBox(string text) : base(text)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonFileDialogTextBox"/> class.
        /// </summary>
        /// <param name="name">Name of control.</param>
        /// <param name="text">Text of the control.</param>
        public CommonFileDialogTextBox(string name, string text) : base(name, text)
        { }

        /// <summary>
        /// Represents whether dialog is in closed state or not.
        /// </summary>
        /// <remarks>
        /// Closed state is differ from the Closed event. In closed event - the dialog may still not be closed.
        /// </remarks>
        internal bool Closed { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public override string Text
        {
            get
            {
                // we will only read back text if the dialog has closed
                // otherwise we will just return whatever the user has
                // instead of overwriting it with what we get
                // back from the COM object (which is the original text)
                if (!Closed)
                {
                    // While the dialog is open, the cached text is first refreshed from the native
                    // edit box, so the getter returns what the user has typed so far. Once Closed
                    // is set, the last cached value is returned unchanged.
                    SyncValue();
                }

                return base.Text;
            }
            set
            {
                // if we are in the middle of having a dialog shown, then change it
                // otherwise do not set the dialog value, as it will be default when
                // the dialog appears again
                if (this.customizedDialog != null)
                {
                    // The native edit box is updated only while a dialog is attached. base.Text is
                    // always stored, so the next Attach creates the box with this value.
                    this.customizedDialog.SetEditBoxText(Id, value);
                }

                base.Text = value;
            }
        }

        /// <summary>
        /// Creates the control.
        /// </summary>
        /// <param name="dialog">COM customizable dialog.</param>
        internal override void Attach(IFileDialogCustomize dialog)
        {
            // The edit box is created with the current Text, so a value set before the dialog is
            // shown becomes its initial content.
            dialog.AddEditBox(Id, Text);

            // save a local reference of the customized dialog 
            // so we can fetch values as needed from events
            customizedDialog = dialog;

            // sync the user defined properties to the native dialog
            SyncUnmanagedProperties();
            // reset it to be false
            this.Closed = false;
        }


        /// <summary>
        /// Static COM customizable dialog that is used to update value of the control
        /// whenever text of the control is changed.
        /// </summary>
        IFileDialogCustomize customizedDialog;

        /// <summary>
        /// Gets the value directly from the COM object, bypassing the
        /// wrapper's cached value.
        /// </summary>
        internal void SyncValue()
        {
            // Before the first Attach there is no native dialog, and the cached text stays as it
            // is.
            if (this.customizedDialog != null)
            {
                string text;
                this.customizedDialog.GetEditBoxText(Id, out text);
                base.Text = text;
            }
        }
    }
}
