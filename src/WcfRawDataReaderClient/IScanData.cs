/*
 * Describes one scan read from a raw file: mass and intensity arrays, retention time, scan number,
 * read progress, precursor m/z, and its scan kind and polarity as service proxy enums.
 */
using System;

namespace WcfRawDataReaderClient
{
    public interface IScanData
    {
        float[] Masses { get; }
        float[] Intensities { get; }
        TimeSpan RetentionTime { get; }
        int ScanNumber { get; }
        int PercentComplete { get; }
        double PrecursorMz { get; }
        nonlinear.wcfrawdatareaderservice.ScanDataTypeProxy IndicatedDataType { get; }
        nonlinear.wcfrawdatareaderservice.IonizationPolarityProxy IonizationPolarity { get; }
    }
}
