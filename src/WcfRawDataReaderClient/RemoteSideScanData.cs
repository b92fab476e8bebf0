using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace nonlinear.wcfrawdatareaderservice {
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "RemoteSideScanData", Namespace = "http://Nonlinear.WcfRawDataReaderService")]
    internal class RemoteSideScanData : object, IExtensibleDataObject, global::WcfRawDataReaderClient.IScanData {

        private ExtensionDataObject extensionDataField;

        private float[] MassesField;

        private float[] IntensitiesField;

        private TimeSpan RetentionTimeField;

        private int ScanNumberField;

        private int PercentCompleteField;

        private double PrecursorMzField;

        private ScanDataTypeProxy IndicatedDataTypeField;

        private IonizationPolarityProxy IonizationPolarityField;

        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true)]
        public float[] Masses {
            get {
                return this.MassesField;
            }
            set {
                this.MassesField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 1)]
        public float[] Intensities {
            get {
                return this.IntensitiesField;
            }
            set {
                this.IntensitiesField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 2)]
        public TimeSpan RetentionTime {
            get {
                return this.RetentionTimeField;
            }
            set {
                this.RetentionTimeField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 3)]
        public int ScanNumber {
            get {
                return this.ScanNumberField;
            }
            set {
                this.ScanNumberField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 4)]
        public int PercentComplete {
            get {
                return this.PercentCompleteField;
            }
            set {
                this.PercentCompleteField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 5)]
        public double PrecursorMz {
            get {
                return this.PrecursorMzField;
            }
            set {
                this.PrecursorMzField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 6)]
        public ScanDataTypeProxy IndicatedDataType {
            get {
                return this.IndicatedDataTypeField;
            }
            set {
                this.IndicatedDataTypeField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 7)]
        public IonizationPolarityProxy IonizationPolarity {
            get {
                return this.IonizationPolarityField;
            }
            set {
                this.IonizationPolarityField = value;
            }
        }
    }
}
