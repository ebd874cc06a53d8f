namespace QUALERIO.Xml {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.reportvendor.example/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class XmlReportDeletedObject {
        
        private string objectNameField;
        
        private string objectSizeField;
        
        private string additionalMessageField;
        
        private string objectTimeField;
        
        private bool isSubActionField;
        
        public string ObjectName {
            get {
                return this.objectNameField;
            }
            set {
                this.objectNameField = value;
            }
        }
        
        public string ObjectSize {
            get {
                return this.objectSizeField;
            }
            set {
                this.objectSizeField = value;
            }
        }
        
        public string AdditionalMessage {
            get {
                return this.additionalMessageField;
            }
            set {
                this.additionalMessageField = value;
            }
        }
        
        public string ObjectTime {
            get {
                return this.objectTimeField;
            }
            set {
                this.objectTimeField = value;
            }
        }
        
        public bool IsSubAction {
            get {
                return this.isSubActionField;
            }
            set {
                this.isSubActionField = value;
            }
        }
    }
}
