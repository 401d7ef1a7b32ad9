using Microsoft.WindowsAPICodePack.Interop;
using System.Globalization;
using Resources = Microsoft.WindowsAPICodePack.Resources.LocalizedMessages;

namespace Microsoft.WindowsAPICodePack.ApplicationServices
{
    /// <summary>
    /// Represents the recover settings as passed by the associated CLR Process through the IPC CLR Recovery Service
    /// </summary>   
    public class RecoverySettings
    {
        private RecoveryData recoveryData;

        private uint pingInterval;

        /// <summary>
        /// Neither argument is checked. ToString later dereferences data.Callback and data.State,
        /// so both must be non-null by then.
        /// </summary>
        public RecoverySettings(RecoveryData data, uint interval)
        {
            this.recoveryData = data;
            this.pingInterval = interval;
        }

        /// <summary>
        /// Recovery information provided by the CLR Process
        /// </summary>
        public RecoveryData RecoveryData
        {
            get { return this.recoveryData; }
        }

        /// <summary>
        /// Maximum amount of time to run recovery
        /// </summary>
        public uint PingInterval
        {
            get { return this.pingInterval; }
        }

        /// <summary>
        /// Overrides the ToString method
        /// </summary>
        /// <returns>This string represents the object</returns>
        public override string ToString()
        {
            // The invariant culture keeps the interval's formatting independent of the user's
            // locale. The localized format string receives three arguments: the callback method,
            // the state and the interval.
            return string.Format(CultureInfo.InvariantCulture,
                Resources.RecoverySettingsFormatString,
                this.recoveryData.Callback.Method.ToString(),
                this.recoveryData.State.ToString(),
                this.PingInterval);
        }
    }
}
