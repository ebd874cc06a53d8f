namespace QUALERIO.Xml {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.reportvendor.example/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class XmlReportAction {
        
        private string nameField;
        
        private global::QUALERIO.Xml.XmlReportDeletedObject[] xmlReportDeletedObjectField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("XmlReportDeletedObject")]
        public global::QUALERIO.Xml.XmlReportDeletedObject[] XmlReportDeletedObject {
            get {
                return this.xmlReportDeletedObjectField;
            }
            set {
                this.xmlReportDeletedObjectField = value;
            }
        }
    }
}
