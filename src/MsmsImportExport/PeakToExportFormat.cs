/*
 * Key names for a peak record and the rule that chooses its retention-time window. Each bound is
 * the mean plus or minus three standard deviations, unless the deviation is zero, in which case
 * the stored chromatogram start or end is used instead.
 */
using System;
using System.Collections.Generic;

namespace MsmsImportExport
{
    static class PeakToExportFormat
    {
        public const string PeakObject                              = "peak";
        public const string Id                                      = "id";
        public const string Mz                                      = "mz";
        public const string Z                                       = "z";
        public const string ChromatogramStartReferenceRetentionTime = "minimumRetentionTime";
        public const string ChromatogramEndReferenceRetentionTime   = "maximumRetentionTime";
        public const string NominalReferenceRetentionTime           = "referenceRetentionTime";
        public const string MaximumNominalRetentionTimeAllRuns      = "maximumRetentionTimeAllRuns";
        public const string MinimumNominalRetentionTimeAllRuns      = "minimumRetentionTimeAllRuns";
        public const string NominalRetentionTimeMean                = "retentionTimeMean";
        public const string NominalRetentionTimeStandardDeviation   = "retentionTimeStd";

        public static TimeSpan ChooseMaximumRetentionTime(IDictionary<string, object> peak)
        {
            return RetentionTimeLimit(peak, ChromatogramEndReferenceRetentionTime, +3);
        }

        public static TimeSpan ChooseMinimumRetentionTime(IDictionary<string, object> peak)
        {
            return RetentionTimeLimit(peak, ChromatogramStartReferenceRetentionTime, -3);
        }

        private static TimeSpan RetentionTimeLimit(IDictionary<string, object> peak, string chromatogramLimit, int standardDeviations)
        {
            // The deviation key must be present and hold a TimeSpan, or Get throws.
            var peakStdDev = peak.Get<TimeSpan>(NominalRetentionTimeStandardDeviation);

            // With zero deviation both bounds would fall on the mean itself, so the chromatogram
            // limit is used.
            if (peakStdDev.Ticks == 0)
            {
                return peak.Get<TimeSpan>(chromatogramLimit);
            }
            else
            {
                var peakMean = peak.Get<TimeSpan>(NominalRetentionTimeMean);
                // Example: mean 10 min and deviation 30 s give 11.5 min for +3 and 8.5 min for -3.
                return peakMean + TimeSpan.FromTicks(peakStdDev.Ticks * standardDeviations);
            }
        }
    }
}
