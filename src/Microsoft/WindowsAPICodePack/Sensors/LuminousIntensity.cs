/*
 * Wraps a sensor report as a light reading. The constructor looks up the lux property's format ID
 * in the report's values and keeps the first value stored under it as Intensity.
 */
using System;
using MS.WindowsAPICodePack.Internal;
using System.Windows;

namespace Microsoft.WindowsAPICodePack.Sensors
{
    /// <summary>
    /// Represents sensor data that is provided by Sensors API’s Well-known Sensor Data Types.
    /// </summary>
    public class LuminousIntensity
    {
        public LuminousIntensity(SensorReport report)
        {
            if (report == null)
            {
                throw new System.ArgumentNullException("report");
            }

            if (report.Values != null)
            {
                if (report.Values.ContainsKey(SensorPropertyKeys.SensorDataTypeLightLux.FormatId))
                {

                    // Only element 0 under that format ID is read. When Values is null or the key
                    // is absent, Intensity keeps its default of 0.
                    Intensity = (float)report.Values[SensorPropertyKeys.SensorDataTypeLightLux.FormatId][0];
                }
            }
        }
        public float Intensity { get; private set; }
    }
}
