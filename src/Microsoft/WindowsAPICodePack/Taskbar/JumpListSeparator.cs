using System;
using System.Runtime.InteropServices;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>
    /// Defines an item to be shown in a <see cref="JumpListCustomCategory"/>.
    /// </summary>
    public abstract class JumpListTask
    {
        /// <summary>
        /// Native shell link
        /// </summary>
        internal abstract IShellLinkW NativeShellLink { get; }
        protected JumpListTask(){}

        
    }

    /// <summary>
    /// Represents a separator in the list
    /// </summary>
    public class JumpListSeparator : JumpListTask, IDisposable
    {
        internal static PropertyKey PKEY_AppUserModel_IsDestListSeparator = SystemProperties.System.AppUserModel.IsDestinationListSeparator;

        private IPropertyStore nativePropertyStore;
        private IShellLinkW nativeShellLink;

        internal override IShellLinkW NativeShellLink
        {
            // Each read releases the previous link and store and builds new ones, so a link
            // obtained earlier becomes unusable after the next read.
            get
            {
                if (nativeShellLink != null)
                {
                    Marshal.ReleaseComObject(nativeShellLink);
                    nativeShellLink = null;
                }
                
                nativeShellLink = (IShellLinkW)new CShellLink();
                
                if (nativePropertyStore != null)
                {
                    Marshal.ReleaseComObject(nativePropertyStore);
                    nativePropertyStore = null;

                }

                // The store is the same COM object as the link seen through another interface;
                // both fields refer to it.
                nativePropertyStore = (IPropertyStore)nativeShellLink;

                using (MS.WindowsAPICodePack.Internal.PropVariant pv = new MS.WindowsAPICodePack.Internal.PropVariant(true))
                {
                    // Setting IsDestinationListSeparator to true is what makes the shell draw this
                    // link as a separator.
                    MS.WindowsAPICodePack.Internal.HResult hr = nativePropertyStore.SetValue(ref PKEY_AppUserModel_IsDestListSeparator, pv);
                    if(!MS.WindowsAPICodePack.Internal.CoreErrorHelper.Succeeded(hr))
                     {
                        throw new ShellException(hr);
                     }
                    // Commit is needed for the property to take effect; its result is not checked.
                    nativePropertyStore.Commit();
                }

                return nativeShellLink;
            }
        }
        /// <summary>
        /// Releases all resources used by this <see cref="JumpListSeparator"/> class.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Runs from the finalizer too, so it only touches the COM fields and sets them to null
            // so a second call does nothing.
            if (nativePropertyStore != null)
            {
                Marshal.ReleaseComObject(nativePropertyStore);
                nativePropertyStore = null;
            }

            if (nativeShellLink != null)
            {
                Marshal.ReleaseComObject(nativeShellLink);
                nativeShellLink = null;
            }
        }
        #region IDisposable Members
/// <summary>
/// Releases all resources used by this <see cref="JumpListSeparator"/> class.
/// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
/// <summary>
/// Releases unmanaged resources and performs other cleanup operations before the<c>JumpListSeparator</c> is reclaimed by garbage collection.
/// </summary>
        ~JumpListSeparator()
        {
            Dispose(false);
        }
    }
}
