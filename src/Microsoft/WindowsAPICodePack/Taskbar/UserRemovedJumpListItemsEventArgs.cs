using System;
using System.Collections.Generic;
using System.Collections;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>
    /// Provides data for the events fired when the user removes items from the pinned section of jump list.
    /// </summary>
    public class UserRemovedJumpListItemsEventArgs: EventArgs
    {
        /// <summary>
        /// Removed items
        /// </summary>
        private readonly IEnumerable _removedItems;
        /// <summary>
        /// The sequence is kept as given and not copied, so later changes to it show through
        /// RemovedItems.
        /// </summary>
        internal UserRemovedJumpListItemsEventArgs(IEnumerable RemovedItems)
        {
            _removedItems = RemovedItems;
        }

/// <summary>
/// Gets the <see cref="System.Collections.ICollection"/>  removed items.
/// </summary>
        public IEnumerable RemovedItems
        {
            get
            {
                return _removedItems;
            }
        }
    }
}
