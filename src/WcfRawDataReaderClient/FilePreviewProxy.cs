using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace nonlinear.wcfrawdatareaderservice {
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "RemoteSideFilePreview", Namespace = "http://Nonlinear.WcfRawDataReaderService")]
    internal class FilePreviewProxy : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private string[] ParameterNamesField;

        private object[] ParameterValuesField;

        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true)]
        public string[] ParameterNames {
            get {
                return this.ParameterNamesField;
            }
            set {
                this.ParameterNamesField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 1)]
        public object[] ParameterValues {
            get {
                return this.ParameterValuesField;
            }
            set {
                this.ParameterValuesField = value;
            }
        }
    }
}
