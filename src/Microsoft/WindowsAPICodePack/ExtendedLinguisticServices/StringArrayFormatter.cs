/*
 * Decodes the bytes of mapping result ranges as UTF-16 little-endian text (Encoding.Unicode) and
 * splits that text at null characters into string arrays. FormatAll runs Format once per range
 * returned by a property bag and keeps the ranges in their original order.
 */
using System;
using System.Text;

namespace Microsoft.WindowsAPICodePack.ExtendedLinguisticServices
{
    /// <summary>
    /// Converts the data of a result range into an array of strings,
    /// split at null characters.
    /// </summary>
    public class StringArrayFormatter : IMappingFormatter<string[]>
    {
        private static readonly char[] Separator = new char[] { '\0' };

        public string[] Format(MappingDataRange dataRange)
        {
            if (dataRange == null)
                throw new ArgumentNullException("dataRange");

            byte[] data = dataRange.GetData();
            string text = Encoding.Unicode.GetString(data);
            // RemoveEmptyEntries drops the empty piece after a trailing null and any pieces
            // between two adjacent nulls, so the text "a\0b\0\0" yields {"a", "b"}.
            return text.Split(Separator, StringSplitOptions.RemoveEmptyEntries);
        }

        public string[][] FormatAll(MappingPropertyBag bag)
        {
            if (bag == null)
                throw new ArgumentNullException("bag");

            MappingDataRange[] ranges = bag.GetResultRanges();
            string[][] results = new string[ranges.Length][];
            for (int index = 0; index < results.Length; index++)
            {
                results[index] = Format(ranges[index]);
            }
            return results;
        }
    }
}
