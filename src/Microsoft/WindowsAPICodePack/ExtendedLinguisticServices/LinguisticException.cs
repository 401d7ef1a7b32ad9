using System;
using System.ComponentModel;
using Microsoft.WindowsAPICodePack.Resources;

namespace Microsoft.WindowsAPICodePack.ExtendedLinguisticServices
{
    /// <summary>
    /// Represents information about unrecoverable errors from 
    /// Extended Linguistic Services calls.
    /// </summary>
    [Serializable]
    public class LinguisticException : Win32Exception
    {

        /// <summary>
        /// These HRESULT codes are kept as unsigned values because they exceed int.MaxValue;
        /// casting to int keeps the bit pattern, so the stored HResult is negative.
        /// </summary>
        internal const uint InvalidArgs = 0x80070057;
        internal const uint Fail = 0x80004005;
        internal const uint InvalidData = 0x8007000D;

        /// <summary>
        /// Initializes a new instance of the LinguisticException class.
        /// </summary>
        public LinguisticException() : base()
        {
        }

        internal LinguisticException(uint hResult) : base((int)hResult)
        {
            // The base constructor stores the code as the native error code; assigning HResult as
            // well lets ResultState report the same code.
            this.HResult = (int)hResult;
        }

        /// <summary>
        /// Helper constructor for Serializable
        /// </summary>
        protected LinguisticException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Constructs an LinguisticException with a specified error message.
        /// </summary>
        /// <param name="message">error message</param>
        public LinguisticException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructs an LinguisticException with a specified error message 
        /// and a reference to a inner exception that is the cause of this 
        /// exception
        /// </summary>
        /// <param name="message">error message</param>
        /// <param name="innerException">reference to the inner exception</param>
        public LinguisticException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Gets the <see cref="MappingResultState">MappingResultState</see> containing information about the results of the operation.
        /// </summary>
        public MappingResultState ResultState
        {
            get
            {
                // A new state is built on every read from the current HResult and Message.
                return new MappingResultState(HResult, Message);
            }
        }

    }
}
