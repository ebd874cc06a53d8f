namespace QUALERIO.Xml {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.reportvendor.example/")]
    public enum XmlReportStatus {
        
        Success,
        
        Error,
        
        Warning,
        
        Aborted,
    }
}
