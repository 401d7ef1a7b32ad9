using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace MS.WindowsAPICodePack.Internal
{
    /// <summary>
    /// Provides a base class for classes that wraps Win32 handles that are freed using the specific freeing function. If the handle is null (IsInvalid case), the
    /// freeing function is not called.
    /// </summary>
    public abstract class ZeroInvalidHandle : SafeHandle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZeroInvalidHandle"/> class.
        /// </summary>
        protected ZeroInvalidHandle() : base(IntPtr.Zero, true)
        {
        }

        /// <summary>
        /// checks if handle is IntPtr.Zero
        /// </summary>
        public override bool IsInvalid
        {
            // Zero is the only invalid value, and the base constructor starts the handle at zero,
            // so a handle that was never set is not released.
            get { return handle == IntPtr.Zero; }
        }

    }
}
