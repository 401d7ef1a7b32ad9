namespace Microsoft.WindowsAPICodePack.Taskbar
{
    using Microsoft.WindowsAPICodePack.Shell;

    /// <summary>
    /// Represents an item in a user's Jump List.
    /// </summary>
    public class JumpListItem : ShellFile, IJumpListItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="path">Path to the file. 
        /// Can be absolute path, relative path or a Shell parsing name.
        /// </param>
        public JumpListItem(string path) : base(path) { }

        /// <summary>
        /// The file path represented by this item.
        /// </summary>
        public new string Path
        {
            get { return base.Path; }
            // Setting writes ParsingName while reading returns base Path, so the getter reflects
            // whatever ShellFile derives from the new parsing name.
            set { base.ParsingName = value; }
        }
    }
}
