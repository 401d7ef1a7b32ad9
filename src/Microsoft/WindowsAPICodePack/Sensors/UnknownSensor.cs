namespace Microsoft.WindowsAPICodePack.Sensors
{
    /// <summary>
    /// This type is useful for a sensor that is unknown to us.
    /// </summary>
    public class UnknownSensor : Sensor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnknownSensor"/> class.
        /// </summary>
        public UnknownSensor()
            : base()
        {
        }
    }
}
