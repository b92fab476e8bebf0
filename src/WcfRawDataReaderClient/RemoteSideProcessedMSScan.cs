using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace nonlinear.wcfrawdatareaderservice {
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "RemoteSideProcessedMSScan", Namespace = "http://Nonlinear.WcfRawDataReaderService")]
    internal class RemoteSideProcessedMSScan : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private float[] MassesField;
        
        private float[] IntensitiesField;
        
        private float[] LowerAreasField;
        
        private float[] HigherAreasField;
        
        private TimeSpan RetentionTimeField;
        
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
        public float[] LowerAreas {
            get {
                return this.LowerAreasField;
            }
            set {
                this.LowerAreasField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired = true, Order = 3)]
        public float[] HigherAreas {
            get {
                return this.HigherAreasField;
            }
            set {
                this.HigherAreasField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired = true, Order = 4)]
        public TimeSpan RetentionTime {
            get {
                return this.RetentionTimeField;
            }
            set {
                this.RetentionTimeField = value;
            }
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "RemoteSideProcessedMsmsScan", Namespace = "http://Nonlinear.WcfRawDataReaderService")]
    internal class RemoteSideProcessedMsmsScan : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private double[] MassesField;
        
        private double[] IntensitiesField;
        
        private TimeSpan RetentionTimeField;
        
        private int ScanNumberField;
        
        private double PrecursorMzField;
        
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired = true)]
        public double[] Masses {
            get {
                return this.MassesField;
            }
            set {
                this.MassesField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired = true, Order = 1)]
        public double[] Intensities {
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
        public double PrecursorMz {
            get {
                return this.PrecursorMzField;
            }
            set {
                this.PrecursorMzField = value;
            }
        }
    }
}
