namespace Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zeiss.com/rd")]
    public enum Gender {
        
        Male,
        
        Female,
        
        Other,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zeiss.com/rd")]
    public enum EmailType {
        
        Internet,
        
        [System.Xml.Serialization.XmlEnumAttribute("X.400")]
        X400,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zeiss.com/rd")]
    public enum AddressType {
        
        CurrentOrTemporary,
        
        FirmBusiness,
        
        Home,
        
        Mailing,
        
        Office,
        
        Permanent,
        
        ResidenceAtBirth,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zeiss.com/rd")]
    public enum ConsultationOrderStatus {
        
        None,
        
        ShoppingBasket,
        
        Ordered,
    }
}
