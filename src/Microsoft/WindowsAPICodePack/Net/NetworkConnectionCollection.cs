/*
 * Wraps an untyped sequence of native INetworkConnection items as a lazily produced sequence of
 * NetworkConnection wrappers. Each enumeration walks the stored source again and creates new
 * wrapper objects, rather than handing back ones made earlier.
 */
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace Microsoft.WindowsAPICodePack.Net
{
    /// <summary>
    /// This class contains a collection of <see cref="Microsoft.WindowsAPICodePack.Net.NetworkConnection"/>
    /// objects derived from the System.Net.NetworkInformation.NetworkInterface class. 
    /// </summary>
    public class NetworkConnectionCollection : IEnumerable<NetworkConnection>
    {
        #region private fields

        /// <summary>
        /// Kept as given, not copied. Both enumerators walk it afresh on every pass.
        /// </summary>
        private IEnumerable networkConnectionEnumerable;
        #endregion

        /// <summary>
        /// Initializes a new instance of the NetworkConnectionCollection class.
        /// </summary>
        internal NetworkConnectionCollection(IEnumerable networkConnectionEnumerable)
        {
            this.networkConnectionEnumerable = networkConnectionEnumerable;
        }

        #region IEnumerable<> Members
        
        [SuppressMessage("Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope", Justification = "Need to pass on NetworkConnection object")]
        public IEnumerator<NetworkConnection> GetEnumerator()
        {
            // The foreach casts each element to INetworkConnection, so an element of another type
            // throws InvalidCastException during enumeration. Wrappers are created one at a time
            // as the caller advances.
            foreach (INetworkConnection item in this.networkConnectionEnumerable)
            {
                yield return new NetworkConnection(item);
            }
        }
        #endregion
        
        #region IEnumerable Members
        
        [SuppressMessage("Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope", Justification = "Need to pass on NetworkConnection object")]
        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic path repeats the generic one, so non-generic callers get the same
            // fresh wrappers.
            foreach (INetworkConnection item in this.networkConnectionEnumerable)
            {
                yield return new NetworkConnection(item);
            }
        }
        #endregion
    }

}
