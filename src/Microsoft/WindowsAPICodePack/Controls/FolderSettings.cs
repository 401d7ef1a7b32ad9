/*
 * Holds a folder view mode and its options in a sequential, 4-byte-packed layout for marshaling.
 */
using System.Runtime.InteropServices;

namespace Microsoft.WindowsAPICodePack.Controls
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    class FolderSettings
    {
        public FolderViewMode ViewMode;
        public FolderOptions Options;
    }
}
