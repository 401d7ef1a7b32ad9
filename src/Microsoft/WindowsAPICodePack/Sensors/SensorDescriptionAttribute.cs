/*
 * Tags a sensor class with its sensor type GUID, which is parsed once from a string and exposed
 * both as a Guid and in its default string form.
 */
using System;

namespace Microsoft.WindowsAPICodePack.Sensors
{
    /// <summary>
    /// Associates a sensor type GUID with a sensor class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SensorDescriptionAttribute : Attribute
    {
        private Guid _sensorType;

        public SensorDescriptionAttribute(string sensorType)
        {
            // The Guid constructor throws on a null or malformed string, so a bad argument fails
            // when the attribute is instantiated.
            _sensorType = new Guid(sensorType);
        }

        public string SensorType
        {
            get { return _sensorType.ToString(); }
        }

        public Guid SensorTypeGuid
        {
            get { return _sensorType; }
        }
    }
}
