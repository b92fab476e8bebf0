/*
 * Builds string-keyed dictionaries that describe an imported file and a single scan in output
 * form. Both ImportedFile overloads share the filename and tag entries, and the three-argument one
 * adds the parameter bytes on top. FormatForOutput copies the scan's values as they are, turns
 * both enum values into their names, and adds a precursor entry only when one is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace WcfRawDataReaderClient
{
    internal static class ImportExportHelper
    {
        public static IDictionary<string, object> ImportedFile(string filename, string importedDataTypeIndicatorTag, byte [] parameters)
        {
            IDictionary<string, object> result = ImportedFile(filename, importedDataTypeIndicatorTag);
            // Add throws if the key already exists, which cannot happen on the fresh two-entry
            // dictionary.
            result.Add("parameters", parameters);
            return result;
        }

        public static IDictionary<string, object> ImportedFile(string filename, string importedDataTypeIndicatorTag)
        {
            return new Dictionary<string, object>
            {
                { "filename", filename },
                { "importedDataTypeIndicatorTag", importedDataTypeIndicatorTag }
            };
        }

        public static Dictionary<string, object> FormatForOutput(IScanData current)
        {
            Dictionary<string, object> output = new Dictionary<string, object>
            {
                {"masses", current.Masses},
                {"intensities", current.Intensities},
                {"retentionTime", current.RetentionTime},
                {"scanNumber", current.ScanNumber},
                {"percentComplete", current.PercentComplete},
                {"indicatedScanType", EnumName(current.IndicatedDataType)},
                {"ionizationPolarity", EnumName(current.IonizationPolarity)},
            };
            double precursorMz = current.PrecursorMz;
            // NaN means no precursor, so the key is left out rather than holding NaN.
            if (!double.IsNaN(precursorMz))
            {
                output.Add("precursor", precursorMz);
            }

            return output;
        }

        private static string EnumName<TEnum>(TEnum value)
        {
            // Enum.GetName gives null for a value that has no defined name.
            return Enum.GetName(typeof(TEnum), value);
        }
    }
}
