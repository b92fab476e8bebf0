/*
 * A plain settable holder for one scan's values that implements IScanData, so a scan can be built
 * in code and passed to FormatForOutput; it does no checking of the arrays or numbers.
 */
using System;

namespace WcfRawDataReaderClient
{
    class ScanData : IScanData
    {
        #region Implementation of IScanData

        public float[] Masses { get; set; }
        public float[] Intensities { get; set; }
        public TimeSpan RetentionTime { get; set; }
        public int ScanNumber { get; set; }
        public int PercentComplete { get; set; }
        public double PrecursorMz { get; set; }
        public nonlinear.wcfrawdatareaderservice.ScanDataTypeProxy IndicatedDataType { get; set; }
        public nonlinear.wcfrawdatareaderservice.IonizationPolarityProxy IonizationPolarity { get; set; }

        #endregion
    }
}
