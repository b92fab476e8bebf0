using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace nonlinear.wcfrawdatareaderservice {
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Namespace = "http://Nonlinear.WcfRawDataReaderService")]
    public enum ScanDataTypeProxy : int {
        
        [EnumMemberAttribute()]
        Centroided = 0,
        
        [EnumMemberAttribute()]
        Profiled = 1,
    }

    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Namespace = "http://Nonlinear.WcfRawDataReaderService")]
    public enum IonizationPolarityProxy : int {
        
        [EnumMemberAttribute()]
        Positive = 0,
        
        [EnumMemberAttribute()]
        Negative = 1,
    }
}
